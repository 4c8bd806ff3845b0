/*
 * Drives a bot group's recruiting and dispatch, using the Groups_Scripts component on the same
 * object for money, level, base and warrior counts. Recruiting runs as a loop.
 * check_group_to_new_warriors asks for a squad when there is room, call_create_new_squade picks
 * ranks, prices them and schedules create_new_squade after the summed training time, and that
 * method spawns the squad at the base and checks again. New squads wait in ArraySqOnBase, and
 * TurnSquade sends them all together to the local chosen by retGetFreeLowdistLocal once enough
 * have gathered. The creating flag keeps at most one scheduled creation pending.
 */
using UnityEngine;

public class Bot_gc_Scripts : MonoBehaviour
{
	public int Idcharacter;
	/// <summary>
	/// Captured once in Start from the group's base. It seeds the fallback result of
	/// retGetFreeLowdistLocal and is the help target in CallHelpPower.
	/// </summary>
	private Transform LastBase;

	/// <summary>
	/// Ten slots for squads waiting at the base. If all are filled, AddedSqonlist leaves the new
	/// squad untracked and it stays where it spawned.
	/// </summary>
	public GameObject[] ArraySqOnBase = new GameObject[10];
	public int IdMyGroup;
	/// <summary>
	/// Number of waiting squads needed before TurnSquade sends them out. An Idcharacter outside
	/// 0..2 leaves it at 0, so every new squad is sent at once.
	/// </summary>
	public int SquadeOnDefence;
	public int sq_on_base_now;
	public int[] array_low_distanc_local;
	private int LoacalInSector;

	private int price_all_squade;
	private float time_all_squade;
	private Groups_Scripts MyGc;

	private int[] WarriorsNewSq;
	/// <summary>
	/// True from the moment a creation is scheduled until create_new_squade runs. Both entry points
	/// check it, so a second Invoke cannot stack.
	/// </summary>
	private bool creating;

	public void Start()
	{
		MyGc = GetComponent<Groups_Scripts>();
		IdMyGroup = MyGc.IdGroup;
		LoacalInSector = Loader.lngc.LocalsArray.Length;

		// Idcharacter 1 gets 100, but TurnSquade skips that character entirely, so its squads
		// never leave the base through this script.
		switch(Idcharacter)
		{
			case 0: SquadeOnDefence = 1; break;
			case 1: SquadeOnDefence = 100; break;
			case 2: SquadeOnDefence = 1; break;
		}
		if(MyGc.BaseLocal)
		{
			LastBase = MyGc.BaseLocal.transform;
		}

		check_group_to_new_warriors();
	}

	public void check_group_to_new_warriors()
	{
		if(MyGc.BaseLocal & !creating)
		{
			MyGc.RefrshMaxMy();
			// Recruit only when at least two places are free. Example: max 20 and 19 present gives
			// 1, so nothing happens.
			int fillin = MyGc.MaxWarriorInSector - MyGc.WarriorInSector;
			if(fillin > 1)
			{
				call_create_new_squade();
			}
		}
	}

	private void call_create_new_squade()
	{
		if(!creating)
		{
			// Each entry of WarriorsNewSq is an index into MyGc.ArrayWarrior, and 999 marks an
			// empty slot. With 50% chance the low-level default becomes {1,0,1,999}, otherwise
			// {1,0,0,0}.
			int extra_rank = 0;
			int last_rank = 0;
			if(Random.value > 0.5f) {extra_rank = 1; last_rank = 999; }

			WarriorsNewSq = new int[] {1, 0, extra_rank, last_rank};
			// Random.Range with ints excludes the upper bound, so Range(2, 4) yields 2 or 3. Only
			// the default and the LevelGroup 10–11 branch can carry the 999 slot, via extra_rank
			// and last_rank.
			if(MyGc.LevelGroup > 11) {
				WarriorsNewSq = new int[] {3, 3, Random.Range(2, 4), Random.Range(1, 3)};
			}
			else if(MyGc.LevelGroup > 9) {
				WarriorsNewSq = new int[] {3, Random.Range(2, 4), Random.Range(1, 3), extra_rank};
			}
			else if(MyGc.LevelGroup > 7) {
				WarriorsNewSq = new int[] {Random.Range(2, 4), Random.Range(1, 3), Random.Range(0, 2), Random.Range(0, 2)};
			}
			else if(MyGc.LevelGroup > 3) {
				WarriorsNewSq = new int[] {Random.Range(1, 3), Random.Range(0, 2), 1, Random.Range(0, 2)};
			}
			//предварительный рассчёт стоимости отряда
			//я делаю его здесь, чтобы юнит, если он копит деньги на отряд не занимал очередь от других юнитов
			price_all_squade = 0;
			time_all_squade = 0;
			for(int i = 0; i < WarriorsNewSq.Length; i++)
			{
				if(WarriorsNewSq[i] != 999) {
					price_all_squade += MyGc.ArrayWarrior[WarriorsNewSq[i]].PriceWarrior;
					time_all_squade += MyGc.ArrayWarrior[WarriorsNewSq[i]].time_to_training;
				}
			}
			// The group may go into debt down to -(4000 + 750 × LevelGroup). Example: LevelGroup 2
			// gives -5500, so with 1000 money and a 5000 price the result is -4000 and the squad
			// is scheduled. If the check fails, nothing is rescheduled from here.
			if((MyGc.money - price_all_squade) > (-4000 - (750 * MyGc.LevelGroup)))
			{
				creating = true;
				// Invoke by method name. The delay in seconds is the summed time_to_training of
				// the chosen ranks.
				Invoke("create_new_squade", time_all_squade);
			}
		}
	}

