/*
 * Builds the PDA contact list and runs the group action panel. Start labels the UI, then clones a
 * template tile once per squad of the player's group and once per open NPC group. Both builders
 * share posx, posy and countContakt, so NPC tiles continue the grid after the player's own. Start
 * then sizes the scroll content by row count. Clicking an NPC tile calls OpenActionPanel, which
 * stores the group in now_group_active; the war and help buttons then act on that stored group.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Contakt_Scripts : MonoBehaviour
{
    /// <summary>
    /// Position of the next tile; it starts at the top-left cell and moves 85 to the right per
    /// tile, wrapping after five tiles.
    /// </summary>
    private float posy = -5;
    private float posx = 5;
    public GameObject Panel_main_PDA, Prefab_Npc_contakt, Panel_Scroll, PanelAction;
    public Dropdown dd_locals;
    public Button btn_pa_war, btn_pa_attack, btn_pa_message;

    /// <summary>
    /// Group chosen in the action panel; 999 means none, and Prss_go_to_war does nothing while it
    /// holds that value.
    /// </summary>
    int now_group_active = 999;
    public RectTransform rc_scroll_content;

    /// <summary>
    /// countContakt counts tiles in the current row (0 to 4); al_line counts rows and sets the
    /// scroll content height.
    /// </summary>
    public int countContakt, al_line;

    public Text t_label, t_pa_label;
    public Text t_btn_lb_war, t_btn_lb_attack, t_btn_lb_message;
    public void OpenActionPanel(int gpid)
    {
        now_group_active = gpid;
        t_pa_label.text = (Loader.lngc.EventsText[7] + " " + Loader.lngc.GroupsName[gpid]).ToUpper();
        // War and help are offered only when GetRelSq returns 1 for the group; any other value
        // disables both buttons.
        if (Loader.msc.GetRelSq(gpid) == 1)
        {
            btn_pa_war.interactable = true;
            btn_pa_attack.interactable = true;
        }
        else
        {
            btn_pa_war.interactable = false;
            btn_pa_attack.interactable = false;
        }
        // The message button is switched on here only when IdGame is 3; otherwise it keeps
        // whatever state it already had.
        if (Loader.lngc.IdGame == 3)
        {
            btn_pa_message.interactable = true;
        }
        PanelAction.SetActive(true);
    }
    public void close_actionPanel()
    {
        PanelAction.SetActive(false);
        dd_locals.gameObject.SetActive(false);
    }
    public void press_mesages_to_gp()
    {
        // Does nothing unless IdGame is 3; then it opens the chat through the multiplayer player
        // UI and closes the PDA.
        if (Loader.lngc.IdGame == 3)
        {
            Loader.MlGo.UI_Player_Game.GetComponent<Multiplayer_GamePlayer_UI_Script>().press_show_chat();
            Panel_main_PDA.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
        }
    }
    public void Prss_go_to_war()
    {
        if (now_group_active != 999)
        {
            Loader.msc.go_to_war(now_group_active);
            Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[273]);
            Panel_main_PDA.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
        }
    }
    /// <summary>
    /// Fills the dropdown with every entry of LocalsArray in order, so a dropdown index is also an
    /// index into LocalsArray, which accept_attack_help relies on; the attack button is hidden
    /// while a location is chosen.
    /// </summary>
    public void Press_go_to_help_squade()
    {
        btn_pa_attack.gameObject.SetActive(false);
        dd_locals.options.Clear();
        for (int i = 0; i < Loader.lngc.LocalsArray.Length; i++ )
        {
            dd_locals.options.Add(new Dropdown.OptionData(Loader.lngc.LocalsArray[i].GetComponent<Local_Scripts>().NameLocal.ToUpper()));
        }
        dd_locals.value = 0;
        dd_locals.gameObject.SetActive(true);
    }
    public void accept_attack_help()
    {
        // A 60-second cooldown is shared through last_time_buy_warrior on msc; a call inside that
        // window only closes the PDA and posts the same text as when no squad could be sent.
        if(Time.time > Loader.msc.last_time_buy_warrior + 60)
        {
            Loader.msc.last_time_buy_warrior = Time.time;
            Transform target_local = Loader.lngc.LocalsArray[dd_locals.value].transform;
            // At most two squads of the chosen group are sent, taken in the order
            // FindGameObjectsWithTag returns them; with three such squads, the first two move and
            // the counter ends at 0.
            int count_army = 2;
            GameObject[] sqs_search = GameObject.FindGameObjectsWithTag("squade");
            for (int i = 0; i < sqs_search.Length; i++)
            {
                if (sqs_search[i].GetComponent<Squade_Scripts>().GroupId == now_group_active)
                {
                    if (count_army > 0)
                    {
                        sqs_search[i].GetComponent<Squade_Scripts>().SquadeMoveStart(target_local.position);
                        count_army--;
                    }
                }
            }
            // If count_army is still 2, no squad of the group was found, so the failure text is
            // shown instead of the success text.
            if (count_army == 2)
            {
                Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[272]);
            }
            else
            {
                Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[271]);
            }
            Panel_main_PDA.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
        }
        else
        {
            Panel_main_PDA.GetComponent<pda_panel_Scripts>().Press_Close_Pda();
            Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[272]);
        }
    }
    public void Start()
    {
        al_line = 1;
        t_label.text = Loader.lngc.EventsText[25].ToUpper();
        t_btn_lb_war.text = Loader.lngc.EventsText[268].ToUpper();
        t_btn_lb_attack.text = Loader.lngc.EventsText[269].ToUpper();
        t_btn_lb_message.text = Loader.lngc.EventsText[270].ToUpper();

        Create_My_Squades();
        Create_Npc_Squade();
        // The height is 105 per row. Seven tiles wrap once after the fifth, giving al_line 2 and a
        // height of 210; exactly five tiles also wrap, so a second, empty row is counted.
        rc_scroll_content.sizeDelta = new Vector2(rc_scroll_content.sizeDelta.x, (105 * al_line));
       
    }

    /// <summary>
    /// Adds a tile for every object tagged squade whose GroupId equals the player's IdGroup,
    /// showing the squad name, an icon, and yellow warning icons for health, radiation and hunger.
    /// </summary>
    private void Create_My_Squades()
    {
        GameObject[] sqs = GameObject.FindGameObjectsWithTag("squade");
        for (int i = 0; i < sqs.Length; i++)
        {
            if (sqs[i].GetComponent<Squade_Scripts>().GroupId == Loader.lngc.IdGroup)
            {
                // The clone goes under the template's own parent with unit scale and is activated
                // explicitly at the end, so the template itself can stay inactive.
                GameObject new_go = Instantiate(Prefab_Npc_contakt);
                new_go.transform.SetParent(Prefab_Npc_contakt.transform.parent);
                new_go.transform.localScale = new Vector3(1, 1, 1);
                new_go.GetComponent<RectTransform>().anchoredPosition = new Vector2(posx, posy);
                // Warriors are scanned in order, and each non-null one becomes the tile's target
                // until one with an IconNPC sprite has been taken. With no live warrior, the icon
                // stays null and MyObjectingame keeps the template's value.
                Sprite Main_ic_Sq = null;
                for (int w = 0 ; w < sqs[i].GetComponent<Squade_Scripts>().Warriors.Length; w++)
                {
                    if (sqs[i].GetComponent<Squade_Scripts>().Warriors[w])
                    {
                        if (!Main_ic_Sq)
                        {
                            new_go.GetComponent<Contakt_Npc_Scripts>().MyObjectingame = sqs[i].GetComponent<Squade_Scripts>().Warriors[w];
                            Main_ic_Sq = sqs[i].GetComponent<Squade_Scripts>().Warriors[w].GetComponent<Warrior_Scripts>().IconNPC;
                        }
                        // Health below 500 on any single warrior turns the squad's health icon
                        // yellow; nothing here sets it back.
                        if (sqs[i].GetComponent<Squade_Scripts>().Warriors[w].GetComponent<Warrior_Scripts>().Health < 500)
                        {
                            new_go.GetComponent<Contakt_Npc_Scripts>().ic_hp.color = Color.yellow;
                        }
                    }

                }
                if (sqs[i].GetComponent<Squade_Scripts>().Radiation > 0)
                {
                    new_go.GetComponent<Contakt_Npc_Scripts>().ic_rad.color = Color.yellow;
                }
                if (sqs[i].GetComponent<Squade_Scripts>().Hunger > 0)
                {
                    new_go.GetComponent<Contakt_Npc_Scripts>().ic_hun.color = Color.yellow;
                }

                new_go.GetComponent<Contakt_Npc_Scripts>().t_name_sq.text = sqs[i].GetComponent<Squade_Scripts>().PlNameSq.ToUpper();
                new_go.GetComponent<Contakt_Npc_Scripts>().MySquade = true;
                new_go.GetComponent<Contakt_Npc_Scripts>().Ic_Sq.sprite = Main_ic_Sq; 
                new_go.SetActive(true);
                // Moves one cell to the right. After the fifth tile in a row, the row wraps: x
                // goes back to 5, y moves down 100, and one line is added.
                posx += 85;
                countContakt += 1;
                if (countContakt > 4)
                {
                    al_line += 1;
                    countContakt = 0;
                    posy -= 100;
                    posx = 5;
                }
            }

        }
    }
    /// <summary>
    /// Adds a tile for each group in AllGC whose Open is 1, skipping IdGroup 10 and the player's
    /// own group; the tile's name and icon come from the group's leader in array_all_npc.
    /// </summary>
    private void Create_Npc_Squade()
    {
        for (int i = 0; i < Loader.msc.AllGC.Length; i++)
        {
            if (Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().Open == 1 && Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().IdGroup != 10 && Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().IdGroup != Loader.lngc.IdGroup)
            {
                GameObject new_go = Instantiate(Prefab_Npc_contakt);
                new_go.transform.SetParent(Prefab_Npc_contakt.transform.parent);
                new_go.transform.localScale = new Vector3(1, 1, 1);
                new_go.GetComponent<RectTransform>().anchoredPosition = new Vector2(posx, posy);

                Sprite ic_sq = Loader.itmc.array_all_npc[Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().idLeader_npc].Icon;
                string name_sq = Loader.itmc.array_all_npc[Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().idLeader_npc].Name;
                string relRP = "null";
                // How this group stands toward the player's group, read from its Relative array at
                // the player's IdGroup.
                int rel = Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().Relative[Loader.lngc.IdGroup];
                // Later checks override earlier ones, so the last band that matches wins. For
                // example, -300 passes <0 and < -250 but not < -450, giving text 295; 150 ends on
                // 298; 0 gives 297; -250 stays at 294 because the test is strict.
                if (rel < 0)
                {
                    relRP = Loader.lngc.EventsText[294];
                }
                if (rel < -250)
                {
                    relRP = Loader.lngc.EventsText[295];
                }
                if (rel < -450)
                {
                    relRP = Loader.lngc.EventsText[296];
                }
                if (rel >= 0)
                {
                    relRP = Loader.lngc.EventsText[297];
                }
                if (rel > 100)
                {
                    relRP = Loader.lngc.EventsText[298];
                }
                if (rel > 200)
                {
                    relRP = Loader.lngc.EventsText[299];
                }
                if (rel > 400)
                {
                    relRP = Loader.lngc.EventsText[300];
                }
                if (rel > 500)
                {
                    relRP = Loader.lngc.EventsText[301];
                }

                // NPC tiles show no health, hunger or radiation state; the relation slider, tinted
                // with the group's colour, takes their place.
                new_go.GetComponent<Contakt_Npc_Scripts>().ic_hp.gameObject.SetActive(false);
                new_go.GetComponent<Contakt_Npc_Scripts>().ic_hun.gameObject.SetActive(false);
                new_go.GetComponent<Contakt_Npc_Scripts>().ic_rad.gameObject.SetActive(false);
                new_go.GetComponent<Contakt_Npc_Scripts>().Ic_Sq.sprite = ic_sq;
                // GroupIds is the value the tile passes back to OpenActionPanel when clicked.
                new_go.GetComponent<Contakt_Npc_Scripts>().GroupIds = Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().IdGroup;
                new_go.GetComponent<Contakt_Npc_Scripts>().t_name_sq.text = name_sq.ToUpper();
                new_go.GetComponent<Contakt_Npc_Scripts>().t_info_sq.text = (Loader.lngc.EventsText[243] + " " + Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().RpNameGroups + "\n" + Loader.lngc.EventsText[216] + ": " + relRP).ToUpper();
                new_go.GetComponent<Contakt_Npc_Scripts>().sl_relative.gameObject.SetActive(true);
                new_go.GetComponent<Contakt_Npc_Scripts>().sl_relative.value = rel;
                new_go.GetComponent<Contakt_Npc_Scripts>().SlidColor.color = Loader.msc.GetColorToActor(Loader.msc.AllGC[i].GetComponent<Groups_Scripts>().IdGroup);
                new_go.SetActive(true);
                posx += 85;
                countContakt += 1;
                if (countContakt > 4)
                {
                    countContakt = 0;
                    al_line += 1;
                    posy -= 100;
                    posx = 5;
                }
            }
        }
    }
}
