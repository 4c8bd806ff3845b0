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
        GameObject my = Instantiate(Pref_Inv_Panel);
        my.GetComponent<mmInvite_panel_scripts>().IdInvite = IdInvite;
        my.GetComponent<mmInvite_panel_scripts>().NameSender = namesener;
        my.GetComponent<mmInvite_panel_scripts>().myprefinvite = gameObject;
        my.GetComponent<mmInvite_panel_scripts>().rStart();
    }
}
