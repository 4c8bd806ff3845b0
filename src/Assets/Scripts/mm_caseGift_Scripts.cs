/*
 * Gift-case screen in the main menu. Keys are an integer stored in PlayerPrefs under "freegift";
 * they are bought for 20000 money or spent one at a time when cases are opened. Opening sets Open,
 * hides the case blocks and buttons, and lets a single Press_To_Case roll a random weapon, armour
 * and artifact id. That call shows their icons over the chosen case, adds all three to the profile
 * inventory and saves it. CheckKeys refreshes the key label and button colour and reports whether
 * a key remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class mm_caseGift_Scripts : MonoBehaviour {
    public GameObject ItemsPrefab;
    public GameObject Panel_Win;
    public GameObject block1;
    public GameObject block2;
    public GameObject block3;
    public int[] Weapon_Ids_Array;
    public int[] Armore_Ids_Array;
    public int[] Art_Ids_Array;
    public int DayNow;
    public bool Open;
    public GameObject btn_buy_case;
    public GameObject btn_open;
    public GameObject btn_open_again;

    public int WeaponId;
    public int ArmoreId;
    public int ArtId;

    public int FreeKeys;

    public Text t_label;
    public Text t_name_case_1;
    public Text t_name_case_2;
    public Text t_name_case_3;
    public Text t_open_pay;
    public Text t_have_key;
    public Text t_open_btn;
    public Text t_again;

    public Slider day_slider;
    public Image WeaponIcon;
    public Image ArmIcon;
    public Image ArtIcon;
    public Image Ic_open_btn;

    public RectTransform[] Cases;

    /// <summary>
    /// Reads the stored count on every call; FreeKeys is filled only in Start and is not updated
    /// later.
    /// </summary>
    bool CheckKeys()
    {
        int keys = PlayerPrefs.GetInt("freegift");
        t_have_key.text = mm_main_scripts.MainMenuClass.EventText[94].ToUpper() + " " + keys;
        if (mm_main_scripts.MainMenuClass) mm_main_scripts.MainMenuClass.MenuObj.GetComponent<mm_start_scripts>().CheckGift();
        // Green with at least one key, red with none; the result gates Press_OpenCases.
        if (keys > 0) {
            Ic_open_btn.color = Color.green;
            return true;
        } else {
            Ic_open_btn.color = Color.red;
            return false;
        }
    }

    /// <summary>
    /// Asks the main menu to open the gift cases again, then removes this instance.
    /// </summary>
    public void Press_Again()
    {
        mm_main_scripts.MainMenuClass.Press_to_GiftsCase();
        Destroy(gameObject);
    }

    bool AddKeys(int KeyCount = 0)
    {
        // A negative KeyCount spends keys: 1 plus -1 stores 0.
        int keys = PlayerPrefs.GetInt("freegift");
        keys += KeyCount;
        PlayerPrefs.SetInt("freegift", keys);
        CheckKeys();
        return true;
    }

    public void Start()
    {
        FreeKeys = PlayerPrefs.GetInt("freegift");
        t_label.text = mm_main_scripts.MainMenuClass.EventText[39].ToUpper();
        btn_buy_case.SetActive(true);

        t_name_case_1.text = mm_main_scripts.MainMenuClass.EventText[92].ToUpper()+" 1";
        t_name_case_2.text = mm_main_scripts.MainMenuClass.EventText[92].ToUpper() + " 2";
        t_name_case_3.text = mm_main_scripts.MainMenuClass.EventText[92].ToUpper() + " 3";
        t_open_pay.text = mm_main_scripts.MainMenuClass.EventText[93].ToUpper();
        t_open_btn.text= mm_main_scripts.MainMenuClass.EventText[95].ToUpper();
        t_again.text= mm_main_scripts.MainMenuClass.EventText[96].ToUpper();
        CheckKeys();
    }

    public void Prees_Buy_1k()
    {
        // A key is added only if reload_main_money accepts the -20000 change.
        if (mm_main_scripts.MainMenuClass.reload_main_money(-20000))
        {
            AddKeys(1);
        }
    }

    public void Press_OpenCases()
    {
        if (CheckKeys())
        {
            Open = true;
            block1.SetActive(false);
            block2.SetActive(false);
            block3.SetActive(false);
            btn_buy_case.SetActive(false);
            btn_open.SetActive(false);
            // The key is spent when cases are opened, before any case is picked.
            AddKeys(-1);
            t_have_key.text = mm_main_scripts.MainMenuClass.EventText[97].ToUpper();
        }
    }
    public void Press_To_Case(int idcase = 0)
    {
        // Open is cleared after one roll, so further clicks do nothing until another key is spent.
        if (Open)
        {
            // Integer Random.Range excludes its maximum, so any index of each array can come up.
            WeaponId = Weapon_Ids_Array[UnityEngine.Random.Range(0, Weapon_Ids_Array.Length)];
            ArmoreId = Armore_Ids_Array[UnityEngine.Random.Range(0, Armore_Ids_Array.Length)];
            ArtId = Art_Ids_Array[UnityEngine.Random.Range(0, Art_Ids_Array.Length)];

            // Only the x position follows the chosen case; the win panel keeps its own y.
            Panel_Win.GetComponent<RectTransform>().anchoredPosition = new Vector2(Cases[idcase].anchoredPosition.x, Panel_Win.GetComponent<RectTransform>().anchoredPosition.y);

            WeaponIcon.sprite = ItemsPrefab.GetComponent<Items>().all_weapon[WeaponId].Icon;
            ArmIcon.sprite = ItemsPrefab.GetComponent<Items>().all_armore[ArmoreId].Icon;
            ArtIcon.sprite = ItemsPrefab.GetComponent<Items>().all_artifact[ArtId].Icon;

            // Resumes the animator that SetPause froze.
            GetComponent<Animator>().speed = 1f;
            Open = false;

            btn_open_again.SetActive(true);
            btn_buy_case.SetActive(false);
            btn_open.SetActive(false);
            // Items are added and saved before the key display is refreshed.
            AddedToInvent();

            CheckKeys();

        }
    }
    public void SetPause()
    {
        GetComponent<Animator>().speed = 0f;
    }

    public void AddedToInvent()
    {
        mm_main_scripts.MainMenuClass.Panel_Profile.GetComponent<mm_profilePanel_scripts>().ReturntoInvent(WeaponId, "Weapon", 1);
        mm_main_scripts.MainMenuClass.Panel_Profile.GetComponent<mm_profilePanel_scripts>().ReturntoInvent(ArmoreId, "Armore", 1);
        mm_main_scripts.MainMenuClass.Panel_Profile.GetComponent<mm_profilePanel_scripts>().ReturntoInvent(ArtId, "Art", 1);
        mm_main_scripts.MainMenuClass.Panel_Profile.GetComponent<mm_profilePanel_scripts>().SaveProfileChanges(false);
    }
    public void Perss_Close()
    {
        Destroy(gameObject);
    }
}
