/*
 * Runs the settings panel of the main menu. Labels come from
 * mm_main_scripts.MainMenuClass.EventText, and the chat mute, the language and two icon choices
 * are stored in PlayerPrefs. Choosing a language writes Lang_wgr and reloads scene 0 so texts are
 * rebuilt in it. The icon button pairs are re-synced from PlayerPrefs whenever the panel is
 * enabled, and the icon handlers call OnEnable directly to refresh them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mm_setting_panel_scripts : MonoBehaviour
{
    public GameObject MainPanel, btn_open_wc;
    public Text
        t_tgl_mute_label,
        t_title_panel,
        t_otherset_label,
        t_icon_label,
        t_mut_iclb,
        t_ic_stk_iclb,
        t_btn_open_wc,
        t_setting_other;

    public Button bnt_stk_ic_def, btn_stk_ic_new, bnt_mt_ic_def, btn_mt_ic_new, tgl_rus, tgl_eng;
    public Toggle tgl_mutechat;



    private void Start()
    {
        t_tgl_mute_label.text = mm_main_scripts.MainMenuClass.EventText[149].ToUpper();
        t_title_panel.text = ("<size=12><color=orange>WAR GROUPS</color></size>\n" + mm_main_scripts.MainMenuClass.EventText[91]).ToUpper();

        t_otherset_label.text = mm_main_scripts.MainMenuClass.EventText[132].ToUpper();
        t_icon_label.text = mm_main_scripts.MainMenuClass.EventText[133].ToUpper();
        t_mut_iclb.text = mm_main_scripts.MainMenuClass.EventText[134].ToUpper();
        t_ic_stk_iclb.text = mm_main_scripts.MainMenuClass.EventText[135].ToUpper();


        t_btn_open_wc.text = (mm_main_scripts.MainMenuClass.EventText[95] + " WAR CONTENT").ToUpper();
        t_setting_other.text = mm_main_scripts.MainMenuClass.EventText[91].ToUpper();


        // The mute toggle is switched on only when the key equals 1. Otherwise it keeps its scene
        // state.
        if (PlayerPrefs.GetInt("mutechat") == 1)
        {
            tgl_mutechat.isOn = true;
        }
        //open hide war content btn
        if (MainMethods_Scripts.check_fo_wchv())
        {
            // Hidden when check_fo_wchv returns true.
            btn_open_wc.SetActive(false);
        }
        //language change btn    
        switch (PlayerPrefs.GetInt("Lang_wgr"))
        {
            case 0:
                {
                    tgl_rus.interactable = false;
                    tgl_eng.interactable = true;

                }
                break;
            case 1:
                {
                    tgl_rus.interactable = true;
                    tgl_eng.interactable = false;
                }
                break;
        }
    }

    public void Press_mute()
    {
        // Stores the toggle state as 1 or 0.
        if (tgl_mutechat.isOn)
        {
            PlayerPrefs.SetInt("mutechat", 1);
        }
        else
        {
            PlayerPrefs.SetInt("mutechat", 0);
        }
    }

    public void Prees_change_tgl_eng()
    {
        tgl_rus.interactable = true;
        tgl_eng.interactable = false;
        PlayerPrefs.SetInt("Lang_wgr", 1);
        reload_game();
    }

    public void Prees_change_tgl_ru()
    {
        tgl_rus.interactable = false;
        tgl_eng.interactable = true;
        PlayerPrefs.SetInt("Lang_wgr", 0);
        reload_game();
    }

    void reload_game()
    {
        SceneManager.LoadScene(0);
    }

    void OnEnable()
    {
        // Resets each icon pair to show the default as chosen. CheckIconSeetting then flips any
        // pair whose key equals 1.
        bnt_stk_ic_def.interactable = false;
        btn_stk_ic_new.interactable = true;
        bnt_mt_ic_def.interactable = false;
        btn_mt_ic_new.interactable = true;

        CheckIconSeetting();
    }

    void CheckIconSeetting()
    {
        if (PlayerPrefs.GetInt("icstid") == 1)
        {
            bnt_stk_ic_def.interactable = true;
            btn_stk_ic_new.interactable = false;
        }
        if (PlayerPrefs.GetInt("icmid") == 1)
        {
            bnt_mt_ic_def.interactable = true;
            btn_mt_ic_new.interactable = false;
        }
    }

    public void Press_StkIconChange(int Ind = 0)
    {
        // Any stored value other than 1 is shown as the default choice.
        PlayerPrefs.SetInt("icstid", Ind);
        OnEnable();
    }

    public void Press_MutIconChange(int Ind = 0)
    {
        PlayerPrefs.SetInt("icmid", Ind);
        OnEnable();
    }
}
