/*
 * Handles one entry in the loot list. Pressing it shows the info panel at the pointer's x and the
 * entry's y, and releasing hides it. A double click moves one unit to the squad and hides the
 * entry once its count reaches zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelLoot_Item_scripts : MonoBehaviour, IPointerClickHandler, IPointerUpHandler
    , IPointerDownHandler
{
    public int Id;
    public int CountItems;
    public GameObject MainPanel;
    public string TagItem;
    public Text t_count;
    public Image Icn;
    private float lastClick;
    private float interval = 0.4f;


    public void OnPointerDown(PointerEventData eventData)
    {
        MainPanel.GetComponent<PanelLoot_scripts>().ShowInfoItem(this.gameObject, (int)Input.mousePosition.x, (int)this.transform.position.y);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MainPanel.GetComponent<PanelLoot_scripts>().Panel_InfoItem.SetActive(false);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks within 0.4 s of unscaled time count as a double click. lastClick is not reset
        // after Use, so clicks at 1.0, 1.3 and 1.35 s use the item twice.
        if (lastClick + interval > Time.unscaledTime)
        {
            Use();
        }
        else
        { lastClick = Time.unscaledTime; }
    }

    public void Use()
    {
        MainPanel.GetComponent<PanelLoot_scripts>().GetItemToSqade(TagItem, Id, 1);
        CountItems -= 1;
        t_count.text = "" + CountItems;
        if (CountItems <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
