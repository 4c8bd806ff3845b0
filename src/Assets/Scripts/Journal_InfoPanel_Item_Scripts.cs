/*
 * A journal list entry that sets its label from the item catalogue chosen by TagItem and forwards
 * clicks to the journal panel's ShowInfoItem with its IdItem and TagItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Journal_InfoPanel_Item_Scripts : MonoBehaviour , IPointerClickHandler
{
    public int IdItem;
    public string TagItem;
    public GameObject MainPanelJour;
    public Text t_name_item;
    // Use this for initialization
    void Start()
    {
        // IdItem indexes a different array for each tag; an unmatched tag leaves the label as set
        // in the prefab.
        switch (TagItem)
        {
            case "Weapon":
                t_name_item.text = string.Empty + Loader.itmc.all_weapon[IdItem].Name;
                break;
            case "Armore":
                t_name_item.text = string.Empty + Loader.itmc.all_armore[IdItem].Name;
                break;
            case "Equip":
                t_name_item.text = string.Empty + Loader.itmc.all_equip[IdItem].Name;
                break;
            case "Art":
                t_name_item.text = string.Empty + Loader.itmc.all_artifact[IdItem].Name;
                break;
            case "Mutant":
                t_name_item.text = string.Empty + Loader.itmc.array_all_mutant[IdItem].NameMonster;
                break;
            case "Gp":
                // For groups, an entry whose group is not GroupAwailible removes itself, so only
                // available groups stay listed.
                if (Loader.msc.AllGC[IdItem].GetComponent<Groups_Scripts>().GroupAwailible)
                {
                    t_name_item.text = string.Empty + Loader.msc.AllGC[IdItem].GetComponent<Groups_Scripts>().Name_Groups;
                }
                else
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        MainPanelJour.GetComponent<Journal_Panel_scripts>().ShowInfoItem(IdItem,TagItem);
    }
}
