/*
 * These tests play multiplayer from the menu through the match to its end panel, with "peer"
 * commands acting as the other player: joining, inviting, leaving and sending messages. Messages
 * are '&'-separated strings whose first field is a tag. The helpers build on one another: Tab
 * opens the multiplayer tab, Ready finds a game and has both sides ready, Match loads the map and
 * makes both picks, and Back returns to the tab. Sent lists what the player's game has sent;
 * reading it empties that list, so a bare Sent call clears old messages before a check. Room reads
 * who is in the room.
 */
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

namespace Tests
{
    using static Play;

    /// <summary>Multiplayer (IdGame 3) through the Google Play Games stand-in; the other player is the host's `peer`.</summary>
    public class MultiplayerTests
    {
        /// <summary>
        /// These are command prefixes: Pick for the match configurator's choices, Mp for the
        /// multiplayer tab and Hud for the in-match chat and sliders.
        /// </summary>
        const string Pick = "MultiplayerGame_Configurator_script.Press_Select_My_", Mp = "mm_multiplayer_scripts.", Hud = "Multiplayer_GamePlayer_UI_Script.";

        /// <summary>
        /// Tab loads the start scene in language 1 and opens the multiplayer tab directly, with no
        /// end panel to leave first.
        /// </summary>
        static string Tab(Play play) => play.Do("LoadScripts.SetLang 1", "LoadScripts.LoadScene") + Back(play, false);

        /// <summary>The menu's multiplayer tab (after a match: from its end panel).</summary>
        static string Back(Play play, bool fromMatch = true) => play.Do((fromMatch ? new[] { "Multiplayer_wlpnl_Scripts.Press_ExitToMenu", "SceneReloader_Scripts.LoadScene" }
            : new string[0]).Concat(new[] { "mm_main_scripts.OpenPanel 0", "mm_main_scripts.EnableNowPanelPanel", "mm_playpanel_scripts.Press_Show_SubPanel 1" }).ToArray());

        /// <summary>A random game found with the peer (id rival: the player hosts; alpha: the peer does), both ready: the player's map 7, the peer's 4.</summary>
        static string Ready(Play play, string peer = "rival", int build = 10) => play.Do("set LocalPlayMp 8", Mp + "Press_play_random",
            "peer join " + peer, "GameIsReady_Scripts.press_accept_game", "peer send mgd&4&" + build);

        /// <summary>The match loaded and set up, the host picking first.</summary>
        static string Match(Play play, string peer = "rival", int group = 8, int home = 9, int peerGroup = 1, int peerHome = 0)
        {
            // Waiting one second lets the loaded scene start before any picks are made.
            string s = Ready(play, peer) + play.Do("GameIsReady_Scripts.start_mathc", "SceneReloader_Scripts.LoadScene", "wait 1");
            string[] mine = { Pick + "group " + group, Pick + "Base " + home }, theirs = { $"peer send enhsel&{peerGroup}&{peerHome}" };
            // The host picks first. With "rival" the player hosts, so the player's picks go first;
            // with "alpha" the peer hosts, so its enhsel goes first.
            return s + play.Do(peer == "rival" ? mine.Concat(theirs).ToArray() : theirs.Concat(mine).ToArray());
        }

        /// <summary>
        /// Only lines starting with "[peer] " count as sent messages; the room line is skipped, and
        /// the 7-character prefix is cut off.
        /// </summary>
        static string[] Sent(Play play) => play.Do("peer show").Split('\n').Where(l => l.StartsWith("[peer] ") && !l.StartsWith("[peer] room:"))
            .Select(l => l.Substring(7).Trim()).ToArray();

        /// <summary>
        /// Room uses the last room line and cuts off the 12-character "[peer] room:" prefix. An
        /// empty room gives "".
        /// </summary>
        static string Room(Play play) => play.Do("peer show").Split('\n').Last(l => l.StartsWith("[peer] room:")).Substring(12).Trim();

