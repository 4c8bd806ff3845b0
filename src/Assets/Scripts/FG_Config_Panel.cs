/*
 * Configures and launches a quick match from a setup screen with one FG_Config_Player row per
 * player, where row 0 is the human player. Rows reserve groups and locations through
 * ArrayClosetGroup and ArrayClosetLocal, which also grey out taken entries in the dropdowns, and
 * the mode dropdown sets team defaults, NeedEnemy and CharBot. Prss_Start_Game checks the rows.
 * start_Game then fills TeamsGroups, makes teammates neutral and everyone else hostile, gives each
 * player a base location and a trader, spawns the HUD for the chosen mode and destroys this panel.
 * Throughout, 999 marks an empty group, location, team or slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FG_Config_Panel : MonoBehaviour
{
    /// <summary>
    /// Team ids run from 0 to 4 in the mode setup, and the teamfight HUD copies entries 0 to 4;
    /// each TEAM array takes group ids in its 999 slots.
    /// </summary>
    public TeamFight_Class[] TeamsGroups;
    public GameObject[] PlayersArray;
    /// <summary>
    /// Group ids currently picked by some player row, with 999 in free slots; read by
    /// CheckToFreeGroup and by the group dropdown colouring.
    /// </summary>
    public int[] ArrayClosetGroup;
    /// <summary>
    /// Location ids currently picked by some player row, with 999 in free slots; read by
    /// CheckToFreeLocal and by the location dropdown colouring.
    /// </summary>
    public int[] ArrayClosetLocal;
    public Dropdown dd_game_variable;
    public GameObject Pref_PanelHud_survive;
    public GameObject Pref_PanelHud_operation, Pref_PanelHud_teamfight,Pref_PanelHud_deadmatch;
    public Text t_player_label, t_exit, t_start;
    /// <summary>
    /// Counts the rows that have a group during start_Game; the survive HUD receives it as
    /// CountPlayers.
    /// </summary>
    int AllPlayersCount;
    /// <summary>
    /// Set by ReloadGameVariable; when true, starting requires a filled row on a team other than
    /// row 0's.
    /// </summary>
    bool NeedEnemy;
    /// <summary>
    /// Set to 1 for mode 0 and to 0 for the other modes by ReloadGameVariable, then passed to
    /// Start_Game_Enables.
    /// </summary>
    int CharBot;
    /// <summary>
    /// Fills the mode dropdown in a fixed order whose positions 0 to 3 are the cases handled by
    /// ReloadGameVariable and LoadGamePanels, then selects mode 0 and applies its team defaults.
    /// </summary>
    public void Enable_Panel()
    {
        t_player_label.text = Loader.lngc.EventsText[328].ToUpper();
        t_exit.text = Loader.lngc.EventsText[87].ToUpper();
        t_start.text = Loader.lngc.EventsText[259].ToUpper();
        // Clearing first keeps repeated calls from stacking duplicate options.
        dd_game_variable.options.Clear();
        dd_game_variable.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[91].ToUpper()));
        dd_game_variable.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[90].ToUpper()));
        dd_game_variable.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[89].ToUpper()));
        dd_game_variable.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[92].ToUpper()));
        dd_game_variable.value = 0;
        Loader.lngc.load_my_group_data();
        ReloadGameVariable();
    }

    public void Prss_Start_Game()
    {
        bool ClearPlayers = false;

        // Row 0 must have both a group and a location; otherwise a message is shown and nothing
        // starts.
        if(PlayersArray[0].GetComponent<FG_Config_Player>().GroupId ==999 || PlayersArray[0].GetComponent<FG_Config_Player>().LocalId == 999)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[111], false, false);
            return;
        }
        // Every other row that picked a group must also pick a location; rows with no group are
        // skipped later.
        for(int a=0;a<PlayersArray.Length;a++)
        {
            if(PlayersArray[a].GetComponent<FG_Config_Player>().GroupId != 999 && PlayersArray[a].GetComponent<FG_Config_Player>().LocalId == 999)
            {
                Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[112], false, false);
                return;
            }
        }
        if(NeedEnemy)
        {
            // Looks for at least one filled row on a real team that differs from row 0's. Example:
            // in mode 1, row 0 is on team 0 and the rest are on team 1, so a single other row with
            // a group is enough.
            for (int a = 0; a < PlayersArray.Length; a++)
            {
                if (PlayersArray[a].GetComponent<FG_Config_Player>().TeamId != PlayersArray[0].GetComponent<FG_Config_Player>().TeamId && PlayersArray[a].GetComponent<FG_Config_Player>().TeamId != 999 && PlayersArray[a].GetComponent<FG_Config_Player>().GroupId != 999)
                {
                    ClearPlayers = true;
                    break;
                }
            }

            if(!ClearPlayers)
            {
                Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[113], false, false);
                return;
            }
        }
        start_Game();
    }

    public void start_Game()
    {
        Loader.msc.Y_fast_mes_pos = -50;
        Loader.msc.HourToBlow = 900;
        // The human player's group becomes Loader.lngc.IdGroup; for group id 10,
        // load_my_group_data runs again before MGC is taken from AllGC.
        Loader.lngc.IdGroup = PlayersArray[0].GetComponent<FG_Config_Player>().GroupId;
        if(Loader.lngc.IdGroup == 10)
        {
            Loader.lngc.load_my_group_data();
        }
        Loader.lngc.MGC = Loader.msc.AllGC[Loader.lngc.IdGroup];
        Loader.lngc.GetDependence();

        // First pass: counts the filled rows and places each group into the first 999 slot of its
        // team; if that team has no 999 slot left, the group is not added to it.
        for(int a=0;a<PlayersArray.Length;a++)
        {
            int Tid = PlayersArray[a].GetComponent<FG_Config_Player>().TeamId;
            int TidGp = PlayersArray[a].GetComponent<FG_Config_Player>().GroupId;
            
            if(TidGp != 999)
            {
                AllPlayersCount++;
                for(int s=0;s<TeamsGroups[Tid].TEAM.Length;s++)
                {
                    if(TeamsGroups[Tid].TEAM[s] == 999)
                    {
                        TeamsGroups[Tid].TEAM[s] = TidGp;
                        break;
                    }
                }
            }
        }
        // Relations are rebuilt only after every team is filled, since CreateTeamRelatives reads
        // TeamsGroups.
        ReloadRelative();
        // Second pass: each row with both a group and a location makes that location the group's
        // base, marks the group available and places a trader beside it.
        for(int a=0;a<PlayersArray.Length;a++)
        {
            int TidGp = PlayersArray[a].GetComponent<FG_Config_Player>().GroupId;
            int LCid = PlayersArray[a].GetComponent<FG_Config_Player>().LocalId;
            if(TidGp != 999 && LCid != 999)
            {
                GameObject GpManage = Loader.msc.AllGC[TidGp];
                GameObject LocalManage = Loader.lngc.LocalsArray[LCid];
                
                GpManage.GetComponent<Groups_Scripts>().GroupAwailible = true;
                GpManage.GetComponent<Groups_Scripts>().BaseLocal = LocalManage;
                // IdGpCapture ties the location to this group, alongside the fixed Status, Base
                // and ProtectId values set for a starting base.
                LocalManage.GetComponent<Local_Scripts>().Status = 1;
                LocalManage.GetComponent<Local_Scripts>().Base = 1;
                LocalManage.GetComponent<Local_Scripts>().IdGpCapture = TidGp;
                LocalManage.GetComponent<Local_Scripts>().ProtectId = 2;

                //Create Trader//
                GameObject GTR = Instantiate(Loader.msc.Pref_MapTrader);
                GTR.transform.SetParent(Loader.lngc.m_npc_cnt);
                GTR.transform.localScale = new Vector3(1, 1, 1);
                GTR.transform.rotation = Quaternion.identity;
                GTR.GetComponent<Trader_Scripts>().Id_Npc = 0;
                // The trader sits 23 units left of the location, with a random vertical offset
                // between -10 and 10.
                GTR.GetComponent<RectTransform>().anchoredPosition3D = LocalManage.GetComponent<RectTransform>().anchoredPosition3D + new Vector3(-23, UnityEngine.Random.Range(-10f,10f), 0);
                // Replaces the location's NPC list with a new two-slot array that holds the trader
                // in slot 0.
                LocalManage.GetComponent<Local_Scripts>().Npc_on_local = new GameObject[2];
                LocalManage.GetComponent<Local_Scripts>().Npc_on_local[0] = GTR;

                Loader.msc.Create_Legend_Squade(GpManage.GetComponent<Groups_Scripts>().IdGroup);
                GpManage.SetActive(true);
            }
        }
        // Start_Game_Enables receives CharBot as ReloadGameVariable left it, because
        // LoadGamePanels runs afterwards.
        Loader.lngc.Start_Game_Enables(CharBot);

        LoadGamePanels();

        // Restores normal time before this setup panel destroys itself; the HUD it spawned stays.
        Time.timeScale = 1;
        Destroy(gameObject);
    }

    void LoadGamePanels()
    {
        GameObject HudPanel;
        // Mode 0 spawns the survive HUD with the player count, mode 1 the operation HUD with a
        // 2000 reward, mode 2 the teamfight HUD with teams 0 to 4, and mode 3 the scoreboard HUD.
        // Each HUD is stored on Loader.lngc, and a message is shown first.
        switch(dd_game_variable.value)
        {
            case 2:
                Loader.msc.show_panel_message(string.Empty, Loader.lngc.EventsText[138]);
                HudPanel = Instantiate(Pref_PanelHud_teamfight);
                Loader.lngc.TeamPanel = HudPanel;
                HudPanel.GetComponent<TeamfightPanel_Scripts>().PlayerTeam = PlayersArray[0].GetComponent<FG_Config_Player>().TeamId;
                HudPanel.GetComponent<TeamfightPanel_Scripts>().TeamsGroups[0] = TeamsGroups[0];
                HudPanel.GetComponent<TeamfightPanel_Scripts>().TeamsGroups[1] = TeamsGroups[1];
                HudPanel.GetComponent<TeamfightPanel_Scripts>().TeamsGroups[2] = TeamsGroups[2];
                HudPanel.GetComponent<TeamfightPanel_Scripts>().TeamsGroups[3] = TeamsGroups[3];
                HudPanel.GetComponent<TeamfightPanel_Scripts>().TeamsGroups[4] = TeamsGroups[4];
                HudPanel.SetActive(true);
                HudPanel.GetComponent<TeamfightPanel_Scripts>().reStart();
                break;
            case 1:
                Loader.msc.show_panel_message(string.Empty, Loader.lngc.EventsText[139]);
                HudPanel = Instantiate(Pref_PanelHud_operation);
                Loader.lngc.OperationPanel = HudPanel;
                HudPanel.GetComponent<Operation_Scripts>().Reward4Win = 2000;
                HudPanel.GetComponent<Operation_Scripts>().Rstart();
                HudPanel.SetActive(true);
                break;
            case 0:
                Loader.msc.show_panel_message(string.Empty, Loader.lngc.EventsText[140]);
                HudPanel = Instantiate(Pref_PanelHud_survive);
                Loader.lngc.SurvivePanel = HudPanel;
                HudPanel.GetComponent<Survive_Scripts>().CountPlayers = AllPlayersCount;
                HudPanel.SetActive(true);
                CharBot = 1;
                break;
            case 3:
                Loader.msc.show_panel_message(string.Empty, Loader.lngc.EventsText[141]);
                HudPanel = Instantiate(Pref_PanelHud_deadmatch);
                Loader.lngc.BestPanel = HudPanel;
                HudPanel.GetComponent<BestGroup_Scripts>().Reward = 1000;
                // Scoreboard rows line up with player rows by index: a row with a group gets its
                // id and an empty one is hidden, so the panel needs at least as many rows as
                // PlayersArray.
                for(int a=0;a<PlayersArray.Length;a++)
                {
                    if(PlayersArray[a].GetComponent<FG_Config_Player>().GroupId != 999)
                    {
                        HudPanel.GetComponent<BestGroup_Scripts>().arrayGroups[a].GetComponent<BestGroupItem_Scripts>().IdGp = PlayersArray[a].GetComponent<FG_Config_Player>().GroupId;
                    }
                    else
                    {
                        HudPanel.GetComponent<BestGroup_Scripts>().arrayGroups[a].SetActive(false);
                    }

                }
                HudPanel.SetActive(true);
                // Restart runs once every row has its IdGp, so each row shows its group's current
                // share.
                HudPanel.GetComponent<BestGroup_Scripts>().Restart();
                break;
        }
    }

    void ReloadRelative()
    {
        // Sets every group hostile to every other at -500 and to 0 toward itself;
        // CreateTeamRelatives then sets teammates to 0. Example: if groups 2 and 5 share a team,
        // group 2 ends with Relative[5] = 0 and group 5 with Relative[2] = 0, with -500 toward all
        // others.
        for (int i = 0; i < Loader.msc.AllGC.Length; i++)
        {
            for (int k = 0; k < Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().Relative.Length; k++)
            {
                int Val = -500;
                if(i == k)
                {
                    Val = 0;
                }
                Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().Relative[k] = Val;
            }
        }
        CreateTeamRelatives();
    }
    private void CreateTeamRelatives()
    {
        for (int d = 0; d < TeamsGroups.Length; d++)
        {
            for (int i = 0; i < TeamsGroups[d].TEAM.Length; i++)
            {
                int TeamGp1 = TeamsGroups[d].TEAM[i];

                if(TeamGp1 != 999)
                {
                    for (int k = 0; k < TeamsGroups[d].TEAM.Length; k++)
                    {
                        int TeamGp2 = TeamsGroups[d].TEAM[k];

                        // Skips empty slots and the group itself; every ordered pair is visited,
                        // so both directions get set.
                        if(TeamGp2 != 999 && TeamGp2 != TeamGp1)
                        {
                            Loader.msc.AllGC[TeamGp1].GetComponent<Groups_Scripts>().Relative[TeamGp2] = 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns a loader that survives the scene change, asks it for scene 19 and restores the stored
    /// time scale.
    /// </summary>
    public void Press_to_menu()
    {
        GameObject LoadScr;
        LoadScr = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(LoadScr);
        LoadScr.GetComponent<SceneReloader_Scripts>().IdSceneLoad = 19;
        Time.timeScale = Loader.lngc.TimScale;
    }

    public void ReloadGameVariable()
    {
        // Mode 0 puts everyone on team 0 with locked team dropdowns and needs no enemy. Mode 1
        // puts row 0 alone on team 0 against all others on team 1. Modes 2 and 3 deal rows over
        // teams 0 to 4 in turn, wrapping after 4 so that row 5 goes back to team 0; only mode 2
        // lets players change teams.
        switch(dd_game_variable.value)
        {
            case 0:
                NeedEnemy = false;
                foreach (GameObject obj in PlayersArray)
                {
                    obj.GetComponent<FG_Config_Player>().dd_team.value = 0;
                    obj.GetComponent<FG_Config_Player>().dd_team.interactable = false;
                    obj.GetComponent<FG_Config_Player>().TeamId = 0;
                }
                CharBot = 1;
                break;
            case 1:
                NeedEnemy = true;
                PlayersArray[0].GetComponent<FG_Config_Player>().dd_team.value = 0;
                PlayersArray[0].GetComponent<FG_Config_Player>().dd_team.interactable = false;
                PlayersArray[0].GetComponent<FG_Config_Player>().TeamId = 0;
                for(int a=1;a<PlayersArray.Length;a++)
                {
                    PlayersArray[a].GetComponent<FG_Config_Player>().dd_team.value = 1;
                    PlayersArray[a].GetComponent<FG_Config_Player>().dd_team.interactable = false;
                    PlayersArray[a].GetComponent<FG_Config_Player>().TeamId = 1;
                }
                CharBot = 0;
                break;
            case 2:
                NeedEnemy = true;
                int Id = 0;
                foreach (GameObject obj in PlayersArray)
                {
                    obj.GetComponent<FG_Config_Player>().dd_team.value = Id;
                    obj.GetComponent<FG_Config_Player>().dd_team.interactable = true;
                    obj.GetComponent<FG_Config_Player>().TeamId = Id;
                    Id++;
                    if(Id > 4)
                    {
                        Id = 0;
                    }
                }
                CharBot = 0;
                break;
            case 3:
                NeedEnemy = true;
                int Id1 = 0;
                foreach (GameObject obj in PlayersArray)
                {
                    obj.GetComponent<FG_Config_Player>().dd_team.value = Id1;
                    obj.GetComponent<FG_Config_Player>().dd_team.interactable = false;
                    obj.GetComponent<FG_Config_Player>().TeamId = Id1;
                    Id1++;
                    if(Id1 > 4)
                    {
                        Id1 = 0;
                    }
                }
                CharBot = 0;
                break;
        }
    }

    /// <summary>
    /// Returns false as soon as the id is found among the reservations, and true otherwise.
    /// </summary>
    public bool CheckToFreeGroup(int idGp)
    {
        for(int a=0;a<ArrayClosetGroup.Length;a++)
        {
            if(ArrayClosetGroup[a] == idGp)
            {
                { return false; }
            }
        }
        return true;
    }

    public bool CheckToFreeLocal(int idLc)
    {
        for (int a = 0; a < ArrayClosetLocal.Length; a++)
        {
            if (ArrayClosetLocal[a] == idLc)
            { return false; }
        }
        return true;
    }

    /// <summary>
    /// Swaps a row's reservation by freeing the first slot that holds oldId and writing newid into
    /// the first 999 slot. Example: [3, 999, 999] with old 3 and new 7 becomes [7, 999, 999].
    /// Passing 999 as newid only releases oldId, and if no slot is free, newid is not stored.
    /// </summary>
    public void AddedToClosetGroup(int oldId, int newid)
    {
        for(int a=0;a<ArrayClosetGroup.Length;a++)
        {
            if(ArrayClosetGroup[a] == oldId)
            {
                ArrayClosetGroup[a] = 999;
                break;
            }
        }
        for (int a = 0; a < ArrayClosetGroup.Length; a++)
        {
            if (ArrayClosetGroup[a] == 999)
            {
                ArrayClosetGroup[a] = newid;
                break;
            }
        }
    }

    /// <summary>
    /// Same swap as AddedToClosetGroup, applied to location reservations.
    /// </summary>
    public void AddedToClosetLocal(int oldId, int newid)
    {
        for (int a = 0; a < ArrayClosetLocal.Length; a++)
        {
            if (ArrayClosetLocal[a] == oldId)
            {
                ArrayClosetLocal[a] = 999;
                break;
            }
        }
        for (int a = 0; a < ArrayClosetLocal.Length; a++)
        {
            if (ArrayClosetLocal[a] == 999)
            {
                ArrayClosetLocal[a] = newid;
                break;
            }
        }
    }

    public void Open_DropDown_Group(Dropdown Now_Dropdown)
    {
        string colorNow;
        Now_Dropdown.options.Clear();
        // Option 0 is the none entry, so option n maps to group n - 1, matching the offset used in
        // FG_Config_Player.Reselect_Group.
        Now_Dropdown.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[82].ToUpper()));
        // Lists every group except the last in AllGC and greys out the reserved ones; greyed
        // entries can still be chosen but fail CheckToFreeGroup when picked.
        for (int i = 0; i < Loader.msc.AllGC.Length - 1; i++)
        {
            colorNow = "Silver";
            for (int k = 0; k < ArrayClosetGroup.Length; k++)
            {
                if (ArrayClosetGroup[k] == i)
                {
                    colorNow = "Grey";
                    break;
                }
            }
            Now_Dropdown.options.Add(new Dropdown.OptionData("<color=" + colorNow + ">" + Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().Name_Groups + "</color>"));
        }
        // A saved custom group name, when present, is appended after the others; its option index
        // then maps to the last group in AllGC.
        if (PlayerPrefs.HasKey("mgp_name"))
        {
            string GpCr = PlayerPrefs.GetString("mgp_name");
            Now_Dropdown.options.Add(new Dropdown.OptionData(GpCr.ToUpper()));
        }
    }

    /// <summary>
    /// Same layout for locations, covering every entry in LocalsArray.
    /// </summary>
    public void Open_DropDown_Local(Dropdown Now_Dropdown)
    {
        string colorNow;
        Now_Dropdown.options.Clear();
        Now_Dropdown.options.Add(new Dropdown.OptionData(Loader.lngc.EventsText[82].ToUpper()));
        for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++)
        {
            colorNow = "Silver";
            for (int k = 0; k < ArrayClosetLocal.Length; k++)
            {
                if (ArrayClosetLocal[k] == i)
                {
                    colorNow = "Grey";
                    break;
                }
            }
            Now_Dropdown.options.Add(new Dropdown.OptionData("<color=" + colorNow + ">" + Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().NameLocal + "</color>"));
        }
    }
}
