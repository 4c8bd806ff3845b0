using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//Класс, описывает Итем в инвнетаре
public class Inventory_Item_Scripts : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler {
	/// <summary>
	/// Double-click handler for one tile in the inventory grid. Id, TagItem, CountItems and
	/// NumInInvent are filled by Inventory_Scripts.RefreshInvent when the tile is built.
	/// </summary>
	public GameObject MainPanel; //Главная панель инвенотаря
  public Image Icn; //Иконка оружия
  public int Id; //Ид итема;
  public int CountItems; //Количество предметов если стак (ПАТРОНЫ ИЛИ НАБОРЫ)

  public int NumInInvent; //Номер в пакете стакер менеджер
  public Text t_count; //Отображение количества

	//Для определения оружия или арта или портфеля
  public string NameItem; //Имя итема;
  public string TagItem; //Тег итемов
	private float lastClick = 0;
	private float interval = 0.4F;

	//Нажатие на кнопку мышкой вниз - показываем инфо о предмете;
	public void OnPointerDown(PointerEventData eventData) {
		// The info panel takes the pointer's x but this tile's own y, so it lines up with the row
		// rather than the cursor.
		MainPanel.GetComponent<Inventory_Scripts>().ShowInfoItem(gameObject, (int)Input.mousePosition.x, (int)transform.position.y);
	}
	//Отпускание кнопки мыши - скрываем инфо о предмете
	public void OnPointerUp(PointerEventData eventData) {
		MainPanel.GetComponent<Inventory_Scripts>().Panel_InfoItem.SetActive(false);
	}

	//Двойной щелчок по итему - используем его;
	public void OnPointerClick(PointerEventData eventData) {
        //ЕСли этот щелчок по объекту, не является первым, то используем итем
        if (lastClick + interval > Time.unscaledTime)
		{
			// Only a click within 0.4 s of the last recorded click gets here. lastClick is set
			// only by clicks that don't trigger a use. The time is unscaled so the check still
			// works while the time scale is changed with the inventory open. Without a squad the
			// inventory closes instead.
			if(!MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer) {
				Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false);  //"ОШИБКА! НЕИЗВЕСТНО ИНФОРМАЦИЯ (СКВАД) ИГРОКА"
				MainPanel.GetComponent<Inventory_Scripts>().Press_Close_Invent(false);
				return;
			}

			Use();
    }
        else
            lastClick = Time.unscaledTime;
		}

	//Самый главный метод и использование итема
	public void Use() {
		//Проверки окончания или закрытия инвентаря
		bool _inv_sroll = true; //Обновлять или нет прокрутку инвентаря
		// While _inv_sroll is true, one unit is taken from the stack and the grid is rebuilt. It
		// stays true for any tag not matched below.
		bool _inv_close = false; //Закрывать ли инвентарь

			switch (TagItem) {

						//Если Оружие
							case "Weapon":
							// A false result (no squad, or no free slot for the item taken off)
							// leaves this item in the inventory.
							_inv_sroll = MainPanel.GetComponent<Inventory_Scripts> ().DblClcToWeapon (Id);
							Loader.msc.AS_Interface.PlayOneShot(Loader.Voice.WeaponChange); //Звук экипировки
							break;

						//Если Броня
							case "Armore":
							_inv_sroll = MainPanel.GetComponent<Inventory_Scripts> ().DblClcToArmore (Id);
							Loader.msc.AS_Interface.PlayOneShot(Loader.Voice.InventClick); //Звук экипировки
							break;

			//Если экипировка
				case "Equip": //Экипировка из раздела экипировки
							Loader.msc.AS_Interface.PlayOneShot(Loader.Voice.InventClick); //Звук инвентарь
							Equip_Class EqMyClass = Loader.itmc.all_equip[Id]; //Класс итемов экипировки

					    Loader.msc.UseItems(MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer, Id, null);

				///Проверки закртия инвентаря
					switch(EqMyClass.Addtag) {
						// A detector is kept and closes the inventory. A pda is consumed and
						// closes it. Any other equipment is consumed and the inventory stays open.
						case "detector":
							_inv_sroll = false;
							_inv_close = true;
							break;
						case "pda":
							_inv_sroll = true;
							_inv_close = true;
							break;
					}
					break;

				//Если арт
				case "Art":
						// Consumed only if a free artifact slot (999) takes it. With every slot
						// full, or when IdGame is 3, nothing is removed.
						_inv_sroll = false;

						if(Loader.lngc.IdGame != 3)
						{
						//Проверка, есть ли пустое место в арте
							for (int i = 0; i < MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer.GetComponent<Squade_Scripts>().ArtArray.Length; i++)
						{
							 if(MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[i] == 999)
								 	{
									 Loader.msc.AS_Interface.PlayOneShot(Loader.Voice.InventClick); //Звук инвентарь
									 MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[i] = Id;
									 MainPanel.GetComponent<Inventory_Scripts>().ReloadArtContainerInfo(); //Обновляем инфу в арте
									 _inv_sroll = true;
									 break;
								 }
						}} else { Loader.msc.show_panel_message(Loader.lngc.EventsText[284], string.Empty, false); }
							break;
				}

			//Удаление использованного итема и закрытие инвентаря
			if(_inv_sroll) {
				Delete();
				MainPanel.GetComponent<Inventory_Scripts>().RefreshInvent();
				}
			if(_inv_close)
				MainPanel.GetComponent<Inventory_Scripts>().Press_Close_Invent(false);
		}

	//Удаляем итем
	private void Delete() {
		GameObject squade = MainPanel.GetComponent<Inventory_Scripts>().SquadeInformer;
		// At zero the slot gets an empty TagItem. That is what the equipment swap looks for as a
		// free slot.
		squade.GetComponent<Squade_Scripts>().Inventory[NumInInvent].CountItems--;
		if(squade.GetComponent<Squade_Scripts>().Inventory[NumInInvent].CountItems < 1)  {
			//ЕСЛИ результат меньше 1, то итем удаляется
			squade.GetComponent<Squade_Scripts>().Inventory[NumInInvent].TagItem = string.Empty;
			squade.GetComponent<Squade_Scripts>().Inventory[NumInInvent].CountItems = 0;
			squade.GetComponent<Squade_Scripts>().Inventory[NumInInvent].Id = 0; }
	}
	}
