/*
 * Shows the in-game PDA window with a row of tab buttons, each paired by index with a content
 * panel. r_Start pauses the game through the language object, caches the group controller, and
 * fills the clock, money and localized button captions. It then reopens the tab saved under the
 * "lppda" key. Open_Panel highlights and saves the chosen tab. Closing restores the stored time
 * scale and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class pda_panel_Scripts : MonoBehaviour {

	public GameObject MS,MGC;
	public Color cl_t_gray,cl_t_orange;
	
	public GameObject[] PdaAllPanels;
	public Text[] PdaAllBtnText;
	public Text t_sq_btn_create, t_money, t_btn_info,t_btn_squades,t_btn_contact,t_btn_journal, t_time;

	/// <summary>
	/// Must run before UpdateMoney, because it is what assigns MGC.
	/// </summary>
	public void r_Start() {
		Loader.lngc.Pause();
		MGC = Loader.msc.MGC;
		MGC.GetComponent<Groups_Scripts>().RefrshMaxMy();
		t_time.text = Loader.msc.GetNowTime();
		UpdateMoney();

		t_btn_info.text = Loader.lngc.EventsText[60].ToUpper();
		t_btn_squades.text = Loader.lngc.EventsText[24].ToUpper();
		t_btn_contact.text = Loader.lngc.EventsText[25].ToUpper();
		t_btn_journal.text = Loader.lngc.EventsText[26].ToUpper();
		t_sq_btn_create.text = Loader.lngc.EventsText[36].ToUpper();



		Open_Panel(PlayerPrefs.GetInt("lppda"));


	}

	public void UpdateMoney(){
		t_money.text = MGC.GetComponent<Groups_Scripts>().money+" <color=orange>RUB</color>";
	}

	/// <summary>
	/// PdaAllBtnText needs at least as many entries as PdaAllPanels, since both are indexed by the
	/// same i.
	/// </summary>
	public void Open_Panel(int PanelIndex){

		foreach(GameObject Go in PdaAllPanels){
			Go.SetActive(false);
		}

		for(int i=0; i< PdaAllPanels.Length; i++){
			PdaAllPanels[i].SetActive(false);
			PdaAllBtnText[i].color = cl_t_gray;
			PdaAllBtnText[i].fontStyle = FontStyle.Normal;
		}
		PdaAllBtnText[PanelIndex].color = cl_t_orange;
		PdaAllPanels[PanelIndex].SetActive(true);
	
		PlayerPrefs.SetInt("lppda", PanelIndex);

		Loader.msc.play_effect(Loader.msc.ac_click);
	}


	/// <summary>
	/// Resets Time.timeScale to the value kept on the language object before the window is
	/// destroyed.
	/// </summary>
	public void Press_Close_Pda() {
		Time.timeScale = Loader.lngc.TimScale;
		Destroy(this.gameObject);
	}
}
