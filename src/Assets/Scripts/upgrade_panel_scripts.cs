/*
 * Runs a perk upgrade screen that stays open while the game is paused. Start pauses through
 * Loader.lngc.Pause, shows money and points, and rebuilds each of the eight perks. For each perk
 * it recovers the level index by finding the bonus value stored in Loader.msc inside
 * bonus_fo_level. A perk button stores that perk in NowPerc and opens a confirm panel with its
 * prices. The money or point button then pays and calls uPerc, which raises the level, writes the
 * new bonus back to Loader.msc and redraws. So a perk button must be pressed before either pay
 * button. Press_closePanl sets Time.timeScale from Loader.lngc.TimScale and destroys the screen,
 * while the upgrades remain in Loader.msc.
 */
using UnityEngine;
using UnityEngine.UI;

public class upgrade_panel_scripts : MonoBehaviour
{
	public Text t_label_money;
	public Text t_label_point;
	public Text t_lb_panel_up;
	public Text t_lb_money;
	public Text t_lb_point;

	public upPerk up_perk_capturing;
	public upPerk up_sale_prices_perc;
	public upPerk up_art_stalk;
	public upPerk up_lootchence;
	public upPerk up_deftactic;
	public upPerk up_assaulttactic;
	public upPerk up_arthunter;
	public upPerk up_muthunter;

	public GameObject Panel_up;
	/// <summary>
	/// Set by the press_up_* perk buttons and cleared only after a successful upgrade. A failed
	/// payment leaves it set, so the same perk can be retried.
	/// </summary>
	private upPerk NowPerc;

	/// <summary>
	/// Serializable so each perk's level cap, prices, bonus table and widgets are filled in the
	/// inspector. bonus_fo_level maps a level index to the value kept in Loader.msc. idperc picks
	/// the branch in uPerc (0..7). bonus_fo_level needs at least MaxLevel + 1 entries, because
	/// uPerc indexes it with levels up to MaxLevel.
	/// </summary>
	[System.Serializable]
	public class upPerk
	{
		public int MaxLevel;
		public int NowLevel;
		public int price_point;
		public int price_money;
		public int idperc;
		public int[] bonus_fo_level;
		public Text t_label_tx;
		public Text t_lb_up_btn;
		public Slider slr_value;
		public Button btn_up;
	}


	/// <summary>
	/// The eight loads are independent of each other. Each sets a perk's label text, which its
	/// press_up_* method later reuses for the confirm header.
	/// </summary>
	private void Start ()
	{
		Loader.lngc.Pause();
		LoadResources();
		load_up_Capturing();
		load_up_sale_prices();
		load_up_art_stalking();
		load_up_lootchenge();

		load_up_arthunting();
		load_up_assault_tactic();
		load_up_defence_tactic();
		load_up_mutant_hunter();
	}

	/// <summary>
	/// Called at start and after every upgrade, so the money and point labels show balances already
	/// reduced by the payment.
	/// </summary>
	void LoadResources()
	{
		t_label_money.text = Loader.msc.MGC.GetComponent<Groups_Scripts>().money + " <color=orange>RUB</color>";
		t_label_point.text = (Loader.msc.upPoint + " <color=orange>" + Loader.lngc.EventsText[142] + "</color>").ToUpper();
	}

