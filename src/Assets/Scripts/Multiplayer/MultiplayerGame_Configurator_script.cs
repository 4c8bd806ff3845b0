/*
 * Drives the two-player pre-match screen, where each side picks a group and a home location. Local
 * clicks go through Press_Select_My_group and Press_Select_My_Base, which finish the pick once
 * both are set. The opponent's pick arrives through enemy_send_finish_selecting. Both paths lock
 * the chosen buttons, update the shared Players records and hand the turn over by toggling a
 * blocking panel. When both sides are done, check_to_all_readys runs once to set up bases, money,
 * traders and the in-game UI, then starts time. rStart must be called after instantiation, because
 * it seeds the 999 "not chosen" sentinels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerGame_Configurator_script : MonoBehaviour {
    public Button[] ArraygroupSelect;
    public Button[] ArrayBaseSelect;
    public Text[] t_name_group;
    public Text[] t_name_locals;
    public Text[] t_name_players;
    public Text[] t_pllvl_players;
    public Text t_status_pick;
    public GameObject Prefab_PlayerGame_UI;
    public GameObject Panel_blockSelecting;
    public GameObject Prefab_Icons;
    public Text[] Names_Groups;
    public Image[] Player_portret_img;
    public bool FirstPlayer;
    public bool enemyselect;
    public bool iselect;
    public bool play;
    int idgp;
    int idbase;
    int PickPlayer;
    public AudioClip ac_select;
    public AudioClip ac_match_start;
    public AudioClip mp_selectend;
    public Text t_aft_pl_1_name;
    public Text t_aft_pl_1_groups;
    public Text t_aft_pl_2_name;
    public Text t_aft_pl_2_groups;
    public Image t_aft_pl_1_icon;
    public Image t_aft_pl_2_icon;
    public AudioClip[] Array_start_gp_voice;

    public void rStart() {
        // 999 marks "nothing chosen yet"; the selection and finish checks test for this value.
        idgp = 999;
        idbase = 999;
        // The blowout countdown is pushed to 999 hours while the match is being configured.
        Loader.msc.HourToBlow = 999;
        for (int i = 0; i < Names_Groups.Length; i++) {
            Names_Groups[i].text = Loader.lngc.GroupsName[i].ToUpper();
        }
        FirstPlayer = Loader.MlGo.Ifirst;
        t_name_players[0].text = (string.Empty + Loader.MlGo.Players[0].NamePlayer).ToUpper();
        t_name_players[1].text = (string.Empty + Loader.MlGo.Players[1].NamePlayer).ToUpper();
        UpdateInfoPlayer(0);
        UpdateInfoPlayer(1);
        Player_portret_img[0].sprite = Loader.MlGo.Players[0].Icon_Player;
        Player_portret_img[1].sprite = Loader.MlGo.Players[1].Icon_Player;
        // Player 0 always picks first, so the status line starts with player 0's name.
        t_status_pick.text = (Loader.lngc.EventsText[328] + " " + t_name_players[0].text + " " + Loader.lngc.EventsText[330]).ToUpper();
        Panel_blockSelecting.SetActive(true);
        // The blocking panel stops input; only the first player starts unblocked.
        if (FirstPlayer) {
            Panel_blockSelecting.SetActive(false);
        }
        LoadLocals();
    }

    void LoadLocals(){
        // Fills location buttons in order and stops at the first empty button slot, so locations
        // beyond the available buttons are not shown.
        for(int i = 0; i < Loader.lngc.LocalsArray.Length; i++){
            if(ArrayBaseSelect[i] != null){
                ArrayBaseSelect[i].GetComponent<Image>().sprite = Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().Prewiw;
                t_name_locals[i].text = Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().NameLocal.ToUpper();
                ArrayBaseSelect[i].gameObject.SetActive(true);
            } else break;
        }
    }

    /// <summary>
    /// Receives the opponent's finished pick. The enemyselect guard makes a repeated message change
    /// nothing except re-running the readiness check.
    /// </summary>
    public void enemy_send_finish_selecting(int gp, int lcb) {
        if (!enemyselect){
            enemyselect = true;
            PickPlayer += 1;
            Loader.MlGo.Players[Loader.MlGo.EnId].IdGroup = gp;
            Loader.MlGo.Players[Loader.MlGo.EnId].IdLocBase = lcb;
            // Disabling the opponent's group and location buttons stops the local player from
            // picking the same ones.
            ArrayBaseSelect[lcb].interactable = false;
            ArraygroupSelect[gp].interactable = false;
            Loader.msc.AS_Replic.PlayOneShot(Array_start_gp_voice[gp]);
            UpdateInfoPlayer(1);
            UpdateInfoPlayer(0);
            // Turn handover: if the local player went first, the opponent was the second pick, so
            // input stays blocked. Otherwise the opponent just finished first, and the local
            // player is unblocked to pick.
            if (FirstPlayer) {
                Panel_blockSelecting.SetActive(true);
                t_status_pick.text = string.Empty;
            } else {
                Panel_blockSelecting.SetActive(false);
                t_status_pick.text = (Loader.lngc.EventsText[328] + " " + t_name_players[1].text + " " + Loader.lngc.EventsText[330]).ToUpper();
            }
        }
        check_to_all_readys();
    }

    public void Press_finish_selecting() {
        // A pick is accepted only once, and only when both a group and a location are set.
        if (!iselect & idgp != 999 & idbase != 999) {
            Panel_blockSelecting.SetActive(true);
            iselect = true;
            PickPlayer += 1;
            // The pick is sent to the opponent as "enhsel&group&base"; enemy_send_finish_selecting
            // takes the same two values.
            Multiplayer_Listener.send_message("enhsel&" + this.idgp + "&" + this.idbase, true);
            Loader.msc.AS_Interface.PlayOneShot(mp_selectend);
            Loader.msc.AS_Replic.PlayOneShot(Array_start_gp_voice[this.idgp]);
            Loader.MlGo.Players[Loader.MlGo.MyId].IdGroup = this.idgp;
            Loader.MlGo.Players[Loader.MlGo.MyId].IdLocBase = this.idbase;
            UpdateInfoPlayer(1);
            UpdateInfoPlayer(0);
            // The first player hands the turn to player 1. The second player's pick completes
            // selection, so the status line is cleared.
            if (FirstPlayer) {
                t_status_pick.text = (Loader.lngc.EventsText[328] + " " + t_name_players[1].text + " " + Loader.lngc.EventsText[330]).ToUpper();
            } else {
                t_status_pick.text = string.Empty;
            }
        }
        check_to_all_readys();
    }

    /// <summary>
    /// Shows a player's group and location names, falling back to default texts while either id is
    /// still 999.
    /// </summary>
    public void UpdateInfoPlayer(int idplayer) {
        string IGC = Loader.lngc.EventsText[331];
        string ILB = Loader.lngc.EventsText[333];
        int GC = Loader.MlGo.Players[idplayer].IdGroup;
        if (GC != 999) {
            IGC = Loader.lngc.GroupsName[GC];
        }
        int LB = Loader.MlGo.Players[idplayer].IdLocBase;
        if (LB != 999) {
            ILB = Loader.lngc.LocalsArray[LB].GetComponent<Local_Scripts>().NameLocal;
        }
        t_name_group[idplayer].text = (string.Empty + IGC + "\n" + ILB).ToUpper();
        t_pllvl_players[idplayer].text = string.Empty + Loader.MlGo.Players[idplayer].pllvl;
    }

    public void check_to_all_readys() {
        // The play flag makes the match setup run only once, even though both pick paths call this
        // check.
        if (enemyselect & iselect & !play) {
            // The two chosen groups are set 500 points more hostile toward each other.
            Loader.msc.ChangeRelative(Loader.MlGo.Players[Loader.MlGo.MyId].IdGroup, Loader.MlGo.Players[Loader.MlGo.EnId].IdGroup, -500);
            play = true;
            Panel_blockSelecting.SetActive(false);
            SetPlayerGroups();
            // The in-game clock starts at 05:00, and the day/night state is refreshed to match.
            Loader.msc.hh = 5; Loader.msc.mm = 0;
            Loader.msc.CheckToChangeDayNight(false);
            this.gameObject.GetComponent<Animator>().SetTrigger("play");
            Loader.msc.AS_Interface.PlayOneShot(ac_match_start);
            // Time is unpaused here; crate_end_panel sets it back to 0 when the match ends.
            Time.timeScale = 1f;
            put_info_to_load_panel();
        }
    }

    /// <summary>
    /// Turns both picked locations into captured home bases. Each group gets 15000 money and one
    /// captured location, and each base gets a trader. The camera centres on the local base, and
    /// the match UI is built.
    /// </summary>
    public void SetPlayerGroups() {
        //Получение данных.
        int GC_ME = Loader.MlGo.Players[Loader.MlGo.MyId].IdGroup;
        int BS_ME = Loader.MlGo.Players[Loader.MlGo.MyId].IdLocBase;
        int GC_EN = Loader.MlGo.Players[Loader.MlGo.EnId].IdGroup;
        int BS_EN = Loader.MlGo.Players[Loader.MlGo.EnId].IdLocBase;
        Loader.lngc.IdGroup = GC_ME;
        Loader.lngc.GetDependence();
        GameObject MyBase = null;
        // MyBase first holds the local player's location, and is later reused for the opponent's.
        MyBase = Loader.lngc.LocalsArray[BS_ME];
        MyBase.GetComponent<Local_Scripts>().Base = 1;
        MyBase.GetComponent<Local_Scripts>().Status = 1;
        MyBase.GetComponent<Local_Scripts>().ProtectId = 2;
        MyBase.GetComponent<Local_Scripts>().IdGpCapture = GC_ME;
        MyBase.GetComponent<Local_Scripts>().GetColor();
        Loader.msc.AllGC[GC_ME].GetComponent<Groups_Scripts>().BaseLocal = MyBase;
        Camera.main.GetComponent<Camera_Scroll_Scr>().LookAtObject(MyBase.transform);
        // The trader is spawned while MyBase still refers to the local base.
        InstaceTrader(MyBase);
        MyBase = Loader.lngc.LocalsArray[BS_EN];
        MyBase.GetComponent<Local_Scripts>().Base = 1;
        MyBase.GetComponent<Local_Scripts>().Status = 1;
        MyBase.GetComponent<Local_Scripts>().ProtectId = 2;
        MyBase.GetComponent<Local_Scripts>().IdGpCapture = GC_EN;
        MyBase.GetComponent<Local_Scripts>().GetColor();
        Loader.msc.AllGC[GC_EN].GetComponent<Groups_Scripts>().BaseLocal = MyBase;
        Loader.msc.AllGC[GC_ME].GetComponent<Groups_Scripts>().LocalCapture = 1;
        Loader.msc.AllGC[GC_EN].GetComponent<Groups_Scripts>().LocalCapture = 1;
        Loader.msc.AllGC[GC_ME].GetComponent<Groups_Scripts>().money = 15000;
        Loader.msc.AllGC[GC_EN].GetComponent<Groups_Scripts>().money = 15000;
        // Open is set to 1 only for the opponent's group.
        Loader.msc.AllGC[GC_EN].GetComponent<Groups_Scripts>().Open = 1;
        InstaceTrader(MyBase);
        GameObject PlayerUI = Instantiate(Prefab_PlayerGame_UI);
        Loader.MlGo.UI_Player_Game = PlayerUI;
        // The match UI lists players by fixed slot 0 and 1, not by local and enemy, so both
        // clients show the same order.
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().GC_1 = Loader.msc.AllGC[Loader.MlGo.Players[0].IdGroup];
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().GC_2 = Loader.msc.AllGC[Loader.MlGo.Players[1].IdGroup];
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().Ic_1.sprite = Loader.MlGo.Players[0].Icon_Player;
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().Ic_2.sprite = Loader.MlGo.Players[1].Icon_Player;
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().t_name_players[0].text = Loader.MlGo.Players[0].NamePlayer;
        PlayerUI.GetComponent<Multiplayer_GamePlayer_UI_Script>().t_name_players[1].text = Loader.MlGo.Players[1].NamePlayer;
        Loader.MlGo.UI_Player_Game.GetComponent<Multiplayer_GamePlayer_UI_Script>().Reload_stat();
        Loader.msc.ReloadPrice_Warrior();
        Loader.msc.Create_Legend_Squade(GC_ME);
    }

    public void Press_Select_My_group(int idgroup = 0) {
        if (!iselect) {
            // Re-enables the previously chosen group button, so that only one group button is
            // disabled at a time.
            if(idgp != 999){
                this.ArraygroupSelect[idgp].interactable = true;
            }
            this.idgp = idgroup;
            this.ArraygroupSelect[idgp].interactable = false;
            // idgp was just set, so this finishes the pick as soon as a location has also been
            // chosen.
            if (idgp != 999 & idbase != 999) {
                Press_finish_selecting();
            }
            Loader.msc.AS_Interface.PlayOneShot(ac_select);
        }
    }

    public void InstaceTrader(GameObject BasePlayer) {
        // Creates a trader under the NPC container at the base's anchored position and calls its
        // Start explicitly before activating it.
        GameObject nS = Instantiate(Loader.msc.Pref_MapTrader);
        nS.transform.SetParent(Loader.lngc.m_npc_cnt);
        nS.transform.localScale = new Vector3(1f, 1f, 1f);
        nS.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        nS.GetComponent<RectTransform>().anchoredPosition3D = BasePlayer.GetComponent<RectTransform>().anchoredPosition3D;
        nS.GetComponent<Trader_Scripts>().Id_Npc = 0;
        nS.GetComponent<Trader_Scripts>().Start();
        // This replaces any NPC array already on the base with a new two-slot array that holds the
        // trader in slot 0.
        BasePlayer.GetComponent<Local_Scripts>().Npc_on_local = new GameObject[2];
        BasePlayer.GetComponent<Local_Scripts>().Npc_on_local[0] = nS;
        nS.SetActive(true);
    }

    public void Press_Select_My_Base(int localid = 0){
        if (!iselect) {
            // Same swap as for groups: the old location button is re-enabled, and the new one is
            // locked.
            if(idbase != 999){
                this.ArrayBaseSelect[this.idbase].interactable = true;
            }
            this.idbase = localid;
            this.ArrayBaseSelect[idbase].interactable = false;
            if (idgp != 999 & idbase != 999) {
                Press_finish_selecting();
            }
            Loader.msc.AS_Interface.PlayOneShot(ac_select);
        }
    }

    /// <summary>
    /// Copies the final portraits, names and group/location texts onto the panel shown after the
    /// match starts.
    /// </summary>
    void put_info_to_load_panel(){
        t_aft_pl_1_icon.sprite = Player_portret_img[0].sprite;
        t_aft_pl_2_icon.sprite = Player_portret_img[1].sprite;
        t_aft_pl_1_name.text = t_name_players[0].text;
        t_aft_pl_2_name.text = t_name_players[1].text;
        t_aft_pl_1_groups.text = t_name_group[0].text;
        t_aft_pl_2_groups.text = t_name_group[1].text;
    }

    public void ClosePanel(){
        GameObject.Destroy(this.gameObject);
    }
}
