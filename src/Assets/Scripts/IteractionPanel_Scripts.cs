/*
 * Builds a paused interaction menu for the player's squad at its current map spot, then sends the
 * chosen target to the matching panel. RStart must run first. It pauses the game and takes the
 * first non-null warrior's transform as the reference point. It then fills the ArrayNPC_Button
 * slots in this order: active local NPCs, anomalies, one corpse, the location itself, and other
 * squads whose RelSq is 0. Each button's IteractionNpc_Scripts hands its object back to Press_Npc.
 * Press_Npc switches on the object's tag to open a loot, trade, exchange, quest or search panel,
 * or to use a detector.
 */
using UnityEngine;
using UnityEngine.UI;

public class IteractionPanel_Scripts : MonoBehaviour
{
    public Text t_name_my;
    public Text t_nullabel;
    public Image Ic_MySquade;
    /// <summary>
    /// RStart fills these slots from index 0 upward, so the number of nearby targets must not
    /// exceed the array length.
    /// </summary>
    public GameObject[] ArrayNPC_Button;
    [HideInInspector]
    public GameObject MS;

    public GameObject MySquade;
    /// <summary>
    /// RStart shows this placeholder first and hides it again only when at least one button was
    /// filled.
    /// </summary>
    public GameObject PanelNull;
    /// <summary>
    /// RStart assigns this only when a location lies within 0.5 units; otherwise it keeps whatever
    /// value it already had.
    /// </summary>
    public GameObject LocalNow;
    /// <summary>
    /// Transform of the first non-null warrior of MySquade. RStart sets it, and the corpse branch
    /// of Press_Npc reuses it.
    /// </summary>
    Transform CheckWarriortf;
  
    /// <summary>
    /// Called from a list button with the object that button stands for. The object's tag picks the
    /// branch, and after any branch the Close animator trigger is set.
    /// </summary>
    public void Press_Npc(GameObject NPCObj)
    {
        // MySquade may have been destroyed while the menu was open, since Unity's bool check is
        // false for destroyed objects. In that case a message is shown and the menu closes without
        // handling the click.
        if (!MySquade)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            Press_Close();
            return;
        }

        switch (NPCObj.tag)
        {
            case "corpse":
                //Для обыска смертей и внесени хабара в лут панель 

                int countchek = 0;
                // Gathers every corpse within 0.5 units of the warrior, whereas RStart lists only
                // the first one within 0.4. For example, a second corpse at 0.45 units gets no
                // button but is looted here too. Corpses farther away are nulled out of the array.
                GameObject[] array = GameObject.FindGameObjectsWithTag("corpse");
                for (int n = 0; n < array.Length; n++)
                {
                    //Дистанция до варика
                    float d = Vector3.Distance(array[n].transform.position, CheckWarriortf.position);
                    if (d <= 0.5f)
                    {
                        countchek += 1;
                    }
                    else
                    {
                        array[n] = null;
                    }
                }
                if (countchek > 0)
                {
                    // A single loot panel receives the items of all matched corpses. Each slot
                    // with a non-empty TagItem is passed with its id and count, and then the
                    // corpse object is destroyed.
                    GameObject g = Instantiate(Loader.lngc.Prefab_Loot);
                    for (int n = 0; n < array.Length; n++)
                    {
                        if (array[n])
                        {
                            for (int n2 = 0; n2 < array[n].GetComponent<DeathWarrior_Scripts>().ArrayInvent.Length; n2++)
                            {
                                if (array[n].GetComponent<DeathWarrior_Scripts>().ArrayInvent[n2].TagItem != string.Empty)
                                {
                                    Loader.msc.put_items_to_lootpanel(array[n].GetComponent<DeathWarrior_Scripts>().ArrayInvent[n2].Id, array[n].GetComponent<DeathWarrior_Scripts>().ArrayInvent[n2].TagItem, g, array[n].GetComponent<DeathWarrior_Scripts>().ArrayInvent[n2].CountItems);
                                }
                            }
                            Destroy(array[n]);
                        }
                    }
                    g.GetComponent<PanelLoot_scripts>().SquadeInformer = MySquade;
                    g.GetComponent<PanelLoot_scripts>().RStart();
                }

                break;
            case "trader":
                // The trade and exchange branches hand both parties to the new panel and destroy
                // this menu. Destroy takes effect at the end of the frame, so the Close trigger
                // after the switch still reaches a live Animator.
                GameObject g2 = Instantiate(Loader.msc.Prefab_TradePanel);
                g2.GetComponent<Tradeanel_Scripts>().SquadeInformer = MySquade;
                g2.GetComponent<Tradeanel_Scripts>().TraderInformer = NPCObj;
                g2.GetComponent<Tradeanel_Scripts>().r_Srtart(Ic_MySquade.sprite);              
                Destroy(this.gameObject);
                break;
            case "squade":
                GameObject g1 = Instantiate(Loader.msc.Prefab_exchange);
                g1.GetComponent<exchange_panel_scripts>().Sq_inf_1 = MySquade.GetComponent<Squade_Scripts>();
                g1.GetComponent<exchange_panel_scripts>().Sq_inf_2 = NPCObj.GetComponent<Squade_Scripts>();
                g1.GetComponent<exchange_panel_scripts>().sqi_1 = MySquade;
                g1.GetComponent<exchange_panel_scripts>().sqi_2 = NPCObj;
                g1.GetComponent<exchange_panel_scripts>().rStart();
                Destroy(this.gameObject);
                break;
            case "questnpc":
                Destroythis();
                // Destroythis restores the time scale and queues this menu's removal. The quest
                // panel then receives the NPC's icon and name, looked up through Id_Npc in
                // array_all_npc.
                GameObject gq = Instantiate(Loader.msc.Prefab_QuesterPanel);
                gq.GetComponent<QuesterPanel_Scripts>().SquadeInformer = MySquade;
                gq.GetComponent<QuesterPanel_Scripts>().InformerQuestNpc = NPCObj;
                gq.GetComponent<QuesterPanel_Scripts>().rStart(Loader.itmc.array_all_npc[NPCObj.GetComponent<QuestNpc_Scripts>().Id_Npc].Icon,Loader.itmc.array_all_npc[NPCObj.GetComponent<QuestNpc_Scripts>().Id_Npc].Name);
                break;
            case "local":
                GameObject search_panel = Instantiate(Loader.msc.Prefab_Search_Secret);
                search_panel.GetComponent<Search_sercret_panel_Scripts>().Restart(NPCObj, MySquade);
                break;
            case "anomal":

                // Scans the squad inventory for equipment whose all_equip entry has Addtag
                // "detector" and uses only the first such item on the clicked anomaly. Without a
                // detector, the menu just closes.
                Equip_Class eC = null;
                for (int n = 0; n < MySquade.GetComponent<Squade_Scripts>().Inventory.Length; n++)
                {
                    if (MySquade.GetComponent<Squade_Scripts>().Inventory[n].TagItem == "Equip")
                    {
                        eC = Loader.itmc.all_equip[MySquade.GetComponent<Squade_Scripts>().Inventory[n].Id];
                        if (eC.Addtag == "detector")
                        {
                            Loader.msc.UseItems(MySquade, eC.Id, NPCObj);
                            break;
                        }
                    }
                }
                break;
        }

