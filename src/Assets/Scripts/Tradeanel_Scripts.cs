using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trade window between the squad in SquadeInformer and the trader in TraderInformer. Prices are
/// whole numbers, and every percentage uses integer division, so fractions are dropped.
/// </summary>
public class Tradeanel_Scripts: MonoBehaviour{

  #region Всё что отностится к инициализации
  public GameObject Pref_my_item;//Префаб предмета в своём инвенторе
  public GameObject Pref_trad_item;//Префаб предмета у торговца            
  public GameObject Panel_InfoItem;//Информация о предмете
  public GameObject Btn_Opn_Shopcontent;//Кноп откр. соотв. вкладки
  public GameObject Panel_ValidInfoText;//Сообщение и надобности открытия доп. вкладки
  public GameObject SquadeInformer;//Сквад в стимуле
  public GameObject TraderInformer;//Торговец в стимуле
  public GameObject btn_buy;
  public GameObject btn_sell;
  public GameObject PanelSellBuy;//Панель я продам или вы продадите

  public GameObject[] ArrayObjInst;//Массив всех инстанциированнх вещей
  public GameObject[] ArrayObjInstTrader;//Массив всех инстанциированных предметов у торговца

  public RectTransform MyInvRc, TrInvRc;
  public Image IcTrader, IcMysq;//Иконки торговца и сквада
  public Text t_valid_info;//Текст описания что прида вещь только из спец скоупа
  public Text t_label_percentprice;//Текст показывающий какой процент скидки распостроняется на торгующего с данным торгометом
  public Text t_levelneed;//Надпесь предостоврежения о невозможности продажи предмета по причине малого уровня у сквада
  public Text t_sb_back;//Текст кнопки "Назад" в панели покупки и продажи
  public Text t_tgl_show_hidden;//Текст переключателя показывания не доступных вещей
  public Text t_info_name_item, t_info_descr;//Описание и название предмета
  public Text t_name_my;//Надпись имя сквада и название его говруппы
  public Text t_name_trader;//Надпись имя торговца и название говруппы торговца
  public Text t_sb_name;//Название предмета в панели покупки и продажи
  public Text t_sb_buy;//Текст кнопки "Купить"
  public Text t_sb_sell;//Текст кнопки "Продать"
  public Text t_sb_price;//Цена предмета в панели покупки и продажи с учётом количества
  public Text t_money;//Количество денег
  private GameObject NowItemTrade;//Текущий предмет на который кликнули
  private int NowPrice;//Цена текущего предмета

  public Toggle tgl_Show_hidden;//Переключатель показывания не доступных вещей
  private bool ShowHidden;//Переменная для контроля показа вещей до которых игрок не допущен до наступления опр. событий
  public Slider SlidercountItems;//Слайдер выбора количества
  private int Weight;
  private float HSFX;//Половина ширины экрана для коррекции окна с инфой
  public int PercentPriceBuy = 50;//Скидка на продаваемое (по умолчанию базовая -50%)
  public bool ContentHave;//Если у торговца был найден скоуп допуска к не обычным вещам
  private int TraderDiscount;//Реальный размер наценки при покупке вещей не у своей группы
  private string NameItemButSell = string.Empty;//Имя покупаемого предмета в панели выбора кол-ва
  #endregion

