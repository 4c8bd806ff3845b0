/*
 * Main-menu fast-game sector button: a non-zero PlayerPrefs "fglo"+idlocal flag counts as
 * unlocked, Openloc sets it, and PressTis passes lock state, index, price and itself to the play
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class mm_fast_sector_scr : MonoBehaviour {
    public Text t_namelocal;
    public int idlocal;
    public int Price;
    public bool Open;
    public GameObject MainObject;
    public GameObject BlockObject;
    public void Start()
    {
        if (PlayerPrefs.GetInt("fglo" + idlocal)!=0)
        {
            BlockObject.SetActive(false);
            Open = true;
        }
        t_namelocal.text = (string.Empty + MainObject.GetComponent<mm_main_scripts>().AllSectorarray[idlocal].NameSector).ToUpper();
    }

    public void Openloc()
    {
        PlayerPrefs.SetInt("fglo"+idlocal,1);
        BlockObject.SetActive(false);
        Open = true;
    }

    public void PressTis()
    {
        MainObject.GetComponent<mm_main_scripts>().PanelPlay.GetComponent<mm_playpanel_scripts>().press_map_to_fast_gamee(Open,idlocal,Price,gameObject);
    }
}
