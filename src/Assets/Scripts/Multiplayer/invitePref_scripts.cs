/*
 * One entry in the invite list. activate_obj stores the invitation id and sender name, sets the
 * label and shows the entry. Pressing it opens a detail panel that receives the id, the name and
 * this entry, so accepting can hide the entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class invitePref_scripts : MonoBehaviour
{
    public string IdInvite;
    public string namesener;
    public Text t_label;
    public GameObject Pref_Inv_Panel;
    public void activate_obj(string id_invite, string name_player)
    {
        IdInvite = id_invite;
        namesener = name_player;
        t_label.text = (mm_main_scripts.MainMenuClass.EventText[137] + " \n<color=orange>" + namesener + "</color>").ToUpper();
        gameObject.SetActive(true);
    }
    public void Prss_to_this()
    {
        GameObject panel = Instantiate(Pref_Inv_Panel);
        panel.GetComponent<mmInvite_panel_scripts>().IdInvite = IdInvite;
        panel.GetComponent<mmInvite_panel_scripts>().NameSender = namesener;
        panel.GetComponent<mmInvite_panel_scripts>().myprefinvite = gameObject;
        // Called after the fields are assigned because rStart reads NameSender to build its label.
        panel.GetComponent<mmInvite_panel_scripts>().rStart();
    }
}
