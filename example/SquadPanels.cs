using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    /// <summary>The squad panels that the interaction panel opens: trade and the quest NPC's dialog.</summary>
    static partial class Sectors
    {
        /// <summary>A button that is its own label (the scripts hide or show the Text's object).</summary>
        static Text Say(string name, Transform parent, bool active = true)
        {
            return Ui.Add<Button>(Ui.Obj(name, parent, active)).GetComponent<Text>();
        }

        // The squad's items (Bstat 0: sold) and the trader's (bought); the buy/sell panel and the locked-item note start hidden
        static GameObject TradePanel()
        {
            return Ui.Prefab<Tradeanel_Scripts>("TradePanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.ArrayObjInst = new GameObject[0];
                p.ArrayObjInstTrader = new GameObject[0];
                p.Pref_my_item = Template<Trade_Item_Scripts>("Pref_my_item", Ui.Obj("MyInvRc", p.transform).transform, c => { c.MainPanel = p.gameObject; c.Bstat = 0; }).gameObject;
                p.MyInvRc = (RectTransform)p.Pref_my_item.transform.parent;
                p.Pref_trad_item = Template<Trade_Item_Scripts>("Pref_trad_item", Ui.Obj("TrInvRc", p.transform).transform, c => c.MainPanel = p.gameObject).gameObject;
                p.TrInvRc = (RectTransform)p.Pref_trad_item.transform.parent;
                Transform sb = (p.PanelSellBuy = Ui.Obj("PanelSellBuy", p.transform, false)).transform;
                p.t_sb_name = Ui.Label("t_sb_name", sb);
                p.t_sb_price = Ui.Label("t_sb_price", sb);
                p.SlidercountItems = Slider("SlidercountItems", sb, 10f);
                p.t_sb_buy = Say("btn_buy", sb);
                p.btn_buy = p.t_sb_buy.gameObject;
                p.t_sb_sell = Say("btn_sell", sb);
                p.btn_sell = p.t_sb_sell.gameObject;
                p.t_sb_back = Say("btn_back", sb);
                Transform valid = (p.Panel_ValidInfoText = Ui.Obj("Panel_ValidInfoText", p.transform, false)).transform;
                p.t_valid_info = Ui.Label("t_valid_info", valid);
                p.Btn_Opn_Shopcontent = Say("Btn_Opn_Shopcontent", valid).gameObject;
                Transform info = (p.Panel_InfoItem = Ui.Obj("Panel_InfoItem", p.transform, false)).transform;
                p.t_info_name_item = Ui.Label("t_info_name_item", info);
                p.t_info_descr = Ui.Label("t_info_descr", info);
            }, "SquadeInformer", "TraderInformer").gameObject;
        }

        // The player's lines are buttons; the NPC's answers go to t_mestext. Lines for work, hand-in and its answers start hidden.
        static GameObject QuesterPanel()
        {
            return Ui.Prefab<QuesterPanel_Scripts>("QuesterPanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                Transform t = p.transform;
                p.t_hello = Say("t_hello", t);
                p.t_needwork = Say("t_needwork", t, false);
                p.t_complete_task = Say("t_complete_task", t, false);
                p.t_i_true = Say("t_i_true", t, false);
                p.t_i_false = Say("t_i_false", t, false);
                p.t_goodbay = Say("t_goodbay", t);
                p.array_btn_getTask = Ui.Many(3, i => Say("btn_getTask" + i, t, false).gameObject);
                p.Scroll_my_task = Ui.Obj("Scroll_my_task", t, false);
                p.Prefab_CompleteTask = Say("Prefab_CompleteTask", Ui.Obj("content", p.Scroll_my_task.transform).transform, false).gameObject;
            }, "InformerQuestNpc", "SquadeInformer").gameObject;
        }
    }
}
