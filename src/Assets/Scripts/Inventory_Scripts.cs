/*
 * Runs a squad inventory screen. Start_Inventory binds it to a squad object, pauses the game,
 * selects the first present warrior and fills the health sliders, item grid and artifact panel.
 * Equip and artifact clicks change the squad's Inventory and ArtArray arrays and the selected
 * warrior, then redraw through RefreshInvent, ReloadArtContainerInfo and
 * Refresh_Weapon_armore_info. SquadeInformer and NowWarrior are the shared state most methods
 * read, so Start_Inventory has to run before the other handlers. When Loader.lngc.IdGame is 3,
 * name and equipment changes are also sent through Multiplayer_Listener. Press_Close_Invent
 * restores the time scale and destroys the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Inventory_Scripts : MonoBehaviour
{
    /// <summary>
    /// Empty squad slot chosen by open_need_warrior for recruiting;
    /// Inventory_WarAdded_Scripts.Press_buy reads it as the slot to fill.
    /// </summary>
    public int IdWarriorBuys;
    public Button[] Array_btn_artefact = new Button[3];
    /// <summary>
    /// Grid cells built by the last RefreshInvent; they are destroyed and the array is replaced on
    /// every redraw.
    /// </summary>
    public GameObject[] ArrayObjInst;
    public Slider Sl_rad;
    public Slider sl_all_health;
    public Slider sl_hp;
    public Slider sl_hung;
    public GameObject SquadeInformer;
    /// <summary>
    /// Selected warrior, set only by open_need_warrior; read by update_health, the name editor and
    /// all equip and stat code.
    /// </summary>
    private GameObject NowWarrior;
    public GameObject Pf_cont;
    public GameObject Pnl_info_statarmwpn;
    public GameObject Panel_InfoItem;
    public GameObject Panel_added_warrior;
    public GameObject Panel_editName;
    /// <summary>
    /// Horizontal threshold for the item tooltip, set in Start_Inventory to two thirds of the
    /// screen width.
    /// </summary>
    private float HSFX;
    public Image Icon_Armore;
    public Image Icon_Weapon;
    public InputField inp_change_warname;
    public InputField inp_cnhangename;
    public AudioClip ac_open;
    public AudioClip ac_close;
    /// <summary>
    /// Artifact bonus text rebuilt from empty on each ReloadArtContainerInfo call.
    /// </summary>
    private string ItmAddedInfo = string.Empty;
    public Vector2 AddedPos;
    public Text t_art_stat;
    public Text t_name_armore;
    public Text t_name_weapon;
    public Text t_info_descr;
    public Text t_info_name_item;
    public Text t_rekrut_labelpanel;
    public Text t_squade_info;
    public Text t_stat;
    public Text t_titlestat;
    public Text t_warrior_name;
    /// <summary>
    /// Countdown in seconds between health slider refreshes in Update.
    /// </summary>
    private float time_to_up = 0.2f;
    public Sprite NullarIcon;
    public RectTransform InventRc;
    public UnityEngine.UI.Button[] Warriror_Btn;
    private int full_health;
    private int NowIdWarrior;
    private int now_halth;
    /// <summary>
    /// Turns the Update polling on; update_health turns it off when the squad is gone or its total
    /// health reaches zero.
    /// </summary>
    private bool work;

    public Inventory_Scripts()
    {
        // 999 is the value this class also uses for an empty artifact slot and for
        // keep-current-warrior in open_need_warrior.
        this.IdWarriorBuys = 999;
    }

    /// <summary>
    /// Moves the artifact in slot IdBttn back into the squad inventory.
    /// </summary>
    public void Press_to_Artifact(int IdBttn)
    {
        // The slot is cleared only when it holds an artifact (not 999) and addItemToSquade accepts
        // the item; if the add fails, the artifact stays equipped and nothing is redrawn.
        if (this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[IdBttn] != 999 &&
            Loader.msc.addItemToSquade(this.SquadeInformer, "Art",
                this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[IdBttn], 1))
        {
            this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[IdBttn] = 999;
            this.Array_btn_artefact[IdBttn].GetComponent<Image>().sprite = null;
            Loader.msc.play_effect(Loader.msc.ac_click);
            // Reloading the artifact panel recomputes the summed bonuses without the removed
            // artifact before the grid is redrawn.
            this.ReloadArtContainerInfo();
            this.RefreshInvent();
        }
    }

    public void Press_GetItemFromSklad()
    {
        // Outside IdGame 3 this opens a loot panel for the squad and closes the inventory without
        // reopening the squad panel; in IdGame 3 it only shows a message.
        if (Loader.lngc.IdGame != 3)
        {
            GameObject gameObject = Instantiate<GameObject>(Loader.lngc.Prefab_Loot);
            gameObject.GetComponent<PanelLoot_scripts>().rstart_show_sklad(this.SquadeInformer);
            Loader.msc.play_effect(Loader.msc.ac_click);
            this.Press_Close_Invent(false);
        }
        else
            Loader.msc.show_panel_message(string.Empty, Loader.lngc.EventsText[283], false, false);
    }

    /// <summary>
    /// Sums the stat bonuses of every equipped artifact, pushes the totals to the squad, and lists
    /// the non-zero totals as coloured text.
    /// </summary>
    public void ReloadArtContainerInfo()
    {
        int radiation = 0;
        int armore = 0;
        int health = 0;
        int resist = 0;
        int hunger = 0;
        int mutantArmore = 0;
        int weaponDamage = 0;
        this.ItmAddedInfo = string.Empty;
        // Counts occupied slots; zero means the text is cleared and any
        // Artifact_EffectSquade_Scripts component is removed from the squad.
        int artCount = 0;
        for (int index = 0; index < this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray.Length; ++index)
        {
            // A 999 entry marks an empty slot, whose button image is hidden.
            if (this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[index] != 999)
            {
                this.Array_btn_artefact[index].GetComponent<Image>().enabled = true;
                ++artCount;
                Artifact_Class artifactClass = Loader.itmc.all_artifact[this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[index]];
                this.Array_btn_artefact[index].GetComponent<Image>().sprite =
                    Loader.itmc.all_artifact[this.SquadeInformer.GetComponent<Squade_Scripts>().ArtArray[index]].Icon;
                radiation += artifactClass.Rad_added_removed;
                armore += artifactClass.Arm_added_removed;
                health += artifactClass.Hel_added;
                resist += artifactClass.Res_added_removed;
                hunger += artifactClass.Hun_added_removed;
                weaponDamage += artifactClass.WeaponDamage_Aded;
                mutantArmore += artifactClass.Mut_armore_added;
            }
            else
                this.Array_btn_artefact[index].GetComponent<Image>().enabled = false;
        }

        // Runs before Refresh_Weapon_armore_info so that the stat text shows whatever this call
        // changes on the warriors.
        this.SquadeInformer.GetComponent<Squade_Scripts>()
            .AddedArtEffectToWarriors(armore, resist, weaponDamage, mutantArmore, radiation, health, hunger);
        this.Refresh_Weapon_armore_info();
        // Green marks a helpful total and orange a harmful one: higher armour, resist, mutant
        // armour, health and damage are green, while radiation and hunger are green only when
        // negative. Health, mutant armour and damage are listed only when positive. Example:
        // artifacts with radiation +3 and -5 give -2, shown in green as "-2/m".
        if (artCount > 0)
        {
            if (armore > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[5] + " <color=green>+" + armore + "</color>%\n";
            if (armore < 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[5] + " <color=orange>" + armore + "</color>%\n";
            if (health > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[157] + " <color=green>+" + health + "</color>/m\n";
            if (hunger < 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[172] + " <color=green>" + hunger + "</color>/m\n";
            if (hunger > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[172] + " <color=orange>+" + hunger + "</color>/m\n";
            if (mutantArmore > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[171] + " <color=green>+" + mutantArmore + "</color>%\n";
            if (radiation < 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[69] + " <color=green>" + radiation + "</color>/m\n";
            if (radiation > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[69] + " <color=orange>+" + radiation + "</color>/m\n";
            if (resist > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[34] + " <color=green>+" + resist + "</color>%\n";
            if (resist < 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[34] + " <color=orange>" + resist + "</color>%\n";
            if (weaponDamage > 0)
                this.ItmAddedInfo = this.ItmAddedInfo + Loader.lngc.EventsText[174] + " <color=green>+" + weaponDamage + "</color>";
            this.t_art_stat.text = (string.Empty + this.ItmAddedInfo + string.Empty).ToUpper();
        }
        else
        {
            this.t_art_stat.text = string.Empty;
            if (this.SquadeInformer.GetComponent<Artifact_EffectSquade_Scripts>() != null)
                UnityEngine.Object.Destroy(this.SquadeInformer.GetComponent<Artifact_EffectSquade_Scripts>());
        }
    }

    public void Press_changeName()
    {
        // The name editor opens only when MainMethods_Scripts.check_fo_wchv() returns true; the
        // fields are prefilled with the current squad and warrior names.
        if (MainMethods_Scripts.check_fo_wchv())
        {
            this.inp_cnhangename.text = string.Empty + this.SquadeInformer.GetComponent<Squade_Scripts>().PlNameSq;
            this.inp_change_warname.text = string.Empty + this.NowWarrior.GetComponent<Warrior_Scripts>().NameWarrior;
            Loader.msc.play_effect(Loader.msc.ac_click);
            this.Panel_editName.SetActive(true);
        }
        else
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[75], false, true);
    }

    /// <summary>
    /// Writes both edited names back, refreshes the two labels, and in IdGame 3 sends only the
    /// squad name as "sqn&amp;UID&amp;name".
    /// </summary>
    public void Press_Save_Name()
    {
        Loader.msc.play_effect(Loader.msc.ac_click);
        // If the squad object is gone, a message is shown and the screen closes without reopening
        // the squad panel.
        if (this.SquadeInformer == null)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            this.Press_Close_Invent(false);
        }
        else
        {
            this.SquadeInformer.GetComponent<Squade_Scripts>().PlNameSq = this.inp_cnhangename.text;
            this.NowWarrior.GetComponent<Warrior_Scripts>().NameWarrior = this.inp_change_warname.text;
            this.Panel_editName.SetActive(false);
            this.t_warrior_name.text = string.Empty + this.NowWarrior.GetComponent<Warrior_Scripts>().NameWarrior.ToUpper();
            this.t_squade_info.text =
                string.Empty +
                (Loader.lngc.EventsText[7] + " <color=orange>" +
                 Loader.msc.MGC.GetComponent<Groups_Scripts>().Name_Groups + "</color>\n<color=orange>" +
                 this.SquadeInformer.GetComponent<Squade_Scripts>().PlNameSq + "</color>").ToUpper();
            if (Loader.lngc.IdGame != 3)
                return;
            Multiplayer_Listener.send_message("sqn&" + this.SquadeInformer.GetComponent<Squade_Scripts>().UID + "&" + this.inp_cnhangename.text, true);
        }
    }

    /// <summary>
    /// Sets the tooltip to the item's description and places it beside the pointer, pushed toward
    /// the middle of the screen.
    /// </summary>
    public void ShowInfoItem(GameObject Item, int PosX, int PosY)
    {
        this.t_info_name_item.text =
            Loader.msc.GetDescript_Items(Item.GetComponent<Inventory_Item_Scripts>().Id,
                Item.GetComponent<Inventory_Item_Scripts>().TagItem).ToUpper();
        this.t_info_descr.text = string.Empty;
        // HSFX is cast to int before dividing. Example: a 1200 px wide screen gives HSFX 800 and a
        // shift of 266, so PosX 900 becomes 634 and PosX 300 becomes 566.
        if ((double) PosX > (double) this.HSFX)
            PosX -= (int) this.HSFX / 3;
        else
            PosX += (int) this.HSFX / 3;
        this.Panel_InfoItem.transform.position = new Vector3((float) PosX, (float) PosY, 0.0f);
        this.Panel_InfoItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the weapon and armour stat panel; UpToStat hides it again.
    /// </summary>
    public void DownToStat()
    {
        this.Pnl_info_statarmwpn.SetActive(true);
    }

    public void UpToStat()
    {
        this.Pnl_info_statarmwpn.SetActive(false);
    }

    /// <summary>
    /// Equips weapon IdWpn on the selected warrior and returns the old weapon to the squad
    /// inventory. Returns false if the squad is gone or there is no room for the old weapon, in
    /// which case the swap is undone.
    /// </summary>
    public bool DblClcToWeapon(int IdWpn = 0)
    {
        if (this.SquadeInformer == null)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            this.Press_Close_Invent(false);
            return false;
        }
        else
        {
            int indexWeapon = this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Weapon;
            this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Weapon = IdWpn;
            this.NowWarrior.GetComponent<Warrior_Scripts>().Refresh_Weapon();
            this.Refresh_Weapon_armore_info();
            // An old index of 0 returns nothing to the inventory, so the grid is not redrawn.
            if (indexWeapon != 0)
            {
                // flag stays true until a stack of the same weapon is found; index1 records the
                // first empty slot seen before that.
                bool flag = true;
                int index1 = -1;
                for (int index2 = 0; index2 < this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length; ++index2)
                {
                    if (this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].TagItem == "Weapon" &&
                        this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].Id == indexWeapon)
                    {
                        // A matching stack takes the old weapon by raising its count by one.
                        ++this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].CountItems;
                        flag = false;
                        break;
                    }

                    if (index1 < 0 &&
                        this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].TagItem == string.Empty)
                        index1 = index2;
                }

                if (flag)
                {
                    // With no matching stack and no empty slot, the old weapon goes back on the
                    // warrior and the screen is refreshed again.
                    if (index1 < 0)
                    {
                        this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Weapon = indexWeapon;
                        this.NowWarrior.GetComponent<Warrior_Scripts>().Refresh_Weapon();
                        this.Refresh_Weapon_armore_info();
                        return false;
                    }

                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].TagItem = "Weapon";
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].Id = indexWeapon;
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].CountItems = 1;
                }

                this.RefreshInvent();
            }

            // Only IdGame 3 sends the change, as "wn&warriorUID&weaponId".
            if (Loader.lngc.IdGame != 3)
                return true;
            Multiplayer_Listener.send_message("wn&" + this.NowWarrior.GetComponent<Warrior_Scripts>().UID + "&" + IdWpn, true);
            return true;
        }
    }

    /// <summary>
    /// Same swap as DblClcToWeapon for armour, matching inventory entries tagged "Armore" and
    /// sending "ar&amp;warriorUID&amp;armourId" in IdGame 3.
    /// </summary>
    public bool DblClcToArmore(int IdWArm = 0)
    {
        if (this.SquadeInformer == null)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            this.Press_Close_Invent(false);
            return false;
        }
        else
        {
            int indexArmore = this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Armore;
            this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Armore = IdWArm;
            this.NowWarrior.GetComponent<Warrior_Scripts>().Refresh_Armore();
            this.Refresh_Weapon_armore_info();
            // An old armour index of 0 returns nothing to the inventory.
            if (indexArmore != 0)
            {
                bool flag = true;
                int index1 = -1;
                for (int index2 = 0; index2 < this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length; ++index2)
                {
                    if (this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].TagItem == "Armore" &&
                        this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].Id == indexArmore)
                    {
                        ++this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].CountItems;
                        flag = false;
                        break;
                    }

                    if (index1 < 0 &&
                        this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index2].TagItem == string.Empty)
                        index1 = index2;
                }

                if (flag)
                {
                    // No stack and no empty slot: the old armour is put back and false is
                    // returned.
                    if (index1 < 0)
                    {
                        this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Armore = indexArmore;
                        this.NowWarrior.GetComponent<Warrior_Scripts>().Refresh_Armore();
                        this.Refresh_Weapon_armore_info();
                        return false;
                    }

                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].TagItem = "Armore";
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].Id = indexArmore;
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].CountItems = 1;
                }

                this.RefreshInvent();
            }

            if (Loader.lngc.IdGame != 3)
                return true;
            Multiplayer_Listener.send_message(
                "ar&" + this.NowWarrior.GetComponent<Warrior_Scripts>().UID + "&" + IdWArm, true);
            return true;
        }
    }

    /// <summary>
    /// Calls DblClcToWeapon with index 0, which puts index 0 on the warrior and returns the current
    /// weapon to the inventory.
    /// </summary>
    public void Press_To_WarWeapon()
    {
        this.DblClcToWeapon();
    }

    /// <summary>
    /// Calls DblClcToArmore with index 0, which puts index 0 on the warrior and returns the current
    /// armour to the inventory.
    /// </summary>
    public void Press_To_WarArmore()
    {
        this.DblClcToArmore();
    }

    /// <summary>
    /// Entry point that binds the screen to a squad. The first present warrior is opened before
    /// update_health runs, because update_health reads NowWarrior; the grid and artifact panel are
    /// then built and polling begins.
    /// </summary>
    public void Start_Inventory(GameObject SquadeInformers)
    {
        Loader.lngc.Pause();
        this.HSFX = (float) Screen.width / 1.5f;
        this.SquadeInformer = SquadeInformers;
        this.sl_hp.gameObject.SetActive(true);
        this.Sl_rad.gameObject.SetActive(true);
        this.sl_hung.gameObject.SetActive(true);
        this.sl_all_health.gameObject.SetActive(true);
        this.t_squade_info.text =
            (Loader.lngc.EventsText[7] + " <color=orange>" +
             Loader.msc.MGC.GetComponent<Groups_Scripts>().Name_Groups + "</color>\n<color=orange>" +
             this.SquadeInformer.GetComponent<Squade_Scripts>().PlNameSq + "</color>").ToUpper();
        // The six title lines line up by position with the six value lines written by
        // Refresh_Weapon_armore_info.
        this.t_titlestat.text =
            (string.Empty + Loader.lngc.EventsText[13] + "\n" + Loader.lngc.EventsText[35] + "\n" +
             Loader.lngc.EventsText[15] + "\n" + Loader.lngc.EventsText[5] + "\n" + Loader.lngc.EventsText[34] +
             "\n" + Loader.lngc.EventsText[171]).ToUpper();
        this.t_rekrut_labelpanel.text = Loader.lngc.EventsText[346].ToUpper();
        for (int index = 0; index < this.SquadeInformer.GetComponent<Squade_Scripts>().Warriors.Length; ++index)
        {
            if (this.SquadeInformer.GetComponent<Squade_Scripts>().Warriors[index] !=
                null)
            {
                this.Warriror_Btn[index].GetComponent<Image>().sprite = this.SquadeInformer.GetComponent<Squade_Scripts>()
                    .Warriors[index].GetComponent<Warrior_Scripts>().IconNPC;
                // Only the first present warrior is opened, because NowWarrior is then no longer
                // null.
                if (this.NowWarrior == null)
                    this.open_need_warrior(index);
            }
        }

        this.update_health();
        this.RefreshInvent();
        this.ReloadArtContainerInfo();
        this.work = true;
        Loader.msc.play_effect(ac_open);
    }

    /// <summary>
    /// Recomputes the squad health slider. Each present warrior adds 500 to the maximum and its
    /// Health to the value. Example: warriors at 500, 250 and 0 give a maximum of 1500 and a value
    /// of 750.
    /// </summary>
    public void update_health()
    {
        if (this.SquadeInformer == null)
        {
            this.work = false;
        }
        else
        {
            this.now_halth = 0;
            this.full_health = 0;
            foreach (GameObject warrior in this.SquadeInformer.GetComponent<Squade_Scripts>().Warriors)
            {
                if (warrior != null)
                {
                    this.full_health += 500;
                    this.now_halth += warrior.GetComponent<Warrior_Scripts>().Health;
                }
            }

            this.sl_all_health.maxValue = (float) this.full_health;
            this.sl_all_health.value = (float) this.now_halth;
            this.Sl_rad.value = (float) this.SquadeInformer.GetComponent<Squade_Scripts>().Radiation;
            this.sl_hung.value = (float) this.SquadeInformer.GetComponent<Squade_Scripts>().Hunger;
            this.sl_hp.value = (float) this.NowWarrior.GetComponent<Warrior_Scripts>().Health;
            // Polling stops once the total health is zero or below.
            if (this.now_halth > 0)
                return;
            this.work = false;
        }
    }

    /// <summary>
    /// Refreshes health every 0.2 s while work is true, counting down by Time.fixedDeltaTime each
    /// frame.
    /// </summary>
    private void Update()
    {
        if (!this.work)
            return;
        this.time_to_up -= Time.fixedDeltaTime;
        if ((double) this.time_to_up > 0.0)
            return;
        this.time_to_up = 0.2f;
        this.update_health();
    }

    /// <summary>
    /// Selects the warrior in squad slot IdWarrior, or opens the recruit panel if that slot is
    /// empty. Passing 999 selects the current index again.
    /// </summary>
    private void open_need_warrior(int IdWarrior)
    {
        if (IdWarrior == 999)
            IdWarrior = this.NowIdWarrior;
        if (this.SquadeInformer.GetComponent<Squade_Scripts>().Warriors[IdWarrior] !=
            null)
        {
            this.NowWarrior = this.SquadeInformer.GetComponent<Squade_Scripts>().Warriors[IdWarrior];
            this.NowIdWarrior = IdWarrior;
            // Buttons 0 to 3 are all enabled, then the selected warrior's button is disabled to
            // show the selection.
            this.Warriror_Btn[0].interactable = true;
            this.Warriror_Btn[1].interactable = true;
            this.Warriror_Btn[2].interactable = true;
            this.Warriror_Btn[3].interactable = true;
            this.Warriror_Btn[IdWarrior].interactable = false;
            this.t_warrior_name.text = string.Empty + this.NowWarrior.GetComponent<Warrior_Scripts>().NameWarrior.ToUpper();
            this.Refresh_Weapon_armore_info();
        }
        else
        {
            // Remembers the empty slot so the recruit panel knows which slot to fill.
            this.IdWarriorBuys = IdWarrior;
            this.Panel_added_warrior.SetActive(true);
        }
    }

    /// <summary>
    /// Button handler that closes the screen if the squad object is gone, otherwise selects the
    /// warrior.
    /// </summary>
    public void Press_To_Warrior(int id_war_toopen = 0)
    {
        if (this.SquadeInformer == null)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            this.Press_Close_Invent(false);
        }
        else
        {
            this.open_need_warrior(id_war_toopen);
            Loader.msc.play_effect(Loader.msc.ac_click);
        }
    }

    /// <summary>
    /// Redraws the selected warrior's equipment icons, names, health slider and six stat lines.
    /// </summary>
    private void Refresh_Weapon_armore_info()
    {
        Weapon_Class currentWeapon = Loader.itmc.all_weapon[this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Weapon];
        Armore_Class currentArmore = Loader.itmc.all_armore[this.NowWarrior.GetComponent<Warrior_Scripts>().Index_Armore];
        this.Icon_Weapon.sprite = currentWeapon.Icon;
        this.Icon_Armore.sprite = currentArmore.Icon;
        this.sl_hp.value = (float) this.NowWarrior.GetComponent<Warrior_Scripts>().Health;
        this.t_name_weapon.text =
            (string.Empty + Loader.lngc.EventsText[4] + " <color=orange>" + currentWeapon.Name + "</color>")
            .ToUpper();
        this.t_name_armore.text =
            (string.Empty + Loader.lngc.EventsText[5] + " <color=orange>" + currentArmore.Name + "</color>")
            .ToUpper();
        // The first line is Damage_Weapon divided by weapon speed, rounded down; example: 45
        // damage at speed 2 shows 22. SpeedClass is used as an index into EventsText.
        this.t_stat.text =
            string.Empty +
            Mathf.Floor(
                (float) this.NowWarrior.GetComponent<Warrior_Scripts>().Damage_Weapon / currentWeapon.Speed) + "\n" +
            Loader.lngc.EventsText[currentWeapon.SpeedClass] + "\n" + currentWeapon.Range + "\n" +
            this.NowWarrior.GetComponent<Warrior_Scripts>().Armore + "%\n" +
            this.NowWarrior.GetComponent<Warrior_Scripts>().RadResist + "%\n" +
            this.NowWarrior.GetComponent<Warrior_Scripts>().MutantArmore + "%";
    }

    /// <summary>
    /// Rebuilds the item grid in two passes: equipment, weapons and artifacts first, then armour
    /// below them. Each item becomes a copy of Pf_cont carrying its inventory index; the scroll
    /// content height is then set to fit.
    /// </summary>
    public void RefreshInvent()
    {
        for (int index = 0; index < this.ArrayObjInst.Length; ++index)
        {
            if (this.ArrayObjInst[index] != null)
                UnityEngine.Object.Destroy(this.ArrayObjInst[index]);
        }

        // The new array has room for 100 cells.
        this.ArrayObjInst = new GameObject[100];
        float x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
        float y = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.y;
        int rowSize = 0;
        int instCount = 0;
        Sprite sprite = null;
        for (int index1 = 0; index1 < this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length; ++index1)
        {
            string tagItem = this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].TagItem;
            int id = this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].Id;
            int size = 0;
            // Only these three tags go into the first pass; armour is placed in the second, and
            // empty or other tags are skipped.
            if (tagItem == "Equip" || tagItem == "Weapon" || tagItem == "Art")
            {
                switch (tagItem)
                {
                    case "Equip":
                        sprite = Loader.itmc.all_equip[id].Icon;
                        size = Loader.itmc.all_equip[id].Size;
                        break;
                    case "Weapon":
                        sprite = Loader.itmc.all_weapon[id].Icon;
                        size = Loader.itmc.all_weapon[id].Size;
                        break;
                    case "Art":
                        sprite = Loader.itmc.all_artifact[id].Icon;
                        size = Loader.itmc.all_artifact[id].Size;
                        break;
                }

                // Rows are 11 size units wide; an item that does not fit starts a new row 30 px
                // lower. Example: sizes 4, 4, 4 put two items on the first row (8 units) and wrap
                // the third.
                if (11 - rowSize >= size)
                {
                }
                else
                {
                    x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
                    rowSize = 0;
                    y -= 30f;
                }

                GameObject gameObject = Instantiate<GameObject>(this.Pf_cont);
                this.ArrayObjInst[instCount] = gameObject;
                gameObject.transform.SetParent(this.Pf_cont.transform.parent);
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
                gameObject.SetActive(true);
                gameObject.GetComponent<Inventory_Item_Scripts>().Icn.sprite = sprite;
                sprite = null;
                // Each size unit is 27.5 px wide but advances x by 30 px, leaving a gap between
                // cells.
                gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(27.5f * size, 25f);
                gameObject.GetComponent<Inventory_Item_Scripts>().TagItem = tagItem;
                gameObject.GetComponent<Inventory_Item_Scripts>().Id = id;
                gameObject.GetComponent<Inventory_Item_Scripts>().CountItems =
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index1].CountItems;
                gameObject.GetComponent<Inventory_Item_Scripts>().t_count.text = string.Empty + gameObject.GetComponent<Inventory_Item_Scripts>().CountItems;
                gameObject.GetComponent<Inventory_Item_Scripts>().NumInInvent = index1;
                x += 30f * size;
                ++instCount;
                rowSize += size;
                // A row that is filled exactly wraps at once, so the next item starts on a fresh
                // row.
                if (rowSize >= 11)
                {
                    rowSize = 0;
                    y -= 30f;
                    x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
                }
            }
        }

        // A partly filled last row moves y down once more so that armour starts below it.
        if (rowSize > 0)
        {
            rowSize = 0;
            y -= 30f;
        }

        x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
        for (int index = 0; index < this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory.Length; ++index)
        {
            string tagItem = this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index].TagItem;
            int id = this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index].Id;
            if (tagItem == "Armore")
            {
                int size = 0;
                sprite = Loader.itmc.all_armore[this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index].Id].Icon;
                size = Loader.itmc.all_armore[this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index].Id].Size;
                // Armour rows are 12 units wide with 25 px per unit and 60 px row height, taller
                // than the first pass.
                if (12 - rowSize >= size)
                {
                }
                else
                {
                    x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
                    rowSize = 0;
                    y -= 60f;
                }

                GameObject gameObject = Instantiate<GameObject>(this.Pf_cont);
                this.ArrayObjInst[instCount] = gameObject;
                gameObject.transform.SetParent(this.Pf_cont.transform.parent);
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
                gameObject.SetActive(true);
                gameObject.GetComponent<Inventory_Item_Scripts>().Icn.sprite = sprite;
                sprite = null;
                gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(25f * size, 55f);
                gameObject.GetComponent<Inventory_Item_Scripts>().TagItem = tagItem;
                gameObject.GetComponent<Inventory_Item_Scripts>().Id = id;
                gameObject.GetComponent<Inventory_Item_Scripts>().CountItems =
                    this.SquadeInformer.GetComponent<Squade_Scripts>().Inventory[index].CountItems;
                gameObject.GetComponent<Inventory_Item_Scripts>().t_count.text = string.Empty + gameObject.GetComponent<Inventory_Item_Scripts>().CountItems;
                gameObject.GetComponent<Inventory_Item_Scripts>().NumInInvent = index;
                x += 25f * size;
                ++instCount;
                rowSize += size;
                if (rowSize >= 12)
                {
                    rowSize = 0;
                    y -= 60f;
                    x = this.Pf_cont.GetComponent<RectTransform>().anchoredPosition.x;
                }
            }
        }

        // Content height is the grid's depth plus 300 px, and the width is kept.
        this.InventRc.sizeDelta = new Vector2(this.InventRc.sizeDelta.x, Mathf.Abs(y) + 300f);
    }

    /// <summary>
    /// Refreshes squad move speed, optionally hands the squad back to the game UI panel, restores
    /// Time.timeScale from Loader.lngc.TimScale and destroys this screen. Failure and loot paths
    /// pass false so the panel is not reopened.
    /// </summary>
    public void Press_Close_Invent(bool Showafter = true)
    {
        if (this.SquadeInformer != null)
        {
            this.SquadeInformer.GetComponent<Squade_Scripts>().sq_refresh_movespeed();
            if (Showafter)
            {
                Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = this.SquadeInformer;
                Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
            }
        }

        Loader.msc.play_effect(this.ac_close);
        Time.timeScale = (float) Loader.lngc.TimScale;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
