/*
 * Defines serializable data for group squad types, pending squad creation and warrior loadouts,
 * plus the per-group component Groups_Scripts. That component holds a group's money, level,
 * relations and base. It derives the sector warrior cap from the level and hands base loss and
 * recruiting to a Bot_gc_Scripts component on the same object when one is present.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SquadeGroup_Class
{
	public string Name;
	public Sprite[] ArrayIcon;
	public float time_to_training = 5;
	public int PriceWarrior = 500;
	public int Weapons;
	public int Armores;
}

[System.Serializable]
public class CreaterSqClass
{
	public float TimeToCreate;
	public string NameSq;
	/// <summary>
	/// Four rank slots, each starting at 999, which is used in these scripts as an empty marker.
	/// </summary>
	public int[] Warrior_Array_idsrank = new int[4] { 999, 999, 999, 999 };
	public int price;
	public int warriorscount;
}

[System.Serializable]
public class WarriorSquadeGroup_Class
{
	public int RankWarrior;
	public int WeaponId;
	public int ArmoreId;
}

class Groups_Scripts : MonoBehaviour
{
	public int Open;
	public GameObject BaseLocal;
	public int idLeader_npc;
	public int IdGroup;
	public int RelToTrader = 25;
	public int money;
	public int LevelGroup;
	public int LocalCapture;
	public int Exp;
	public int WarriorInSector;
	public int IdVoices;
	public int TradeSaleToActor;

	public string Name_Groups;
	public string RpNameGroups;
	public string NameLegend;
	public Sprite IconGp;
	public int MaxWarriorInSector = 10;
	public SquadeGroup_Class[] ArrayWarrior;
	public int[] Relative;
	public bool GroupAwailible = true;

	/// <summary>
	/// Cap is 10 plus 2 per level, clamped to 8..20. Example: level 3 gives 16, and level 5 or
	/// higher reaches 20.
	/// </summary>
	public void RefrshMaxMy()
	{
		MaxWarriorInSector = 10 + (2 * LevelGroup);
		MaxWarriorInSector = Mathf.Clamp(MaxWarriorInSector, 8, 20);
	}

	public void CheckOtherLocalForBase()
	{
		// Only acts when the group has no base. If find_new_base succeeds, the bot controller is
		// restarted through Start; otherwise it is asked to call for help.
		if (BaseLocal == null)
			if (Loader.msc.find_new_base(IdGroup))
			{
				if (gameObject.GetComponent<Bot_gc_Scripts>())
					gameObject.GetComponent<Bot_gc_Scripts>().Start();
			}
			else
			if (gameObject.GetComponent<Bot_gc_Scripts>()) gameObject.GetComponent<Bot_gc_Scripts>().CallHelpPower();
	}

	public void call_new_squades()
	{
		if (gameObject.GetComponent<Bot_gc_Scripts>())
		{
			gameObject.GetComponent<Bot_gc_Scripts>().check_group_to_new_warriors();
		}
	}
}
