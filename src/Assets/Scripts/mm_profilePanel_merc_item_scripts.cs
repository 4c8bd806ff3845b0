/*
 * Pressing this squad slot asks the profile panel to open its buy-new-merc panel for this slot's
 * index, but only when SqExist is 0.
 */
using UnityEngine.UI;
using UnityEngine;

public class mm_profilePanel_merc_item_scripts : MonoBehaviour
{
    public int IdSq, SqExist, IndexThisContainer;
    public GameObject MainPanel_Profile, MainPanel;
    public Text t_name;
    public Image ic_Icon;

    public void Press_toSquade()
    {
        if(SqExist==0)
        MainPanel_Profile.GetComponent<mm_profilePanel_scripts>().Open_Buy_New_Merc_Panel(IndexThisContainer);
    }
}
