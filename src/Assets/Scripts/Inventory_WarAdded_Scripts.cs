/*
 * Shows a recruit offer for one rank in the inventory's recruit panel and buys it into the squad
 * slot that Inventory_Scripts recorded in IdWarriorBuys. Start fills in the offer, or shows it
 * locked when the group level is below NeedgpLvl. Press_buy checks a 25 s cooldown, the sector
 * warrior cap and money, in that order, before adding the warrior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Inventory_WarAdded_Scripts : MonoBehaviour
{
    public Image Iconka;
    public int IdRank;
    public GameObject Invent;
    public GameObject MainPanel;
    public GameObject blockImg;
    public int NeedgpLvl;
    public int Price;
    public string RandomName;
    public Text t_label_name;
    public Text t_label_rank;
    public Text t_btn_buy_text;

    private void Start()
    {
        if (Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup >= this.NeedgpLvl)
        {
            // Price is the rank's PriceWarrior plus 1500; example: 2000 becomes 3500. The name is
            // built from two random indices, 1 to 44 and 1 to 144, since integer Random.Range
            // excludes the maximum.
            this.Price = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[this.IdRank].PriceWarrior + 1500;
            this.RandomName = Loader.lngc.GetNameWarrior(UnityEngine.Random.Range(1, 45), UnityEngine.Random.Range(1, 145));
            this.Iconka.sprite = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[this.IdRank].ArrayIcon[Loader.lngc.IdPackIcon];
            this.t_label_name.text = "" + this.RandomName;
            this.t_label_rank.text = Loader.lngc.EventsText[39 + this.IdRank].ToUpper();
            this.t_btn_buy_text.text = string.Empty + this.Price + " RUB";
            this.t_btn_buy_text.transform.parent.gameObject.SetActive(true);
            this.blockImg.SetActive(false);
        }
        else
        {
            this.t_label_rank.text = Loader.lngc.EventsText[39 + this.IdRank].ToUpper();
            this.t_label_name.text = Loader.lngc.EventsText[240].ToUpper();
            // A locked offer hides the buy button and shows blockImg.
            this.t_btn_buy_text.transform.parent.gameObject.SetActive(false);
            this.blockImg.SetActive(true);
        }
    }

    /// <summary>
    /// Each failed check shows its own message.
    /// </summary>
    public void Press_buy()
    {
        if (Time.time > Loader.msc.last_time_buy_warrior + 25.0)
        {
            if (Loader.lngc.MGC.GetComponent<Groups_Scripts>().WarriorInSector < Loader.lngc.MGC.GetComponent<Groups_Scripts>().MaxWarriorInSector)
            {
                if (Loader.lngc.MGC.GetComponent<Groups_Scripts>().money >= this.Price)
                {
                    // Money is charged and the cooldown reset only when added_warrior_to_squade
                    // returns a warrior; the inventory then closes and reopens the squad panel.
                    if (Loader.msc.added_warrior_to_squade(this.Invent.GetComponent<Inventory_Scripts>().SquadeInformer, Loader.lngc.IdGroup, this.Invent.GetComponent<Inventory_Scripts>().IdWarriorBuys, this.IdRank, this.RandomName, false) != null)
                    {
                        Loader.msc.last_time_buy_warrior = Time.time;
                        Loader.msc.AddMoney(-this.Price, Loader.lngc.IdGroup);
                        this.Invent.GetComponent<Inventory_Scripts>().Press_Close_Invent(true);
                    }
                }
                else
                    Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[32], true, false);
            }
            else
                Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[57], false, false);
        }
        else
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[131], false, false);
    }
}
