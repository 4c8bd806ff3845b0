/*
 * Runs a search of a location for hidden items. Restart binds the location and squad and records
 * whether any secret entry has both a tag and a positive count. Each Find_True press rolls for
 * success while items exist, or gives up after enough presses when none exist. Prss_Ok opens the
 * loot panel only after a success and always closes this panel.
 */
using UnityEngine;

public class Search_sercret_panel_Scripts : MonoBehaviour
{
	public AudioClip find_part_sound;

	public AudioClip finding_good;

	public UnityEngine.UI.Image icr;

	public UnityEngine.UI.Image icl;

	public UnityEngine.UI.Image ic_findok;

	public UnityEngine.UI.Text t_label_panel;

	public UnityEngine.UI.Text t_status_find;

	public UnityEngine.UI.Text t_btn_ok;

	public Sprite Icon_null_local;

	private Local_Scripts LocalFind;

	private GameObject SquadeFinder;

	/// <summary>
	/// Set only by a successful roll, and it decides whether Prss_Ok hands out loot.
	/// </summary>
	private bool Find;

	private bool ItemsHave;

	/// <summary>
	/// Counts presses made while nothing has been found; the count matters only when the location
	/// has no items.
	/// </summary>
	private int try_count;

	public void Restart(GameObject Local, GameObject Squad)
	{
		SquadeFinder = Squad;
		LocalFind = Local.GetComponent<Local_Scripts>();
		t_btn_ok.text = Loader.lngc.EventsText[340].ToUpper();
		t_status_find.text = Loader.lngc.EventsText[342].ToUpper();
		t_label_panel.text = (Loader.lngc.EventsText[344] + "\n<size=12><color=silver>" + LocalFind.NameLocal + "</color></size>").ToUpper();
		for (int i = 0; i < LocalFind.array_Secret.Length; i++)
		{
			// An entry counts as present only with a non-empty tag and more than zero items.
			if (LocalFind.array_Secret[i].TagItem != string.Empty && LocalFind.array_Secret[i].CountItems > 0)
			{
				ItemsHave = true;
				break;
			}
		}
	}

	public void Find_True()
	{
		Loader.msc.AS_Interface.PlayOneShot(find_part_sound);
		if (!Find)
		{
			if (ItemsHave)
			{
				// Random.value lies in 0 to 1, so about one press in ten succeeds; there is no cap
				// on presses while items exist.
				if (Random.value > 0.9f)
				{
					Find = true;
					t_btn_ok.text = Loader.lngc.EventsText[339].ToUpper();
					t_status_find.text = Loader.lngc.EventsText[341].ToUpper();
					Loader.msc.AS_Interface.PlayOneShot(finding_good);
					base.gameObject.GetComponent<Animator>().SetTrigger("Close");
					icr.color = Color.yellow;
					icl.color = Color.yellow;
					return;
				}
			}
			else if (try_count > 10)
			{
				Find = false;
				t_status_find.text = Loader.lngc.EventsText[343].ToUpper();
				base.gameObject.GetComponent<Animator>().SetTrigger("Close");
				t_btn_ok.text = Loader.lngc.EventsText[123].ToUpper();
				ic_findok.sprite = Icon_null_local;
				Loader.msc.AS_Interface.PlayOneShot(finding_good);
				icr.color = Color.red;
				icl.color = Color.red;
			}
			try_count++;
		}
	}

	/// <summary>
	/// Moves every tagged secret into a new loot panel, then replaces the array with an empty one
	/// so the location cannot be looted twice. The squad is handed to the loot panel before RStart,
	/// and 5 to 19 experience is added.
	/// </summary>
	private void ShowLoot()
	{
		if (!SquadeFinder)
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76]);
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		GameObject loot_panel = UnityEngine.Object.Instantiate(Loader.lngc.Prefab_Loot);
		for (int i = 0; i < LocalFind.array_Secret.Length; i++)
		{
			if (LocalFind.array_Secret[i].TagItem != string.Empty)
			{
				Loader.msc.put_items_to_lootpanel(LocalFind.array_Secret[i].Id, LocalFind.array_Secret[i].TagItem, loot_panel, LocalFind.array_Secret[i].CountItems);
			}
		}
		LocalFind.array_Secret = new InventItem_Class[0];
		loot_panel.GetComponent<PanelLoot_scripts>().SquadeInformer = SquadeFinder;
		loot_panel.GetComponent<PanelLoot_scripts>().RStart();
		Loader.msc.AddExp(Random.Range(5, 20), Loader.lngc.IdGroup);
	}

	public void Prss_Ok()
	{
		if (Find)
		{
			ShowLoot();
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
