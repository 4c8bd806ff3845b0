/*
 * Runs a wave survival mode. Start sets the player scaling and begins a countdown. When the
 * countdown ends in Update, the wave's monsters spawn in batches through Invoke. Each spawned
 * monster carries surviveMonster_Scripts, whose OnDestroy reports back to Check_Wave_Complete;
 * once the wave is cleared, rewards are paid and the next countdown starts. Increase_Mutant_Level
 * sets monster stats for the current Wawe, and endGame pays a bonus by waves survived.
 */
using UnityEngine;
using UnityEngine.UI;

public class Survive_Scripts : MonoBehaviour
{
	public int TimeToWait = 30;
	public Text t_timer;
	public Text t_wave_newxt;
	public Text t_wave_now;
	public Text t_reward_next;
	public Text t_monster_next;
	public GameObject PrefabEndGame;
	public int added_for_count;
	public int Wawe;

	public int Reward4wave;
	public int CountPlayers;
	public int hp_addded = 5;
	public int MonsterLive;

	public int mt_Count;
	public int mt_min_Monster;
	public int mt_max_Monster;
	public int bonus_armore;
	public int bonus_damage;
	public int LevelMutant;
	public int mt_MaxCount;

	private float TimeToRound = 30;
	private float sec = 1;
	private bool Wait = false;

	private Transform BasePlayer;
	private int sectime = 0;

	public AudioClip surStartReplic;
	public AudioClip In_Pda_alarm;
	public AudioClip wawe_comes;
	private GameObject[] AllWarriors;

	void Start()
	{
		// Each extra player adds monsters to every wave: 2 players give 6 more, 3 give 9.
		if (CountPlayers > 1)
			added_for_count = 3 * CountPlayers;

		// Runs before Wawe is set to 1. Start_Wait_Wave calls it again after that, and that call
		// applies the wave-1 settings.
		Increase_Mutant_Level();
		PlayReplic(surStartReplic);
		Wawe = 1;
		Start_Wait_Wave();
	}

	public void PlayReplic(AudioClip Clip)
	{
		Loader.msc.AS_Replic.PlayOneShot(In_Pda_alarm);
		Loader.msc.AS_Replic.PlayOneShot(Clip);
	}

	public void CreateWawe()
	{
		Invoke("CreatePartion", 5f);
	}

	private void CreatePartion()
	{
		// More than 11 remaining monsters are halved per batch, using integer division; otherwise
		// all remaining spawn. Example: 14 spawns 7 now and the other 7 in the next batch.
		int NowPartion = mt_Count;
		if (NowPartion > 11)
			NowPartion /= 2;
		mt_Count -= NowPartion;
		for (int i = NowPartion; i > 0; i--)
		{
			CreateMonster(Random.Range(mt_min_Monster, mt_max_Monster));
		}
		// The next batch comes after 5 to 9 whole seconds, because the int overload of
		// Random.Range excludes 10.
		if (mt_Count > 0)
			Invoke("CreatePartion", Random.Range(5, 10));
	}

