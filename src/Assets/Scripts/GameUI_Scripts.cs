/*
 * Drives the in-game info panel for one selected object held in Informer, picking one of four
 * sub-panels (location, squad, monster, PanelCreater) by that object's tag. Press_Open_Panel fills
 * texts and icons from Loader's shared data and hands the same Informer to
 * GameUI_SquadePanel_Scripts for per-frame updates. Press_Close_Panel disables that component
 * again and clears Informer. The panel slides in and out through the Animator triggers "show" and
 * "hide", guarded by the Show flag. CheckToDeath and CheckToRefresh let other code close or redraw
 * the panel only when the changed object is the one on display. Other buttons spawn prefabs
 * (inventory, interaction, upgrade, pause, PDA), change the time scale, heal the shown squad from
 * its inventory, or make a location the group's base.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI_Scripts : MonoBehaviour
{
    /// <summary>
    /// Sprite placed in a warrior icon slot when the squad has no warrior at that index.
    /// </summary>
    public Sprite NullSqIcon;
    public Image Ic_Prewiew_local;
    public Image ic_btn_fight;
    public Image t_mut_icon;
    /// <summary>
    /// Indexed in step with the squad's Warriors array and with sliders_health in
    /// GameUI_SquadePanel_Scripts, so it needs at least as many entries as a squad has warrior
    /// slots.
    /// </summary>
    public Image[] Ic_Warriors;

    public Text t_uppabel_label;
    public Text t_make_base;
    public Text t_mut_name;
    public Text ploc_t_name_local;
    public Text ploc_t_group;
    public Text ploc_t_protect;

    public Text psq_t_namesquade;
    public Text psq_t_damage;
    public Text psq_t_armore;
    public Text psq_t_radiation;
    public Text psq_t_hunger;

    public GameObject panel_time;
    public GameObject Panel_other_buttons;
    public GameObject btn_upgrade_panel;
    public GameObject bot_panel;
    public GameObject btn_make_base;

    public GameObject SquadeInformer; // Игровой отряд.


    public GameObject MS;
    public GameObject MGC;
    /// <summary>
    /// Object currently shown. Its tag selects the sub-panel in Press_Open_Panel, and it is null
    /// after Press_Close_Panel, which the inventory, interaction, death and refresh handlers test
    /// before acting.
    /// </summary>
    public GameObject Informer;

    public GameObject PanelSquade;
    public GameObject PanelLocal;
    public GameObject PanelCreater;
    public GameObject PanelMonster;

    public GameObject pnss_mysq;
    public GameObject pnss_nmsq;
    public GameObject IconNoise;
    public GameObject btn_HealSquade;

    /// <summary>
    /// True once "show" has fired, so repeated Press_Open_Panel calls trigger it only once and
    /// Press_Close_Panel fires "hide" only while the panel is visible.
    /// </summary>
    private bool Show;

    /// <summary>
    /// The value is stored in Loader.lngc.TimScale and copied into Time.timeScale, so the default 0
    /// freezes time-scaled updates. When check_fo_wchv returns false the speed stays unchanged and
    /// a message panel appears instead.
    /// </summary>
    public void Timechange(int timescale = 0)
    {
        if (MainMethods_Scripts.check_fo_wchv())
        {
            Loader.lngc.TimScale = timescale;
            Time.timeScale = Loader.lngc.TimScale;
            Loader.msc.play_effect(Loader.msc.ac_click);
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[326], false, true);
        }
    }

    /// <summary>
    /// The time panel is hidden together with the extra buttons, but it is shown again only when
    /// IdGame is not 3.
    /// </summary>
    public void Press_other()
    {
        if (Panel_other_buttons.activeSelf)
        {
            Panel_other_buttons.SetActive(false);
            panel_time.SetActive(false);
        }
        else
        {
            Panel_other_buttons.SetActive(true);
            if (Loader.lngc.IdGame != 3) { panel_time.SetActive(true); }
        }

        Loader.msc.play_effect(Loader.msc.ac_click);
    }

    public void Press_pauseset()
    {
        Loader.lngc.Pause();
        Instantiate(Loader.lngc.prefab_pause);
        Loader.msc.play_effect(Loader.msc.ac_click);
    }

    /// <summary>
    /// Does nothing when no object is shown; otherwise the inventory is started with the shown
    /// object and the info panel is closed, which clears Informer.
    /// </summary>
    public void Press_Open_Invent()
    {
        if (Informer)
        {
            GameObject ob = Instantiate(Loader.msc.Invent_Prefab);
            ob.GetComponent<Inventory_Scripts>().Start_Inventory(Informer);
            Press_Close_Panel();
        }
    }

    public void Press_Open_Iteraction()
    {
        if (Informer)
        {
            // MySquade is assigned before RStart so that RStart sees the shown object; the later
            // Press_Close_Panel clears Informer but not the reference already handed to the
            // prefab.
            GameObject ob = Instantiate(Loader.msc.Prefab_Iteraction);
            ob.GetComponent<IteractionPanel_Scripts>().MySquade = Informer;
            ob.GetComponent<IteractionPanel_Scripts>().RStart();
            Press_Close_Panel();
            Loader.msc.play_effect(Loader.msc.ac_click);
        }
    }

    /// <summary>
    /// Runs first in Press_Open_Panel so that, when switching from one object to another, at most
    /// the new sub-panel stays visible.
    /// </summary>
    private void DisableallPanels()
    {
        PanelLocal.SetActive(false);
        PanelSquade.SetActive(false);
        PanelCreater.SetActive(false);
        PanelMonster.SetActive(false);
    }

    public void Press_Open_Creater()
    {
        // The shown object becomes PanelCreater itself, so the switch in Press_Open_Panel goes by
        // PanelCreater's own tag.
        Informer = PanelCreater;
        Press_Open_Panel();
    }

    public void Press_Make_base() // Кнопка сделать базой.
    {
        // The group's previous base location, if any, has Base reset to 0 before the shown
        // location is registered through set_new_base.
        if (Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal)
        {
            Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal.GetComponent<Local_Scripts>().Base = 0;
        }

        // Requires Informer to be a location carrying Local_Scripts.
        Loader.msc.set_new_base(Loader.lngc.IdGroup, Informer.GetComponent<Local_Scripts>().LocalId, false);
        btn_make_base.SetActive(false);
        Loader.msc.play_effect(Loader.msc.ac_click);
        // Swaps the make-base button for the upgrade button, matching the Base == 1 branch of the
        // location case in Press_Open_Panel, except when IdGame is 3.
        if (Loader.lngc.IdGame != 3) { btn_upgrade_panel.SetActive(true); }
    }

    public void press_open_upgrade_panel()
    {
        Instantiate(Loader.msc.Prefab_upgrade_panel);
        Press_Close_Panel();
        Loader.msc.play_effect(Loader.msc.ac_click);
    }

    /// <summary>
    /// Closes the panel only if the removed object is the one shown, so changes to other objects
    /// leave the panel alone.
    /// </summary>
    public void CheckToDeath(GameObject InformSq)
    {
        if (Informer && Informer == InformSq)
        {
            Press_Close_Panel();
        }
    }

    /// <summary>
    /// Redraws with fresh data for the shown object; Show is already true then, so the show
    /// animation is not replayed.
    /// </summary>
    public void CheckToRefresh(GameObject InformSq)
    {
        if (Informer && Informer == InformSq)
        {
            Press_Open_Panel();
        }
    }

    /// <summary>
    /// Requires Informer to be non-null. A tag matching no case leaves every sub-panel hidden but
    /// still triggers the show animation.
    /// </summary>
    public void Press_Open_Panel()
    {
        DisableallPanels();
        switch (Informer.tag)
        {
            case "creater":
                {
                    PanelCreater.SetActive(true);
                    // Expects Creater_Scripts on this same object; refresh fills PanelCreater's
                    // contents.
                    this.gameObject.GetComponent<Creater_Scripts>().refresh();
                }
                break;

            case "monster":
                {
                    // Monster data is looked up by the monster's IdMonster in the shared mutant
                    // table, and the icon is chosen by the pack index IdPacIcon_M.
                    Monster MutClass = Loader.itmc.array_all_mutant[Informer.GetComponent<Monster_Scripts>().IdMonster];
                    t_mut_icon.sprite = MutClass.Icon[Loader.lngc.IdPacIcon_M];
                    // The attack figure is Damage divided by AttackSpeed, floored; for example,
                    // Damage 30 with AttackSpeed 4 shows 7. The whole string is upper-cased,
                    // markup included.
                    t_mut_name.text = ("<size=9><color=silver>" + MutClass.NameMonster + "</color></size>\n" + Loader.lngc.EventsText[13] + "<color=silver> " + Mathf.Floor(Informer.GetComponent<Monster_Scripts>().Damage / Informer.GetComponent<Monster_Scripts>().AttackSpeed) + "</color>  " + Loader.lngc.EventsText[5] + "<color=silver> " + Informer.GetComponent<Monster_Scripts>().Armore + "%</color>").ToUpper();

                    // While enabled, the companion component updates the monster's health slider
                    // every frame.
                    this.GetComponent<GameUI_SquadePanel_Scripts>().Informer = Informer;
                    this.GetComponent<GameUI_SquadePanel_Scripts>().enabled = true;

                    PanelMonster.SetActive(true);
                }
                break;

            case "local":
                {
                    // Both action buttons start hidden and are turned back on below only for a
                    // location whose Status is 1 and whose IdGpCapture equals IdGroup.
                    btn_upgrade_panel.SetActive(false);
                    btn_make_base.SetActive(false);
                    t_make_base.text = Loader.lngc.EventsText[254].ToUpper();
                    t_uppabel_label.text = Loader.lngc.EventsText[260].ToUpper();
                    Ic_Prewiew_local.sprite = Informer.GetComponent<Local_Scripts>().Prewiw;

                    if (Informer.GetComponent<Local_Scripts>().Status == 1)  // Если локация изучена.
                    {
                        ploc_t_name_local.text = Informer.GetComponent<Local_Scripts>().NameLocal;

                        // ProtectId values 0, 1 and 2 pick three texts; any other value leaves the
                        // previous text in ploc_t_protect.
                        switch (Informer.GetComponent<Local_Scripts>().ProtectId)
                        {
                            case 0:
                                {
                                    ploc_t_protect.text = string.Empty + Loader.lngc.EventsText[1]; // Опасная.
                                }
                                break;

                            case 1:
                                {
                                    ploc_t_protect.text = string.Empty + Loader.lngc.EventsText[2]; // Средняя.
                                }
                                break;

                            case 2:
                                {
                                    ploc_t_protect.text = string.Empty + Loader.lngc.EventsText[3]; // Безопаснасная.
                                }
                                break;
                        }

                        if (Informer.GetComponent<Local_Scripts>().IdGpCapture == Loader.lngc.IdGroup)
                        {                            
                            // Base other than 1 offers the make-base button; Base 1 offers the
                            // upgrade button unless IdGame is 3.
                            if (Informer.GetComponent<Local_Scripts>().Base != 1)
                            { btn_make_base.SetActive(true); }
                            else
                            {
                                if (Loader.lngc.IdGame != 3) { btn_upgrade_panel.SetActive(true); }
                            }

                        }

                        IconNoise.SetActive(false);
                    }
                    else
                    {
                        // IconNoise appears only for locations whose Status is not 1.
                        IconNoise.SetActive(true);
                        ploc_t_protect.text = string.Empty + Loader.lngc.EventsText[49]; // Опасная зона
                        ploc_t_name_local.text = string.Empty + Loader.lngc.EventsText[48]; // Неизвестная локация
                    }

                    // Capture id 999 gets its own text and skips the AllGC lookup; any other id
                    // indexes AllGC directly, so it must be a valid index there.
                    if (Informer.GetComponent<Local_Scripts>().IdGpCapture == 999)
                    {
                        ploc_t_group.text = string.Empty + Loader.lngc.EventsText[50]; // Текст, что захвачено мутрантами. 
                    }
                    else
                    {
                        ploc_t_group.text = string.Empty + Loader.lngc.EventsText[0] + " <color=orange>" + MS.GetComponent<MainScript>().AllGC[Informer.GetComponent<Local_Scripts>().IdGpCapture].GetComponent<Groups_Scripts>().RpNameGroups + "</color>";
                    }

                    PanelLocal.SetActive(true);
                }
                break;

            case "squade":
                {

                    // Damage is summed over occupied slots as each weapon's Damage / Speed floored
                    // per warrior; armour is summed here and averaged over countWarrior
                    // afterwards.
                    int allDamage = 0;
                    int allRadiation = 0;
                    int allArmore = 0;
                    int allHunger = 0;
                    int countWarrior = 0;

                    for (int i = 0; i < Informer.GetComponent<Squade_Scripts>().Warriors.Length; i++)
                    {
                        // Empty slots get a hidden health slider and NullSqIcon, which replaces
                        // any icon left from a squad shown earlier.
                        if (Informer.GetComponent<Squade_Scripts>().Warriors[i])
                        {
                            this.GetComponent<GameUI_SquadePanel_Scripts>().sliders_health[i].gameObject.SetActive(true);

                            Weapon_Class weapon = Loader.itmc.all_weapon[Informer.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Index_Weapon];
                            countWarrior += 1;
                            Ic_Warriors[i].sprite = Informer.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().IconNPC;
                            // Example: weapons with Damage 50, Speed 2 and Damage 9, Speed 4 add
                            // 25 and 2, for a damage total of 27.
                            allDamage += Mathf.FloorToInt(weapon.Damage / weapon.Speed);

                            allArmore += Informer.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Armore;
                        }
                        else
                        {
                            this.GetComponent<GameUI_SquadePanel_Scripts>().sliders_health[i].gameObject.SetActive(false);
                            Ic_Warriors[i].sprite = NullSqIcon;
                        }
                    }

                    // Integer average, for example armour 30 and 45 giving 75 / 2 = 37. A squad
                    // with no warriors keeps 0 and avoids dividing by zero.
                    if (countWarrior > 0) allArmore /= countWarrior;
                    allRadiation = Informer.GetComponent<Squade_Scripts>().Radiation;
                    allHunger = Informer.GetComponent<Squade_Scripts>().Hunger;

                    // RelSq 0 shows the full view with hunger and radiation; any other value shows
                    // damage and armour but puts dashes in the other two.
                    if (Informer.GetComponent<Squade_Scripts>().RelSq == 0)
                    {
                        pnss_mysq.SetActive(true);
                        pnss_nmsq.SetActive(false);

                        psq_t_armore.text = string.Empty + allArmore + "%";
                        psq_t_damage.text = string.Empty + allDamage;
                        psq_t_hunger.text = string.Empty + allHunger;
                        psq_t_radiation.text = string.Empty + allRadiation;
                    }
                    else
                    {
                        pnss_mysq.SetActive(false);
                        pnss_nmsq.SetActive(true);

                        psq_t_armore.text = string.Empty + allArmore + "%";
                        psq_t_damage.text = string.Empty + allDamage;
                        psq_t_hunger.text = "--";
                        psq_t_radiation.text = "--";
                    }


                    psq_t_namesquade.text = (string.Empty + Informer.GetComponent<Squade_Scripts>().PlNameSq).ToUpper();

                    this.GetComponent<GameUI_SquadePanel_Scripts>().Informer = Informer;
                    this.GetComponent<GameUI_SquadePanel_Scripts>().enabled = true;

                    PanelSquade.SetActive(true); // Включаем панель.
                }
                break;
        }

        // Fires "show" only on the change from closed to open.
        if (!Show) { this.gameObject.GetComponent<Animator>().SetTrigger("show"); }

        Show = true;
    }

    /// <summary>
    /// Called by name through Invoke from Press_Heal three seconds after a use.
    /// </summary>
    void invoke_reactivate_heal_btn()
    {
        btn_HealSquade.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Time.time of the last medkit use. It starts at 0, so heals are also blocked during the first
    /// 3 seconds of play time.
    /// </summary>
    private float last_med_use;

    /// <summary>
    /// Uses at most one item per press. Presses less than 3 seconds apart, or made while
    /// check_to_need_medkit returns false, do nothing.
    /// </summary>
    public void Press_Heal()
    {
        if (check_to_need_medkit() == true && Time.time > (last_med_use + 3f))
        {
            Invoke("invoke_reactivate_heal_btn", 3.0f);
            last_med_use = Time.time;

            for (int o = 0; o < Informer.GetComponent<Squade_Scripts>().Inventory.Length; o++)
            {
                // The first slot tagged Equip with Id 2 or less wins, so the slot order decides
                // which item is used.
                if (Informer.GetComponent<Squade_Scripts>().Inventory[o].TagItem == "Equip" & Informer.GetComponent<Squade_Scripts>().Inventory[o].Id <= 2)
                {
                    int id = Informer.GetComponent<Squade_Scripts>().Inventory[o].Id;
                    Loader.msc.UseItems(Informer, id, null);
                    Loader.msc.play_effect(Loader.Voice.MedkitEat);
                    Informer.GetComponent<Squade_Scripts>().Inventory[o].CountItems -= 1;

                    if (Informer.GetComponent<Squade_Scripts>().Inventory[o].CountItems < 1)
                    {
                        // Blanking TagItem stops this scan from matching the emptied slot again;
                        // its Id and count stay as they are.
                        Informer.GetComponent<Squade_Scripts>().Inventory[o].TagItem = string.Empty;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each occupied slot adds 500 to the required health and the warrior's Health to the current
    /// total, and the method returns true while the current total is lower. For example, warriors
    /// at 500 and 420 give 920 &lt; 1000. Returns false when SquadeInformer is unset.
    /// </summary>
    public bool check_to_need_medkit()
    {
        if (SquadeInformer)
        {
            int need_hp = 0;
            int now_hp = 0;

            for (int w = 0; w < Informer.GetComponent<Squade_Scripts>().Warriors.Length; w++)
            {
                if (Informer.GetComponent<Squade_Scripts>().Warriors[w])
                {
                    need_hp += 500;
                    now_hp += Informer.GetComponent<Squade_Scripts>().Warriors[w].GetComponent<Warrior_Scripts>().Health;
                }
            }

            if (now_hp < need_hp) { return true; }
        }
        return false;
    }


    /// <summary>
    /// Disables the live-update component and clears Informer even if the panel is already hidden.
    /// "hide" fires only while Show is true, and the click sound plays in every case.
    /// </summary>
    public void Press_Close_Panel()
    {

        this.GetComponent<GameUI_SquadePanel_Scripts>().enabled = false;
        Informer = null;

        if (Show)
        {
            this.gameObject.GetComponent<Animator>().SetTrigger("hide");
            Show = false;
        }

        Loader.msc.play_effect(Loader.msc.ac_click);
    }

    public void Press_Pda_Open() // ПДА.
    {
        GameObject ob = Instantiate(Loader.msc.prefab_pda);
        // MS is assigned before r_Start so that the PDA can use it during start-up.
        ob.GetComponent<pda_panel_Scripts>().MS = MS;
        ob.GetComponent<pda_panel_Scripts>().r_Start();
        Loader.msc.play_effect(Loader.msc.ac_click);
    }
}