        static Warrior_Scripts Warrior(string uid) => Engine.FindAll<Warrior_Scripts>().FirstOrDefault(w => w.UID == uid);
        static Squade_Scripts Squad(string uid) => Engine.FindAll<Squade_Scripts>().FirstOrDefault(s => s.UID == uid);
        /// <summary>
        /// In a crtsq message, field 6 holds the warrior uids, separated by '!', and field 7 holds
        /// the squad uid. For "crtsq&amp;1&amp;0&amp;1&amp;999&amp;999&amp;a1!a2!!&amp;sa" this
        /// gives a1, a2, "" and "" in squad sa.
        /// </summary>
        static string[] Uids(string crtsq) => crtsq.Split('&')[6].Split('!');

        [Fact]
        public void Signing_in_shows_level_score_leaderboard_and_achievements_signed_out_nothing_is_found()
        {
            using var play = new Play();
            PlayerPrefs.SetInt("pfexp", 2500);
            // A remote player's score fills the leaderboard before the tab opens.
            new RemotePlayer("zed", "Zed").ReportScore(40, "YOUR_LEADERBOARD_ID");
            string s = Tab(play);
            Assert.Contains("t_player_stat: NOVICE / LEVEL 2", s);
            Assert.Equal(2, PlayerPrefs.GetInt("pllvl"));
            Assert.Contains("t_my_rate_text: MY SCORE: / <COLOR=SILVER><SIZE=15>0</SIZE></COLOR>", s);
            Assert.Contains("t_label_leadersList: <SIZE=8><COLOR=ORANGE>1.</COLOR> ZED / </SIZE><COLOR=GREY>SCORE: 40</COLOR>", s);
            Assert.Contains("[achievements] none yet", play.Do(Mp + "Press_Open_Achivenment"));

            // When signed out, the achievements button prints nothing, and a random search never
            // reaches a room.
            s = play.Do(Mp + "Sign_Out", Mp + "Press_Open_Achivenment", Mp + "Press_play_random", "peer join");
            Assert.DoesNotContain("[achievements]", s);
            Assert.Contains("? no room waits for a player", s);
            play.Do(Mp + "press_abort_game");
            // After signing in again, achievements open as before.
            Assert.Contains("[achievements] none yet", play.Do(Mp + "Sign_Inn", Mp + "Press_Open_Achivenment"));
            play.NoErrors();
        }

        [Theory]
        [InlineData(12500, "MASTER / LEVEL 12", 12)]
        [InlineData(30500, "LEGEND / LEVEL 30", 30)]
        public void Past_3000_experience_the_level_keeps_counting_and_the_rank_rises(int exp, string stat, int level)
        {
            using var play = new Play();
            PlayerPrefs.SetInt("pfexp", exp);
            // Only the printed rank and level are checked, together with the stored pllvl.
            Assert.Contains("t_player_stat: " + stat, Tab(play));
            Assert.Equal(level, PlayerPrefs.GetInt("pllvl"));
        }

        [Fact]
        public void An_invitation_is_listed_then_declined_or_accepted()
        {
            using var play = new Play();
            Tab(play);
            Assert.Contains("t_label: INVITE FROM  / <COLOR=ORANGE>ALPHA</COLOR>", play.Do("peer invite alpha"));
            Assert.Contains("t_label: ALPHA INVITES YOU TO A GAME", play.Do("invitePref_scripts.Prss_to_this"));
            // Declining removes the invitation row, and no room is joined.
            play.Do("mmInvite_panel_scripts.Prss_decline");
            Assert.DoesNotContain(Engine.FindAll<invitePref_scripts>(), i => i.gameObject.activeSelf);
            Assert.Equal("", Room(play));

            // The inviter leaves before the accept, so accepting reaches no ready screen.
            play.Do("peer invite alpha", "peer leave", "invitePref_scripts.Prss_to_this");
            Assert.DoesNotContain("GAME IS READY", play.Do("mmInvite_panel_scripts.Press_Accept"));
            play.Do("peer invite alpha", "invitePref_scripts.Prss_to_this");
            Assert.Contains("t_lb_gameis_ready: GAME IS READY", play.Do("mmInvite_panel_scripts.Press_Accept"));
            Assert.DoesNotContain(Engine.FindAll<invitePref_scripts>(), i => i.gameObject.activeSelf);// the accepted row is gone
            Assert.Equal("Alpha, Player", Room(play));
            play.NoErrors();
        }

