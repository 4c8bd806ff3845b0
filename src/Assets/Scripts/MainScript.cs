using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections.Generic;
using GooglePlayGames;

[System.Serializable]
public class MessageHistory_Class//Запись журнала (история сообщений)
{
	public string Message = string.Empty;//Текст сообщения
	public string TimeSenden = string.Empty;//Игровое время сообщения
}

public class MainScript : MonoBehaviour {//Основной сценарий сектора: группировки, время, захваты, отряды, предметы, сообщения
	public GameObject[] AllGC;//Все группировки (индекс = Id группировки, 10 - своя группировка игрока)
	public GameObject MGC;//Группировка игрока
	public GameObject[] WaysOnSector;//Дороги сектора
	public Task_Svcls[] ArrayMyTask = new Task_Svcls[10];//Задания игрока (clsTask 999 - свободный слот)

	public int hh;//Игровые часы
	public int mm;//Игровые минуты
	public int DayStatus;//Время суток: 0 день, 1 утро/вечер, 2 ночь
	public int HourToBlow = 8;//Часов до выброса (100 - выброс идет, 900/999 - выбросов нет)
	public int GlobalInfluence;//Общее влияние (сумма влияний секторов)
	public int SectorInfluence;//Влияние в секторе (0..3000)
	public int ThisSectorCaptured;//1 - сектор захвачен игроком
	public int other_mission_complete;//Выполнено обычных заданий
	public int MonsterHave;//Живых мутантов в секторе
	public int MonsterMax = 5;//Сколько мутантов бродит по ничьим локациям
	public int upPoint;//Очки прокачки

	public int up_capturing = 20;//Прокачка: секунд на захват локации
	public int up_sale_percent;//Прокачка: надбавка к цене продажи (%)
	public int up_art_price;//Прокачка: надбавка к цене артефактов (%)
	public int up_loot_chance;//Прокачка: шанс найти оружие и броню на трупе (+%)
	public int up_defence_tactic;//Прокачка: броня бойцов
	public int up_attacking;//Прокачка: урон бойцов (%)
	public int up_arhunt;//Прокачка: детектор находит артефакты дороже (%)
	public int up_muthunt;//Прокачка: урон по мутантам

	public float last_time_buy_warrior;//Время последней покупки бойца (или вызова помощи)
	public float LastTimeSays;//Время последней реплики
	public float Y_fast_mes_pos;//Высота первого быстрого сообщения
	public int LastMessages;//Сколько записей в журнале
	public MessageHistory_Class[] MessagesArray = new MessageHistory_Class[50];//Журнал (новые сверху)

	public int[] DefaultRelatives;//Отношения на начало игры: [группа * AllGC.Length + другая группа], меньше 0 - враги
	public Color[] ColorToActor = new Color[3];//Цвета по отношению к игроку: 0 свои, 1 нейтралы, 2 враги

	public AudioSource AS_Music;
	public AudioSource AS_Fight;
	public AudioSource AS_Replic;
	public AudioSource AS_Interface;
	public AudioSource AS_Ambient;
	public AudioClip ac_click;
	public AudioClip[] Music_Background;//Фоновая музыка
	public float Music_Length = 180f;//Сколько секунд звучит трек фоновой музыки

	public Sprite MercIcon;
	public Sprite ic_itr_lootdeath;
	public Sprite Ic_sq_default_warrior;
	public Sprite Ic_sq_commander_warrior;

	public Transform ui_botpanel_tf;//Нижняя панель интерфейса (быстрые сообщения, деньги)
	public Transform m_mutant_cnt;//Контейнер мутантов на карте
	public RectTransform m_circle_distane_attack;
	public LineRenderer LineRender;
	public GameObject Voice;

	public GameObject Prefab_Squade;
	public GameObject Prefab_Warrior;
	public GameObject Prefab_Flag;
	public GameObject MonsterPrefab;
	public GameObject Invent_Prefab;
	public GameObject Prefab_Iteraction;
	public GameObject Prefab_upgrade_panel;
	public GameObject prefab_pda;
	public GameObject Prefab_TradePanel;
	public GameObject Prefab_exchange;
	public GameObject Prefab_QuesterPanel;
	public GameObject Prefab_Search_Secret;
	public GameObject Prefab_savedmes;
	public GameObject Pref_MapTrader;
	public GameObject Pref_MultiplayergGo;
	public GameObject Prefab_mp_create_game;
	public GameObject GameWinMpGame;
	public GameObject Pref_panelIcons;
	public GameObject Pref_ShopContent;

	public GameObject Prefab_CapturePoint;//Круг захвата (CapturePoint_Scripts)
	public GameObject Prefab_BlowOut;//Выброс (BlowOut_Script)
	public GameObject Prefab_SectorCapture;//Панель захвата сектора (Sector_Capture_panel_Scripts)
	public GameObject Prefab_GameOwer;//Конец войны группировок (WarGroups_GameOwerPanel_Scripts)
	public GameObject Prefab_FindArt;//Поиск артефактов детектором (FindArt_Scripts)
	public GameObject Prefab_Message;//Окно сообщения (Message_Scripts)
	public GameObject Prefab_FastMessage;//Быстрое сообщение (Text)
	public GameObject Prefab_NewLevel;//Панель нового уровня (new_level_panel_scripts)
	public GameObject Prefab_MoneyMessage;//Панель денег (Mes_added_expirence_scripts)

