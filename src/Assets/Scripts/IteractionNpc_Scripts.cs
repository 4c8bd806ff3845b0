/*
 * Forwards a click on one list button to the interaction panel, passing along the map object that
 * RStart stored on the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IteractionNpc_Scripts : MonoBehaviour, IPointerClickHandler
{
    public Text t_name_npc;
    public Image Ic_Npc;
    [HideInInspector]
    public GameObject Npc_Onmap;
    public GameObject MainPanel;
    public void OnPointerClick(PointerEventData eventData)
    {      
        MainPanel.GetComponent<IteractionPanel_Scripts>().Press_Npc(Npc_Onmap);
    }
}
