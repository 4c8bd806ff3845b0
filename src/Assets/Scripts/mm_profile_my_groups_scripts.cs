/*
 * Edits the player's own group and stores it in PlayerPrefs under mgp_ keys: the group name,
 * legend name, group icon and voice, each of five warriors' icon, weapon and armor ids, and one
 * relation value per other group. OnEnable chooses which panel to show by whether the mgp_name key
 * exists, and when it does, it loads the saved values into the fields and widgets. The press
 * handlers change only in-memory fields: icons through an instantiated picker that calls back,
 * equipment through price-filtered dropdowns, and relations by toggling. Nothing is persisted
 * until PressSave passes its empty-name check and calls SaveMyGroups. Entry 10 of the main panel's
 * AllGroupsarray is kept in step with the group's icon and name.
 */
using UnityEngine.UI;
using UnityEngine;

public class mm_profile_my_groups_scripts : MonoBehaviour
{
    public InputField inp_name_gp;

    public InputField inp_legendname;

    public GameObject Items_prefab;

    public GameObject Panel_Null, Panel_NoContent, Panel_Group,PanelSelect_Icons, MMPanel, PanelchangeEquip, btn_save_new_equip;

    public Image[] WarriorIcons;

    public Image Ic_Groups, ic_wpn, ic_arm;

    public Dropdown dpdn_Weapon, dpdn_Armore, dpdn_voice_groups;

    public AudioClip[] ArrayVociesSample;

    /// <summary>
    /// Per-warrior arrays, indexed 0 to 4. Weapons and Armores hold indices into the Items lists,
    /// and the max-price arrays cap which items each warrior may pick.
    /// </summary>
    public int[] WarriorIconIds ,
                 Weapons,
                 Armores,
                 Weapon_Max_Prices,
                 Armore_Max_Prices;

    /// <summary>
    /// These map each dropdown position to an index in the item list. Press_Change_Equip fills them
    /// and Press_Save_Equip reads them back.
    /// </summary>
    private int[] WeaponIds = new int[50];
    private int[] ArmoreIds = new int[50];

    public int WarriorIdWaitIcon, 


                IdIconGp, 
                IdNowWarriorWaitEquip ;

    public Text t_label_change_relat ,
                t_label_relat, 
                t_voice_label, 
                t_btn_save_equip, 
                t_btn_create ,
                t_dpn_selectequip, 
                t_mg_csn_0, 
                t_mg_csn_1, 
                t_mg_csn_2, 
                t_mg_csn_3, 
                t_mg_csn_4, 
                t_mg_group_label, 
                t_mg_icongp_label, 
                t_mg_settingwarrior_label, 
                t_mg_novice, 
                t_mg_regular, 
                t_mg_veteran, 
                t_mg_master, 
                t_mg_legend, 
                t_mg_btn_deletegp ,
                t_mg_del_yes, 
                t_mg_delno, 
                t_mg_savebtn, 
                t_mg_no_groupsPanellabel, 
                t_mg_no_warcontent;

/// <summary>
/// One value per relation label. A value of 0 or more shows one status text and a negative value
/// shows the other.
/// </summary>
public int[] RelativeArray;
    public TextAsset relatives;

    public void Press_Change_Status_group(int GroupId =0)
    {
        // Any value of 0 or more becomes -500 and any negative value becomes 0, so repeated
        // presses flip between these two values. The labels are redrawn at once.
        if (RelativeArray[GroupId] >= 0) { RelativeArray[GroupId] = -500; } else { RelativeArray[GroupId] = 0; }
        ReloadRelative();
    }

    void ReloadRelative()
    {
        // AllGroupsarray must have at least as many entries as RelativeArray, because r indexes
        // both.
        for (int r = 0; r < RelativeArray.Length; r++)
        {
            // Defaults to EventText[103] in orange for negative values and switches to
            // EventText[104] in silver for 0 or more. The group name and status are joined by a
            // newline and uppercased.
            string s= "<color=orange>" + MMPanel.GetComponent<mm_main_scripts>().EventText[103] + "</color>";
            if (RelativeArray[r] >= 0) { s = "<color=silver>" + MMPanel.GetComponent<mm_main_scripts>().EventText[104] + "</color>"; }
            array_t_label_relat_group[r].text = (""+ MMPanel.GetComponent<mm_main_scripts>().AllGroupsarray[r].NameGroup + "\n" + s).ToUpper();
        }
    }