  #region Шаг 1 Запуск
  /// <summary>
  /// Entry point. It pauses the game, and Press_Close undoes that by restoring
  /// Loader.lngc.TimScale. PercentPriceBuy, ContentHave and TraderDiscount keep any value left by
  /// an earlier call on this instance.
  /// </summary>
  public void r_Srtart(Sprite IcMSq = null){//Запуск торговли с сосотояниями торговыми состояними до/после
	Loader.lngc.Pause();
    // Sell rate is 50% plus the upgrade, kept within 0..100. With up_sale_percent 15, an item
    // priced 200 sells for 130. The assignment inside the call is overwritten by the clamped
    // result.
    PercentPriceBuy = Mathf.Clamp(PercentPriceBuy = (50 + Loader.msc.up_sale_percent),0,100);//Учёт апа на снижение цены вещей при продаже

    // ContentHave is only ever set to true here; nothing here resets it.
    if(MainMethods_Scripts.check_fo_wchv()){
      ContentHave = true;//Мы имеем скоуп с спец предметами
    }

    HSFX = Screen.width/2f;//Для информера
	
	string grText = Loader.lngc.EventsText[302];
	string DiscountText = Loader.lngc.EventsText[180];
	
	// A trader whose dGp_npc is 999 gets no group name and no relation-based discount; the text
	// from EventsText[302] stays.
	if(TraderInformer.GetComponent<Trader_Scripts>().dGp_npc!=999){//Отнимаем дисконт, у npc который относится не к сквадам игроков
	  grText = Loader.lngc.EventsText[303]+" "+Loader.msc.AllGC[TraderInformer.GetComponent<Trader_Scripts>().dGp_npc].GetComponent<Groups_Scripts>().Name_Groups;

      int relation = Loader.msc.AllGC[TraderInformer.GetComponent<Trader_Scripts>().dGp_npc].GetComponent<Groups_Scripts>().Relative[Loader.lngc.IdGroup];
	  // The checks run in ascending order, so the last one that passes wins: relation 250 gives
	  // 15, 600 gives 25. A relation of 0 or less assigns nothing, so TraderDiscount keeps its
	  // previous value.
	  if(relation > 0){TraderDiscount = 5;}//Присваиваем относительное отнимание дисконта при покупки
      if(relation > 100){TraderDiscount = 10;}
	  if(relation > 200){TraderDiscount = 15;}
	  if(relation > 350){TraderDiscount = 20;}
	  if(relation > 500){TraderDiscount = 25;}
	}
	// Must stay after the relation ladder, so trading with one's own group always zeroes the
	// discount whatever the relation.
	if(TraderInformer.GetComponent<Trader_Scripts>().dGp_npc==Loader.lngc.IdGroup){TraderDiscount = 0;}

    if(TraderDiscount <= 0){
	   DiscountText = Loader.lngc.EventsText[180];//Отсуствует дисконт
    }else{
	   DiscountText = Loader.lngc.EventsText[179]+" "+TraderDiscount+"% ";
	}

	t_name_trader.text = (Loader.itmc.array_all_npc[TraderInformer.GetComponent<Trader_Scripts>().Id_Npc].Name + "\n<size=7>" +  grText + "</size>").ToUpper();
	t_name_my.text = (SquadeInformer.GetComponent<Squade_Scripts>().PlNameSq + "\n<size=7>" + Loader.lngc.MGC.GetComponent<Groups_Scripts>().Name_Groups + "</size>").ToUpper();
	t_sb_buy.text = Loader.lngc.EventsText[28].ToUpper();//Купить
    t_sb_sell.text = Loader.lngc.EventsText[29].ToUpper();//Продать
	t_sb_back.text = Loader.lngc.EventsText[123].ToUpper();//Назад

	IcTrader.sprite = Loader.itmc.array_all_npc[TraderInformer.GetComponent<Trader_Scripts>().Id_Npc].Icon;
	IcMysq.sprite = IcMSq;
	t_tgl_show_hidden.text = Loader.lngc.EventsText[71].ToUpper();
	t_label_percentprice.text = DiscountText.ToUpper();

	updMoney();
    LoadMyInvent();
    Load_Trader_Invent();
  }
  #endregion
  
  #region Показать скрытое
  /// <summary>
  /// Rebuilds only the trader list, since hidden items exist only there.
  /// </summary>
  public void Press_Show_hidden(){//Нажатие на тогл показа доступных для прокачки вещей
	  if(!ShowHidden){
        ShowHidden = true;	  
	  }else{
        ShowHidden = false;
	  }
	  Load_Trader_Invent();
  }
  #endregion
  
  #region Работа с игровой валютой
  public void updMoney(){ t_money.text = ""+Loader.msc.MGC.GetComponent<Groups_Scripts>().money+" <color=orange>RUB</color>";}//Обновление денег
  #endregion
  
