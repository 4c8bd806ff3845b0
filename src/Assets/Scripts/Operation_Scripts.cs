/*
 * Controls a fetch-operation mode. Rstart hides loot sets at several random locations and sets how
 * many target items are needed. CheckToFindItem counts finds of iditem and shows "have / need" in
 * the title. The mode ends with Win once enough are found, or with Lose via checkSquades when the
 * player has no warriors left in the sector. Both endings pause the game and open the end-game
 * prefab with a money reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Operation_Scripts : MonoBehaviour
{
	public Text t_titleoperation;
	public int needitem;
	public int haveitem;
	public int iditem;
	public int Reward4Win;
	public GameObject PrefabEndGame;

	public void Rstart()
	{
		// Random.Range with ints excludes the upper bound, so 4, 5 or 6 locations get loot and 2,
		// 3 or 4 items are required.
		int Countlocals = Random.Range(4, 7);
		needitem = Countlocals - 2;
		t_titleoperation.text = Loader.lngc.EventsText[278] + " " + haveitem + " / " + needitem;
		t_titleoperation.text = t_titleoperation.text.ToUpper();
		for (int i = 0; i < Countlocals; i++)
		{
			// Locations are picked at random with repeats possible. A repeat pick overwrites the
			// same location's array, so fewer distinct locations may end up holding loot.
			GameObject local_n = Loader.lngc.LocalsArray[Random.Range(0, Loader.lngc.LocalsArray.Length)];
			// Every chosen location gets five slots: fixed Equip id 30, a Weapon 2..14, an Equip
			// 0..15, an Art 0..9 and an Armore 2..24. The upper bounds are exclusive.
			local_n.GetComponent<Local_Scripts>().array_Secret = new InventItem_Class[5];
			local_n.GetComponent<Local_Scripts>().array_Secret[0] = new InventItem_Class();
			local_n.GetComponent<Local_Scripts>().array_Secret[0].CountItems = 1;
			local_n.GetComponent<Local_Scripts>().array_Secret[0].TagItem = "Equip";
			local_n.GetComponent<Local_Scripts>().array_Secret[0].Id = 30;
			local_n.GetComponent<Local_Scripts>().array_Secret[1] = new InventItem_Class();
			local_n.GetComponent<Local_Scripts>().array_Secret[1].CountItems = 1;
			local_n.GetComponent<Local_Scripts>().array_Secret[1].TagItem = "Weapon";
			local_n.GetComponent<Local_Scripts>().array_Secret[1].Id = Random.Range(2, 15);
			local_n.GetComponent<Local_Scripts>().array_Secret[2] = new InventItem_Class();
			local_n.GetComponent<Local_Scripts>().array_Secret[2].CountItems = 1;
			local_n.GetComponent<Local_Scripts>().array_Secret[2].TagItem = "Equip";
			local_n.GetComponent<Local_Scripts>().array_Secret[2].Id = Random.Range(0, 16);
			local_n.GetComponent<Local_Scripts>().array_Secret[4] = new InventItem_Class();
			local_n.GetComponent<Local_Scripts>().array_Secret[4].CountItems = 1;
			local_n.GetComponent<Local_Scripts>().array_Secret[4].TagItem = "Armore";
			local_n.GetComponent<Local_Scripts>().array_Secret[4].Id = Random.Range(2, 25);
			local_n.GetComponent<Local_Scripts>().array_Secret[3] = new InventItem_Class();
			local_n.GetComponent<Local_Scripts>().array_Secret[3].CountItems = 1;
			local_n.GetComponent<Local_Scripts>().array_Secret[3].TagItem = "Art";
			local_n.GetComponent<Local_Scripts>().array_Secret[3].Id = Random.Range(0, 10);
		}
	}

	public void CheckToFindItem(int itemid = 0)
	{
		// Only finds of iditem count. The title is refreshed on every call, including calls for
		// other items.
		if (itemid == iditem)
			haveitem++;
		t_titleoperation.text = Loader.lngc.EventsText[278] + " " + haveitem + " / " + needitem;
		t_titleoperation.text = t_titleoperation.text.ToUpper();

		// Uses exact equality. Example: with needitem 3, the third matching find calls Win once.
		if (itemid == iditem && haveitem == needitem)
			Win();
	}

	public void checkSquades()
	{
		if (Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector < 1)
			Lose();
	}

	private void Win()
	{
		Loader.lngc.Pause();
		GameObject tempobject = Instantiate(PrefabEndGame);

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = "" + Loader.lngc.EventsText[103].ToUpper();
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = Loader.lngc.EventsText[279].ToUpper();
		// Reward scales with the player group's level, for example 1500 × 3 = 4500 at level 3.
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().AddBaks = 1500 * Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().Rstart();
	}

	private void Lose()
	{
		Loader.lngc.Pause();
		GameObject tempobject = Instantiate(PrefabEndGame);

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = "" + Loader.lngc.EventsText[94].ToUpper();
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = Loader.lngc.EventsText[280].ToUpper();
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().AddBaks = 0;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().Rstart();
	}
}