    public void ReloadDefautlRelatives()
    {
        // A fresh array is all zeros, so every relation starts in the non-negative state. Its
        // length follows the label array.
        RelativeArray = new int[array_t_label_relat_group.Length];
        ReloadRelative();
    }

    public Text[] array_t_label_relat_group;

    void Start()
    {
        // Fills the static labels from the main panel's EventText table by index. The five
        // t_mg_csn labels all copy entry 89.
        t_label_change_relat.text = MMPanel.GetComponent<mm_main_scripts>().EventText[108].ToUpper();
        t_voice_label.text = MMPanel.GetComponent<mm_main_scripts>().EventText[106].ToUpper();
        t_label_relat.text= MMPanel.GetComponent<mm_main_scripts>().EventText[105].ToUpper();
        t_btn_create.text= MMPanel.GetComponent<mm_main_scripts>().EventText[36].ToUpper();
        t_dpn_selectequip.text= MMPanel.GetComponent<mm_main_scripts>().EventText[90].ToUpper();
        t_mg_group_label.text = MMPanel.GetComponent<mm_main_scripts>().EventText[62].ToUpper();
        t_mg_icongp_label.text= MMPanel.GetComponent<mm_main_scripts>().EventText[83].ToUpper();
        t_mg_settingwarrior_label.text= MMPanel.GetComponent<mm_main_scripts>().EventText[84].ToUpper();
        t_mg_novice.text= MMPanel.GetComponent<mm_main_scripts>().EventText[78].ToUpper();
        t_mg_regular.text = MMPanel.GetComponent<mm_main_scripts>().EventText[79].ToUpper();
        t_mg_veteran.text= MMPanel.GetComponent<mm_main_scripts>().EventText[80].ToUpper();
        t_mg_master.text= MMPanel.GetComponent<mm_main_scripts>().EventText[81].ToUpper();
        t_mg_legend.text= MMPanel.GetComponent<mm_main_scripts>().EventText[82].ToUpper();
        t_mg_btn_deletegp.text= MMPanel.GetComponent<mm_main_scripts>().EventText[85].ToUpper();
        t_mg_del_yes.text=    MMPanel.GetComponent<mm_main_scripts>().EventText[86].ToUpper();
        t_mg_delno.text=      MMPanel.GetComponent<mm_main_scripts>().EventText[87].ToUpper();
        t_mg_savebtn.text=    MMPanel.GetComponent<mm_main_scripts>().EventText[88].ToUpper();
        t_btn_save_equip.text=MMPanel.GetComponent<mm_main_scripts>().EventText[88].ToUpper();
        t_mg_csn_0.text= MMPanel.GetComponent<mm_main_scripts>().EventText[89].ToUpper();
        t_mg_csn_1.text = t_mg_csn_0.text;
        t_mg_csn_2.text = t_mg_csn_0.text;
        t_mg_csn_3.text = t_mg_csn_0.text;
        t_mg_csn_4.text = t_mg_csn_0.text;
        t_mg_no_groupsPanellabel.text= MMPanel.GetComponent<mm_main_scripts>().EventText[50].ToUpper();
        t_mg_no_warcontent.text= MMPanel.GetComponent<mm_main_scripts>().EventText[51].ToUpper();

    }