	void load_up_Capturing()
	{
		// A linear search maps the stored bonus back to a level, with the first match winning.
		// Example: bonus_fo_level {0,5,10} with stored value 5 gives NowLevel 1. If no entry
		// matches, NowLevel keeps its inspector value.
		int pcnow = Loader.msc.up_capturing;
		for(int i = 0; i < up_perk_capturing.bonus_fo_level.Length; i++)
		{
			if(up_perk_capturing.bonus_fo_level[i] == pcnow) {
				up_perk_capturing.NowLevel = i;
				break;
			}
		}

		// The slider spans 0..MaxLevel and mirrors the level index directly.
		up_perk_capturing.slr_value.maxValue = up_perk_capturing.MaxLevel;
		up_perk_capturing.slr_value.value = up_perk_capturing.NowLevel;
		up_perk_capturing.slr_value.gameObject.SetActive(true);
		// Levels are shown 1-based, so index 1 reads as level 2.
		int shown_level = up_perk_capturing.NowLevel + 1;
		up_perk_capturing.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[347] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[348]).ToUpper();
		// The upgrade button is enabled only below MaxLevel. This is the sole guard keeping uPerc
		// from stepping past the cap.
		if(up_perk_capturing.NowLevel < up_perk_capturing.MaxLevel)
		{
			up_perk_capturing.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_perk_capturing.btn_up.interactable = true;
		}
		else
		{
			up_perk_capturing.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_perk_capturing.btn_up.interactable = false;
		}
	}

	public void press_up_capturing()
	{
		NowPerc = up_perk_capturing;
		// The header reuses the label text built by load_up_Capturing, so that load must have run
		// first.
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same lookup and display as the capturing perk, driven by Loader.msc.up_sale_percent.
	/// </summary>
	void load_up_sale_prices()
	{
		int spnow = Loader.msc.up_sale_percent;
		for(int i = 0; i < up_sale_prices_perc.bonus_fo_level.Length; i++)
		{
			if(up_sale_prices_perc.bonus_fo_level[i] == spnow) {
				up_sale_prices_perc.NowLevel = i;
				break;
			}
		}

		up_sale_prices_perc.slr_value.maxValue = up_sale_prices_perc.MaxLevel;
		up_sale_prices_perc.slr_value.value = up_sale_prices_perc.NowLevel;
		up_sale_prices_perc.slr_value.gameObject.SetActive(true);
		int shown_level = up_sale_prices_perc.NowLevel + 1;
		up_sale_prices_perc.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[349] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[350]).ToUpper();
		if(up_sale_prices_perc.NowLevel < up_sale_prices_perc.MaxLevel)
		{
			up_sale_prices_perc.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_sale_prices_perc.btn_up.interactable = true;
		}
		else
		{
			up_sale_prices_perc.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_sale_prices_perc.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Same confirm-panel setup as press_up_capturing, for the sale price perk.
	/// </summary>
	public void press_up_sale_prices()
	{
		NowPerc = up_sale_prices_perc;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_art_price.
	/// </summary>
	void load_up_art_stalking()
	{
		int spnow = Loader.msc.up_art_price;
		for(int i = 0; i < up_art_stalk.bonus_fo_level.Length; i++)
		{
			if(up_art_stalk.bonus_fo_level[i] == spnow) {
				up_art_stalk.NowLevel = i;
				break;
			}
		}

		up_art_stalk.slr_value.maxValue = up_art_stalk.MaxLevel;
		up_art_stalk.slr_value.value = up_art_stalk.NowLevel;
		up_art_stalk.slr_value.gameObject.SetActive(true);
		int shown_level = up_art_stalk.NowLevel + 1;
		up_art_stalk.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[351] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[352]).ToUpper();
		if(up_art_stalk.NowLevel < up_art_stalk.MaxLevel)
		{
			up_art_stalk.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_art_stalk.btn_up.interactable = true;
		}
		else
		{
			up_art_stalk.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_art_stalk.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the art price perk for the confirm panel.
	/// </summary>
	public void press_up_art_stalking()
	{
		NowPerc = up_art_stalk;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_loot_chance.
	/// </summary>
	void load_up_lootchenge()
	{
		int spnow = Loader.msc.up_loot_chance;
		for(int i = 0; i < up_lootchence.bonus_fo_level.Length; i++)
		{
			if(up_lootchence.bonus_fo_level[i] == spnow) {
				up_lootchence.NowLevel = i;
				break;
			}
		}

		up_lootchence.slr_value.maxValue = up_lootchence.MaxLevel;
		up_lootchence.slr_value.value = up_lootchence.NowLevel;
		up_lootchence.slr_value.gameObject.SetActive(true);
		int shown_level = up_lootchence.NowLevel + 1;
		up_lootchence.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[353] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[354]).ToUpper();
		if(up_lootchence.NowLevel < up_lootchence.MaxLevel)
		{
			up_lootchence.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_lootchence.btn_up.interactable = true;
		}
		else
		{
			up_lootchence.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_lootchence.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the loot chance perk for the confirm panel.
	/// </summary>
	public void press_up_lootchenge()
	{
		NowPerc = up_lootchence;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " +  Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_defence_tactic.
	/// </summary>
	void load_up_defence_tactic()
	{
		int spnow = Loader.msc.up_defence_tactic;
		for(int i = 0; i < up_deftactic.bonus_fo_level.Length; i++)
		{
			if(up_deftactic.bonus_fo_level[i] == spnow) {
				up_deftactic.NowLevel = i;
				break;
			}
		}

		up_deftactic.slr_value.maxValue = up_deftactic.MaxLevel;
		up_deftactic.slr_value.value = up_deftactic.NowLevel;
		up_deftactic.slr_value.gameObject.SetActive(true);
		int shown_level = up_deftactic.NowLevel + 1;
		up_deftactic.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[355] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[356]).ToUpper();
		if(up_deftactic.NowLevel < up_deftactic.MaxLevel)
		{
			up_deftactic.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_deftactic.btn_up.interactable = true;
		}
		else
		{
			up_deftactic.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_deftactic.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the defence perk for the confirm panel.
	/// </summary>
	public void press_up_defence_tactic()
	{
		NowPerc = up_deftactic;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_attacking.
	/// </summary>
	void load_up_assault_tactic()
	{
		int spnow = Loader.msc.up_attacking;
		for(int i = 0; i < up_assaulttactic.bonus_fo_level.Length; i++)
		{
			if(up_assaulttactic.bonus_fo_level[i] == spnow) {
				up_assaulttactic.NowLevel = i;
				break;
			}
		}

		up_assaulttactic.slr_value.maxValue = up_assaulttactic.MaxLevel;
		up_assaulttactic.slr_value.value = up_assaulttactic.NowLevel;
		up_assaulttactic.slr_value.gameObject.SetActive(true);
		int shown_level = up_assaulttactic.NowLevel + 1;
		up_assaulttactic.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[357] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n"+ Loader.lngc.EventsText[358]).ToUpper();
		if(up_assaulttactic.NowLevel < up_assaulttactic.MaxLevel)
		{
			up_assaulttactic.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_assaulttactic.btn_up.interactable = true;
		}
		else
		{
			up_assaulttactic.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_assaulttactic.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the assault perk for the confirm panel.
	/// </summary>
	public void press_up_assault_tactic()
	{
		NowPerc = up_assaulttactic;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_arhunt.
	/// </summary>
	void load_up_arthunting()
	{
		int spnow = Loader.msc.up_arhunt;
		for(int i = 0; i < up_arthunter.bonus_fo_level.Length; i++)
		{
			if(up_arthunter.bonus_fo_level[i] == spnow) {
				up_arthunter.NowLevel = i;
				break;
			}
		}

		up_arthunter.slr_value.maxValue = up_arthunter.MaxLevel;
		up_arthunter.slr_value.value = up_arthunter.NowLevel;
		up_arthunter.slr_value.gameObject.SetActive(true);
		int shown_level = up_arthunter.NowLevel + 1;
		up_arthunter.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[359] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n"+ Loader.lngc.EventsText[360]).ToUpper();
		if(up_arthunter.NowLevel < up_arthunter.MaxLevel)
		{
			up_arthunter.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_arthunter.btn_up.interactable = true;
		}
		else
		{
			up_arthunter.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_arthunter.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the art hunting perk for the confirm panel.
	/// </summary>
	public void press_up_arthunting()
	{
		NowPerc = up_arthunter;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Same pattern, reading Loader.msc.up_muthunt.
	/// </summary>
	void load_up_mutant_hunter()
	{
		int spnow = Loader.msc.up_muthunt;
		for(int i = 0; i < up_muthunter.bonus_fo_level.Length; i++)
		{
			if(up_muthunter.bonus_fo_level[i] == spnow) {
				up_muthunter.NowLevel = i;
				break;
			}
		}

		up_muthunter.slr_value.maxValue = up_muthunter.MaxLevel;
		up_muthunter.slr_value.value = up_muthunter.NowLevel;
		up_muthunter.slr_value.gameObject.SetActive(true);
		int shown_level = up_muthunter.NowLevel + 1;
		up_muthunter.t_label_tx.text = ("<size=9><color=white>" + Loader.lngc.EventsText[361] + "</color></size> (" + Loader.lngc.EventsText[134] + " " + shown_level + ")\n" + Loader.lngc.EventsText[362]).ToUpper();
		if(up_muthunter.NowLevel < up_muthunter.MaxLevel)
		{
			up_muthunter.t_lb_up_btn.text = Loader.lngc.EventsText[98].ToUpper();
			up_muthunter.btn_up.interactable = true;
		}
		else
		{
			up_muthunter.t_lb_up_btn.text = Loader.lngc.EventsText[99].ToUpper();
			up_muthunter.btn_up.interactable = false;
		}
	}

	/// <summary>
	/// Selects the mutant hunting perk for the confirm panel.
	/// </summary>
	public void press_up_mutant_hunter()
	{
		NowPerc = up_muthunter;
		t_lb_panel_up.text = (Loader.lngc.EventsText[98] + " " + NowPerc.t_label_tx.text).ToUpper();
		t_lb_money.text = NowPerc.price_money + " RUB";
		t_lb_point.text = (NowPerc.price_point + " " + Loader.lngc.EventsText[142]).ToUpper();
		Panel_up.SetActive(true);
	}

	/// <summary>
	/// Raises one level of the perk chosen by NowPerc.idperc, so each perk's idperc must match its
	/// branch here. It stores bonus_fo_level at the new index into Loader.msc and reruns that
	/// perk's load to refresh the slider, label and button. Example: NowLevel 1 becomes 2 and
	/// stores bonus_fo_level[2]. NowPerc must be non-null on entry. An idperc outside 0..7 changes
	/// nothing but still refreshes the balances and clears NowPerc.
	/// </summary>
	void uPerc()
	{
		switch(NowPerc.idperc)
		{
			case 0 :
				up_perk_capturing.NowLevel++;
				Loader.msc.up_capturing = up_perk_capturing.bonus_fo_level[up_perk_capturing.NowLevel];
				load_up_Capturing();
				break;

			case 1 :
				up_sale_prices_perc.NowLevel++;
				Loader.msc.up_sale_percent = up_sale_prices_perc.bonus_fo_level[up_sale_prices_perc.NowLevel];
				load_up_sale_prices();
				break;

			case 2 :
				up_art_stalk.NowLevel++;
				Loader.msc.up_art_price = up_art_stalk.bonus_fo_level[up_art_stalk.NowLevel];
				load_up_art_stalking();
				break;

			case 3 :
				up_lootchence.NowLevel++;
				Loader.msc.up_loot_chance = up_lootchence.bonus_fo_level[up_lootchence.NowLevel];
				load_up_lootchenge();
				break;

			case 4:
				up_deftactic.NowLevel++;
				Loader.msc.up_defence_tactic = up_deftactic.bonus_fo_level[up_deftactic.NowLevel];
				load_up_defence_tactic();
				break;

			case 5:
				up_assaulttactic.NowLevel++;
				Loader.msc.up_attacking = up_assaulttactic.bonus_fo_level[up_assaulttactic.NowLevel];
				load_up_assault_tactic();
				break;

			case 6:
				up_arthunter.NowLevel++;
				Loader.msc.up_arhunt = up_arthunter.bonus_fo_level[up_arthunter.NowLevel];
				load_up_arthunting();
				break;

			case 7:
				up_muthunter.NowLevel++;
				Loader.msc.up_muthunt = up_muthunter.bonus_fo_level[up_muthunter.NowLevel];
				load_up_mutant_hunter();
				break;
		}

		LoadResources();
		NowPerc = null;
	}

	/// <summary>
	/// Money is deducted before uPerc so that the refresh inside it shows the new balance. When
	/// funds fall short, a message panel is shown instead. The confirm panel closes in both cases.
	/// </summary>
	public void press_up_money()
	{
		if(Loader.msc.MGC.GetComponent<Groups_Scripts>().money >= NowPerc.price_money)
		{
			Loader.msc.MGC.GetComponent<Groups_Scripts>().money -= NowPerc.price_money;
			uPerc();
		}
		else
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[32], true, false);
		}

		Panel_up.SetActive(false);
	}

	/// <summary>
	/// Same flow as press_up_money, paying with Loader.msc.upPoint.
	/// </summary>
	public void press_up_point()
	{
		if(Loader.msc.upPoint >= NowPerc.price_point)
		{
			Loader.msc.upPoint -= NowPerc.price_point;
			uPerc();
		}
		else
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[33], false, false);
		}

		Panel_up.SetActive(false);
	}


	/// <summary>
	/// Restores the time scale kept in Loader.lngc.TimScale and destroys the whole panel object.
	/// Perk values survive because they were already written to Loader.msc.
	/// </summary>
	public void Press_closePanl()
	{
		Time.timeScale = Loader.lngc.TimScale;
		Destroy(this.gameObject);	
	}

}
