/*
 * Drives the in-match HUD and chat. Each of two sliders shows one group's capture count plus
 * warriors in sector. Sending chat broadcasts "chat&<id>&<text>" and adds the line to the local
 * log. The mute flag, loaded from PlayerPrefs "mutechat", suppresses the sound and the unread
 * markers but not the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Multiplayer_GamePlayer_UI_Script : MonoBehaviour
{
    public Slider sl_1, sl_2;
    bool Mute;
    public Toggle tgl_mute;
    /// <summary>
    /// Mirrors the toggle's state. press_set_mute flips the flag on its own, without touching the
    /// toggle.
    /// </summary>
    public void mute_change()
    {
        if (tgl_mute.isOn)
        {
            Mute = true;
        }
        else
        {
            Mute = false;
        }
    }
    public Text[] t_name_players;
    public Text t_placeholder;
    public Text t_text_chat , t_label_mute_chat;
    public GameObject[] Mes_have;

    public InputField if_chat;
    public GameObject GC_1, GC_2 , ChatPanel;
    public Image Ic_1, Ic_2;
    public AudioClip mes_new;

    bool Show = true;
    private void Start()
    {
        t_label_mute_chat.text = Loader.lngc.EventsText[363].ToUpper();
        t_placeholder.text = Loader.lngc.EventsText[129].ToUpper();

        sl_1.gameObject.SetActive(true);
        sl_2.gameObject.SetActive(true);
        // Only a stored value of 1 mutes; a missing key reads as 0 and leaves chat audible.
        if(PlayerPrefs.GetInt("mutechat") == 1)
        {
            Mute = true;
            tgl_mute.isOn = true;
        }
        Reload_stat();
    }
    public void press_set_mute()
    {
        if (Mute)
        {
            Mute = false;
        }
        else
        {
            Mute = true;
        }
    }
    public void press_send_message()
    {
        if(if_chat.text != string.Empty)
        {
            // Blank input is ignored. The sender's slot id travels with the text so the receiver
            // can pick the right name.
            Multiplayer_Listener.send_message("chat&" + Loader.MlGo.MyId + "&" + if_chat.text , true);
            added_message_to_chat(Loader.MlGo.MyId, if_chat.text);
            if_chat.text = string.Empty;
        }
    }
    public void press_show_chat()
    {
        // Opening or closing the panel clears both unread markers.
        Mes_have[0].SetActive(false);
        Mes_have[1].SetActive(false);
        if (!ChatPanel.activeSelf)
        {
            ChatPanel.SetActive(true);
        }
        else
        {
            ChatPanel.SetActive(false);
        }
    }
    /// <summary>
    /// player_id indexes both t_name_players and Mes_have. Each added line grows the text rect by
    /// 25 units so the scroll content keeps fitting.
    /// </summary>
    public void added_message_to_chat(int player_id, string message = "")
    {
        t_text_chat.text += "\n<color=orange>" + t_name_players[player_id].text + ":</color> " + message + "\n" ;
        t_text_chat.GetComponent<RectTransform>().sizeDelta = new Vector2(t_text_chat.GetComponent<RectTransform>().sizeDelta.x, t_text_chat.GetComponent<RectTransform>().sizeDelta.y + 25f);

        if (!Mute)
        {
            Loader.msc.AS_Interface.PlayOneShot(mes_new);
            if (!ChatPanel.activeSelf)
            {
                Mes_have[player_id].SetActive(true);
            }
        }
    }
    public void Reload_stat()
    {
        // For example, 3 local captures plus 7 warriors in sector sets that slider to 10.
        int level_1 = GC_1.GetComponent<Groups_Scripts>().LocalCapture + GC_1.GetComponent<Groups_Scripts>().WarriorInSector;
        int level_2 = GC_2.GetComponent<Groups_Scripts>().LocalCapture + GC_2.GetComponent<Groups_Scripts>().WarriorInSector;

        sl_1.value = level_1;
        sl_2.value = level_2;
    }
  public  void Press_show_hide()
    {
        // Show tracks which trigger was fired last, so each press alternates "hide" and "show".
        if (Show)
        {
            Show = false;
            gameObject.GetComponent<Animator>().SetTrigger("hide");
        }
        else
        {
            Show = true;
            gameObject.GetComponent<Animator>().SetTrigger("show");
        }
    }
}
