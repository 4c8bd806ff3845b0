/*
 * Runs a build queue of squads for the player's group. array_Squades slots hold pending orders; an
 * empty NameSq means a free slot, and IndexNow points at the slot in progress or is 999 when none
 * is. When nothing is building, FindNewNow picks the first filled slot, moves the Checker marker
 * onto it and fills the info texts. Update then advances the timer and, when it reaches
 * timeToCreate, spawns the squad at the group's base and looks for the next order. PrssCancel
 * refunds a slot's price and empties it, stopping the timer if that slot was the one building.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Creater_Scripts : MonoBehaviour
{
    public CreaterSqClass[] array_Squades;
    public Sprite NullSquadeIcon;
    public Image[] Icon_Squades;
    public Slider sl_Progress;
    public GameObject PanelInfo;
    public GameObject Panel_Null;
    public Text t_name_now_squade;
    public Text t_price;
    public Text t_countwarrior;
    public Text t_time;
    /// <summary>
    /// True while the slot at IndexNow is counting down; FindNewNow only chooses a new slot when it
    /// is false.
    /// </summary>
    private bool Create;
    private int IndexNow;
    private float times;
    public float timeToCreate;
    public Transform Checker;

    /// <summary>
    /// The base location's anchored position and world position, read at spawn time and passed to
    /// create_new_squade.
    /// </summary>
    private Vector3 position_spawn, position_move;

    public void CancelledAll()
    {
        for(int I=0;I<array_Squades.Length;I++)
        {
            PrssCancel(I);
        }
    }

    public void PrssCancel(int IdCreat = 0)
    {
        if(array_Squades[IdCreat].NameSq != string.Empty)
        {
            Loader.msc.AddMoney(array_Squades[IdCreat].price, Loader.lngc.IdGroup);
            // WarriorInSector drops by the slot's warrior count here, as it also does in Update
            // when a squad finishes.
            Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector -= array_Squades[IdCreat].warriorscount;
            if(IndexNow == IdCreat)
            {
                // Create is cleared here so that the FindNewNow call below can start the next
                // filled slot from zero; the cancelled slot is emptied first, so it is not picked
                // again.
                times = 0;
                Create = false;
                sl_Progress.value = 0;
                IndexNow = 999;
                clear();
            }
            array_Squades[IdCreat].NameSq = string.Empty;
            FindNewNow();
        }
    }

    public void refresh()
    {
        for(int a=0; a<array_Squades.Length;a++)
        {
            Icon_Squades[a].sprite = NullSquadeIcon;
            if(array_Squades[a].NameSq != string.Empty)
            {
                // The slot icon comes from the first rank entry that is not 999, indexed into the
                // group's warrior list and the current icon pack; a slot with no such entry keeps
                // NullSquadeIcon.
                for (int s = 0; s < array_Squades[a].Warrior_Array_idsrank.Length; s++)
                {
                    if (array_Squades[a].Warrior_Array_idsrank[s] != 999)
                    {
                        Icon_Squades[a].sprite = Loader.msc.MGC.GetComponent<Groups_Scripts>().ArrayWarrior[array_Squades[a].Warrior_Array_idsrank[s]].ArrayIcon[Loader.lngc.IdPackIcon];
                        break;
                    }
                }
            }
        }
    }

    public void FindNewNow()
    {
        refresh();
        if(!Create)
        {
            for (int a = 0; a < array_Squades.Length; a++)
            {
                if (array_Squades[a].NameSq != string.Empty)
                {
                    Checker.SetParent(Icon_Squades[a].transform.parent);
                    Checker.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
                    IndexNow = a;
                    timeToCreate = array_Squades[a].TimeToCreate;
                    sl_Progress.maxValue = timeToCreate;
                    Create = true;
                    t_name_now_squade.text = array_Squades[a].NameSq.ToUpper();
                    t_countwarrior.text = (string.Empty + array_Squades[a].warriorscount).ToUpper();
                    t_price.text = (string.Empty + array_Squades[a].price + " RUB").ToUpper();
                    t_time.text = (string.Empty + array_Squades[a].TimeToCreate + " " + Loader.lngc.EventsText[166]).ToUpper();
                    break;
                }
            }
        }
        // IndexNow stays 999 when no slot is filled, which swaps in the empty-queue panel.
        if(IndexNow == 999)
        {
            PanelInfo.SetActive(false);
            Panel_Null.SetActive(true);
        }
        else
        {
            PanelInfo.SetActive(true);
            Panel_Null.SetActive(false);
        }
    }

    void clear()
    {
        t_name_now_squade.text = string.Empty;
        Checker.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
    }
    
    // Update is called once per frame
    void Update()
    {
        if(Create)
        {
            times += Time.deltaTime;
            sl_Progress.value = times;
            if (times >= timeToCreate)
            {
                times = 0;
                Create = false;
                sl_Progress.value = 0;
                Loader.msc.MGC.GetComponent<Groups_Scripts>().WarriorInSector -= array_Squades[IndexNow].warriorscount;
                position_spawn = Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal.GetComponent<RectTransform>().anchoredPosition;
                position_move = Loader.msc.MGC.GetComponent<Groups_Scripts>().BaseLocal.transform.position;
                // A generated name is set only for the create_new_squade call; NameSq is then
                // emptied to free the slot.
                array_Squades[IndexNow].NameSq = MainMethods_Scripts.get_squade_name();
                Loader.msc.create_new_squade(array_Squades[IndexNow], Loader.lngc.IdGroup, position_spawn, position_move, false);
                array_Squades[IndexNow].NameSq = string.Empty;
                Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>" + "\n" + Loader.lngc.EventsText[105]);
                MainMethods_Scripts.Play_Squade_Spawn(Loader.msc.MGC.GetComponent<Groups_Scripts>().IdVoices);
                IndexNow = 999;
                clear();
                FindNewNow();
            }
        }
    }
}
