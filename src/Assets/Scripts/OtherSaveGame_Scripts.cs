/*
 * Loads a saved group when pressed: it records the group id on the main menu, shows the group's
 * name in upper case as the play-panel title, and reveals the load button.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherSaveGame_Scripts : MonoBehaviour {

  //GameObject
  public GameObject MainPanel;

  //Vars
  public int IdGpThisSave;

  //Text
  public Text t_nameGroups;

  //Image
  public Image ic_group;

  public void Prss_LoadThisSave () {
    // The id set here is what the main menu's load button acts on.
    MainPanel.GetComponent<mm_main_scripts>().IdGpToLoad = IdGpThisSave;
    MainPanel.GetComponent<mm_main_scripts>().PanelPlay.GetComponent<mm_playpanel_scripts>().t_ls_title.text = MainPanel.GetComponent<mm_main_scripts>().AllGroupsarray[IdGpThisSave].NameGroup.ToUpper();
    MainPanel.GetComponent<mm_main_scripts>().Btn_load_SF.SetActive(true);
  }

}
