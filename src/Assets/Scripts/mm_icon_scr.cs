/*
 * Handles a click on one icon in the picker: class 0 assigns it to the waiting warrior slot, class
 * 1 sets the group icon, and then the picker panel is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class mm_icon_scr : MonoBehaviour, IPointerClickHandler {

  //GameObject
  public GameObject MainPanel;

  //Icon Id
  public int Idicon;

  //Class of icon
  public int IconClass;

  public void OnPointerClick(PointerEventData eventData) {
    if (IconClass == 0) {
      // The slot index comes from WarriorIdWaitIcon on the waiting profile panel, and both the
      // shown sprite and the stored id are updated.
      int WarriorId = MainPanel.GetComponent<Panel_Select_Icons>().GameObjectPanelWait.GetComponent<mm_profile_my_groups_scripts>().WarriorIdWaitIcon;
      MainPanel.GetComponent<Panel_Select_Icons>().GameObjectPanelWait.GetComponent<mm_profile_my_groups_scripts>().WarriorIcons[WarriorId].sprite = MainPanel.GetComponent<Panel_Select_Icons>().ArrayIconsWarrior[Idicon];
      MainPanel.GetComponent<Panel_Select_Icons>().GameObjectPanelWait.GetComponent<mm_profile_my_groups_scripts>().WarriorIconIds[WarriorId] = Idicon;
    }

    if (IconClass == 1) {
      MainPanel.GetComponent<Panel_Select_Icons>().GameObjectPanelWait.GetComponent<mm_profile_my_groups_scripts>().SetNewIconGroup(Idicon, MainPanel.GetComponent<Panel_Select_Icons>().ArrayIconGroups[Idicon]);
    }

    // Runs for every class, so clicking any icon closes the picker.
    Destroy(MainPanel);
  }


}
