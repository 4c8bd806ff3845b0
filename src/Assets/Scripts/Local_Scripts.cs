/*
 * Map location component. It tints itself with the capturing group's color and opens the info
 * panel when clicked. It also reacts to warrior colliders entering or leaving its trigger by
 * setting the warrior's blowSafe flag and trying a capture through Loader.msc.checkCapture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Local_Scripts : MonoBehaviour, IPointerClickHandler
{
	public string NameLocal;
	public Sprite Prewiw;
	public int LocalId;
	public int ProtectId;
	public int IdGpCapture;
	public int Status;
	public int Base;
	public GameObject[] Npc_on_local;
	public InventItem_Class[] array_Secret;
	public GameObject Way;

	public void GetColor()
	{
		// 999 marks an uncaptured location, which keeps its current color.
		if (IdGpCapture != 999)
			GetComponent<Image>().color = Loader.msc.GetColorToActor(IdGpCapture);
	}

	public void OnPointerClick(PointerEventData eventData)
	{

		Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = gameObject;
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
	}

	public void OnTriggerEnter(Collider Coll)
	{

		// The collider sits on a child of the warrior. Warrior_Scripts is on the parent, and the
		// parent's parent is passed to checkCapture as the squad object.
		if (Coll.tag == "warrior")
		{
			if ((ProtectId == 2) && (Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().blowSafe == 0))
				Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().blowSafe = 1;
			// When checkCapture returns true, the location's SphereCollider is disabled, so it
			// stops receiving trigger events.
			if (Loader.msc.checkCapture(IdGpCapture, Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().IdGroups, gameObject, Coll.transform.parent.parent.gameObject))
				gameObject.GetComponent<SphereCollider>().enabled = false;
		}
	}

	public void OnTriggerExit(Collider Coll)
	{

		// Clears the blowSafe flag on exit only when it is 1, undoing what entry set on ProtectId
		// 2 locations.
		if ((Coll.tag == "warrior") && (Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().blowSafe == 1))
		{
			Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().blowSafe = 0;
		}
	}
}