	private float TimeMinute;//Набежавшее время до следующей игровой минуты
	private float NextMusicTime;//Когда можно запускать следующий трек
	private GameObject[] FastMessages = new GameObject[3];//Видимые быстрые сообщения
	private GameObject MoneyPanel;//Открытая панель денег

	void Awake () {//
		for (int i = 0; i < ArrayMyTask.Length; i++) {//Свободные слоты заданий
			ArrayMyTask[i] = new Task_Svcls();
		}
		SetVolumesetting();//Громкость из настроек
	}//

	void Update () {//Игровые часы: одна игровая минута за секунду игрового времени
		TimeMinute += Time.deltaTime;
		while (TimeMinute >= 1f) {
			TimeMinute -= 1f;
			mm++;
			if (mm < 60) {
				continue;
			}
			mm = 0;//Новый час
			hh++;
			if (hh > 23) {
				hh = 0;
			}
			CheckToChangeDayNight(true);
			MainMethods_Scripts.ambientPlay();//Звуки окружения и фоновая музыка

			for (int g = 0; g < AllGC.Length; g++) {//Боты раз в час пополняют отряды
				AllGC[g].GetComponent<Groups_Scripts>().call_new_squades();
			}

			if (Loader.lngc.IdGame == 1 && HourToBlow < 100) {//Выбросы только в войне группировок
				HourToBlow--;
				if (HourToBlow == 1) {
					MainMethods_Scripts.BlowMessageComes(0);//Предупреждение за час
				}
				if (HourToBlow <= 0) {
					HourToBlow = 100;//Идет выброс (его конец сам назначит следующий)
					Instantiate(Prefab_BlowOut);
				}
			}
		}
	}//

	public void CheckToChangeDayNight(bool flag) {//Время суток по часам (flag - только если оно сменилось)
		int NewStatus = 0;//День
		if (hh < 5 || hh > 21) {
			NewStatus = 2;//Ночь
		} else if (hh < 8 || hh > 18) {
			NewStatus = 1;//Утро или вечер
		}
		if (flag && NewStatus == DayStatus) {
			return;
		}
		DayStatus = NewStatus;
		gameObject.AddComponent<DayStatusChange_Scripts>().Enbl(DayStatus);//Плавно меняем цвет карты
		Loader.lngc.m_NightObject.gameObject.SetActive(DayStatus == 2);//Ночные объекты
	}

	public string GetNowTime() {//Текущее время в виде hh:mm
		string HH = string.Empty + hh;
		string MM = string.Empty + mm;
		if (hh < 10) { HH = "0" + hh; }
		if (mm < 10) { MM = "0" + mm; }
		return HH + ":" + MM;
	}

	public void Play_Music_Background() {//Новый трек фоновой музыки, когда доиграл прошлый
		if (Time.unscaledTime < NextMusicTime) {
			return;
		}
		NextMusicTime = Time.unscaledTime + Music_Length;
		AS_Music.PlayOneShot(Music_Background[Random.Range(0, Music_Background.Length)]);
	}

	public void SetVolumesetting() {//Громкость источников из настроек
		if (PlayerPrefs.HasKey("opt_vol_music")) {
			AS_Music.volume = PlayerPrefs.GetFloat("opt_vol_music");
			AS_Fight.volume = PlayerPrefs.GetFloat("opt_vol_fight");
			AS_Replic.volume = PlayerPrefs.GetFloat("opt_vol_replic");
			AS_Interface.volume = PlayerPrefs.GetFloat("opt_vol_intf");
			AS_Ambient.volume = PlayerPrefs.GetFloat("opt_vol_ambient");
		}
	}

	public void play_effect(AudioClip clip) {//Звук интерфейса
		AS_Interface.PlayOneShot(clip);
	}

	#region Сообщения
	public void show_panel_message(string title = "", string mess = "", bool showAds = false, bool showwc = false) {//Окно сообщения (кнопки рекламы и War Content по желанию)
		Instantiate(Prefab_Message).GetComponent<Message_Scripts>().r_Start(title, mess, showAds, showwc);
	}