    private void OnEnable()
    {
        // The mgp_name key alone marks that a saved group exists: SaveMyGroups writes it and
        // Press_Delete_Groups removes it.
        if (PlayerPrefs.HasKey("mgp_name"))
        {
            Panel_Group.SetActive(true);
            Panel_Null.SetActive(false);
            LoadMyGroups();
        }
        else
        {
            Panel_Null.SetActive(true);
            Panel_Group.SetActive(false);
        }
    }
    public void Press_Change_Equip(int IdWarrior)
    {
        IdNowWarriorWaitEquip = IdWarrior;
        // Rebuilds the weapon list on every open, keeping only items whose Price is at most this
        // warrior's cap, and records in WeaponIds where each kept item sits in all_weapon.
        dpdn_Weapon.options.Clear();
        int newIDpdw = 0;
        for (int i = 0; i < Items_prefab.GetComponent<Items>().all_weapon.Count; i++)
        {
            if (Items_prefab.GetComponent<Items>().all_weapon[i].Price <= Weapon_Max_Prices[IdWarrior])
            {
                WeaponIds[newIDpdw] = i;

                newIDpdw++;
                dpdn_Weapon.options.Add(new Dropdown.OptionData(Items_prefab.GetComponent<Items>().all_weapon[i].Icon));
                // Preselects the current weapon. For prices 10, 50 and 20 with a cap of 20, items
                // 0 and 2 are kept, WeaponIds starts 0, 2, and a current weapon of 2 sets the
                // value to 1. If the current weapon was filtered out, the value is not set here.
                if (i == Weapons[IdNowWarriorWaitEquip])
                {
                    dpdn_Weapon.value = newIDpdw - 1;
                }
            }
        }


        // Armor uses the same filtering and preselection, with ArmoreIds as the map.
        dpdn_Armore.options.Clear();
        newIDpdw = 0;
        for (int i = 0; i < Items_prefab.GetComponent<Items>().all_armore.Count; i++)
        {
            if (Items_prefab.GetComponent<Items>().all_armore[i].Price <= Armore_Max_Prices[IdWarrior])
            {
                ArmoreIds[newIDpdw] = i;

                newIDpdw++;
                dpdn_Armore.options.Add(new Dropdown.OptionData(Items_prefab.GetComponent<Items>().all_armore[i].Icon));
                if (i == Armores[IdNowWarriorWaitEquip])
                {
                    dpdn_Armore.value = newIDpdw - 1;
                }
            }
        }
        PanelchangeEquip.SetActive(true);
    }

    public void Press_Save_Equip()
    {
        // Translates dropdown positions back to item indices. This is valid only after
        // Press_Change_Equip has filled the maps for this same warrior.
        Weapons[IdNowWarriorWaitEquip] = WeaponIds[dpdn_Weapon.value];
        Armores[IdNowWarriorWaitEquip] = ArmoreIds[dpdn_Armore.value];
        PanelchangeEquip.SetActive(false);
    }


    public void Press_Create_New_Null()
    {
        // If the check fails, no group is created and the main panel's shop content is shown
        // instead.
        if (MainMethods_Scripts.check_fo_wchv())
        {
            Panel_Null.SetActive(false);
            Panel_Group.SetActive(true);

            // Resets the form to an empty name, icon 46 for all five warriors and zeroed
            // relations. The group icon, legend name and equipment keep their current values, and
            // nothing is stored until PressSave.
            inp_name_gp.text = string.Empty;

            WarriorIcons[0].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[46];
            WarriorIcons[1].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[46];
            WarriorIcons[2].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[46];
            WarriorIcons[3].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[46];
            WarriorIcons[4].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[46];

            WarriorIconIds[4] = 46;
            WarriorIconIds[3] = 46;
            WarriorIconIds[2] = 46;
            WarriorIconIds[1] = 46;
            WarriorIconIds[0] = 46;

            ReloadDefautlRelatives();
        }
        else
        {
            MMPanel.GetComponent<mm_main_scripts>().show_shop_contet();
        }
    }

    public void Press_Delete_Groups()
    {
        // Removing mgp_name is enough for OnEnable to show the empty panel. The other mgp_ keys
        // stay, but they are only read after a name is saved again.
        PlayerPrefs.DeleteKey("mgp_name");
        string fpath = "/Wg_sys_10.sgf";
        if (System.IO.File.Exists(Application.persistentDataPath + fpath))
        {
            System.IO.File.Delete(Application.persistentDataPath + fpath);
        }
        // Re-runs OnEnable so the panels switch now, then lets the main panel refresh its group
        // data.
        OnEnable();
        MMPanel.GetComponent<mm_main_scripts>().ReloadedLangGroups();
    }