        this.gameObject.GetComponent<Animator>().SetTrigger("Close");
    }
    /// <summary>
    /// Fills the menu for MySquade's current spot, so MySquade must be set first. It only ever
    /// activates buttons, so every ArrayNPC_Button slot is expected to start inactive. The Pause
    /// call here is balanced by Destroythis, which sets Time.timeScale back to TimScale.
    /// </summary>
    public void RStart()
    {
        Loader.lngc.Pause();
        t_nullabel.text = Loader.lngc.EventsText[163].ToUpper();
        t_name_my.text = MySquade.GetComponent<Squade_Scripts>().PlNameSq.ToUpper();
        PanelNull.SetActive(true);
        Transform tf = null;
        Sprite ic = null;
        int countnpc = 0;
        // The loop stops at the first non-null warrior, because ic is still null at that point.
        // That warrior's transform is the reference for every distance check below, and its
        // IconNPC stands for the player's side.
        for (int n = 0; n < MySquade.GetComponent<Squade_Scripts>().Warriors.Length; n++)
        {
            if (MySquade.GetComponent<Squade_Scripts>().Warriors[n] != null)
            {
                tf = MySquade.GetComponent<Squade_Scripts>().Warriors[n].transform;
                CheckWarriortf = tf;
                if (ic == null)
                {
                    ic = MySquade.GetComponent<Squade_Scripts>().Warriors[n].GetComponent<Warrior_Scripts>().IconNPC;
                    Ic_MySquade.sprite = ic;
                    break;
                }

            }
        }
        for (int n = 0; n < Loader.lngc.LocalsArray.Length; n++)
        {
            //Дистанция до варика
            float d = Vector3.Distance(Loader.lngc.LocalsArray[n].transform.position, tf.position);
            if (d <= 0.5f)
            {
                LocalNow = Loader.lngc.LocalsArray[n];
                break;
            }
        }
        if (LocalNow)
        {
            //Дефолтные нпц
            for (int n = 0; n < LocalNow.GetComponent<Local_Scripts>().Npc_on_local.Length; n++)
            {

                // Only present, active NPCs of the location get a button. Quest NPCs and traders
                // take their name and icon from array_all_npc via Id_Npc, plus a small silver
                // subtitle. Any other tag keeps the button's default text and icon.
                if (LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n] && LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].activeSelf)
                {
                    ArrayNPC_Button[countnpc].SetActive(true);
                    ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Npc_Onmap = LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n];
                    switch (LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].tag)
                    {
                        case "questnpc":
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = Loader.itmc.array_all_npc[LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].GetComponent<QuestNpc_Scripts>().Id_Npc].Name + "\n<color=silver><size=6>" + Loader.lngc.EventsText[253] + "</size> </color>";
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = Loader.itmc.array_all_npc[LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].GetComponent<QuestNpc_Scripts>().Id_Npc].Icon;
                            break;

                        case "trader":
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = Loader.itmc.array_all_npc[LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].GetComponent<Trader_Scripts>().Id_Npc].Name + "\n<color=silver><size=6>" + Loader.lngc.EventsText[18] + "</size> </color>";
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = Loader.itmc.array_all_npc[LocalNow.GetComponent<Local_Scripts>().Npc_on_local[n].GetComponent<Trader_Scripts>().Id_Npc].Icon;
                            break;
                    }
                    countnpc += 1;
                }

            }
        }
        //Аномалии
        GameObject[] Anomals = GameObject.FindGameObjectsWithTag("anomal");
        // Each anomaly within 0.4 units gets its own button, showing the anomaly's icon.
        for (int n = 0; n < Anomals.Length; n++)
        {
            //Дистанция до варика
            float d = Vector3.Distance(Anomals[n].transform.position, tf.position);
            if (d <= 0.4f)
            {
                ArrayNPC_Button[countnpc].SetActive(true);
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Npc_Onmap = Anomals[n];
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = Loader.lngc.EventsText[77].ToUpper();
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = Anomals[n].GetComponent<Anomalies_Scripts>().Icon;
                countnpc += 1;
            }
        }

        //Список трупов
        GameObject[] Corpses = GameObject.FindGameObjectsWithTag("corpse");
        // The break means only the first corpse within 0.4 units gets a button. Pressing it loots
        // every corpse near the warrior.
        for (int n = 0; n < Corpses.Length; n++)
        {
            //Дистанция до варика
            float d = Vector3.Distance(Corpses[n].transform.position, tf.position);
            if (d <= 0.4f)
            {
                ArrayNPC_Button[countnpc].SetActive(true);
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Npc_Onmap = Corpses[n];
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = Loader.lngc.EventsText[175].ToUpper();
                ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = Loader.msc.ic_itr_lootdeath;
                countnpc += 1;
                break;
            }
        }
        //Логово (местность)
        if (LocalNow)
        {
            // The location itself is offered whenever LocalNow is set, with its Prewiw sprite as
            // the icon.
            ArrayNPC_Button[countnpc].SetActive(true);
            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Npc_Onmap = LocalNow;
            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = Loader.lngc.EventsText[158].ToUpper();
            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = LocalNow.GetComponent<Local_Scripts>().Prewiw;
            countnpc += 1;
        }



        //Список напарников
        GameObject[] Squades = GameObject.FindGameObjectsWithTag("squade");
        // Other squads with RelSq equal to 0 get one button each as soon as any of their warriors
        // is within 0.5 units. The icon comes from that warrior.
        for (int n = 0; n < Squades.Length; n++)
        {
            
            if (Squades[n] != MySquade & Squades[n].GetComponent<Squade_Scripts>().RelSq == 0)
            {             
                for (int n2 = 0; n2 < Squades[n].GetComponent<Squade_Scripts>().Warriors.Length; n2++)
                {
                    if (Squades[n].GetComponent<Squade_Scripts>().Warriors[n2])
                    {
                        //Дистанция до варика
                        float d = Vector3.Distance(Squades[n].GetComponent<Squade_Scripts>().Warriors[n2].transform.position, tf.position);
                        if (d <= 0.5f)
                        {
                            ArrayNPC_Button[countnpc].SetActive(true);
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Npc_Onmap = Squades[n];
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().t_name_npc.text = (Loader.lngc.EventsText[97] + "\n<color=grey>" + Squades[n].GetComponent<Squade_Scripts>().PlNameSq + "</color>").ToUpper();
                            ArrayNPC_Button[countnpc].GetComponent<IteractionNpc_Scripts>().Ic_Npc.sprite = Squades[n].GetComponent<Squade_Scripts>().Warriors[n2].GetComponent<Warrior_Scripts>().IconNPC;
                            countnpc += 1;
                            break;
                        }
                    }
                }
            }
        }
        if (countnpc > 0)
        {
            PanelNull.SetActive(false);
        }
        
    }
    /// <summary>
    /// Starts the close animation and, if the squad still exists, points GameUI at it and reopens
    /// its panel. It neither destroys the menu nor restores the time scale here.
    /// </summary>
    public void Press_Close()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger("Close");
        if (MySquade)
        {
            Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = MySquade;
            Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
        }


    }
    /// <summary>
    /// Sets Time.timeScale back to TimScale and removes the menu at the end of the frame.
    /// </summary>
    public void Destroythis()
    {
        Time.timeScale = Loader.lngc.TimScale;
        Destroy(this.gameObject);
    }
}
