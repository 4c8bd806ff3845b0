using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class mm_playpanel_scripts : MonoBehaviour
{
    public Text
        t_wgpi_label_task,
        t_sl_capt_global_label,
        t_slider_captsector_label,
        t_wgpi_info_alles,
        t_wgpi_null_saves
        ;
    public Text
        t_wg_panel_label,
        t_fast_stat,
        t_fast_info,
        t_fast_label,
        t_wgng_gpdescript,
        t_btn_goes_to_sector,
        t_gm_spn_info_name_sector,
        t_name_now_group,
        t_openlocal_btn,
        t_fg_selecttitle,
        t_title_panel,
        t_btn_wgnew_start,
        t_wgng_labelgroup,
        t_ls_back,
        t_ls_load,
        t_ls_title
        ;


    public GameObject[] ArSubPanel;
    public GameObject
        MainPanel,
        wgp_info,
        wgp_globalmap,
        wgp_info_group,
        wgp_null_saves,
        wgp_groupsselect,
        wgp_allsaves,
        MapToOpen,

        panel_gm_subpanel_info
        ;
    public Button[] btn_subpanels;

    public Button
        btn_wg_new,
        btn_wg_cont,
        btn_wg_load,

         btn_newgame_create_group,
        btn_start_new_game,
        btn_Map_to_Info

        ;
    public GameObject[] ArrayLocalsGlobalMap;
    public Dropdown
        dpdn_localstart,
        dpdn_time
        ;
    public Image IcSelectable_global_local;
    public Slider sl_capture_sector, sl_capture_zone;
    int local_to_play;
    int local_select_on_global_map;



    public static List<GroupSave_Class> SaveGameList= new List<GroupSave_Class>();
    public static List<GroupSave_Class> sgl = new List<GroupSave_Class>();
    int id_group_new_game;
    int id_last_group_play;
    int id_fastlocal_play;
    /// <summary>
    /// Reads its texts from mm_main_scripts.EventText, so ReloadedLangGroups must have run before
    /// this. Indexes go up to 150, so the menu text asset needs at least 151 lines.
    /// </summary>
    void Start()
    {
        t_wgpi_null_saves.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[6]).ToUpper();


        t_wgpi_label_task.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[148]).ToUpper();
        t_sl_capt_global_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[131]).ToUpper();
        t_slider_captsector_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[130]).ToUpper();

        t_name_now_group.text = ("WAR GROUPS").ToUpper();

        t_fast_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[44]).ToUpper();
        btn_newgame_create_group.targetGraphic.GetComponent<Text>().text= (MainPanel.GetComponent<mm_main_scripts>().EventText[36]).ToUpper();
        t_btn_goes_to_sector.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[48]).ToUpper();
        btn_Map_to_Info.targetGraphic.GetComponent<Text>().text=( MainPanel.GetComponent<mm_main_scripts>().EventText[74]).ToUpper();

        
        t_btn_wgnew_start.text= (MainPanel.GetComponent<mm_main_scripts>().EventText[8]).ToUpper();
        t_wgng_labelgroup.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[10]).ToUpper();
        t_wgng_gpdescript.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[11]).ToUpper();

        t_ls_back.text= (MainPanel.GetComponent<mm_main_scripts>().EventText[9]).ToUpper();
        t_ls_load.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[12]).ToUpper();
        t_ls_title.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[13]).ToUpper();
        // Overrides the text set from EventText[74] above, so the map button starts with
        // EventText[68].
        btn_Map_to_Info.targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().EventText[68]).ToUpper();
        t_fg_selecttitle.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[14]+"\n"+ MainPanel.GetComponent<mm_main_scripts>().EventText[69]).ToUpper();
        t_openlocal_btn.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[19]).ToUpper();


        btn_wg_new.targetGraphic.GetComponent<Text>().text= (MainPanel.GetComponent<mm_main_scripts>().EventText[1]).ToUpper();
        btn_wg_cont.targetGraphic.GetComponent<Text>().text= (MainPanel.GetComponent<mm_main_scripts>().EventText[2]).ToUpper();
        btn_wg_load.targetGraphic.GetComponent<Text>().text= (MainPanel.GetComponent<mm_main_scripts>().EventText[0]).ToUpper();


        btn_subpanels[0].targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().PanelsNames[0]).ToUpper();
        btn_subpanels[1].targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().PanelsNames[1]).ToUpper();
        btn_subpanels[2].targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().PanelsNames[2]).ToUpper();

        if (MainMethods_Scripts.check_fo_wchv())
        {
            dpdn_localstart.interactable = true;
            dpdn_time.interactable = true;
        }
        // Sector names are appended after any options already on the dropdown.
        for (int i = 0; i < MainPanel.GetComponent<mm_main_scripts>().AllSectorarray.Length; i++)
        {
            dpdn_localstart.options.Add(new Dropdown.OptionData(MainPanel.GetComponent<mm_main_scripts>().AllSectorarray[i].NameSector));
        }

        t_wg_panel_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[140]).ToUpper();


        dpdn_time.options.Clear();
        dpdn_time.options.Add(new Dropdown.OptionData(MainPanel.GetComponent<mm_main_scripts>().EventText[98]));
        dpdn_time.options.Add(new Dropdown.OptionData(MainPanel.GetComponent<mm_main_scripts>().EventText[99]));
        dpdn_time.options.Add(new Dropdown.OptionData(MainPanel.GetComponent<mm_main_scripts>().EventText[100]));
        dpdn_time.options.Add(new Dropdown.OptionData(MainPanel.GetComponent<mm_main_scripts>().EventText[101]));

        // A Dropdown ignores an assignment of its current value. Switching to 1 and back to 0
        // makes the caption show the freshly added first option.
        dpdn_time.value = 1;
        dpdn_time.value = 0;

        check_game_to_last_saves();
        fast_game_load_info();
        Press_Show_SubPanel();
    }

    public void Press_OpenLocal()
    {
        // The price is charged as a negative change. reload_main_money refuses it when the balance
        // would drop below zero, and then the button shows EventText[21] instead of unlocking the
        // sector.
        if (MainPanel.GetComponent<mm_main_scripts>().reload_main_money(-MapToOpen.GetComponent<mm_fast_sector_scr>().Price))
        {

            MapToOpen.GetComponent<mm_fast_sector_scr>().Openloc();
            MapToOpen.GetComponent<mm_fast_sector_scr>().PressTis();
            t_openlocal_btn.transform.parent.gameObject.SetActive(false);

            fast_game_load_info();
        }
        else
        {
            t_openlocal_btn.text = MainPanel.GetComponent<mm_main_scripts>().EventText[21];
        }
    }

    void fast_game_load_info()
    {
        // Missing keys read as 0.
        int fgag = PlayerPrefs.GetInt("fgag");
        int fgbs= PlayerPrefs.GetInt("fgbs");
        t_fast_info.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[129]).ToUpper();
        t_fast_stat.text = ("<size=10>"+ MainPanel.GetComponent<mm_main_scripts>().EventText[15] +"</size>\n"+ MainPanel.GetComponent<mm_main_scripts>().EventText[16] + " "+ fgag + "\n" + MainPanel.GetComponent<mm_main_scripts>().EventText[17] + " "+ fgbs).ToUpper();
    }

    void check_game_to_last_saves()
    {
        // Starts in the no-save view and only switches to the group info view once a save loads.
        wgp_info_group.SetActive(false);
        wgp_null_saves.SetActive(true);
        if (PlayerPrefs.HasKey("last_wargroups_group_id"))
        {
            id_last_group_play = PlayerPrefs.GetInt("last_wargroups_group_id");
            string Path = "/Wg_sys_" + id_last_group_play + ".sgf";
            if (File.Exists(Application.persistentDataPath + Path))
            {
                loade_now_war_groups_saves();
            }
            else
            {
                // There is no save for the last group, so new game and load stay available while
                // continue and the map are off.
                t_wgpi_null_saves.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[6]).ToUpper();
                btn_wg_new.interactable = true;
                btn_wg_load.interactable = true;
                btn_wg_cont.interactable = false;
                btn_Map_to_Info.interactable = false;
            }

        }
        else
        {
            t_wgpi_null_saves.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[6]).ToUpper();
            btn_wg_new.interactable = true;
            btn_wg_load.interactable = true;
            btn_wg_cont.interactable = false;
            btn_Map_to_Info.interactable = false;
        }
    }

    void loade_now_war_groups_saves()
    {
        bool isloade = false;
        string Path = "/Wg_sys_" + id_last_group_play + ".sgf";
        if (File.Exists(Application.persistentDataPath + Path))
        {

            btn_wg_new.interactable = true;
            btn_wg_load.interactable = true;
            btn_wg_cont.interactable = true;
            btn_Map_to_Info.interactable = true;

            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + Path, FileMode.Open))
            {
                // Read with BinaryFormatter from Wg_sys_<group id>.sgf in persistentDataPath.
                SaveGameList = (List<GroupSave_Class>)bf.Deserialize(file);
            }

            // Leaves CurCls pointing at the last entry of the list. An empty list keeps the
            // previous CurCls.
            foreach (GroupSave_Class player in SaveGameList)
            {
                GroupSave_Class.CurCls = player; 
            }
            local_to_play = GroupSave_Class.CurCls.lastsectorplay;
            for (int i = 0; i < GroupSave_Class.CurCls.ArraySector.Length; i++)
            {
                ArrayLocalsGlobalMap[i].SetActive(false);
                // Sector id 999 marks an unused slot, and its map marker stays hidden.
                // ArrayLocalsGlobalMap needs at least as many entries as ArraySector.
                if (GroupSave_Class.CurCls.ArraySector[i].IdSector != 999)
                {
                    ArrayLocalsGlobalMap[i].SetActive(true);
                    ArrayLocalsGlobalMap[i].GetComponent<mm_localWg_scripts>().IdSector = GroupSave_Class.CurCls.ArraySector[i].IdSector;
                    ArrayLocalsGlobalMap[i].GetComponent<mm_localWg_scripts>().influence = GroupSave_Class.CurCls.ArraySector[i].Sector_Influence;
                }
            }
            isloade = true;
            if (isloade)
            {
                sl_capture_zone.value = GroupSave_Class.CurCls.GlobalInfluence;
                // lastsectorplay indexes both the save's ArraySector and AllSectorarray.
                sl_capture_sector.value =  GroupSave_Class.CurCls.ArraySector[local_to_play].Sector_Influence;
                t_wg_panel_label.text = (MainPanel.GetComponent<mm_main_scripts>().AllGroupsarray[id_last_group_play].NameGroup+ "("+ MainPanel.GetComponent<mm_main_scripts>().EventText[76]+ " "+ GroupSave_Class.CurCls.ArrayGroups[id_last_group_play].level + "): <color=silver>" + MainPanel.GetComponent<mm_main_scripts>().AllSectorarray[local_to_play].NameSector + "</color>").ToUpper();
                // Uses the static MainMenuClass, which activate_main_script sets.
                t_wgpi_info_alles.text = (string.Empty+ mm_main_scripts.MainMenuClass.EventText[18]+" "+ GroupSave_Class.CurCls.ArrayGroups[id_last_group_play].money+"    "+ mm_main_scripts.MainMenuClass.EventText[150] + " "+ GroupSave_Class.CurCls.other_mission_complete+"    ").ToUpper();
                wgp_null_saves.SetActive(false);
                wgp_info_group.SetActive(true);


            }
        }


    }

    public void wg_press_showloadsfiles()
    {
        t_fg_selecttitle.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[14] + "\n" + MainPanel.GetComponent<mm_main_scripts>().EventText[69]).ToUpper();

        // 999 marks that no save row has been picked yet.
        MainPanel.GetComponent<mm_main_scripts>().IdGpToLoad = 999;
        MainPanel.GetComponent<mm_main_scripts>().CheckAllSaveGame();
        wgp_allsaves.SetActive(true);
        wgp_groupsselect.SetActive(false);
        wgp_info.SetActive(false);
    }
    public void wg_press_new_game()
    {

        wgp_allsaves.SetActive(false);
        wgp_groupsselect.SetActive(true);
        wgp_info.SetActive(false);

        t_wgng_labelgroup.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[10]).ToUpper();
        t_wgng_gpdescript.text = string.Empty;
        // The Dropdown clamps this to its last option. The call below then sets the start sector
        // of group 0.
        dpdn_localstart.value = 99;
        wg_press_tonewgroupinfo();
    }
    public void wg_press_loadgame()
    {

        id_last_group_play = MainPanel.GetComponent<mm_main_scripts>().IdGpToLoad;
        PlayerPrefs.SetInt("last_wargroups_group_id", id_last_group_play);
        wgp_allsaves.SetActive(false);
        wgp_groupsselect.SetActive(false);
        wgp_info.SetActive(true);
        loade_now_war_groups_saves();
    }

    public void Press_Map_Info()
    {
        if(!wgp_globalmap.gameObject.activeSelf)
        {
            wgp_globalmap.gameObject.SetActive(true);
            btn_Map_to_Info.targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().EventText[74]).ToUpper();
        }
        else
        {
            wgp_globalmap.gameObject.SetActive(false);
            btn_Map_to_Info.targetGraphic.GetComponent<Text>().text = (MainPanel.GetComponent<mm_main_scripts>().EventText[68]).ToUpper();
        }

    }





    public void wg_press_tonewgroupinfo(int IdMyroups = 0)
    {

        id_group_new_game = IdMyroups;
        // The group's IdLocalStart is used directly as a dropdown index.
        dpdn_localstart.value = MainPanel.GetComponent<mm_main_scripts>().AllGroupsarray[IdMyroups].IdLocalStart;

        btn_start_new_game.gameObject.SetActive(true);
        t_wgng_labelgroup.text = MainPanel.GetComponent<mm_main_scripts>().AllGroupsarray[IdMyroups].NameGroup.ToUpper();

        btn_newgame_create_group.interactable = true;
        btn_start_new_game.interactable = true;

        btn_start_new_game.gameObject.SetActive(true);
        btn_newgame_create_group.gameObject.SetActive(false);
        t_wgng_gpdescript.text = string.Empty;
        // Group 10 is the player's own group. Without a saved mgp_name it has to be created first,
        // so the start button is swapped for the create button.
        if (IdMyroups == 10 & !PlayerPrefs.HasKey("mgp_name"))
        {
            btn_start_new_game.gameObject.SetActive(false);
            btn_newgame_create_group.gameObject.SetActive(true);
        }
    }


    public void Press_newgame_Create_MyGroups()
    {
        // Plays the close animation, then queues panel 1 to open.
        MainPanel.GetComponent<mm_main_scripts>().PressClosePanel();
        MainPanel.GetComponent<mm_main_scripts>().OpenPanel(1);
    }
    void change_panel_name(int IdPanels = 0)
    {
        t_title_panel.text = ("<size=12><color=orange>WAR GROUPS</color></size>\n "+ btn_subpanels[IdPanels].targetGraphic.GetComponent<Text>().text).ToUpper() ;
    }
    public void Press_Show_SubPanel(int IdPanel=0)
    {
        for (int i = 0; i < ArSubPanel.Length; i++)
        {
            ArSubPanel[i].SetActive(false);
        }
        for (int i = 0; i < btn_subpanels.Length; i++)
        {
            btn_subpanels[i].interactable = true;
        }

        // The chosen tab's button is disabled to mark it, and ArSubPanel and btn_subpanels share
        // indexes. Tab 0 also resets the new-game view to group 0.
        btn_subpanels[IdPanel].interactable = false;
        ArSubPanel[IdPanel].SetActive(true);
        change_panel_name(IdPanel);
        if(IdPanel==0)
        {
            wg_press_tonewgroupinfo(0);
        }
        

    }


    public void WarGroups_Continue()
    {
        // These PlayerPrefs values carry the choice into the next scene: IdGame 1 selects war
        // groups, and wgload 1 continues from SaveFilePath.
        PlayerPrefs.SetInt("IdGroup", id_last_group_play);
        PlayerPrefs.SetInt("IdGame", 1);
        PlayerPrefs.SetInt("wgload", 1);
        string path = "/Wg_sys_" + id_last_group_play + ".sgf";
        PlayerPrefs.SetString("SaveFilePath", path);

        GameObject go = Instantiate(MainPanel.GetComponent<mm_main_scripts>().Prefab_loadScene);
        // Kept across the scene change so the loader object survives the load it starts.
        DontDestroyOnLoad(go);
        // Sector n loads scene n+1, so sector 0 loads scene 1.
        go.GetComponent<SceneReloader_Scripts>().IdSceneLoad = local_to_play + 1;
    }
    public void WarGroups_CreateNewGame()
    {
        PlayerPrefs.SetInt("last_wargroups_group_id", id_group_new_game);
        PlayerPrefs.SetInt("IdGroup", id_group_new_game);
        PlayerPrefs.SetInt("IdGame", 1);
        // wgload 0 starts a fresh game for the chosen group, which also becomes the last played
        // group.
        PlayerPrefs.SetInt("wgload", 0);
        int time = 5;
        // Maps the dropdown index to wgngtime: 0→5, 1→13, 2→19, 3→1. Any other index keeps 5.
        switch (dpdn_time.value)
        {

            case 0:
                time = 5;
                break;
            case 1:
                time = 13;
                break;
            case 2:
                time = 19;
                break;
            case 3:
                time = 1;
                break;
        }

        PlayerPrefs.SetInt("wgngtime", time);

        GameObject go = Instantiate(MainPanel.GetComponent<mm_main_scripts>().Prefab_loadScene);
        DontDestroyOnLoad(go);
        go.GetComponent<SceneReloader_Scripts>().IdSceneLoad = dpdn_localstart.value+1;
    }

    public void Press_Start_FastGame()
    {
        // IdGame 2 selects the fast game, and the scene follows the same n+1 rule.
        PlayerPrefs.SetInt("IdGame", 2);
        GameObject go = Instantiate(MainPanel.GetComponent<mm_main_scripts>().Prefab_loadScene);
        DontDestroyOnLoad(go);
        go.GetComponent<SceneReloader_Scripts>().IdSceneLoad = id_fastlocal_play+1;
    }



    public void Press_to_globmap_sector(int idSector = 0)
    {

        IcSelectable_global_local.sprite = MainPanel.GetComponent<mm_main_scripts>().AllSectorarray[idSector].IconLocal;
        local_select_on_global_map = idSector;
        // Influence is shown against a fixed maximum of 3000.
        t_gm_spn_info_name_sector.text =  ("<color=orange>" + MainPanel.GetComponent<mm_main_scripts>().AllSectorarray[idSector].NameSector +"</color>\n<size=7>"+ MainPanel.GetComponent<mm_main_scripts>().EventText[130]+" " + ArrayLocalsGlobalMap[idSector].GetComponent<mm_localWg_scripts>().influence  +" / 3000 </size>").ToUpper();
        panel_gm_subpanel_info.SetActive(true);
    }
    public void Press_Goes_to_select_sector()
    {
        // Playing a sector picked on the global map replaces the last played sector.
        local_to_play = local_select_on_global_map;
        WarGroups_Continue();
    }


    /// <summary>
    /// Open true means the sector is unlocked and can be played, while false shows its price and
    /// the unlock button. MapToOpen is kept for Press_OpenLocal. id_fastlocal_play is set either
    /// way, but the play button is only enabled for open sectors.
    /// </summary>
    public void press_map_to_fast_gamee(bool Open = false, int idlocal = 999, int price = 0, GameObject MaptoOpen = null)
    {
        MapToOpen = MaptoOpen;
        if (Open)
        {
            id_fastlocal_play = idlocal;
            MainPanel.GetComponent<mm_main_scripts>().t_name_btn.text = (MainPanel.GetComponent<mm_main_scripts>().AllSectorarray[idlocal].NameSector+" "+ MainPanel.GetComponent<mm_main_scripts>().EventText[4]).ToUpper();
            MainPanel.GetComponent<mm_main_scripts>().t_name_btn.transform.parent.GetComponent<Button>().interactable = true;
            t_openlocal_btn.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            id_fastlocal_play = idlocal;
            MainPanel.GetComponent<mm_main_scripts>().t_name_btn.text = ( MainPanel.GetComponent<mm_main_scripts>().EventText[20]).ToUpper();
            MainPanel.GetComponent<mm_main_scripts>().t_name_btn.transform.parent.GetComponent<Button>().interactable = false;
            t_openlocal_btn.transform.parent.gameObject.SetActive(true);
            t_openlocal_btn.text= MainPanel.GetComponent<mm_main_scripts>().EventText[19] +" " + price + " RUB";
        }
    }





}
