/*
 * Holds one player row's picks on the quick match setup screen: group, starting location and team,
 * with 999 meaning no pick. Group and location changes go through the owning FG_Config_Panel, so
 * no two rows reserve the same one.
 */
using UnityEngine;
using UnityEngine.UI;

public class FG_Config_Player : MonoBehaviour
{
    public int GroupId, LocalId, TeamId;
    public Dropdown dd_group, dd_local, dd_team;
    public GameObject MainFGPanel;

    // Start is called before the first frame update
    void Start()
    {
        dd_group.captionText.text = Loader.lngc.EventsText[82].ToUpper();
        dd_local.captionText.text = Loader.lngc.EventsText[82].ToUpper();
    }

    public void Reselect_Team()
    {
        TeamId = dd_team.value;
    }

    public void Reselect_Group()
    {
        // Dropdown option n stands for id n - 1, and option 0 for none. Example: picking option 4
        // reserves group 3 and swaps out the row's previous group in the panel.
        if(dd_group.value != 0)
        {
            if (MainFGPanel.GetComponent<FG_Config_Panel>().CheckToFreeGroup(dd_group.value - 1))
            {
                MainFGPanel.GetComponent<FG_Config_Panel>().AddedToClosetGroup(GroupId, dd_group.value - 1);
                GroupId = dd_group.value - 1;
            }
            else
            {
                dd_group.value = 0;
                GroupId = 999;
            }
        }
        else
        {
            MainFGPanel.GetComponent<FG_Config_Panel>().AddedToClosetGroup(GroupId, 999);
            GroupId = 999;
        }
    }

    public void Reselect_Local()
    {
        // Location picks follow the same offset and reservation rules as groups.
        if(dd_local.value != 0)
        {
            if (MainFGPanel.GetComponent<FG_Config_Panel>().CheckToFreeLocal(dd_local.value - 1))
            {
                MainFGPanel.GetComponent<FG_Config_Panel>().AddedToClosetLocal(LocalId, dd_local.value - 1);
                LocalId = dd_local.value - 1;
            }
            else
            {
                dd_local.value = 0;
                LocalId = 999;
            }
        }
        else
        {
            MainFGPanel.GetComponent<FG_Config_Panel>().AddedToClosetLocal(LocalId, 999);
            LocalId = 999;
        }
    }
}
