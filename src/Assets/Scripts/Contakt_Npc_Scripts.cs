/*
 * A contact tile in the PDA list that reacts to clicks. For the player's own squad it points the
 * game UI's Informer at the warrior's squad, opens that panel, moves the camera to the warrior and
 * closes the PDA. For any other group it opens the main contact panel's action panel with
 * GroupIds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Contakt_Npc_Scripts : MonoBehaviour , IPointerClickHandler {
    public GameObject MyObjectingame;
    public GameObject PanelPda;
    public GameObject PanelMain;
    public int GroupIds;
    public Image Ic_Sq,ic_hp,ic_rad,ic_hun;
    public Text  t_name_sq,t_info_sq;
    public bool MySquade;
    public Slider sl_relative;
    public Image SlidColor;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (MySquade)
        {
            Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = MyObjectingame.GetComponent<Warrior_Scripts>().SquadeCore;
            Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
            Camera.main.GetComponent<Camera_Scroll_Scr>().LookAtObject(MyObjectingame.transform);
            PanelPda.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
        }
        else
        {
            PanelMain.GetComponent<Contakt_Scripts>().OpenActionPanel(GroupIds);
        }

    }
}
