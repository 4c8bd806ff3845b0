/*
 * Holds a trader's item list and hides the trader at Start when its group's relation is 2.
 */
using UnityEngine;

public class Trader_Scripts : MonoBehaviour {
	public InventItem_Class[] ArrayItems;
	public int Id_Npc;
	public int dGp_npc = 999;

	public void Start(){
		if((dGp_npc != 999)&& Loader.msc.GetRelSq(dGp_npc) == 2) gameObject.SetActive(false);
	}
}