  #region Шаг 2 Покупка
  public void Press_Buy(){//Нажатие на кгапку купить
    // A missing squad closes the window without reopening the squad panel (afteropen false).
    if(!SquadeInformer){
	  Loader.msc.show_panel_message(Loader.lngc.EventsText[9],Loader.lngc.EventsText[76]);
	  Press_Close(false);
	  return;
	}
	// ContentHave lets any item through whatever its ValidValue; without it only ValidValue 0 can
	// be bought.
	if(NowItemTrade.GetComponent<Trade_Item_Scripts>().ValidValue == 0 || ContentHave){//Если торговец позволяет покупку данного предмета/артефакта и у нас есть соответствующий скоуп допуска
	  // AddedItemToMe charges the same product, NowPrice times the slider count, so this check and
	  // the charge agree.
	  if(Loader.msc.MGC.GetComponent<Groups_Scripts>().money >= (NowPrice*(int)SlidercountItems.value)){//При наличии достаточного количества денег то покупаем, если же недостаточно, то выводим панель с информацией
	    AddedItemToMe(NowItemTrade.GetComponent<Trade_Item_Scripts>().Id,NowItemTrade.GetComponent<Trade_Item_Scripts>().TagItem);//Отправляем на покупку с параметрами покупаемого предмета
	  }else{
		Loader.msc.show_panel_message(Loader.lngc.EventsText[9],Loader.lngc.EventsText[32],true);
	  }
	}else{//Если не позволяет
	  string Text = string.Empty;
	  switch(NowItemTrade.GetComponent<Trade_Item_Scripts>().ValidValue){
		case 1://Только содержимое магаза
		Text = Loader.lngc.EventsText[74];
		break;
		case 2://Требуется определённый уровень у сквада для покупки
		Text = Loader.lngc.EventsText[72];
		break;
		case 3://Только содержимое + определённый уровень
		Text = Loader.lngc.EventsText[73];
		break;
	  }
	  Loader.msc.show_panel_message(Loader.lngc.EventsText[9],Text);//Информация на почему нельзя приобрести данную вещь
	}
    // The panel closes after every outcome, refusals included.
    PanelSellBuy.SetActive(false);
  }
  #endregion

  #region Шаг 3 Продажа
  public void Press_Sale(){//Нажатие на кнопку продажа
	if(!SquadeInformer){
	  Loader.msc.show_panel_message(Loader.lngc.EventsText[9],Loader.lngc.EventsText[76]);
	  Press_Close(false);
	  return;
	}	
	DeleteItemFromMe(NowItemTrade.GetComponent<Trade_Item_Scripts>().Id,NowItemTrade.GetComponent<Trade_Item_Scripts>().TagItem);//Отправляем на удаление с отптавкой параметров
	PanelSellBuy.SetActive(false);//Выключаем панель
  }
  #endregion

