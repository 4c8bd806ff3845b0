using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    public static partial class Scenes
    {
        /// <summary>MainMenuScene: the start script, the main panel and its panels (play, profile, settings).</summary>
        static void MainMenu()
        {
            Camera("Main Camera");
            Transform canvas = Ui.Obj("Canvas").transform;

            mm_main_scripts main = Ui.Make<mm_main_scripts>("MainPanel", canvas);
            Ui.Add<Animator>(main.gameObject);
            main.Panels = Ui.Many(3, i => Ui.Obj(new[] { "PanelPlay", "PanelProfile", "PanelSettings" }[i], main.transform, false));
            main.PanelPlay = main.Panels[0];
            main.Panel_Profile = main.Panels[1];
            main.NamesGroupsinNewGame = Ui.Many(11, i => Ui.Label("t_new_group" + i, main.transform));
            main.PanelsNames = new string[6];
            main.RankNames = new string[4];
            main.AllGroupsarray = Ui.Many(11, i => new mm_main_scripts.groupClass { IdGroup = i, IdLocalStart = i % 18, SmlIcn = new Sprite("group" + i) });
            main.AllSectorarray = Ui.Many(18, i => new mm_main_scripts.sectorClass { IdSector = i, IconLocal = new Sprite("sector" + i) });
            main.WarContent_status.AddComponent<Image>();
            main.prefab_shop_content = Ui.Prefab<IAP.Shop_Panel_Scripts>("ShopContent").gameObject;
            main.Prefab_panel_message = Ui.Prefab<Message_Scripts>("PanelMessage").gameObject;

            mm_profilePanel_scripts profile = main.Panel_Profile.AddComponent<mm_profilePanel_scripts>();
            profile.MainPanel = main.gameObject;
            profile.ItemPfb = ItemsData.Prefab;
            profile.ArSubPanels = Ui.Many(3, i => Ui.Obj("profile_sub" + i, profile.transform));
            profile.btn_subpanels = Ui.Many(3, i => Ui.Add<Button>(Ui.Obj("btn_profile_sub" + i, profile.transform)));
            profile.ArrayMercs = Ui.Many(6, i =>
            {
                mm_profilePanel_merc_item_scripts merc = Ui.Make<mm_profilePanel_merc_item_scripts>("merc" + i, profile.ArSubPanels[0].transform);
                merc.IndexThisContainer = i;
                merc.MainPanel_Profile = profile.gameObject;
                merc.MainPanel = main.gameObject;
                return merc.gameObject;
            });
            Ui.Fill(profile);
            profile.Panel_Buy_New_MercSquade.SetActive(false);
            profile.Panel_Invent_info.SetActive(false);

            mm_playpanel_scripts play = main.PanelPlay.AddComponent<mm_playpanel_scripts>();
            play.MainPanel = main.gameObject;
            play.ArSubPanel = Ui.Many(3, i => Ui.Obj("play_sub" + i, play.transform));
            play.btn_subpanels = Ui.Many(3, i => Ui.Add<Button>(Ui.Obj("btn_play_sub" + i, play.transform)));
            play.ArrayLocalsGlobalMap = Ui.Many(18, i =>
            {
                mm_localWg_scripts sector = Ui.Make<mm_localWg_scripts>("global_sector" + i, play.ArSubPanel[0].transform);
                sector.MainPanel = play.gameObject;
                return sector.gameObject;
            });
            for (int i = 0; i < 18; i++)
            {
                mm_fast_sector_scr map = Ui.Make<mm_fast_sector_scr>("fast_map" + i, play.ArSubPanel[2].transform);
                map.idlocal = i;
                map.Price = i < 3 ? 0 : 5000 * (i / 3);
                map.MainObject = main.gameObject;
                map.Open = i < 3;
                map.BlockObject.SetActive(!map.Open);
            }
            play.t_openlocal_btn = Ui.Label("t_openlocal_btn", Ui.Add<Button>(Ui.Obj("btn_openlocal", play.ArSubPanel[2].transform)).transform);
            main.t_name_btn = Ui.Label("t_name_btn", Ui.Add<Button>(Ui.Obj("btn_start_fast", play.ArSubPanel[2].transform)).transform);
            Ui.Fill(play);
            play.dpdn_localstart.interactable = false;
            play.dpdn_time.interactable = false;
            main.Prefab_loadScene = Ui.Prefab<SceneReloader_Scripts>("LoadScenePanel").gameObject;

            mm_start_scripts start = Ui.Make<mm_start_scripts>("mm_start", canvas);
            start.MainPanel = main.gameObject;
            start.Gob.SetActive(false);
            Ui.Fill(main);
        }
    }
}
