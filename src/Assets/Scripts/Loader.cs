using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public class Loader : MonoBehaviour {//
	public Transform MapCnvs;

	public Transform m_npc_cnt;//m_npc_cnt
	public Transform m_squade_cnt;
	public Transform m_NightObject;

	public GameObject Pref_death_sq;
	public GameObject Prefab_Loot;
	public GameObject Prefab_InfoHelp;
	public GameObject Prefab_LoadScene;

	public GameObject OperationPanel;
	public GameObject BestPanel;
	public GameObject SurvivePanel;
	public GameObject TeamPanel;
	public GameObject prefab_pause;

	public GameObject Pref_MS;
	public GameObject Pref_GameUI;
	public GameObject MS;
	public GameObject GameUI;
	public GameObject MGC;
	public GameObject Items_Prefab;
	public GameObject Prefab_WayPanel;
	public GameObject Prefab_ConfigFast;

	public static MultiplayerGo MlGo=null;
	public static VoicePref_Scripts Voice=null;

	public static List<GroupSave_Class> SaveGameList=new List<GroupSave_Class>();//Список классов группировки (для сохранения в файл)

	public int TimScale=1;//Скорость самой игры 

	public TextAsset nameLocals_rus;
	public TextAsset nameLocals_eng;

	public TextAsset nameItems_rus;
	public TextAsset nameItems_eng;

	public TextAsset nameEvent_rus;
	public TextAsset nameEvent_eng;

	public TextAsset nameNpc_rus;
	public TextAsset nameNpc_eng;

	public TextAsset nameNames_rus;
	public TextAsset nameNames_eng;

	private TextAsset nameLocals;
	private TextAsset nameItems;
	private TextAsset nameEvent;
	private TextAsset nameNpc;
	private TextAsset nameNames;

	public string[] EventsText;//Массив текстов для игры (события)
	public string[] SectorsName;//Массив имен локаций сектора
	public string[] GroupsName;//Массив имен группировок
	private string[] FnameNPC;//Массив первых имен НПС
	private string[] SnameNPC;//Массив вторых имен НПС
	public int IdGroup;//Id выбранной группировки для игры
	public int IdSector;//Id полигона для игры
	public int IdGame;//Id режима игры (сингл/мульти)
	public int IdPackIcon;//Id пака иконок для тактического (настоящего) режима игры
	public int IdPacIcon_M;//Id пака иконок для мульти режима игры
	public int IdLoadWgStat;//Указание, старая это игра или новая
	public int AdInfFCapt;//информационное поле

	public int EnemyMpGroup;//Группа для мультиплеера

	public static Loader lngc=null;
	public static MainScript msc=null;
	public static Items itmc=null;//Массив арты вещей

	public GameObject[] LocalsArray;//Массив локаций сектора
	public GameObject[] ArrayAnomalies;//Массив аномалий сектора
	private GameObject[] ArraySquades;//Массив отрядов сектора

	void Start () {//
		// Time stays at 0 while the scene is wired. Only Start_Game_Enables, reached on the IdGame
		// 1 path, sets it back to 1.
		Time.timeScale=0;//Останавливаем время, чтобы подгрузить все сдержимое для дальнейшей работы
		// Must be set first, because the methods below and other scripts reach this object through
		// Loader.lngc.
		lngc=this;//Создаем ссылку на этот класс
		MapCnvs = GameObject.Find("Map").transform;//Карта сектора
		m_npc_cnt=MapCnvs.Find("m_Npc");//m_npc_cnt
		m_NightObject=MapCnvs.Find("m_NightObjects");//m_NightObjects
		m_squade_cnt=MapCnvs.Find("m_Squades");//m_Squades
		ArrayAnomalies=GameObject.FindGameObjectsWithTag("anomal");//Ищем все аномалии сектора

		Transform LocalsParent=MapCnvs.Find("m_Locals");//Ищем в сцене типа группы
		int count=0;
		// LocalsArray follows the child order under m_Locals. Saves store locals by this index, so
		// that order must stay the same between saving and loading.
		LocalsArray= new GameObject[LocalsParent.childCount];//Создаем массив локаций данного сектора
		foreach (Transform Local in LocalsParent){//Обрабатываем его
			LocalsArray[count]=Local.gameObject;//Добавляем элемент в общий массив
			count++;
		}
		// Integer division by the number of locals: 3000 with 4 locals gives 750, with 7 gives
		// 428. m_Locals needs at least one child.
		AdInfFCapt=3000/count;//Убыстряем время захвата, в зависимости от количества локаций

		IdGroup= PlayerPrefs.GetInt("IdGroup");//Получаем Id группы, которую выбрал игрок
		// Unset PlayerPrefs keys read as 0, so an unset IdGame matches none of the game modes.
		IdGame= PlayerPrefs.GetInt("IdGame");//Получаем Id типа игры 
		IdLoadWgStat= PlayerPrefs.GetInt("wgload");//Получаем указание, старая это игра, или нова
		IdPackIcon= PlayerPrefs.GetInt("icstid");//Получаем указание, какие иконки подгружать для станд игры
		IdPacIcon_M= PlayerPrefs.GetInt("icmid");//Получаем указание, какие иконки подгружать для мульти игры
		

		MS=Instantiate(Pref_MS);//создаем префаб основных сценариев
		GameUI=Instantiate(Pref_GameUI);//создаем префаб для отрисовки основных элементов интерфейса
		GameUI.GetComponent<GameUI_Scripts>().MS=MS;//Даем скрипту интерфейса, ссылку на основной скрипт
		itmc=Items_Prefab.GetComponent<Items>();//Получаем массив всех вещей

		msc=MS.GetComponent<MainScript>();//Берем первичный код
		msc.ui_botpanel_tf=GameUI.GetComponent<GameUI_Scripts>().bot_panel.transform;//Передаем виджет

        // Needs msc and IdGroup, so it must follow both. MGC becomes the player's group,
        // AllGC[IdGroup].
        GetDependence();//Даем всем элементам (группировки, локации, отряды) ссылки на главный сценарий и эелементы, что лежат на сцене

		msc.WaysOnSector=GameObject.FindGameObjectsWithTag("way");//Ищем все пути на свце
		for(int p=0;p<msc.WaysOnSector.Length;p++){//Обрабатываем
			// All ways start hidden; LoadGame and Start_Game_Enables turn on the ones that should
			// be open.
			msc.WaysOnSector[p].SetActive(false);//Выключаем путь
		}

		Voice=msc.Voice.GetComponent<VoicePref_Scripts>();//Берем скрипт голосов

        Camera.main.GetComponent<Camera_Scroll_Scr>().CamEnable();//Запускаем управление камерой

        // Texts must load after LocalsArray, itmc and msc exist. They must also load before
        // CreateNeedGame, which writes history messages from EventsText.
        CreateTextLoad();//Получаем текст для сообщений и ивентов с файла

        CreateNeedGame();//Создаем игру, которую выбрал игрок
    }//

    public void GetDependence()
    {//
        MGC = msc.AllGC[IdGroup];
        msc.MGC = MGC;
    }//

	private void CreateNeedGame(){//Создаем игру, которую выбрал игрок	
		// IdGame 1 is the war-of-groups game, 2 the fast game and 3 multiplayer. Any other value
		// only starts the music.
		if (IdGame == 1)//Если выбрана обычная тактическая игра
        {
            if (IdLoadWgStat == 1)//Если мы выбрали подгрузку игры
            {
                LoadWarGroups();//Загружаем игру старую
            }
            else//Если выбрали войну группировок новую
            {
                CreateNewWarGroupsGame();//Создаем новую игру
            }

            // Runs after the game is built, so BaseLocal is already filled in by
            // Start_Game_Enables.
            CheckToAwailebleGroup();//Проверим, какие группировки можно открывать, как доступные для игры
            msc.CallMutant();//Запускаем выброс
        }

        else if (IdGame == 2)//Если быстрая игра
        {
            // Fast and multiplayer games start with every local unowned and without NPCs.
            ClearAlllocal();//Очищаем поле сектора
            GameObject go = Instantiate(Prefab_ConfigFast);
            go.GetComponent<FG_Config_Panel>().Enable_Panel();
        }
        else if (IdGame == 3)//Если мультиплеер
        {
            ClearAlllocal();//Очищаем поле сектора
            GameObject go = Instantiate(msc.Pref_MultiplayergGo);
            MlGo = go.GetComponent<MultiplayerGo>();//Получаем сценарий МП
        }

        msc.Play_Music_Background();
    }

    private void CheckToAwailebleGroup()
    {//Проверим, какие группировки можно открывать, как доступные для игры
        for (int c = 0; c < msc.AllGC.Length; c++)//Обработаем
        {
            if (msc.AllGC[c].GetComponent<Groups_Scripts>().BaseLocal)//Если у группировки есть база
            {
                // Every other group with a base that is still closed is opened once and announced
                // in the history. The player's own group is skipped.
                if (msc.AllGC[c].GetComponent<Groups_Scripts>().Open == 0 && c != IdGroup)
                {
                    msc.AllGC[c].GetComponent<Groups_Scripts>().Open = 1;
                    msc.Add_New_Message_in_Histroy(lngc.EventsText[227] + " " + msc.AllGC[c].GetComponent<Groups_Scripts>().RpNameGroups + ". " + lngc.EventsText[228]);                   
                }
            }
        }
    }

	private void LoadWarGroups(){//Загружаем старую игру
		LoadGame(true);//Загружаем сохранение, а также подгрузим характеристики именные
        // Group 10 is the player-made group. Its names, icons and relations come from PlayerPrefs,
        // not from the save file.
        if (IdGroup == 10) //Если игрок юзает свою группировку
        {
            load_my_group_data();//Подргузим данные по ней из файла
        }

        Start_Game_Enables();//Подгружаем все объекты, и отрисовываем, как им приказал игрок

		if(MGC.GetComponent<Groups_Scripts>().BaseLocal){//Если у той группировки, которой мы играем, есть база
			Camera.main.GetComponent<Camera_Scroll_Scr>().LookAtObject(MGC.GetComponent<Groups_Scripts>().BaseLocal.transform);//Устанавливаем камеру на ее базу
		}
	}
	
	private void CreateNewWarGroupsGame(){//Создаем новую игру
        // There is one save file per group id, e.g. IdGroup 3 gives "/Wg_sys_3.sgf" under
        // persistentDataPath.
        string filePath = "/Wg_sys_" + IdGroup+".sgf";
		if(File.Exists(Application.persistentDataPath + filePath)) //Если есть файл сохранения в директории
        {  
			// Starting a new game discards the old save for this group.
			File.Delete(Application.persistentDataPath + filePath);//Удаляем его
		}

		PlayerPrefs.SetString("SaveFilePath",filePath);//Записываем пути с файлом сохранения
		int timegame=PlayerPrefs.GetInt("wgngtime");

		GroupSave_Class.CurCls=new GroupSave_Class();//Обнуляем и делаем новый класс
		GroupSave_Class.CurCls.hh=timegame;//Запишем часы
		GroupSave_Class.CurCls.mm=0;//Запишем минуты
		msc.hh=timegame;//Запишем часы
		msc.mm=0;//Запишем минуты
		GroupSave_Class.CurCls.lastsectorplay=IdSector;
		SaveGameList.Clear ();//Очищаем список
		SaveGameList.Add(GroupSave_Class.CurCls);//Добавляем класс для сохранения
		
		// A minimal save holding just the clock and sector is written now, because SaveGame only
		// writes when the file already exists.
		BinaryFormatter binaryFormatter = new BinaryFormatter ();//Подгружаем двоичный форматер для реализации сохранения
		FileStream file = File.Create(Application.persistentDataPath + filePath);//Создаем в директории файл с данным сохранением
		binaryFormatter.Serialize (file, SaveGameList);//Записываем в файл список сохранения
		file.Close();//Закрываем файл


        // Relations are reset before Start_Game_Enables, so bots created there start from the
        // defaults.
        msc.load_default_groups_relatives();//Загружаем отношения группировок на начало игры
        
        if (IdGroup == 10) //Если игрок юзает свою группировку
        {
            load_my_group_data();//Подргузим данные по ней из файла
        }

        Start_Game_Enables();//Подгружаем все объекты, и отрисовываем, как им приказал игрок

        msc.Create_Legend_Squade(IdGroup);//Создаем группу юнитов для рыночного отряда игрока
        // Every group that got a Bot_gc_Scripts in Start_Game_Enables also gets a legend squad.
        for (int p = 0; p < msc.AllGC.Length; p++)//Обработаем группировки, чтобы для тех, кто ботает, создать рыночные отряды
        {
            if (msc.AllGC[p].GetComponent<Bot_gc_Scripts>())//Если данная группировка ботается
            {
                msc.Create_Legend_Squade(p);//Создаем для нее группу юнитов для рыночного отряда игрока
            }
        }
        SaveGame();//Сохраняемся чтобы после мгновенного пересоздания игры, разведка не создавала себя же
    }

	public void Press_loadGame_Game(){//Кнопка загрузки игры
		if(LoadGame(true)){//Загружаем

		}
	}

	public void Press_Save_Game(){//Кнопка сохранения игры
		if(SaveGame()){//Сохраняем

		}
	}

	public bool SaveGame(){//Метод сохранения файла
		string filePath = "/Wg_sys_" + IdGroup+".sgf";
		bool Access = false;//Доступ разрешен для сохранения

		// With no save file nothing is written and false is returned; CreateNewWarGroupsGame
		// creates the file first.
		if(File.Exists(Application.persistentDataPath + filePath)) //Если есть файл сохранения в директории
        {

			GroupSave_Class.CurCls.lastsectorplay=lngc.IdSector;
			GroupSave_Class.CurCls.hh=msc.hh;
			GroupSave_Class.CurCls.mm=msc.mm;

			GroupSave_Class.CurCls.other_mission_complete=msc.other_mission_complete;
			GroupSave_Class.CurCls.GlobalInfluence=msc.GlobalInfluence;

			// Sector data is indexed by IdSector, so ArraySector must already hold a slot for this
			// sector.
			GroupSave_Class.CurCls.ArraySector[IdSector].Sector_Influence=msc.SectorInfluence;//Сохраняемся в текущем секторе
			GroupSave_Class.CurCls.ArraySector[IdSector].IdSector=IdSector;//Даем Id Сектора
			GroupSave_Class.CurCls.ArraySector[IdSector].warriorinsector= MGC.GetComponent<Groups_Scripts>().WarriorInSector;//Запишем кол-во воинов в группировке
			GroupSave_Class.CurCls.ArraySector[IdSector].sector_captured = msc.ThisSectorCaptured;
			GroupSave_Class.CurCls.up_arhunt = msc.up_arhunt;
			GroupSave_Class.CurCls.up_art_price = msc.up_art_price;
			GroupSave_Class.CurCls.up_attacking = msc.up_attacking;
			GroupSave_Class.CurCls.up_capturing = msc.up_capturing;
			GroupSave_Class.CurCls.up_defence_tactic = msc.up_defence_tactic;
			GroupSave_Class.CurCls.up_loot_chance = msc.up_loot_chance;
			GroupSave_Class.CurCls.up_muthunt = msc.up_muthunt;
			GroupSave_Class.CurCls.up_sale_percent = msc.up_sale_percent;
			
			for(int r=0;r<msc.ArrayMyTask.Length;r++){//Запишем все влияния на игрока от разных объектов
				GroupSave_Class.CurCls.ArrayTask[r]=msc.ArrayMyTask[r];
			}

			GroupSave_Class.CurCls.ArrayGroups=new Groups_Svcls[msc.AllGC.Length];//Запишем новую карту информации для сейва о группировках

			for(int l=0;l<msc.AllGC.Length;l++){
				 	GroupSave_Class.CurCls.ArrayGroups[l]=new Groups_Svcls(); 
                    // Slots are indexed by each group's own IdGroup, not by its position in AllGC.
                    GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].money= msc.AllGC[l].GetComponent<Groups_Scripts>().money;//Передаем кол-во денег для группы 
                    GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].level= msc.AllGC[l].GetComponent<Groups_Scripts>().LevelGroup;//Передаем уровень для группы 
                    GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].expirence= msc.AllGC[l].GetComponent<Groups_Scripts>().Exp;//Передаем опыт группы для группы 
					GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].RelToTrader= msc.AllGC[l].GetComponent<Groups_Scripts>().RelToTrader;//Передадим отношение к торгашу			  
                    GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].Relatives=new int[msc.AllGC.Length]; 
					GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].Relatives=msc.AllGC[l].GetComponent<Groups_Scripts>().Relative; 
                    GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[l].GetComponent<Groups_Scripts>().IdGroup].Open= msc.AllGC[l].GetComponent<Groups_Scripts>().Open;//Передаем открытие группы 	
			}

            for (int s = 0; s < LocalsArray.Length; s++)//Запишем локации
            {
                // Locals are stored by LocalsArray index, and LoadGame reads them back in the same
                // order.
                GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[s].IdGroupCapturer=LocalsArray[s].GetComponent<Local_Scripts>().IdGpCapture;//Запишем захватчика
                GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[s].IdLocal = LocalsArray[s].GetComponent<Local_Scripts>().LocalId;//Запишем код Id для локации
                GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[s].idopen = LocalsArray[s].GetComponent<Local_Scripts>().Status;//Имеет возможность быть открытым или нет
                // Only whether secrets exist is kept. On load a 0 clears the local's secrets, and
                // a 1 leaves the scene's list as it is.
                if (LocalsArray[s].GetComponent<Local_Scripts>().array_Secret.Length>0)//Если локация имеет тайники
                {
                    GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[s].HaveSecret = 1;
                }
                else//Если не имеет
                {
                    GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[s].HaveSecret = 0;
                }
            }

			for(int aa=0;aa<ArrayAnomalies.Length;aa++){//Записываем аномалии
				GroupSave_Class.CurCls.ArraySector[IdSector].ArrayAnomalies[aa].Artifact_have= ArrayAnomalies[aa].GetComponent<Anomalies_Scripts>().ArtHave;//Передадим инфу по артефактам
			}

			// One status per WaysOnSector entry is written: 1 for active, 0 for hidden.
			GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay=new Way_Svcls[msc.WaysOnSector.Length];//Записывает пути

            for(int aa=0;aa< msc.WaysOnSector.Length;aa++){
					GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay[aa]=new Way_Svcls();
					if(msc.WaysOnSector[aa].activeSelf){
						GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay[aa].status=1;//Запишем открытие
					}else{
						GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay[aa].status=0;//Запишем закрытие
					}				 
			}

            ArraySquades= GameObject.FindGameObjectsWithTag("squade");//запишем состав отрядов
			GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade=new Squade_SectorSvcls[ArraySquades.Length];//Запишем список всех отрядов на карте
            for (int p=0;p<ArraySquades.Length;p++){
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p]=new Squade_SectorSvcls();//Выделяем память под класс карты
                GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].NameSquade= ArraySquades[p].GetComponent<Squade_Scripts>().PlNameSq;
                GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Radiation= ArraySquades[p].GetComponent<Squade_Scripts>().Radiation;
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Hunger= ArraySquades[p].GetComponent<Squade_Scripts>().Hunger;
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].GroupId= ArraySquades[p].GetComponent<Squade_Scripts>().GroupId;
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].ArtArray=ArraySquades[p].GetComponent<Squade_Scripts>().ArtArray;
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Adids=ArraySquades[p].GetComponent<Squade_Scripts>().Adids;

				int pp=0;//счетчик для массива иневторя
				int LenInv=0;
				// Empty slots (empty TagItem) are dropped. A first pass counts the filled ones to
				// size the array, e.g. 3 filled out of 10 gives length 3.
				for(int ph=0;ph< ArraySquades[p].GetComponent<Squade_Scripts>().Inventory.Length;ph++){//Сначала определим размерность массива
					if(ArraySquades[p].GetComponent<Squade_Scripts>().Inventory[ph].TagItem!=string.Empty){
						LenInv++;
					}
				}
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Inventory=new InventItem_Class[LenInv];
				for(int via=0;via<ArraySquades[p].GetComponent<Squade_Scripts>().Inventory.Length;via++){//Обрабатываем
					if(ArraySquades[p].GetComponent<Squade_Scripts>().Inventory[via].TagItem!=string.Empty){
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Inventory[pp]=new InventItem_Class();
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Inventory[pp]=ArraySquades[p].GetComponent<Squade_Scripts>().Inventory[via];
						pp++;
					}
				}

                // Warriors are compacted the same way, but IdWarrior keeps each one's original
                // slot so loading can put it back.
                int Len_war = 0;//счетчик для массива бойцов
                for (int pa = 0; pa < ArraySquades[p].GetComponent<Squade_Scripts>().Warriors.Length; pa++)//Обработаем бойцов
                {//Сначала определим размерность массива для бойцова
                    if (ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa])
                    {
                        Len_war++;
                    }
                }
				GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors=new Warrior_SquadeSectorSvcls[Len_war];
                int r_index = 0;
                for (int pa=0;pa< ArraySquades[p].GetComponent<Squade_Scripts>().Warriors.Length;pa++){//Обрабатываем бойцов
					if(ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa]){//Если такой боец есть
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index]=new Warrior_SquadeSectorSvcls();
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].xpos = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<RectTransform>().anchoredPosition.x;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].ypos = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<RectTransform>().anchoredPosition.y;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].Health = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().Health;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].Index_Weapon = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().Index_Weapon;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].Index_Armore = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().Index_Armore;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].IdRank = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().IdRank;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].IdWarrior = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().IdWarrior;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].NameWarrior = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().NameWarrior;
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].xpos_move = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().MovePosition.x;
						// MovePosition is a ground-plane target: its z is stored in ypos_move and
						// restored to z.
						GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p].Warriors[r_index].ypos_move = ArraySquades[p].GetComponent<Squade_Scripts>().Warriors[pa].GetComponent<Warrior_Scripts>().MovePosition.z;
						r_index++;						
					}
				}
			}

		
			SaveGameList.Clear ();//Очищаем список
			SaveGameList.Add(GroupSave_Class.CurCls);//Добавляем класс для сохранения
			
			BinaryFormatter binaryFormatter = new BinaryFormatter ();//Подгружаем двоичный форматер для реализации сохранения
			// File.Create overwrites the existing file with the full state.
			FileStream file = File.Create(Application.persistentDataPath + filePath);//Создаем в директории файл с данным сохранением                
			binaryFormatter.Serialize (file, SaveGameList);//Записываем в файл список сохранения
			file.Close();//Закрываем файл
		
			Access = true;//Доступ разрешен
		}


		if(Access){
			return true;//Если доступ разрешен
		}else
        {
			return false;//Если запрещен
		}
	}

	public bool LoadGame(bool LoadLocal=true){//Метод загрузки файла
		string filePath = "/Wg_sys_" + IdGroup+".sgf";
		bool Access = false;//Доступ разрешен для загрузки игры
		// 999 means there is no previous local. The key is read here because it is deleted at the
		// end of this method.
		int PrewLocId = 999;

		if(PlayerPrefs.HasKey("PrewLocal")){
			PrewLocId = PlayerPrefs.GetInt("PrewLocal");
		}
	
		if(File.Exists(Application.persistentDataPath + filePath)) //Если есть файл сохранения в директории
        {			
			BinaryFormatter binaryFormatter = new BinaryFormatter ();//Подгружаем двоичный форматер для реализации загрузки
			FileStream file = File.Open(Application.persistentDataPath + filePath, FileMode.Open);//Открываем в директории файл с данным сохранением
			try {
				// The finally block closes the file even when deserializing throws.
				SaveGameList = (List<GroupSave_Class>)binaryFormatter.Deserialize(file);//Десериализуем список
			} finally {
				file.Close();//Закрываем файл 
			}
			
			// After the loop CurCls is the last entry; SaveGame always writes a list of one.
			foreach(GroupSave_Class gc in SaveGameList){//Обрабатываем список сохранения
				GroupSave_Class.CurCls=gc;//Даем статической переменной ссылку на текущий класс
			}

            // A save taken in another sector keeps the group data but not this sector's ways,
            // locals and squads. The sector is seeded by create_enemy_presence instead.
            if (GroupSave_Class.CurCls.ArraySector[IdSector].IdSector != IdSector)
            {//Если не совпадают локации
                LoadLocal = false;//Не грузим локации
            }

            msc.hh=GroupSave_Class.CurCls.hh;
			msc.mm=GroupSave_Class.CurCls.mm;
			msc.other_mission_complete=GroupSave_Class.CurCls.other_mission_complete;

			msc.SectorInfluence=GroupSave_Class.CurCls.ArraySector[IdSector].Sector_Influence;//Загружаемся в текущем секторе
			msc.GlobalInfluence=GroupSave_Class.CurCls.GlobalInfluence;
			msc.ThisSectorCaptured=GroupSave_Class.CurCls.ArraySector[IdSector].sector_captured;

			msc.up_arhunt=GroupSave_Class.CurCls.up_arhunt;
			msc.up_art_price=GroupSave_Class.CurCls.up_art_price;
			msc.up_attacking=GroupSave_Class.CurCls.up_attacking;
			msc.up_capturing=GroupSave_Class.CurCls.up_capturing;
			msc.up_defence_tactic=GroupSave_Class.CurCls.up_defence_tactic;
			msc.up_loot_chance=GroupSave_Class.CurCls.up_loot_chance;
			msc.up_muthunt=GroupSave_Class.CurCls.up_muthunt;
			msc.up_sale_percent=GroupSave_Class.CurCls.up_sale_percent;
			for(int r=0;r<GroupSave_Class.CurCls.ArrayTask.Length;r++){//Запишем все влияния на игрока от разных объектов
				msc.ArrayMyTask[r]=GroupSave_Class.CurCls.ArrayTask[r];
			}
			for(int r=0;r<GroupSave_Class.CurCls.ArrayGroups.Length;r++){//Запишем данные группировок
				msc.AllGC[r].GetComponent<Groups_Scripts>().money= GroupSave_Class.CurCls.ArrayGroups[msc.AllGC[r].GetComponent<Groups_Scripts>().IdGroup].money;//Запишем деньги группы
				msc.AllGC[r].GetComponent<Groups_Scripts>().Relative = GroupSave_Class.CurCls.ArrayGroups[r].Relatives;//Запишем группировке отношеня к другим фракциям
				msc.AllGC[r].GetComponent<Groups_Scripts>().Open = GroupSave_Class.CurCls.ArrayGroups[r].Open;//Запишем открытие группировки
                msc.AllGC[r].GetComponent<Groups_Scripts>().LevelGroup = GroupSave_Class.CurCls.ArrayGroups[r].level;//Запишем уровень группировки
                msc.AllGC[r].GetComponent<Groups_Scripts>().Exp = GroupSave_Class.CurCls.ArrayGroups[r].expirence;//Запишем опыт группировки
				msc.AllGC[r].GetComponent<Groups_Scripts>().RelToTrader = GroupSave_Class.CurCls.ArrayGroups[r].RelToTrader;//Запишем отношение к торгашу
			}		

			if(LoadLocal){//Если мы хотим подгрузить локации 
				// Saved way states are matched to WaysOnSector by index.
				for(int p=0;p<GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay.Length;p++){
					if(GroupSave_Class.CurCls.ArraySector[IdSector].ArrayWay[p].status==1){//Если пути были активны
						msc.WaysOnSector[p].SetActive(true);//Включаем пути
					}else{
						msc.WaysOnSector[p].SetActive(false);//Выключаем пути
					}					
				}
                for (int p = 0; p < ArrayAnomalies.Length; p++)//Записываем аномалии
                {
                    ArrayAnomalies[p].GetComponent<Anomalies_Scripts>().ArtHave = GroupSave_Class.CurCls.ArraySector[IdSector].ArrayAnomalies[p].Artifact_have;//Передадим инфу по артефактам
                }
                for (int p=0;p<LocalsArray.Length;p++){//Загружаем локации				
					LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture= GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[p].IdGroupCapturer;
					LocalsArray[p].GetComponent<Local_Scripts>().Status = GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[p].idopen;//Имеет возможность быть открытым или нет
					if(GroupSave_Class.CurCls.ArraySector[IdSector].ArrayLocals[p].HaveSecret==0){//Если на локации тайников нет
						LocalsArray[p].GetComponent<Local_Scripts>().array_Secret = new InventItem_Class[0];//Ставим, что тайников нет, очищаем список
					}
				}
				for (int p=0;p<GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade.Length;p++){//Обрабатываем отряды
					Instance_Squade_from_load(GroupSave_Class.CurCls.ArraySector[IdSector].ArraySquade[p]);//Создаем отряд в избранном секторе, с той группировкой и с тем составом, что был записан в файле
				}//
			} else {
				create_enemy_presence();
			}			

			Access = true;//Доступ разрешен
		}


		// Runs even without a save file. Squads carried from the previous local are placed, the
		// key is removed so this happens once, and the result is saved at once.
		if(PlayerPrefs.HasKey("PrewLocal")){
			LoadDontDestroysSquads(PrewLocId);
			PlayerPrefs.DeleteKey("PrewLocal");
			SaveGame();
		}

		if(Access){
			return true;//Если доступ разрешен
		}else{
			return false;//Если запрещен
		}
	}

	void create_enemy_presence(){//создаем поведение мирков к расе
		// Starting money grows with the player's level: level 3 gives 20000 + 5000 * 3 = 35000.
		int aStartmoney = 20000 + 5000 * MGC.GetComponent<Groups_Scripts>().LevelGroup;//Подкидываем игроку бабки
		int IdEnemyGroup = 999;
		for (int p = 0; p < LocalsArray.Length; p++)
		{//Обрабатываем локации, ищем тех, кто присоседился с игроком
			// 999 marks an unowned local.
			if (LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture != 999)//Если не ничья локация
			{
				// The owner of the first captured local whose GetRelSq is 2 is chosen. If none
				// qualifies, random groups are tried below.
				if (msc.GetRelSq(LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture) == 2)
				{//Если у нас с ним aliffe отношения
					IdEnemyGroup = LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture;
					msc.AllGC[IdEnemyGroup].GetComponent<Groups_Scripts>().money = aStartmoney;//Подкидываем игроку бабки
					break;
				}
			}
		}
		
		if (IdEnemyGroup == 999)
		{//Если нет союзных локаций
			while (IdEnemyGroup == 999)
			{//Попытаемся выбрать рандомную группировку
				int rr = Random.Range(0, msc.AllGC.Length);//Создаем рандомное число
				if (msc.GetRelSq(rr) == 2)
				{//Если у нас с ним aliffe отношения
					IdEnemyGroup = rr;
					msc.AllGC[IdEnemyGroup].GetComponent<Groups_Scripts>().money = aStartmoney;//Подкидываем игроку бабки
					break;
				}
			}
		}

		if (IdEnemyGroup != 999)
		{//Если группировка нашлась, то займем ей часть локаций

			for (int p = 0; p < LocalsArray.Length; p++)
			{//Обрабатываем локации, ищем тех, кто присоседился с игроком
				if (LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture == 999)
				{//Если ничья локация
					// The first unowned local found becomes the chosen group's base when it has
					// none.
					if (msc.AllGC[IdEnemyGroup].GetComponent<Groups_Scripts>().BaseLocal == null)
					{//Если у группировки нет базы
						msc.set_new_base(IdEnemyGroup, LocalsArray[p].GetComponent<Local_Scripts>().LocalId, false);//Укажем базу для группировки именно этого типа
					}

					// Each unowned local has a 60% chance of being taken by that group
					// (Random.value above 0.4).
					if (Random.value > 0.4f)
					{
						LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture = IdEnemyGroup;//Пусть захватит локацию полюбому
						LocalsArray[p].GetComponent<Local_Scripts>().Status = 1;
					}
				}
			}
		}
	}

	void LoadDontDestroysSquads(int PrewLocId){//
		// Falls back to the first way when none leads to PrewLocId, so at least one way must
		// exist.
		GameObject TrueWay = msc.WaysOnSector[0];//Первый путь возьмем якобы
		for (int p=0;p<msc.WaysOnSector.Length;p++){
			if(msc.WaysOnSector[p].GetComponent<Way_Scripts>().IdNextLocal==PrewLocId){
				TrueWay=msc.WaysOnSector[p];//Берем путь, что указывает на только что освобожденную точку
				break;
			}
		}

		GameObject[] ddonloadsq=GameObject.FindGameObjectsWithTag("ddonload");//Заберем объекты
		for (int p=0;p<ddonloadsq.Length;p++){
			if(ddonloadsq[p]){
				// Retagging to squade lets SaveGame and the interaction panel find these squads by
				// tag.
				ddonloadsq[p].tag="squade";
				ddonloadsq[p].transform.SetParent(m_squade_cnt);//Переносим отряд в нужную группу для далнейшей работы
				ddonloadsq[p].transform.localScale=new Vector3(1f, 1f, 1f);
				ddonloadsq[p].transform.position=new Vector3(0f,0f,0f);//Ставим отряд в стандартные координаты

				for(int h=0;h<ddonloadsq[p].GetComponent<Squade_Scripts>().Warriors.Length;h++){//Обрабатываем и отрсисовываем бойцов
					if(ddonloadsq[p].GetComponent<Squade_Scripts>().Warriors[h]){
						// Carried warriors count toward the player's group size in this sector.
						msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector++;//Добавляем воина в размер группировки
						// Each warrior lands within ±0.3 of the way on x and z, and the squad is
						// then sent to within ±0.2 of it.
						ddonloadsq[p].GetComponent<Squade_Scripts>().Warriors[h].GetComponent<RectTransform>().anchoredPosition3D=TrueWay.GetComponent<RectTransform>().anchoredPosition3D+new Vector3(Random.Range(-0.3f,0.3f),0,Random.Range(-0.3f,0.3f));//Бойцы стартуют там же, где и сам отряд
						ddonloadsq[p].GetComponent<Squade_Scripts>().Warriors[h].GetComponent<Warrior_Scripts>().GC=MGC;//Запишем принадлежность воина к группировке
						ddonloadsq[p].GetComponent<Squade_Scripts>().Warriors[h].SetActive(true);//Включаем

					}
				}
				ddonloadsq[p].GetComponent<Squade_Scripts>().SquadeMoveStart(TrueWay.GetComponent<RectTransform>().transform.position+new Vector3(Random.Range(-0.2f,0.2f),0,Random.Range(-0.2f,0.2f)));//Отпавим путь
			}
		}
	}//

	public void Instance_Squade_from_load(Squade_SectorSvcls newsq){//Создаем отряд в избранном секторе, с той группировкой и с тем составом, что был записан в файле
		GameObject go=Instantiate(msc.Prefab_Squade);//Создаем префаб
		go.transform.SetParent(m_squade_cnt.transform);//Создаем внутри группы объекта с названием сектора
		go.transform.rotation=new Quaternion(0f,0f,0f,0f);//Ставим его нулевую поворотность
		go.transform.localScale=new Vector3(1f, 1f, 1f);//Нулевый скейлинг
		go.GetComponent<RectTransform>().anchoredPosition3D=new Vector3(0f,0f,0f);//Ставим в стандартные координаты
		go.GetComponent<Squade_Scripts>().GroupId=newsq.GroupId;//Даем принадлежность к группировке
		go.GetComponent<Squade_Scripts>().PlNameSq=newsq.NameSquade;//Даем имя отряду
		go.GetComponent<Squade_Scripts>().Hunger=newsq.Hunger;//Даем голод
		go.GetComponent<Squade_Scripts>().Radiation=newsq.Radiation;//Даем радиоацию
		go.GetComponent<Squade_Scripts>().ArtArray=newsq.ArtArray;//Даем количество артефактов
		go.GetComponent<Squade_Scripts>().Adids=newsq.Adids;//Даем наемность	
		go.GetComponent<Squade_Scripts>().RelSq = msc.GetRelSq(newsq.GroupId);//Назначаем отношение к отряду
		// The prefab inventory is emptied first, then saved items fill the first slots. The prefab
		// inventory must be at least as long as the saved one.
		for(int p=0;p<go.GetComponent<Squade_Scripts>().Inventory.Length;p++){//Очищаем инвентарь
			go.GetComponent<Squade_Scripts>().Inventory[p].TagItem=string.Empty;
		}

		for(int p=0;p<newsq.Inventory.Length;p++){//Заберем нужные элементы
			go.GetComponent<Squade_Scripts>().Inventory[p]=newsq.Inventory[p];
		}

        for (int p=0;p< newsq.Warriors.Length;p++){//Обрабатываем, отрисовываем и дополняем состав отряда
			// IdWarrior puts each warrior back into its original slot, so gaps between slots stay
			// as they were.
			int index=newsq.Warriors[p].IdWarrior;//Возьмем Id бойца
			msc.AllGC[newsq.GroupId].GetComponent<Groups_Scripts>().WarriorInSector++;
			go.GetComponent<Squade_Scripts>().Warriors[index]=Instantiate(msc.Prefab_Warrior);//Создаем префаб бойца
			go.GetComponent<Squade_Scripts>().Warriors[index].transform.SetParent(go.transform);//Создаем внутри группы объекта
			go.GetComponent<Squade_Scripts>().Warriors[index].transform.localScale=new Vector3(1f, 1f, 1f);//Нулевый скейлинг
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().SquadeCore=go;//Даем ссылку на группу
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().IdRank=newsq.Warriors[p].IdRank;//Даем Id класса воина для дальнейшей корректировки
            go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().IdWarrior=index;//Даем Id воина для дальнейшей корректировки
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().IdGroups=newsq.GroupId;//Даем Id группировки, чтобы потом по нему дать цвет
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().Index_Weapon=newsq.Warriors[p].Index_Weapon;//Даем индекс оружия бойцу
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().Index_Armore=newsq.Warriors[p].Index_Armore;//Даем индекс экипировки бойцу
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().Health=newsq.Warriors[p].Health;//Даем здоровье бойца

			Image WarContur=go.GetComponent<Squade_Scripts>().Warriors[index].transform.Find("wc").GetComponent<Image>();//Заберем контур для бойца
			WarContur.color=msc.GetColorToActor( newsq.GroupId);//Получим цвет, что основывается на группе	
            // Saved warriors are in slot order, so the lowest-slot warrior gets the commander
            // outline.
            if (p > 0) {
                WarContur.sprite = msc.Ic_sq_default_warrior;
            }else {
                WarContur.sprite = msc.Ic_sq_commander_warrior;
            }

			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<RectTransform>().anchoredPosition3D=new Vector3(newsq.Warriors[p].xpos,newsq.Warriors[p].ypos,0f);//Кладем в те же координаты
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().MovePosition=new Vector3(newsq.Warriors[p].xpos_move,0f,newsq.Warriors[p].ypos_move);//Даем воину таргет
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().NameWarrior=newsq.Warriors[p].NameWarrior;//Даем имя бойца			
			go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().IconNPC=msc.AllGC[newsq.GroupId].GetComponent<Groups_Scripts>().ArrayWarrior[ newsq.Warriors[p].IdRank].ArrayIcon[lngc.IdPackIcon];

			// Mercenary squads (Adids 1) show the mercenary icon instead of the rank icon.
			if(newsq.Adids==1){//В случае с наемным отрядом
				go.GetComponent<Squade_Scripts>().Warriors[index].GetComponent<Warrior_Scripts>().IconNPC=msc.MercIcon;
			}
		}
		// Called once all warriors are placed, so the squad is rebuilt from the loaded state.
		go.GetComponent<Squade_Scripts>().activate_squade();//Вызываем построение (обновление) отряда для совпадения с загруженным 				
	}
	
	private void ClearAlllocal(){//Чистим все локации
		for (int p = 0; p < LocalsArray.Length; p++)
        {//Обработаем
            // 999 marks the local as unowned, matching the checks elsewhere.
            LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture = 999;//Очистим
            LocalsArray[p].GetComponent<Local_Scripts>().Status = 0;//Откроем
            LocalsArray[p].GetComponent<Local_Scripts>().Base = 0;//Уберем базы
            foreach (GameObject gg in LocalsArray[p].GetComponent<Local_Scripts>().Npc_on_local)//Обрабатываем НПС
            {
                if (gg)
                {//Убиваем
                    Destroy(gg.gameObject);
                }
            }
        }
	}

    public void Start_Game_Enables(int BotIdChar=0){//Приводим все в порядок (был вынесен из отдельных скриптов, чтобы в случае некорректной загрузки и создания новой игры, не запускались элементы)
        for (int p = 0; p < LocalsArray.Length; p++)
        {//Обработаем
            LocalsArray[p].SetActive(true);//Включаем
            if (LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture != 999)
            {//Если это не ничья группа
                int Idclub = LocalsArray[p].GetComponent<Local_Scripts>().IdGpCapture;
                // LocalCapture is added to, not reset, so each call counts the captured locals
                // again.
                msc.AllGC[Idclub].GetComponent<Groups_Scripts>().LocalCapture++;//Добавим локации в захват

                if (LocalsArray[p].GetComponent<Local_Scripts>().Base == 1)
                {//Если локация является базой для группировки
                    msc.AllGC[Idclub].GetComponent<Groups_Scripts>().BaseLocal = LocalsArray[p];//Передаем ссылку на базу

                    // Every base owner other than the player gets one bot controller, and an
                    // existing one is kept.
                    if (Idclub != IdGroup && msc.AllGC[Idclub].GetComponent<Bot_gc_Scripts>() == null)
                    {//Если данная группировка не ваша, создадим ей ботинку
                        msc.AllGC[Idclub].AddComponent <Bot_gc_Scripts>().Idcharacter=BotIdChar;
                    }
                }
                // In the war-of-groups game, a player-owned local's way is reopened if it was off.
                if (LocalsArray[p].GetComponent<Local_Scripts>().Way && IdGame == 1 && Idclub == IdGroup && !LocalsArray[p].GetComponent<Local_Scripts>().Way.activeSelf)
                {//Если локация имеет путь и он в не активном состоянии находится (этот пункт написан для предотвращения коррекции пути, который отключили)
                 
                    LocalsArray[p].GetComponent<Local_Scripts>().Way.SetActive(true);//Откроем путь
                }
            }
            LocalsArray[p].GetComponent<Local_Scripts>().GetColor();//Получим цвет

        }

        msc.CheckToChangeDayNight(false);
        m_npc_cnt.gameObject.SetActive(true);//Похоже, костыль. включаем НПС

        msc.ReloadPrice_Warrior();//Обновим цены на воинов группировок
        // Ends the pause set in Start.
        Time.timeScale = 1;
    }//

    private void CreateTextLoad()
    {//загружаем запись извлеченную из различных язык пакетов
        // 0 selects the Russian texts and 1 the English ones; only these two values are handled.
        switch (PlayerPrefs.GetInt("Lang_wgr"))
        {
            case 0:
                nameLocals = nameLocals_rus;
                nameItems = nameItems_rus;
                nameEvent = nameEvent_rus;
                nameNpc = nameNpc_rus;
                nameNames = nameNames_rus;
                break;
            case 1:
                nameLocals = nameLocals_eng;
                nameItems = nameItems_eng;
                nameEvent = nameEvent_eng;
                nameNpc = nameNpc_eng;
                nameNames = nameNames_eng;
                break;
        }

        // EventsText[n] is line n of the events file, counted from 0, so inserting a line shifts
        // every index used across the game.
        EventsText = nameEvent.text.Split('\n');//Получаем массив всех текстов для игры
        string[] str0 = nameLocals.text.Split('\n');//найдем стринг с именами локаций
        // Line IdSector of the locals file holds that sector's local names separated by '&',
        // indexed by LocalId.
        string[] str2 = str0[IdSector].Split('&');//Создадим массив с именами локаций
        for (int t = 0; t < LocalsArray.Length; t++)
        {//Обработаем
            LocalsArray[t].GetComponent<Local_Scripts>().NameLocal = str2[LocalsArray[t].GetComponent<Local_Scripts>().LocalId];//Даем локации имя
        }


        string[] str3 = nameItems.text.Split('\n');//найдем стринг с именами вещей
        string[] str4 = str3[0].Split('&');//Создадим массив с именами вещей
        // The last '&' field is skipped for equipment, weapons and armour, e.g. "a&b&" splits into
        // 3 parts and sets 2 names. Artifacts and mutants use every field.
        for (int t = 0; t < str4.Length-1; t++)
        {//Обработаем
            itmc.all_equip[t].Name = str4[t];
        }

        string[] str5 = str3[1].Split('&');//Создадим массив с именами вещей
        for (int t = 0; t < str5.Length - 1; t++)
        {//Обработаем
            itmc.all_weapon[t].Name = str5[t];
        }

        string[] str6 = str3[2].Split('&');//Создадим массив с именами вещей
        for (int t = 0; t < str6.Length - 1; t++)
        {//Обработаем
            itmc.all_armore[t].Name = str6[t];
        }

        string[] str7 = str3[3].Split('&');// Создадим массив с именами вещей
        for (int t = 0; t < str7.Length; t++)
        {//Обработаем
            itmc.all_artifact[t].Name = str7[t];
        }

        string[] str8 = nameNpc.text.Split('\n');//Найдем стринг с именами нпца
        string[] str9 = str8[0].Split('&');//Создадим массив с именами нпц
        for (int t = 0; t < itmc.array_all_npc.Length; t++)
        {//Обработаем
            itmc.array_all_npc[t].Name = str9[t];
        }

        FnameNPC = str8[1].Split('&');//Создадим массив с первыми именами

        SnameNPC = str8[2].Split('&');//Создадим массив с вторыми именами

        string[] str10 = str8[3].Split('&');//Создадим массив с легендарными именами группировок

        // Lines of the names file: 0 sector names, 1 group names, 2 role-play group names, 3
        // mutant names.
        string[] str12 = nameNames.text.Split('\n');//найдем стринг с именами группировок
        string Trs = str12[0];
        string Trs1 = str12[1];
        string Trs2 = str12[2];
        string[] str13 = str12[3].Split('&');//Создадим массив мутантов для игры
        for (int t = 0; t < str13.Length; t++)
        {//Обработаем
            itmc.array_all_mutant[t].NameMonster = str13[t];//Даем имя мутанту
        }

        SectorsName = Trs.Split('&');
        GroupsName = Trs1.Split('&');//Создадим массив с именами группировок
        string[] str11 = Trs2.Split('&');
        // The count of role-play names decides how many groups get names, so GroupsName and str10
        // need at least as many entries.
        for (int t = 0; t < str11.Length; t++)
        {//Обработаем
            msc.AllGC[t].GetComponent<Groups_Scripts>().Name_Groups = GroupsName[t];
            msc.AllGC[t].GetComponent<Groups_Scripts>().RpNameGroups = str11[t];//Даем группировке еще и рп имя
            msc.AllGC[t].GetComponent<Groups_Scripts>().NameLegend = str10[t];//Даем группировке легендарное имя
        }
    }//

    public void load_my_group_data()
    {//Загружаем данные по моей группировке, если такие имеются в Playerprefs
        if (PlayerPrefs.HasKey("mgp_name"))
        {
            // Slot 10 is the player-made group.
            GroupsName[10] = PlayerPrefs.GetString("mgp_name");//Получим имя моей группировки для струтуры
            msc.AllGC[10].GetComponent<Groups_Scripts>().NameLegend = PlayerPrefs.GetString("mgp_namelegend");
            msc.AllGC[10].GetComponent<Groups_Scripts>().Name_Groups = GroupsName[10];//Получим имя моей группировки для структуры
            msc.AllGC[10].GetComponent<Groups_Scripts>().RpNameGroups = GroupsName[10];//Получим имя моей группировки для интерфейса структуры
            msc.AllGC[10].GetComponent<Groups_Scripts>().GroupAwailible = true;//Разрешим играть ею
            int ic_idg = PlayerPrefs.GetInt("mgp_idicon");
            Sprite st = null;
            msc.AllGC[10].GetComponent<Groups_Scripts>().IconGp = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconGroups[ic_idg];//Загрузим иконку группы для иго 

            int ic_w0 = PlayerPrefs.GetInt("mgp_w0_ic");
            st = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[ic_w0];
            // Both icon packs get the same chosen sprite, so IdPackIcon 0 and 1 look alike for
            // this group.
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[0].ArrayIcon[0] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[0].ArrayIcon[1] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[0].Weapons = PlayerPrefs.GetInt("mgp_w0_wpn");
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[0].Armores = PlayerPrefs.GetInt("mgp_w0_arm");

            int ic_w1 = PlayerPrefs.GetInt("mgp_w1_ic");
            st = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[ic_w1];
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[1].ArrayIcon[0] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[1].ArrayIcon[1] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[1].Weapons = PlayerPrefs.GetInt("mgp_w1_wpn");
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[1].Armores = PlayerPrefs.GetInt("mgp_w1_arm");

            int ic_w2 = PlayerPrefs.GetInt("mgp_w2_ic");
            st = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[ic_w2];
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[2].ArrayIcon[0] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[2].ArrayIcon[1] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[2].Weapons = PlayerPrefs.GetInt("mgp_w2_wpn");
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[2].Armores = PlayerPrefs.GetInt("mgp_w2_arm");

            int ic_w3 = PlayerPrefs.GetInt("mgp_w3_ic");
            st = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[ic_w3];
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[3].ArrayIcon[0] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[3].ArrayIcon[1] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[3].Weapons = PlayerPrefs.GetInt("mgp_w3_wpn");
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[3].Armores = PlayerPrefs.GetInt("mgp_w3_arm");

            int ic_w4 = PlayerPrefs.GetInt("mgp_w4_ic");
            st = msc.Pref_panelIcons.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[ic_w4];
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[4].ArrayIcon[0] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[4].ArrayIcon[1] = st;
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[4].Weapons = PlayerPrefs.GetInt("mgp_w4_wpn");
            msc.AllGC[10].GetComponent<Groups_Scripts>().ArrayWarrior[4].Armores = PlayerPrefs.GetInt("mgp_w4_arm");

            int ic_voice = PlayerPrefs.GetInt("mgp_gpvoice");
            msc.AllGC[10].GetComponent<Groups_Scripts>().IdVoices = ic_voice;

            string rels = PlayerPrefs.GetString("mgp_relat");
            // mgp_relat holds '!'-separated relations to groups 0..9, e.g. "2!0!1!…". It needs at
            // least 10 numeric fields, and each value is written both ways between group p and the
            // player's group.
            string[] ss = rels.Split('!');
            for (int p=0;p<10;p++)
            {//Созаем отношения, поскольку изначально группа их не имеет
                int rel = int.Parse(ss[p]);
                msc.AllGC[p].GetComponent<Groups_Scripts>().Relative[IdGroup] = rel;
                msc.AllGC[IdGroup].GetComponent<Groups_Scripts>().Relative[p] = rel;
            }
        }else
        {
            // Without a saved custom group, slot 10 is marked unavailable and its object is
            // disabled.
            msc.AllGC[10].GetComponent<Groups_Scripts>().GroupAwailible = false;
            msc.AllGC[10].SetActive(false);//Выключим ее, дабы не мешала
        }
    }//

    public string GetNameWarrior(int F=0,int S=0){//Формируем имя из F и S составляющих имени
		// The parts are joined with no separator; F and S index the first- and second-name lists
		// from the NPC file.
		return FnameNPC[F]+SnameNPC[S];
	}//

    public void Show_Shop_Content(bool show_content=false)
    {//Откроем панельку магазина
        GameObject tc = Instantiate(msc.Pref_ShopContent);
        if (show_content)
        {
            tc.GetComponent<IAP.Shop_Panel_Scripts>().press_open_content();
        }
    }

    public void Pause()
    {//Пауза
        // In multiplayer the game is never paused.
        if (IdGame != 3)
        {
            Time.timeScale = 0;
        }
    }
}
