/*
 * Plays the game-over clip when the end-of-match panel starts. Exiting spawns a persistent scene
 * loader aimed at scene 19.
 */
using UnityEngine;
using UnityEngine.UI;

public class Multiplayer_wlpnl_Scripts : MonoBehaviour
{
    public Text[] t_name_players;
    public Text[] t_player_levels;
    public Text t_gameovet_title;
    public Text t_winlose_status;
    public Text t_stat_added;
    public Text t_btn_close;
    public Image[] I_Player_Icon;

    public AudioClip sc_Game_over;
    public GameObject[] PlayerWinObj;

    private void Start()
    {
        Loader.msc.AS_Interface.PlayOneShot(sc_Game_over);
    }

    public void Press_ExitToMenu()
    {
        GameObject go = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(go);
        // The loader reads this index after DontDestroyOnLoad keeps it alive through the scene
        // change.
        go.GetComponent<SceneReloader_Scripts>().IdSceneLoad = 19;
    }
}
