/*
 * Fills a popup's title and message in upper case and, outside game mode 3, can show an ads button
 * and a shop button with localized labels. Pressing either button opens its target and destroys
 * the popup. Closing plays the Animator "Close" trigger, and destr then activates NextMessage, if
 * set, before destroying the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message_Scripts : MonoBehaviour
{
	public Text t_title, t_message, t_ads_label, t_wc_label;
	public GameObject ObjectSeder, NextMessage, btn_ads, btn_wc;
	public RectTransform MainPanelrc;
	
	public void r_Start (string title = "", string mess = "", bool showAds = false, bool showwc = false)
	{
			if(t_title) t_title.text = title.ToUpper();
			if(t_message) t_message.text = mess.ToUpper();
			if(!(Loader.lngc.IdGame == 3)){
				if(showAds)  {t_ads_label.text = Loader.lngc.EventsText[310].ToUpper(); btn_ads.SetActive(true);}
				if(showwc)  {t_wc_label.text = Loader.lngc.EventsText[332].ToUpper(); btn_wc.SetActive(true);}
			}
	}
		public void r_Start_mm (string title = "", string mess = "")
	{
			if(t_title) t_title.text = title.ToUpper();
			if(t_message) t_message.text = mess.ToUpper();
	}
	
	
	public void Press_to_show_wc(){
		Loader.lngc.Show_Shop_Content(true);
		Destroy(gameObject);
	}

	public void PressToAds(){
		Loader.msc.Call_Adversting_Panel();
		Destroy(gameObject);
	}
	public void Press_Close()
	{
		gameObject.GetComponent<Animator>().SetTrigger("Close");		
	}
	
	public void destr(){
		if(NextMessage) NextMessage.SetActive(true);
		Destroy(gameObject);
	}
}
