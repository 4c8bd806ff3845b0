/*
 * Drives a scoreboard panel of group rows and ends the match once a group holds more than half of
 * the locations. checkMyLocal is called with a group id, refreshes that group's row and calls
 * endGame on a win. endGame pauses play, spawns the end screen and fills in its title, level line
 * and money reward. Press_Showhide toggles the panel through Animator triggers and refreshes every
 * row when it opens.
 */
using UnityEngine;
using UnityEngine.UI;
public class BestGroup_Scripts : MonoBehaviour
{
    public GameObject[] arrayGroups;
    public GameObject PrefabEndGame;
    public int Reward;
    bool Open = true;
    
    public void Restart()
    {
        foreach(GameObject obj in arrayGroups)
        {
            if(obj)
            {
                obj.GetComponent<BestGroupItem_Scripts>().UpdateInfo();
            }
        }
    }

    public void checkMyLocal(int gpid = 0)
    {
        int countlocal = Loader.lngc.LocalsArray.Length;
        // Integer math: 26 of 50 locations gives 2600 / 50 = 52, which passes the
        // strictly-greater-than-50 test; exactly half gives 50 and does not.
        int percent = Loader.msc.AllGC[gpid].GetComponent<Groups_Scripts>().LocalCapture * 100 / countlocal;
        if (percent > 50)
        {
            //Победил групповод владущий более 50% локаций
            endGame(gpid);
        }
        foreach(GameObject obj in arrayGroups)
        {
            if (obj.GetComponent<BestGroupItem_Scripts>().IdGp == gpid)
            {
                obj.GetComponent<BestGroupItem_Scripts>().UpdateInfo();
                break;
            }
        }
    }

    public void endGame(int winnerid = 0)
    {
        Loader.lngc.Pause();
        int money = 0;
        // The reward scales with the player's own group level, not the winner's: level 3 gives
        // 3000 on a win and 750 otherwise.
        int levelGp = Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
        GameObject obj = Instantiate(PrefabEndGame);
        if(winnerid == Loader.lngc.IdGroup)
        {
            obj.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = string.Empty + Loader.lngc.EventsText[103].ToUpper();
            money = 1000 * levelGp;
        }
        else
        {
            money = 250 * levelGp;
            obj.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = (Loader.lngc.EventsText[102] + " " + Loader.msc.AllGC[winnerid].GetComponent<Groups_Scripts>().Name_Groups).ToUpper();
        }
        obj.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = (string.Empty + Loader.lngc.EventsText[101] + " " + levelGp).ToUpper();
        obj.GetComponent<FastGame_EndPfb_Spripts>().AddBaks = money;
        // Rstart runs only after AddBaks is set, because it derives the counting speed from it.
        obj.GetComponent<FastGame_EndPfb_Spripts>().Rstart();
    }

    public void Press_Showhide()
    {
        if(Open == false)
        { 
            Open = true;
            gameObject.GetComponent<Animator>().SetTrigger("Open");
            foreach(GameObject obj in arrayGroups)
            {
                obj.GetComponent<BestGroupItem_Scripts>().UpdateInfo();
            }
        }
        else
        {
            gameObject.GetComponent<Animator>().SetTrigger("Close");
            Open = false;
        }
    }
}
