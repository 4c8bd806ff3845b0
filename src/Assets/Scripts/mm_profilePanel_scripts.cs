/*
 * Runs the profile panel of the main menu. It switches between sub-panels, shows the saved
 * inventory as generated UI rows, sells items for money and buys squads. The profile lives in the
 * static mm_player_Class.curcls and the static Cpls list, which is binary-serialized to one file
 * under Application.persistentDataPath. Load_Merc_FIle copies that profile into the local
 * ItemclassesArray and the squad cards, and SaveProfileChanges copies them back before it rewrites
 * the file. Selling (DeleteOninvent) and returning items (ReturntoInvent) edit ItemclassesArray in
 * place, and CreateItem then destroys and rebuilds the inventory rows from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;


public class mm_profilePanel_scripts : MonoBehaviour
{
    public GameObject[] ArSubPanels;
    public GameObject Panel_Invent_info;
    public GameObject MainPanel;
    [SerializeField]
    private UnityEngine.GameObject[] ArrayOldItems = new UnityEngine.GameObject[100];
    public GameObject ItemPfb;
    public UnityEngine.UI.Image[] Array_Btn_warriorMerc;
    public RectTransform rct_invent;


    //UI текст
    public Text
        t_tradepanel_label,
        t_merc_info_label,
        t_price_sale_label,
        t_count_to_sale,
        t_merc_info,
        t_btn_sold,
        t_btn_close,
        t_inve_capacity,
        t_title_panel,
        t_info_itemInvent,
        t_selectitem,
        t_pist,
        t_sgun,
        t_rifle,
        t_snip,
        t_armores,
        t_merc_buy_label;


    /// <summary>
    /// IdNowSqMercOpen starts at 999. Open_Buy_New_Merc_Panel sets it before CreateNewMerc uses it
    /// as an ArrayMercs index.
    /// </summary>
    private int IdNowSqMercOpen = 999,
                IdSelectItem,
                PriceSelectItem;
    public int SelectedItemInInvent = 999;
    private string TagSelectItem;
    public Button[] btn_subpanels;
    public Sprite MercIcon, NullMerc;
    public Image ic_selectitem;
    public GameObject[] ArrayMercs;
    /// <summary>
    /// Working copy of the inventory. A slot whose TagItem is empty counts as free, both when rows
    /// are drawn and when ReturntoInvent looks for room.
    /// </summary>
    public InventItem_Class[] ItemclassesArray = new InventItem_Class[100];
    public int[] ArrayPricesRankUpgrade;
    public GameObject pistol_pref, sgun_pref, rifle_pref, sniper_pref, armore_pref;
    public GameObject Panel_selectItem, Panel_Buy_New_MercSquade;
    public Slider CountInventSold;
    /// <summary>
    /// The whole list is what gets written to the profile file. Load_Merc_FIle takes its last
    /// element as the current profile, and the save methods clear it so it holds exactly one.
    /// </summary>
    public static List<mm_player_Class> Cpls = new List<mm_player_Class>();
    /// <summary>
    /// Layout cursors for the inventory rows. CreateItem resets them before each rebuild, and each
    /// column's Y value moves down as rows are added to that column.
    /// </summary>
    private float SizeInventrct, ArmoreYpos, PistolPosY, SgunPosY, riflePosY, snipPosY, WpnPosY;
    private int Inventcapacity, CreateItems;


    /// <summary>
    /// Each time the panel becomes active, it returns to sub-panel 0.
    /// </summary>
    private void OnEnable()
    {
        Press_Show_SubPanel(0);
    }

    //перевод
    public void reStart()
    {
        // Applies every localized label. It then reopens sub-panel 0 and reloads the profile, so
        // the squad card names also pick up the current EventText.
        t_tradepanel_label.text = MainPanel.GetComponent<mm_main_scripts>().EventText[141].ToUpper();
        t_merc_buy_label.text = MainPanel.GetComponent<mm_main_scripts>().EventText[49].ToUpper();


        t_merc_info_label.text = MainPanel.GetComponent<mm_main_scripts>().EventText[128].ToUpper();
        t_merc_info.text = MainPanel.GetComponent<mm_main_scripts>().EventText[34].ToUpper();
        t_btn_sold.text = MainPanel.GetComponent<mm_main_scripts>().EventText[72].ToUpper();
        t_btn_close.text = MainPanel.GetComponent<mm_main_scripts>().EventText[9].ToUpper();


        t_selectitem.text = MainPanel.GetComponent<mm_main_scripts>().EventText[37].ToUpper();
        t_pist.text = MainPanel.GetComponent<mm_main_scripts>().EventText[28].ToUpper();
        t_sgun.text = MainPanel.GetComponent<mm_main_scripts>().EventText[29].ToUpper();
        t_rifle.text = MainPanel.GetComponent<mm_main_scripts>().EventText[30].ToUpper();
        t_snip.text = MainPanel.GetComponent<mm_main_scripts>().EventText[31].ToUpper();
        t_armores.text = MainPanel.GetComponent<mm_main_scripts>().EventText[32].ToUpper();



        // The tab captions are written into the buttons' Text components. UpdateOpenPanelName
        // later reads them back from there to build the title.
        btn_subpanels[0].targetGraphic.GetComponent<Text>().text = MainPanel.GetComponent<mm_main_scripts>().PanelsNames[3].ToUpper();
        btn_subpanels[1].targetGraphic.GetComponent<Text>().text = MainPanel.GetComponent<mm_main_scripts>().PanelsNames[4].ToUpper();
        btn_subpanels[2].targetGraphic.GetComponent<Text>().text = MainPanel.GetComponent<mm_main_scripts>().PanelsNames[5].ToUpper();
        Press_Show_SubPanel(0);
        Load_Merc_FIle();
    }
                                    //КНОПКИ УПРАВЛЕНИЯ
    //кнопка - продать

    public void Press_Sale_Selectable_Item()
    {
        // The credit is PriceSelectItem times the slider count, passed as a positive amount. For
        // example, a price of 150 with a count of 3 passes 450. The removal below runs whatever
        // the call returns.
        if (MainPanel.GetComponent<mm_main_scripts>().reload_main_money(PriceSelectItem * (int)CountInventSold.value))
        {
        }
        // Order: remove the sold count, hide the info panel, write the profile file, then rebuild
        // the rows so they show the new counts.
        DeleteOninvent(IdSelectItem, TagSelectItem, (int)CountInventSold.value);
        Panel_Invent_info.SetActive(false);
        SaveProfileChanges();
        CreateItem();
    }

    //продажа предметов
    public void DeleteOninvent(int IdItem = 0, string TagItem = "", int count = 0)
    {
        // Every slot that matches both id and tag is reduced, not only the first one.
        for (int i = 0; i < ItemclassesArray.Length; i++)
        {
            if (ItemclassesArray[i].Id == IdItem && ItemclassesArray[i].TagItem == TagItem)
            {
                ItemclassesArray[i].CountItems -= count;
                // When a count reaches zero or below, clearing the tag frees the slot; Id and
                // CountItems keep their values. Example: a slot holding 5, selling 5, ends at 0
                // and becomes free.
                if (ItemclassesArray[i].CountItems <= 0)
                {
                    ItemclassesArray[i].TagItem = string.Empty;
                }
            }
        }
    }

    //
    //кнопка - открыть панел покупки нового бойца
    //
    public void Open_Buy_New_Merc_Panel(int idMercContainer)
    {
        // Remembers which squad card was clicked, for CreateNewMerc.
        IdNowSqMercOpen = idMercContainer;
        Panel_Buy_New_MercSquade.SetActive(true);
        t_merc_info_label.gameObject.SetActive(false);
    }

    //
    //кнопка покупки наемника
    //
    public void Press_Buy_Merc()
    {
        CreateNewMerc();
    }


    //создать наймита
    private void CreateNewMerc()
    {
        // The squad costs 20000, passed as a negative amount. Only when reload_main_money returns
        // true is the slot marked as existing, its card refreshed and the profile saved. Otherwise
        // the buy label shows EventText[21] and the buy panel stays open.
        if (MainPanel.GetComponent<mm_main_scripts>().reload_main_money(-20000))
        {
            ArrayMercs[IdNowSqMercOpen].GetComponent<mm_profilePanel_merc_item_scripts>().IdSq = IdNowSqMercOpen;
            ArrayMercs[IdNowSqMercOpen].GetComponent<mm_profilePanel_merc_item_scripts>().SqExist = 1;
            Panel_Buy_New_MercSquade.SetActive(false);
            t_merc_info_label.gameObject.SetActive(true);
            ResetInfoSquadeMerc(IdNowSqMercOpen);
            SaveProfileChanges();
        }
        else
        {
            t_merc_buy_label.text = MainPanel.GetComponent<mm_main_scripts>().EventText[21].ToUpper();
        }
    }


    //cохраним обновления профиля
    public void SaveProfileChanges(bool canthide = false)
    {
        // Saves only when the profile file already exists; Load_Merc_FIle creates the file if it
        // is absent. Inventory slots and squad flags are copied into curcls, and then the file is
        // overwritten with a one-element Cpls.
        if (File.Exists(Application.persistentDataPath + "/Wg_sys_msc.sgf"))
        {
            for (int i = 0; i < mm_player_Class.curcls.ItemsArray.Length; i++)
            {
                mm_player_Class.curcls.ItemsArray[i] = ItemclassesArray[i];
            }
            // ArrayMercs must have at least as many entries as curcls.MrcMy, because each squad's
            // SqExist flag is read by the same index.
            for (int i = 0; i < mm_player_Class.curcls.MrcMy.Length; i++)
            {
                mm_player_Class.curcls.MrcMy[i].SquadeExist = ArrayMercs[i].GetComponent<mm_profilePanel_merc_item_scripts>().SqExist;
            }
            Cpls.Clear();
            Cpls.Add(mm_player_Class.curcls);
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/Wg_sys_msc.sgf");
            bf.Serialize(file, mm_profilePanel_scripts.Cpls);
            file.Close();
        }
    }

    //изменить слайдер количества продаваемых товаров
    public void Chage_Slider()
    {
        // Keeps the count label and the total price in step with the slider.
        t_count_to_sale.text = "" + CountInventSold.value;
        t_price_sale_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[27] + " <color=orange>" + PriceSelectItem * CountInventSold.value + " $</color>").ToUpper();
    }
    
    
    //показать информацию выбранного предмета
    public void Show_Selected_Item_Info(int IdItem = 0, string tagItem = "", int all = 1)
    {
        // The slider runs from 1 up to the size of the clicked stack.
        CountInventSold.maxValue = all;
        CountInventSold.value = 1;


        // The tag picks the catalogue: "Armore", "Weapon" or "Art". For any other tag, the price
        // and icon from the previous selection stay in place.
        if (tagItem == "Armore")
        {
            // The sell price is half the catalogue price, using integer division: 301 gives 150.
            PriceSelectItem = ItemPfb.GetComponent<Items>().all_armore[IdItem].Price / 2;
            ic_selectitem.GetComponent<RectTransform>().sizeDelta = new Vector2(45, 75);
            ic_selectitem.sprite = ItemPfb.GetComponent<Items>().all_armore[IdItem].Icon;
            t_info_itemInvent.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[24]+" <color=orange>"+ ItemPfb.GetComponent<Items>().all_armore[IdItem].Armore+"</color>\n"+ MainPanel.GetComponent<mm_main_scripts>().EventText[25]+" <color=orange>"+ ItemPfb.GetComponent<Items>().all_armore[IdItem].RadResist+"</color>").ToUpper();
        }

        if (tagItem == "Weapon")
        {
            PriceSelectItem = ItemPfb.GetComponent<Items>().all_weapon[IdItem].Price / 2;
            ic_selectitem.sprite = ItemPfb.GetComponent<Items>().all_weapon[IdItem].Icon;
            ic_selectitem.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 25);
            // The value shown is the weapon's Damage divided by its Speed, rounded down by
            // Mathf.Floor.
            t_info_itemInvent.text = ((MainPanel.GetComponent<mm_main_scripts>().EventText[26] +" <color=orange>"+ Mathf.Floor(ItemPfb.GetComponent<Items>().all_weapon[IdItem].Damage / ItemPfb.GetComponent<Items>().all_weapon[IdItem].Speed))+"</color>").ToUpper();
        }

        if (tagItem == "Art")
        {
            PriceSelectItem = ItemPfb.GetComponent<Items>().all_artifact[IdItem].Price / 2;
            ic_selectitem.sprite = ItemPfb.GetComponent<Items>().all_artifact[IdItem].Icon;
            ic_selectitem.GetComponent<RectTransform>().sizeDelta = new Vector2(25, 25);
            t_info_itemInvent.text = string.Empty;
        }

        t_price_sale_label.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[27]+" <color=orange>"+PriceSelectItem * CountInventSold.value + " RUB</color>").ToUpper();
        // Stores the selection that Press_Sale_Selectable_Item will sell.
        TagSelectItem = tagItem;
        IdSelectItem = IdItem;
        Panel_Invent_info.SetActive(true);
    }

    //вернуть предмет из слота в инвентарь
    public void ReturntoInvent(int IdItem = 0,string TagItem = "",int Count = 1)
    {
        // An id of 0 is ignored, so nothing is returned.
        if (IdItem != 0)
        {
            bool haveitem = false;
            int nullitem = 999;
            for (int i = 0; i < ItemclassesArray.Length; i++)
            {
                // Keeps the first free slot seen before any match. When a slot with the same tag
                // and id is found, the count is added there and the scan stops. Example: slot 0
                // holds armour 3 and slot 1 is empty; returning weapon 5 fills slot 1 with that
                // weapon.
                if (nullitem == 999 & ItemclassesArray[i].TagItem == string.Empty)
                {
                    nullitem = i;
                }
                if (ItemclassesArray[i].TagItem == TagItem & ItemclassesArray[i].Id == IdItem)
                {
                    ItemclassesArray[i].CountItems += Count;
                    haveitem = true;
                    break;
                }
            }
            // When there is no match and no free slot, the returned item is not stored anywhere.
            if (!haveitem && nullitem != 999)
            {
                ItemclassesArray[nullitem].Id = IdItem;
                ItemclassesArray[nullitem].TagItem = TagItem;
                ItemclassesArray[nullitem].CountItems = Count;
            }
        }
    }


    //показать подпанел
    public void Press_Show_SubPanel(int IdPanel = 0)
    {
        //выключим все панели
        for (int i = 0; i < ArSubPanels.Length; i++)
        {
            ArSubPanels[i].SetActive(false);
        }

        //включим все кнопки выбора панелей
        for (int i = 0; i < btn_subpanels.Length; i++)
        {
            btn_subpanels[i].interactable = true;
        }

        //выключим выбранную кнопку
        btn_subpanels[IdPanel].interactable = false;
        // IdPanel indexes both btn_subpanels and ArSubPanels, so the two arrays must line up by
        // position.
        ArSubPanels[IdPanel].SetActive(true);

        //инвентарь
        if (IdPanel == 2)
        {
            // Inventory rows are rebuilt every time sub-panel 2 opens.
            CreateItem();
        }

        //название панели
        UpdateOpenPanelName(IdPanel);
    }

    public void UpdateOpenPanelName(int IdPanels = 0)
    {
        // Builds the title from the fixed game name plus the caption of the active tab.
        t_title_panel.text = ("<size=12><color=orange>WAR GROUPS</color></size>\n " + btn_subpanels[IdPanels].targetGraphic.GetComponent<Text>().text).ToUpper();
    }

    //создать файл профиля
    public void Crate_Merc_File()
    {
        // Any existing profile file is deleted first. A fresh profile is then written with 100
        // empty inventory slots and only the first squad marked as existing.
        if (File.Exists(Application.persistentDataPath + "/Wg_sys_msc.sgf"))
        {
            File.Delete(Application.persistentDataPath + "/Wg_sys_msc.sgf");
        }
        mm_player_Class.curcls = new mm_player_Class();
        mm_player_Class.curcls.ItemsArray = new InventItem_Class[100];

        // This relies on the mm_player_Class constructor having already filled MrcMy.
        mm_player_Class.curcls.MrcMy[0].SquadeExist = 1;//первый отряд
        for (int i = 0; i < mm_player_Class.curcls.ItemsArray.Length; i++)
        {
            mm_player_Class.curcls.ItemsArray[i] = new InventItem_Class();
        }
        mm_profilePanel_scripts.Cpls.Clear();
        mm_profilePanel_scripts.Cpls.Add(mm_player_Class.curcls);
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/Wg_sys_msc.sgf");
        bf.Serialize(file, mm_profilePanel_scripts.Cpls);
        file.Close();
    }

    //загрузить файл профиля
    public void Load_Merc_FIle()
    {
        // When the file is missing, the else branch creates it and calls this method again, and
        // the second call then finds it.
        if (File.Exists(Application.persistentDataPath + "/Wg_sys_msc.sgf"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + "/Wg_sys_msc.sgf", FileMode.Open))
            {
                mm_profilePanel_scripts.Cpls = (List<mm_player_Class>)bf.Deserialize(file);
            }
            // After the loop, curcls points at the last profile in the list.
            foreach (mm_player_Class i in mm_profilePanel_scripts.Cpls)
            {
                mm_player_Class.curcls = i;
            }
            // Only non-empty saved slots are copied. A local slot whose saved counterpart is empty
            // keeps whatever it already held. The saved ItemsArray is indexed up to
            // ItemclassesArray.Length.
            for (int i =0;i<ItemclassesArray.Length;i++)
            {
                if (mm_player_Class.curcls.ItemsArray[i].TagItem != string.Empty)
                {
                    ItemclassesArray[i].TagItem = mm_player_Class.curcls.ItemsArray[i].TagItem;
                    ItemclassesArray[i].Id = mm_player_Class.curcls.ItemsArray[i].Id;
                    ItemclassesArray[i].CountItems = mm_player_Class.curcls.ItemsArray[i].CountItems;
                }
            }
            for (int i = 0; i < mm_player_Class.curcls.MrcMy.Length; i++)
            {
                // A nonzero SquadeExist gives a filled card. Zero shows the NullMerc icon with the
                // EventText[22] caption.
                if (mm_player_Class.curcls.MrcMy[i].SquadeExist != 0)
                {
                    ArrayMercs[i].GetComponent<mm_profilePanel_merc_item_scripts>().IdSq = i;
                    ArrayMercs[i].GetComponent<mm_profilePanel_merc_item_scripts>().SqExist = 1;
                    ResetInfoSquadeMerc(i);//обновим информацию
                }
                else
                {
                    ArrayMercs[i].GetComponent<mm_profilePanel_merc_item_scripts>().ic_Icon.sprite = NullMerc;
                    ArrayMercs[i].GetComponent<mm_profilePanel_merc_item_scripts>().t_name.text = string.Empty + MainPanel.GetComponent<mm_main_scripts>().EventText[22];
                }
            }
        }
        else
        {
            Crate_Merc_File();
            Load_Merc_FIle();
        }
    }

    private void ResetInfoSquadeMerc(int IdMercSq = 0)
    {
        // Shows a squad slot as owned: the mercenary icon and the EventText[23] caption.
        ArrayMercs[IdMercSq].GetComponent<mm_profilePanel_merc_item_scripts>().ic_Icon.sprite = MercIcon;
        ArrayMercs[IdMercSq].GetComponent<mm_profilePanel_merc_item_scripts>().t_name.text = (MainPanel.GetComponent<mm_main_scripts>().EventText[23]).ToUpper();
    }


    private void CreateItem()
    {
        // Content height starts at 500 and grows with each row: 65 per armour, 30 per weapon or
        // artifact. Example: two armours and one rifle give 500 + 65 + 65 + 30 = 660.
        Inventcapacity = 0;
        SizeInventrct = 500;

        ArmoreYpos = -15;
        CreateItems = 0;
        
        PistolPosY = -15;
        SgunPosY = -15;
        riflePosY = -15;
        snipPosY = -15;
        WpnPosY = -15;

        // Old rows are destroyed before the new ones are built, so repeated calls do not stack
        // duplicates.
        for (int i = 0; i < ArrayOldItems.Length; i++)
        {
            if (ArrayOldItems[i])
            {
                Destroy(ArrayOldItems[i]);
            }
        }
        for (int i = 0; i < ItemclassesArray.Length; i++)
        {
            if (ItemclassesArray[i].TagItem != string.Empty)
            {
                if (ItemclassesArray[i].TagItem == "Armore")
                {
                    Instancearmore(i);
                }
                if (ItemclassesArray[i].TagItem == "Weapon")
                {
                    InstanceWeapon(i);
                }
                if (ItemclassesArray[i].TagItem == "Art")
                {
                    InstanceArt(i);
                }
            }
        }
        rct_invent.sizeDelta = new Vector2(rct_invent.sizeDelta.x, SizeInventrct);

        // Inventcapacity counts the rows drawn in this rebuild.
        t_inve_capacity.text = Inventcapacity + " / 0";
    }

    private void InstanceArt(int IdArt = 0)
    {
        // Artifacts are cloned from the pistol template and stacked in its column. PistolPosY
        // moves down by 40 per row: -15, -55, -95.
        GameObject curgm = Instantiate(pistol_pref);
        curgm.transform.SetParent(pistol_pref.transform.parent);
        curgm.transform.localScale = new Vector2(1, 1);
        curgm.transform.position = pistol_pref.transform.position;
        curgm.GetComponent<RectTransform>().anchoredPosition = new Vector2(pistol_pref.GetComponent<RectTransform>().anchoredPosition.x, PistolPosY);
        PistolPosY -= 40;
            //задаем первоначальные параметры
        curgm.GetComponent<mm_invent_item_scripts>().Icon.sprite = ItemPfb.GetComponent<Items>().all_artifact[ItemclassesArray[IdArt].Id].Icon; 
        curgm.GetComponent<mm_invent_item_scripts>().IdItem = ItemclassesArray[IdArt].Id; 
        curgm.GetComponent<mm_invent_item_scripts>().CountItem = ItemclassesArray[IdArt].CountItems;
        curgm.GetComponent<mm_invent_item_scripts>().t_count_item.text = "" + curgm.GetComponent<mm_invent_item_scripts>().CountItem;
        curgm.GetComponent<mm_invent_item_scripts>().Tagitem = "Art";
        curgm.SetActive(true);
            //запись в массив
        ArrayOldItems[CreateItems] = curgm;
            //обновляем размер ректа
        SizeInventrct += 30;
            //обновляем емкость инвентаря
        Inventcapacity += 1;
            //обновим число созданных предметов
        CreateItems += 1;
    }

    private void Instancearmore(int IdItemIncalssArray = 0)
    {
        //создаем объект
        GameObject curgm = Instantiate(armore_pref);
        // The clone joins the template's parent at unit scale, and only the Y of its anchored
        // position is changed.
        curgm.transform.SetParent(armore_pref.transform.parent);
        curgm.transform.localScale = new Vector2(1, 1);
        curgm.transform.position = armore_pref.transform.position;
        curgm.GetComponent<RectTransform>().anchoredPosition = new Vector2(armore_pref.GetComponent<RectTransform>().anchoredPosition.x, ArmoreYpos);
            //задаем первоначальные параметры
        curgm.GetComponent<mm_invent_item_scripts>().Icon.sprite = ItemPfb.GetComponent<Items>().all_armore[ItemclassesArray[IdItemIncalssArray].Id].Icon; 
        curgm.GetComponent<mm_invent_item_scripts>().IdItem = ItemclassesArray[IdItemIncalssArray].Id; 
        curgm.GetComponent<mm_invent_item_scripts>().CountItem = ItemclassesArray[IdItemIncalssArray].CountItems;
        curgm.GetComponent<mm_invent_item_scripts>().t_count_item.text = "" + curgm.GetComponent<mm_invent_item_scripts>().CountItem;
        curgm.GetComponent<mm_invent_item_scripts>().Tagitem = "Armore";
        curgm.SetActive(true);
        // Armour rows sit 63 apart: -15, -78, -141.
        ArmoreYpos -= 63;
            //запись в массив
        ArrayOldItems[CreateItems] = curgm;
            //обновляем размер ректа
        SizeInventrct += 65;
            //обновляем емкость инвентаря
        Inventcapacity += 1;
            //обновим число созданных предметов
        CreateItems += 1;
    }

    private void InstanceWeapon(int IdItemIncalssArray = 0)
    {
        // WpnClass 0 and 1 use the shotgun column, 2 the rifle column, and 3 and 4 the sniper
        // column. Any other value keeps the pistol template, with WpnPosY as last set.
        GameObject curgm = pistol_pref;
        //выбираем подходящую категорию для предмета
        switch (ItemPfb.GetComponent<Items>().all_weapon[ItemclassesArray[IdItemIncalssArray].Id].WpnClass)
        {
            case 0:
                {
                    curgm = sgun_pref;
                    WpnPosY = SgunPosY;
                }
            break;
            case 1:
                {
                    curgm = sgun_pref;
                    WpnPosY = SgunPosY;
                }
                break;
            case 2:
                {
                    curgm = rifle_pref;
                    WpnPosY = riflePosY;
                }
                break;
            case 3:
                {
                    curgm = sniper_pref;
                    WpnPosY = snipPosY;
                }
                break;
            case 4:
                {
                    curgm = sniper_pref;
                    WpnPosY = snipPosY;
                }
                break;
        }

        Inventcapacity += 1;

        GameObject tpobj = Instantiate(curgm);
        tpobj.transform.SetParent(curgm.transform.parent);
        tpobj.transform.localScale = new Vector2(1, 1);
        tpobj.transform.position = curgm.transform.position;
        // X comes from the chosen template, and Y from that column's cursor.
        tpobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(curgm.GetComponent<RectTransform>().anchoredPosition.x, WpnPosY);
        tpobj.GetComponent<mm_invent_item_scripts>().Icon.sprite = ItemPfb.GetComponent<Items>().all_weapon[ItemclassesArray[IdItemIncalssArray].Id].Icon;
        tpobj.GetComponent<mm_invent_item_scripts>().IdItem = ItemclassesArray[IdItemIncalssArray].Id;
        tpobj.GetComponent<mm_invent_item_scripts>().CountItem = ItemclassesArray[IdItemIncalssArray].CountItems;
        tpobj.GetComponent<mm_invent_item_scripts>().t_count_item.text = "" + tpobj.GetComponent<mm_invent_item_scripts>().CountItem;
        tpobj.GetComponent<mm_invent_item_scripts>().Tagitem = "Weapon";
        ArrayOldItems[CreateItems] = tpobj;
        tpobj.SetActive(true);
        CreateItems += 1;
        // Moves the chosen column's cursor down 40 so the next weapon of that class sits below.
        // Example: two rifles land at -15 and -55.
        switch (ItemPfb.GetComponent<Items>().all_weapon[ItemclassesArray[IdItemIncalssArray].Id].WpnClass)
        {
            case 0:
                {
                    SgunPosY -= 40;
                }
                break;
            case 1:
                {
                    SgunPosY -= 40;
                }
                break;
            case 2:
                {
                    riflePosY -= 40;
                }
                break;
            case 3:
                {
                    snipPosY -= 40;
                }
                break;
            case 4:
                {
                    snipPosY -= 40;
                }
                break;
        }

        SizeInventrct += 30;
    }
}