	public void SendFastMessage(string text) {//Быстрое сообщение внизу экрана на 5 секунд
		int Slot = FastMessages.Length - 1;
		for (int i = 0; i < FastMessages.Length; i++) {
			if (!FastMessages[i]) {
				Slot = i;
				break;
			}
		}
		if (FastMessages[Slot]) {//Все места заняты - убираем нижнее
			Destroy(FastMessages[Slot]);
		}
		GameObject mes = Instantiate(Prefab_FastMessage);
		mes.transform.SetParent(ui_botpanel_tf);
		mes.transform.localScale = new Vector3(1f, 1f, 1f);
		mes.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, Y_fast_mes_pos - 35f * Slot);
		mes.GetComponent<Text>().text = text;
		FastMessages[Slot] = mes;
		Destroy(mes, 5f);
	}

	public void Add_New_Message_in_Histroy(string text) {//Новая запись журнала сверху
		for (int i = Mathf.Clamp(LastMessages, 0, MessagesArray.Length - 1); i > 0; i--) {
			MessagesArray[i] = MessagesArray[i - 1];
		}
		MessagesArray[0] = new MessageHistory_Class();
		MessagesArray[0].Message = text;
		MessagesArray[0].TimeSenden = GetNowTime();
		LastMessages = Mathf.Clamp(LastMessages + 1, 0, MessagesArray.Length);
	}

	public void Call_Adversting_Panel() {//Кнопка "реклама" в окне сообщения
		gameObject.AddComponent<Ads_Script>().request_video();
	}

	public void Repost_Achivment(string achievementId) {//Достижение Google Play
		PlayGamesPlatform.Instance.IncrementAchievement(achievementId, 1, (bool success) => { });
	}
	#endregion

	#region Группировки
	public void load_default_groups_relatives() {//Отношения группировок на начало игры
		for (int a = 0; a < AllGC.Length; a++) {
			Groups_Scripts gc = AllGC[a].GetComponent<Groups_Scripts>();
			gc.Relative = new int[AllGC.Length];
			for (int b = 0; b < AllGC.Length; b++) {
				gc.Relative[b] = DefaultRelatives[a * AllGC.Length + b];
			}
		}
	}

	public int GetRelSq(int idGroup) {//Отношение к игроку: 0 свои, 1 нейтралы, 2 враги
		if (idGroup == Loader.lngc.IdGroup) {
			return 0;
		}
		if (checkFight(idGroup, Loader.lngc.IdGroup)) {
			return 2;
		}
		return 1;
	}

	public bool checkFight(int idGroupA, int idGroupB) {//Стреляют ли группировки друг в друга
		return idGroupA != idGroupB && AllGC[idGroupA].GetComponent<Groups_Scripts>().Relative[idGroupB] < 0;
	}

	public Color GetColorToActor(int idGroup) {//Цвет группировки по отношению к игроку
		return ColorToActor[GetRelSq(idGroup)];
	}

	public void ChangeRelative(int idGroupA, int idGroupB, int delta) {//Меняем отношения в обе стороны
		AllGC[idGroupA].GetComponent<Groups_Scripts>().Relative[idGroupB] += delta;
		AllGC[idGroupB].GetComponent<Groups_Scripts>().Relative[idGroupA] += delta;
	}

	public void go_to_war(int idGroup) {//Игрок объявляет войну группировке
		AllGC[Loader.lngc.IdGroup].GetComponent<Groups_Scripts>().Relative[idGroup] = -500;
		AllGC[idGroup].GetComponent<Groups_Scripts>().Relative[Loader.lngc.IdGroup] = -500;
		GameObject[] sqs = GameObject.FindGameObjectsWithTag("squade");
		for (int i = 0; i < sqs.Length; i++) {//Отряды группировки становятся врагами
			if (sqs[i].GetComponent<Squade_Scripts>().GroupId == idGroup) {
				sqs[i].GetComponent<Squade_Scripts>().go_war_to_actor();
			}
		}
		for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++) {//Перекрашиваем ее локации
			if (Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().IdGpCapture == idGroup) {
				Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().GetColor();
			}
		}
	}

	public void AddMoney(int amount, int idGroup) {//Деньги группировке (минус - оплата)
		Groups_Scripts gc = AllGC[idGroup].GetComponent<Groups_Scripts>();
		gc.money = Mathf.Clamp(gc.money + amount, 0, 1000000);
		if (idGroup != Loader.lngc.IdGroup) {
			return;
		}
		if (MoneyPanel) {//Панель денег еще видна - обновляем
			MoneyPanel.GetComponent<Mes_added_expirence_scripts>().Refresh_Again();
		} else {
			MoneyPanel = Instantiate(Prefab_MoneyMessage);
			MoneyPanel.transform.SetParent(ui_botpanel_tf);
			MoneyPanel.transform.localScale = new Vector3(1f, 1f, 1f);
			MoneyPanel.GetComponent<Mes_added_expirence_scripts>().Refresh_Money_Panel(amount);
		}
	}

	public void AddExp(int amount, int idGroup) {//Опыт группировке, каждые 1000 - новый уровень
		Groups_Scripts gc = AllGC[idGroup].GetComponent<Groups_Scripts>();
		int OldLevel = gc.LevelGroup;
		gc.Exp += amount;
		while (gc.Exp >= 1000) {
			gc.Exp -= 1000;
			gc.LevelGroup++;
		}
		if (gc.LevelGroup == OldLevel) {
			return;
		}
		gc.RefrshMaxMy();
		if (idGroup == Loader.lngc.IdGroup) {
			upPoint += gc.LevelGroup - OldLevel;//Очко прокачки за каждый уровень
			Instantiate(Prefab_NewLevel).GetComponent<new_level_panel_scripts>().Restart(OldLevel, gc.LevelGroup);
		}
	}

	public void AddInf(int amount) {//Влияние игрока в секторе и общее
		int OldInf = SectorInfluence;
		SectorInfluence = Mathf.Clamp(SectorInfluence + amount, 0, 3000);
		GlobalInfluence += SectorInfluence - OldInf;
	}

	public void ReloadPrice_Warrior() {//Цена бойца = цена его оружия и брони
		for (int a = 0; a < AllGC.Length; a++) {
			Groups_Scripts gc = AllGC[a].GetComponent<Groups_Scripts>();
			for (int r = 0; r < gc.ArrayWarrior.Length; r++) {
				gc.ArrayWarrior[r].PriceWarrior = Loader.itmc.all_weapon[gc.ArrayWarrior[r].Weapons].Price + Loader.itmc.all_armore[gc.ArrayWarrior[r].Armores].Price;
			}
		}
	}

	public void set_new_base(int idGroup, int localId, bool online) {//Локация становится базой группировки
		Groups_Scripts gc = AllGC[idGroup].GetComponent<Groups_Scripts>();
		if (gc.BaseLocal) {
			gc.BaseLocal.GetComponent<Local_Scripts>().Base = 0;//Старая база больше не база
		}
		Local_Scripts ls = Loader.lngc.LocalsArray[localId].GetComponent<Local_Scripts>();
		ls.Base = 1;
		ls.IdGpCapture = idGroup;
		ls.GetColor();
		gc.BaseLocal = ls.gameObject;
		if (Loader.lngc.IdGame == 3 && !online) {
			Multiplayer_Listener.send_message("newbs&" + localId + "&" + idGroup, true);
		}
	}

	public bool find_new_base(int idGroup) {//База потеряна: новая база на любой своей локации
		for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++) {
			Local_Scripts ls = Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>();
			if (ls.IdGpCapture == idGroup) {
				set_new_base(idGroup, ls.LocalId, false);
				return true;
			}
		}
		return false;
	}

	public void bot_call_help_to_base(int idGroup, Transform baseTf) {//Ближайший свободный отряд группировки идет к базе
		GameObject HelpSq = null;
		float MinDist = 9999f;
		GameObject[] sqs = GameObject.FindGameObjectsWithTag("squade");
		for (int i = 0; i < sqs.Length; i++) {
			Squade_Scripts sc = sqs[i].GetComponent<Squade_Scripts>();
			if (sc.GroupId == idGroup) {
				for (int w = 0; w < sc.Warriors.Length; w++) {
					if (sc.Warriors[w]) {
						if (Vector3.Distance(sc.Warriors[w].GetComponent<Warrior_Scripts>().MovePosition, baseTf.position) > 0.5f && ReturnDistance(sc.Warriors[w].transform, baseTf) < MinDist) {//Еще не идет к базе
							MinDist = ReturnDistance(sc.Warriors[w].transform, baseTf);
							HelpSq = sqs[i];
						}
						break;
					}
				}
			}
		}
		if (HelpSq) {
			HelpSq.GetComponent<Squade_Scripts>().SquadeMoveStart(baseTf.position);
		}
	}

	public float ReturnDistance(Transform a, Transform b) {//
		return Vector3.Distance(a.position, b.position);
	}
	#endregion

	#region Локации
	public bool checkCapture(int idGpCapture, int idGroupWarrior, GameObject local, GameObject squad) {//Боец зашел на локацию: начинаем захват
		if (idGpCapture == idGroupWarrior || (idGpCapture != 999 && !checkFight(idGpCapture, idGroupWarrior))) {
			return false;//Своя или не вражеская локация
		}
		if (Loader.lngc.IdGame == 3 && idGroupWarrior != Loader.lngc.IdGroup) {
			return false;//Захваты соперника приходят сообщением lcc
		}
		GameObject cp = Instantiate(Prefab_CapturePoint);
		cp.transform.SetParent(local.transform);
		cp.transform.localScale = new Vector3(1f, 1f, 1f);
		cp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		cp.GetComponent<CapturePoint_Scripts>().LocalZahvat = local;
		cp.GetComponent<CapturePoint_Scripts>().SquafeZahvat = squad;
		cp.GetComponent<CapturePoint_Scripts>().id_zhv = idGroupWarrior;
		cp.SetActive(true);
		return true;
	}

	public void Local_Captured(int localId, int idGroupNew, int idGroupOld, bool online) {//Захват состоялся
		Local_Scripts ls = Loader.lngc.LocalsArray[localId].GetComponent<Local_Scripts>();
		int OldGp = ls.IdGpCapture;//Прежнего хозяина берем у самой локации
		if (OldGp == idGroupNew) {
			return;//Локация уже захвачена (второй круг захвата того же отряда)
		}
		Groups_Scripts gcNew = AllGC[idGroupNew].GetComponent<Groups_Scripts>();
		ls.IdGpCapture = idGroupNew;
		ls.GetColor();
		gcNew.LocalCapture++;
		if (idGroupNew == Loader.lngc.IdGroup) {
			ls.Status = 1;//Локация изучена
			if (ls.Way && Loader.lngc.IdGame == 1) {
				ls.Way.SetActive(true);//Открываем дорогу с локации
			}
			AddInf(Loader.lngc.AdInfFCapt);
			MainMethods_Scripts.play_captire_complete(gcNew.IdVoices);
		}
		if (OldGp != 999) {
			Groups_Scripts gcOld = AllGC[OldGp].GetComponent<Groups_Scripts>();
			gcOld.LocalCapture--;
			if (OldGp == Loader.lngc.IdGroup) {
				AddInf(-Loader.lngc.AdInfFCapt);
			}
			if (ls.Base == 1) {//Потеряна база
				ls.Base = 0;
				gcOld.BaseLocal = null;
				gcOld.CheckOtherLocalForBase();
			}
		}
		if (gcNew.BaseLocal == null && gcNew.GetComponent<Bot_gc_Scripts>()) {
			gcNew.CheckOtherLocalForBase();//Бот без базы: захваченная локация становится базой
		}
		if (idGroupNew == Loader.lngc.IdGroup || OldGp == Loader.lngc.IdGroup) {
			string mes = ls.NameLocal + ": " + Loader.lngc.EventsText[0] + " " + gcNew.RpNameGroups;
			SendFastMessage("<color=orange>" + GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + mes);
			Add_New_Message_in_Histroy(mes);
		}

		if (Loader.lngc.BestPanel) {
			Loader.lngc.BestPanel.GetComponent<BestGroup_Scripts>().checkMyLocal(idGroupNew);
			if (OldGp != 999) {
				Loader.lngc.BestPanel.GetComponent<BestGroup_Scripts>().checkMyLocal(OldGp);
			}
		}
		if (Loader.lngc.TeamPanel) {
			Loader.lngc.TeamPanel.GetComponent<TeamfightPanel_Scripts>().UpdateInfo();
		}
		if (Loader.lngc.IdGame == 3) {
			if (!online) {
				Multiplayer_Listener.send_message("lcc&" + localId + "&" + idGroupNew + "&" + idGroupOld, true);
			}
			Loader.MlGo.check_main_to_defeated();
		}

		if (Loader.lngc.IdGame == 1 && ThisSectorCaptured == 0 && MGC.GetComponent<Groups_Scripts>().LocalCapture >= Loader.lngc.LocalsArray.Length) {//Весь сектор наш
			ThisSectorCaptured = 1;
			upPoint++;//Очко прокачки за сектор (панель захвата показывает его в наградах)
			bool AllZone = true;
			for (int s = 0; s < GroupSave_Class.CurCls.ArraySector.Length; s++) {
				if (s != Loader.lngc.IdSector && GroupSave_Class.CurCls.ArraySector[s].sector_captured == 0) {
					AllZone = false;
				}
			}
			Instantiate(Prefab_SectorCapture).GetComponent<Sector_Capture_panel_Scripts>().AllZone = AllZone;
		}
	}

	public void OnAllzoneCaptured() {//Захвачены все сектора - конец войны группировок
		Instantiate(Prefab_GameOwer);
	}

	public void ReloadAllAnomalies() {//После выброса в аномалиях снова есть артефакты
		for (int i = 0; i < Loader.lngc.ArrayAnomalies.Length; i++) {
			Loader.lngc.ArrayAnomalies[i].GetComponent<Anomalies_Scripts>().ArtHave = Random.Range(1, 4);
		}
	}

	public void CallMutant() {//Мутанты появляются на ничьих локациях, пока их меньше MonsterMax
		List<GameObject> FreeLocals = new List<GameObject>();
		for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++) {
			if (Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().IdGpCapture == 999) {
				FreeLocals.Add(Loader.lngc.LocalsArray[i]);
			}
		}
		while (FreeLocals.Count > 0 && MonsterHave < MonsterMax) {
			GameObject NewMonster = Instantiate(MonsterPrefab);
			NewMonster.transform.SetParent(m_mutant_cnt);
			NewMonster.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
			NewMonster.transform.localScale = new Vector3(1f, 1f, 1f);
			NewMonster.transform.position = FreeLocals[Random.Range(0, FreeLocals.Count)].transform.position;
			NewMonster.GetComponent<Monster_Scripts>().IdMonster = Random.Range(0, Loader.itmc.array_all_mutant.Length);
			NewMonster.GetComponent<Monster_Scripts>().MovePosition = FreeLocals[Random.Range(0, FreeLocals.Count)].transform.position;//Бредет к ничьей локации
			NewMonster.GetComponent<Monster_Scripts>().Activate();
			MonsterHave++;
		}
	}
	#endregion

	#region Отряды
	public GameObject create_new_squade(CreaterSqClass sq, int idGroup, Vector3 spawnPos, Vector3 movePos, bool online) {//Новый отряд с бойцами по рангам (999 - пусто)
		GameObject go = Instantiate(Prefab_Squade);
		go.transform.SetParent(Loader.lngc.m_squade_cnt);
		go.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		Squade_Scripts sc = go.GetComponent<Squade_Scripts>();
		sc.GroupId = idGroup;
		sc.PlNameSq = sq.NameSq;
		sc.UID = MainMethods_Scripts.get_me_Warrior_UID();
		sc.RelSq = GetRelSq(idGroup);
		sc.ArtArray = new int[3] { 999, 999, 999 };//Слоты артефактов пусты

		string WIDs = string.Empty;//UID бойцов через "!" для мультиплеера
		for (int i = 0; i < sq.Warrior_Array_idsrank.Length; i++) {
			if (i > 0) {
				WIDs += "!";
			}
			if (sq.Warrior_Array_idsrank[i] != 999) {
				GameObject war = added_warrior_to_squade(go, idGroup, i, sq.Warrior_Array_idsrank[i], Loader.lngc.GetNameWarrior(Random.Range(1, 45), Random.Range(1, 145)), true);
				war.GetComponent<RectTransform>().anchoredPosition3D = spawnPos + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0f);
				war.GetComponent<Warrior_Scripts>().MovePosition = movePos;
				WIDs += war.GetComponent<Warrior_Scripts>().UID;
			}
		}

		if (!online) {
			if (Loader.lngc.IdGame == 3) {//Соперник создает такой же отряд
				Multiplayer_Listener.send_message("crtsq&" + idGroup + "&" + sq.Warrior_Array_idsrank[0] + "&" + sq.Warrior_Array_idsrank[1] + "&" + sq.Warrior_Array_idsrank[2] + "&" + sq.Warrior_Array_idsrank[3] + "&" + WIDs + "&" + sc.UID, true);
			}
			sc.SquadeMoveStart(movePos);
		}
		return go;
	}

	public void Create_Online_Squade(CreaterSqClass sq, int idGroup, string WarriorsUID, string SquadeUID) {//Отряд соперника (crtsq): у его базы, с его UID
		GameObject BaseLocal = AllGC[idGroup].GetComponent<Groups_Scripts>().BaseLocal;
		GameObject go = create_new_squade(sq, idGroup, BaseLocal.GetComponent<RectTransform>().anchoredPosition, BaseLocal.transform.position, true);
		go.GetComponent<Squade_Scripts>().UID = SquadeUID;
		string[] WIDs = WarriorsUID.Split('!');
		for (int i = 0; i < WIDs.Length; i++) {
			if (go.GetComponent<Squade_Scripts>().Warriors[i]) {
				go.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().UID = WIDs[i];
			}
		}
	}

	public void Create_Legend_Squade(int idGroup) {//Легендарный отряд группировки у ее базы
		Groups_Scripts gc = AllGC[idGroup].GetComponent<Groups_Scripts>();
		GameObject Spawn = gc.BaseLocal;
		if (!Spawn) {//Базы нет (своя группировка игрока) - отряд приходит по дороге, как из другого сектора
			Spawn = WaysOnSector[0];
		}
		CreaterSqClass CSC = new CreaterSqClass();
		CSC.NameSq = MainMethods_Scripts.get_squade_name();
		CSC.Warrior_Array_idsrank = new int[4] { 4, 2, 1, 1 };//Легенда и его бойцы
		GameObject go = create_new_squade(CSC, idGroup, Spawn.GetComponent<RectTransform>().anchoredPosition, Spawn.transform.position, false);
		go.GetComponent<Squade_Scripts>().Warriors[0].GetComponent<Warrior_Scripts>().NameWarrior = gc.NameLegend;
	}

	public GameObject added_warrior_to_squade(GameObject squad, int idGroup, int idWarriorSlot, int idRank, string name, bool online) {//Новый боец на место в отряде (null - место занято)
		Squade_Scripts sc = squad.GetComponent<Squade_Scripts>();
		if (sc.Warriors[idWarriorSlot]) {
			return null;
		}
		Groups_Scripts gc = AllGC[idGroup].GetComponent<Groups_Scripts>();
		GameObject war = Instantiate(Prefab_Warrior);
		war.transform.SetParent(squad.transform);
		war.transform.localScale = new Vector3(1f, 1f, 1f);
		Warrior_Scripts ws = war.GetComponent<Warrior_Scripts>();
		ws.SquadeCore = squad;
		ws.GC = AllGC[idGroup];
		ws.IdGroups = idGroup;
		ws.IdRank = idRank;
		ws.IdWarrior = idWarriorSlot;
		ws.Index_Weapon = gc.ArrayWarrior[idRank].Weapons;
		ws.Index_Armore = gc.ArrayWarrior[idRank].Armores;
		ws.Health = 500;
		ws.NameWarrior = name;
		ws.IconNPC = gc.ArrayWarrior[idRank].ArrayIcon[Loader.lngc.IdPackIcon];
		ws.UID = MainMethods_Scripts.get_me_Warrior_UID();
		ws.mspeed_def = sc.get_sq_move_speed();

		Image WarContur = war.transform.Find("wc").GetComponent<Image>();//Контур бойца
		WarContur.color = GetColorToActor(idGroup);
		WarContur.sprite = Ic_sq_commander_warrior;//Первый в отряде - командир
		for (int i = 0; i < sc.Warriors.Length; i++) {
			if (sc.Warriors[i]) {//Встает рядом с товарищами и идет туда же
				WarContur.sprite = Ic_sq_default_warrior;
				war.GetComponent<RectTransform>().anchoredPosition3D = sc.Warriors[i].GetComponent<RectTransform>().anchoredPosition3D;
				ws.MovePosition = sc.Warriors[i].GetComponent<Warrior_Scripts>().MovePosition;
				break;
			}
		}
		sc.Warriors[idWarriorSlot] = war;
		gc.WarriorInSector++;
		ws.activate_warrior();

		if (Loader.lngc.IdGame == 3) {
			Loader.MlGo.added_warrior_to_list(war);
			if (!online) {
				Multiplayer_Listener.send_message("adw&" + sc.UID + "&" + idGroup + "&" + idWarriorSlot + "&" + ws.UID + "&" + idRank, true);
			}
		}
		return war;
	}

	public void online_added_warrior_to_squade(string SquadeUID, int idGroup, int idWarriorSlot, string WarriorUID, int idRank) {//Боец соперника (adw)
		GameObject[] sqs = GameObject.FindGameObjectsWithTag("squade");
		for (int i = 0; i < sqs.Length; i++) {
			if (sqs[i].GetComponent<Squade_Scripts>().UID == SquadeUID) {
				GameObject war = added_warrior_to_squade(sqs[i], idGroup, idWarriorSlot, idRank, Loader.lngc.GetNameWarrior(Random.Range(1, 45), Random.Range(1, 145)), true);
				if (war) {
					war.GetComponent<Warrior_Scripts>().UID = WarriorUID;
				}
				break;
			}
		}
	}

	public void AddedNavMesh(GameObject go) {//Агент навигации для бойца или мутанта
		if (!go.GetComponent<NavMeshAgent>()) {
			go.AddComponent<NavMeshAgent>();
		}
	}

	public void Create_DeathCorpse(int indexWeapon, int indexArmore, GameObject warrior) {//Труп бойца с его оружием и броней
		GameObject corpse = Instantiate(Loader.lngc.Pref_death_sq);
		corpse.transform.SetParent(Loader.lngc.MapCnvs);
		corpse.transform.localScale = new Vector3(1f, 1f, 1f);
		corpse.transform.position = warrior.transform.position;
		DeathWarrior_Scripts dw = corpse.GetComponent<DeathWarrior_Scripts>();
		for (int i = 0; i < dw.ArrayInvent.Length; i++) {
			dw.ArrayInvent[i] = new InventItem_Class();
		}
		if (indexWeapon != 0 && Random.Range(0, 100) < 50 + up_loot_chance) {//Стандартное оружие (0) не выпадает
			dw.ArrayInvent[0].TagItem = "Weapon";
			dw.ArrayInvent[0].Id = indexWeapon;
			dw.ArrayInvent[0].CountItems = 1;
		}
		if (indexArmore != 0 && Random.Range(0, 100) < 50 + up_loot_chance) {
			dw.ArrayInvent[1].TagItem = "Armore";
			dw.ArrayInvent[1].Id = indexArmore;
			dw.ArrayInvent[1].CountItems = 1;
		}
	}

	public void Create_DeathCorpse_Mutant(Vector3 position, int idMonster) {//Останки мутанта с его трофеем
		GameObject corpse = Instantiate(Loader.lngc.Pref_death_sq);
		corpse.transform.SetParent(Loader.lngc.MapCnvs);
		corpse.transform.localScale = new Vector3(1f, 1f, 1f);
		corpse.transform.position = position;
		DeathWarrior_Scripts dw = corpse.GetComponent<DeathWarrior_Scripts>();
		for (int i = 0; i < dw.ArrayInvent.Length; i++) {
			dw.ArrayInvent[i] = new InventItem_Class();
		}
		dw.ArrayInvent[0].TagItem = "Equip";
		dw.ArrayInvent[0].Id = Loader.itmc.array_all_mutant[idMonster].IdEquip;
		dw.ArrayInvent[0].CountItems = Random.Range(1, 3);
	}
	#endregion

	#region Предметы
	public bool addItemToSquade(GameObject squad, string tag, int id, int count) {//Кладем предмет в инвентарь отряда
		InventItem_Class[] Inv = squad.GetComponent<Squade_Scripts>().Inventory;
		int FreeSlot = -1;
		for (int i = 0; i < Inv.Length; i++) {
			if (Inv[i].TagItem == tag && Inv[i].Id == id) {//Такой уже есть - в стопку
				Inv[i].CountItems += count;
				return true;
			}
			if (FreeSlot < 0 && Inv[i].TagItem == string.Empty) {
				FreeSlot = i;
			}
		}
		if (FreeSlot < 0) {
			return false;//Нет места
		}
		Inv[FreeSlot].TagItem = tag;
		Inv[FreeSlot].Id = id;
		Inv[FreeSlot].CountItems = count;
		return true;
	}

	public bool DeleteitemfromSquade(GameObject squad, int count, int id, string tag) {//Забираем предмет из инвентаря, если его хватает
		InventItem_Class[] Inv = squad.GetComponent<Squade_Scripts>().Inventory;
		for (int i = 0; i < Inv.Length; i++) {
			if (Inv[i].TagItem == tag && Inv[i].Id == id && Inv[i].CountItems >= count) {
				Inv[i].CountItems -= count;
				if (Inv[i].CountItems < 1) {
					Inv[i].TagItem = string.Empty;
					Inv[i].CountItems = 0;
				}
				return true;
			}
		}
		return false;
	}

	public void put_items_to_lootpanel(int id, string tag, GameObject lootPanel, int count) {//Предмет в панель лута
		PanelLoot_scripts pl = lootPanel.GetComponent<PanelLoot_scripts>();
		int FreeSlot = -1;
		for (int i = 0; i < pl.ArrayItemsIncorpse.Length; i++) {
			if (pl.ArrayItemsIncorpse[i].TagItem == tag && pl.ArrayItemsIncorpse[i].Id == id) {
				pl.ArrayItemsIncorpse[i].CountItems += count;
				return;
			}
			if (FreeSlot < 0 && pl.ArrayItemsIncorpse[i].TagItem == string.Empty) {
				FreeSlot = i;
			}
		}
		if (FreeSlot < 0) {//Нет пустой ячейки - добавляем
			FreeSlot = pl.ArrayItemsIncorpse.Length;
			System.Array.Resize(ref pl.ArrayItemsIncorpse, FreeSlot + 1);
			pl.ArrayItemsIncorpse[FreeSlot] = new InventItem_Class();
		}
		pl.ArrayItemsIncorpse[FreeSlot].TagItem = tag;
		pl.ArrayItemsIncorpse[FreeSlot].Id = id;
		pl.ArrayItemsIncorpse[FreeSlot].CountItems = count;
	}

	public void UseItems(GameObject squad, int idItem, GameObject target) {//Используем экипировку (target - аномалия или null)
		Equip_Class eq = Loader.itmc.all_equip[idItem];
		Squade_Scripts sc = squad.GetComponent<Squade_Scripts>();
		switch (eq.Addtag) {
			case "detector"://Ищем артефакты в аномалии рядом
				if (!sc.FingArt) {
					GameObject fa = Instantiate(Prefab_FindArt);
					fa.transform.SetParent(Loader.lngc.MapCnvs);
					fa.transform.localScale = new Vector3(1f, 1f, 1f);
					for (int i = 0; i < sc.Warriors.Length; i++) {
						if (sc.Warriors[i]) {
							fa.transform.position = sc.Warriors[i].transform.position;
							break;
						}
					}
					FindArt_Scripts fs = fa.GetComponent<FindArt_Scripts>();
					fs.ArtMaxPrice = eq.ArtMaxPrice + eq.ArtMaxPrice * up_arhunt / 100;
					fs.SquadeFinder = squad;
					fs.AnomaliesNow = target;
					sc.FingArt = fa;
					fs.rStart();
					play_effect(Loader.Voice.DetectorOpen);
				}
				break;
			default://Аптечки, еда, антирад
				if (eq.add_hp > 0) {
					sc.HealSquade(eq.add_hp);
				}
				sc.Radiation = Mathf.Clamp(sc.Radiation + eq.RadiationAdd, 0, 100);
				sc.Hunger = Mathf.Clamp(sc.Hunger + eq.HungerAdd, 0, 100);
				sc.checkToRad();
				sc.sq_refresh_movespeed();
				break;
		}
	}

	public string GetDescript_Items(int id, string tag) {//Название и свойства предмета
		string res = string.Empty;
		switch (tag) {
			case "Weapon":
				Weapon_Class wc = Loader.itmc.all_weapon[id];
				res = "<color=orange>" + wc.Name + "</color>\n" + Loader.lngc.EventsText[13] + " " + Mathf.Floor(wc.Damage / wc.Speed) + "\n" + Loader.lngc.EventsText[35] + " " + Loader.lngc.EventsText[wc.SpeedClass] + "\n" + Loader.lngc.EventsText[15] + " " + wc.Range + "\n" + Loader.lngc.EventsText[17] + " " + wc.Price + " RUB";
				break;
			case "Armore":
				Armore_Class ac = Loader.itmc.all_armore[id];
				res = "<color=orange>" + ac.Name + "</color>\n" + Loader.lngc.EventsText[5] + " " + ac.Armore + "%\n" + Loader.lngc.EventsText[34] + " " + ac.RadResist + "%\n" + Loader.lngc.EventsText[171] + " " + ac.ArmoreMutant + "%\n" + Loader.lngc.EventsText[17] + " " + ac.Price + " RUB";
				break;
			case "Equip":
				Equip_Class ec = Loader.itmc.all_equip[id];
				res = "<color=orange>" + ec.Name + "</color>";
				if (ec.add_hp != 0) { res += "\n" + Loader.lngc.EventsText[157] + " +" + 5 * ec.add_hp; }
				if (ec.RadiationAdd != 0) { res += "\n" + Loader.lngc.EventsText[69] + " " + ec.RadiationAdd; }
				if (ec.HungerAdd != 0) { res += "\n" + Loader.lngc.EventsText[172] + " " + ec.HungerAdd; }
				res += "\n" + Loader.lngc.EventsText[17] + " " + ec.Price + " RUB";
				break;
			case "Art":
				Artifact_Class art = Loader.itmc.all_artifact[id];
				res = "<color=orange>" + art.Name + "</color>";
				if (art.Arm_added_removed != 0) { res += "\n" + Loader.lngc.EventsText[5] + " " + art.Arm_added_removed + "%"; }
				if (art.Res_added_removed != 0) { res += "\n" + Loader.lngc.EventsText[34] + " " + art.Res_added_removed + "%"; }
				if (art.Mut_armore_added != 0) { res += "\n" + Loader.lngc.EventsText[171] + " " + art.Mut_armore_added + "%"; }
				if (art.Hel_added != 0) { res += "\n" + Loader.lngc.EventsText[157] + " " + art.Hel_added + "/m"; }
				if (art.Rad_added_removed != 0) { res += "\n" + Loader.lngc.EventsText[69] + " " + art.Rad_added_removed + "/m"; }
				if (art.Hun_added_removed != 0) { res += "\n" + Loader.lngc.EventsText[172] + " " + art.Hun_added_removed + "/m"; }
				if (art.WeaponDamage_Aded != 0) { res += "\n" + Loader.lngc.EventsText[174] + " " + art.WeaponDamage_Aded; }
				res += "\n" + Loader.lngc.EventsText[17] + " " + art.Price + " RUB";
				break;
		}
		return res;
	}

	public string GetTaskName(Task_Svcls task) {//Название задания: что и сколько принести
		if (task.TagNeedItem == "Equip") {
			return Loader.itmc.all_equip[task.IdNeedItem].Name + " x" + task.CountNeedItem;
		}
		return Loader.itmc.all_artifact[task.IdNeedItem].Name + " x" + task.CountNeedItem;
	}

	public bool CheckMissionTocomplete(Task_Svcls task, GameObject squad) {//Есть ли у отряда все для задания
		InventItem_Class[] Inv = squad.GetComponent<Squade_Scripts>().Inventory;
		for (int i = 0; i < Inv.Length; i++) {
			if (Inv[i].TagItem == task.TagNeedItem && Inv[i].Id == task.IdNeedItem && Inv[i].CountItems >= task.CountNeedItem) {
				return true;
			}
		}
		return false;
	}
	#endregion
}