    public void Press_to_warriorIcon(int IdWarrior=0)
    {
        // Remembers which warrior slot the picker's result is for, then creates a picker and hands
        // it this object so it can report the choice back.
        WarriorIdWaitIcon= IdWarrior;
        Instantiate(PanelSelect_Icons).GetComponent<Panel_Select_Icons>().show_warriors(gameObject);
    }

    public void Press_to_Groups()
    {
        Instantiate(PanelSelect_Icons).GetComponent<Panel_Select_Icons>().show_groups(gameObject);
    }

    /// <summary>
    /// Callback for a chosen group icon. It stores the id for saving and shows the icon here and in
    /// entry 10 of the main panel's groups.
    /// </summary>
    public void SetNewIconGroup(int IcId, Sprite Icon)
    {
        IdIconGp= IcId;
        MMPanel.GetComponent<mm_main_scripts>().AllGroupsarray[10].SmlIcn= Icon;
        Ic_Groups.sprite = Icon;
    }

    public void load_icn_nm_group()
    {
        // Pushes the saved group icon and name into entry 10 of the main panel's groups without
        // opening this panel. It does nothing when no group is saved.
        if (PlayerPrefs.HasKey("mgp_name"))
        {
            IdIconGp = PlayerPrefs.GetInt("mgp_idicon");
            Ic_Groups.sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconGroups[IdIconGp];
            MMPanel.GetComponent<mm_main_scripts>().AllGroupsarray[10].SmlIcn = Ic_Groups.sprite;
            MMPanel.GetComponent<mm_main_scripts>().AllGroupsarray[10].NameGroup = PlayerPrefs.GetString("mgp_name");
        }
    }

    private void LoadMyGroups()
    {
        // Missing keys read as 0 or an empty string. Saved icon ids are used directly as indices
        // into the picker's arrays, so they must be within range.
        string mgp_name = PlayerPrefs.GetString("mgp_name");
        string mgp_namelegend = PlayerPrefs.GetString("mgp_namelegend");
        int mgp_gpvoice = PlayerPrefs.GetInt("mgp_gpvoice");

        dpdn_voice_groups.value = mgp_gpvoice;

        IdIconGp = PlayerPrefs.GetInt("mgp_idicon");

        inp_name_gp.text = mgp_name;
        inp_legendname.text = mgp_namelegend;
        Ic_Groups.sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconGroups[IdIconGp];
        MMPanel.GetComponent<mm_main_scripts>().AllGroupsarray[10].SmlIcn = Ic_Groups.sprite;
        //--- WARRIORS
        WarriorIconIds[0] = PlayerPrefs.GetInt("mgp_w0_ic");
        WarriorIcons[0].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[WarriorIconIds[0]];

        WarriorIconIds[1] = PlayerPrefs.GetInt("mgp_w1_ic");
        WarriorIcons[1].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[WarriorIconIds[1]];

        WarriorIconIds[2] = PlayerPrefs.GetInt("mgp_w2_ic");
        WarriorIcons[2].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[WarriorIconIds[2]];

        WarriorIconIds[3] = PlayerPrefs.GetInt("mgp_w3_ic");
        WarriorIcons[3].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[WarriorIconIds[3]];

        WarriorIconIds[4] = PlayerPrefs.GetInt("mgp_w4_ic");
        WarriorIcons[4].sprite = PanelSelect_Icons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[WarriorIconIds[4]];




        // Equipment ids are only stored here. They are matched against the Items lists when
        // Press_Change_Equip runs.
        Weapons[0] = PlayerPrefs.GetInt("mgp_w0_wpn");
        Armores[0] = PlayerPrefs.GetInt("mgp_w0_arm");


        Weapons[1] = PlayerPrefs.GetInt("mgp_w1_wpn");
        Armores[1] = PlayerPrefs.GetInt("mgp_w1_arm");


        Weapons[2] = PlayerPrefs.GetInt("mgp_w2_wpn");
        Armores[2] = PlayerPrefs.GetInt("mgp_w2_arm");


        Weapons[3] = PlayerPrefs.GetInt("mgp_w3_wpn");
        Armores[3] = PlayerPrefs.GetInt("mgp_w3_arm");


        Weapons[4] = PlayerPrefs.GetInt("mgp_w4_wpn");
        Armores[4] = PlayerPrefs.GetInt("mgp_w4_arm");

        Load_Relatives();
    }

