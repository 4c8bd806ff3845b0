/*
 * Shows the end-of-match screen. Rstart, called after AddBaks is set, plays a sound and records
 * the reward and stats into PlayerPrefs. Update then counts the displayed amount from StartBask up
 * to AddBaks. Both buttons load a scene through a loader object that persists across the scene
 * change and restore the saved time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FastGame_EndPfb_Spripts : MonoBehaviour
{
    public Text t_title_endgame, t_addcoin, t_resinfo, t_exit, t_restart;
    public float AddBaks, StartBask, SpeedChage;
    public int NowMapId;
    public AudioClip ac_end_game;

    public void Rstart()
    {
        Loader.msc.AS_Interface.PlayOneShot(ac_end_game);
        NowMapId = Loader.lngc.IdSector;
        t_exit.text = Loader.lngc.EventsText[87].ToUpper();
        t_restart.text = Loader.lngc.EventsText[107].ToUpper();
        // The counter moves one hundredth of the reward per frame, so it takes about 100 frames
        // from zero; a reward of 3000 moves 30 per frame.
        SpeedChage = AddBaks / 100;
        t_addcoin.text = string.Empty + StartBask + " RUB";
        int fgwin_ag = PlayerPrefs.GetInt("fgag");
        int fgbest_sc = PlayerPrefs.GetInt("fgbs");
        int playersMoney = PlayerPrefs.GetInt("pfmn");
        fgwin_ag++;
        int baksAwards = Mathf.FloorToInt(AddBaks);
        playersMoney = playersMoney + baksAwards;
        PlayerPrefs.SetInt("pfmn", playersMoney);
        PlayerPrefs.SetInt("fgag", fgwin_ag);
        // A new best is stored only when the reward strictly beats the saved one, and the fgnbs
        // flag is raised along with it.
        if(fgbest_sc < AddBaks)
        {
            fgbest_sc = Mathf.FloorToInt(AddBaks);
            PlayerPrefs.SetInt("fgbs", fgbest_sc);
            PlayerPrefs.SetInt("fgnbs", 1);
        }
        int playerscore = PlayerPrefs.GetInt("pfexp");
        playerscore = playerscore + UnityEngine.Random.Range(25, 35);
        PlayerPrefs.SetInt("pfexp", playerscore);
    }
    
    // Update is called once per frame
    void Update()
    {
        StartBask = Mathf.MoveTowards(StartBask, AddBaks, SpeedChage);
        t_addcoin.text = string.Empty + Mathf.Floor(StartBask) + " RUB";
    }

    public void Prss_reloadGame()
    {
        GameObject LoadScr;
        LoadScr = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(LoadScr);
        // The scene index is the sector id plus one.
        LoadScr.GetComponent<SceneReloader_Scripts>().IdSceneLoad = NowMapId + 1;
        Time.timeScale = Loader.lngc.TimScale;
    }

    public void Press_Exit()
    {
        GameObject LoadScr;
        LoadScr = Instantiate(Loader.lngc.Prefab_LoadScene);
        DontDestroyOnLoad(LoadScr);
        LoadScr.GetComponent<SceneReloader_Scripts>().IdSceneLoad = 19;
        Time.timeScale = Loader.lngc.TimScale;
    }
}
