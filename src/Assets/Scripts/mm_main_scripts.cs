/*
 * Runs a main-menu screen. It picks localized text assets by a stored language index and copies
 * their lines into panel, rank, sector and group names and UI labels. It keeps a stored money
 * balance on a profile label and lists existing save files as cloned rows. It switches panels
 * through an Animator. activate_main_script is the entry point: it starts a music loop, refreshes
 * the balance, registers the static instance, loads names and restarts the profile panel. Opening
 * a panel is split in two: OpenPanel records the target and fires "Open", and EnableNowPanelPanel
 * later shows it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class mm_main_scripts : MonoBehaviour
{
    /// <summary>
    /// Shared instance, assigned in activate_main_script and null before that call.
    /// </summary>
    public static mm_main_scripts MainMenuClass = null;
    public static List<GroupSave_Class> ASFiles = new List<GroupSave_Class>(); 

    #region Variables

    [Header("Панели на сцене")]
    public GameObject[] Panels;
    public Text[] NamesGroupsinNewGame;
    public GameObject sPanel_My_groups;
    public GameObject WarContent_status;
    public GameObject prefab_shop_content;
    public GameObject Prefab_panel_message;
    public GameObject Panel_Profile;

    [Space(3)] [Header("Вдомогательные объекты")]
    public GameObject MenuObj;
    public GameObject PanelsObj;
    public GameObject Prefab_loadScene;
    public GameObject Pref_othfileGame;
    public GameObject Btn_load_SF;
    public GameObject PanelPlay;
    public GameObject Prefab_GiftPanel;
    public GameObject btn_casegift;

    #region Локализация
        [Space(3)] [Header("Локализация")]
        public TextAsset nameMainMenu_rus;
        public TextAsset nameMainMenu_eng;
        public TextAsset nameNames_rus;
        public TextAsset nameNames_eng;
        private TextAsset nameMainMenu;
        private TextAsset nameNames;

        [Space(3)] [Header("Тексты")]
        public Text t_panelNameMasked;
        public Text t_name_btn;
        public Text t_money_profile;
    #endregion


    private GameObject EnabledPanel;
    /// <summary>
    /// Rows built by CheckAllSaveGame, indexed by group id, so a save may exist only for group
    /// indices below 15.
    /// </summary>
    private GameObject[] ArLoadSF = new GameObject[15];
    
    /// <summary>
    /// Lines of the current menu text asset; indices 4, 5 and 40 to 51 are read, so the asset needs
    /// at least 52 lines.
    /// </summary>
    public string[] EventText;
    public string[] PanelsNames;
    public string[] RankNames;


    [Space(3)] [Header("Банк групп")]
    public groupClass[] AllGroupsarray;
    public sectorClass[] AllSectorarray;
    
    [Space(3)] [Header("Данные")]
    public int IdGpToLoad;

    [Space(3)]
    public AudioSource MainAsource;
    public AudioClip ac_click;
    public AudioClip[] ArrayBarMusic;
    [Serializable]
    public class groupClass
    {
        public string NameGroup;
        public int IdLocalStart;
        public int IdGroup;
        public Sprite SmlIcn;
    }

    [Serializable]
    public class sectorClass
    {
        public string NameSector;
        public int IdSector;
        public Sprite IconLocal;
    }
    #endregion


    public void play_effect_click()
    {
        MainAsource.PlayOneShot(ac_click);
    }

    /// <summary>
    /// Plays a random bar clip at 0.35 volume and schedules itself again 45 seconds later, giving
    /// an endless loop that nothing here cancels.
    /// </summary>
    void play_effect_bar()
    {
        MainAsource.PlayOneShot(ArrayBarMusic[Random.Range(0, ArrayBarMusic.Length)], 0.35f);
        Invoke("play_effect_bar", 45);
    }

    public void activate_main_script()
    {
        // The int overload of Random.Range excludes its maximum, so the first clip starts after 5
        // to 14 seconds; each call to this method starts one more loop.
        Invoke("play_effect_bar", Random.Range(5,15));
        // An amount of zero only refreshes the balance label.
        reload_main_money(0);
        MainMenuClass = this;
        ReloadedLangGroups();
        Panel_Profile.GetComponent<mm_profilePanel_scripts>().reStart();
    }

    public void press_policy()
    {
        Application.OpenURL("https://app.example/policy");
        play_effect_click();
    }

    /// <summary>
    /// The icon starts at half alpha and becomes fully opaque only when
    /// MainMethods_Scripts.check_fo_wchv passes.
    /// </summary>
    public void get_warc_info()
    {
        WarContent_status.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        if (MainMethods_Scripts.check_fo_wchv())
        {
            WarContent_status.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        }
        else
        {
            if (checkPackageAppIsPresent("com.RenviTec.WarContent"))
            {
                // After storing the key, the method calls itself so the check runs again with the
                // key set.
                PlayerPrefs.SetInt("wchv", 1);
                get_warc_info();
            }
        }
    }

    /// <summary>
    /// Uses Unity's Android JNI bridge on the current activity to list installed packages (flags 0)
    /// and compares each packageName to the argument.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = packages.Call<int>("size");
        //Get App Info of each package
        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject appInfo = packages.Call<AndroidJavaObject>("get", i);
            string packagesName = appInfo.Get<string>("packageName");
            if (packagesName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    public void show_shop_contet()
    {
        Instantiate(prefab_shop_content);
    }

    public void ShowPanelMessage(string Title, string Message)
    {
        Instantiate(Prefab_panel_message).GetComponent<Message_Scripts>().r_Start_mm(Title, Message);
    }

    public void Press_to_GiftsCase()
    {
        Instantiate(Prefab_GiftPanel);
        play_effect_click();
    }

    public bool ReloadedLangGroups()
    {
        // Only values 0 and 1 select assets; any other value leaves the previous ones, which are
        // still null on a first call.
        switch (PlayerPrefs.GetInt("Lang_wgr"))
        {
            case 0:
                nameMainMenu = nameMainMenu_rus;
                nameNames = nameNames_rus;
                break;
            case 1:
                nameMainMenu = nameMainMenu_eng;
                nameNames = nameNames_eng;
                break;
            default:
                break;
        }

        EventText = nameMainMenu.text.Split('\n');
        PanelsNames[0] = EventText[42];
        PanelsNames[1] = EventText[43];
        PanelsNames[2] = EventText[44];
        PanelsNames[3] = EventText[45];
        PanelsNames[4] = EventText[46];
        PanelsNames[5] = EventText[47];

        RankNames[0] = EventText[48];
        RankNames[1] = EventText[49];
        RankNames[2] = EventText[50];
        RankNames[3] = EventText[51];

        string[] Names_lines = nameNames.text.Split('\n');
        string[] Names_sector = Names_lines[0].Split('&');
        for (int i = 0; i < Names_sector.Length; i++)
        {
            AllSectorarray[i].NameSector = Names_sector[i];
        }

        string[] Names_group = Names_lines[1].Split('&');
        for (int i = 0; i < Names_group.Length; i++)
        {
            AllGroupsarray[i].NameGroup = Names_group[i];
            NamesGroupsinNewGame[i].text = AllGroupsarray[i].NameGroup;
        }

        if (PlayerPrefs.HasKey("mgp_name"))
        {
            AllGroupsarray[10].NameGroup = PlayerPrefs.GetString("mgp_name");
        }
        else
        {
            AllGroupsarray[10].NameGroup = EventText[40];
        }

        NamesGroupsinNewGame[10].text = AllGroupsarray[10].NameGroup;
        
        
        t_name_btn.text = (EventText[5]+" "+EventText[4]).ToUpper();
        
        return true;
    }

    /// <summary>
    /// Applies NewValue only if the balance stays non-negative. For example, with a balance of 100,
    /// -30 stores 70 and returns true, while -150 stores nothing, leaves the label at 100 and
    /// returns false.
    /// </summary>
    public bool reload_main_money(int NewValue = 0)
    {
        int money = PlayerPrefs.GetInt("pfmn");
        if ((money + NewValue) >= 0)
        {
            money = money + NewValue;
            PlayerPrefs.SetInt("pfmn", money);

            t_money_profile.text = "RUB " + money;
            return true;
        }
        else
        {
            t_money_profile.text = "RUB " + money;
            return false;
        }
    }

    /// <summary>
    /// Rebuilds the save list: it removes old rows, then clones the template for each group index
    /// whose file exists under persistentDataPath.
    /// </summary>
    public void CheckAllSaveGame()
    {
        sPanel_My_groups.GetComponent<mm_profile_my_groups_scripts>().load_icn_nm_group();
        Btn_load_SF.SetActive(false);
        foreach (var oldRow in ArLoadSF)
        {
            // Unity's bool conversion skips slots that are null or already destroyed; a slot whose
            // save has since disappeared keeps its destroyed reference.
            if (oldRow) Destroy(oldRow);
        }

        var GlobalY = Pref_othfileGame.GetComponent<RectTransform>().anchoredPosition.y;
        for (int i = 0; i < AllGroupsarray.Length; i++)
        {
            var FileEnd = "/Wg_sys_" + i + ".sgf";

            if (File.Exists(Application.persistentDataPath + FileEnd))
            {
                GameObject newgame = Instantiate(Pref_othfileGame);
                ArLoadSF[i] = newgame;
                // Rows share the template's parent. Scale is reset because SetParent keeps the
                // world transform by default.
                newgame.transform.SetParent(Pref_othfileGame.transform.parent);
                newgame.transform.position = Pref_othfileGame.transform.position;
                newgame.transform.localScale = new Vector3(1, 1, 1);
                newgame.GetComponent<OtherSaveGame_Scripts>().IdGpThisSave = i;
                newgame.GetComponent<OtherSaveGame_Scripts>().t_nameGroups.text = AllGroupsarray[i].NameGroup;
                newgame.GetComponent<RectTransform>().anchoredPosition = new Vector2(newgame.GetComponent<RectTransform>().anchoredPosition.x, GlobalY);
                // Each row sits 35 units below the previous one. With the template at y 0 and
                // saves for groups 2 and 5, the rows land at 0 and -35.
                GlobalY -= 35;
                newgame.GetComponent<OtherSaveGame_Scripts>().ic_group.sprite = AllGroupsarray[i].SmlIcn;
                newgame.SetActive(true);
            }
        }
    }
    
    public void Deactiveallpanel()
    {
        foreach (var panel in Panels)
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// All panels are hidden at once; the chosen one is only stored here and shown by
    /// EnableNowPanelPanel.
    /// </summary>
    public void OpenPanel(int IdPanel)
    {
        gameObject.GetComponent<Animator>().SetTrigger("Open");
        Deactiveallpanel();
        EnabledPanel = Panels[IdPanel];
        play_effect_click();
    }

    public void PressClosePanel()
    {
        // Only fires the animation trigger; no panel is hidden here.
        gameObject.GetComponent<Animator>().SetTrigger("Close");
        play_effect_click();
    }

    public void EnableNowPanelPanel()
    {
        // Needs an earlier OpenPanel call, otherwise EnabledPanel is still null.
        EnabledPanel.SetActive(true);
    }

    public void Exit()
    {
        Application.Quit();
    }
}