    void Load_Relatives()
    {
        // Without a saved mgp_relat string, RelativeArray and the labels keep whatever they held
        // before.
        if (PlayerPrefs.HasKey("mgp_relat"))
        {
            RelativeArray = new int[array_t_label_relat_group.Length];
            string loaded = PlayerPrefs.GetString("mgp_relat");
            // Each saved value ends with '!', so 0!-500! splits into 0, -500 and a trailing empty
            // piece, and Length - 1 skips that piece. Entries beyond the saved count or the label
            // count stay 0.
            string[] Values = loaded.Split('!');
            for (int i = 0; i < RelativeArray.Length && i < Values.Length - 1; i++)
            {
                RelativeArray[i] = int.Parse(Values[i]);
            }
            ReloadRelative();
        }
    }

    public void PressSave()
    {
        // Both name fields must be non-empty. Otherwise a message built from EventText 109 and 107
        // is shown and nothing is saved.
        if (inp_name_gp.text != string.Empty && inp_legendname.text != string.Empty)
        {
            SaveMyGroups();
            MMPanel.GetComponent<mm_main_scripts>().ReloadedLangGroups();
        }
        else
        {
            MMPanel.GetComponent<mm_main_scripts>().ShowPanelMessage(MMPanel.GetComponent<mm_main_scripts>().EventText[109],
                 MMPanel.GetComponent<mm_main_scripts>().EventText[107]);
        }
    }

    public void SaveMyGroups()
    {
        // Writing mgp_name here is what makes OnEnable treat the group as existing the next time.
        PlayerPrefs.SetString("mgp_name", inp_name_gp.text);
        PlayerPrefs.SetString("mgp_namelegend", inp_legendname.text);

        PlayerPrefs.SetInt("mgp_idicon", IdIconGp);

        //--- WARRIORS
        PlayerPrefs.SetInt("mgp_w0_ic", WarriorIconIds[0]);
        PlayerPrefs.SetInt("mgp_w1_ic", WarriorIconIds[1]);
        PlayerPrefs.SetInt("mgp_w2_ic", WarriorIconIds[2]);
        PlayerPrefs.SetInt("mgp_w3_ic", WarriorIconIds[3]);
        PlayerPrefs.SetInt("mgp_w4_ic", WarriorIconIds[4]);


        PlayerPrefs.SetInt("mgp_w0_wpn", Weapons[0]);
        PlayerPrefs.SetInt("mgp_w0_arm", Armores[0]);

        PlayerPrefs.SetInt("mgp_w1_wpn", Weapons[1]);
        PlayerPrefs.SetInt("mgp_w1_arm", Armores[1]);

        PlayerPrefs.SetInt("mgp_w2_wpn", Weapons[2]);
        PlayerPrefs.SetInt("mgp_w2_arm", Armores[2]);

        PlayerPrefs.SetInt("mgp_w3_wpn", Weapons[3]);
        PlayerPrefs.SetInt("mgp_w3_arm", Armores[3]);

        PlayerPrefs.SetInt("mgp_w4_wpn", Weapons[4]);
        PlayerPrefs.SetInt("mgp_w4_arm", Armores[4]);

        PlayerPrefs.SetInt("mgp_gpvoice", dpdn_voice_groups.value);

        SaveRelatives();
        // Plays the sample for the chosen voice, so ArrayVociesSample needs an entry for each
        // voice dropdown option.
        GetComponent<AudioSource>().PlayOneShot(ArrayVociesSample[dpdn_voice_groups.value]);
    }

    void SaveRelatives()
    {
        string saved = string.Empty;
        for (int i = 0; i < RelativeArray.Length; i++)
        {
            // Writes every value followed by '!': for example, 0 and -500 give 0!-500!, which is
            // the format Load_Relatives splits.
            saved = saved + string.Empty + RelativeArray[i] + "!";
        }
        PlayerPrefs.SetString("mgp_relat", saved);
    }
}
