/*
 * Each test builds a fresh Play, opens a Loners campaign from the menu and lets a second of game
 * time pass, then drives the running sector. It mixes typed commands (wait, click, drag, script
 * method calls) with direct writes to fields of MainScript, groups and locations. It asserts on
 * the collected screen text, the live components and the save files. The helpers re-read Loader's
 * statics on every call, and Until polls in fixed steps of game time. The assembly turns off test
 * parallelization, so these statics belong to one Play at a time, and `using` deletes each test's
 * folder at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    using static Play;

    /// <summary>The running sector: a Loners campaign on Cordon (their base Local0 and Local4; the Military's Local9 and Local6).</summary>
    public class SectorLifeTests
    {
        /// <summary>A new campaign of the Loners from the menu, a second into Cordon.</summary>
        static Play Start()
        {
            // Play points the data path at a fresh temp folder and seeds Random with 7, so saves
            // and prefs start empty and random draws start from the same seed each run.
            var play = new Play();
            // Campaign(0) goes from the English menu to a new game for group 0 and loads its
            // sector; the helpers below read Loader, so they are used only after this.
            play.Campaign(0);
            // One second of game time passes before any test reads the sector.
            play.Do("wait 1");
            return play;
        }

        /// <summary>
        /// These are expression-bodied, so each access reads Loader again and follows a scene load
        /// or Restart instead of keeping old objects.
        /// </summary>
        static MainScript ms => Loader.msc;
        static GameObject[] Locals => Loader.lngc.LocalsArray;
        static Vector3 Spot(int local) => Locals[local].transform.position;
        /// <summary>
        /// Live keeps only components whose GameObject is active in the hierarchy; Fighters, Squads
        /// and Circles are all built on it.
        /// </summary>
        static IEnumerable<T> Live<T>() where T : Component => Engine.FindAll<T>().Where(c => c.gameObject.activeInHierarchy);
        /// <summary>
        /// Warriors carry their group in IdGroups, while squads carry it in GroupId.
        /// </summary>
        static List<Warrior_Scripts> Fighters(int group) => Live<Warrior_Scripts>().Where(w => w.IdGroups == group).ToList();
        static List<Squade_Scripts> Squads(int group) => Live<Squade_Scripts>().Where(s => s.GroupId == group).ToList();
        /// <summary>
        /// An empty list means no capture by the player is running.
        /// </summary>
        static List<CapturePoint_Scripts> Circles() => Live<CapturePoint_Scripts>().Where(c => c.id_zhv == 0).ToList();// the player's
        /// <summary>
        /// Only the first LastMessages entries are joined, one per line, so a test can count exact
        /// lines with Split('\n').
        /// </summary>
        static string Journal() => string.Join("\n", ms.MessagesArray.Take(ms.LastMessages).Select(m => m.Message));
        /// <summary>
        /// Slot 0 by default; tests call it on squads they just spawned or checked.
        /// </summary>
        static Warrior_Scripts W(Squade_Scripts s, int i = 0) => s.Warriors[i].GetComponent<Warrior_Scripts>();
        /// <summary>
        /// Plain 3D distance, strictly less than d; Go uses a tighter 0.3 and the first test 0.25.
        /// </summary>
        static bool Near(Vector3 a, Vector3 b, float d = 0.4f) => Vector3.Distance(a, b) < d;
        /// <summary>
        /// The drag takes the first Warrior(Clone) on screen to the location's x and z, and y is
        /// dropped; a location at (3, 0, -2) gives "drag Warrior(Clone)#1 3 -2".
        /// </summary>
        static string To(int local) => $"drag Warrior(Clone)#1 {Spot(local).x} {Spot(local).z}";

        /// <summary>Waits until the condition holds (at most `seconds` of game time).</summary>
        static string Until(Play play, Func<bool> done, float seconds, float step = 1f)
        {
            // Screens from every wait are collected, so messages shown during the wait can be
            // asserted.
            string screen = string.Empty;
            // The condition is checked before each wait, so nothing waits if it already holds;
            // seconds 60 with step 0.5 allows at most 120 waits, and a timeout returns silently,
            // which is why callers assert afterwards.
            for (float t = 0; t < seconds && !done(); t += step) screen += play.Do("wait " + step);
            return screen;
        }

        /// <summary>Drags the player's first squad onto a location and waits until all its fighters stand there.</summary>
        static string Go(Play play, int local) =>
            play.Do(To(local)) + Until(play, () => Fighters(0).All(w => Near(w.transform.position, Spot(local), 0.3f)), 150);

        /// <summary>A squad of a group on a location (as the PDA or a bot makes one).</summary>
        static Squade_Scripts Spawn(int group, int local, params int[] ranks)
        {
            // World position of the location; both positions below derive from it.
            Vector3 at = Spot(local);
            // Ranks are padded with 999 up to four slots: Spawn(3, 1, 0, 0) gives {0, 0, 999,
            // 999}; more than four ranks makes the Repeat count negative and throws.
            var sq = new CreaterSqClass { NameSq = "Squad " + group, Warrior_Array_idsrank = ranks.Concat(Enumerable.Repeat(999, 4 - ranks.Length)).ToArray() };
            // The first vector puts x and z, times 100, into x and y: a location at (1.5, 0, 2)
            // gives (150, 200, 0).
            return ms.create_new_squade(sq, group, new Vector3(at.x * 100, at.z * 100, 0f), at, false).GetComponent<Squade_Scripts>();
        }

        /// <summary>
        /// Each call reads Wg_sys_0.sgf anew and takes its last entry, so call it only after the
        /// step that writes the save.
        /// </summary>
        static GroupSave_Class Saved() => Saved<GroupSave_Class>("Wg_sys_0.sgf");

        /// <summary>The clock (a game minute a second) reaches the next hour.</summary>
        static string NextHour(Play play) { ms.mm = 59; return play.Do("wait 1.1"); }

        /// <summary>
        /// The pointer handlers are called directly with Input.mousePosition set through the main
        /// camera, so the flag and path line can be checked while the drag is still held.
        /// </summary>
        [Fact]
        public void A_dragged_squad_walks_to_the_flag_along_its_path_line()
        {
            using var play = Start();
            // The enemy's goal is recorded first, to prove later that dragging its fighter changed
            // nothing.
            Warrior_Scripts w = Fighters(0)[0], enemy = Fighters(4)[0];
            Vector3 to = Spot(1), enemyGoal = enemy.MovePosition;
            var e = new PointerEventData();
            // The press is placed on the fighter's own screen position so the drag starts on it.
            Input.mousePosition = Camera.main.WorldToScreenPoint(w.transform.position);
            w.OnPointerDown(e); w.OnBeginDrag(e);
            Input.mousePosition = Camera.main.WorldToScreenPoint(to);
            w.OnDrag(e);
            play.Do("wait 0.1");// the finger still holds: flag and path line show where the squad will go
            Assert.Equal(to, GameObject.Find("Flag(Clone)").transform.position);
            // The path line must hold exactly two points: the fighter's position, then the target.
            Assert.Equal(new[] { w.transform.position, to }, Enumerable.Range(0, ms.LineRender.positionCount).Select(i => ms.LineRender.GetPosition(i)));
            w.OnEndDrag(e); w.OnPointerUp(e);
            play.Do("wait 0.1");
            // After release, the flag is gone and the line's object is inactive.
            Assert.Null(GameObject.Find("Flag(Clone)"));
            Assert.False(ms.LineRender.gameObject.activeSelf);
            Until(play, () => Fighters(0).All(f => Near(f.transform.position, to, 0.25f)), 150);
            // Until does not fail on timeout, so arrival is asserted here.
            Assert.True(Fighters(0).All(f => Near(f.transform.position, to, 0.25f)));
            play.Do(To(1).Replace("#1", "#5"));// another group's fighter does not take orders
            Assert.Equal(enemyGoal, enemy.MovePosition);
            play.NoErrors();
        }

        [Fact]
        public void A_squad_sent_at_an_enemy_squad_shoots_it_dead_for_experience_and_influence()
        {
            using var play = Start();
            // Two fighters of group 3 and one of group 2 stand on Local1 before the player's squad
            // arrives.
            Squade_Scripts bandits = Spawn(3, 1, 0, 0), freedom = Spawn(2, 1, 0);
            int exp = Group(0).Exp;
            Go(play, 1);
            // A destroyed Unity object tests false, so !bandits turns true once the squad object
            // is gone; polled every 0.5 s for up to 60 s.
            Until(play, () => !bandits, 60, 0.5f);
            Assert.False(bandits);// the enemy squad is gone, the neutral one was not shot at
            Assert.Equal(0, Group(3).WarriorInSector);
            Assert.True(freedom && W(freedom).Health == 500);
            // Two kills at the smallest rolls give 2 × 15 = 30 experience and 2 × 10 = 20
            // influence.
            Assert.True(Group(0).Exp - exp >= 30 && ms.SectorInfluence >= 20);// 15..25 and 10..25 a kill
            Assert.Contains(ms.AS_Fight.Played, c => c.name == "shot11");// the legend's rifle
            play.NoErrors();
        }

        [Fact]
        public void A_free_location_is_captured_with_owner_colour_and_message()
        {
            using var play = Start();
            // Local4 is already the Loners' own, so standing there must start no capture.
            Go(play, 4);
            play.Do("wait 2");
            Assert.Empty(Circles());// an own location is not captured again
            ms.up_capturing = 5;// upgraded: the player's captures take 5 s, the bots' 20 s
            // Screen text is kept from the drag on, so the capture message can be found later.
            string screen = play.Do(To(1)) + Until(play, () => Circles().Count > 0, 120);
            Assert.Equal(Locals[1], Circles().Single().LocalZahvat);
            // Up to 6 s, past the 5 s capture time, for the owner field to change from 999.
            screen += Until(play, () => Local(1).IdGpCapture != 999, 6);
            Assert.Contains("PDA</color> / Checkpoint: Controlled by: Free stalkers", screen);
            // Group 0 now holds three locations: its bases Local0 and Local4, plus Local1.
            Assert.Equal((0, 1, 3), (Local(1).IdGpCapture, Local(1).Status, Group(0).LocalCapture));
            Assert.True(ms.SectorInfluence >= 300);
            // The location's image takes the owner's entry of ColorToActor.
            Assert.Equal(ms.ColorToActor[0], Local(1).GetComponent<Image>().color);
            // Exactly one journal line, so the capture is reported once.
            Assert.Single(Journal().Split('\n'), l => l == "Checkpoint: Controlled by: Free stalkers");
            Assert.Empty(Circles());
            play.NoErrors();
        }

        [Fact]
        public void An_artifact_brings_radiation_hunger_and_health_over_time()
        {
            using var play = Start();
            Squade_Scripts sq = Squads(0)[0];
            // Four artifacts of Id 0 go into bag slot 2.
            sq.Inventory[2] = new InventItem_Class { TagItem = "Art", Id = 0, CountItems = 4 };
            play.Do("click Warrior(Clone)#1", "GameUI_Scripts.Press_Open_Invent");
            // The first click selects the squad and the second opens the inventory; all eight
            // clicks hit the third container.
            string screen = play.Do(Enumerable.Repeat("click Pf_cont(Clone)#3", 8).ToArray());// four double taps
            Assert.Contains("HUNGER <COLOR=ORANGE>+3</COLOR>/M / RADIATION <COLOR=ORANGE>+6</COLOR>/M", screen);
            // Three artifact slots each hold Id 0; the fourth tap finds none free, so CountItems
            // goes from 4 to 1.
            Assert.Equal(new[] { 0, 0, 0 }, sq.ArtArray);
            Assert.Equal(("Art", 1), (sq.Inventory[2].TagItem, sq.Inventory[2].CountItems));// no fourth slot: it stays in the bag
            play.Do("Inventory_Scripts.Press_Close_Invent", "wait 31");
            // Both values are six times the shown rates: 6 × 6 = 36 radiation, 6 × 3 = 18 hunger.
            Assert.Equal((36, 18), (sq.Radiation, sq.Hunger));
            Assert.All(Fighters(0), w => Assert.InRange(w.Health, 400, 490));// radiation hurts more than the artifacts heal
            Assert.Contains("psq_t_radiation: 36", play.Do("click Warrior(Clone)#1"));
            play.NoErrors();
        }

        [Fact]
        public void The_emission_comes_kills_fighters_in_the_open_and_goes()
        {
            using var play = Start();
            // The squad leaves its base for Local1 to stand in the open.
            Go(play, 1);
            // With two hours left, the first NextHour gives the warning and the second brings the
            // emission.
            ms.HourToBlow = 2;
            NextHour(play);
            Assert.Contains(ms.AS_Replic.Played, c => c.name == "blow1_0");// a warning an hour before
            string screen = NextHour(play);
            Assert.Contains("An emission is coming! Get to a safe place.", screen);// and the clock stops counting: 100
            Assert.Equal(100, ms.HourToBlow);
            // The emission's steps are called by name instead of waiting for them.
            Assert.Contains("The emission has started! Take cover", play.Do("BlowOut_Script.StartBlow", "BlowOut_Script.start_wave", "BlowOut_Script.KillStalker"));
            // All four Loner fighters die, while the Military's four live.
            Assert.Equal((0, 4), (Fighters(0).Count, Squads(4)[0].Warriors.Count(w => w)));// the Military at their base stand in a shelter
            Assert.Contains("Zone Veterans: died in the emission", Journal());// and the death message of an own fighter:
            Assert.Contains("Zone Veterans was killed", Journal());
            play.Do("BlowOut_Script.end_wave");
            // One BlowOut_Script is still present after the first wave.
            Assert.Single(Engine.FindAll<BlowOut_Script>());// waves still to come: it goes on
            screen = string.Empty;
            // At most four more waves; the loop stops once the script is gone.
            for (int i = 0; i < 4 && Engine.FindAll<BlowOut_Script>().Count > 0; i++) screen += play.Do("BlowOut_Script.start_wave", "BlowOut_Script.end_wave");
            Assert.Contains("The emission is over", screen);
            // The next emission is set 6 to 9 hours ahead, and anomalies hold 1 to 3 artifacts
            // again.
            Assert.InRange(ms.HourToBlow, 6, 9);
            Assert.All(Loader.lngc.ArrayAnomalies, a => Assert.InRange(a.GetComponent<Anomalies_Scripts>().ArtHave, 1, 3));
            play.NoErrors();
        }

        [Fact]
        public void Mutants_roam_the_free_locations_and_come_back_when_killed()
        {
            // The same command three times, each sent to the first listed monster.
            string[] Kill3 = Enumerable.Repeat("Monster_Scripts#1.CheckHealth 1000 0", 3).ToArray();// the player's shots
            using var play = Start();
            var free = Locals.Where(l => l.GetComponent<Local_Scripts>().IdGpCapture == 999).Select(l => l.transform.position);
            Assert.Equal(5, ms.MonsterHave);
            Assert.All(Engine.FindAll<Monster_Scripts>().Where(m => !m.AttackTarget), m => Assert.Contains(m.MovePosition, free));
            int exp = Group(0).Exp;
            play.Do(Kill3);
            // Three died, yet five still live, so each was replaced.
            Assert.Equal((5, 5), (ms.MonsterHave, Live<Monster_Scripts>().Count()));
            // At least 2 experience and 10 influence a kill: 3 × 2 = 6 and 3 × 10 = 30.
            Assert.True(Group(0).Exp >= exp + 6 && ms.SectorInfluence >= 30);
            // Every location goes to group 0, leaving none where a monster can come back.
            foreach (GameObject l in Locals) l.GetComponent<Local_Scripts>().IdGpCapture = 0;
            play.Do(Kill3);
            // Five minus three kills, none replaced: 2.
            Assert.Equal(2, ms.MonsterHave);// no free location left: none come back
            play.NoErrors();
        }

        [Fact]
        public void A_rival_group_buys_a_squad_takes_the_nearest_free_location_and_moves_on()
        {
            using var play = Start();
            // The Military's second squad is the one it bought.
            Until(play, () => Squads(4).Count > 1, 60);
            Squade_Scripts bought = Squads(4)[1];
            // Money left is 30000 minus the PriceWarrior of each live fighter's rank in the bought
            // squad.
            Assert.Equal(30000 - bought.Warriors.Where(w => w).Sum(w => Group(4).ArrayWarrior[w.GetComponent<Warrior_Scripts>().IdRank].PriceWarrior), Group(4).money);
            Assert.True(Near(W(bought).MovePosition, Spot(3)));
            string screen = Until(play, () => Local(3).IdGpCapture == 4, 90);
            Assert.DoesNotContain("Farm", screen);// no news of the bots' captures elsewhere
            play.Do("wait 1");
            // Once Local3 is taken, the squad's goal moves to Local5.
            Assert.True(Near(W(bought).MovePosition, Spot(5)));
            // Group 4 is put at its cap, to check that buying stops.
            Group(4).WarriorInSector = Group(4).MaxWarriorInSector;
            play.Do("wait 40");// a squad in training still comes
            int squads = Squads(4).Count;
            play.Do("wait 40");
            Assert.Equal(squads, Squads(4).Count);// at its cap a group buys no more
            play.NoErrors();
        }

        [Fact]
        public void A_road_takes_the_nearby_squad_to_the_next_sector_and_saves()
        {
            using var play = Start();
            ms.HourToBlow = 100;
            play.Do("click Way_to_1");
            // HourToBlow 100 marks a running emission, and the road refuses to go.
            Assert.Contains("t_title: NOT POSSIBLE DURING AN EMISSION", play.Do("WayPanel_Scripts.Press_Go"));
            play.Do("Message_Scripts.Press_Close", "WayPanel_Scripts.Press_Close");
            // With 8 hours left the road works again.
            ms.HourToBlow = 8;
            string[] names = Fighters(0).Select(w => w.NameWarrior).ToArray();
            Assert.Contains("t_label: ROAD TO GARBAGE", play.Do("click Way_to_1"));
            Assert.Contains("[scene 2]", play.Do("WayPanel_Scripts.Press_Go", "SceneReloader_Scripts.LoadScene", "wait 1"));
            // The same fighters arrive in scene 2, in the same order.
            Assert.Equal(names, Fighters(0).Select(w => w.NameWarrior));
            Assert.Equal(4, Group(0).WarriorInSector);
            Vector3 road = ms.WaysOnSector.Single(r => r.name == "Way_to_0").transform.position;// they come by the road back
            Assert.True(Fighters(0).All(w => Near(w.transform.position, road, 0.5f)));
            // The save records sector 1 as the last played and holds one group-0 squad there.
            Assert.Equal((1, 1), (Saved().lastsectorplay, Saved().ArraySector[1].ArraySquade.Count(s => s.GroupId == 0)));
            play.NoErrors();
        }

        [Fact]
        public void The_whole_sector_captured_rewards_and_saves_once()
        {
            using var play = Start();
            // Seven locations go to group 0; with its bases Local0 and Local4 that makes nine, and
            // Local1 left for the squad makes 10 / 10.
            play.Do(new[] { 2, 3, 5, 6, 7, 8, 9 }.Select(i => $"MainScript.Local_Captured {i} 0 999 false").ToArray());
            // Values are taken before the capture, to measure the reward.
            int money = Group(0).money, gifts = PlayerPrefs.GetInt("freegift"), exp = PlayerPrefs.GetInt("pfexp");
            // After the sector counts as captured, 0.1 s more lets the panel and the SAVED note
            // show.
            string screen = Go(play, 1) + Until(play, () => ms.ThisSectorCaptured == 1, 30) + play.Do("wait 0.1");
            foreach (string t in new[] { "t_label: SECTOR CAPTURED!", "LOCATIONS CAPTURED:      <COLOR=ORANGE>10 / 10</COLOR>", "SavedMessage(Clone): SAVED" })
                Assert.Contains(t, screen);
            // Money rises by 10000, Exp becomes exactly 500, upPoint is 1 and freegift grows by
            // one.
            Assert.Equal((money + 10000, 500, 1, gifts + 1), (Group(0).money, Group(0).Exp, ms.upPoint, PlayerPrefs.GetInt("freegift")));
            // The save marks sector 0 captured and time stands still while the panel is open.
            Assert.Equal((1, 0f), (Saved().ArraySector[0].sector_captured, Time.timeScale));
            Assert.InRange(PlayerPrefs.GetInt("pfexp") - exp, 25, 34);// the player's free experience
            play.Do("Sector_Capture_panel_Scripts.Prss_close", "wait 1");
            Assert.Empty(Engine.FindAll<WarGroups_GameOwerPanel_Scripts>());// other sectors still to take: the war goes on
            // Local1 is lost to group 4, then taken back.
            play.Do("MainScript.Local_Captured 1 4 0 false", "MainScript.Local_Captured 1 0 4 false", "wait 1");
            Assert.Empty(Engine.FindAll<Sector_Capture_panel_Scripts>());// the sector's reward comes once
            play.NoErrors();
        }

        [Fact]
        public void The_last_sector_ends_the_campaign_with_the_group_end_text()
        {
            using var play = Start();
            // Every other sector index, 1 to 17, is marked captured, so this sector is the last
            // one left.
            for (int s = 1; s < 18; s++) GroupSave_Class.CurCls.ArraySector[s].sector_captured = 1;
            play.Do(Enumerable.Range(1, 9).Where(i => i != 4).Select(i => $"MainScript.Local_Captured {i} 0 999 false").ToArray());
            // Closing the capture panel shows the game-over panel with the group's end text.
            string screen = play.Do("wait 0.1", "Sector_Capture_panel_Scripts.Prss_close", "wait 0.1");
            Assert.Contains("t_end_text: THE LONERS HAVE TAKEN CONTROL OF THE ZONE.", screen);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[anim] GameOwerPanel(Clone): close", play.Do("WarGroups_GameOwerPanel_Scripts.Press_to_Menu"));
            // From the game-over panel the scene reloader loads scene 19.
            Assert.Contains("[scene 19]", play.Do("SceneReloader_Scripts.LoadScene"));
            play.NoErrors();
        }

        [Fact]
        public void Enemies_fight_neutrals_and_own_squads_do_not_and_everyone_shoots_mutants()
        {
            using var play = Start();
            // Group 0 fights 3 but not 2 or itself, and 2 does not fight 3.
            Assert.Equal((true, false, false, false), (ms.checkFight(0, 3), ms.checkFight(0, 2), ms.checkFight(0, 0), ms.checkFight(2, 3)));
            Squade_Scripts own = Spawn(0, 1, 0), freedom = Spawn(2, 1, 0);
            play.Do("wait 3");
            // Three seconds side by side, and no own or Freedom fighter attacks.
            Assert.DoesNotContain(Fighters(0).Concat(Fighters(2)), w => w.Attack);
            Squade_Scripts bandits = Spawn(3, 1, 0);
            play.Do("wait 0.5");
            // The target is a fighter whose parent is the bandit squad.
            Assert.Equal(bandits.transform, W(own).AttackTarget.parent);
            Assert.False(W(freedom).Attack);
            // A neutral squad has RelSq 1 and its icon shows ColorToActor[1].
            Assert.Equal((1, ms.ColorToActor[1]), (freedom.RelSq, W(freedom).my_sq_icon.GetComponent<Image>().color));
            ms.go_to_war(2);// declared war: Freedom turn red
            Assert.Equal((2, true, ms.ColorToActor[2]), (freedom.RelSq, ms.checkFight(2, 0), W(freedom).my_sq_icon.GetComponent<Image>().color));
            Monster_Scripts m = Engine.FindAll<Monster_Scripts>()[0];
            // Position and goal are both set, so the monster stays on Local2.
            m.transform.position = m.MovePosition = Spot(2);
            Squade_Scripts scientists = Spawn(5, 2, 0);// friends of nobody's enemies: still shoot a mutant
            play.Do("wait 0.5");
            Assert.Equal(m.transform, W(scientists).AttackTarget);
            // The scientists and the monster target each other.
            Assert.Equal(scientists.Warriors[0], m.AttackTarget);
            play.NoErrors();
        }

        [Fact]
        public void A_capture_stops_when_the_squad_leaves_or_dies_and_only_enemy_or_free_places_are_taken()
        {
            using var play = Start();
            Assert.False(ms.checkCapture(2, 0, Locals[2], Squads(0)[0].gameObject));// a neutral group's place
            Assert.Empty(Circles());
            // The capture starts on Local1, then the squad walks off to Local4.
            play.Do(To(1));
            Until(play, () => Circles().Count > 0, 120);
            play.Do("wait 3", To(4), "wait 4");
            // Leaving stops the capture: no circle, the owner field stays 999 and the collider is
            // enabled again.
            Assert.Equal((0, 999, true), (Circles().Count, Local(1).IdGpCapture, Local(1).GetComponent<SphereCollider>().enabled));
            Go(play, 1);
            Assert.Single(Circles());
            // One Death command per fighter, each sent to the first one listed.
            play.Do(Fighters(0).Select(w => "Warrior_Scripts#1.Death").Append("wait 1").ToArray());
            Assert.Equal((0, 999, true), (Circles().Count, Local(1).IdGpCapture, Local(1).GetComponent<SphereCollider>().enabled));
            Assert.True(ms.checkCapture(4, 0, Locals[6], Spawn(0, 4, 0).gameObject));// an enemy's place
            play.NoErrors();
        }

        [Fact]
        public void Shelters_save_from_the_emission_only_while_fighters_stand_in_them()
        {
            using var play = Start();
            // Fighters in their base have blowSafe 1.
            Assert.All(Fighters(0), w => Assert.Equal(1, w.blowSafe));// the base is a shelter
            Go(play, 4);// a medium place: no shelter
            Assert.All(Fighters(0), w => Assert.Equal(0, w.blowSafe));
            Go(play, 0);
            Assert.All(Fighters(0), w => Assert.Equal(1, w.blowSafe));
            // A Military squad on Local3 stands in the open.
            Squade_Scripts open = Spawn(4, 3, 0);
            play.Do("wait 1");
            Assert.All(open.Warriors.Where(w => w), w => Assert.Equal(0, w.GetComponent<Warrior_Scripts>().blowSafe));
            // With one hour left, a single NextHour brings the emission.
            ms.HourToBlow = 1;
            NextHour(play);
            play.Do("BlowOut_Script.KillStalker", "BlowOut_Script.KillStalker", "wait 0.1");// the second event of the same emission kills no more
            Assert.False(open);
            // The player's four in the base and the Military's four all live.
            Assert.Equal((4, 4), (Fighters(0).Count, Squads(4)[0].Warriors.Count(w => w)));
            play.NoErrors();
        }

        [Fact]
        public void A_bot_attacks_the_nearest_free_or_enemy_place_finds_a_new_base_and_calls_help()
        {
            using var play = Start();
            Bot_gc_Scripts bot = ms.AllGC[4].GetComponent<Bot_gc_Scripts>();
            // The nearest place for group 4 at the start is Local3.
            Assert.Equal(3, bot.retGetFreeLowdistLocal());
            Local(3).IdGpCapture = 5;// friends of the Military: not a target
            Assert.Equal(5, bot.retGetFreeLowdistLocal());
            Local(5).IdGpCapture = 0;// an enemy's place is one
            Assert.Equal(5, bot.retGetFreeLowdistLocal());
            Local(5).IdGpCapture = 8;// a neutral's is not
            Assert.Equal(8, bot.retGetFreeLowdistLocal());
            // Group 4 loses Local9, and its base moves to Local6.
            play.Do("MainScript.Local_Captured 9 0 4 false");
            Assert.Equal((Locals[6], 1), (Group(4).BaseLocal, Local(6).Base));
            Squade_Scripts legend = Squads(4)[0];
            // Losing Local6 too leaves group 4 with no base, and its first squad heads there.
            play.Do("MainScript.Local_Captured 6 0 4 false");
            Assert.Null(Group(4).BaseLocal);
            Assert.True(Near(W(legend).MovePosition, Spot(6)));// help to the lost base
            Until(play, () => Local(6).IdGpCapture == 4, 120);
            Assert.Equal((Locals[6], 1), (Group(4).BaseLocal, Local(6).Base));// without a base, its capture becomes one
            play.NoErrors();
        }

        [Fact]
        public void A_bot_without_a_base_still_picks_a_target_and_trains_again_at_its_next_base()
        {
            using var play = Start();
            Bot_gc_Scripts bot = ms.AllGC[4].GetComponent<Bot_gc_Scripts>();
            // Both of group 4's places are lost at once.
            play.Do("MainScript.Local_Captured 9 0 4 false", "MainScript.Local_Captured 6 0 4 false");
            Assert.Equal(0, bot.retGetFreeLowdistLocal());// no base to measure from: the first free or enemy place
            Until(play, () => Local(6).IdGpCapture == 4, 120);// the squad in training found no base to come out at
            // Local6 is taken back and becomes the base, and the squad in training did not come
            // out.
            Assert.Equal((Locals[6], 1), (Group(4).BaseLocal, Squads(4).Count));
            Until(play, () => Squads(4).Count > 1, 60);
            Assert.Equal(2, Squads(4).Count);
            play.NoErrors();
        }

        [Fact]
        public void A_road_carries_only_the_squads_near_it_with_their_fighters_as_they_were()
        {
            using var play = Start();
            Squade_Scripts near = Squads(0)[0];
            // A second group-0 squad of two fighters stands on Local4, far from the road.
            Spawn(0, 4, 0, 1);// far from the road
            // Changed values, so the check can show that the state was carried over and not reset.
            W(near, 1).Health = 321;
            near.Radiation = 7;
            play.Do("wait 2", "click Way_to_1", "WayPanel_Scripts.Press_Go", "SceneReloader_Scripts.LoadScene", "wait 1");
            // Only the squad near the road crosses, with its four fighters.
            Assert.Equal((1, 4, 4), (Squads(0).Count, Fighters(0).Count, Group(0).WarriorInSector));
            Assert.Equal((321, 7), (W(Squads(0)[0], 1).Health, Squads(0)[0].Radiation));
            Squade_SectorSvcls left = Saved().ArraySector[0].ArraySquade.Single(s => s.GroupId == 0);
            // The squad left behind stays in sector 0's save with its Spawn name and two fighter
            // entries.
            Assert.Equal(("Squad 0", 2), (left.NameSquade, left.Warriors.Length));
            play.NoErrors();
        }
    }
}