	void Increase_Mutant_Level()
	{
		// Only the listed waves change settings; the waves in between keep the last values. From
		// wave 25 on, mt_max_Monster is not set, so it keeps the full mutant count set at wave 20.
		switch (Wawe)
		{
			case 1:
				LevelMutant = 1;
				bonus_armore = 10;
				bonus_damage = 15;
				mt_min_Monster = 0;
				mt_max_Monster = 3;
				mt_MaxCount = 15 + added_for_count;

				break;
			case 5:
				LevelMutant = 2;
				bonus_armore = 17;
				bonus_damage = 25;
				mt_min_Monster = 1;
				mt_max_Monster = 6;
				mt_MaxCount = 20 + added_for_count;
				break;
			case 10:
				LevelMutant = 3;
				bonus_armore = 25;
				bonus_damage = 45;
				mt_min_Monster = 2;
				mt_max_Monster = 10;
				mt_MaxCount = 25 + added_for_count;
				Loader.msc.Repost_Achivment("ACHIEVEMENT_ID_WAVE_10"); //Достижения
				break;
			case 15:
				LevelMutant = 4;
				bonus_armore = 25;
				bonus_damage = 55;
				mt_min_Monster = 2;
				mt_max_Monster = 13;
				mt_MaxCount = 30 + added_for_count;
				break;
			case 20:
				LevelMutant = 5;
				bonus_armore = 35;
				bonus_damage = 65;
				mt_min_Monster = 2;
				mt_max_Monster = Loader.itmc.array_all_mutant.Length;
				mt_MaxCount = 35 + added_for_count;
				Loader.msc.Repost_Achivment("ACHIEVEMENT_ID_WAVE_20"); //Достижения
				break;
			case 25:
				LevelMutant = 6;
				bonus_armore = 45;
				bonus_damage = 90;
				mt_min_Monster = 5;
				mt_MaxCount = 40 + added_for_count;
				break;

			case 30:
				LevelMutant = 7;
				bonus_armore = 55;
				bonus_damage = 105;
				mt_min_Monster = 7;
				mt_MaxCount = 40 + added_for_count;
				Loader.msc.Repost_Achivment("ACHIEVEMENT_ID_WAVE_30"); //Достижения
				break;

			case 40:
				LevelMutant = 8;
				bonus_armore = 55;
				bonus_damage = 150;
				mt_min_Monster = 10;
				mt_MaxCount = 45 + added_for_count;
				break;

			case 50:
				LevelMutant = 9;
				bonus_armore = 75;
				bonus_damage = 200;
				mt_min_Monster = 1;
				mt_MaxCount = 45 + added_for_count;
				Loader.msc.Repost_Achivment("ACHIEVEMENT_ID_WAVE_50"); //Достижения
				break;

		}

		// Recomputed every call regardless of the switch. For example, wave 7 gives 70 extra
		// health, or 120 when up_muthunt exceeds 25.
		hp_addded = 10 * Wawe;
		if (Loader.msc.up_muthunt > 25)
			hp_addded += 50;
	}

	void Start_Wait_Wave()
	{

		// Caches the warriors alive at the start of the countdown, and CreateMonster targets from
		// this snapshot for the whole wave.
		AllWarriors = GameObject.FindGameObjectsWithTag("warrior");
		Increase_Mutant_Level();
		BasePlayer = Loader.msc.AllGC[Loader.lngc.IdGroup].transform;
		// Integer split among players. Example: wave 3 with 2 players gives (2500 + 1500) / 2 =
		// 2000.
		Reward4wave = (2500 + (500 * Wawe)) / CountPlayers;
		TimeToRound = TimeToWait;
		Wait = true;
		MonsterLive = 0;

		t_wave_now.text = "" + Wawe;
		t_reward_next.text = Loader.lngc.EventsText[313] + " " + Reward4wave + " RUB";
		t_reward_next.text = t_reward_next.text.ToUpper();
		t_wave_newxt.text = Loader.lngc.EventsText[93] + " <color=orange>" + Wawe + "</color>";
		t_wave_newxt.text = t_wave_newxt.text.ToUpper();
		// Upper bound is exclusive, so a cap of 15 yields 10 to 14 monsters.
		mt_Count = Random.Range((mt_MaxCount - 5), mt_MaxCount);
		t_monster_next.text = "<color=grey>" + Loader.lngc.EventsText[327] + "</color> " + mt_Count + " (Ур. " + LevelMutant + ")";
		t_monster_next.text = t_monster_next.text.ToUpper();
	}

	void Update()
	{
		if (Wait)
		{
			TimeToRound -= Time.deltaTime;
			sec -= Time.deltaTime;

			if (sec <= 0)
			{
				sec = 1;
				sectime = Mathf.FloorToInt(TimeToRound);
				// Display only. The shown seconds never drop below 1, even in the final second.
				sectime = Mathf.Clamp(sectime, 1, 100);
				t_timer.text = "" + sectime;
			}

			if (TimeToRound <= 0)
			{
				Wait = false;
				gameObject.GetComponent<Animator>().SetTrigger("Close");
				// The first batch appears 5 seconds after the countdown ends.
				CreateWawe();
				Loader.msc.AS_Interface.PlayOneShot(wawe_comes);
			}
		}
	}

