using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Loot and storage panel that lays ArrayItemsIncorpse out in rows of 11 cells. Equipment, weapons
/// and artifacts are placed first, and armor follows in taller rows.
/// </summary>
public class PanelLoot_scripts : MonoBehaviour
{
    public GameObject Prefab_Item; //Префаб итема дропа
    public GameObject Panel_InfoItem; //Панель показывающая информацию о предмете
	public GameObject SquadeInformer; //Ссылка на сквадинформер

    public InventItem_Class[] ArrayItemsIncorpse;
    private float Xpos; //Позиция первого Итема в дропе Икс
    private float Ypos; //Позиция первого Итема в дропе Игрик
	private float HSFX; //Половина разрешения экрана по ширине Икс;
	public RectTransform InventRc;

	public Text t_info_name_item;
	public Text t_info_descr;

	public Text t_takeall;
	public Text t_close;
	public Text t_labelpanel;



    //Старт
    public void RStart() {
      Loader.lngc.Pause(); //Ставим игру на паузу

		// HSFX is two thirds of the screen width, e.g. 1200 gives 800.
		HSFX = Screen.width/1.5f;
		t_labelpanel.text = Loader.lngc.EventsText[176].ToUpper();
		t_close.text = Loader.lngc.EventsText[123].ToUpper();
		t_takeall.text = Loader.lngc.EventsText[177].ToUpper();
        RefreshLoot();
    }

