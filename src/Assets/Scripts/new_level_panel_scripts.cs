/*
 * Level-up popup: Restart shows the old and new level numbers and the player's group name, and
 * DestroyThisGo removes the popup.
 */
using UnityEngine.UI;
using UnityEngine;


public class new_level_panel_scripts : MonoBehaviour {
    public Text t_oldlevel;
    public Text t_new_level;
    public Text t_name_groups;
	
	public void Restart (int old, int newlvl) {
        t_oldlevel.text = string.Empty + old;
        t_new_level.text = string.Empty + newlvl;
        t_name_groups.text = Loader.lngc.MGC.GetComponent<Groups_Scripts>().Name_Groups.ToUpper();
    }
    public void DestroyThisGo()
    {
        Destroy(gameObject);
    }
}
