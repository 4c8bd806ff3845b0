/*
 * Assembles the main menu scene: a camera, a canvas, the main panel with its play, profile and
 * settings tabs, and the start panel beside it. MainMenu builds the gift and icon-picker prefabs
 * first, then hands the one picker to Profile (which calls MyGroups for the group editor) and to
 * PlayPanel (which calls Multiplayer). Every helper attaches its script to a panel the caller
 * already made and points it back at the main panel's object. The static tables feed the group
 * list, the rank equipment of the custom group and the avatar prices. Ui.Fill runs for each script
 * after its hand-set fields, and a few fields are first read only after that call.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    public static partial class Scenes
    {
        // Start sector of each group (0 Loners .. 9 Renegades, 10 the player's own).
        static readonly int[] StartSector = { 0, 4, 7, 1, 2, 6, 9, 3, 11, 5, 0 };
        // Custom group, per rank (novice .. legend): default weapon and armour, dearest weapon and armour allowed.
        static readonly int[] RankWeapon = { 1, 4, 8, 10, 13 }, RankArmour = { 1, 3, 8, 14, 20 };
        /// <summary>
        /// Five caps each, one per rank, the same length as RankWeapon and RankArmour. MyGroups
        /// clones the two default arrays before handing them over, so changes to the editor's
        /// Weapons and Armores leave the defaults here intact, but it passes these two cap arrays
        /// themselves, shared with every reader.
        /// </summary>
        static readonly int[] WeaponCap = { 1500, 5000, 9000, 20000, 60000 }, ArmourCap = { 4500, 12000, 22000, 37000, 62000 };
        // Avatar prices (multiplayer), one per avatar icon.
        static readonly int[] AvatarPrice = { 0, 0, 5000, 5000, 10000, 10000, 20000, 50000 };

        /// <summary>MainMenuScene: the start script, the main panel and its panels (play, profile, settings), the prefabs they open.</summary>
        static void MainMenu()
        {
            // The helper in Scenes tags this object MainCamera and adds a Camera to it; the
            // returned object is not kept here.
            Camera("Main Camera");
            // The canvas is made without a parent; the main panel and the start panel both go
            // under it.
            Transform canvas = Ui.Obj("Canvas").transform;

            mm_main_scripts main = New<mm_main_scripts>("MainPanel", canvas);
            Ui.Add<Animator>(main.gameObject);
            // Three tab panels, all created inactive. Their order matters: index 0 is play, 1
            // profile and 2 settings, as the next two assignments and the settings script below
            // assume.
            main.Panels = Ui.Many(3, i => Ui.Obj(new[] { "PanelPlay", "PanelProfile", "PanelSettings" }[i], main.transform, false));
            main.PanelPlay = main.Panels[0];
            main.Panel_Profile = main.Panels[1];
            // Eleven labels, one per group in the new-game list: groups 0 to 9 and the player's
            // own at 10, the same count as StartSector.
            main.NamesGroupsinNewGame = Ui.Many(11, i => Ui.Label("t_new_group" + i, main.transform));
            main.PanelsNames = new string[6];
            main.RankNames = new string[4];
            // Group i starts at StartSector[i]; for example group 2 gets sector 7 and group 10,
            // the player's own, sector 0. StartSector has exactly 11 entries, so this count cannot
            // grow without it.
            main.AllGroupsarray = Ui.Many(11, i => new mm_main_scripts.groupClass { IdGroup = i, IdLocalStart = StartSector[i], SmlIcn = new Sprite("group" + i) });
            // Eighteen sectors, ids 0 to 17, the same count as the sector scenes 1..18 that Scenes
            // registers. Sector scene n draws its map sprite from "sector" + (n − 1), the same
            // name used for the icon here.
            main.AllSectorarray = Ui.Many(18, i => new mm_main_scripts.sectorClass { IdSector = i, IconLocal = new Sprite("sector" + i) });
            Ui.Add<Image>(Ui.Put(main, main.transform, "WarContent_status"));
            main.prefab_shop_content = Ui.Prefab<IAP.Shop_Panel_Scripts>("ShopContent").gameObject;
            main.Prefab_panel_message = Ui.Prefab<Message_Scripts>("PanelMessage").gameObject;
            Ui.Add<Animator>(main.Prefab_panel_message);
            main.Prefab_loadScene = Ui.Prefab<SceneReloader_Scripts>("LoadScenePanel").gameObject;
            // The gift and icon-picker prefabs are built before Profile and PlayPanel because the
            // picker is passed into both the group editor and the multiplayer tab.
            main.Prefab_GiftPanel = GiftPanel();
            Panel_Select_Icons icons = IconPanel();

            Profile(main, icons);
            PlayPanel(main, icons);
            // Settings lives on the third tab panel, Panels[2].
            mm_setting_panel_scripts settings = Ui.Add<mm_setting_panel_scripts>(main.Panels[2]);
            settings.MainPanel = main.gameObject;
            // The shop opens through the main panel's handler. The label put on the next line is
            // parented to btn_open_wc, which this Put has just supplied, so the two calls must
            // keep this order.
            Ui.Add<Button>(Ui.Put(settings, settings.transform, "btn_open_wc")).onClick.AddListener(main.show_shop_contet);
            Ui.Put(settings, settings.btn_open_wc.transform, "t_btn_open_wc");
            Ui.Fill(settings);
            // tgl_eng and tgl_rus are set by no line above; they are first read here, after
            // Ui.Fill(settings), so these listeners must stay below that call.
            settings.tgl_eng.onClick.AddListener(settings.Prees_change_tgl_eng);
            settings.tgl_rus.onClick.AddListener(settings.Prees_change_tgl_ru);

            // The start panel sits beside the main panel under the canvas, and each refers to the
            // other: start.MainPanel here, main.MenuObj below.
            mm_start_scripts start = New<mm_start_scripts>("mm_start", canvas);
            start.MainPanel = main.gameObject;
            Ui.Fill(start);
            // start.Gob is first read after Ui.Fill(start) and is switched off before the menu
            // shows.
            start.Gob.SetActive(false);
            main.MenuObj = start.gameObject;
            // Filled last, once Panels, the prefabs and MenuObj are set.
            Ui.Fill(main);
        }

        /// <summary>Profile: mercenary slots, the custom group editor and the warehouse (its rows are copies of one template per column).</summary>
        static void Profile(mm_main_scripts main, Panel_Select_Icons icons)
        {
            // The profile script sits on Panels[1]; its sub panels and buttons are created as its
            // children.
            mm_profilePanel_scripts profile = Ui.Add<mm_profilePanel_scripts>(main.Panel_Profile);
            profile.MainPanel = main.gameObject;
            profile.ItemPfb = ItemsData.Prefab;
            // Three sub panels, only the first active (i == 0): index 0 holds the mercenary slots,
            // 1 the group editor that MyGroups fills and 2 the warehouse.
            profile.ArSubPanels = Ui.Many(3, i => Ui.Obj("profile_sub" + i, profile.transform, i == 0));
            profile.btn_subpanels = Ui.Many(3, i => New<Button>("btn_profile_sub" + i, profile.transform));
            Transform mercs = profile.ArSubPanels[0].transform, store = profile.ArSubPanels[2].transform;
            // Six mercenary slots, each told its index 0..5 and both parent panels; its click
            // listener goes on only after Ui.Fill(merc).
            profile.ArrayMercs = Ui.Many(6, i =>
            {
                mm_profilePanel_merc_item_scripts merc = New<mm_profilePanel_merc_item_scripts>("merc" + i, mercs);
                merc.IndexThisContainer = i;
                merc.MainPanel_Profile = profile.gameObject;
                merc.MainPanel = main.gameObject;
                Ui.Fill(merc);
                Ui.Add<Button>(merc.gameObject).onClick.AddListener(merc.Press_toSquade);
                return merc.gameObject;
            });
            Ui.Put(profile, mercs, "t_merc_info_label t_merc_info");
            // Nested Put: the inner call makes the inactive Panel_Buy_New_MercSquade under the
            // mercenary sub panel, and the outer call places the label inside it. The same pattern
            // builds Panel_Invent_info below.
            Ui.Put(profile, Ui.Put(profile, mercs, "Panel_Buy_New_MercSquade", false).transform, "t_merc_buy_label");
            // The names go in one space-separated string. rct_invent is among them, and the column
            // loop below parents its columns to profile.rct_invent, so this call must come first.
            Ui.Put(profile, store, "t_tradepanel_label t_inve_capacity t_selectitem rct_invent");
            Ui.Put(profile, Ui.Put(profile, store, "Panel_Invent_info", false).transform,
                "ic_selectitem t_info_itemInvent t_price_sale_label t_count_to_sale CountInventSold t_btn_sold t_btn_close");
            // Each entry is "label template": for "t_pist pistol_pref" the column is named
            // column_t_pist and gets the label t_pist, and pistol_pref becomes that column's
            // inactive row template.
            foreach (string column in new[] { "t_pist pistol_pref", "t_sgun sgun_pref", "t_rifle rifle_pref", "t_snip sniper_pref", "t_armores armore_pref" })
            {
                Transform parent = Ui.Obj("column_" + column.Split(' ')[0], profile.rct_invent).transform;
                Ui.Put(profile, parent, column.Split(' ')[0]);
                mm_invent_item_scripts row = Ui.Add<mm_invent_item_scripts>(Ui.Put(profile, parent, column.Split(' ')[1], false));
                // Each row template points back to the profile object and is filled like the other
                // scripts.
                row.Mainpanel = profile.gameObject;
                Ui.Fill(row);
            }
            // The group editor is built on sub panel 1 before Ui.Fill(profile) runs.
            MyGroups(main, profile.ArSubPanels[1], icons);
            Ui.Fill(profile);
        }

        /// <summary>
        /// Builds the custom group editor on the given panel and records that panel on the main
        /// panel as sPanel_My_groups; the icon picker is the same one the multiplayer tab gets.
        /// </summary>
        static void MyGroups(mm_main_scripts main, GameObject panel, Panel_Select_Icons icons)
        {
            mm_profile_my_groups_scripts my = Ui.Add<mm_profile_my_groups_scripts>(panel);
            Ui.Add<AudioSource>(panel);
            main.sPanel_My_groups = panel;
            my.MMPanel = main.gameObject;
            my.Items_prefab = ItemsData.Prefab;
            my.PanelSelect_Icons = icons.gameObject;
            // Five warrior icon ids, one per rank, matching the five WarriorIcons images and the
            // five entries of each rank table.
            my.WarriorIconIds = new int[5];
            // Copies, so the editor's arrays can change without touching RankWeapon and
            // RankArmour; the caps on the next lines are the static arrays themselves.
            my.Weapons = (int[])RankWeapon.Clone();
            my.Armores = (int[])RankArmour.Clone();
            my.Weapon_Max_Prices = WeaponCap;
            my.Armore_Max_Prices = ArmourCap;
            // Ten relation values, matching the ten t_relat_group labels created below.
            my.RelativeArray = new int[10];
            my.ArrayVociesSample = Ui.Many(10, i => new AudioClip("voice" + i));
            // Two inactive panels, Panel_Null and Panel_Group; the next calls put the contents of
            // each.
            Transform none = Ui.Put(my, panel.transform, "Panel_Null", false).transform, group = Ui.Put(my, panel.transform, "Panel_Group", false).transform;
            Ui.Put(my, none, "t_mg_no_groupsPanellabel t_btn_create Panel_NoContent");
            // my.Panel_NoContent comes from the name list on the previous line, so that call must
            // run first.
            Ui.Put(my, my.Panel_NoContent.transform, "t_mg_no_warcontent");
            // One long space-separated list; it includes dpdn_voice_groups, which the option loop
            // below fills, and the five t_mg_csn labels, one per rank.
            Ui.Put(my, group, "t_mg_group_label inp_name_gp inp_legendname t_mg_icongp_label Ic_Groups t_mg_settingwarrior_label " +
                           "t_mg_novice t_mg_regular t_mg_veteran t_mg_master t_mg_legend t_mg_csn_0 t_mg_csn_1 t_mg_csn_2 t_mg_csn_3 t_mg_csn_4 " +
                           "t_label_relat t_label_change_relat t_voice_label dpdn_voice_groups t_mg_savebtn t_mg_btn_deletegp t_mg_del_yes t_mg_delno");
            my.WarriorIcons = Ui.Many(5, i => New<Image>("warrior_icon" + i, group));
            my.array_t_label_relat_group = Ui.Many(10, i => Ui.Label("t_relat_group" + i, group));
            // Labels run 1 to 10 while the samples are voice0 to voice9, so option index k shows k
            // + 1 and lines up with sample k.
            for (int i = 1; i <= 10; i++) my.dpdn_voice_groups.options.Add(new Dropdown.OptionData(i.ToString()));
            // The equipment panel starts inactive; btn_save_new_equip comes from this call and
            // gets its label next.
            Ui.Put(my, Ui.Put(my, group, "PanelchangeEquip", false).transform, "t_dpn_selectequip dpdn_Weapon ic_wpn dpdn_Armore ic_arm btn_save_new_equip");
            Ui.Put(my, my.btn_save_new_equip.transform, "t_btn_save_equip");
            Ui.Fill(my);
        }

        /// <summary>Play: War Groups (last save, new game, saves list, global map), multiplayer, fast-game maps.</summary>
        static void PlayPanel(mm_main_scripts main, Panel_Select_Icons icons)
        {
            // The play script sits on Panels[0].
            mm_playpanel_scripts play = Ui.Add<mm_playpanel_scripts>(main.PanelPlay);
            play.MainPanel = main.gameObject;
            // Unlike the profile tab, all three sub panels start inactive: index 0 is War Groups,
            // 1 multiplayer and 2 the fast game.
            play.ArSubPanel = Ui.Many(3, i => Ui.Obj("play_sub" + i, play.transform, false));
            play.btn_subpanels = Ui.Many(3, i => New<Button>("btn_play_sub" + i, play.transform));
            Transform wg = play.ArSubPanel[0].transform, fast = play.ArSubPanel[2].transform;
            // This list is created active and the next one inactive: the info panel and its
            // buttons show first, while the global map, group selection and saves list start
            // hidden.
            Ui.Put(play, wg, "t_name_now_group btn_wg_new btn_wg_cont btn_wg_load wgp_info");
            Ui.Put(play, wg, "wgp_globalmap wgp_groupsselect wgp_allsaves", false);
            // wgp_info was supplied by the active list above, so this nesting must come after it.
            Ui.Put(play, Ui.Put(play, play.wgp_info.transform, "wgp_null_saves").transform, "t_wgpi_null_saves");
            Ui.Put(play, Ui.Put(play, play.wgp_info.transform, "wgp_info_group").transform, "t_wg_panel_label t_wgpi_info_alles t_wgpi_label_task " +
                "t_sl_capt_global_label sl_capture_zone t_slider_captsector_label sl_capture_sector btn_Map_to_Info");
            // A sector slider tops out at 3000 and the zone slider at 18 × 3000 = 54000, the
            // sector maximum times the 18 sectors.
            play.sl_capture_zone.maxValue = 18 * 3000;
            play.sl_capture_sector.maxValue = 3000;
            // One global-map sector per id 0..17, each pointing back to the play panel.
            play.ArrayLocalsGlobalMap = Ui.Many(18, i =>
            {
                mm_localWg_scripts sector = New<mm_localWg_scripts>("global_sector" + i, play.wgp_globalmap.transform);
                sector.MainPanel = play.gameObject;
                sector.IdSector = i;
                return sector.gameObject;
            });
            Ui.Put(play, Ui.Put(play, play.wgp_globalmap.transform, "panel_gm_subpanel_info", false).transform, "IcSelectable_global_local t_gm_spn_info_name_sector t_btn_goes_to_sector");
            Ui.Put(play, play.wgp_groupsselect.transform, "t_wgng_labelgroup t_wgng_gpdescript dpdn_localstart dpdn_time btn_start_new_game btn_newgame_create_group");
            Ui.Put(play, play.btn_start_new_game.transform, "t_btn_wgnew_start");
            Ui.Put(play, play.wgp_allsaves.transform, "t_ls_title t_ls_back");
            // One inactive save row under a new saves_list. The main panel keeps it as
            // Pref_othfileGame, and the row points back to the main panel rather than the play
            // panel.
            OtherSaveGame_Scripts row = New<OtherSaveGame_Scripts>("save_row", Ui.Obj("saves_list", play.wgp_allsaves.transform).transform, false);
            row.MainPanel = main.gameObject;
            Ui.Fill(row);
            main.Pref_othfileGame = row.gameObject;
            // The load button starts hidden and, like the row, is stored on the main panel.
            main.Btn_load_SF = New<Button>("Btn_load_SF", play.wgp_allsaves.transform, false).gameObject;
            Ui.Put(play, main.Btn_load_SF.transform, "t_ls_load");

            Ui.Put(play, fast, "t_fast_label t_fg_selecttitle t_fast_stat t_fast_info");
            // Eighteen fast-game maps priced 5000 × (i / 3) with integer division: maps 0–2 cost
            // 0, 3–5 cost 5000, up to 15–17 at 25000. Map 7 gives 7 / 3 = 2, so 10000. Only a map
            // with price 0 is open, so the first three start unlocked.
            for (int i = 0; i < 18; i++)
            {
                mm_fast_sector_scr map = New<mm_fast_sector_scr>("fast_map" + i, fast);
                map.idlocal = i;
                map.Price = 5000 * (i / 3);
                map.Open = map.Price == 0;
                map.MainObject = main.gameObject;
                Ui.Fill(map);
                // BlockObject is first read after Ui.Fill(map) and is shown only over locked maps.
                map.BlockObject.SetActive(!map.Open);
                Ui.Add<Button>(map.gameObject).onClick.AddListener(map.PressTis);
            }
            // The unlock button starts hidden, the start button visible.
            Button unlock = New<Button>("btn_openlocal", fast, false), begin = New<Button>("btn_start_fast", fast);
            unlock.onClick.AddListener(play.Press_OpenLocal);
            begin.onClick.AddListener(play.Press_Start_FastGame);
            play.t_openlocal_btn = Ui.Label("t_openlocal_btn", unlock.transform);
            // The start button's label is stored on the main panel, not on the play script.
            main.t_name_btn = Ui.Label("t_name_btn", begin.transform);

            // Multiplayer goes on sub panel 1 and gets the same icon picker as the group editor.
            Multiplayer(play.ArSubPanel[1], icons);
            Ui.Fill(play);
            // Both dropdowns come from the group-selection list and are locked after
            // Ui.Fill(play).
            play.dpdn_localstart.interactable = false;
            play.dpdn_time.interactable = false;
        }

        /// <summary>The multiplayer tab: its panels and fields.</summary>
        static void Multiplayer(GameObject panel, Panel_Select_Icons icons)
        {
            // The price array is AvatarPrice itself, and IconPanel makes exactly
            // AvatarPrice.Length avatar sprites, so avatar k costs AvatarPrice[k]: avatars 0 and 1
            // are free, avatar 7 costs 50000.
            mm_multiplayer_scripts mp = Ui.Add<mm_multiplayer_scripts>(panel);
            mp.Pref_icon_selecter = icons.gameObject;
            mp.ArrayPriceIcon = AvatarPrice;
            mp.build_ver = 10;
            // Three inactive panels: load, error and play; the calls below put their contents
            // inside each one.
            Transform load = Ui.Put(mp, panel.transform, "Panel_load", false).transform, error = Ui.Put(mp, panel.transform, "Panel_Error", false).transform;
            Transform play = Ui.Put(mp, panel.transform, "Panel_Play", false).transform;
            Ui.Put(mp, load, "t_mp_label_load");
            Ui.Put(mp, error, "t_mp_label_no_innet t_mp_label_t_mp_label_retry_connect");
            Ui.Put(mp, play, "t_name_player t_player_stat sl_exp t_my_rate_text ic_mp_player t_logo_set_prof LocalPlayMp Btn_play_randome t_mp_label_find_random " +
                          "btn_play_frend t_mp_label_find_frend btn_findplayer btn_leaderboard t_mp_label_leaders t_mp_label_achiv btn_invite t_mp_label_invite " +
                          "t_label_leadersList Panel_preload_leader");
            // Experience slider range 0..1000.
            mp.sl_exp.maxValue = 1000;
            // Find_Panel here and panel_buy_icon on the next line are inactive panels inside the
            // play panel, each holding its own labels and buttons.
            Ui.Put(mp, Ui.Put(mp, play, "Find_Panel", false).transform, "t_mp_label_proces_finding t_time_find_label t_mp_label_find_cancel_btn");
            Ui.Put(mp, Ui.Put(mp, play, "panel_buy_icon", false).transform, "t_name_buy_icon btn_buy_icon btn_cancel_icn block_wc_icon");
            // One inactive invite template under a new invites object; the multiplayer script
            // keeps it as Prefab_Invite.
            invitePref_scripts invite = New<invitePref_scripts>("invite", Ui.Obj("invites", play).transform, false);
            invite.Pref_Inv_Panel = Ui.Prefab<mmInvite_panel_scripts>("InvitePanel", null, "myprefinvite").gameObject;
            Ui.Fill(invite);
            mp.Prefab_Invite = invite.gameObject;
            mp.prefab_Now_Game_Panel = ReadyPanel();
            Ui.Fill(mp);
        }

        /// <summary>The gift-case prefab: three cases, the items a case can hold.</summary>
        static GameObject GiftPanel()
        {
            // Made with a null parent, then turned into the returned prefab at the end.
            mm_caseGift_Scripts gift = New<mm_caseGift_Scripts>("GiftPanel", null);
            Ui.Add<Animator>(gift.gameObject);
            gift.ItemsPrefab = ItemsData.Prefab;
            // The id pools a case draws from: six weapons, four armours and five artifacts.
            gift.Weapon_Ids_Array = new[] { 1, 2, 4, 5, 8, 9 };
            gift.Armore_Ids_Array = new[] { 2, 4, 6, 8 };
            gift.Art_Ids_Array = new[] { 1, 2, 3, 4, 5 };
            gift.Cases = Ui.Many(3, i => (RectTransform)Ui.Obj("case" + i, gift.transform).transform);
            // x = 120 × (i − 1) puts the cases at −120, 0 and 120, a row centred on the panel.
            for (int i = 0; i < 3; i++) gift.Cases[i].anchoredPosition = new Vector2(120 * (i - 1), 0);
            // btn_open_again starts hidden.
            Ui.Put(gift, gift.transform, "btn_open_again", false);
            Ui.Fill(gift);
            return Engine.MakePrefab(gift.gameObject);
        }

        /// <summary>The icon picker prefab: warrior, group and avatar icons; hidden icon-button templates it copies.</summary>
        static Panel_Select_Icons IconPanel()
        {
            Panel_Select_Icons icons = New<Panel_Select_Icons>("PanelSelectIcons", null);
            // 48 warrior icons, 12 group icons and one avatar sprite per AvatarPrice entry, eight
            // in all.
            icons.ArrayIconsWarrior = Ui.Many(48, i => new Sprite("warrior" + i));
            icons.ArrayIconGroups = Ui.Many(12, i => new Sprite("groupicon" + i));
            icons.ArrayMpIcon = Ui.Many(AvatarPrice.Length, i => new Sprite("avatar" + i));
            icons.rct_content = (RectTransform)Ui.Obj("content", icons.transform).transform;
            // Two hidden icon-button templates, Preficon and Pref_gpicon, each with an Image and
            // an mm_icon_scr, under the content rect.
            foreach (string template in new[] { "Preficon", "Pref_gpicon" })
            {
                GameObject button = Ui.Put(icons, icons.rct_content, template, false);
                Ui.Add<Image>(button);
                Ui.Add<mm_icon_scr>(button);
            }
            // The result of MakePrefab is not used here; the component built above is returned,
            // and callers take its gameObject.
            Engine.MakePrefab(icons.gameObject);
            return icons;
        }

        /// <summary>
        /// Makes a named object under parent and adds T to it; passing false for active creates it
        /// switched off.
        /// </summary>
        static T New<T>(string name, Transform parent, bool active = true) where T : Component, new()
        {
            return Ui.Add<T>(Ui.Obj(name, parent, active));
        }
    }
}
