/*
 * Sets up the start screen: resets time, labels the version, may request an ad and randomly show
 * Gob, shows the free-gift count, then calls the main panel's mm_main_scripts in order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mm_start_scripts : MonoBehaviour
{
    public GameObject MainPanel;
    public GameObject Gob;
    public Image Background;
    public Text t_countfreegift,t_version_label;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        enabled_other_fuction();
        MainPanel.GetComponent<mm_main_scripts>().activate_main_script();
        MainPanel.GetComponent<mm_main_scripts>().get_warc_info();
    }
    void enabled_other_fuction()
    {
        t_version_label.text = (Application.version) + "\n" + "PRIVACY POLICY\nПОЛИТИКА КОНФИДЕНЦИАЛЬНОСТИ";
       if(!MainMethods_Scripts.check_fo_noads())
        {
          // Roughly 75% of starts add an interstitial request, the rest a video request.
          if(Random.value>0.25f)
            {
                gameObject.AddComponent<Ads_Script>().request_inter_infinity();
            }
            else
            {
                gameObject.AddComponent<Ads_Script>().request_video();
            }

        }

       // Integer Range excludes 4, so Gob shows with a 1-in-4 chance.
       if(Random.Range(0,4)==1)
        {
            Gob.SetActive(true);
        }
        CheckGift();
    }

    public void CheckGift()
    {
        // A first launch seeds one gift; a count of zero or less shows empty text.
        if (!PlayerPrefs.HasKey("freegift"))
        {
            PlayerPrefs.SetInt("freegift",1);
        }
        {
            int gifts = PlayerPrefs.GetInt("freegift");
            if (gifts > 0)
            {
                t_countfreegift.text = string.Empty + gifts;
            }
            else
            {
                t_countfreegift.text = string.Empty;
            }
        }

    }

}
