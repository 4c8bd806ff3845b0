/*
 * Runs the pre-match ready check for a two-player real-time room. activate_panel fills the labels
 * and works out which of the two slots is local. Accepting marks the local slot ready and
 * broadcasts the chosen sector and build version. The peer's copy of that message reaches
 * enemy_is_readys through the listener. Both paths end in check_to_allready, which, once both
 * slots are ready, either leaves on a build mismatch or shows both names and fires the "ready"
 * animation. Until accept is pressed, Update counts down and leaves the room at zero.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameIsReady_Scripts : MonoBehaviour
{
    List<Participant> PlayersList;
    Participant Self;
    public Text t_btn_accept;
    public Text t_time_to_leav;
    float sec = 1f;
    public Text t_btn_decline;

    public Text t_lb_player_ME_name, t_lb_player_EN_name;
    public Text t_lb_gameis_ready;

    /// <summary>
    /// Indexed by slot, 0 or 1, so it must hold at least two elements; check_to_allready reads
    /// both.
    /// </summary>
    public bool[] ReadysPlayer;
    bool Play;
    bool ifirst;
    int MyId = 1;
    int EnId;
    int my_sector_id;
    int en_sector_id;
    public Animator MyAnimator;
    int sector_play;
    int timetoleav = 30;

    int my_build;
    int en_build;
    public Button btn_accept;
    /// <summary>
    /// Must run before any accept or incoming "mgd" message, because it sets PlayersList, MyId and
    /// EnId, which the later methods index with.
    /// </summary>
    public void activate_panel(int local_to_play)
    {
        my_build = mm_multiplayer_scripts.multiplay_mainpanel.build_ver;
        my_sector_id = local_to_play;

        timetoleav = 30;

        t_lb_gameis_ready.text = mm_main_scripts.MainMenuClass.EventText[145].ToUpper();
        t_btn_decline.text = mm_main_scripts.MainMenuClass.EventText[144].ToUpper();
        t_btn_accept.text = mm_main_scripts.MainMenuClass.EventText[143].ToUpper();

        PlayersList = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
        Self = PlayGamesPlatform.Instance.RealTime.GetSelf();

        MyId = 99;
        EnId = 99;

        // The player whose participant id comes first in the connected list takes slot 0 and
        // becomes ifirst; the other takes slot 1.
        if (PlayersList[0].ParticipantId == Self.ParticipantId)
        {
            ifirst = true;
            MyId = 0;
            EnId = 1;
        }
        else
        {
            ifirst = false;
            MyId = 1;
            EnId = 0;
        }
    }
    public void press_accept_game()
    {
        my_build = mm_multiplayer_scripts.multiplay_mainpanel.build_ver;
        // Play stops a second press from re-sending the ready message; it also stops the countdown
        // in Update.
        if (!Play)
        {
            btn_accept.interactable = false;
            t_btn_accept.text = mm_main_scripts.MainMenuClass.EventText[147].ToUpper();
            // Sent reliably as "mgd&<sector>&<build>"; the receiving listener parses these two
            // fields and passes them to enemy_is_readys.
            Multiplayer_Listener.send_message("mgd&" + my_sector_id + "&" + mm_multiplayer_scripts.multiplay_mainpanel.build_ver, true);
            Play = true;
            ReadysPlayer[MyId] = true;
            timetoleav = 25;
            t_lb_player_ME_name.color = Color.white;
            check_to_allready();
        }
    }
    public void enemy_is_readys(int enemy_sector_ids, int enemy_build_id)
    {
        en_build = enemy_build_id;
        ReadysPlayer[EnId] = true;
        en_sector_id = enemy_sector_ids;
        check_to_allready();
    }
    public void check_to_allready()
    {
        // This runs after both the local accept and the remote message, so whichever of the two
        // arrives second completes the check.
        if (ReadysPlayer[0] & ReadysPlayer[1])
        {
            // Both clients leave on a mismatch, but only the side with the lower build gets the
            // message. For example, my build 5 and enemy build 6 shows the message and leaves; 6
            // against 5 leaves silently.
            if (en_build != my_build)
            {
                if (en_build > my_build)
                    mm_main_scripts.MainMenuClass.ShowPanelMessage(mm_main_scripts.MainMenuClass.EventText[109], mm_main_scripts.MainMenuClass.EventText[102]);

                press_leav();
            }
            else
            {
                t_lb_player_ME_name.text = (PlayersList[MyId].DisplayName + "\n<size=8>" + mm_main_scripts.MainMenuClass.AllSectorarray[my_sector_id].NameSector + "</size>").ToUpper();
                t_lb_player_EN_name.text = (PlayersList[EnId].DisplayName + "\n<size=8>" + mm_main_scripts.MainMenuClass.AllSectorarray[en_sector_id].NameSector + "</size>").ToUpper();

                // Only the ifirst side's sector is used: slot 0 keeps its own, and slot 1 takes
                // the enemy's. With consistent slot assignment, both clients end up with the same
                // sector_play.
                if (ifirst)
                {
                    sector_play = my_sector_id;
                }
                else
                {
                    sector_play = en_sector_id;
                }

                MyAnimator.SetTrigger("ready");
            }
        }
    }
    /// <summary>
    /// Stores the local slot and a game id of 3 in PlayerPrefs, then spawns a loader that survives
    /// the scene change. The scene index is sector_play + 1, so sector 4 loads scene 5.
    /// </summary>
    public void start_mathc()
    {
        PlayerPrefs.SetInt("IdGroup", MyId);
        PlayerPrefs.SetInt("IdGame", 3);
        GameObject go = Instantiate(mm_main_scripts.MainMenuClass.Prefab_loadScene);
        DontDestroyOnLoad(go);
        go.GetComponent<SceneReloader_Scripts>().IdSceneLoad = sector_play + 1;
    }
    public void press_leav()
    {
        // The peer is told with "mel" before the room is left, so its listener can run
        // enemy_abort_game.
        Multiplayer_Listener.send_message("mel", true);
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        Destroy(gameObject);
    }
    private void Update()
    {
        if (!Play)
        {
            // Uses unscaled time, so the countdown keeps running when the time scale is zero.
            sec -= Time.unscaledDeltaTime;
            if (sec <= 0)
            {
                sec = 1f;
                timetoleav = timetoleav - 1;
                t_time_to_leav.text = string.Empty + timetoleav;

                if (timetoleav <= 0)
                {
                    // Pushing the counter to 999 keeps the zero branch from running again before
                    // the destroyed object disappears.
                    timetoleav = 999;
                    press_leav();
                }
            }
        }
    }
}