        [Fact]
        public void A_random_search_runs_until_cancelled_a_friend_game_waits_for_the_friend()
        {
            using var play = new Play();
            Tab(play);
            // Two seconds of waiting show as 00:02 on the search timer.
            string s = play.Do(Mp + "Press_play_random", "wait 2");
            Assert.Contains("t_mp_label_proces_finding: Searching...", s);
            Assert.Contains("t_time_find_label: 00:02", s);
            mm_multiplayer_scripts mp = play.Find<mm_multiplayer_scripts>();
            play.Do(Mp + "press_abort_game");
            Assert.False(mp.Find_Panel.activeSelf);
            // After an abort, the search no longer waits, so a joining peer finds no room.
            Assert.Contains("? no room waits for a player", play.Do("peer join"));

            Assert.Contains("t_lb_gameis_ready: GAME IS READY", play.Do(Mp + "Press_play_frend", "peer join friend"));
            Assert.Equal("Friend, Player", Room(play));
            play.NoErrors();
        }

        [Fact]
        public void Both_ready_loads_the_hosts_map_as_a_multiplayer_match()
        {
            using var play = new Play();
            // icmp is the player's icon; it comes back in the "mic&3&0" sent once the match loads.
            PlayerPrefs.SetInt("icmp", 3);
            Tab(play);
            string s = Ready(play) + play.Do("GameIsReady_Scripts.press_accept_game");
            Assert.Contains("[anim] MyAnimator: ready", s);
            Assert.Contains("t_lb_player_ME_name: PLAYER / <SIZE=8>ARMY WAREHOUSES</SIZE>", s);
            Assert.Contains("t_lb_player_EN_name: RIVAL / <SIZE=8>BAR</SIZE>", s);
            // Before the match, the player sends only its map and build.
            Assert.Equal(new[] { "mgd&7&10" }, Sent(play));

            s = play.Do("GameIsReady_Scripts.start_mathc", "SceneReloader_Scripts.LoadScene", "wait 1");
            Assert.Contains("[scene 8]", s);
            Assert.Equal(3, Loader.lngc.IdGame);
            // The player who hosted stores IdGame 3 and Ifirst, meaning it picks first.
            Assert.True(Loader.MlGo.Ifirst);
            Assert.Equal(new[] { "mic&3&0" }, Sent(play));
            Assert.Contains("t_status_pick: PLAYER PLAYER IS CHOOSING", s);

            // A second Play where the peer hosts loads a different scene, and the player is not
            // first and takes id 1.
            using var second = new Play();
            Tab(second);
            Assert.Contains("[scene 5]", Ready(second, "alpha") + second.Do("GameIsReady_Scripts.start_mathc", "SceneReloader_Scripts.LoadScene", "wait 1"));
            Assert.False(Loader.MlGo.Ifirst);
            Assert.Equal(1, Loader.MlGo.MyId);
            second.NoErrors();
        }

