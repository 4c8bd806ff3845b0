/*
 * Declares the item catalog component and its entry types. Items holds lists for weapons, armor,
 * equipment and artifacts, together with arrays of mutants and NPCs. Other scripts look up catalog
 * entries by index, for example all_artifact[ArtId] when an artifact is found. InventItem_Class is
 * the inventory slot format: a category tag, an item id and a count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Items : MonoBehaviour
{
	public List<Weapon_Class> all_weapon = new List<Weapon_Class>();
	public List<Armore_Class> all_armore = new List<Armore_Class>();
	public List<Equip_Class> all_equip = new List<Equip_Class>();
	/// <summary>
	/// Indexed directly by artifact id elsewhere, so each list position must line up with its id.
	/// </summary>
	public List<Artifact_Class> all_artifact = new List<Artifact_Class>();
	public Monster[] array_all_mutant;
	public Global_npc_class[] array_all_npc;
	public Sprite[] ZombieIcon;
}

[System.Serializable]
public class Weapon_Class
{
	public string Name;
	public int Id;
	public int LvlWeapon;
	public int Price;
	public int Size;
	public int Damage;
	public int Range;
	public int SpeedClass;
	public int WpnClass;
	public int WeaponDonate;
	public float Speed;
	public Sprite Icon;
	public AudioClip Shoot;
	public GameObject Bullet;
}

[System.Serializable]
public class Armore_Class
{
	public string Name;
	public int Id;
	public int LvlArmore;
	public int Price;
	public int Size;
	public int Armore;
	public int ArmoreMutant;
	public int RadResist;
	public int DonateArmore;
	public Sprite Icon;
}

[System.Serializable]
public class Equip_Class
{
	public string Name;
	public string Addtag;
	public int Id;
	public int Price;
	public int Size;
	public int add_hp;
	public int RadiationAdd;
	public int HungerAdd;
	public int ArtMaxPrice;
	public Sprite Icon;
}

[System.Serializable]
public class Artifact_Class
{
	public string Name;
	public int Id;
	public int Price;
	public int Size;

	[Header("Свойства артов")]
	public int Rad_added_removed;
	public int Arm_added_removed;
	public int Hel_added;
	public int Res_added_removed;
	public int Hun_added_removed;
	public int WeaponDamage_Aded;
	public int Mut_armore_added;
	public Sprite Icon;
}

[System.Serializable]
public class InventItem_Class
{
	/// <summary>
	/// Category of the slot, such as "Equip", "Weapon", "Armore" or "Art". Together with Id, it
	/// selects the catalog list and entry.
	/// </summary>
	public string TagItem;
	public int Id;
	public int CountItems;

	/// <summary>
	/// Starts the tag as an empty string rather than null, so a new slot can be compared by tag at
	/// once.
	/// </summary>
	public InventItem_Class()
	{
		TagItem = string.Empty;
	}
}

[System.Serializable]
public class Global_npc_class
{
	public string Name;
	public Sprite Icon;
}
