/*
 * Builds the multiplayer prefabs: the menu's ready check, the match setup panel, the match HUD and
 * the end panel. Each sets the fields it needs by hand; Fill then gives the remaining fields blank
 * children, and the object is registered as a prefab. The setup panel builds the HUD prefab and
 * stores it, so building the configurator also builds the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    public static partial class Scenes
    {
        /// <summary>The menu's ready check: both players' ready flags, the accept and decline buttons.</summary>
        static GameObject ReadyPanel()
        {
            // The panel has no parent, so it is a root object and can become a prefab.
            GameIsReady_Scripts r = Ui.Add<GameIsReady_Scripts>(Ui.Obj("GameIsReadyPanel"));
            // One ready flag per player.
            r.ReadysPlayer = new bool[2];
            r.btn_accept = Ui.Add<Button>(Ui.Obj("btn_accept", r.transform));
            // The accept button is stored, but only the decline button's label is kept.
            r.t_btn_accept = Ui.Label("t_btn_accept", r.btn_accept.transform);
            r.t_btn_decline = Ui.Label("t_btn_decline", Ui.Add<Button>(Ui.Obj("btn_decline", r.transform)).transform);
            // Fill runs after the explicit fields are set, so it only fills what is still null. It
            // is given no names to leave.
            Ui.Fill(r);
            return Engine.MakePrefab(r.gameObject);
        }
    }

    static partial class Sectors
    {
        /// <summary>The match setup panel: ten group buttons, a base button per location (shown by LoadLocals), the two players.</summary>
        static GameObject MpConfigurator()
        {
            return Ui.Prefab<MultiplayerGame_Configurator_script>("MpCreateGame", p =>
            {
                Transform t = p.transform;
                Ui.Add<Animator>(p.gameObject);
                // Group labels are children of the buttons with the same index, so both arrays
                // line up.
                p.ArraygroupSelect = Ui.Many(10, i => Ui.Add<Button>(Ui.Obj("btn_group" + i, t)));
                p.Names_Groups = Ui.Many(10, i => Ui.Label("t_group" + i, p.ArraygroupSelect[i].transform));
                // One base button per row of SectorData.Locals, created inactive.
                p.ArrayBaseSelect = Ui.Many(SectorData.Locals.GetLength(0), i => Ui.Add<Button>(Ui.Obj("btn_base" + i, t, false)));
                // The count comes from ArrayBaseSelect, so labels always match the buttons.
                p.t_name_locals = Ui.Many(p.ArrayBaseSelect.Length, i => Ui.Label("t_base" + i, p.ArrayBaseSelect[i].transform));
                p.t_name_players = Ui.Many(2, i => Ui.Label("t_name_player" + i, t));
                p.t_name_group = Ui.Many(2, i => Ui.Label("t_name_group" + i, t));
                p.t_pllvl_players = Ui.Many(2, i => Ui.Label("t_pllvl_player" + i, t));
                p.Player_portret_img = Ui.Many(2, i => Ui.Add<Image>(Ui.Obj("portret" + i, t)));
                // The HUD prefab is built here, on each call to MpConfigurator.
                p.Prefab_PlayerGame_UI = MpPlayerUI();
            }).gameObject;
        }

        /// <summary>The match HUD: both players' strength sliders and names, the chat (hidden until opened) and its mute toggle.</summary>
        static GameObject MpPlayerUI()
        {
            // GC_1 and GC_2 are passed as runtime fields, so Fill leaves them null for the script
            // or its creator to set.
            return Ui.Prefab<Multiplayer_GamePlayer_UI_Script>("MpPlayerUI", p =>
            {
                Transform t = p.transform;
                Ui.Add<Animator>(p.gameObject);
                p.sl_1 = Slider("sl_1", t, 30f);
                p.sl_2 = Slider("sl_2", t, 30f);
                p.t_name_players = Ui.Many(2, i => Ui.Label("t_name_player" + i, t));
                // The message indicators start inactive.
                p.Mes_have = Ui.Many(2, i => Ui.Add<Image>(Ui.Obj("mes_have" + i, t, false)).gameObject);
                // The chat panel starts inactive, which also hides the input field, the text and
                // the mute toggle inside it.
                p.ChatPanel = Ui.Obj("ChatPanel", t, false);
                p.t_text_chat = Ui.Label("t_text_chat", p.ChatPanel.transform);
                p.if_chat = Ui.Add<InputField>(Ui.Obj("if_chat", p.ChatPanel.transform));
                p.t_placeholder = Ui.Label("t_placeholder", p.if_chat.transform);
                p.tgl_mute = Ui.Add<Toggle>(Ui.Obj("tgl_mute", p.ChatPanel.transform));
                p.t_label_mute_chat = Ui.Label("t_label_mute_chat", p.tgl_mute.transform);
            }, "GC_1", "GC_2").gameObject;
        }

        /// <summary>The match's end panel: both players, the outcome, the rewards, a crown over the winner, the button back to the menu.</summary>
        static GameObject MpGameOver()
        {
            return Ui.Prefab<Multiplayer_wlpnl_Scripts>("MpGameOver", p =>
            {
                Transform t = p.transform;
                Ui.Add<Animator>(p.gameObject);
                p.t_name_players = Ui.Many(2, i => Ui.Label("t_name_player" + i, t));
                p.t_player_levels = Ui.Many(2, i => Ui.Label("t_player_level" + i, t));
                p.I_Player_Icon = Ui.Many(2, i => Ui.Add<Image>(Ui.Obj("icon_player" + i, t)));
                // The winner marks start inactive, one per player.
                p.PlayerWinObj = Ui.Many(2, i => Ui.Add<Image>(Ui.Obj("win_player" + i, t, false)).gameObject);
                p.t_btn_close = Button("btn_close", t);
            }).gameObject;
        }
    }
}