        [Fact]
        public void Groups_and_bases_are_picked_in_turn_then_bases_traders_money_and_clock_are_set()
        {
            using var play = new Play();
            Tab(play);
            Ready(play);
            play.Do("GameIsReady_Scripts.start_mathc", "SceneReloader_Scripts.LoadScene", "wait 1", Pick + "group 8", "MultiplayerGame_Configurator_script.Press_finish_selecting");
            // Finishing after a group but without a base sends no enhsel yet.
            Assert.DoesNotContain(Sent(play), m => m.StartsWith("enhsel"));
            // The peer's "mic" sets its portrait and level in slot 1.
            Assert.Contains("t_pllvl_player1: 3", play.Do("peer send mic&5&3"));
            Assert.Equal("icon_mp5", play.Find<MultiplayerGame_Configurator_script>().Player_portret_img[1].sprite.name);
            string s = play.Do(Pick + "Base 9");
            Assert.Contains("t_name_group0: CLEAR SKY / POND", s);
            Assert.Contains("t_status_pick: PLAYER RIVAL IS CHOOSING", s);
            // The player's group and base go out together in a single enhsel once the base is
            // chosen.
            Assert.Contains("enhsel&8&9", Sent(play));

            s = play.Do("peer send enhsel&1&0");
            Assert.Contains("[anim] MpCreateGame(Clone): play", s);
            Assert.Contains("t_name_group1: DUTY / FREEDOM BASE", s);
            // Each side's base (location 9 for group 8, location 0 for group 1) is captured,
            // marked as a base and given a trader. Each group starts with 15000 money and one
            // location.
            foreach (var (local, group) in new[] { (9, 8), (0, 1) })
            {
                Assert.Equal((group, 1), (Local(local).IdGpCapture, Local(local).Base));
                Assert.NotNull(Local(local).Npc_on_local[0].GetComponent<Trader_Scripts>());
                Assert.Equal((15000, 1), (Group(group).money, Group(group).LocalCapture));
            }
            // The clock starts at 5:00 with HourToBlow set to 999.
            Assert.Equal((5, 0, 999), (Loader.msc.hh, Loader.msc.mm, Loader.msc.HourToBlow));
            // The host's starting squad of group 8 is sent to the peer and counts 4 warriors.
            Assert.Contains(Sent(play), m => m.StartsWith("crtsq&8&4&2&1&1&"));
            Assert.Equal(4, Group(8).WarriorInSector);
            play.NoErrors();
        }

