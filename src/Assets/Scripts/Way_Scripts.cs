/*
 * Clicking a map way marker centres the camera on it and spawns a way panel with the next location
 * index and this marker, then calls Rest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Way_Scripts : MonoBehaviour, IPointerClickHandler
{
    public int IdNextLocal;
    public void OnPointerClick(PointerEventData eventData)
    {

        Camera.main.GetComponent<Camera_Scroll_Scr>().LookAtObject(transform);
        GameObject OpenWay = Instantiate(Loader.lngc.Prefab_WayPanel);
        OpenWay.GetComponent<WayPanel_Scripts>().IndexNextLocal = IdNextLocal;
        OpenWay.GetComponent<WayPanel_Scripts>().MapWay = gameObject;
        OpenWay.GetComponent<WayPanel_Scripts>().Rest();

    }
}
