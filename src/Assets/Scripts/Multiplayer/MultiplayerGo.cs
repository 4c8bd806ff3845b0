/*
 * Holds the two-player online match state on top of a Google Play Games real-time room. It decides
 * which participant is player 0, exchanges icon and level, and opens the configuration screen. It
 * keeps a fixed table of synchronised warriors, and the set_ methods apply remote updates to them
 * by UID. It also ends the match with a reward panel and persistent stat updates. The GameOver
 * flag makes sure only the first of the end paths (win, lose, leave, enemy leave) takes effect.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MultiplayerGo : MonoBehaviour {
    [Serializable]
    public class Player {
        public int IdGroup;
        public int IdLocBase;
        public int pllvl;
        public string NamePlayer;
        public Sprite Icon_Player;
    }

    /// <summary>
    /// MyId and EnId index both Players and the participant list, and are always 0 and 1 in some
    /// order.
    /// </summary>
    public int MyId, EnId;
    public bool Ifirst;
    public bool GameOver;
    /// <summary>
    /// A fixed table of 100 slots; null slots are free, and lookups skip them.
    /// </summary>
    public Warrior_Scripts[] online_warriors = new Warrior_Scripts[100];
    public Player[] Players = new Player[2];
    public List<Participant> All_Palyer;
    public Participant Self_Player;
    public GameObject ConfigPanel;
    public GameObject UI_Player_Game;

    void Awake() {
        All_Palyer = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
        Self_Player = PlayGamesPlatform.Instance.RealTime.GetSelf();
    }

    // Use this for initialization
    void Start() {
        GameOver = false;
        Ifirst = false;
        MyId = 1;
        EnId = 0;
        // The player whose participant comes first in the connected list becomes player 0, picks
        // first and has Ifirst set.
        if (All_Palyer[0].ParticipantId == Self_Player.ParticipantId) {
            Ifirst = true;
            MyId = 0;
            EnId = 1;
        }
        Players[MyId].NamePlayer = All_Palyer[MyId].DisplayName;
        Players[EnId].NamePlayer = All_Palyer[EnId].DisplayName;
        // The saved icon index and level are sent to the opponent as "mic&icon&level";
        // i_get_enemy_icon takes the same two values.
        int ICID = PlayerPrefs.GetInt("icmp");
        int PLLvL = PlayerPrefs.GetInt("pllvl");
        Players[MyId].pllvl = PLLvL;
        Multiplayer_Listener.send_message("mic&" + ICID + "&" + PLLvL, true);
        Players[MyId].Icon_Player = Loader.msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayMpIcon[ICID];
        // 999 marks the location as unchosen, so the configuration screen shows its default text.
        Players[0].IdLocBase = 999;
        Players[1].IdLocBase = 999;
        create_multiplayer_game();
    }

    public void create_multiplayer_game() {
        ConfigPanel = Instantiate(Loader.msc.Prefab_mp_create_game);
        ConfigPanel.GetComponent<MultiplayerGame_Configurator_script>().rStart();
    }

    void crate_end_panel(int end_status_id_event, int rates, int moneys, int exps, int id_win_player) {
        // Pausing time here freezes the match behind the result panel. id_win_player selects which
        // player's win marker is shown.
        Time.timeScale = 0f;
        GameObject panel = Instantiate(Loader.msc.GameWinMpGame);
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_name_players[0].text = Players[0].NamePlayer.ToUpper();
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_name_players[1].text = Players[1].NamePlayer.ToUpper();
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_player_levels[0].text = (Loader.lngc.EventsText[134] + " " + Players[0].pllvl).ToUpper();
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_player_levels[1].text = (Loader.lngc.EventsText[134] + " " + Players[1].pllvl).ToUpper();
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().I_Player_Icon[0].sprite = Players[0].Icon_Player;
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().I_Player_Icon[1].sprite = Players[1].Icon_Player;
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_gameovet_title.text = (Loader.lngc.EventsText[329].ToUpper());
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_winlose_status.text = (Loader.lngc.EventsText[end_status_id_event].ToUpper());
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_btn_close.text = (Loader.lngc.EventsText[87].ToUpper());
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().PlayerWinObj[id_win_player].SetActive(true);
        panel.GetComponent<Multiplayer_wlpnl_Scripts>().t_stat_added.text = (Loader.lngc.EventsText[334] + " +" + rates + "\n" + Loader.lngc.EventsText[335] + " +" + exps + "\n" + Loader.lngc.EventsText[336] + " +" + moneys).ToUpper();
    }

    //Связь с варриорами
    public void added_warrior_to_list(GameObject Warrior) {
        // Takes the first free slot; if all 100 are used, the warrior is silently left out of
        // synchronisation.
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] == null) {
                online_warriors[i] = Warrior.GetComponent<Warrior_Scripts>();
                break;
            }
        }
    }

    public void enemy_leave_game(){
        if (!GameOver) {
            GameOver = true;
            LeavRoom();
            // An opponent who leaves within 150 seconds of level load gives only 250 money. Later,
            // it pays win rewards; with LevelGroup 3, that is 2000 + 500 × 3 = 3500 money, 25
            // rating and 50–74 experience.
            int money = 250;
            int rates = 0;
            int exps = 0;
            if (Time.timeSinceLevelLoad > 150f) {
                money = 2000 + 500 * Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
                rates = 25;
                exps = UnityEngine.Random.Range(50, 75);
            }
            crate_end_panel(338, rates, money, exps, MyId);
            Added_Static(rates, money, exps);
        }
    }

    /// <summary>
    /// A player who quits earns nothing, and no stats are saved.
    /// </summary>
    public void i_leave_game() {
        if (!GameOver) {
            GameOver = true;
            int money = 0;
            int rates = 0;
            int exps = 0;
            crate_end_panel(130, rates, money, exps, EnId);
        }
    }

    public void i_lose_game(){
        if (!GameOver) {
            GameOver = true;
            // The loss is sent twice, once with each flag value, before leaving the room.
            Multiplayer_Listener.send_message("los", false);
            Multiplayer_Listener.send_message("los", true);
            LeavRoom();
            // Loser's money scales with group level: level 2 gives 750 + 500 = 1250, plus 25–39
            // experience and no rating.
            int money = 750 + 250 * Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
            int rates = 0;
            int exps = UnityEngine.Random.Range(25, 40);
            crate_end_panel(94, rates, money, exps, EnId);
            Added_Static(rates, money, exps);
        }
    }

    public void i_win_game(){
        if (!GameOver) {
            GameOver = true;
            LeavRoom();
            // Same payout as a late enemy leave, but experience is drawn from 65–74.
            int money = 2000 + 500 * Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
            int rates = 25;
            int exps = UnityEngine.Random.Range(65, 75);
            crate_end_panel(103, rates, money, exps, MyId);
            Added_Static(rates, money, exps);
        }
    }

    public void check_main_to_defeated() {
        // Defeat needs both conditions at once: no captured locations and no warriors in the
        // sector. The match UI is refreshed on every call either way.
        if (Loader.lngc.MGC.GetComponent<Groups_Scripts>().LocalCapture <= 0 & Loader.lngc.MGC.GetComponent<Groups_Scripts>().WarriorInSector <= 0) {
            i_lose_game();
        }
        if(UI_Player_Game != null){
            UI_Player_Game.GetComponent<Multiplayer_GamePlayer_UI_Script>().Reload_stat();
        }
    }

    public void LeavRoom() {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    /// <summary>
    /// The rating update happens asynchronously. The current leaderboard score is loaded, the rate
    /// is added and clamped to 0..10000, and the result is reported from the callback, so 9990 + 25
    /// is reported as 10000. Money and experience are added to PlayerPrefs right away, and the
    /// achievement is incremented by one.
    /// </summary>
    public static void Added_Static(int ad_rate, int ad_money, int ad_exp) {
        int Rank = 25;
        long RateLong = 0;
        PlayGamesPlatform.Instance.LoadScores("YOUR_LEADERBOARD_ID", LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) => {
            RateLong = data.PlayerScore.value;
            Rank = (int)RateLong;
            Rank += ad_rate;
            Rank = Mathf.Clamp(Rank, 0, 10000);
            Social.ReportScore(Rank, "YOUR_LEADERBOARD_ID", (bool success) => { });
        });
        int myMoney = PlayerPrefs.GetInt("pfmn");
        myMoney += ad_money;
        PlayerPrefs.SetInt("pfmn", myMoney);
        int MyExp = PlayerPrefs.GetInt("pfexp");
        MyExp += ad_exp;
        PlayerPrefs.SetInt("pfexp", MyExp);
        PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1, (bool success) => { });
    }

    public void set_message_to_chat(int id_player, string meschat) {
        if (UI_Player_Game != null) {
            UI_Player_Game.GetComponent<Multiplayer_GamePlayer_UI_Script>().added_message_to_chat(id_player, meschat);
        }
    }

    /// <summary>
    /// Like the other set_ methods, this finds the first warrior with a matching UID, does nothing
    /// for an unknown UID, and passes true to the warrior call. Height is fixed at 0.
    /// </summary>
    public void set_warrior_new_move_position(string uid_warrior, float x, float z) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].SetNewMovePos(new Vector3(x, 0, z), true);
                break;
            }
        }
    }

    public void i_get_enemy_icon(int idic, int pllvl) {
        Players[EnId].Icon_Player = Loader.msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayMpIcon[idic];
        Players[EnId].pllvl = pllvl;
        if (ConfigPanel != null) {
            ConfigPanel.GetComponent<MultiplayerGame_Configurator_script>().Player_portret_img[EnId].sprite = Players[EnId].Icon_Player;
            ConfigPanel.GetComponent<MultiplayerGame_Configurator_script>().t_pllvl_players[EnId].text = string.Empty + pllvl;
        }
    }

    public void set_warrior_stop_move(string uid_warrior) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].squade_stop(true);
                break;
            }
        }
    }

    public void set_warrior_start_move(string uid_warrior) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].squade_move(true);
                break;
            }
        }
    }

    public void set_new_arm_to_warrior(string uid_warrior, int new_arm_id) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].Index_Armore = new_arm_id;
                online_warriors[i].Refresh_Armore();
                break;
            }
        }
    }

    public void set_new_weapon_to_warrior(string uid_warrior, int new_weapon_id) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].Index_Weapon = new_weapon_id;
                online_warriors[i].Refresh_Weapon();
                break;
            }
        }
    }

    public void set_new_hp_to_warrior(string uid_warrior, int new_health) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].Health = new_health;
                break;
            }
        }
    }

    public void set_new_squadename(string uid_warrior, string namesquade) {
        for (int i = 0; i < online_warriors.Length; i++) {
            // This matches the UID of the warrior's squad, not the warrior, so one message renames
            // the squad of the first matching warrior.
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].SquadeCore.GetComponent<Squade_Scripts>().UID) {
                online_warriors[i].SquadeCore.GetComponent<Squade_Scripts>().PlNameSq = namesquade;
                break;
            }
        }
    }

    public void set_warrior_attack(string uid_one, string uid_two) {
        GameObject Scr = null;
        GameObject Vic = null;
        // Scans until both attacker and victim are found; if either UID is missing, no attack
        // starts.
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] == null) {
                continue;
            }
            if (online_warriors[i].UID == uid_one) {
                Scr = online_warriors[i].gameObject;
            }
            if (online_warriors[i].UID == uid_two) {
                Vic = online_warriors[i].gameObject;
            }
            if (Vic != null & Scr != null) {
                Scr.GetComponent<Warrior_Scripts>().attack_start(Vic.transform, true);
                break;
            }
        }
    }

    public void set_squade_dead(string uid_warrior) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                online_warriors[i].Death(true);
                // Clearing the slot lets added_warrior_to_list reuse it.
                online_warriors[i] = null;
                break;
            }
        }
    }

    public void set_new_warrior_position(string uid_warrior, float x, float y) {
        for (int i = 0; i < online_warriors.Length; i++) {
            if (online_warriors[i] != null && uid_warrior == online_warriors[i].UID) {
                // The Vector3 becomes the Vector2 anchoredPosition, so only x and y are applied.
                online_warriors[i].GetComponent<RectTransform>().anchoredPosition = new Vector3(x, y, 0f);
                break;
            }
        }
    }

}