        [Fact]
        public void The_other_players_squads_moves_captures_bases_attacks_deaths_equipment_and_names_are_mirrored()
        {
            using var play = new Play();
            Tab(play);
            Match(play);
            // The first warrior of the player's starting squad, later the target of the peer's
            // attack.
            string mine = Uids(Sent(play).First(m => m.StartsWith("crtsq")))[0];
            play.Do("GameUI_Scripts.Press_Pda_Open", "pda_panel_Scripts.Open_Panel 1", "Pda_Warrior_Scripts#1.Prss_to_Warrior",
                "Pda_SquadePanel_Scripts.Prss_Button_Create_New", "pda_panel_Scripts.Press_Close_Pda", "wait 6");
            // A squad made from the PDA goes out with 999 in fields 3 to 5, unlike the starting
            // squad.
            Assert.Contains(Sent(play), m => m.StartsWith("crtsq&8&0&999&999&999&"));

            // The peer creates squad sa holding a1 and a2, then adds a3 in slot 2. A wded for an
            // unknown uid must be ignored without an error.
            play.Do("peer send crtsq&1&0&1&999&999&a1!a2!!&sa", "peer send adw&sa&1&2&a3&0", "peer send wded&nobody");
            Squade_Scripts sa = Squad("sa");
            Assert.Equal(1, sa.GroupId);
            Assert.Equal(new[] { "a1", "a2", "a3" }, sa.Warriors.Take(3).Select(w => w.GetComponent<Warrior_Scripts>().UID));
            Assert.Equal(3, Group(1).WarriorInSector);
            // The peer's squad appears at location 0, its group's base.
            Assert.True(Vector3.Distance(Warrior("a1").transform.position, Local(0).transform.position) < 0.5f);

            // nmp carries a target position that a1 starts walking toward.
            play.Do("peer send nmp&a1&0&-1", "wait 2");
            Assert.Equal(new Vector3(0, 0, -1), Warrior("a1").MovePosition);
            Assert.True(Warrior("a1").transform.position.x > -4.9f);
            // stp zeroes the warrior's NavMeshAgent speed, and str restores it.
            play.Do("peer send stp&a1");
            Assert.Equal(0f, Warrior("a1").GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
            play.Do("peer send str&a1", "peer send wp&a1&150&200");// the map canvas's pixels
            Assert.True(Warrior("a1").GetComponent<UnityEngine.AI.NavMeshAgent>().speed > 0f);
            Assert.True(Vector3.Distance(Warrior("a1").transform.position, new Vector3(1.5f, 0f, 2f)) < 0.1f);

            // lcc captures location 5 for group 1, and newbs moves that group's base there, so
            // location 0 stops being a base.
            play.Do("peer send lcc&5&1&999", "peer send newbs&5&1");
            Assert.Equal((1, 1, 0), (Local(5).IdGpCapture, Local(5).Base, Local(0).Base));
            Assert.Equal((2, Local(5).gameObject), (Group(1).LocalCapture, Group(1).BaseLocal));

            // These messages set a1's weapon index, armour index and health, and name the squad.
            play.Do("peer send wn&a1&13", "peer send ar&a1&20", "peer send h1&a1&250&", "peer send sqn&sa&Wolves");
            Warrior_Scripts a1 = Warrior("a1");
            Assert.Equal((13, 20, 250), (a1.Index_Weapon, a1.Index_Armore, a1.Health));
            // Damage and armour come from the item tables at the given indexes, not from the
            // message.
            Assert.Equal(Loader.itmc.all_weapon[13].Damage, a1.Damage_Weapon);
            Assert.Equal(Loader.itmc.all_armore[20].Armore, a1.Armore);
            Assert.Equal("Wolves", sa.PlNameSq);

            // A peer attack lowers the player's warrior's health below 500. A death removes a2 and
            // drops group 1 from 3 warriors to 2.
            play.Do("peer send watk&a3&" + mine, "peer send wded&a2");
            Assert.True(Warrior(mine).Health < 500);
            Assert.Null(Warrior("a2"));
            Assert.Equal(2, Group(1).WarriorInSector);
            play.NoErrors();
        }

        [Fact]
        public void Chat_lines_go_both_ways_and_the_hud_weighs_both_sides()
        {
            using var play = new Play();
            Tab(play);
            Match(play);
            var hud = play.Find<Multiplayer_GamePlayer_UI_Script>();
            Assert.Equal((5f, 1f), (hud.sl_1.value, hud.sl_2.value));
            play.Do("peer send crtsq&1&4&2&999&999&a1!a2!!&sa");
            // The peer's two-warrior squad raises the second slider from 1 to 3.
            Assert.Equal(3f, hud.sl_2.value);

            play.Do("peer send chat&1&hello there");
            // A peer line sets the unread marker for slot 1, and opening the chat clears it.
            Assert.True(hud.Mes_have[1].activeSelf);
            Assert.Contains("t_text_chat:  / <color=orange>Rival:</color> hello there", play.Do(Hud + "press_show_chat"));
            Assert.False(hud.Mes_have[1].activeSelf);
            // This call only clears earlier messages so the next checks start empty.
            Sent(play);
            // Sending an empty input sends nothing.
            play.Do(Hud + "press_send_message");
            Assert.Empty(Sent(play));
            Assert.Contains("<color=orange>Player:</color> hi all", play.Do("set if_chat hi all", Hud + "press_send_message"));
            Assert.Equal(new[] { "chat&0&hi all" }, Sent(play));
            // After sending, the input field is cleared.
            Assert.Equal("", hud.if_chat.text);
            play.NoErrors();
        }

        [Fact]
        public void A_win_pays_rub_xp_and_score_an_early_leaver_pays_little_leaving_pays_nothing()
        {
            using var play = new Play();
            Tab(play);
            Match(play);
            // Two "los" messages from the peer end the match in a player win.
            string s = play.Do("peer send los", "peer send los");
            Assert.Contains("t_winlose_status: VICTORY!", s);
            Assert.Contains("MONEY +3000", s);
            Assert.Single(Engine.FindAll<Multiplayer_wlpnl_Scripts>());
            Assert.True(play.Find<Multiplayer_wlpnl_Scripts>().PlayerWinObj[0].activeSelf);
            Assert.Equal(3000, PlayerPrefs.GetInt("pfmn"));
            // The experience gain varies between runs, so only a range is checked.
            Assert.InRange(PlayerPrefs.GetInt("pfexp"), 65, 74);
            Assert.Equal(1, PlayGamesPlatform.Instance.GetAchievementSteps("ACHIEVEMENT_ID_PLACEHOLDER"));
            // The match ends with the peer still in the room.
            Assert.Equal("Rival", Room(play));

            s = Back(play);
            Assert.Contains("t_money_profile: RUB 3000", s);
            // The menu shows the win's score of 25, and the leaderboard lists the player first.
            Assert.Contains("MY SCORE: / <COLOR=SILVER><SIZE=15>25</SIZE>", s);
            Assert.Contains("1.</COLOR> PLAYER / </SIZE><COLOR=GREY>SCORE: 25", s);

            // A peer leaving mid-match pays only 250 and no rating or experience: 3000 + 250 =
            // 3250.
            s = Match(play) + play.Do("peer leave");
            Assert.Contains("t_winlose_status: THE OPPONENT LEFT THE GAME", s);
            Assert.Contains("t_stat_added: RATING +0 / EXPERIENCE +0 / MONEY +250", s);
            Assert.Equal(3250, PlayerPrefs.GetInt("pfmn"));

            Back(play);
            Match(play);
            // Leaving from the pause menu loads scene 19, pays nothing and keeps the peer in the
            // room.
            Assert.Contains("[scene 19]", play.Do("GameUI_Scripts.Press_pauseset", "PausePanel_Scripts.Press_Exit", "SceneReloader_Scripts.LoadScene"));
            Assert.Equal("Rival", Room(play));
            Assert.Equal(3250, PlayerPrefs.GetInt("pfmn"));
            play.NoErrors();
        }

        [Fact]
        public void A_dropped_connection_shows_one_filled_end_panel()
        {
            using var play = new Play();
            Tab(play);
            Match(play);
            // The room is left from the platform side, not from a menu command.
            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
            // A 0.05-second wait is enough for the single end panel to fill.
            Assert.Contains("t_winlose_status: YOU LEFT THE GAME", play.Do("wait 0.05"));
            Assert.Single(Engine.FindAll<Multiplayer_wlpnl_Scripts>());
            Assert.Equal(0, PlayerPrefs.GetInt("pfmn"));
            play.NoErrors();
        }

        [Fact]
        public void A_squad_fights_a_mutant_without_telling_the_other_player()
        {
            using var play = new Play();
            Tab(play);
            Match(play);
            play.Do("MainScript.CallMutant", "wait 1");
            Warrior_Scripts mine = Engine.FindAll<Warrior_Scripts>().First(w => w.IdGroups == 8);
            Monster_Scripts m = Engine.FindAll<Monster_Scripts>()[0];
            // The mutant is placed on the player's warrior so a fight starts in the next half
            // second.
            m.transform.position = m.MovePosition = mine.transform.position;
            Sent(play);
            play.Do("wait 0.5");
            Assert.True(Engine.FindAll<Warrior_Scripts>().Any(w => w.AttackTarget == m.transform));
            // Fights with mutants send no "watk" to the other player.
            Assert.DoesNotContain(Sent(play), x => x.StartsWith("watk"));
            play.NoErrors();
        }

        [Fact]
        public void Avatar_icons_are_bought_once_with_rub_and_the_update_link_prints()
        {
            using var play = new Play();
            Tab(play);
            // Icon 4 costs 10000, and with no money the purchase is refused without any change.
            Assert.Contains("t_name_buy_icon: Buy icon for 10000", play.Do(Mp + "press_to_icon 4"));
            Assert.Contains("t_name_buy_icon: Not enough money", play.Do(Mp + "Press_Buy_Icon"));
            Assert.Equal(0, PlayerPrefs.GetInt("icmp"));

            PlayerPrefs.SetInt("pfmn", 12000);
            // 12000 − 10000 = 2000 is left after buying icon 4.
            Assert.Contains("t_money_profile: RUB 2000", play.Do(Mp + "Press_Buy_Icon"));
            mm_multiplayer_scripts mp = play.Find<mm_multiplayer_scripts>();
            Assert.Equal(("avatar4", 4), (mp.ic_mp_player.sprite.name, PlayerPrefs.GetInt("icmp")));
            // Icon 1 is chosen with no buy prompt, so icons below 4 need no purchase here.
            play.Do(Mp + "press_to_icon 1");
            Assert.Equal(1, PlayerPrefs.GetInt("icmp"));
            // Once bought, icon 4 is chosen again without a prompt or a second charge.
            Assert.DoesNotContain("t_name_buy_icon", play.Do(Mp + "press_to_icon 4"));
            Assert.Equal((4, 2000), (PlayerPrefs.GetInt("icmp"), PlayerPrefs.GetInt("pfmn")));
            Assert.False(mp.panel_buy_icon.activeSelf);

            Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.BridaLin.WG", play.Do(Mp + "Press_Update_game"));
            play.NoErrors();
        }

        [Fact]
        public void Squads_warriors_captures_and_bases_the_game_sends_are_applied_by_the_other_game()
        {
            string[] sent;
            using (var play = new Play())
            {
                Tab(play);
                Match(play);
                // The player makes a second squad, hires a warrior into it from the inventory,
                // drags a warrior to location 6, and builds a base there.
                play.Do("GameUI_Scripts.Press_Pda_Open", "pda_panel_Scripts.Open_Panel 1", "Pda_Warrior_Scripts#1.Prss_to_Warrior",
                    "Pda_SquadePanel_Scripts.Prss_Button_Create_New", "pda_panel_Scripts.Press_Close_Pda", "wait 25",
                    "click Warrior(Clone)#5", "GameUI_Scripts.Press_Open_Invent", "Inventory_Scripts.Press_To_Warrior 1", "Inventory_WarAdded_Scripts#1.Press_buy",
                    "drag Warrior(Clone)#1 2.5 1", "wait 40", "click Local6", "GameUI_Scripts.Press_Make_base");
                sent = Sent(play);
                // Two squads of group 8 go out: the starting squad and the one made in the PDA.
                Assert.Equal(2, sent.Count(m => m.StartsWith("crtsq&8&")));
                Assert.Contains(sent, m => m.StartsWith("adw&"));
                Assert.Contains("lcc&6&8&999", sent);
                Assert.Contains("newbs&6&8", sent);
                play.NoErrors();
            }
            using (var other = new Play())
            {
                // A different random seed gives this game different ids, so matches can only come
                // from the replayed messages.
                UnityEngine.Random.InitState(8);// another device: other ids
                Tab(other);
                // The mirrored game has the peer hosting, with the sides swapped: the player takes
                // group 1 at base 0 and the peer takes group 8 at base 9.
                Match(other, "alpha", 1, 0, 8, 9);
                // Only squad, warrior, capture and base messages are replayed into the second
                // game.
                foreach (string m in sent.Where(m => new[] { "crtsq", "adw", "lcc", "newbs" }.Contains(m.Split('&')[0]))) other.Do("peer send " + m);
                foreach (string m in sent.Where(m => m.StartsWith("crtsq")))
                {
                    Squade_Scripts sq = Squad(m.Split('&')[7]);
                    Assert.Equal(8, sq.GroupId);
                    string[] uids = Uids(m);
                    // Empty uid slots are skipped; the filled ones must land in the same squad
                    // slots.
                    for (int i = 0; i < 4; i++) if (uids[i] != "") Assert.Equal(uids[i], sq.Warriors[i].GetComponent<Warrior_Scripts>().UID);
                }
                string[] adw = sent.First(m => m.StartsWith("adw")).Split('&');
                // In adw, field 1 is the squad, field 3 the slot and field 4 the warrior uid.
                Assert.Equal(adw[4], Squad(adw[1]).Warriors[int.Parse(adw[3])].GetComponent<Warrior_Scripts>().UID);
                // The captured location 6 becomes group 8's base, and location 9 stops being one.
                Assert.Equal((8, 1, 0), (Local(6).IdGpCapture, Local(6).Base, Local(9).Base));
                Assert.Equal(Local(6).gameObject, Group(8).BaseLocal);
                other.NoErrors();
            }
        }

        [Fact]
        public void Defeat_comes_only_with_no_location_and_no_fighter_left()
        {
            using var play = new Play();
            Tab(play);
            Match(play, "alpha", 3, 9, 1, 0);
            string[] mine = Uids(Sent(play).First(m => m.StartsWith("crtsq")));
            // With every one of the player's warriors dead, group 3 still holds its location, so
            // no end panel appears.
            foreach (string uid in mine) play.Do("peer send wded&" + uid);
            Assert.Equal((0, 1), (Group(3).WarriorInSector, Group(3).LocalCapture));
            Assert.Empty(Engine.FindAll<Multiplayer_wlpnl_Scripts>());

            // Losing the last location as well brings defeat and pays 1000.
            string s = play.Do("peer send lcc&9&1&3");
            Assert.Contains("t_winlose_status: DEFEAT", s);
            Assert.Contains("MONEY +1000", s);
            // Defeat sends "los" twice and sets GameOver.
            Assert.Equal(new[] { "los", "los" }, Sent(play).Where(m => m == "los"));
            Assert.True(Loader.MlGo.GameOver);
            // A later "los" from the peer adds no second panel and no further money.
            play.Do("peer send los");
            Assert.Single(Engine.FindAll<Multiplayer_wlpnl_Scripts>());
            Assert.Equal(1000, PlayerPrefs.GetInt("pfmn"));
            play.NoErrors();
        }

        [Fact]
        public void The_ready_check_refuses_other_builds_gives_up_after_30_seconds_and_hears_the_other_leave()
        {
            using var play = new Play();
            Tab(play);
            // A peer build of 11 differs from the player's 10, so the ready check demands an
            // update and sends "mel".
            string s = Ready(play, build: 11);
            Assert.Contains("t_message: GAME UPDATE REQUIRED", s);
            Assert.Equal(new[] { "mgd&7&10", "mel" }, Sent(play));
            Assert.Equal("Rival", Room(play));

            // A peer build of 9 also fails the ready check, but without a message, and the ready
            // panel is removed.
            Assert.DoesNotContain("t_message", Ready(play, build: 9));
            Assert.Equal(new[] { "mgd&7&10", "mel" }, Sent(play));
            Assert.Empty(Engine.FindAll<GameIsReady_Scripts>());

            // No "mel" goes out within 29 seconds; after two more seconds it does, so the check
            // gives up past 30.
            play.Do(Mp + "Press_play_random", "peer join", "wait 29");
            Assert.Empty(Sent(play));
            play.Do("wait 2");
            Assert.Equal(new[] { "mel" }, Sent(play));

            // A "mel" from the peer closes the ready panel, while the peer stays in the room.
            play.Do(Mp + "Press_play_random", "peer join", "peer send mel");
            Assert.Empty(Engine.FindAll<GameIsReady_Scripts>());
            Assert.Equal("Rival", Room(play));
            play.NoErrors();
        }
    }
}