	private void create_new_squade()
	{
		// Cleared first so the recheck at the end of this method can schedule the next squad.
		creating = false;
		// If the base was lost during the wait, no money is taken and no squad appears.
		if(MyGc.BaseLocal)
		{
			time_all_squade = 0;
			// The clamp turns any allowed debt into 0 rather than a negative balance.
			MyGc.money = Mathf.Clamp(MyGc.money - price_all_squade, 0, 1000000);
			price_all_squade = 0;
			Vector3 BaseAnchoredPos = MyGc.BaseLocal.GetComponent<RectTransform>().anchoredPosition;
			Vector3 BasePos = MyGc.BaseLocal.transform.position;
			CreaterSqClass CSC = new CreaterSqClass();
			CSC.Warrior_Array_idsrank = WarriorsNewSq;
			CSC.NameSq = MainMethods_Scripts.get_squade_name();
			// The squade object returned by Loader.msc.create_new_squade is parked in
			// ArraySqOnBase, which may trigger an immediate dispatch.
			AddedSqonlist(Loader.msc.create_new_squade(CSC, IdMyGroup, BaseAnchoredPos, BasePos, false));
			check_group_to_new_warriors();
		}
	}

	public void AddedSqonlist(GameObject SquadeNew)
	{
		for(int i = 0; i < ArraySqOnBase.Length; i++)
		{
			if(!ArraySqOnBase[i])
			{
				ArraySqOnBase[i] = SquadeNew;
				TurnSquade();
				break;
			}
		}
	}

	public void TurnSquade()
	{
		if(Idcharacter != 1)
		{
			sq_on_base_now = 0;
			for(int i = 0; i < ArraySqOnBase.Length; i++)
			{
				if(ArraySqOnBase[i])
				{
					sq_on_base_now++;
				}
			}
			// The target is computed before the threshold test, so a local search runs on every
			// call even when no squad moves.
			int target_local = retGetFreeLowdistLocal();
			if(sq_on_base_now >= SquadeOnDefence )
			{
				for(int i = 0; i < ArraySqOnBase.Length; i++)
				{
					if(ArraySqOnBase[i])
					{
						// A random offset of up to ±0.2 on x and z keeps the dispatched squads
						// from stacking on one point.
						ArraySqOnBase[i].GetComponent<Squade_Scripts>().SquadeMoveStart(Loader.lngc.LocalsArray[target_local].transform.position + new Vector3(Random.Range(-0.2f, 0.2f), 0.0f, Random.Range(-0.2f, 0.2f)));
						ArraySqOnBase[i] = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects the LocalId of every local whose IdGpCapture is 999 or whose owner checkFight
	/// reports as hostile to this group. These are packed at the front of the array, with 999
	/// filling the rest. Without a base it returns the first candidate. Otherwise it returns the
	/// candidate nearest the base, excluding the base itself. If none qualify, the result is
	/// LastBase's LocalId, or 0 when there is no LastBase. LocalId is used as an index into
	/// LocalsArray.
	/// </summary>
	public int retGetFreeLowdistLocal()
	{
		int found = 0;
		array_low_distanc_local = null;
		array_low_distanc_local = new int[Loader.lngc.LocalsArray.Length];
		for(int i = 0; i < array_low_distanc_local.Length; i++)
		{
			array_low_distanc_local[i] = 999;
		}
		for(int i = 0; i < Loader.lngc.LocalsArray.Length; i++)
		{
			Local_Scripts LS = Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>();
			if(LS.IdGpCapture == 999)
			{
				array_low_distanc_local[found] = LS.LocalId;
				found++;
			}
			else {
				if(Loader.msc.checkFight(LS.IdGpCapture, IdMyGroup))
				{
					array_low_distanc_local[found] = LS.LocalId;
					found++;
				}
			}
		}

		if(!MyGc.BaseLocal && array_low_distanc_local[0] != 999)
		{
			return array_low_distanc_local[0];//нет базы, от которой мерить: первая свободная или вражеская локация
		}
		float distance = 9999;
		int ellocalID = 0;
		if(LastBase)
		{
			ellocalID = LastBase.GetComponent<Local_Scripts>().LocalId;
		}
		for(int i = 0; i < array_low_distanc_local.Length; i++)
		{
			if(array_low_distanc_local[i] != 999)
			{
				// Runs only with a base present, because the no-base case with candidates returned
				// above and the no-candidate case never passes the 999 test.
				float dist = Loader.msc.ReturnDistance(GetComponent<Groups_Scripts>().BaseLocal.transform, Loader.lngc.LocalsArray[array_low_distanc_local[i]].transform);
				// The non-short-circuit & evaluates both sides. The second side skips the group's
				// own base as a destination.
				if(dist < distance & MyGc.BaseLocal.GetComponent<Local_Scripts>().LocalId != array_low_distanc_local[i])
				{
					ellocalID = array_low_distanc_local[i];
					distance = dist;
				}
			}
		}

		return ellocalID;
	}

	/// <summary>
	/// Sends two help calls toward LastBase, or toward the local from retGetFreeLowdistLocal when
	/// there is no LastBase. A third call is sent when the group on Loader.msc.MGC has more than 8
	/// warriors in sector.
	/// </summary>
	public void CallHelpPower()
	{
		Transform m_lastbase = LastBase;
		if(m_lastbase == null) {
			m_lastbase = Loader.lngc.LocalsArray[retGetFreeLowdistLocal()].transform;
		}
		Loader.msc.bot_call_help_to_base(IdMyGroup, m_lastbase);
		Loader.msc.bot_call_help_to_base(IdMyGroup, m_lastbase);
		if(Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector > 8) {
			Loader.msc.bot_call_help_to_base(IdMyGroup, m_lastbase);
		}
	}
}
