/*
 * Global-map sector marker that sends its IdSector to the play panel's Press_to_globmap_sector
 * when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class mm_localWg_scripts : MonoBehaviour, IPointerClickHandler {

    public int influence;
    public int IdSector;
    public string NameSector;
    public GameObject MainPanel;

    public void OnPointerClick(PointerEventData eventData)
    {
        MainPanel.GetComponent<mm_playpanel_scripts>().Press_to_globmap_sector(IdSector);
    }
}
