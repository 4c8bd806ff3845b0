/*
 * Shows one group's name and its share of all map locations as a whole percent on a scoreboard
 * row; an IdGp of 999 marks an unused row and leaves its texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class BestGroupItem_Scripts : MonoBehaviour
{
    public Text t_name_groups, t_percent;
    public int IdGp;

    public void ResGp()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        if(IdGp != 999)
        {
            int countlocal = Loader.lngc.LocalsArray.Length;
            int percent = Loader.msc.AllGC[IdGp].GetComponent<Groups_Scripts>().LocalCapture * 100 / countlocal;
            t_name_groups.text = (string.Empty + Loader.msc.AllGC[IdGp].GetComponent<Groups_Scripts>().Name_Groups).ToUpper();
            t_percent.text = (string.Empty + percent + "%");
        }
    }
}
