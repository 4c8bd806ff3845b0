/*
 * Backs one rank button on the squad panel. Reset shows or hides a lock overlay by comparing
 * NeedGroupsLevel with the group's level, and a press forwards WarriorId to
 * Pda_SquadePanel_Scripts only when that level is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pda_Warrior_Scripts : MonoBehaviour
{
    public Text t_stat_warrior;
    public GameObject MainPanelSq;
    public GameObject BlockPanel;
    public int WarriorId;
    public int NeedGroupsLevel;
    public int FullPriceWarrior;
    public void Reset()
    {
        if (NeedGroupsLevel <= Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup)
        {
            BlockPanel.SetActive(false);
        }
        else
        {
            // A locked button shows the required level instead of the stats written by
            // ReloadSquades.
            BlockPanel.SetActive(true);
            t_stat_warrior.text = (Loader.lngc.EventsText[51] + " " + NeedGroupsLevel).ToUpper();
        }
    }
    public void Prss_to_Warrior()
    {
        if(NeedGroupsLevel <= Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup)
        {
            MainPanelSq.GetComponent<Pda_SquadePanel_Scripts>().Add_warrior_to_New_Squade(WarriorId);
            Loader.msc.play_effect(Loader.msc.ac_click);
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[52], false,false);
        }
    }
}
