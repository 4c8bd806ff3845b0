/*
 * These tests drive the main menu through Play by issuing command strings in the order a player
 * would press them, then check the printed screen text, PlayerPrefs values, save files and the
 * profile. Each test builds its own Play in a using block and seeds state first: money under
 * "pfmn", War Groups save files through Save, and warehouse stacks through Warehouse. It then
 * opens a tab with Menu(n) and runs Do, whose returned output the assertions search. Every test
 * ends with NoErrors, and a few then run LoadScene to check which scene index is requested.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    using static Play;

    public class MenuTests
    {
        /// <summary>A War Groups save as Loader writes it: the group played, the sector played last, the sectors visited.</summary>
        static void Save(int group, int last, params int[] visited)
        {
            // lastsectorplay picks the sector shown as last played, and other_mission_complete is
            // what the menu prints as "MISSIONS COMPLETED: 2".
            var save = new GroupSave_Class { lastsectorplay = last, GlobalInfluence = 4500, other_mission_complete = 2 };
            // Eleven groups, all level 3, with money 7000 plus their index, so group 1 shows
            // "MONEY: 7001" and every label reads "LEVEL 3".
            save.ArrayGroups = Enumerable.Range(0, 11).Select(i => new Groups_Svcls { level = 3, money = 7000 + i }).ToArray();
            // The last sector is appended, so it always gets an entry even when visited is empty.
            // Influence is 1000 + 100 × sector, so sector 6 gives 1600 and sector 9 gives 1900.
            // ArraySector is indexed directly, so the save must already hold a slot for each
            // sector used.
            foreach (int s in visited.Append(last)) { save.ArraySector[s].IdSector = s; save.ArraySector[s].Sector_Influence = 1000 + 100 * s; }
            // The file name carries the group id. The continue test expects SaveFilePath
            // "/Wg_sys_1.sgf", and the saves-list test deletes a file by the same pattern.
            Write("Wg_sys_" + group + ".sgf", save);
            // The menu opens on this group. When Save runs twice, the later call wins.
            PlayerPrefs.SetInt("last_wargroups_group_id", group);
        }


        [Fact]
        public void Panels_open_and_close_the_policy_prints_and_exit_quits()
        {
            using var play = new Play();
            // Tab 1 is the profile side of the menu, whose sub-button reads WAREHOUSE.
            Assert.Contains("btn_profile_sub2: WAREHOUSE", play.Menu(1));
            // Do runs all its commands in order and returns everything they printed, so one call
            // can both close a panel and open another.
            Assert.Contains("[anim] MainPanel: Close", play.Do("mm_main_scripts.PressClosePanel", "mm_main_scripts.OpenPanel 0"));
            Assert.False(play.Find<mm_main_scripts>().Panel_Profile.activeSelf);
            Assert.Contains("t_name_player: Player", play.Do("mm_main_scripts.EnableNowPanelPanel", "mm_playpanel_scripts.Press_Show_SubPanel 1"));
            Assert.Contains("[open url] https://app.example/policy", play.Do("mm_main_scripts.press_policy"));
            play.Do("mm_main_scripts.Exit");
            // Exit is seen only through Session.Quit; the process itself is not ended.
            Assert.True(play.Session.Quit);
            play.NoErrors();
        }

        [Fact]
        public void The_last_save_is_shown_and_continued()
        {
            using var play = new Play();
            // Group 1 with sector 6 played last and sector 4 visited.
            Save(1, 6, 4);
            play.Menu(0);
            Assert.Contains("t_wg_panel_label: DUTY(LEVEL 3): <COLOR=SILVER>YANTAR</COLOR>", play.Screen);
            Assert.Contains("t_wgpi_info_alles: MONEY: 7001    MISSIONS COMPLETED: 2", play.Screen);
            // The capture slider shows the last sector's influence: 1000 + 100 × 6 = 1600.
            Assert.Equal(1600, play.Find<mm_playpanel_scripts>().sl_capture_sector.value);
            play.Do("mm_playpanel_scripts.WarGroups_Continue");
            // Continuing stores the group, game mode 1 and a load flag of 1, along with the path
            // of that group's save file.
            Assert.Equal((1, 1, 1, "/Wg_sys_1.sgf"), (Int("IdGame"), Int("IdGroup"), Int("wgload"), PlayerPrefs.GetString("SaveFilePath")));
            play.NoErrors();
            Assert.Contains("[scene 7]", play.Do("SceneReloader_Scripts.LoadScene"));
        }

        [Fact]
        public void A_new_campaign_starts_in_the_group_sector_with_sector_and_time_locked()
        {
            using var play = new Play();
            play.Menu(0);
            // Choosing group 2 for a new campaign shows that group's name and its start sector.
            Assert.Contains("t_wgng_labelgroup: FREEDOM", play.Do("mm_playpanel_scripts.wg_press_new_game", "mm_playpanel_scripts.wg_press_tonewgroupinfo 2"));
            Assert.Contains("caption: Army Warehouses", play.Screen);
            var panel = play.Find<mm_playpanel_scripts>();
            // Both dropdowns are locked, so a new campaign cannot choose its start sector or its
            // time.
            Assert.False(panel.dpdn_localstart.interactable || panel.dpdn_time.interactable);
            play.Do("mm_playpanel_scripts.WarGroups_CreateNewGame");
            // A new game stores wgload 0, where the continue path stores 1, and the chosen group
            // lands in both last_wargroups_group_id and IdGroup.
            Assert.Equal((2, 2, 1, 0, 5), (Int("last_wargroups_group_id"), Int("IdGroup"), Int("IdGame"), Int("wgload"), Int("wgngtime")));
            play.NoErrors();
            Assert.Contains("[scene 8]", play.Do("SceneReloader_Scripts.LoadScene"));
        }

        [Fact]
        public void A_save_chosen_in_the_list_is_loaded()
        {
            using var play = new Play();
            Save(5, 6);
            // This save is written last, so the menu opens on group 3 and group 5 appears only in
            // the list.
            Save(3, 1);
            Assert.Contains("t_wg_panel_label: BANDITS(LEVEL 3)", play.Menu(0));
            Assert.Contains("t_nameGroups: Scientists", play.Do("mm_playpanel_scripts.wg_press_showloadsfiles"));
            // Picking the row shows its details but does not load it yet.
            Assert.Contains("t_ls_title: SCIENTISTS", play.Do("OtherSaveGame_Scripts.Prss_LoadThisSave"));
            Assert.Contains("t_wg_panel_label: SCIENTISTS(LEVEL 3): <COLOR=SILVER>YANTAR</COLOR>", play.Do("mm_playpanel_scripts.wg_press_loadgame"));
            // Loading the picked save switches the stored group id from 3 to 5.
            Assert.Equal(5, Int("last_wargroups_group_id"));
            play.NoErrors();
        }

        [Fact]
        public void The_global_map_shows_influence_and_loads_a_visited_sector()
        {
            using var play = new Play();
            // Sector 4 is played last, and sectors 6 and 9 are visited.
            Save(1, 4, 6, 9);
            play.Menu(0);
            play.Do("mm_playpanel_scripts.Press_Map_Info", "click global_sector9");
            // Sector 9's influence is 1000 + 100 × 9 = 1900. The "/ 3000" comes from the menu
            // itself.
            Assert.Contains("t_gm_spn_info_name_sector: <COLOR=ORANGE>PRIPYAT</COLOR> / <SIZE=7>SECTOR INFLUENCE 1900 / 3000 </SIZE>", play.Screen);
            // Location 5 of the global map stays hidden; 5 is not among the sectors written to
            // this save.
            Assert.False(play.Find<mm_playpanel_scripts>().ArrayLocalsGlobalMap[5].activeSelf);
            play.Do("mm_playpanel_scripts.Press_Goes_to_select_sector");
            Assert.Equal((1, 1), (Int("IdGroup"), Int("wgload")));
            play.NoErrors();
            Assert.Contains("[scene 10]", play.Do("SceneReloader_Scripts.LoadScene"));
        }

        [Fact]
        public void A_fast_game_map_is_unlocked_and_started_with_the_stats_shown()
        {
            using var play = new Play();
            // pfmn holds the money; fgag and fgbs feed the printed "GAMES PLAYED" and "BEST
            // SCORE".
            PlayerPrefs.SetInt("pfmn", 12000);
            PlayerPrefs.SetInt("fgag", 3);
            PlayerPrefs.SetInt("fgbs", 1200);
            play.Menu(0);
            Assert.Contains("t_fast_stat: <SIZE=10>FAST GAME STATS</SIZE> / GAMES PLAYED: 3 / BEST SCORE: 1200", play.Do("mm_playpanel_scripts.Press_Show_SubPanel 2"));
            // Selecting a locked map only shows its price; nothing is charged yet.
            Assert.Contains("t_openlocal_btn: Unlock map for 10000 RUB", play.Do("click fast_map7"));
            Assert.Contains("t_name_btn: ARMY WAREHOUSES PLAY", play.Do("click btn_openlocal"));
            // Unlocking sets the map's flag and charges the price: 12000 − 10000 = 2000.
            Assert.Equal((1, 2000), (Int("fglo7"), Int("pfmn")));
            play.Do("click btn_start_fast");
            // A fast game stores IdGame 2, where War Groups uses 1.
            Assert.Equal(2, Int("IdGame"));
            play.NoErrors();
            Assert.Contains("[scene 8]", play.Do("SceneReloader_Scripts.LoadScene"));
        }

        [Fact]
        public void A_mercenary_slot_is_bought_and_kept()
        {
            using var play = new Play();
            PlayerPrefs.SetInt("pfmn", 25000);
            play.Menu(1);
            // Hiring slot 2 takes 25000 down to 5000, so a slot costs 20000 here.
            Assert.Contains("t_money_profile: RUB 5000", play.Do("click merc2", "mm_profilePanel_scripts.Press_Buy_Merc"));
            // Slot 0 already has a squad and slot 2 has just been bought; the rest stay empty.
            Assert.Equal(new[] { 1, 0, 1, 0, 0, 0 }, Profile().MrcMy.Select(m => m.SquadeExist));
            // The slot is read again after Restart, so it must survive through saved data, not
            // memory.
            play.Restart();
            play.Menu(1);
            Assert.Equal(1, play.Find<mm_profilePanel_scripts>().ArrayMercs[2].GetComponent<mm_profilePanel_merc_item_scripts>().SqExist);
            play.NoErrors();
        }

        [Fact]
        public void Warehouse_items_are_sold_by_count_at_half_price_and_saved()
        {
            using var play = new Play();
            // Each tuple is (tag, id, count): one armour with id 4, and three weapons with id 8.
            Warehouse(("Armore", 4, 1), ("Weapon", 8, 3));
            play.Menu(1);
            Assert.Contains("t_inve_capacity: 2", play.Do("mm_profilePanel_scripts.Press_Show_SubPanel 2"));
            // The selected item is the weapon stack, and one unit sells for 3000.
            Assert.Contains("t_price_sale_label: SALE PRICE: <COLOR=ORANGE>3000 RUB</COLOR>", play.Do("mm_invent_item_scripts.Press_toItem"));
            // The slider value is set directly, and Chage_Slider must run to redo the price: 2 ×
            // 3000 = 6000.
            play.Find<mm_profilePanel_scripts>().CountInventSold.value = 2;
            Assert.Contains("<COLOR=ORANGE>6000 ", play.Do("mm_profilePanel_scripts.Chage_Slider"));
            Assert.Contains("t_money_profile: RUB 6000", play.Do("mm_profilePanel_scripts.Press_Sale_Selectable_Item"));
            // The weapon stack drops from 3 to 1, and the armour stack is untouched.
            Assert.Equal(new[] { ("Armore", 1), ("Weapon", 1) }, Profile().ItemsArray.Where(i => i.TagItem != "").Select(i => (i.TagItem, i.CountItems)));
            play.NoErrors();
        }

        [Fact]
        public void The_custom_group_needs_war_content_then_is_edited_saved_and_deleted()
        {
            using var play = new Play();
            play.Menu(1);
            // With no war content, creating a group opens the shop panel instead of an editor.
            play.Do("mm_profilePanel_scripts.Press_Show_SubPanel 1", "mm_profile_my_groups_scripts.Press_Create_New_Null");
            Assert.NotNull(play.Find<IAP.Shop_Panel_Scripts>());
            // Writing these keys and restarting gives the custom group without passing through the
            // shop.
            PlayerPrefs.SetString("mgp_name", "Wolves");
            PlayerPrefs.SetString("mgp_namelegend", "Grey");
            play.Restart();
            Assert.Contains("t_new_group10: Wolves", play.Menu(1));
            play.Do("mm_profilePanel_scripts.Press_Show_SubPanel 1", "mm_profile_my_groups_scripts.Press_to_warriorIcon 3", "click Preficon(Clone)",
                    "mm_profile_my_groups_scripts.Press_to_Groups", "click Pref_gpicon(Clone)", "mm_profile_my_groups_scripts.Press_Change_Equip 1");
            var my = play.Find<mm_profile_my_groups_scripts>();
            // The dropdown values are set directly; the save step reads them from the dropdowns.
            my.dpdn_Weapon.value = 5;
            my.dpdn_voice_groups.value = 4;
            Assert.Contains("t_relat_group1: DUTY / <COLOR=ORANGE>ENEMY</COLOR>",
                play.Do("mm_profile_my_groups_scripts.Press_Save_Equip", "mm_profile_my_groups_scripts.Press_Change_Status_group 1", "mm_profile_my_groups_scripts.PressSave"));
            Assert.Equal((47, 11, 5, 4), (Int("mgp_w3_ic"), Int("mgp_idicon"), Int("mgp_w1_wpn"), Int("mgp_gpvoice")));
            // Relations are stored as ten '!'-ended values. Marking group 1 as an enemy sets the
            // second value to -500, which the screen shows as DUTY / ENEMY.
            Assert.Equal("0!-500!0!0!0!0!0!0!0!0!", PlayerPrefs.GetString("mgp_relat"));
            // Deleting brings back the default name "My group" and removes the saved keys.
            Assert.Contains("t_new_group10: My group", play.Do("mm_profile_my_groups_scripts.Press_Delete_Groups"));
            Assert.False(PlayerPrefs.HasKey("mgp_name"));
            play.NoErrors();
        }

        [Fact]
        public void A_gift_key_is_bought_and_the_case_goes_to_the_warehouse()
        {
            using var play = new Play();
            PlayerPrefs.SetInt("pfmn", 20000);
            // The gift screen is reached from a fresh load in language 1, without opening a menu
            // tab first.
            play.Do("LoadScripts.SetLang 1", "LoadScripts.LoadScene", "mm_main_scripts.Press_to_GiftsCase");
            Assert.Contains("t_have_key: KEYS: 2", play.Do("mm_caseGift_Scripts.Prees_Buy_1k"));
            // The key takes the whole 20000.
            Assert.Contains("t_money_profile: RUB 0", play.Screen);
            play.Do("mm_caseGift_Scripts.Press_OpenCases", "mm_caseGift_Scripts.Press_To_Case 2");
            var gift = play.Find<mm_caseGift_Scripts>();
            // One case adds a weapon, an armour and an artefact, in that order, each with the id
            // the case drew.
            Assert.Equal(new[] { ("Weapon", gift.WeaponId), ("Armore", gift.ArmoreId), ("Art", gift.ArtId) },
                Profile().ItemsArray.Where(i => i.TagItem != "").Select(i => (i.TagItem, i.Id)));
            Assert.Equal(1, Int("freegift"));
            play.NoErrors();
        }

        [Fact]
        public void Settings_change_language_icon_packs_and_chat_mute()
        {
            using var play = new Play();
            play.Menu(2);
            // Picking pack 1 for both icon sets disables the buttons for the new packs.
            play.Do("mm_setting_panel_scripts.Press_StkIconChange 1", "mm_setting_panel_scripts.Press_MutIconChange 1");
            var set = play.Find<mm_setting_panel_scripts>();
            Assert.Equal((1, 1, false, false), (Int("icstid"), Int("icmid"), set.btn_stk_ic_new.interactable, set.btn_mt_ic_new.interactable));
            // Press_mute reads the toggle, so the toggle has to be switched on before the press.
            set.tgl_mutechat.isOn = true;
            play.Do("mm_setting_panel_scripts.Press_mute");
            Assert.Equal(1, Int("mutechat"));
            // The language toggle reloads scene 0, and the next LoadScene shows group names in
            // Russian.
            Assert.Contains("[scene 0]", play.Do("click tgl_rus"));
            Assert.Contains("t_new_group1: Долг", play.Do("LoadScripts.LoadScene"));
            play.NoErrors();
        }

        [Fact]
        public void The_shop_opens_the_store_and_grants_nothing()
        {
            using var play = new Play();
            play.Menu(2);
            play.Do("click btn_open_wc", "mm_main_scripts.get_warc_info");
            Assert.NotNull(play.Find<IAP.Shop_Panel_Scripts>());
            // Opening the shop grants nothing: no content flag is written, and the content status
            // icon stays half transparent.
            Assert.False(PlayerPrefs.HasKey("wchv"));
            Assert.Equal(0.5f, play.Find<mm_main_scripts>().WarContent_status.GetComponent<UnityEngine.UI.Image>().color.a);
            play.NoErrors();
        }

        [Fact]
        public void RUB_never_goes_below_zero_unlocking_hiring_or_buying_keys()
        {
            using var play = new Play();
            // 4000 is below the map price, the slot price and the key price tried here.
            PlayerPrefs.SetInt("pfmn", 4000);
            play.Menu(0);
            Assert.Contains("t_openlocal_btn: Not enough money", play.Do("mm_playpanel_scripts.Press_Show_SubPanel 2", "click fast_map3", "click btn_openlocal"));
            Assert.Contains("t_merc_buy_label: NOT ENOUGH MONEY", play.Do("mm_main_scripts.OpenPanel 1", "mm_main_scripts.EnableNowPanelPanel", "click merc1", "mm_profilePanel_scripts.Press_Buy_Merc"));
            play.Do("mm_main_scripts.Press_to_GiftsCase", "mm_caseGift_Scripts.Prees_Buy_1k");
            // The money is untouched and map 3 stays locked.
            Assert.Equal((4000, 0, 1), (Int("pfmn"), Int("fglo3"), Int("freegift")));
            Assert.Equal(0, Profile().MrcMy[1].SquadeExist);
            play.NoErrors();
        }

        [Fact]
        public void Gift_cases_hold_one_item_of_each_kind_from_their_lists_stacked_in_the_warehouse_and_need_a_key()
        {
            using var play = new Play();
            // Six weapon stacks of one unit each, using the ids the cases draw from.
            Warehouse(new[] { 1, 2, 4, 5, 8, 9 }.Select(id => ("Weapon", id, 1)).ToArray());
            play.Do("LoadScripts.SetLang 1", "LoadScripts.LoadScene", "mm_main_scripts.Press_to_GiftsCase", "mm_caseGift_Scripts.Press_OpenCases", "mm_caseGift_Scripts.Press_To_Case 0");
            var gift = play.Find<mm_caseGift_Scripts>();
            Assert.Contains(gift.ArmoreId, gift.Armore_Ids_Array);
            Assert.Contains(gift.ArtId, gift.Art_Ids_Array);
            // The case's weapon lands on an existing stack, which grows to 2, instead of opening a
            // new stack.
            Assert.Equal(2, Profile().ItemsArray.Single(i => i.TagItem == "Weapon" && i.Id == gift.WeaponId).CountItems);
            // Press_Again and a second opening run once the last key is gone.
            Assert.Contains("t_have_key: KEYS: 0", play.Do("mm_caseGift_Scripts.Press_Again", "mm_caseGift_Scripts.Press_OpenCases", "mm_caseGift_Scripts.Press_To_Case 1"));
            // The six weapon units plus the first case's three items give 9 units in 8 stacks, so
            // the second opening added nothing.
            Assert.Equal((8, 9), (Profile().ItemsArray.Count(i => i.TagItem != ""), Profile().ItemsArray.Sum(i => i.CountItems)));
            play.NoErrors();
        }

        static string Rows(Play play)
        {
            // The list is reopened each time, so its rows match the files present at that moment.
            play.Do("mm_playpanel_scripts.wg_press_showloadsfiles");
            // Hidden row objects stay in the scene, so only active rows are counted.
            return string.Join(",", Engine.FindAll<OtherSaveGame_Scripts>().Where(r => r.gameObject.activeSelf).Select(r => r.t_nameGroups.text));
        }

        [Fact]
        public void The_saves_list_matches_the_save_files()
        {
            using var play = new Play();
            PlayerPrefs.SetString("mgp_name", "Wolves");
            // Group 10 is listed under the custom name set in mgp_name, not under a built-in name.
            foreach (int g in new[] { 0, 4, 10 }) Save(g, 1);
            play.Menu(0);
            Assert.Equal("Loners,Military,Wolves", Rows(play));
            // Removing one file drops its row the next time the list opens.
            File.Delete(Application.persistentDataPath + "/Wg_sys_4.sgf");
            Assert.Equal("Loners,Wolves", Rows(play));
            play.NoErrors();
        }
    }
}