  #region Добавление купленных предметов
  /// <summary>
  /// Stacks onto the first slot holding the same Tag and Id, and uses the first empty slot only
  /// when no such stack exists. With no match and no empty slot it returns before any money is
  /// taken, so a failed purchase costs nothing.
  /// </summary>
  private void AddedItemToMe(int Id, string Tag){//Добавление купленных предметов
    bool NeedNewSlot = true;//Если проверка не пройдёт, то будет добавлена новая ячейка
	int TakeCountItem = (int)SlidercountItems.value;//Сколько выбрано в слайдере для покупки
	int slot = 0;
	int FreeSlot = -1;
    for(slot=0;slot<SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length;slot++){//Ищем такой же предмет или не занятую ячейку
	   if(SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].TagItem==Tag&SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].Id==Id){
	      SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].CountItems = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].CountItems+TakeCountItem;
		  NeedNewSlot = false;
		  break;
	   }else if(FreeSlot<0 & SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].TagItem==string.Empty){
	      FreeSlot = slot;//На случай если дойдёт до пустой ячейки то заносим её в переменную
		}
	}
	if(NeedNewSlot){
	   if(FreeSlot<0){return;}//Нет свободной ячейки
	   SquadeInformer.GetComponent<Squade_Scripts>().Inventory[FreeSlot].TagItem = Tag;
	   SquadeInformer.GetComponent<Squade_Scripts>().Inventory[FreeSlot].Id = Id;
	   SquadeInformer.GetComponent<Squade_Scripts>().Inventory[FreeSlot].CountItems = TakeCountItem;
	}
	int Summ = NowPrice*TakeCountItem;//Сумма за все предметы в слайдере
	// Money is taken only after the item has been placed.
	Loader.msc.AddMoney(-Summ,Loader.lngc.IdGroup);//Отнимает деньги за покупку
	updMoney();
    LoadMyInvent();
  }
  #endregion  

  #region Удаление проданных предметов
  /// <summary>
  /// Removes the slider count from the first slot matching Tag and Id and pays for it. Without a
  /// matching slot nothing changes and nothing is paid.
  /// </summary>
  private void DeleteItemFromMe(int Id, string Tag){//Удаление продаваемых предметов
	int TakeCountItem = (int)SlidercountItems.value;//Сколько выбрано в слайдере для продажи
	for(int slot=0;slot<SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length;slot++){//Ищем ячейку с продаваемым предметом
	   if(SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].TagItem==Tag&SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].Id==Id){
	      SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].CountItems = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].CountItems-TakeCountItem;
		  // A slot counts as empty by its TagItem alone. Id and CountItems stay behind, and
		  // AddedItemToMe overwrites them when the slot is reused.
		  if(SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].CountItems<1){
		    SquadeInformer.GetComponent<Squade_Scripts>().Inventory[slot].TagItem = string.Empty;
		  }
		  int Summ = NowPrice*TakeCountItem;//Сумма за все предметы в слайдере
	      // Credited straight to the group's money rather than through AddMoney.
	      Loader.msc.MGC.GetComponent<Groups_Scripts>().money = Loader.msc.MGC.GetComponent<Groups_Scripts>().money+Summ;//Добавляет деньги за продажу
	      updMoney();
          LoadMyInvent();
		  break;
	   }
	}
  }
  #endregion

  #region Изменение цены от количества
  /// <summary>
  /// NowPrice is already the per-item price after discount or sell rate, so only the count is
  /// multiplied here.
  /// </summary>
  public void changesliderCount(){//Слайдер показывающий цену от количества
    int itPrice = NowPrice*(int)SlidercountItems.value;
	t_sb_price.text = Loader.lngc.EventsText[17]+" "+itPrice+"<color=orange> RUB</color>";
	t_sb_name.text = NameItemButSell.ToUpper()+" <color=gray>("+(int)SlidercountItems.value+")</color>";
  }
  #endregion

  #region Показ вкладки покупки магазина
  public void Press_Show_Shop_Content_From_Buy_Panel(){
    // With IdGame 3 the shop tab is not opened.
    if(Loader.lngc.IdGame != 3){
  	Loader.lngc.Show_Shop_Content(true);
	}
  }
  #endregion

  #region Выбор предмета для покупки или продажи
  /// <summary>
  /// Sets the per-item price and the buy or sell button for the clicked item. Bstat 0 marks one's
  /// own item (sell); any other value marks a trader item (buy). Only weapons and armour carry a
  /// level; for equipment and artifacts LvlNeed stays 0.
  /// </summary>
  public void Press_To_buy(GameObject Item){//Нажатие на предмет в своём инвенторе или у торговца
    NowItemTrade = Item;
	int LvlNeed = 0;//Уровень необходимый для покупки
	string TagIt = Item.GetComponent<Trade_Item_Scripts>().TagItem;
	switch(Item.GetComponent<Trade_Item_Scripts>().TagItem){
	  case "Equip":
	    NameItemButSell = Loader.itmc.all_equip[Item.GetComponent<Trade_Item_Scripts>().Id].Name;
		NowPrice = Loader.itmc.all_equip[Item.GetComponent<Trade_Item_Scripts>().Id].Price;
	  break;
	  case "Weapon":
	    NameItemButSell = Loader.itmc.all_weapon[Item.GetComponent<Trade_Item_Scripts>().Id].Name;
		NowPrice = Loader.itmc.all_weapon[Item.GetComponent<Trade_Item_Scripts>().Id].Price;
		LvlNeed = Loader.itmc.all_weapon[Item.GetComponent<Trade_Item_Scripts>().Id].LvlWeapon;
	  break;
	  case "Armore":
	    NameItemButSell = Loader.itmc.all_armore[Item.GetComponent<Trade_Item_Scripts>().Id].Name;
		NowPrice = Loader.itmc.all_armore[Item.GetComponent<Trade_Item_Scripts>().Id].Price;
		LvlNeed = Loader.itmc.all_armore[Item.GetComponent<Trade_Item_Scripts>().Id].LvlArmore;
	  break;
	  case "Art":
	    NameItemButSell = Loader.itmc.all_artifact[Item.GetComponent<Trade_Item_Scripts>().Id].Name;
		NowPrice = Loader.itmc.all_artifact[Item.GetComponent<Trade_Item_Scripts>().Id].Price;
	  break;
	}
	t_sb_name.text = NameItemButSell.ToUpper()+" <color=gray>("+(int)SlidercountItems.value+")</color>";
	SlidercountItems.value = 1f;
	// Selling is limited to the count held; the buy branch replaces this with 10.
	SlidercountItems.maxValue = Item.GetComponent<Trade_Item_Scripts>().CountItems;
	if(Item.GetComponent<Trade_Item_Scripts>().Bstat == 0){//Свой предмет - продажа
	  if(TagIt != "Art"){
	    // Non-artifacts sell at PercentPriceBuy percent: 250 at 65% gives 16250/100 = 162.
	    NowPrice = NowPrice*PercentPriceBuy/100;
	  }else{
	    // Artifacts instead sell above list price: 400 with up_art_price 10 gives 440.
	    int ArtBonus = NowPrice*Loader.msc.up_art_price/100;//Надбавка за артефакты
		NowPrice = NowPrice+ArtBonus;
	  }
	  btn_sell.SetActive(true);
	  btn_buy.SetActive(false);
	}else{//Предмет торговца - покупка
	  // The discount is subtracted only for non-artifacts. 300 at 15% costs 255, while an artifact
	  // stays at list price.
	  int Discount = NowPrice*TraderDiscount/100;
	  if(TagIt != "Art"){
	    NowPrice = NowPrice-Discount;
	  }
	  SlidercountItems.maxValue = 10f;
	  btn_sell.SetActive(false);
	  btn_buy.SetActive(true);
	}
	PanelSellBuy.SetActive(true);
	t_sb_price.text = Loader.lngc.EventsText[17]+" "+NowPrice+"<color=orange> RUB</color>";
	// ValidValue is the check sum from Load_Trader_Invent: 1 content only, 2 level too low, 3
	// both. Cases 1 to 3 hide the buy button; 1 and 3 also offer the shop tab.
	switch(Item.GetComponent<Trade_Item_Scripts>().ValidValue){
	  case 0://Предмет доступен
	    t_valid_info.text = Loader.lngc.EventsText[74].ToUpper();
		Panel_ValidInfoText.SetActive(false);
		Btn_Opn_Shopcontent.SetActive(false);
	  break;
	  case 1://Только содержимое магаза
	    t_valid_info.text = Loader.lngc.EventsText[74].ToUpper();
		Panel_ValidInfoText.SetActive(true);
		Btn_Opn_Shopcontent.SetActive(true);
		btn_buy.SetActive(false);
	  break;
	  case 2://Требуется определённый уровень
	    t_valid_info.text = (Loader.lngc.EventsText[282]+" "+LvlNeed).ToUpper();
		Panel_ValidInfoText.SetActive(true);
		Btn_Opn_Shopcontent.SetActive(false);
		btn_buy.SetActive(false);
	  break;
	  case 3://Только содержимое + определённый уровень
	    t_valid_info.text = (Loader.lngc.EventsText[74]+"\n"+Loader.lngc.EventsText[282]+" "+LvlNeed).ToUpper();
		Panel_ValidInfoText.SetActive(true);
		Btn_Opn_Shopcontent.SetActive(true);
		btn_buy.SetActive(false);
	  break;
	}
  }
  #endregion

  #region Описание предмета
  public void ShowInfoItem(GameObject Item, int PosX, int PosY){//Показать информацию о предмете
    t_info_name_item.text = Loader.msc.GetDescript_Items(Item.GetComponent<Trade_Item_Scripts>().Id,Item.GetComponent<Trade_Item_Scripts>().TagItem).ToUpper();
	t_info_descr.text = string.Empty;
	// Pushes the info panel a third of half the screen width toward the centre. On a 1200 px wide
	// screen HSFX is 600, so a click at 900 places it at 700 and a click at 300 at 500.
	if(PosX > HSFX){PosX = (PosX)-((int)HSFX/3);}else{PosX = (PosX)+((int)HSFX/3);}
	Panel_InfoItem.transform.position = new Vector3(PosX,PosY,0f);//Перемещаем окно информера
	Panel_InfoItem.gameObject.SetActive(true);//Активируем информер
  }
  #endregion

  #region Генерация инвентаря торговца
  /// <summary>
  /// Destroys the previous trader items and draws them again in two passes: equipment, weapons and
  /// artifacts first, then armour starting on a fresh row. Trader counts are shown as "---".
  /// </summary>
  private void Load_Trader_Invent(){//Загрузка и обновление инвенторя торговца

    for(int d=0;d<ArrayObjInstTrader.Length;d++){
	  if(ArrayObjInstTrader[d]){
	    Destroy(ArrayObjInstTrader[d]);
	  }
	}

    // Sized to the trader's item count. Each item is drawn at most once, so NomFixS never exceeds
    // it; entries for skipped items stay null.
    ArrayObjInstTrader = new GameObject[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems.Length];//Отчистка и определение размера массива инвентаря
	float Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
	float Fy = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.y;
	int FxSize = 0;
	int NomFixS = 0;
	Sprite SpIco = null;

		for(int a=0;a<TraderInformer.GetComponent<Trader_Scripts>().ArrayItems.Length;a++){//Оружие

	        // Evet gains 1 for a donate-only weapon without ContentHave and 2 when the weapon's
	        // level is above the group's, so 3 means both. Only weapons are checked; equipment and
	        // artifacts always get 0.
	        int Evet = 0;//Проверочное число для вещей с атрибутом скрытости
		    Weapon_Class ShioIt = null;
		    string Taggg = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].TagItem;
		    int IdIt = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].Id;

		    if(Taggg == "Weapon"){//Проверка на характеристики верхних вещей (Донатные 1 / Нельзя велеть 2 / Нельзя велеть+донат 3)
              ShioIt = Loader.itmc.all_weapon[IdIt];
		      if(ShioIt.WeaponDonate==1 & (!ContentHave)){
			    Evet = Evet+1;//Это случй когда вещь получается только при донате
			  }
		      if(ShioIt.LvlWeapon>Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup){
		        Evet = Evet+2;//Не хватает уровня для просмотра данного объекта
			  }
		    }

		// Items with a nonzero Evet are drawn only while ShowHidden is on, and then at half alpha.
		if(Evet==0 || ShowHidden){//Если предмет не имеет проверочного байта или стоит показывать скрытое
		int Sos = 0;
        // Any other tag, armour included, is left for the second pass.
        if(Taggg=="Equip"||Taggg=="Weapon"||Taggg=="Art"){

	    switch(Taggg){
	      case "Equip":
	        SpIco = Loader.itmc.all_equip[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].Id].Icon;
		    Sos = Loader.itmc.all_equip[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].Id].Size;
		  break;
		  case "Weapon":
            SpIco = ShioIt.Icon;
		    Sos = ShioIt.Size;
		  break;
	      case "Art":
	        SpIco = Loader.itmc.all_artifact[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].Id].Icon;
		    Sos = Loader.itmc.all_artifact[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].Id].Size;
		  break;
		}//Конец switch

		// A row holds 7 size units, and an item that does not fit in what is left starts a new row
		// 30 px lower. With 5 units used, an item of size 3 wraps and one of size 2 stays.
		if(7-FxSize<Sos){
		   Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
		   FxSize = 0;
		   Fy = Fy-30f;
		}
		GameObject item = Instantiate(Pref_trad_item);
		ArrayObjInstTrader[NomFixS] = item;
		item.transform.SetParent(Pref_trad_item.transform.parent);
		item.transform.localScale = new Vector3(1f,1f,1f);
		item.GetComponent<RectTransform>().anchoredPosition = new Vector2(Fx,Fy);
		item.SetActive(true);
		item.GetComponent<Trade_Item_Scripts>().Icn.sprite = SpIco;
		if(Evet!=0){item.GetComponent<Trade_Item_Scripts>().Icn.color = new Color(1f,1f,1f,0.5f);}
		SpIco = null;
		item.GetComponent<RectTransform>().sizeDelta = new Vector2(27.5f*Sos,25f);
		item.GetComponent<Trade_Item_Scripts>().TagItem = Taggg;
		item.GetComponent<Trade_Item_Scripts>().Id = IdIt;
		item.GetComponent<Trade_Item_Scripts>().CountItems = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[a].CountItems;
		item.GetComponent<Trade_Item_Scripts>().t_count.text = "---";
        item.GetComponent<Trade_Item_Scripts>().NumInInvent = a;
        item.GetComponent<Trade_Item_Scripts>().ValidValue = Evet;
		// Items step 30 px per unit but are 27.5 px wide per unit, which leaves a gap between
		// them.
		Fx = Fx+(30*Sos);
		NomFixS = NomFixS+1;
		FxSize = FxSize+Sos;
		if(FxSize>=7){
		    FxSize = 0;
		    Fy = Fy-30f;
		    Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
		}
	  }//Конец проверки типа
     }//Конец проверки скрытости
	}//Конец оружия

	// Closes a partly filled row so the armour pass begins on its own row.
	if(FxSize>0){//Если Ячейка не завершена то занимаем следующую
	  FxSize = 0;
	  Fy = Fy-30f;
	}
	Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
	Armore_Class JANeran = null;
	int OK = 0;

	for(int ace=0;ace<TraderInformer.GetComponent<Trader_Scripts>().ArrayItems.Length;ace++){//Броня
	  OK = 0;
	  string vsgfds = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[ace].TagItem;
	  int vxccs = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[ace].Id;
	  if(vsgfds=="Armore"){
	  JANeran = Loader.itmc.all_armore[vxccs];
	  if(JANeran.DonateArmore==1 & (!ContentHave)){
		OK = OK+1;//Это случй когда вещь получается только при донате
	  }
      if(JANeran.LvlArmore>Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup){
	    OK = OK+2;//Не хватает уровня для просмотра данного объекта
	  }

	  if(OK==0 || ShowHidden){
	  int Sos = 0;
	  SpIco = Loader.itmc.all_armore[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[ace].Id].Icon;
	  Sos = Loader.itmc.all_armore[TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[ace].Id].Size;
    
	  // Armour rows hold 9 units and are 55 px high.
	  if(9-FxSize<Sos){
	    Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
	    FxSize = 0;
	    Fy = Fy-55f;
	  }
	  GameObject item = Instantiate(Pref_trad_item);
	  ArrayObjInstTrader[NomFixS] = item;
	  item.transform.SetParent(Pref_trad_item.transform.parent);
	  item.transform.localScale = new Vector3(1f,1f,1f);
	  item.GetComponent<RectTransform>().anchoredPosition = new Vector2(Fx,Fy);
	  item.SetActive(true);
	  item.GetComponent<Trade_Item_Scripts>().Icn.sprite = SpIco;
	  if(OK!=0){item.GetComponent<Trade_Item_Scripts>().Icn.color = new Color(1f,1f,1f,0.5f);}
	  SpIco = null;
	  item.GetComponent<RectTransform>().sizeDelta = new Vector2(25f*Sos,55f);
	  item.GetComponent<Trade_Item_Scripts>().TagItem = vsgfds;
	  item.GetComponent<Trade_Item_Scripts>().Id = vxccs;
	  item.GetComponent<Trade_Item_Scripts>().CountItems = TraderInformer.GetComponent<Trader_Scripts>().ArrayItems[ace].CountItems;
	  item.GetComponent<Trade_Item_Scripts>().t_count.text = "---";
      item.GetComponent<Trade_Item_Scripts>().NumInInvent = ace;
      item.GetComponent<Trade_Item_Scripts>().ValidValue = OK;
	  Fx = Fx+(25f*Sos);
	  NomFixS = NomFixS+1;
	  FxSize = FxSize+Sos;
	  if(FxSize>=9){
	    FxSize = 0;
	    Fy = Fy-55f;
	    Fx = Pref_trad_item.GetComponent<RectTransform>().anchoredPosition.x;
	  }
	 }
    }
 }//Конец брони

 // Content height is the total downward offset reached, |Fy|.
 TrInvRc.sizeDelta = new Vector2(TrInvRc.sizeDelta.x,Mathf.Abs(Fy));//Высота контента с инвенторем - сдвиг забитой ячейки
  }
  #endregion

  #region Генерация моего инвенторя
  /// <summary>
  /// Rebuilds the squad's own list in the same two-pass layout, with rows of 8 units in both
  /// passes. Weight ends as the number of entries drawn.
  /// </summary>
  private void LoadMyInvent(){
    Weight = 0;

    for(int d=0;d<ArrayObjInst.Length;d++){
	  if(ArrayObjInst[d]){
	    Destroy(ArrayObjInst[d]);
	  }
	}

    // Fixed at 100 entries; the squad inventory must yield no more than 100 drawn items or the
    // index runs past the array.
    ArrayObjInst = new GameObject[100];//Отчистка и определение размера массива инвентаря
	float Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;
	float Fy = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.y;
	int FxSize = 0;
	int NomFixS = 0;
	Sprite SpIco = null;

	for(int a=0;a<SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length;a++){
	  string Taggg = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].TagItem;
	  int IdIt = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id;
	  // Empty slots are skipped, and armour waits for the second pass.
	  if(Taggg != string.Empty && Taggg != "Armore"){//Если пустое поле или это броня то не рисуем
      int Sos = 0;
	  switch(Taggg){
	    case "Equip":
	      SpIco = Loader.itmc.all_equip[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Icon;
		  Sos = Loader.itmc.all_equip[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Size;
		break;
		case "Weapon":
          SpIco = Loader.itmc.all_weapon[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Icon;
		  Sos = Loader.itmc.all_weapon[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Size;
		break;
	    case "Art":
	      SpIco = Loader.itmc.all_artifact[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Icon;
		  Sos = Loader.itmc.all_artifact[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Size;
		break;
	  }//Конец switch

	  if(8-FxSize<Sos){
	    Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;
	    FxSize = 0;
	    Fy = Fy-30f;
	  }

	  GameObject item = Instantiate(Pref_my_item);
	  ArrayObjInst[NomFixS] = item;
	  item.transform.SetParent(Pref_my_item.transform.parent);
	  item.transform.localScale = new Vector3(1f,1f,1f);
	  item.GetComponent<RectTransform>().anchoredPosition = new Vector2(Fx,Fy);
	  item.SetActive(true);
	  item.GetComponent<Trade_Item_Scripts>().Icn.sprite = SpIco;
	  SpIco = null;
	  Weight = Weight+1;
	  item.GetComponent<RectTransform>().sizeDelta = new Vector2(27.5f*Sos,25f);
	  item.GetComponent<Trade_Item_Scripts>().TagItem = Taggg;
	  item.GetComponent<Trade_Item_Scripts>().Id = IdIt;
	  item.GetComponent<Trade_Item_Scripts>().CountItems = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].CountItems;
	  // Own items show their real count, unlike the trader's.
	  item.GetComponent<Trade_Item_Scripts>().t_count.text = ""+item.GetComponent<Trade_Item_Scripts>().CountItems;
      item.GetComponent<Trade_Item_Scripts>().NumInInvent = a;
	  Fx = Fx+(30*Sos);
	  NomFixS = NomFixS+1;
	  FxSize = FxSize+Sos;
	  if(FxSize>=8){
	    FxSize = 0;
	    Fy = Fy-30f;
	    Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;
       }
	 }//Конец проверки на пустое поле или броню
    }//Конец цикла

     if(FxSize>0){//Если Ячейка не завершена то занимаем следующую
	    FxSize = 0;
	    Fy = Fy-30f;
	 }
	Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;

    for(int a=0;a<SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length;a++){
	  string Taggg = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].TagItem;
	  int IdIt = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id;
	  if(Taggg=="Armore"){
	  int Sos = 0;

	  SpIco = Loader.itmc.all_armore[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Icon;
	  Sos = Loader.itmc.all_armore[SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].Id].Size;
    
	  if(8-FxSize<Sos){
	    Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;
	    FxSize = 0;
	    Fy = Fy-55f;
	  }
	  GameObject item = Instantiate(Pref_my_item);
	  ArrayObjInst[NomFixS] = item;
	  item.transform.SetParent(Pref_my_item.transform.parent);
	  item.transform.localScale = new Vector3(1f,1f,1f);
	  item.GetComponent<RectTransform>().anchoredPosition = new Vector2(Fx,Fy);
	  item.SetActive(true);
	  item.GetComponent<Trade_Item_Scripts>().Icn.sprite = SpIco;
	  SpIco = null;
	  Weight = Weight+1;
	  item.GetComponent<RectTransform>().sizeDelta = new Vector2(25f*Sos,55f);
	  item.GetComponent<Trade_Item_Scripts>().TagItem = Taggg;
	  item.GetComponent<Trade_Item_Scripts>().Id = IdIt;
	  item.GetComponent<Trade_Item_Scripts>().CountItems = SquadeInformer.GetComponent<Squade_Scripts>().Inventory[a].CountItems;
	  item.GetComponent<Trade_Item_Scripts>().t_count.text = ""+item.GetComponent<Trade_Item_Scripts>().CountItems;
      item.GetComponent<Trade_Item_Scripts>().NumInInvent = a;
	  Fx = Fx+(25f*Sos);
	  NomFixS = NomFixS+1;
	  FxSize = FxSize+Sos;
	  if(FxSize>=8){
	    FxSize = 0;
	    Fy = Fy-55f;
	    Fx = Pref_my_item.GetComponent<RectTransform>().anchoredPosition.x;
	  }
    }
 }//Конец цикла

  MyInvRc.sizeDelta = new Vector2(MyInvRc.sizeDelta.x,Mathf.Abs(Fy));//Высота контента с инвенторем - сдвиг забитой ячейки
  }
  #endregion
  
  #region Шаг 4 Закрытие торговля
  /// <summary>
  /// Restores the saved time scale and destroys the window. If afteropen is true and the squad
  /// still exists, the squad panel is reopened for it first.
  /// </summary>
  public void Press_Close(bool afteropen=true){//Закрытие торговли
    if(SquadeInformer&afteropen){
      Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = SquadeInformer;
	  Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
	}
	Time.timeScale = Loader.lngc.TimScale;
	Destroy(gameObject);//Уничтожаем панель торговли
  }
  #endregion

}
