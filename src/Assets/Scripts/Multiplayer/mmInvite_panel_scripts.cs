/*
 * Detail panel for a single invitation. Its fields are filled by the list entry before rStart sets
 * the texts. Accept and decline go through Multiplayer_Listener, and both then destroy the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class mmInvite_panel_scripts : MonoBehaviour
{
    public Text t_label;
    public Text t_btn_acept;
    public Text t_btn_decl;
    public string IdInvite;
    public string NameSender;
    public GameObject myprefinvite;

    public void rStart()
    {
        t_label.text = (NameSender + " " + mm_main_scripts.MainMenuClass.EventText[142]).ToUpper();
        t_btn_acept.text = mm_main_scripts.MainMenuClass.EventText[143].ToUpper();
        t_btn_decl.text = mm_main_scripts.MainMenuClass.EventText[144].ToUpper();
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so hiding the list entry after Press_Close_this
    /// still runs.
    /// </summary>
    public void Press_Accept()
    {
        Multiplayer_Listener.AcceptInvitation(IdInvite);
        Press_Close_this();
        myprefinvite.SetActive(false);
    }
    /// <summary>
    /// The declined invitation's list entry is left to Update_Invite_List rather than hidden here.
    /// </summary>
    public void Prss_decline()
    {
        Multiplayer_Listener.DeclineInvite(IdInvite);
        mm_multiplayer_scripts.multiplay_mainpanel.Update_Invite_List();
        Press_Close_this();
    }
    public void Press_Close_this()
    {
        Destroy(gameObject);
    }
}
