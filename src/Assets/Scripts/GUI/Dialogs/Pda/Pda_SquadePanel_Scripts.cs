/*
 * Drives the PDA squad screen. On one tab the player assembles a new squad slot by slot from rank
 * buttons, pays for it, and hands it to the Creater_Scripts queue. On the other tab a prebuilt
 * mercenary squad is spawned toward a chosen location. Add_warrior_to_New_Squade and
 * Press_to_clean_warrior edit NowCreatedSquade, then UpdateInfo_NowCreatedSquade recomputes its
 * count, price, training time and slot icons from the slots alone. Mercenary slot availability
 * lives in a binary save file under the persistent data path: LoadMercInfo reads it into the
 * static Cpls list and mm_player_Class.curcls, and SaveMercNew writes curcls back, so a load must
 * come before a save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class Pda_SquadePanel_Scripts : MonoBehaviour
{
    public GameObject subPanel_merc_target;
    /// <summary>
    /// Rank buttons, indexed by warrior rank id. Their sprites are reused as slot icons, so every
    /// rank id stored in a slot must be below this array's length.
    /// </summary>
    public GameObject[] ArrayWarriorBtn = new GameObject[4];
    /// <summary>
    /// One image per slot of NowCreatedSquade, matched by index to Warrior_Array_idsrank.
    /// </summary>
    public GameObject[] SquadeWarriorCreater= new GameObject[4];
    public GameObject Prefab_Squade;
    public GameObject PanelMain;
    public GameObject MGC;
    public GameObject Panel_Squade;
    public GameObject Panel_Merc;
    public GameObject btn_create_merc_squade;
    public GameObject Panel_sq_create;
    public Button Btn_squademy_open;
    public Button btn_merc_open;
    public Button btn_create_new_squade;
    public Text t_subpanel_label_tartget;
    public Text t_mercPanel_label;
    public Text t_btn_create_merc;
    public Text t_name_new_squade;
    public Text t_weapon_new_squade;
    public Text t_name_novic;
    public Text t_name_regular;
    public Text t_name_veteran;
    public Text t_name_master;
    public Dropdown DroplistLocals;
    public GameObject[] ArrayMercs;
    public MercSquade[] ArrayMercsClass;
    public int LevelSq;
    public Sprite NulSq;
    /// <summary>
    /// Index into ArrayMercs and ArrayMercsClass of the mercenary slot last pressed;
    /// Press_Create_MercSquade marks that slot used.
    /// </summary>
    private int NowMercSqEnable;
    /// <summary>
    /// The squad being assembled. A slot holding 999 is empty; any other value is a rank id into
    /// Groups_Scripts.ArrayWarrior.
    /// </summary>
    public CreaterSqClass NowCreatedSquade;
    public AudioClip add_war_ok;
    //*************CLASSES
    [System.Serializable]
    public class MercSquade
    {
        public int SquExist;
    } 
    /// <summary>
    /// Static, so the list loaded from the save file is shared by all instances and reused by
    /// SaveMercNew.
    /// </summary>
    public static List<mm_player_Class> Cpls = new List<mm_player_Class>();
    /// <summary>
    /// Fills the first empty slot. When every slot is taken nothing is added and only the display
    /// is refreshed.
    /// </summary>
    public void Add_warrior_to_New_Squade(int Id_warriorRank=999)
    {
        for (int i = 0; i < NowCreatedSquade.Warrior_Array_idsrank.Length; i++)
        {

            if (NowCreatedSquade.Warrior_Array_idsrank[i] == 999)
            {
                // Checked before the increment, so a squad name is generated only when a warrior
                // goes into an empty squad; a squad emptied by clearing gets a new name on its
                // next warrior.
                if (NowCreatedSquade.warriorscount < 1)
                {
                    NowCreatedSquade.NameSq = MainMethods_Scripts.get_squade_name();
                    btn_create_new_squade.interactable = true;
                    t_name_new_squade.text = NowCreatedSquade.NameSq;
                }
                // Provisional: UpdateInfo_NowCreatedSquade recounts from the slots right after.
                NowCreatedSquade.warriorscount++;
                NowCreatedSquade.Warrior_Array_idsrank[i] = Id_warriorRank;
                Loader.msc.play_effect(Loader.msc.ac_click);
                break;
            }
        }
        UpdateInfo_NowCreatedSquade();
    }
    /// <summary>
    /// Clearing an already empty slot does nothing. Count, price and time are not adjusted here;
    /// the refresh recomputes them.
    /// </summary>
    public void Press_to_clean_warrior(int WarriorIs=0)
    {
        if (NowCreatedSquade.Warrior_Array_idsrank[WarriorIs] != 999)
        {
            NowCreatedSquade.Warrior_Array_idsrank[WarriorIs] = 999;
         
            UpdateInfo_NowCreatedSquade();
        }
        
    }
    /// <summary>
    /// Rebuilds the totals from zero on each call rather than adjusting them, so adds and removals
    /// cannot drift. Example: slots holding rank ids 0 and 2, with prices 100 and 300 and training
    /// times 5 and 8, give price 400, TimeToCreate 13 and warriorscount 2, and the other two slots
    /// get the NulSq sprite.
    /// </summary>
    void UpdateInfo_NowCreatedSquade()
    {
        NowCreatedSquade.TimeToCreate = 0;
        NowCreatedSquade.price = 0;
        NowCreatedSquade.warriorscount = 0;
        string WeaponInfo = "<color=orange>" + Loader.lngc.EventsText[4] + "</color>";
        for (int i = 0; i < NowCreatedSquade.Warrior_Array_idsrank.Length; i++)
        {
     
            if (NowCreatedSquade.Warrior_Array_idsrank[i] != 999)
            {
                NowCreatedSquade.TimeToCreate += Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[NowCreatedSquade.Warrior_Array_idsrank[i]].time_to_training;
                NowCreatedSquade.price += Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[NowCreatedSquade.Warrior_Array_idsrank[i]].PriceWarrior;
                NowCreatedSquade.warriorscount ++;
                SquadeWarriorCreater[i].GetComponent<Image>().sprite = ArrayWarriorBtn[NowCreatedSquade.Warrior_Array_idsrank[i]].GetComponent<Image>().sprite;
                int WpId = Loader.lngc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[NowCreatedSquade.Warrior_Array_idsrank[i]].Weapons;
                // Each occupied slot appends one weapon-name line under the orange header.
                WeaponInfo = WeaponInfo + "\n" + Loader.lngc.Items_Prefab.GetComponent<Items>().all_weapon[WpId].Name;
            }
            else 
            {
                SquadeWarriorCreater[i].GetComponent<Image>().sprite = NulSq;
            }
        }
        // With no warriors the placeholder text returns and the create button is disabled, so an
        // empty squad cannot be submitted from the UI.
        if (NowCreatedSquade.warriorscount < 1)
        {
            t_name_new_squade.text = (string.Empty + Loader.lngc.EventsText[164]).ToUpper();
            btn_create_new_squade.interactable = false;
        } 
        else
        {
            btn_create_new_squade.interactable = true;
            t_name_new_squade.text = (NowCreatedSquade.NameSq + " <color=silver>" + Loader.lngc.EventsText[17] + " " + NowCreatedSquade.price + " RUB</color> <color=silver>" + Loader.lngc.EventsText[165] + " " + NowCreatedSquade.TimeToCreate + " " + Loader.lngc.EventsText[166] + "</color>").ToUpper();
        }       
        t_weapon_new_squade.text = WeaponInfo.ToUpper();
    }
    /// <summary>
    /// Gates run in this order, each rejection showing its own message: operation mode, no base in
    /// the sector, the sector head-count limit, money, then a free queue slot. Example:
    /// WarriorInSector 10 plus a 4-warrior squad against MaxWarriorInSector 12 gives 14 &gt; 12, so
    /// the squad is refused before money is checked.
    /// </summary>
    public void Prss_Button_Create_New()
    {
        if (!Loader.lngc.OperationPanel)
        {
            if (Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal)
            {
                if (Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector + NowCreatedSquade.warriorscount > Loader.msc.MGC.GetComponent<Groups_Scripts>().MaxWarriorInSector)
                {
                    Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[57], false, false);
                }
                else
                {
                    GameObject Creater = Loader.lngc.GameUI;
                    bool Create_ok = false;
                    if (Loader.lngc.MGC.GetComponent<Groups_Scripts>().money >= NowCreatedSquade.price)
                    {
                        for (int iw = 0; iw < Creater.GetComponent<Creater_Scripts>().array_Squades.Length; iw++)
                        {
                            // A queue entry with an empty name counts as free, and the first free
                            // one is taken.
                            if (Creater.GetComponent<Creater_Scripts>().array_Squades[iw].NameSq == string.Empty)
                            {
                                // Money and sector head-count are committed only once a free slot
                                // is found, so a full queue costs nothing.
                                Loader.msc.AddMoney(-NowCreatedSquade.price, Loader.lngc.IdGroup);
                                Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector += NowCreatedSquade.warriorscount;
                                PanelMain.GetComponent<pda_panel_Scripts>().UpdateMoney();
                                Creater.GetComponent<Creater_Scripts>().array_Squades[iw] = NowCreatedSquade;
                                Creater.GetComponent<Creater_Scripts>().array_Squades[iw].NameSq = NowCreatedSquade.NameSq;
                                Creater.GetComponent<Creater_Scripts>().FindNewNow();
                                // A fresh instance replaces the submitted one so further editing
                                // starts from an empty squad. Every slot is set to 999 before the
                                // display refresh.
                                NowCreatedSquade = new CreaterSqClass();
                                for (int j = 0; j < NowCreatedSquade.Warrior_Array_idsrank.Length; j++)
                                {
                                    NowCreatedSquade.Warrior_Array_idsrank[j] = 999;
                                }
                                UpdateInfo_NowCreatedSquade();
                                Create_ok = true;
                                break;
                            }
                        }
                        if(Create_ok == false)
                        {
                            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[178], false, false);
                        }
                       
                    }
                    else
                    {
                        Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[32], true, false);
                    }
                }
            }
            else
            {
                Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[222], false, false);
            }
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[288], false, false);
        }
      
    }
    /// <summary>
    /// Caches MGC, hides the mercenary tab in game mode 3 and in operation mode, fills the
    /// localized labels, and finishes by building the rank buttons.
    /// </summary>
    void Start()
    {
        MGC = Loader.msc.MGC;
        if (Loader.lngc.IdGame == 3 || Loader.lngc.OperationPanel)
        {
            btn_merc_open.gameObject.SetActive(false);
        }
        t_mercPanel_label.text = string.Empty + Loader.lngc.EventsText[149].ToUpper();
        t_btn_create_merc.text = string.Empty + Loader.lngc.EventsText[148].ToUpper();
        t_weapon_new_squade.text = ("<color=orange>" + Loader.lngc.EventsText[4] + "</color>").ToUpper();
        t_name_new_squade.text = (string.Empty + Loader.lngc.EventsText[164]).ToUpper();

        t_name_novic.text = string.Empty + Loader.lngc.EventsText[39].ToUpper();
        t_name_regular.text = string.Empty + Loader.lngc.EventsText[40].ToUpper();
        t_name_veteran.text = string.Empty+ Loader.lngc.EventsText[41].ToUpper();
        t_name_master.text = string.Empty + Loader.lngc.EventsText[42].ToUpper();
        t_subpanel_label_tartget.text = string.Empty + Loader.lngc.EventsText[345].ToUpper();
        
        Btn_squademy_open.GetComponent<Text>().text = Loader.lngc.EventsText[154].ToUpper();
        btn_merc_open.GetComponent<Text>().text = Loader.lngc.EventsText[155].ToUpper();
        ReloadSquades();
    }

    /// <summary>
    /// The tab button of the visible panel is disabled so it cannot be pressed again. This tab also
    /// hides the target sub-panel until a slot is chosen, and reloads slot data from the save file.
    /// </summary>
    public void Press_Show_MercSquadePanel()
    {
        Btn_squademy_open.interactable = true;
        btn_merc_open.interactable = false;
        Panel_Squade.SetActive(false);
        Panel_Merc.SetActive(true);
        subPanel_merc_target.SetActive(false);
        Panel_sq_create.SetActive(false);
        LoadMercInfo();
    }
    public void Press_Show_MySquadePanel()
    {
        Btn_squademy_open.interactable = false;
        btn_merc_open.interactable = true;
        Panel_Squade.SetActive(true);
        Panel_Merc.SetActive(false);
        Panel_sq_create.SetActive(true);
    }
    /// <summary>
    /// Only remembers the slot and opens the target sub-panel; Press_Create_MercSquade spawns the
    /// squad later.
    /// </summary>
    public void Press_to_MercSquade(int IdnowSqMercInarray=0)
    {
        NowMercSqEnable = IdnowSqMercInarray;
        subPanel_merc_target.SetActive(true);
    }
    /// <summary>
    /// LoadMercInfo appends one extra option after the locations, so only indices below
    /// LocalsArray.Length are targets. Example: with 3 locations, values 0 to 2 enable the button
    /// and value 3, the extra entry, disables it.
    /// </summary>
    public void SelectLocalIndpl()
    {
        btn_create_merc_squade.GetComponent<Button>().interactable = DroplistLocals.value < Loader.lngc.LocalsArray.Length;
    }
    /// <summary>
    /// Builds a four-warrior squad with rank id 2 in every slot and spawns it at a random sector
    /// way point, heading to the selected location. It then overrides the squad's inventory and
    /// each warrior's equipment, icon and name with fixed values, focuses the camera on the first
    /// warrior, posts a message and a history entry, marks the chosen mercenary slot used, saves,
    /// and closes the PDA.
    /// </summary>
    public void Press_Create_MercSquade()
    {

        CreaterSqClass NewSq = new CreaterSqClass();
        NewSq.NameSq = MainMethods_Scripts.get_squade_name();
        NewSq.warriorscount = 4;
        NewSq.Warrior_Array_idsrank[0] = 2;
        NewSq.Warrior_Array_idsrank[1] = 2;
        NewSq.Warrior_Array_idsrank[2] = 2;
        NewSq.Warrior_Array_idsrank[3] = 2;
        Vector3 WayStart = Loader.msc.WaysOnSector[Random.Range(0,Loader.msc.WaysOnSector.Length)].GetComponent<RectTransform>().anchoredPosition;
        Vector3 FinalTarget = Loader.lngc.LocalsArray[DroplistLocals.value].transform.position;
        GameObject NewSquade = Loader.msc.create_new_squade(NewSq, Loader.lngc.IdGroup, WayStart, FinalTarget,false);
        // PlNameSq gets its own newly generated name, separate from NewSq.NameSq.
        NewSquade.GetComponent<Squade_Scripts>().PlNameSq = MainMethods_Scripts.get_squade_name();
        NewSquade.GetComponent<Squade_Scripts>().Adids = 1;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[0].TagItem = "Equip";
        NewSquade.GetComponent<Squade_Scripts>().Inventory[0].Id = 1;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[0].CountItems = 4;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[1].TagItem = "Equip";
        NewSquade.GetComponent<Squade_Scripts>().Inventory[1].Id = 3;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[1].CountItems = 3;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[2].TagItem = "Equip";
        NewSquade.GetComponent<Squade_Scripts>().Inventory[2].Id = 5;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[2].CountItems = 2;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[3].TagItem = "Equip";
        NewSquade.GetComponent<Squade_Scripts>().Inventory[3].Id = 8;
        NewSquade.GetComponent<Squade_Scripts>().Inventory[3].CountItems = 1;
        // Each warrior's equipment indices are assigned before Refresh_Armore and Refresh_Weapon
        // are called on it.
        for (int i = 0; i < NewSquade.GetComponent<Squade_Scripts>().Warriors.Length; i++)
        {
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Index_Weapon = 13;
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Index_Armore = 10;
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Refresh_Armore();
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Refresh_Weapon();
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().IconNPC = Loader.msc.MercIcon;
            NewSquade.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().NameWarrior = Loader.lngc.EventsText[128];
        }
        Camera.main.GetComponent<Camera_Scroll_Scr>().LookAtObject(NewSquade.GetComponent<Squade_Scripts>().Warriors[0].transform);
        Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[201]);
        Loader.msc.Add_New_Message_in_Histroy(Loader.lngc.EventsText[202]);
        // Zero marks the slot as used. SaveMercNew persists this, so LoadMercInfo leaves that
        // button disabled next time.
        ArrayMercsClass[NowMercSqEnable].SquExist = 0;
         SaveMercNew();
        PanelMain.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
    }
    /// <summary>
    /// Rebuilds the location dropdown, disables the create button and every mercenary icon, then
    /// re-enables only the slots the save file marks as existing. Without the file, all icons stay
    /// disabled.
    /// </summary>
    public void  LoadMercInfo()
    {
        DroplistLocals.options.Clear();
        DroplistLocals.captionText.text = (string.Empty + Loader.lngc.EventsText[147]).ToUpper();
        for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++)
        {
            DroplistLocals.options.Add(new Dropdown.OptionData(Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().NameLocal));
        }
        DroplistLocals.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[82]));

        DroplistLocals.value = Loader.lngc.LocalsArray.Length + 1;
        btn_create_merc_squade.GetComponent<Button>().interactable = false;
        foreach (GameObject MrcIcon in ArrayMercs)
        {
            MrcIcon.GetComponent<Button>().interactable = false;
        }
        //ПРОВЕРКА НАЛИЧИЯ ОТРЯДОВ НАЕМНИКОВ
        string Path = "/Wg_sys_msc.sgf";
        if (File.Exists(Application.persistentDataPath + Path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + Path, FileMode.Open);
            // The finally block closes the stream even when deserialization throws.
            try { Cpls = (List<mm_player_Class>)bf.Deserialize(file); }
            finally { file.Close(); }
            // Leaves curcls pointing at the last entry of the list; an empty list leaves curcls as
            // it was.
            foreach (mm_player_Class item in Cpls)
            {
                mm_player_Class.curcls = item;
            }
            // Iterates over the saved slots, so ArrayMercs and ArrayMercsClass need at least as
            // many elements as MrcMy. A zero slot gets NulSq and a disabled button, but its
            // SquExist is left untouched.
            for (int i = 0; i < mm_player_Class.curcls.MrcMy.Length; i++)
            {
                if (mm_player_Class.curcls.MrcMy[i].SquadeExist != 0)
                {
                    ArrayMercsClass[i].SquExist = mm_player_Class.curcls.MrcMy[i].SquadeExist;
                    ArrayMercs[i].GetComponent<Image>().sprite = Loader.msc.MercIcon;
                    ArrayMercs[i].GetComponent<Button>().interactable = true;
                }
                else
                {
                    ArrayMercs[i].GetComponent<Image>().sprite = NulSq;
                    ArrayMercs[i].GetComponent<Button>().interactable = false;
                }
            }
        }
    }
    /// <summary>
    /// Writes back only when the save file already exists, and curcls must have been set by
    /// LoadMercInfo first. The list is reduced to curcls alone, and File.Create truncates the file
    /// before serializing.
    /// </summary>
    public void SaveMercNew()
    {
        //ПРОВЕРКА НАЛИЧИЯ ОТРЯДОВ НАЕМНИКОВ
        string Path = "/Wg_sys_msc.sgf";
        if (File.Exists(Application.persistentDataPath + Path))
        {
            for (int m = 0; m < ArrayMercsClass.Length; m++)
            {
                mm_player_Class.curcls.MrcMy[m].SquadeExist = ArrayMercsClass[m].SquExist;
            }
            Cpls.Clear();
            Cpls.Add(mm_player_Class.curcls);
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + Path);
            bf.Serialize(file, Cpls);
            file.Close();
        }
    }
    /// <summary>
    /// For each rank button i, formats price, weapon, armour and training time from
    /// ArrayWarrior[i], then calls Reset. Reset may replace this text with a level-lock notice, so
    /// it must come after the text is set.
    /// </summary>
    public void ReloadSquades()
    {
        for (int i = 0; i < ArrayWarriorBtn.Length; i++)
        {
            string Info = string.Empty;
            int ThisWp = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[i].Weapons;
            int ThisAmr = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[i].Armores;
            Weapon_Class ThisWeapon = Loader.lngc.Items_Prefab.GetComponent<Items>().all_weapon[ThisWp];
            Armore_Class ThisArmor = Loader.lngc.Items_Prefab.GetComponent<Items>().all_armore[ThisAmr];
            // The icon pack index selects which sprite of the rank's ArrayIcon is shown.
            ArrayWarriorBtn[i].GetComponent<Image>().sprite = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[i].ArrayIcon[Loader.lngc.IdPackIcon];
            Info += Loader.lngc.EventsText[17] + "\n<color=gray>" + Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[i].PriceWarrior + " RUB</color>\n";
            Info += Loader.lngc.EventsText[4] + "\n<color=gray>" + ThisWeapon.Name + "</color>\n";
            Info += Loader.lngc.EventsText[5] + "\n<color=gray>" + ThisArmor.Name + "</color>\n";
            Info += Loader.lngc.EventsText[165] + "\n<color=gray>" + Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[i].time_to_training + " " + Loader.lngc.EventsText[166] + "</color>";
            ArrayWarriorBtn[i].GetComponent<Pda_Warrior_Scripts>().t_stat_warrior.text = Info.ToUpper();
            ArrayWarriorBtn[i].GetComponent<Pda_Warrior_Scripts>().Reset();

        }
    }
}
