/*
 * Reward panel for a captured sector. Start pauses the game, shows the rewards, grants 500
 * experience and 10,000 money to the player's group, bumps two PlayerPrefs counters and saves.
 * After StartWork, the slider animates the experience gain, wrapping once past 1000. Closing
 * restores the time scale, and destruction reports a full capture when AllZone is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Sector_Capture_panel_Scripts : MonoBehaviour {

    public int AddedExp = 500;
    public Slider sl_add;

    public float speed = 10f;
    public Text t_inf_grouplvl;
    public Text t_label;
    public Text t_info;
    public Text t_btn_close;
    public int AllExp;
    public int TwoAddExp;
    public float NewExp;
    bool Work;
    public bool AllZone;
    void Start () {
        Loader.lngc.Pause();

        t_btn_close.text = Loader.lngc.EventsText[123].ToUpper();
        t_label.text = Loader.lngc.EventsText[233].ToUpper();
        t_inf_grouplvl.text = "<color=silver>" + (Loader.msc.MGC.GetComponent<Groups_Scripts>().Name_Groups) + "</color> " + Loader.lngc.EventsText[43] + " " + Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;

        t_info.text = (Loader.lngc.EventsText[132] + ":      <color=orange>+1</color>\n\n" + Loader.lngc.EventsText[336] + ":      <color=orange>+10 000 RUB</color>\n\n" + Loader.lngc.EventsText[248] + ":      <color=orange>" + Loader.msc.MGC.GetComponent<Groups_Scripts>().LocalCapture + " / " + Loader.lngc.LocalsArray.Length + "</color>\n").ToUpper();
       
        // Experience beyond 1000 is kept for a second pass. For example, Exp 800 gives 1300, so
        // the bar fills to 1000, resets to 0 and then climbs to TwoAddExp 300.
        AllExp = Loader.msc.MGC.GetComponent<Groups_Scripts>().Exp + AddedExp;
        if (AllExp > 1000)
        {
            TwoAddExp = AllExp-1000;
            AllExp = Mathf.Clamp(AllExp, 0, 1000);
        }


            // The slider is set from Exp before AddExp runs, so it starts at the old value.
            sl_add.value = Loader.msc.MGC.GetComponent<Groups_Scripts>().Exp;
        
      
        Loader.msc.AddExp(AddedExp, Loader.lngc.IdGroup);
        Loader.msc.AddMoney(10000, Loader.lngc.IdGroup);
        NewExp = sl_add.value;
        // Integer division gives 500 / 5 = 100 units per second; the step per frame uses
        // fixedDeltaTime, which does not follow timeScale.
        speed = AddedExp / 5;

        int expfree = PlayerPrefs.GetInt("pfexp");
        // Random.Range on ints excludes the upper bound, so 25 to 34 is added.
        expfree += Random.Range(25,35);
        PlayerPrefs.SetInt("pfexp", expfree);
        int gift = PlayerPrefs.GetInt("freegift");
        gift += 1;
        PlayerPrefs.SetInt("freegift", gift);
        Loader.lngc.Press_Save_Game();
        Destroy(Instantiate(Loader.msc.Prefab_savedmes), 2);
    }
    public void StartWork()
    {
        Work = true;
    }
    private void Update()
    {
        if (Work)
        {
            NewExp = Mathf.MoveTowards(NewExp, AllExp, speed * Time.fixedDeltaTime);
            sl_add.value = NewExp;

            if (sl_add.value >= 1000)
            {
                sl_add.value = 0;
                AllExp = TwoAddExp;
                NewExp = 0;
                t_inf_grouplvl.text = "<color=silver>" + (Loader.msc.MGC.GetComponent<Groups_Scripts>().Name_Groups) + "</color> " + Loader.lngc.EventsText[43] + " " + Loader.msc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
                // Animation stops at the wrap only when there was no overflow; otherwise it keeps
                // moving toward TwoAddExp.
                if (TwoAddExp <= 0)
                {
                    Work = false;
                }
            }
        }
    }

    public void Prss_close()
    {
        
        Time.timeScale = Loader.lngc.TimScale;
        Destroy(gameObject);
    }
    private void OnDestroy()
    {
        if (AllZone)
        {
            Loader.msc.OnAllzoneCaptured();
        }
    }
}
