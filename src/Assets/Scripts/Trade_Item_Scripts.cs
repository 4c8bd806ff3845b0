/*
 * Acts as one item cell in the trade panel: pressing shows the item's info box, releasing hides
 * it, and two clicks within 0.4 seconds buy the item through Tradeanel_Scripts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Trade_Item_Scripts : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler, IEventSystemHandler
{
	public GameObject MainPanel;

	public Image Icn;

	public int Id;

	public int CountItems;

	public int NumInInvent;

	public Text t_count;

	public string NameItem;

	public string TagItem;

	private float lastClick;

	public int ValidValue;

	private float interval = 0.4f;

	public int Bstat = 1;

	public void OnPointerDown(PointerEventData eventData)
	{
		// The box is placed at the pointer's x position and this cell's own y position.
		MainPanel.GetComponent<Tradeanel_Scripts>().ShowInfoItem(base.gameObject, (int)Input.mousePosition.x, (int)base.transform.position.y);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		MainPanel.GetComponent<Tradeanel_Scripts>().Panel_InfoItem.SetActive(value: false);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Uses unscaled time so double-clicks still work while the game is paused. With a first
		// click at 10.0 and a second at 10.3, 10.4 is past 10.3, so the item is bought.
		if (lastClick + interval > Time.unscaledTime)
		{
			MainPanel.GetComponent<Tradeanel_Scripts>().Press_To_buy(base.gameObject);
		}
		else
		{
			lastClick = Time.unscaledTime;
		}
	}
}
