using UnityEngine;
using UnityEngine.UI;

public class mm_invent_item_scripts : MonoBehaviour {

  //GameObject
  public UnityEngine.UI.Image Icon;
  public GameObject Mainpanel;

  //Id of item
  public int IdItem;

  //Tag
  public string Tagitem = string.Empty;

  //How many in cell
  public int CountItem;

  //Count Text
  public Text t_count_item;

  /// <summary>
  /// Mainpanel must hold mm_profilePanel_scripts; this cell's id, tag and count are passed to it as
  /// they stand.
  /// </summary>
  public void Press_toItem () {
    Mainpanel.GetComponent<mm_profilePanel_scripts>().Show_Selected_Item_Info(IdItem, Tagitem, CountItem);
  }

}