	public void checkSquades()
	{
		if (Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector < 1) endGame();
	}

	public void endGame()
	{
		Loader.lngc.Pause();
		GameObject tempobject = Instantiate(PrefabEndGame);

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = "" + Loader.lngc.EventsText[94].ToUpper();
		// Only completed waves count. Dying on wave 6 gives 5 × 500 = 2500, which is halved to
		// 1250 when more than one player is in the game.
		int WaweCount = (Wawe - 1);
		int bonus = 500 * WaweCount;
		if (CountPlayers > 1)
			bonus /= 2;

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = "" + Loader.lngc.EventsText[95] + " " + WaweCount;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text.ToUpper();

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().AddBaks = bonus;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().Rstart();
	}

	public void Check_Wave_Complete()
	{
		MonsterLive--;
		// Both checks are needed. MonsterLive can reach 0 between batches while mt_Count still
		// holds monsters waiting to spawn.
		if (MonsterLive <= 0 && mt_Count <= 0)
		{
			// Every entry in AllGC gets the wave reward and 40 experience per wave number.
			for (int i = 0; i < Loader.msc.AllGC.Length; i++)
			{
				Loader.msc.AddMoney(Reward4wave, i);
				Loader.msc.AddExp(40 * Wawe, i);
			}
			Wawe++;
			Start_Wait_Wave();
			gameObject.GetComponent<Animator>().SetTrigger("Open");
		}
	}

	public void CreateMonster(int MonsterId = 0)
	{
		Transform TargetWarrior = null;
		// Picks a random cached warrior. If that one is gone, it takes the first one still alive;
		// if none are alive, it falls back to the player group's base.
		int poswarrior = Random.Range(0, AllWarriors.Length);
		if (!AllWarriors[poswarrior])
		{
			for (int i = 0; i < AllWarriors.Length; i++)
			{
				if (AllWarriors[i])
				{
					TargetWarrior = AllWarriors[i].transform;
					i = AllWarriors.Length;
				}
			}
		}
		else
			TargetWarrior = AllWarriors[poswarrior].transform;

		if (TargetWarrior == null)
			TargetWarrior = Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal.transform;

		GameObject NewMunster = Instantiate(Loader.msc.MonsterPrefab);
		NewMunster.transform.SetParent(Loader.msc.m_mutant_cnt);
		NewMunster.transform.rotation = new Quaternion(0, 0, 0, 0);
		NewMunster.transform.localScale = new Vector3(1, 1, 1);
		// Spawns along the top edge, with x from -450 to 449 and y at 460, in the anchored space
		// of m_mutant_cnt.
		NewMunster.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(Random.Range(-450, 450), 460);
		NewMunster.AddComponent<surviveMonster_Scripts>().MainsurOnject = gameObject;
		NewMunster.GetComponent<Monster_Scripts>().IdMonster = MonsterId;
		NewMunster.GetComponent<Monster_Scripts>().MovePosition = TargetWarrior.position;
		NewMunster.GetComponent<Monster_Scripts>().TargetMove = TargetWarrior;
		NewMunster.GetComponent<Monster_Scripts>().Activate();
		// The wave bonuses are added after Activate. Health and full_health both rise, so a
		// spawned monster starts at full health.
		NewMunster.GetComponent<Monster_Scripts>().Damage += bonus_damage;
		NewMunster.GetComponent<Monster_Scripts>().Armore += bonus_armore;
		NewMunster.GetComponent<Monster_Scripts>().Health += hp_addded;
		NewMunster.GetComponent<Monster_Scripts>().full_health += hp_addded;

		MonsterLive++;
	}

	public void Press_SkipTime()
	{
		// Skipping works only with more than 2 seconds left. Setting the time to 0 lets the next
		// Update start the wave.
		if (TimeToRound > 2)
			TimeToRound = 0;
	}
}

public class surviveMonster_Scripts : MonoBehaviour
{
	public GameObject MainsurOnject;

	void OnDestroy()
	{
		if (MainsurOnject)
			MainsurOnject.GetComponent<Survive_Scripts>().Check_Wave_Complete();
	}
}
