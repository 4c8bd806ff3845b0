/*
 * Pause menu. Start restores the camera and volume sliders from PlayerPrefs (or defaults) and
 * fills all labels from EventsText; the buttons then resume, save, load, change settings or leave
 * to another scene. Settings are written to PlayerPrefs and applied to the camera only when
 * Save_Setting_change runs. Scene changes go through a loader prefab kept alive with
 * DontDestroyOnLoad, and the menu closes through the Animator's close trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel_Scripts : MonoBehaviour
{
    public Text t_music;
    public Text t_fight;
    public Text t_replic;
    public Text t_interface;
    public Text t_ambient;
    public Text t_pause_label;
    public Text t_lb_cont, t_lb_set , t_lb_exit, t_lb_savegame, t_lb_loadgame, t_lb_save_and_Exit, t_speedcam_label, t_save_setting, t_inertiacam_label, t_exit_no_save,t_back, t_setting_back;
    public Slider sl_speedCam, sl_inertiaCam, sl_music, sl_fight, sl_replic, sl_interface, sl_ambient;
   
    public void Save_Setting_change()
    {
        // One slider drives both Speed and Speedmax on the camera scroll component.
        Camera.main.GetComponent<Camera_Scroll_Scr>().Inertia = sl_inertiaCam.value;
        Camera.main.GetComponent<Camera_Scroll_Scr>().Speed = sl_speedCam.value;
        Camera.main.GetComponent<Camera_Scroll_Scr>().Speedmax = sl_speedCam.value;
        PlayerPrefs.SetFloat("opt_cam_speed", sl_speedCam.value);
        PlayerPrefs.SetFloat("opt_cam_inert", sl_inertiaCam.value);
        SaveVolume();
    }
    void LoadVolume()
    {
        // Only the music key is checked; once it exists, all five volume keys are read, and
        // SaveVolume writes all five together. Before any save, the sliders mirror the current
        // AudioSource volumes.
        if(PlayerPrefs.HasKey("opt_vol_music"))
        {
            sl_music.value = PlayerPrefs.GetFloat("opt_vol_music");
            sl_fight.value = PlayerPrefs.GetFloat("opt_vol_fight");
            sl_replic.value = PlayerPrefs.GetFloat("opt_vol_replic");
            sl_interface.value = PlayerPrefs.GetFloat("opt_vol_intf");
            sl_ambient.value = PlayerPrefs.GetFloat("opt_vol_ambient");
        }
        else
        {
            sl_music.value = Loader.msc.AS_Music.volume;
            sl_fight.value =  Loader.msc.AS_Fight.volume;
            sl_replic.value =  Loader.msc.AS_Replic.volume;
            sl_interface.value =  Loader.msc.AS_Interface.volume;
            sl_ambient.value =  Loader.msc.AS_Ambient.volume;
        }
    }
    void SaveVolume()
    {
        PlayerPrefs.SetFloat("opt_vol_music", sl_music.value);
        PlayerPrefs.SetFloat("opt_vol_fight", sl_fight.value);
        PlayerPrefs.SetFloat("opt_vol_replic", sl_replic.value);
        PlayerPrefs.SetFloat("opt_vol_intf", sl_interface.value);
        PlayerPrefs.SetFloat("opt_vol_ambient", sl_ambient.value);
        Loader.msc.SetVolumesetting();
    }
    public void Start()
    {
        LoadVolume();
        if(PlayerPrefs.HasKey("opt_cam_speed"))
        {
            sl_speedCam.value = PlayerPrefs.GetFloat("opt_cam_speed");
        }
        else
        {
            // Defaults when nothing is stored are camera speed 0.7 and inertia 10; Start only sets
            // the sliders and does not push these values to the camera.
            sl_speedCam.value = 0.7f;
        }
        if (PlayerPrefs.HasKey("opt_cam_inert"))
        {
            sl_inertiaCam.value = PlayerPrefs.GetFloat("opt_cam_inert");
        }
        else
        {
            sl_inertiaCam.value = 10f;
        }
        t_pause_label.text = string.Empty + Loader.lngc.EventsText[84].ToUpper();
        t_lb_cont.text = string.Empty + Loader.lngc.EventsText[85].ToUpper();
        t_lb_set.text = string.Empty + Loader.lngc.EventsText[86].ToUpper();
        t_lb_exit.text = string.Empty + Loader.lngc.EventsText[87].ToUpper();
        t_speedcam_label.text = string.Empty + Loader.lngc.EventsText[59].ToUpper();
        t_inertiacam_label.text = string.Empty + Loader.lngc.EventsText[196].ToUpper();
        t_lb_savegame.text = string.Empty + Loader.lngc.EventsText[181].ToUpper();
        t_lb_loadgame.text = string.Empty + Loader.lngc.EventsText[182].ToUpper();
        t_save_setting.text = string.Empty + Loader.lngc.EventsText[195].ToUpper();
        t_lb_save_and_Exit.text = string.Empty + Loader.lngc.EventsText[183].ToUpper();
        t_exit_no_save.text = string.Empty + Loader.lngc.EventsText[135].ToUpper();
        t_back.text = string.Empty + Loader.lngc.EventsText[123].ToUpper();
        t_setting_back.text = string.Empty + Loader.lngc.EventsText[123].ToUpper();

        t_music.text = string.Empty + Loader.lngc.EventsText[289].ToUpper();
        t_fight.text = string.Empty + Loader.lngc.EventsText[290].ToUpper();
        t_replic.text = string.Empty + Loader.lngc.EventsText[291].ToUpper();
        t_interface.text = string.Empty + Loader.lngc.EventsText[292].ToUpper();
        t_ambient.text = string.Empty + Loader.lngc.EventsText[293].ToUpper();

        // Save, load and save-and-exit are usable only when IdGame is 1; each Button is found on
        // the parent of its label.
        if (Loader.lngc.IdGame != 1)
        {
            t_lb_savegame.transform.parent.GetComponent<Button>().interactable = false;
            t_lb_loadgame.transform.parent.GetComponent<Button>().interactable = false;
            t_lb_save_and_Exit.transform.parent.GetComponent<Button>().interactable = false;
        }
    }
    public void Press_Continue()
    {
        // Resume restores the time scale stored in TimScale rather than setting it to 1.
        Time.timeScale = Loader.lngc.TimScale;
        gameObject.GetComponent<Animator>().SetTrigger("close");
    }
    public void Press_Save_Game()
    {
        // Saving is refused with text 277 unless HourToBlow is below 100, while save-and-exit uses
        // a limit of 50. After a successful save, the save buttons are disabled and a saved notice
        // is destroyed after 2 seconds.
        if (Loader.msc.HourToBlow < 100)
        {
            if (Loader.lngc.SaveGame())
            {
                t_lb_savegame.transform.parent.GetComponent<Button>().interactable = false;
                t_lb_save_and_Exit.transform.parent.GetComponent<Button>().interactable = false;
                Destroy(Instantiate(Loader.msc.Prefab_savedmes), 2);
            }
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[277],string.Empty,false,false);
        }

    }
    
    public void Press_Load_Game()
    {
        gameObject.GetComponent<Animator>().SetTrigger("close");
        // The wgload flag is set before the loader is created; the loader is given scene IdSector
        // + 1 and survives the scene change through DontDestroyOnLoad.
        PlayerPrefs.SetInt("wgload", 1);
        GameObject scene_loader = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(scene_loader);
        scene_loader.GetComponent<SceneReloader_Scripts>().IdSceneLoad = Loader.lngc.IdSector + 1;

    }
    public void Destr()
    {
        Destroy(gameObject);
    }
    public void Press_Exit()
    {
        gameObject.GetComponent<Animator>().SetTrigger("close");

        GameObject scene_loader = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(scene_loader);
        // Exit always targets scene 19; when IdGame is 3, the multiplayer session is also marked
        // over and the room is left.
        scene_loader.GetComponent<SceneReloader_Scripts>().IdSceneLoad = 19;
        if (Loader.lngc.IdGame == 3)
        {
            Loader.MlGo.GameOver = true;
            Loader.MlGo.LeavRoom();
        }
    }
    public void Press_SaveEndExit()
    {
        if (Loader.msc.HourToBlow < 50)
        {
            if (Loader.lngc.SaveGame())
            {
                // Load is disabled before Press_Exit runs; Press_Exit then plays the close
                // animation and hands off to the scene loader.
                t_lb_loadgame.transform.parent.GetComponent<Button>().interactable = false;
                Press_Exit();
            }
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[277], string.Empty, false, false);
        }
    }

   
}
