/*
 * Fast-game scenarios drive the setup panel on the Garbage map through a Play session. Open
 * reaches the panel from the menu; Variant, Pick and Team set its dropdowns and fire the matching
 * reselect calls; Start presses start and returns either the refusal message or the opened match.
 * Captured, Until, Go and Search then play the match by handing out locations, waiting, walking
 * and searching stashes. Each test checks the live objects and the stored prefs: pfmn money, and
 * games played and best score under fgag and fgbs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    using static Play;

    /// <summary>The fast game (IdGame 2) on Garbage: the setup panel, the four variants and their end panel.</summary>
    public class FastGameTests
    {
        /// <summary>
        /// Calls passed in before run after the menu and before the fast-game subpanel opens; the
        /// text of the menu and of the setup screen is returned together.
        /// </summary>
        static string Open(Play play, params string[] before) => play.Menu() + play.Do(before.Concat(new[] { "mm_playpanel_scripts.Press_Show_SubPanel 2",
            "click fast_map1", "click btn_start_fast", "SceneReloader_Scripts.LoadScene" }).ToArray());

        /// <summary>The variant: 0 survival, 1 operation, 2 team fight, 3 domination.</summary>
        static string Variant(Play play, int v) => play.Do("set dd_game_variable " + v, "FG_Config_Panel.ReloadGameVariable");

        /// <summary>A player row (1..5): its group and its base (option 0 of each list is "not selected").</summary>
        static string Pick(Play play, int row, int group, int local = -1) => play.Do($"set dd_group#{row} {group + 1}", $"FG_Config_Player#{row}.Reselect_Group",
            $"set dd_local#{row} {local + 1}", $"FG_Config_Player#{row}.Reselect_Local");

        /// <summary>
        /// Sets the team dropdown of a row to team (0-based, with no not-selected option) and
        /// applies it.
        /// </summary>
        static string Team(Play play, int row, int team) => play.Do($"set dd_team#{row} {team}", $"FG_Config_Player#{row}.Reselect_Team");

        /// <summary>
        /// The panel either refuses in t_message or the match opens.
        /// </summary>
        static string Start(Play play) => play.Do("FG_Config_Panel.Prss_Start_Game");

        /// <summary>
        /// Captures a location for a group directly through MainScript, with 999 as its former
        /// owner.
        /// </summary>
        static string Captured(Play play, int local, int group) => play.Do($"MainScript.Local_Captured {local} {group} 999 false");

        static string Until(Play play, string text, int seconds)
        {
            string screen = string.Empty;
            // Waits in five-second steps, keeping all the screen text, until text appears or the
            // seconds run out; the last step may overshoot by up to five seconds.
            for (int t = 0; t < seconds && !screen.Contains(text); t += 5) screen += play.Do("wait 5");
            return screen;
        }

        /// <summary>Walks the player's first squad to a location (a drag on the map, again after each fight) until it is there.</summary>
        static string Go(Play play, Vector3 to)
        {
            string screen = string.Empty;
            // Up to 30 rounds of ten seconds; within 0.4 units counts as arrived. First throws
            // when the player's group has no warrior left.
            for (int t = 0; t < 300 && Vector3.Distance(Engine.FindAll<Warrior_Scripts>().First(x => x.IdGroups == Loader.lngc.IdGroup).transform.position, to) > 0.4f; t += 10)
                screen += play.Do($"drag Warrior(Clone)#1 {to.x} {to.z}", "wait 10");
            return screen;
        }

        /// <summary>The squad searches the location it stands on: interaction panel, SEARCH THE AREA, tries until found, takes all.</summary>
        static string Search(Play play)
        {
            // Opens the interaction panel of the first warrior.
            string screen = play.Do("click Warrior(Clone)#1", "GameUI_Scripts.Press_Open_Iteraction");
            // The last visible button labelled SEARCH THE AREA; the click command addresses it by
            // its object name.
            string button = Engine.FindAll<IteractionNpc_Scripts>().Last(b => b.gameObject.activeInHierarchy && b.t_name_npc.text == "SEARCH THE AREA").name;
            screen += play.Do("click " + button, "IteractionPanel_Scripts.Destroythis");
            // Find_True is repeated, at most 200 times, until the OK button reads OPEN or BACK.
            for (int i = 0; i < 200 && !screen.Contains("t_btn_ok: OPEN") && !screen.Contains("t_btn_ok: BACK"); i++) screen += play.Do("Search_sercret_panel_Scripts.Find_True");
            screen += play.Do("Search_sercret_panel_Scripts.Prss_Ok");
            // Only an OPEN result has loot to take.
            return screen.Contains("t_btn_ok: OPEN") ? screen + play.Do("PanelLoot_scripts.TakeAll") : screen;
        }

        [Fact]
        public void A_match_is_configured_and_starts_with_bases_traders_legend_squads_and_bots()
        {
            using var play = new Play();
            // Survival is the variant the panel opens with.
            Assert.Contains("caption: SURVIVAL", Open(play));
            // Starting with no group chosen is refused.
            Assert.Contains("t_message: CHOOSE YOUR GROUP AND BASE", Start(play));
            Variant(play, 2);
            // Row 1 is the player: Duty on Local0; rows 2 and 3 are Military on Local9 and Freedom
            // on Local5.
            Pick(play, 1, 1, 0);
            Pick(play, 2, 4, 9);
            Pick(play, 3, 2, 5);
            // Freedom joins team 0 with the player, leaving Military alone on team 1.
            Team(play, 3, 0);
            Assert.Contains("t_message: TEAM FIGHT: GROUPS SPLIT INTO TEAMS.", Start(play));
            foreach (var (local, group) in new[] { (0, 1), (9, 4), (5, 2) })
            {
                Local_Scripts l = Local(local);
                // Each chosen location is captured, is the base and has status 1.
                Assert.Equal((group, 1, 1), (l.IdGpCapture, l.Base, l.Status));
                Assert.Equal(l.gameObject, Group(group).BaseLocal);
                Assert.Equal("MapTrader(Clone)", l.Npc_on_local[0].name);
                Assert.True(Vector3.Distance(l.Npc_on_local[0].transform.position, l.transform.position) < 0.5f);// beside its base
                Squade_Scripts legend = Engine.FindAll<Squade_Scripts>().Single(s => s.GroupId == group);
                Assert.Equal(Group(group).NameLegend, legend.Warriors[0].GetComponent<Warrior_Scripts>().NameWarrior);
                // Every group except the player's is run by a Bot_gc_Scripts.
                Assert.Equal(group != 1, Group(group).GetComponent<Bot_gc_Scripts>() != null);
            }
            // Team mates start at 0 toward each other, opposing teams at -500.
            Assert.Equal((0, -500, -500), (Group(1).Relative[2], Group(1).Relative[4], Group(2).Relative[4]));
            Assert.Contains("t_label_team0: Team 1: 2", play.Screen);
            Assert.Contains("t_label_team1: Team 2: 1", play.Screen);
            // The trader beside the base shows up in the interaction panel.
            Assert.Contains("t_name_npc: Kuzmich the trader", play.Do("click Warrior(Clone)#1", "GameUI_Scripts.Press_Open_Iteraction"));
            play.NoErrors();
        }

        [Fact]
        public void Start_validation_taken_choices_missing_bases_teams_by_variant_and_the_way_out()
        {
            using var play = new Play();
            Open(play);
            // Rows in panel order; rows[0] is row 1.
            FG_Config_Player[] rows = Engine.FindAll<FG_Config_Player>().ToArray();
            Pick(play, 1, 1, 0);
            // Row 2 repeats row 1's group and base, so it falls back to 999 and option 0.
            Pick(play, 2, 1, 0);
            Assert.Equal((999, 999, 0, 0), (rows[1].GroupId, rows[1].LocalId, rows[1].dd_group.value, rows[1].dd_local.value));
            // Reopening the list rebuilds its options: NOT SELECTED, then the groups by id with
            // their colour tags.
            play.Find<FG_Config_Panel>().Open_DropDown_Group(rows[1].dd_group);
            Assert.Equal(new[] { "NOT SELECTED", "<color=Silver>Loners</color>", "<color=Grey>Duty</color>" }, rows[1].dd_group.options.Take(3).Select(o => o.text));
            // Military is chosen without a base.
            Pick(play, 2, 4);
            Assert.Contains("t_message: EVERY CHOSEN GROUP NEEDS A BASE", Start(play));
            // Clearing row 1's group leaves the player with no group.
            play.Do("set dd_group#1 0", "FG_Config_Player#1.Reselect_Group");
            Assert.Contains("t_message: CHOOSE YOUR GROUP AND BASE", Start(play));
            // Option 2 is group 1, since options are group + 1; row 1's base reads 0 again.
            play.Do("set dd_group#1 2", "FG_Config_Player#1.Reselect_Group");
            Assert.Equal((1, 0), (rows[0].GroupId, rows[0].LocalId));

            // The variant forces the teams: survival puts every row on team 0, operation the
            // player against the rest, team fight and domination one team per row; only team fight
            // lets rows 2 to 5 change theirs.
            foreach (var (variant, teams, open) in new[] { (0, "00000", false), (1, "01111", false), (2, "01234", true), (3, "01234", false) })
            {
                Variant(play, variant);
                Assert.Equal(teams, string.Concat(rows.Select(r => r.TeamId)));
                Assert.Equal(teams, string.Concat(rows.Select(r => r.dd_team.value)));
                Assert.All(rows.Skip(1), r => Assert.Equal(open, r.dd_team.interactable));
            }
            Variant(play, 2);
            Pick(play, 2, 4, 9);
            // With everyone on team 0 there is no enemy team.
            Team(play, 2, 0);
            Assert.Contains("t_message: AT LEAST ONE ENEMY TEAM IS NEEDED", Start(play));
            // Leaving returns to the menu scene, 19.
            play.Do("FG_Config_Panel.Press_to_menu");
            Assert.Contains("[scene 19]", play.Do("SceneReloader_Scripts.LoadScene"));
            play.NoErrors();
        }

        [Fact]
        public void Survival_waves_come_and_pay_until_the_squads_fall()
        {
            using var play = new Play();
            Open(play);
            // A group without a base is refused.
            play.Do("set dd_group#1 1", "FG_Config_Player#1.Reselect_Group");
            Assert.Contains("t_message: CHOOSE YOUR GROUP AND BASE", Start(play));
            // Option 1 of the base list is Local0.
            play.Do("set dd_local#1 1", "FG_Config_Player#1.Reselect_Local");
            Assert.Contains("t_reward_next: REWARD FOR THE WAVE: 3000 RUB", Start(play));
            Assert.Contains("t_wave_newxt: WAVE <COLOR=ORANGE>1</COLOR>", play.Screen);
            Survive_Scripts survive = play.Find<Survive_Scripts>();
            Assert.Contains("[anim] HudSurvive(Clone): Close", Until(play, "HudSurvive(Clone): Close", 40));
            // Wave 2 raises the reward from 3000 to 3500.
            Assert.Contains("t_wave_now: 2", Until(play, "t_wave_now: 2", 200));
            Assert.Contains("t_reward_next: REWARD FOR THE WAVE: 3500 RUB", play.Screen);
            // The squads are left alone until they fall, for at most 1500 seconds.
            string end = Until(play, "t_title_endgame", 1500);
            Assert.Contains("t_title_endgame: DEFEAT", end);
            // Wawe is the wave being fought, so the survived count is one less.
            Assert.Contains("t_resinfo: WAVES SURVIVED: " + (survive.Wawe - 1), end);
            Assert.Equal(0, Group(0).WarriorInSector);
            Assert.True(survive.Wawe > 1);
            // pfmn gets 500 for each survived wave.
            Assert.Equal(500 * (survive.Wawe - 1), Int("pfmn"));
            play.Do("FastGame_EndPfb_Spripts.Press_Exit");
            Assert.Contains("t_money_profile: RUB " + Int("pfmn"), play.Do("SceneReloader_Scripts.LoadScene"));
            play.NoErrors();
        }

        [Fact]
        public void Wave_rewards_split_between_players_pay_every_group_and_report_achievements()
        {
            using var play = new Play();
            Open(play, "mm_playpanel_scripts.Press_Show_SubPanel 1");
            Pick(play, 1, 0, 0);
            // Two players: Loners on Local0 and group 8 on Local9; the wave reward is 1500, half
            // of the single-player 3000.
            Pick(play, 2, 8, 9);
            Assert.Contains("t_reward_next: REWARD FOR THE WAVE: 1500 RUB", Start(play));
            Survive_Scripts survive = play.Find<Survive_Scripts>();
            // The first wave brings between 16 and 20 mutants.
            Assert.InRange(survive.mt_Count, 16, 20);
            int[] money = Loader.msc.AllGC.Select(g => g.GetComponent<Groups_Scripts>().money).ToArray();
            // Wave 9 with one mutant alive and none still to come, so the check completes it.
            survive.Wawe = 9;
            survive.MonsterLive = 1;
            survive.mt_Count = 0;// the wave's last mutant, none left to come
            string screen = play.Do("Survive_Scripts.Check_Wave_Complete");
            // Every group, bots included, gets the 1500.
            Assert.Equal(money.Select(m => m + 1500), Loader.msc.AllGC.Select(g => g.GetComponent<Groups_Scripts>().money));
            // The wave-10 reward, 3000 + 9 × 500 = 7500, is halved to 3750.
            Assert.Contains("t_reward_next: REWARD FOR THE WAVE: 3750 RUB", screen);
            Assert.Contains("(УР. 3)", screen);
            // The wave-10 achievement got one step, the wave-20 one none.
            Assert.Equal(1, PlayGamesPlatform.Instance.GetAchievementSteps("ACHIEVEMENT_ID_WAVE_10"));
            Assert.Equal(0, PlayGamesPlatform.Instance.GetAchievementSteps("ACHIEVEMENT_ID_WAVE_20"));
            Assert.Contains("t_resinfo: WAVES SURVIVED: 9", play.Do("Survive_Scripts.endGame"));
            // 2250 is half of 500 × 9, the same halving as the wave reward.
            Assert.Equal(2250, Int("pfmn"));
            Assert.Contains("t_addcoin: 45 RUB", play.Do("wait 0.05"));// 22.5 a frame, no part of it lost
            play.NoErrors();
        }

        [Fact]
        public void A_wave_split_in_batches_ends_only_when_its_last_batch_is_killed()
        {
            using var play = new Play();
            Open(play);
            Pick(play, 1, 0, 0);
            Pick(play, 2, 8, 9);
            Start(play);
            Survive_Scripts survive = play.Find<Survive_Scripts>();
            int money = Group(0).money;
            // Skipping the wait brings wave 1 at once; 5.5 seconds later a batch is still due.
            play.Do("Survive_Scripts.Press_SkipTime", "wait 5.5");
            Assert.True(survive.mt_Count > 0);// the next batch comes in 5 to 10 seconds
            // One kill command per mutant present, each aimed at the first one found.
            string[] kill = Engine.FindAll<Monster_Scripts>().Select(m => "Monster_Scripts#1.CheckHealth 100000 0").Append("wait 1").ToArray();
            play.Do(kill);
            // The wave is not done while mt_Count still has mutants to send, so nothing is paid
            // yet.
            Assert.Equal((1, money), (survive.Wawe, Group(0).money));
            // Waits, for at most ten seconds, for the last batch to arrive.
            for (int t = 0; t < 10 && survive.mt_Count > 0; t++) play.Do("wait 1");
            play.Do(Engine.FindAll<Monster_Scripts>().Select(m => "Monster_Scripts#1.CheckHealth 100000 0").ToArray());
            // Killing it completes the wave: wave 2, and 1500 paid, half of 3000 for two players.
            Assert.Equal((2, money + 1500), (survive.Wawe, Group(0).money));
            play.NoErrors();
        }

        [Fact]
        public void Operation_the_items_are_found_in_the_stashes()
        {
            using var play = new Play();
            Open(play);
            Variant(play, 1);
            // Group 6 plays alone on Local0.
            Pick(play, 1, 6, 0);
            Assert.Contains("t_message: AT LEAST ONE ENEMY TEAM IS NEEDED", Start(play));
            Pick(play, 2, 3, 9);
            UnityEngine.Random.InitState(40);// the stashes: on the base and near it, two items to find
            string screen = Start(play);
            Operation_Scripts op = play.Find<Operation_Scripts>();
            // The counter starts at 0 of needitem.
            Assert.Contains($"t_titleoperation: ITEMS FOUND: 0 / {op.needitem}", screen);
            // Up to six rounds: walk to the nearest location whose stash holds Equip 30, search
            // it, and check the counter, until the end panel shows.
            for (int n = 0; n < 6 && !screen.Contains("t_title_endgame"); n++)
            {
                Vector3 at = Engine.FindAll<Warrior_Scripts>().First(x => x.IdGroups == 6).transform.position;
                Local_Scripts stash = Loader.lngc.LocalsArray.Select(g => g.GetComponent<Local_Scripts>())
                    .Where(l => l.array_Secret.Any(i => i != null && i.TagItem == "Equip" && i.Id == 30))
                    .OrderBy(l => Vector3.Distance(l.transform.position, at)).First();
                Go(play, stash.transform.position);
                screen = Search(play);
                Assert.Contains("t_titleoperation: ITEMS FOUND: " + op.haveitem, screen);
            }
            Assert.Contains("t_title_endgame: VICTORY!", screen);
            Assert.Contains("t_resinfo: ALL ITEMS FOUND. OPERATION COMPLETE!", screen);
            // The reward is 1500 per level of the player's group.
            Assert.Equal(1500 * Group(6).LevelGroup, Int("pfmn"));
            play.NoErrors();
        }

        [Fact]
        public void Team_fight_counts_the_locations_of_each_team_until_one_team_holds_them()
        {
            using var play = new Play();
            Open(play);
            Variant(play, 2);
            Pick(play, 1, 1, 0);
            Pick(play, 2, 4, 9);
            Team(play, 2, 0);
            Assert.Contains("t_message: AT LEAST ONE ENEMY TEAM IS NEEDED", Start(play));
            Team(play, 2, 1);
            Assert.Contains("t_label_team1: Team 2: 1", Start(play));
            // Walking onto Local4 gives the player's team a second location.
            Assert.Contains("t_label_team0: Team 1: 2", Go(play, Local(4).transform.position) + Until(play, "t_label_team0: Team 1: 2", 60));
            string screen = string.Empty;
            // ToList takes a copy first, because each capture changes IdGpCapture.
            foreach (Local_Scripts l in Loader.lngc.LocalsArray.Select(g => g.GetComponent<Local_Scripts>()).Where(l => l.IdGpCapture == 4).ToList())
                screen += Captured(play, l.LocalId, 1);
            Assert.Contains("t_label_team1: Team 2: 0", screen);
            Assert.Contains("t_title_endgame: YOUR TEAM WON", screen);
            // The reward is 750 per level.
            Assert.Contains("t_resinfo: RESULT: " + 750 * Group(1).LevelGroup, screen);
            Assert.Equal(750 * Group(1).LevelGroup, Int("pfmn"));
            Assert.DoesNotContain("Controlled by", Captured(play, 9, 1));// a second capture of a held location: no message, no second win
            // Still one end panel, and no second payment.
            Assert.Equal((750 * Group(1).LevelGroup, 1), (Int("pfmn"), Engine.FindAll<FastGame_EndPfb_Spripts>().Count));
            play.NoErrors();
        }

        [Fact]
        public void Domination_shows_each_group_share_and_more_than_half_ends_it()
        {
            using var play = new Play();
            Open(play);
            Variant(play, 3);
            Pick(play, 1, 2, 0);
            // Mercenaries are chosen without a base, which is refused.
            Pick(play, 2, 7);
            Assert.Contains("t_message: EVERY CHOSEN GROUP NEEDS A BASE", Start(play));
            // Option 10 of the base list is Local9.
            play.Do("set dd_local#2 10", "FG_Config_Player#2.Reselect_Local");
            string screen = Start(play);
            Assert.Contains("t_name_groups: FREEDOM", screen);
            Assert.Contains("t_name_groups: MERCENARIES", screen);
            // Each location is worth 10%, and each group starts with one.
            Assert.Contains("t_percent: 10%", screen);
            Assert.Contains("t_percent: 20%", Go(play, Local(4).transform.position) + Until(play, "t_percent: 20%", 60));
            foreach (int l in new[] { 1, 2, 3, 5, 6, 7, 8 }.Where(l => Local(l).IdGpCapture != 2))
                if (Group(2).LocalCapture < 6) screen = Captured(play, l, 2);
            Assert.Contains("t_title_endgame: VICTORY!", screen);
            // The reward is 1000 per level.
            Assert.Equal(1000 * Group(2).LevelGroup, Int("pfmn"));
            play.NoErrors();
        }

        [Fact]
        public void The_end_panel_counts_the_reward_into_rubles_and_stats_then_replays_or_leaves()
        {
            using var play = new Play();
            Open(play);
            Variant(play, 3);
            Pick(play, 1, 1, 0);
            Pick(play, 2, 4, 9);
            Start(play);
            string screen = string.Empty;
            // Five captures plus the base make six, more than half.
            foreach (int l in new[] { 1, 2, 3, 4, 5 }) screen += Captured(play, l, 1);
            int reward = 1000 * Group(1).LevelGroup;
            Assert.Contains("t_title_endgame: VICTORY!", screen);
            // The count starts at a hundredth of the reward and runs at a fiftieth after 0.05 s:
            // 30, then 60 for a reward of 3000.
            Assert.Contains($"t_addcoin: {reward / 100} RUB", screen);
            Assert.Contains($"t_addcoin: {reward / 50} RUB", play.Do("wait 0.05"));
            Assert.Contains($"t_addcoin: {reward} RUB", play.Do("wait 10"));
            // Money gets the reward; games played 1, best score the reward, and fgnbs 1.
            Assert.Equal((reward, 1, reward, 1), (Int("pfmn"), Int("fgag"), Int("fgbs"), Int("fgnbs")));
            Assert.InRange(Int("pfexp"), 25, 35);

            // Replay reloads scene 2 with a fresh setup panel.
            play.Do("FastGame_EndPfb_Spripts.Prss_reloadGame");
            Assert.Contains("t_start: START", play.Do("SceneReloader_Scripts.LoadScene", "wait 0.05"));
            Assert.Equal(2, Engine.ActiveSceneIndex);
            Variant(play, 1);
            Pick(play, 1, 1, 0);
            Pick(play, 2, 4, 9);
            Start(play);
            // Four heavy hits, each on the first warrior left, wipe out the squad.
            for (int w = 0; w < 4; w++) screen = play.Do("Warrior_Scripts#1.GetDamage_mutant 100000");
            Assert.Contains("t_resinfo: ALL YOUR SQUADS WERE LOST.", screen);
            // The lost match adds no money, counts a second game and keeps the best score.
            Assert.Equal((reward, 2, reward), (Int("pfmn"), Int("fgag"), Int("fgbs")));
            play.Do("FastGame_EndPfb_Spripts.Press_Exit");
            Assert.Contains($"t_money_profile: RUB {reward}", play.Do("SceneReloader_Scripts.LoadScene"));
            Assert.Contains($"GAMES PLAYED: 2 / BEST SCORE: {reward}", play.Do("mm_main_scripts.OpenPanel 0", "mm_main_scripts.EnableNowPanelPanel", "mm_playpanel_scripts.Press_Show_SubPanel 2"));
            play.NoErrors();
        }

        [Fact]
        public void Loss_conditions_the_team_without_locations_the_group_over_half_and_squads_lost()
        {
            using (var play = new Play())
            {
                Open(play);
                Variant(play, 2);
                Pick(play, 1, 1, 0);
                Pick(play, 2, 4, 9);
                Start(play);
                // Military takes Duty's base Local0, so Duty's team has no location left.
                string screen = Captured(play, 0, 4);
                Assert.Contains("t_title_endgame: YOUR TEAM LOST", screen);
                // The loss still pays 750 per level.
                Assert.Equal(750 * Group(1).LevelGroup, Int("pfmn"));
                play.NoErrors();
            }
            using (var play = new Play())
            {
                Open(play);
                Variant(play, 3);
                Pick(play, 1, 1, 0);
                Pick(play, 2, 4, 9);
                Start(play);
                // With its base Local9 and these four, Military holds exactly half, which does not
                // end the game.
                foreach (int l in new[] { 5, 6, 7, 8 }) Captured(play, l, 4);
                Assert.Null(play.Find<FastGame_EndPfb_Spripts>());
                // The sixth location ends it in Military's favour.
                Assert.Contains("t_title_endgame: WINNER: MILITARY", Captured(play, 3, 4));
                // The losing player gets 250 per level.
                Assert.Equal(250 * Group(1).LevelGroup, Int("pfmn"));
                play.NoErrors();
            }
            using (var play = new Play())
            {
                Open(play);
                Pick(play, 1, 1, 0);
                Start(play);
                // A check while squads are still alive does not end the game.
                play.Do("Survive_Scripts.checkSquades");
                Assert.Null(play.Find<FastGame_EndPfb_Spripts>());
                string screen = string.Empty;
                for (int w = 0; w < 4; w++) screen += play.Do("Warrior_Scripts#1.GetDamage_mutant 100000");
                Assert.Contains("t_resinfo: WAVES SURVIVED: 0", screen);
                // Zero waves pay nothing, but the game is still counted.
                Assert.Equal((0, 1), (Int("pfmn"), Int("fgag")));
                play.NoErrors();
            }
        }
    }
}
