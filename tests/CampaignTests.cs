/*
 * Campaign scenarios check MainScript's rules through a Play session. Each test starts a fresh
 * Play, opens the campaign or the menu, drives it with named script calls, waits, clicks and
 * drags, then checks the returned screen text and the live objects reached through Loader, Engine,
 * Group and Local. The helpers Ms, Squads and Fighter look the scene up on every call, so they
 * keep working after a restart or a continue. State() flattens what a save must bring back into
 * one string, so a save, restart and continue can be compared as a whole.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    using static Play;

    /// <summary>The campaign and MainScript's rules. Duty starts in the Bar (scene 5) at 05:00: Local0 (base) and Local4; its enemy Freedom, a bot: Local9 (base) and Local6.</summary>
    public class CampaignTests
    {
        /// <summary>
        /// Expression-bodied, so it reads Loader.msc on every use and follows the MainScript of
        /// whichever scene is loaded now.
        /// </summary>
        static MainScript Ms => Loader.msc;
        /// <summary>
        /// Filters every squad now in the scene by GroupId; callers that expect one squad use
        /// Single, which throws on zero or several.
        /// </summary>
        static List<Squade_Scripts> Squads(int group) => Engine.FindAll<Squade_Scripts>().Where(s => s.GroupId == group).ToList();
        /// <summary>
        /// Takes the fighter at index i of the squad's Warriors; an index past the squad's size
        /// throws.
        /// </summary>
        static Warrior_Scripts Fighter(Squade_Scripts s, int i) => s.Warriors[i].GetComponent<Warrior_Scripts>();

        /// <summary>What a restart brings back: clock, groups, locations, roads, anomalies, fighters.</summary>
        static string State()
        {
            // The clock comes first, so the comparison also fails when the time was not restored.
            var s = new List<string> { Ms.GetNowTime() };
            // One line per group in AllGC order: money, level, experience and its whole relation
            // row.
            s.AddRange(Ms.AllGC.Select(g => g.GetComponent<Groups_Scripts>()).Select(g => $"{g.money} {g.LevelGroup} {g.Exp} {string.Join(",", g.Relative)}"));
            s.AddRange(Loader.lngc.LocalsArray.Select(l => l.GetComponent<Local_Scripts>()).Select(l => $"{l.IdGpCapture} {l.Status}"));
            s.AddRange(Ms.WaysOnSector.Select(w => w.name + w.activeSelf));
            s.AddRange(Loader.lngc.ArrayAnomalies.Select(a => a.GetComponent<Anomalies_Scripts>().ArtHave.ToString()));
            // Empty inventory slots (TagItem "") are skipped, and squads are sorted so the
            // comparison does not depend on the order FindAll returns them in.
            s.AddRange(Engine.FindAll<Squade_Scripts>().Select(q => $"{q.PlNameSq} {q.Hunger} {q.Radiation} " + string.Join(",", q.Inventory.Where(i => i.TagItem != "").Select(i => i.TagItem + i.Id + "x" + i.CountItems))).OrderBy(x => x));
            // Positions are formatted with one decimal (F1), so only a drift that changes the
            // rounded value shows up; the lines are sorted for the same reason as the squads.
            s.AddRange(Engine.FindAll<Warrior_Scripts>().Select(w => $"{w.IdGroups} {w.SquadeCore.GetComponent<Squade_Scripts>().PlNameSq} {w.NameWarrior} {w.IdRank} {w.Health} {w.transform.position.x:F1} {w.transform.position.z:F1}").OrderBy(x => x));
            return string.Join("\n", s);
        }

        [Fact]
        public void The_sector_starts_named_with_its_groups_and_a_continue_without_save_starts_bare()
        {
            using var play = new Play();
            // Campaign(1) plays as Duty and returns the screen text, which names the scene that
            // was loaded.
            Assert.Contains("[scene 5]", play.Campaign(1));
            // IdGame 1 is the campaign (the fast game uses 2), IdGroup the player's group, and the
            // time scale must be back at 1.
            Assert.Equal((1, 1, 1f), (Loader.lngc.IdGame, Loader.lngc.IdGroup, Time.timeScale));
            Assert.Equal(("100 Rads Bar", "Basement"), (Local(0).NameLocal, Local(9).NameLocal));
            Assert.Equal(("Duty", "Freedom anarchists", "Free Wind"), (Group(1).Name_Groups, Group(2).RpNameGroups, Group(2).NameLegend));
            // Roads are sorted by name so the order inside WaysOnSector does not matter; at the
            // start only Way_to_1 is active.
            Assert.Equal(new[] { "Way_to_1True", "Way_to_5False", "Way_to_7False" }, Ms.WaysOnSector.Select(w => w.name + w.activeSelf).OrderBy(n => n));
            Assert.Equal(5, Ms.MonsterHave);
            play.NoErrors();

            using var bare = new Play();// "continue" on a device without any save: the sector opens as the scene holds it
            bare.Menu();
            // Continuing with nothing saved still loads scene 1, but no squads are created and no
            // save file for slot 0 is written.
            Assert.Contains("[scene 1]", bare.Do("mm_playpanel_scripts.WarGroups_Continue", "SceneReloader_Scripts.LoadScene"));
            Assert.Empty(Engine.FindAll<Squade_Scripts>());
            Assert.False(File.Exists(Application.persistentDataPath + "/Wg_sys_0.sgf"));
            bare.NoErrors();
        }

        [Fact]
        public void A_new_campaign_is_saved_with_default_relations_and_legend_squads_for_the_player_and_the_bot()
        {
            using var play = new Play();
            play.Menu();
            play.Do("mm_playpanel_scripts.wg_press_new_game", "mm_playpanel_scripts.wg_press_tonewgroupinfo 10");// no custom group yet: no start
            var panel = play.Find<mm_playpanel_scripts>();
            // With the custom group (10) chosen and not yet created, only the create-group button
            // is shown, not start.
            Assert.True(!panel.btn_start_new_game.gameObject.activeSelf && panel.btn_newgame_create_group.gameObject.activeSelf);
            // Choosing Duty (1) instead enables start; the new game goes to Wg_sys_1.sgf, which is
            // read next.
            play.Do("mm_playpanel_scripts.wg_press_tonewgroupinfo 1", "mm_playpanel_scripts.WarGroups_CreateNewGame", "SceneReloader_Scripts.LoadScene");
            GroupSave_Class save = Saved<GroupSave_Class>("Wg_sys_1.sgf");
            // The fresh save records sector 4 as last played and a start time of 05:00.
            Assert.Equal((4, 5, 0), (save.lastsectorplay, save.hh, save.mm));
            // Duty's row of eleven relations: index 1, Duty itself, holds 1000; Military at index
            // 4 is 200, Freedom at index 2 is -500, and Freedom's own row mirrors that.
            Assert.Equal(new[] { 0, 1000, -500, -500, 200, 200, -500, -500, 0, -500, 0 }, save.ArrayGroups[1].Relatives);
            Assert.Equal(-500, Group(2).Relative[1]);
            // Sector 4 of the save holds one squad for each of the two playing groups.
            Assert.Equal(new[] { 1, 2 }, save.ArraySector[4].ArraySquade.Select(s => s.GroupId).OrderBy(g => g));
            foreach (int g in new[] { 1, 2 })
            {
                // Single: each group begins with exactly one squad, led by its legend.
                Squade_Scripts legend = Squads(g).Single();
                // The legend leads at rank 4, and the group counts 4 fighters in the sector.
                Assert.Equal((Group(g).NameLegend, 4, 4), (Fighter(legend, 0).NameWarrior, Fighter(legend, 0).IdRank, Group(g).WarriorInSector));
                // RelSq is the squad's relation to the player: 0 for the player's own group, 2 for
                // hostile Freedom.
                Assert.Equal(g == 1 ? 0 : 2, legend.RelSq);
                // The legend squad is placed within 0.5 units of its group's base.
                Assert.True(Vector3.Distance(Fighter(legend, 0).transform.position, Group(g).BaseLocal.transform.position) < 0.5f);
            }
            play.NoErrors();
        }

        [Fact]
        public void A_saved_campaign_continues_after_a_restart_as_it_was()
        {
            using var play = new Play();
            play.Campaign(1);
            // Ninety seconds advance the clock from 05:00 to 06:30, one clock minute per second;
            // the money drops from 25000 to 23766 before the pause.
            play.Do("wait 90", "MainScript.AddMoney -1234 1", "GameUI_Scripts.Press_pauseset");
            Ms.HourToBlow = 100;// an emission is on: no saving
            Assert.Contains("t_title: NOT POSSIBLE DURING AN EMISSION", play.Do("PausePanel_Scripts.Press_SaveEndExit"));
            // With the count at five hours the save goes through.
            Ms.HourToBlow = 5;
            // The refusal message has to be closed before save is pressed again.
            play.Do("Message_Scripts.destr", "PausePanel_Scripts.Press_SaveEndExit");
            // Taken after saving and before leaving, so it is exactly what was written.
            string before = State();
            Assert.Contains("06:30", before);
            Assert.Contains("[scene 19]", play.Do("SceneReloader_Scripts.LoadScene"));

            // Restart opens a fresh session over the same stored data; the menu then shows the
            // saved money, 25000 less 1234.
            play.Restart();
            Assert.Contains("t_wgpi_info_alles: MONEY: 23766", play.Menu());
            Assert.Contains("[scene 5]", play.Do("mm_playpanel_scripts.WarGroups_Continue", "SceneReloader_Scripts.LoadScene"));
            // The whole state string must match, including clock, relations, positions and
            // inventories.
            Assert.Equal(before, State());
            play.NoErrors();
        }

        [Fact]
        public void The_custom_group_plays_with_its_own_names_gear_and_relations_and_comes_without_a_base()
        {
            using var play = new Play();
            PlayerPrefs.SetString("mgp_name", "Wolves");
            PlayerPrefs.SetString("mgp_namelegend", "Grey");
            PlayerPrefs.SetString("mgp_relat", "0!-500!0!0!0!0!0!0!0!-500!");// the tenth: the Renegades
            // These values come back as the legend's Index_Weapon 13, Index_Armore 20,
            // icon_warrior46 and the group's IdVoices 4.
            foreach (var p in new[] { ("mgp_w4_wpn", 13), ("mgp_w4_arm", 20), ("mgp_w4_ic", 46), ("mgp_gpvoice", 4) }) PlayerPrefs.SetInt(p.Item1, p.Item2);
            // The custom group is id 10 and starts in scene 1, not in Duty's bar.
            Assert.Contains("[scene 1]", play.Campaign(10));
            Assert.Equal(("Wolves", "Wolves", 4), (Group(10).Name_Groups, Group(10).RpNameGroups, Group(10).IdVoices));
            // The relation string applies both ways: its entry at index 1 puts Wolves and Duty at
            // -500 to each other, and index 9 is likewise -500.
            Assert.Equal((-500, -500, 0, -500), (Group(10).Relative[1], Group(1).Relative[10], Group(10).Relative[0], Group(10).Relative[9]));
            Squade_Scripts legend = Squads(10).Single();
            Warrior_Scripts grey = Fighter(legend, 0);
            Assert.Equal(("Grey", 13, 20, "icon_warrior46"), (grey.NameWarrior, grey.Index_Weapon, grey.Index_Armore, grey.IconNPC.name));
            Assert.True(Vector3.Distance(grey.transform.position, Ms.WaysOnSector[0].transform.position) < 0.5f);// it comes by road
            // Without a base, BaseLocal stays null until one is made.
            Assert.Null(Group(10).BaseLocal);
            // Opens the squad panel of the first warrior through the PDA.
            play.Do("GameUI_Scripts.Press_Pda_Open", "pda_panel_Scripts.Open_Panel 1", "Pda_Warrior_Scripts#1.Prss_to_Warrior");
            // Creating a new squad requires a base.
            Assert.Contains("t_message: YOU HAVE NO BASE", play.Do("Pda_SquadePanel_Scripts.Prss_Button_Create_New"));
            // The drag sends the squad across the map, and 90 seconds let it take Local1, which
            // the next click turns into the base.
            play.Do("Message_Scripts.destr", "pda_panel_Scripts.Press_Close_Pda", "drag Warrior(Clone)#1 -3 -3.5", "wait 90");
            Assert.Contains("ploc_t_group: Controlled by: <color=orange>Wolves</color>", play.Do("click Local1", "GameUI_Scripts.Press_Make_base"));
            Assert.Equal(Local(1).gameObject, Group(10).BaseLocal);
            play.NoErrors();
        }

        [Fact]
        public void Groups_with_a_base_in_the_sector_are_announced_and_join_the_contacts()
        {
            using var play = new Play();
            play.Campaign(1);
            Assert.Equal((1, 0, 0), (Group(2).Open, Group(1).Open, Group(3).Open));// the player's own group and groups without a base here stay closed
            // One message so far: the announcement of Freedom.
            Assert.Equal(1, Ms.LastMessages);
            play.Do("GameUI_Scripts.Press_Pda_Open");
            Assert.Contains("Group Freedom anarchists. Now available to play.", play.Do("pda_panel_Scripts.Open_Panel 3"));
            // The squad info of the rival leader reports Freedom as at war with the player.
            Assert.Contains("t_info_sq: LEADER: FREEDOM ANARCHISTS / RELATION: WAR", play.Do("pda_panel_Scripts.Open_Panel 2"));
            play.NoErrors();
        }

        [Fact]
        public void The_clock_runs_the_day_comes_at_eight_and_the_map_brightens()
        {
            using var play = new Play();
            play.Campaign(1);
            Assert.Equal((5, 0, 1), (Ms.hh, Ms.mm, Ms.DayStatus));// the start time is locked without War Content: 05:00, morning
            UnityEngine.UI.Image map = GameObject.FindGameObjectWithTag("Maptextures").GetComponent<UnityEngine.UI.Image>();
            // Sixty seconds make one clock hour; by 06:00 the map tint has started to lighten (red
            // still below 0.7) and the night overlay is off.
            play.Do("wait 60");
            Assert.True(map.color.r < 0.7f && !Loader.lngc.m_NightObject.gameObject.activeSelf);
            Assert.Contains("t_time: 06:00", play.Do("GameUI_Scripts.Press_Pda_Open"));
            // 125 more seconds take 06:00 to 08:05; after eight DayStatus turns 0, the map reaches
            // full brightness and music has played.
            play.Do("pda_panel_Scripts.Press_Close_Pda", "wait 125");
            Assert.Equal(("08:05", 0), (Ms.GetNowTime(), Ms.DayStatus));
            Assert.True(map.color.r > 0.95f);
            Assert.NotEmpty(Ms.AS_Music.Played);
            play.NoErrors();
        }

        [Fact]
        public void A_location_a_squad_and_a_mutant_are_inspected_and_an_unexplored_location_stays_unknown()
        {
            using var play = new Play();
            play.Campaign(1);
            string s = play.Do("click Local3");
            // An unexplored location shows neither its name nor its owner; carriage returns are
            // removed before comparing.
            Assert.Contains("ploc_t_name_local: Unknown location\nploc_t_group: Controlled by mutants\nploc_t_protect: Danger zone", s.Replace("\r", ""));
            s = play.Do("click Local9");
            Assert.Contains("ploc_t_name_local: Basement\nploc_t_group: Controlled by: <color=orange>Freedom anarchists</color>\nploc_t_protect: Safe", s.Replace("\r", ""));
            s = play.Do("click Warrior(Clone)#1").Replace("\r", "");
            Assert.Contains($"psq_t_namesquade: {Squads(1)[0].PlNameSq.ToUpper()}\npsq_t_damage: 70\npsq_t_armore: 9%\npsq_t_radiation: 0\npsq_t_hunger: 0", s);// 24 + 30 + 8 + 8 a second
            Assert.Contains("psq_t_hunger: --", play.Do("click Warrior(Clone)#5"));// a rival's squad hides its state
            // A squad created with no fighters is set as the Informer so the panel shows zero
            // damage and armour for it.
            play.Find<GameUI_Scripts>().Informer = Ms.create_new_squade(new CreaterSqClass { NameSq = "Empty" }, 1, new Vector3(0f, 0f, 0f), Local(0).transform.position, false);
            Assert.Contains("psq_t_namesquade: EMPTY\npsq_t_damage: 0\npsq_t_armore: 0%", play.Do("GameUI_Scripts.Press_Open_Panel").Replace("\r", ""));// a squad with no fighters left
            // The shown damage is Damage*10 divided by the truncated AttackSpeed*10, in integers:
            // damage 20 at speed 1.5 gives 200 / 15 = 13.
            Monster_Scripts mutant = Engine.FindAll<Monster_Scripts>().First();
            Assert.Contains($"t_mut_name: <SIZE=9><COLOR=SILVER>{mutant.Name.ToUpper()}</COLOR></SIZE> / DAMAGE<COLOR=SILVER> {mutant.Damage * 10 / (int)(mutant.AttackSpeed * 10)}</COLOR>  ARMOUR<COLOR=SILVER> {mutant.Armore}%", play.Do("click Monster(Clone)#1"));
            play.NoErrors();
        }

        [Fact]
        public void An_own_location_becomes_the_base_others_offer_no_such_button()
        {
            using var play = new Play();
            play.Campaign(1);
            GameUI_Scripts ui = play.Find<GameUI_Scripts>();
            // The Do call sits inside the condition only to perform the click; the button must
            // stay hidden for all three.
            foreach (string other in new[] { "Local3", "Local9", "Local0" }) Assert.False(play.Do("click " + other) != null && ui.btn_make_base.activeSelf);// free, rival's, our base
            // The last click, on our base, shows the upgrade button.
            Assert.True(ui.btn_upgrade_panel.activeSelf);
            Assert.Contains("t_make_base: MAKE BASE", play.Do("click Local4"));
            Assert.True(ui.btn_make_base.activeSelf && !ui.btn_upgrade_panel.activeSelf);
            Assert.Contains("? btn_make_base is not on screen", play.Do("click Warrior(Clone)#1", "GameUI_Scripts.Press_Make_base"));// the squad panel replaced it
            // Making Local4 the base moves it: Local4 gets Base 1 and Local0 loses it.
            play.Do("click Local4", "GameUI_Scripts.Press_Make_base");
            Assert.True(!ui.btn_make_base.activeSelf && ui.btn_upgrade_panel.activeSelf);
            Assert.Equal((Local(4).gameObject, 1, 0, 1), (Group(1).BaseLocal, Local(4).Base, Local(0).Base, Local(4).IdGpCapture));
            play.Do("click Local0");
            // Local0 is now just an owned location, so it offers the make-base button.
            Assert.True(ui.btn_make_base.activeSelf);
            play.NoErrors();
        }

        [Fact]
        public void A_level_up_and_a_money_change_pop_up_for_the_player_only()
        {
            using var play = new Play();
            play.Campaign(1);
            // 1500 experience is past the 1000 a level needs, so one level-up panel shows level 2
            // becoming 3.
            Assert.Contains("t_oldlevel: 2\nt_new_level: 3\nt_name_groups: DUTY", play.Do("MainScript.AddExp 1500 1").Replace("\r", ""));
            Assert.Contains("t_stat: 25000", play.Do("MainScript.AddMoney -5000 1"));// the old sum, then it runs to the new one
            // EnableWork starts the count, and three seconds later it shows 20000.
            Assert.Contains("t_stat: 20000", play.Do("Mes_added_expirence_scripts.EnableWork", "wait 3"));
            // A second change while the panel is up replays its animation instead of opening
            // another panel.
            Assert.Contains("[anim] MoneyPanel(Clone): again", play.Do("MainScript.AddMoney 700 1"));
            int botMoney = Group(2).money;
            play.Do("MainScript.AddExp 1500 2", "MainScript.AddMoney 700 2");// a bot's level and money: no popup
            // One panel of each kind, all from the player's changes; the bot still gains its level
            // and money.
            Assert.Equal((1, 1, 3, botMoney + 700), (Engine.FindAll<new_level_panel_scripts>().Count, Engine.FindAll<Mes_added_expirence_scripts>().Count, Group(2).LevelGroup, Group(2).money));
            play.NoErrors();
        }

        [Fact]
        public void Relations_decide_who_fights_change_both_ways_and_a_declared_war_turns_a_group_hostile()
        {
            using var play = new Play();
            play.Campaign(1);// Duty: Loners neutral, Military friendly, Freedom enemy
            // GetRelSq by group: 0 for the player's own group, 1 for groups that do not fight it,
            // 2 for hostile ones.
            Assert.Equal((0, 1, 1, 2), (Ms.GetRelSq(1), Ms.GetRelSq(0), Ms.GetRelSq(4), Ms.GetRelSq(2)));
            Assert.Equal((true, false, false), (Ms.checkFight(1, 2), Ms.checkFight(1, 1), Ms.checkFight(1, 0)));
            Group(0).Relative[1] = -1;// a grudge on one side: only that side shoots
            Assert.Equal((true, false), (Ms.checkFight(0, 1), Ms.checkFight(1, 0)));
            // ChangeRelative changes both rows: Duty and Military start at 200, and -500 takes
            // both to -300, which counts as hostile.
            Ms.ChangeRelative(1, 4, -500);
            Assert.Equal((-300, -300, 2), (Group(1).Relative[4], Group(4).Relative[1], Ms.GetRelSq(4)));
            // Plus 300 from Military's side brings both back to 0, at which neither side fights.
            Ms.ChangeRelative(4, 1, 300);
            Assert.Equal((0, false), (Group(4).Relative[1], Ms.checkFight(4, 1)));

            // The grudge is cleared so the Loners arrive neutral.
            Group(0).Relative[1] = 0;
            Ms.set_new_base(0, 3, false);// Loners come to Local3
            Ms.Create_Legend_Squade(0);
            Squade_Scripts loners = Squads(0).Single();
            // A neutral squad has RelSq 1, and its location takes colour ColorToActor[1].
            Assert.Equal((1, Ms.ColorToActor[1]), (loners.RelSq, Local(3).GetComponent<UnityEngine.UI.Image>().color));
            // go_to_war puts both relation rows at -500 and recolours the location and the squad
            // icon to the hostile colour.
            play.Do("MainScript.go_to_war 0");
            Assert.Equal((-500, -500, 2), (Group(1).Relative[0], Group(0).Relative[1], loners.RelSq));
            Assert.Equal((Ms.ColorToActor[2], Ms.ColorToActor[2]), (Local(3).GetComponent<UnityEngine.UI.Image>().color, Fighter(loners, 1).my_sq_icon.GetComponent<UnityEngine.UI.Image>().color));
            play.NoErrors();
        }

        [Fact]
        public void Money_stays_within_zero_and_a_million_experience_levels_up_every_thousand_influence_within_3000()
        {
            using var play = new Play();
            play.Campaign(1);
            // Taking 30000 from 25000 would go below zero; the money stops at 0.
            Ms.AddMoney(-30000, 1);
            int broke = Group(1).money;
            // Adding two million stops at the one million cap.
            Ms.AddMoney(2000000, 1);
            Assert.Equal((0, 1000000), (broke, Group(1).money));
            Ms.AddExp(2500, 1);// two levels at once, the rest carried over
            // 2500 experience gives two levels with 500 left; upPoint and the fighter cap follow
            // the new level.
            Assert.Equal((4, 500, 2, 18), (Group(1).LevelGroup, Group(1).Exp, Ms.upPoint, Group(1).MaxWarriorInSector));
            Ms.AddExp(499, 1);
            // 999 stays one short of the next level, so no new panel appears.
            Assert.Equal((4, 999, 1), (Group(1).LevelGroup, Group(1).Exp, Engine.FindAll<new_level_panel_scripts>().Count));
            Ms.AddExp(1, 1);
            // The one point reaching 1000 raises the level, resets Exp to 0, adds a point and
            // opens a second panel.
            Assert.Equal((5, 0, 3, 2), (Group(1).LevelGroup, Group(1).Exp, Ms.upPoint, Engine.FindAll<new_level_panel_scripts>().Count));
            Ms.AddInf(5000);
            // Influence is capped at 3000 for both the sector and the global value.
            Assert.Equal((3000, 3000), (Ms.SectorInfluence, Ms.GlobalInfluence));
            Ms.AddInf(-4000);
            // And floored at 0.
            Assert.Equal((0, 0), (Ms.SectorInfluence, Ms.GlobalInfluence));
            play.NoErrors();
        }

        [Fact]
        public void Items_stack_take_free_slots_and_are_refused_when_the_inventory_is_full_or_short()
        {
            using var play = new Play();
            play.Campaign(1);
            GameObject sq = Squads(1)[0].gameObject, rival = Squads(2)[0].gameObject;
            InventItem_Class[] inv = sq.GetComponent<Squade_Scripts>().Inventory;
            Assert.True(Ms.addItemToSquade(sq, "Equip", 0, 2) && Ms.addItemToSquade(sq, "Weapon", 0, 1));// medkits onto the 3 it has; same id, other kind: own slot
            // The medkits stack in slot 0 (3 + 2 = 5); slot 1 is already used, so the weapon goes
            // to slot 2.
            Assert.Equal(("Equip", 5, "Weapon", 1), (inv[0].TagItem, inv[0].CountItems, inv[2].TagItem, inv[2].CountItems));
            for (int id = 1; id <= 9; id++) Assert.True(Ms.addItemToSquade(sq, "Art", id, 1));
            Assert.False(Ms.addItemToSquade(sq, "Armore", 3, 1));// twelve slots taken
            // A full inventory still accepts more of an item it already holds, because it stacks.
            Assert.True(Ms.addItemToSquade(sq, "Art", 9, 1));
            Assert.Equal(3, rival.GetComponent<Squade_Scripts>().Inventory[0].CountItems);// another squad's bag is its own

            // A task needing six medkits, while the squad holds five.
            var task = new Task_Svcls { TagNeedItem = "Equip", IdNeedItem = 0, CountNeedItem = 6 };
            Assert.False(Ms.CheckMissionTocomplete(task, sq));
            // Deleting more than is held fails and leaves the count unchanged.
            Assert.Equal((false, 5), (Ms.DeleteitemfromSquade(sq, 6, 0, "Equip"), inv[0].CountItems));
            // Deleting the exact count empties the slot, with TagItem back to "".
            Assert.Equal((true, ""), (Ms.DeleteitemfromSquade(sq, 5, 0, "Equip"), inv[0].TagItem));
            // Slot 0 is now the first free slot, so the armour refused before fits there.
            Assert.Equal((true, "Armore"), (Ms.addItemToSquade(sq, "Armore", 3, 1), inv[0].TagItem));
            play.NoErrors();
        }

        [Fact]
        public void A_capture_starts_only_on_a_free_or_enemy_location_and_a_lost_base_moves()
        {
            using var play = new Play();
            play.Campaign(1);
            GameObject mine = Squads(1)[0].gameObject;
            foreach (int owner in new[] { 1, 0, 4 }) Assert.False(Ms.checkCapture(owner, 1, Local(3).gameObject, mine));// ours, a neutral's, a friend's
            // A refused capture creates no capture point.
            Assert.Empty(Engine.FindAll<CapturePoint_Scripts>());
            // An owner of 999 means no group holds the location; Freedom's base is an enemy's.
            // Both start a capture.
            Assert.True(Ms.checkCapture(999, 1, Local(3).gameObject, mine) && Ms.checkCapture(2, 1, Local(9).gameObject, mine));
            CapturePoint_Scripts circle = Engine.FindAll<CapturePoint_Scripts>().Last();
            // The capture point records the location, the capturing squad and the capturing group.
            Assert.Equal((Local(9).gameObject, mine, 1), (circle.LocalZahvat, circle.SquafeZahvat, circle.id_zhv));

            string s = play.Do("MainScript.Local_Captured 9 1 2 false");// Freedom's base falls: it moves to its other location
            Assert.Contains("Basement: Controlled by: Duty Order", s);
            // Duty now holds 3 locations and Freedom 1.
            Assert.Equal((1, 0, 3, 1), (Local(9).IdGpCapture, Local(9).Base, Group(1).LocalCapture, Group(2).LocalCapture));
            // Freedom's base moves to Local6, and SectorInfluence is 300 after the capture.
            Assert.Equal((Local(6).gameObject, 1, 300), (Group(2).BaseLocal, Local(6).Base, Ms.SectorInfluence));
            Assert.True(GameObject.Find("Way_to_5") != null);// its road opens for us
            play.Do("MainScript.Local_Captured 6 1 2 false", "wait 1");// the last one: no base left, its squads come to help
            Assert.Equal((0, (GameObject)null), (Group(2).LocalCapture, Group(2).BaseLocal));
            // At least one Freedom squad is heading for Local6.
            Assert.Contains(Squads(2), q => Vector3.Distance(Fighter(q, 0).MovePosition, Local(6).transform.position) < 0.5f);
            play.NoErrors();
        }

        [Fact]
        public void The_clock_turns_over_at_midnight_night_falls_after_nine_and_the_emission_comes_when_its_hours_run_out()
        {
            using var play = new Play();
            play.Campaign(1);
            // GetNowTime pads hours and minutes to two digits.
            Ms.hh = 7; Ms.mm = 5;
            Assert.Equal("07:05", Ms.GetNowTime());
            // From 21:59, 1.05 seconds pass one minute: the hour turns, HourToBlow drops from 2 to
            // 1, and at 22:00 night begins (DayStatus 2).
            Ms.hh = 21; Ms.mm = 59; Ms.HourToBlow = 2;
            play.Do("wait 1.05");
            Assert.Equal(("22:00", 2, 1), (Ms.GetNowTime(), Ms.DayStatus, Ms.HourToBlow));
            Assert.True(Loader.lngc.m_NightObject.gameObject.activeSelf);
            Assert.Contains(Loader.Voice.BlowMes_Phase_1[0], Ms.AS_Replic.Played);// an hour's warning
            Ms.mm = 59;
            // With HourToBlow at 1 the next hour starts the emission: the count jumps to 100 and
            // one BlowOut_Script appears.
            Assert.Contains("An emission is coming!", play.Do("wait 1.05"));
            Assert.Equal((100, 1), (Ms.HourToBlow, Engine.FindAll<BlowOut_Script>().Count));
            Ms.mm = 59;
            play.Do("wait 1.05");
            // 23:59 rolls over to 00:00; the count stays at 100 and no second emission starts.
            Assert.Equal(("00:00", 100, 1), (Ms.GetNowTime(), Ms.HourToBlow, Engine.FindAll<BlowOut_Script>().Count));
            Ms.HourToBlow = 900;// emissions off (fast game)
            Ms.mm = 59;
            play.Do("wait 1.05");
            // At 900 the hour passes without counting down.
            Assert.Equal(900, Ms.HourToBlow);
            play.NoErrors();
        }
    }
}
