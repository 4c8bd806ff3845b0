/*
 * Drives a new campaign through text commands to check the sector's menus: upgrades, PDA training
 * and mercenaries, contacts and relations, game speed, the pause menu, tasks, the journal and the
 * message box. Each test owns a Play in a using block, starts with Start, sends command strings
 * through play.Do and checks either the returned screen text or live state read through Loader,
 * Group, Profile and Find. Small static helpers turn group ids, fighter ranks and location indexes
 * into squads, prices and world positions. Commands replay clicks in order, so a panel is opened
 * before its buttons are pressed, and any message box is dismissed with Message_Scripts.destr
 * before the next step. Every test ends with play.NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    using static Play;

    /// <summary>The sector's menus in a new Duty campaign (sector Bar: Duty's base Local0 and Local4, Freedom's Local9 and Local6).</summary>
    public class SectorMenuTests
    {
        /// <summary>
        /// Campaign 1 is followed by a "wait 1" step. Both outputs are joined into one string so
        /// that a caller can search either of them.
        /// </summary>
        static string Start(Play play) => play.Campaign(1) + play.Do("wait 1");

        /// <summary>
        /// Opens the PDA and then one tab. The tests use tab 0 for tasks and sector influence, 1
        /// for squads and training, 2 for contacts and 3 for the journal.
        /// </summary>
        static string Pda(Play play, int tab) => play.Do("GameUI_Scripts.Press_Pda_Open", "pda_panel_Scripts.Open_Panel " + tab);

        /// <summary>
        /// Group 1 is the player's side, since Money and Price read Group(1). Group 2 shows up as
        /// Freedom in the contacts.
        /// </summary>
        static Squade_Scripts[] Squads(int group) => Engine.FindAll<Squade_Scripts>().Where(s => s.GroupId == group).ToArray();

        /// <summary>
        /// Warriors can hold empty or destroyed slots. Unity's bool conversion in Where skips them
        /// before GetComponent, so only living fighters are counted.
        /// </summary>
        static IEnumerable<Warrior_Scripts> Fighters(Squade_Scripts s) => s.Warriors.Where(w => w).Select(w => w.GetComponent<Warrior_Scripts>());

        /// <summary>
        /// World position of location i. Local(0) is where newly trained squads appear.
        /// </summary>
        static Vector3 Local(int i) => Loader.lngc.LocalsArray[i].transform.position;

        /// <summary>
        /// Read live on every access, so a test copies it into a local before acting whenever it
        /// needs a before-and-after difference.
        /// </summary>
        static int Money => Group(1).money;

        /// <summary>
        /// Ranks may repeat: Price(1, 1, 0) is twice the rank-1 price plus the rank-0 price, which
        /// matches two presses of Pda_Warrior_Scripts#2 and one of #1.
        /// </summary>
        static int Price(params int[] ranks) => ranks.Sum(r => Group(1).ArrayWarrior[r].PriceWarrior);

        [Fact]
        public void An_upgrade_bought_with_money_not_points_is_used_by_the_trader()
        {
            using var play = new Play();
            Start(play);
            // Snapshot taken before buying, so the 15000 charge can be checked exactly.
            int money = Money;
            Assert.Contains("t_uppabel_label: UPGRADES", play.Do("click Local0"));
            // A new campaign starts with zero upgrade points, so the point purchase below has to
            // fail.
            Assert.Contains("t_label_point: 0 <COLOR=ORANGE>POINTS</COLOR>", play.Do("GameUI_Scripts.press_open_upgrade_panel"));
            Assert.Contains("t_message: NOT ENOUGH UPGRADE POINTS", play.Do("upgrade_panel_scripts.press_up_sale_prices", "upgrade_panel_scripts.press_up_point"));
            // The perk is selected again after the message is dismissed, so the money purchase
            // applies to sale prices.
            play.Do("Message_Scripts.destr", "upgrade_panel_scripts.press_up_sale_prices");
            Assert.Contains("t_label_money: " + (money - 15000) + " <color=orange>RUB</color>", play.Do("upgrade_panel_scripts.press_up_money"));
            Assert.Contains("<COLOR=WHITE>SALE PRICES</COLOR></SIZE> (LVL 2)", play.Screen);
            // The bought level gives a 5 percent sale bonus. The trade panel opened from the first
            // NPC button then reports 55, which shows that the trader reads the upgraded value.
            Assert.Equal(5, Loader.msc.up_sale_percent);
            play.Do("upgrade_panel_scripts.Press_closePanl", "click Warrior(Clone)#1", "GameUI_Scripts.Press_Open_Iteraction", "click btn_npc0");
            Assert.Equal(55, play.Find<Tradeanel_Scripts>().PercentPriceBuy);
            play.NoErrors();
        }

        [Fact]
        public void A_squad_trained_in_the_pda_comes_out_at_the_base()
        {
            using var play = new Play();
            Start(play);
            // A rank reached through button #3 is refused at the starting group level.
            Assert.Contains("t_message: YOUR GROUP LEVEL IS TOO LOW FOR THIS FIGHTER", Pda(play, 1) + play.Do("Pda_Warrior_Scripts#3.Prss_to_Warrior"));
            // The squad is two fighters from #2 and one from #1, so its price is Price(1, 1, 0).
            int money = Money, price = Price(1, 1, 0);
            play.Do("Message_Scripts.destr", "Pda_Warrior_Scripts#2.Prss_to_Warrior", "Pda_Warrior_Scripts#2.Prss_to_Warrior", "Pda_Warrior_Scripts#1.Prss_to_Warrior");
            Assert.Contains("<COLOR=SILVER>PRICE: " + price + " RUB</COLOR> <COLOR=SILVER>TRAINING TIME 21 SEC</COLOR>", play.Screen);
            Assert.Contains("t_money: " + (money - price) + " <color=orange>RUB</color>", play.Do("Pda_SquadePanel_Scripts.Prss_Button_Create_New"));
            // Training takes 21 seconds, so waiting 22 lets the squad finish.
            Assert.Contains("A new squad is ready", play.Do("pda_panel_Scripts.Press_Close_Pda", "wait 22"));
            // The starting squad plus the new one makes 2 squads. The 4 starting fighters plus the
            // 3 trained ones make 7.
            Assert.Equal((2, 4 + 3), (Squads(1).Length, Group(1).WarriorInSector));
            // IdRank keeps the order in which the buttons were pressed.
            Assert.Equal(new[] { 1, 1, 0 }, Fighters(Squads(1).Last()).Select(w => w.IdRank));
            Assert.All(Fighters(Squads(1).Last()), w => Assert.True(Vector3.Distance(w.transform.position, Local(0)) < 1f));
            play.NoErrors();
        }

        [Fact]
        public void Game_speed_stays_locked_without_war_content()
        {
            using var play = new Play();
            Start(play);
            // Press_other opens both the other-buttons panel and the time panel. A second press
            // closes both.
            play.Do("GameUI_Scripts.Press_other");
            GameUI_Scripts ui = play.Find<GameUI_Scripts>();
            Assert.True(ui.Panel_other_buttons.activeSelf && ui.panel_time.activeSelf);
            // Without the war content flag the speed change only opens a message offering the
            // store.
            Assert.Contains("t_btn_wc: WAR CONTENT", play.Do("GameUI_Scripts.Timechange 3"));
            Assert.Contains("t_message: GAME SPEED REQUIRES WAR CONTENT", play.Screen);
            // Time.timeScale and the campaign's own TimScale both stay at 1.
            Assert.Equal((1f, 1), (Time.timeScale, Loader.lngc.TimScale));
            // Opening the store page buys nothing, so the wchv flag stays unset.
            Assert.Contains("[store] War Content page opened: nothing bought", play.Do("Message_Scripts.Press_to_show_wc"));
            Assert.False(PlayerPrefs.HasKey("wchv"));
            play.Do("GameUI_Scripts.Press_other");
            Assert.False(ui.Panel_other_buttons.activeSelf || ui.panel_time.activeSelf);
            PlayerPrefs.SetInt("wchv", 1); // the purchase flag, set by the test itself
            play.Do("GameUI_Scripts.Timechange 2");
            // With wchv set, Timechange 2 sets both speed values to 2 and shows no message.
            Assert.Equal((2f, 2), (Time.timeScale, Loader.lngc.TimScale));
            Assert.Null(play.Find<Message_Scripts>());
            play.NoErrors();
        }

        [Fact]
        public void The_pause_menu_applies_settings_saves_loads_and_exits()
        {
            using var play = new Play();
            Start(play);
            // The slider values only reach the camera and the music source through
            // Save_Setting_change.
            play.Do("GameUI_Scripts.Press_pauseset", "set sl_speedCam 1.5", "set sl_inertiaCam 5", "set sl_music 0.25", "PausePanel_Scripts.Save_Setting_change");
            Camera_Scroll_Scr cam = Camera.main.GetComponent<Camera_Scroll_Scr>();
            Assert.Equal((1.5f, 5f, 0.25f), (cam.Speed, cam.Inertia, Loader.msc.AS_Music.volume));
            Loader.msc.HourToBlow = 100; // an emission is on
            // Saving is refused while HourToBlow is 100.
            Assert.Contains("t_title: NOT POSSIBLE DURING AN EMISSION", play.Do("PausePanel_Scripts.Press_Save_Game"));
            Loader.msc.HourToBlow = 5;
            Assert.Contains("SavedMessage(Clone): SAVED", play.Do("Message_Scripts.destr", "PausePanel_Scripts.Press_Save_Game"));
            // The in-game time at the moment of the save. The 30-second wait below moves it on, so
            // the later load can be checked to restore it.
            string saved = Loader.msc.GetNowTime();
            Assert.Contains("[anim] PausePanel(Clone): close", play.Do("PausePanel_Scripts.Press_Continue", "PausePanel_Scripts.Destr", "wait 30"));
            Assert.NotEqual(saved, Loader.msc.GetNowTime());
            // Loading runs through the scene reloader, and both of its steps have to be driven by
            // hand.
            play.Do("GameUI_Scripts.Press_pauseset", "PausePanel_Scripts.Press_Load_Game", "SceneReloader_Scripts.LoadScene", "SceneReloader_Scripts.change_loading");
            // The saved time comes back, and the audio and camera settings are still in effect
            // after the reload.
            Assert.Equal((saved, 0.25f, 1.5f), (Loader.msc.GetNowTime(), Loader.msc.AS_Music.volume, Camera.main.GetComponent<Camera_Scroll_Scr>().Speed));
            // Save-and-exit ends with a load of scene 19, as the output shows.
            Assert.Contains("[scene 19]", play.Do("GameUI_Scripts.Press_pauseset", "PausePanel_Scripts.Press_SaveEndExit", "SceneReloader_Scripts.LoadScene"));
            play.NoErrors();
        }

        /// <summary>
        /// btn_npc1 opens the quester, while btn_npc0 opens the trader. Every conversation begins
        /// with the greeting, and the extra steps follow it.
        /// </summary>
        static string Quester(Play play, params string[] then) =>
            play.Do(new[] { "click Warrior(Clone)#1", "GameUI_Scripts.Press_Open_Iteraction", "click btn_npc1", "QuesterPanel_Scripts.I_say_Hello" }.Concat(then).ToArray());

        [Fact]
        public void The_pda_lists_the_sector_task_and_a_taken_job()
        {
            using var play = new Play();
            Start(play);
            // Takes job 0 from the offer list so that ArrayMyTask[0] holds it.
            Quester(play, "QuesterPanel_Scripts.I_Say_NeedWork", "QuesterPanel_Scripts.I_say_i_accept_task 0", "QuesterPanel_Scripts.Press_GoodBye");
            // Upper-cased because the PDA prints task names in capitals.
            string job = Loader.msc.GetTaskName(Loader.msc.ArrayMyTask[0]).ToUpper();
            Assert.Contains("t_goodbay: I'll be back", Quester(play, "QuesterPanel_Scripts.i_say_complete_work", "click 0")); // handed in without the items
            string pda = play.Do("QuesterPanel_Scripts.Press_GoodBye") + Pda(play, 0);
            Assert.Contains("t_label_task: <COLOR=ORANGE>CAPTURE SECTOR</COLOR> BAR <COLOR=RED>[NOT COMPLETED]</COLOR>", pda);
            // The influence bar shows the current SectorInfluence against a maximum of 3000.
            Assert.Contains("sl_influence: " + Loader.msc.SectorInfluence + " / 3000", pda);
            // The taken job is still listed after the failed hand-in.
            Assert.Contains("t_label_task: <COLOR=ORANGE>PROFESSOR SEMYONOV</COLOR> REPRESENTS DUTY SECTOR: BAR / <SIZE=7>" + job + " REWARD: ", pda);
            play.NoErrors();
        }

        [Fact]
        public void The_profile_mercenaries_go_to_a_chosen_location_once()
        {
            using var play = new Play();
            Start(play);
            Pda(play, 1);
            play.Do("Pda_SquadePanel_Scripts.Press_Show_MercSquadePanel");
            Pda_SquadePanel_Scripts pda = play.Find<Pda_SquadePanel_Scripts>();
            // Of the six mercenary slots, only the first can be hired in a new profile.
            Assert.Equal(new[] { true, false, false, false, false, false }, pda.ArrayMercs.Select(m => m.GetComponent<Button>().interactable));
            play.Do("Pda_SquadePanel_Scripts.Press_to_MercSquade 0");
            Assert.False(pda.btn_create_merc_squade.GetComponent<Button>().interactable); // no target chosen yet
            // An index equal to LocalsArray.Length is one past the last location, which is the
            // "not selected" entry in the drop list.
            play.Do("set DroplistLocals " + Loader.lngc.LocalsArray.Length, "Pda_SquadePanel_Scripts.SelectLocalIndpl"); // "not selected" is no target
            // The create button stays hidden, so the press is not carried out.
            Assert.Contains("? btn_create_merc_squade is not on screen", play.Do("Pda_SquadePanel_Scripts.Press_Create_MercSquade"));
            // Location 5 is captioned Dormitory.
            Assert.Contains("caption: Dormitory", play.Do("set DroplistLocals 5", "Pda_SquadePanel_Scripts.SelectLocalIndpl"));
            Assert.Contains("Mercenaries are on their way", play.Do("Pda_SquadePanel_Scripts.Press_Create_MercSquade"));
            // Adids == 1 marks the hired squad among the player's squads.
            Squade_Scripts merc = Squads(1).Single(s => s.Adids == 1);
            Assert.Equal(new[] { 13, 13, 13, 13 }, Fighters(merc).Select(w => w.Index_Weapon));
            // MovePosition is checked rather than position, since the squad has only just set off
            // toward Local(5).
            Assert.All(Fighters(merc), w => Assert.True(Vector3.Distance(w.MovePosition, Local(5)) < 0.3f));
            // The profile slot no longer has a squad available, so reopening the panel shows every
            // slot disabled.
            Assert.Equal(0, Profile().MrcMy[0].SquadeExist);
            Pda(play, 1);
            play.Do("Pda_SquadePanel_Scripts.Press_Show_MercSquadePanel");
            Assert.DoesNotContain(play.Find<Pda_SquadePanel_Scripts>().ArrayMercs, m => m.GetComponent<Button>().interactable);
            play.NoErrors();
        }

        [Fact]
        public void An_ally_in_the_contacts_helps_after_the_cooldown()
        {
            using var play = new Play();
            Start(play);
            Assert.Contains("t_name_sq: " + Squads(1)[0].PlNameSq.ToUpper(), Pda(play, 2));
            // Raising the relation of group 1 toward group 2 by 1000 makes Freedom allied.
            play.Do("pda_panel_Scripts.Press_Close_Pda", "MainScript.ChangeRelative 1 2 1000"); // as quests for Freedom would
            Assert.Contains("t_info_sq: LEADER: FREEDOM ANARCHISTS / RELATION: ALLIED", Pda(play, 2));
            play.Do("click Prefab_Npc_contakt(Clone)#2");
            Assert.True(play.Find<Contakt_Scripts>().btn_pa_attack.interactable);
            play.Do("Contakt_Scripts.Press_go_to_help_squade", "set dd_locals 5");
            // Help is refused during the first minute of the campaign, so the same request is
            // repeated after a 60-second wait.
            Assert.Contains("No free allied squads", play.Do("Contakt_Scripts.accept_attack_help")); // asked within the first minute
            play.Do("wait 60");
            Pda(play, 2);
            // The PDA was reopened, so the contact and its location have to be chosen again.
            play.Do("click Prefab_Npc_contakt(Clone)#2", "Contakt_Scripts.Press_go_to_help_squade", "set dd_locals 5");
            Assert.Contains("Allied squads are on their way", play.Do("Contakt_Scripts.accept_attack_help"));
            // At least one Freedom squad has every fighter heading for Local(5).
            Assert.Contains(Squads(2), s => Fighters(s).All(w => Vector3.Distance(w.MovePosition, Local(5)) < 0.3f));
            play.NoErrors();
        }

        static int Pedia(Play play, string tag)
        {
            play.Do("Journal_Panel_scripts.Press_to_Show_pedia " + tag);
            // Counts only the info items that are active, so items hidden after a category switch
            // are left out.
            return Engine.FindAll<Journal_InfoPanel_Item_Scripts>().Count(i => i.gameObject.activeInHierarchy);
        }

        [Fact]
        public void The_journal_keeps_the_history_and_the_encyclopedia()
        {
            using var play = new Play();
            Start(play);
            Pda(play, 1);
            // Hiring mercenaries here adds a second history entry.
            play.Do("Pda_SquadePanel_Scripts.Press_Show_MercSquadePanel", "Pda_SquadePanel_Scripts.Press_to_MercSquade 0", "set DroplistLocals 5", "Pda_SquadePanel_Scripts.SelectLocalIndpl", "Pda_SquadePanel_Scripts.Press_Create_MercSquade");
            Pda(play, 3);
            // Sorted by anchored y from highest to lowest, which orders the entries from top to
            // bottom.
            Text[] history = Engine.FindAll<Text>().Where(t => t.name == "Prefab_message(Clone)").OrderByDescending(t => t.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
            Assert.Equal(2, history.Length);
            Assert.EndsWith("A mercenary squad was hired\n\n", history[0].text);
            Assert.Contains("Group Freedom anarchists. Now available to play.", history[1].text);
            // Each category is opened in turn, and the number of active entries is counted for
            // each one.
            Assert.Equal(new[] { 15, 25, 29, 10, 8, 10 }, new[] { "Weapon", "Armore", "Equip", "Art", "Mutant", "Gp" }.Select(tag => Pedia(play, tag))); // not the last 2 equipment items
            Assert.Contains("t_pedia_infoitem: <COLOR=ORANGE>GROUP FREEDOM</COLOR> / LEADER: LYOKHA THE BARMAN", play.Do("click Prefab_Item_Info(Clone)#3"));
            play.NoErrors();
        }

        [Fact]
        public void Tactics_upgrades_raise_the_damage_and_armour_of_a_squad_trained_after()
        {
            using var play = new Play();
            Start(play);
            // 30000 extra is added so that both tactics can be bought with money.
            play.Do("MainScript.AddMoney 30000 1", "click Local0", "GameUI_Scripts.press_open_upgrade_panel", "upgrade_panel_scripts.press_up_assault_tactic",
                "upgrade_panel_scripts.press_up_money", "upgrade_panel_scripts.press_up_defence_tactic", "upgrade_panel_scripts.press_up_money", "upgrade_panel_scripts.Press_closePanl");
            Assert.True(Loader.msc.up_attacking > 0 && Loader.msc.up_defence_tactic > 0);
            Pda(play, 1);
            play.Do("Pda_Warrior_Scripts#1.Prss_to_Warrior", "Pda_SquadePanel_Scripts.Prss_Button_Create_New", "pda_panel_Scripts.Press_Close_Pda", "wait 22");
            // One press of #1 trains a single rank-0 fighter after both upgrades.
            Warrior_Scripts w = Fighters(Squads(1).Last()).Single();
            int damage = Loader.itmc.all_weapon[w.Index_Weapon].Damage;
            // Integer arithmetic truncates the bonus. For example, damage 40 with up_attacking 5
            // gives 40 + 200 / 100 = 42.
            Assert.Equal(damage + damage * Loader.msc.up_attacking / 100, w.Damage_Weapon);
            // The defence tactic adds a flat amount to the armour value.
            Assert.Equal(Loader.itmc.all_armore[w.Index_Armore].Armore + Loader.msc.up_defence_tactic, w.Armore);
            play.NoErrors();
        }

        [Fact]
        public void The_message_box_closes_and_its_ad_and_store_grant_nothing()
        {
            using var play = new Play();
            Start(play);
            play.Do("MainScript.AddMoney -1000000 1", "click Local0", "GameUI_Scripts.press_open_upgrade_panel", "upgrade_panel_scripts.press_up_art_stalking"); // the money is spent
            // With no money left, the message offers an ad but not the store button.
            Assert.Contains("t_btn_ads: WATCH AD", play.Do("upgrade_panel_scripts.press_up_money"));
            Message_Scripts box = play.Find<Message_Scripts>();
            Assert.False(box.btn_wc.activeSelf);
            Assert.Contains("[ads] rewarded video requested", play.Do("Message_Scripts.PressToAds"));
            // Unity's bool conversion is false for a destroyed object, which shows that the ad
            // request closed the box.
            Assert.False(box);
            // The ad gives no money, and the balance stays at 0.
            Assert.Equal(0, Money);
            // Without war content, the speed message shows the store button instead of the ad
            // button.
            play.Do("upgrade_panel_scripts.Press_closePanl", "GameUI_Scripts.Timechange 2");
            Assert.False(play.Find<Message_Scripts>().btn_ads.activeSelf);
            Assert.Contains("[store] War Content page opened", play.Do("Message_Scripts.Press_to_show_wc"));
            Assert.False(PlayerPrefs.HasKey("wchv"));
            play.Do("GameUI_Scripts.Timechange 2");
            // Press_Close only plays the closing animation. The box is removed by destr.
            Assert.Contains("[anim] PanelMessage(Clone): Close", play.Do("Message_Scripts.Press_Close"));
            play.Do("Message_Scripts.destr");
            Assert.Null(play.Find<Message_Scripts>());
            play.NoErrors();
        }

        [Fact]
        public void Upgrades_cost_a_point_or_money_stop_at_the_top_and_are_saved()
        {
            using var play = new Play();
            Start(play);
            play.Do("MainScript.AddExp 1000 1", "MainScript.AddMoney -1000000 1", "MainScript.AddMoney 20000 1", "click Local0"); // a level gives a point
            Assert.Contains("t_label_point: 1 <COLOR=ORANGE>POINTS</COLOR>", play.Do("GameUI_Scripts.press_open_upgrade_panel"));
            play.Do("upgrade_panel_scripts.press_up_capturing", "upgrade_panel_scripts.press_up_point");
            // The point buys one level, moving capturing from its starting value to 17 and
            // spending the point without touching the 20000.
            Assert.Equal((17, 0, 20000), (Loader.msc.up_capturing, Loader.msc.upPoint, Money));
            play.Do("upgrade_panel_scripts.press_up_capturing", "upgrade_panel_scripts.press_up_money", "upgrade_panel_scripts.press_up_capturing");
            Assert.Contains("t_message: NOT ENOUGH MONEY", play.Do("upgrade_panel_scripts.press_up_money"));
            // One money level costs 15000, so 20000 leaves 5000 and the next purchase is refused.
            // Each level lowers up_capturing by 3, from 17 to 14.
            Assert.Equal((14, 5000), (Loader.msc.up_capturing, Money));
            play.Do("Message_Scripts.destr", "MainScript.AddMoney 25000 1", "upgrade_panel_scripts.press_up_capturing", "upgrade_panel_scripts.press_up_money",
                "upgrade_panel_scripts.press_up_capturing", "upgrade_panel_scripts.press_up_money");
            upgrade_panel_scripts.upPerk perk = play.Find<upgrade_panel_scripts>().up_perk_capturing;
            // The extra 25000 brings the balance to 30000. Two more levels at 15000 each bring it
            // to 0 and up_capturing to 8. Four levels bought put the slider at 4, the top.
            Assert.Equal((8, 0, 4f), (Loader.msc.up_capturing, Money, perk.slr_value.value));
            Assert.Equal(("MAX LEVEL", false), (perk.t_lb_up_btn.text, perk.btn_up.interactable));
            play.Do("upgrade_panel_scripts.Press_closePanl", "GameUI_Scripts.Press_pauseset", "PausePanel_Scripts.Press_Save_Game",
                "PausePanel_Scripts.Press_Load_Game", "SceneReloader_Scripts.LoadScene", "SceneReloader_Scripts.change_loading");
            // The reloaded game keeps both the upgrade and the empty balance.
            Assert.Equal((8, 0), (Loader.msc.up_capturing, Money));
            play.NoErrors();
        }

        /// <summary>
        /// Presses the rank button count times, then one create press, so Queue(play, 1, 4) trains
        /// a squad of four rank-0 fighters.
        /// </summary>
        static string Queue(Play play, int rank, int count) =>
            play.Do(Enumerable.Repeat("Pda_Warrior_Scripts#" + rank + ".Prss_to_Warrior", count).Append("Pda_SquadePanel_Scripts.Prss_Button_Create_New").ToArray());

        [Fact]
        public void Training_queues_four_squads_in_slot_order_refunds_and_keeps_the_cap()
        {
            using var play = new Play();
            Start(play);
            Pda(play, 1);
            int n = Price(0), money = Money;
            for (int i = 0; i < 4; i++) Queue(play, 1, 1);
            Creater_Scripts creater = play.Find<Creater_Scripts>();
            string[] names = creater.array_Squades.Select(q => q.NameSq).ToArray();
            // Queued fighters already count toward WarriorInSector: 4 + 4 = 8.
            Assert.Equal((money - 4 * n, 8), (Money, Group(1).WarriorInSector));
            Assert.Contains("t_message: THE TRAINING QUEUE IS FULL", Queue(play, 1, 1));
            play.Do("Message_Scripts.destr", "Pda_SquadePanel_Scripts.Press_to_clean_warrior 0", "Creater_Scripts.PrssCancel 2"); // a waiting one
            // Cancelling a waiting slot refunds n and removes its fighter, while slot 0 goes on
            // training.
            Assert.Equal((money - 3 * n, 7, names[0].ToUpper()), (Money, Group(1).WarriorInSector, creater.t_name_now_squade.text));
            play.Do("Creater_Scripts.PrssCancel 0"); // the one in training: the next slot starts
            // Cancelling slot 0 refunds it too, and slot 1 starts, leaving 6 fighters.
            Assert.Equal((money - 2 * n, 6, names[1].ToUpper()), (Money, Group(1).WarriorInSector, creater.t_name_now_squade.text));
            // The money is zeroed and set to 4n - 1, which is one short of four fighters.
            play.Do("MainScript.AddMoney -1000000 1", "MainScript.AddMoney " + (4 * n - 1) + " 1");
            Assert.Contains("t_message: NOT ENOUGH MONEY", Queue(play, 1, 4));
            // After the top-up the balance is 8n. The four fighters still selected from the
            // refused order are created for 4n.
            play.Do("Message_Scripts.destr", "MainScript.AddMoney " + (4 * n + 1) + " 1", "Pda_SquadePanel_Scripts.Prss_Button_Create_New");
            Queue(play, 1, 4);
            // The two four-fighter squads fill the freed slots 0 and 2. The balance runs out at 0,
            // and 6 + 4 + 4 = 14 fighters are counted.
            Assert.Equal((0, 14, 4, 4), (Money, Group(1).WarriorInSector, creater.array_Squades[0].warriorscount, creater.array_Squades[2].warriorscount));
            Assert.Contains("t_message: FIGHTER LIMIT FOR THIS SECTOR REACHED", Queue(play, 1, 1));
            // Six seconds are enough for the single fighter in slot 1 to finish.
            play.Do("Message_Scripts.destr", "pda_panel_Scripts.Press_Close_Pda", "wait 6");
            Assert.Equal((names[3], creater.array_Squades[0].NameSq.ToUpper()), (creater.array_Squades[3].NameSq, creater.t_name_now_squade.text)); // slot 0 before the older slot 3
            // The finished squad has one fighter, and the total stays at 14 because that fighter
            // only moves from the queue into the sector.
            Assert.Equal((1, 14), (Squads(1).Last().Warriors.Count(w => w), Group(1).WarriorInSector));
            play.Do("MainScript.Local_Captured 0 2 1 0", "MainScript.Local_Captured 4 2 1 0"); // Freedom takes both Duty locations
            Pda(play, 1);
            Assert.Contains("t_message: YOU HAVE NO BASE", play.Do("Pda_SquadePanel_Scripts.Prss_Button_Create_New"));
            play.NoErrors();
        }

        [Fact]
        public void Relations_are_named_and_war_is_declared_on_a_group_not_at_war()
        {
            using var play = new Play();
            Start(play);
            var words = new List<string>();
            foreach (int delta in new[] { 0, 50, 200, 250, 101, 100, 200, 100 }) // -500, -450, -250, 0, 101, 201, 401, 501
            {
                play.Do("MainScript.ChangeRelative 1 2 " + delta);
                // The word after "RELATION: " up to the end of its line.
                words.Add(Pda(play, 2).Split("RELATION: ")[1].Split('\n')[0]);
                play.Do("pda_panel_Scripts.Press_Close_Pda");
            }
            Assert.Equal(new[] { "WAR", "HOSTILE", "UNFRIENDLY", "NEUTRAL", "FRIENDLY", "GOOD", "ALLIED", "BROTHERS" }, words);
            // 501 - 1001 gives -500 again, which reads as WAR.
            play.Do("MainScript.ChangeRelative 1 2 -1001"); // -500 again
            Pda(play, 2);
            play.Do("click Prefab_Npc_contakt(Clone)#2");
            // The war button is disabled toward a group that is already at war.
            Assert.False(play.Find<Contakt_Scripts>().btn_pa_war.interactable);
            // +500 brings the relation to 0 (neutral) before Freedom gets a new squad.
            play.Do("pda_panel_Scripts.Press_Close_Pda", "MainScript.ChangeRelative 1 2 500", "MainScript.Create_Legend_Squade 2"); // neutral now, Freedom hires
            Pda(play, 2);
            play.Do("click Prefab_Npc_contakt(Clone)#2");
            Assert.True(play.Find<Contakt_Scripts>().btn_pa_war.interactable);
            // The newly created squad starts with RelSq 1.
            Assert.Equal(1, Squads(2).Last().RelSq);
            Assert.Contains("War declared", play.Do("Contakt_Scripts.Prss_go_to_war"));
            // Declaring war sets both directions of the relation to -500.
            Assert.Equal((-500, -500), (Group(1).Relative[2], Group(2).Relative[1]));
            // Every Freedom squad, including the new one, switches to RelSq 2.
            Assert.All(Squads(2), s => Assert.Equal(2, s.RelSq));
            Assert.True(Loader.msc.checkFight(1, 2));
            play.NoErrors();
        }

        [Fact]
        public void The_journal_shows_the_last_fifty_messages_newest_first()
        {
            using var play = new Play();
            Start(play);
            // 55 messages are five more than the journal keeps.
            for (int i = 1; i <= 55; i++) play.Do("MainScript.Add_New_Message_in_Histroy m" + i);
            Pda(play, 3);
            string[] shown = Engine.FindAll<Text>().Where(t => t.name == "Prefab_message(Clone)")
                .OrderByDescending(t => t.GetComponent<RectTransform>().anchoredPosition.y).Select(t => t.text.Split('\n')[1]).ToArray();
            Assert.Equal(Enumerable.Range(6, 50).Reverse().Select(i => "m" + i), shown);
            play.NoErrors();
        }
    }
}