	/// <summary>
	/// Storage mode loads items from the save file, and PressClose writes them back. If the file is
	/// absent, ArrayItemsIncorpse keeps its current contents.
	/// </summary>
	public void rstart_show_sklad(GameObject squade_informer) {
		Loader.lngc.Pause(); //Ставим игру на паузу
		HSFX = Screen.width/1.5f;
		t_labelpanel.text = Loader.lngc.EventsText[274].ToUpper();
		t_close.text = Loader.lngc.EventsText[123].ToUpper();
		t_takeall.text = Loader.lngc.EventsText[177].ToUpper();
		ThisSklad = true;
		SquadeInformer = squade_informer;

		//Загружаем то, что есть на складе сейчас
		string destination = "/"+"Wg_sys_msc"+".sgf"; //Строка содержащая название и расширения файла сохранения
		if (File.Exists(Application.persistentDataPath + destination))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + destination, FileMode.Open);
			// The file is closed even when deserialization throws. The exception still propagates.
			try { Cpls = (List<mm_player_Class>)bf.Deserialize(file); }
			finally { file.Close(); }
			// The last entry of the list ends up as curcls.
			foreach(mm_player_Class pl in Cpls) {
				mm_player_Class.curcls = pl;
			}
			ArrayItemsIncorpse = mm_player_Class.curcls.ItemsArray;
		}
		RefreshLoot();
	}

	private bool ThisSklad; //Просмотр склада

	/// <summary>
	/// Writes only when the file already exists. The list is replaced by a single curcls entry that
	/// holds the current items.
	/// </summary>
	private void SaveFileSklad() { 
		string destination = "/"+"Wg_sys_msc"+".sgf"; //Строка содержащая название и расширения файла сохранения
		if (File.Exists(Application.persistentDataPath + destination))
		{
			mm_player_Class.curcls.ItemsArray = new InventItem_Class[100];  
			mm_player_Class.curcls.ItemsArray = ArrayItemsIncorpse;

			Cpls.Clear();
			Cpls.Add(mm_player_Class.curcls);
			BinaryFormatter bf = new BinaryFormatter();


			// File.Create truncates the existing file.
			FileStream file = File.Create (Application.persistentDataPath + destination);
			bf.Serialize(file, Cpls);
			file.Close();
		}
	}

    public static List<mm_player_Class> Cpls = new List<mm_player_Class>();

    //Функция добавления итема к игроку
    public void GetItemToSqade(string tages, int ids, int count = 1) {
        // Without a squad the panel shows an error and closes itself. TakeAll checks for this.
        if(!SquadeInformer) {
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false);  //"ОШИБКА! НЕИЗВЕСТНО ИНФОРМАЦИЯ (СКВАД) ИГРОКА"
			PressClose();
			return; }
		// Counts change only if the squad accepted the item. The first matching slot is reduced,
		// and at 0 or less its tag is cleared, which marks the slot empty.
		if(Loader.msc.addItemToSquade(SquadeInformer, tages, ids, count)) {
        if((Loader.lngc.OperationPanel)) {
                if(tages == "Equip")
                    Loader.lngc.OperationPanel.GetComponent<Operation_Scripts>().CheckToFindItem(ids);
       }
        for(int p=0; p<(ArrayItemsIncorpse.Length); p++) {
            if((ArrayItemsIncorpse[p].TagItem == tages) && (ArrayItemsIncorpse[p].Id == ids)) {
                ArrayItemsIncorpse[p].CountItems-= count;
                if(ArrayItemsIncorpse[p].CountItems <= 0) { ArrayItemsIncorpse[p].TagItem = string.Empty; }
                break;
                }
            }
      }
    }

    //Нажатие на кнопку закрыть
    public void PressClose() {
      // Restores the saved time scale, saves storage first, then destroys the panel.
      Time.timeScale = Loader.lngc.TimScale; //Запускаем время
	  if(ThisSklad)
			SaveFileSklad();
      Destroy(gameObject); //Уничтожаем диалог
    }

		//Нажатие на кнопку РАЗГРАБИТЬ ВСЕ!
		public void TakeAll() {
			// Takes each non-empty slot's whole count, and stops if the panel closed because no
			// squad was set.
			for(int i=0; i<ArrayItemsIncorpse.Length; i++) {
				if(ArrayItemsIncorpse[i].TagItem != string.Empty) {
					GetItemToSqade(ArrayItemsIncorpse[i].TagItem, ArrayItemsIncorpse[i].Id, ArrayItemsIncorpse[i].CountItems);
					if(!SquadeInformer) return; } //Без сквада панель уже закрыта
				}
			PressClose();
		}

    //Показать информацию о итеме
    public void ShowInfoItem(GameObject Item, int PosX, int PosY) {
        //Сначала получим инфу о итеме и заполним ею панельку
		t_info_name_item.text = Loader.msc.GetDescript_Items(Item.GetComponent<PanelLoot_Item_scripts>().Id, Item.GetComponent<PanelLoot_Item_scripts>().TagItem).ToUpper();

		t_info_descr.text = string.Empty;

		// Shifts the info panel by HSFX/3 toward the middle. The cast applies before the division,
		// so HSFX 800 gives 800 / 3 = 266.
		if(PosX > HSFX) {
			PosX-= (int)HSFX/3;
		} else {PosX+= (int)HSFX/3; }

	 //Теперь покажем панельку
        Panel_InfoItem.transform.position = new Vector3(PosX, PosY, 0);
        Panel_InfoItem.gameObject.SetActive(true);
    }

    //Метод обновления вида окна лута
    public void RefreshLoot() {
        // Small items are 27.5 units wide per cell, advance 30 per cell, and sit in rows 30 apart.
        // The container grows 35 per new row from 300.
        Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;
        Ypos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.y;

        int TotalSizeMass = 0; //Сколько заняли ячеек в мешке
        Sprite IcnSprite = null;
		float ResizeH = 300; //Размер стартового контейнера, до этого размера, он будет растягиваться.

			for (int i=0; i<(ArrayItemsIncorpse.Length); i++)
			{
				string item_tag = ArrayItemsIncorpse[i].TagItem;
				int item_id = ArrayItemsIncorpse[i].Id;

					int MySizeItem = 0;

					// An empty tag marks an empty slot. Armor is left for the second pass.
					if(item_tag != string.Empty && item_tag != "Armore")
					{
						switch (item_tag)
						{
						case "Equip":
							IcnSprite = Loader.itmc.all_equip[item_id].Icon; //Иконка итема
							MySizeItem = Loader.itmc.all_equip[item_id].Size; //Сколько ячеек займет итем
							break;
						case "Weapon":
							IcnSprite = Loader.itmc.all_weapon[item_id].Icon; //Иконка итема
							MySizeItem = Loader.itmc.all_weapon[item_id].Size; //Сколько ячеек займет итем
							break;
						case "Art":
							IcnSprite = Loader.itmc.all_artifact[item_id].Icon; //Иконка итема
							MySizeItem = Loader.itmc.all_artifact[item_id].Size; //Сколько ячеек займет итем
							break;
						}

						var RespCount = 11-TotalSizeMass;

						// An item that does not fit in the cells left starts a new row. With sizes
						// 4, 4, 4 the third has 3 cells left and wraps.
						if(RespCount < MySizeItem) { //Новая строка
							Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;
							TotalSizeMass = 0;
							Ypos-=30;
							ResizeH+=35;
						}

				  //Создаем айтем в дропе
				  GameObject OB = Instantiate(Prefab_Item);
							OB.transform.SetParent(Prefab_Item.transform.parent);
							OB.transform.localScale = new Vector3(1f,1f,1f);
							OB.GetComponent<RectTransform>().anchoredPosition=new Vector2(Xpos, Ypos);
							OB.SetActive(true);
						  OB.GetComponent<PanelLoot_Item_scripts>().Icn.sprite = IcnSprite; //Загружаем иконку
						  IcnSprite = null; //Очищаем переменную
						  OB.GetComponent<RectTransform>().sizeDelta = new Vector2(27.5f*MySizeItem, 25); //Задаем размер длины итема
						  OB.GetComponent<PanelLoot_Item_scripts>().TagItem = item_tag; //Задаем тег итема
  						  OB.GetComponent<PanelLoot_Item_scripts>().Id = item_id;  //Задаем ид итема
						  OB.GetComponent<PanelLoot_Item_scripts>().CountItems = ArrayItemsIncorpse[i].CountItems; //Количество итемов, если стак
						  OB.GetComponent<PanelLoot_Item_scripts>().t_count.text = string.Empty + OB.GetComponent<PanelLoot_Item_scripts>().CountItems;

						//Расчитыаем позицию по иксу, чтобы добавить итем в строку
						Xpos=Xpos+(30*MySizeItem);

						TotalSizeMass+=MySizeItem; //Увеличиваем количестдо занятых ячебке мешка
						// A row filled to exactly 11 cells wraps immediately.
						if (TotalSizeMass >= 11) {
							TotalSizeMass = 0;
							Ypos-=30;
							Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;
							ResizeH+=35;
							}
				  }
			}

			//Если строка не дорисована
			if ((TotalSizeMass > 0)) {
					TotalSizeMass = 0;
					Ypos-=30;
					}

			Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;

			//Доб айтем - броня
			for (int i=0; i<(ArrayItemsIncorpse.Length); i++)
			{
				string item_tag = ArrayItemsIncorpse[i].TagItem;
				int item_id = ArrayItemsIncorpse[i].Id;
					// Armor tiles are 55 tall, 25 wide per cell, advance 25 per cell, and sit in
					// rows 60 apart. Each new row grows the container by 65.
					if((ArrayItemsIncorpse[i].TagItem == "Armore"))
						{
							int MySizeItem = 0;
							IcnSprite = Loader.itmc.all_armore[ArrayItemsIncorpse[i].Id].Icon; //Иконка итема
							MySizeItem = Loader.itmc.all_armore[ArrayItemsIncorpse[i].Id].Size; //Сколько ячеек займет итем

						var RespCount = 11-TotalSizeMass;
						if(RespCount < MySizeItem) { //Новая строка
							Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;
							TotalSizeMass = 0;
							Ypos-=60;
							ResizeH+=65;
						}

				  //Создаем айтем в дропе
				  GameObject OB = Instantiate(Prefab_Item);
							OB.transform.SetParent(Prefab_Item.transform.parent);
							OB.transform.localScale = new Vector3(1f,1f,1f);
							OB.GetComponent<RectTransform>().anchoredPosition=new Vector2(Xpos, Ypos);
							OB.SetActive(true);
						  OB.GetComponent<PanelLoot_Item_scripts>().Icn.sprite = IcnSprite; //Загружаем иконку
						  IcnSprite = null; //Очищаем переменную
						  OB.GetComponent<RectTransform>().sizeDelta = new Vector2(25*MySizeItem, 55); //Задаем размер длины итема
						  OB.GetComponent<PanelLoot_Item_scripts>().TagItem = item_tag; //Задаем тег итема
  						  OB.GetComponent<PanelLoot_Item_scripts>().Id = item_id;  //Задаем ид итема
						  OB.GetComponent<PanelLoot_Item_scripts>().CountItems = ArrayItemsIncorpse[i].CountItems; //Количество итемов, если стак
						  OB.GetComponent<PanelLoot_Item_scripts>().t_count.text = string.Empty + OB.GetComponent<PanelLoot_Item_scripts>().CountItems;

						//Расчитыаем позицию по иксу, чтобы добавить итем в строку
							Xpos=Xpos+(25*MySizeItem);

						TotalSizeMass+=MySizeItem; //Увеличиваем количестдо занятых ячебке мешка
						if (TotalSizeMass >= 11) {
							TotalSizeMass = 0;
							Ypos-=60;
							Xpos = Prefab_Item.GetComponent<RectTransform>().anchoredPosition.x;
							ResizeH+=65;
							}
				  }
			}

			// Only the height changes. The width keeps its current value.
			InventRc.sizeDelta = new Vector2(InventRc.sizeDelta.x, ResizeH);
	}

}
