/*
 * Shows two squads' inventories side by side and moves single items between them. rStart must run
 * after Sq_inf_1/2 and sqi_1/2 are set; it fills the labels and builds both lists. Each row
 * reports back through put_to_Squade with id_sq 1 or 2. That call removes one unit from that side,
 * adds it to the other, and rebuilds both lists.
 */
using UnityEngine;
using UnityEngine.UI;


public class exchange_panel_scripts : MonoBehaviour
{
    public GameObject Pref_1_item;
    public GameObject Pref_2_item;
    public GameObject Cont_1;
    public GameObject Cont_2;
    public GameObject sqi_1;
    public GameObject sqi_2;
    [HideInInspector] public Squade_Scripts Sq_inf_1;
    [HideInInspector] public Squade_Scripts Sq_inf_2;
    public RectTransform rct_1;
    public RectTransform rct_2;
    public Text t_1_label;
    public Text t_2_label;
    public Text t_descr_label;
    float Posy1;
    float Posy2;
    public void rStart()
    {
        // Concatenating with an empty string turns a null name into an empty one before ToUpper
        // runs.
        t_1_label.text = ("" + Sq_inf_1.PlNameSq).ToUpper();
        t_2_label.text = ("" + Sq_inf_2.PlNameSq).ToUpper();
        t_descr_label.text = Loader.lngc.EventsText[96].ToUpper();
        Load_first();
        Load_second();
    }
    public void put_to_Squade(int Idsq, int item_id, string item_tag)
    {
        // If either squad was destroyed in the meantime, a message is shown and the panel closes.
        if (!Sq_inf_1 || !Sq_inf_2)
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76], false, false);
            press_close_panel();
            return;
        }
        // Idsq 1 means the item came from the first list, so it leaves sqi_1 and goes to sqi_2.
        // Any other value moves it the opposite way.
        if (Idsq == 1)
        {          
            Loader.msc.DeleteitemfromSquade(sqi_1, 1, item_id, item_tag);
            Loader.msc.addItemToSquade(sqi_2, item_tag, item_id, 1);
        }
        else
        {           
            Loader.msc.DeleteitemfromSquade(sqi_2, 1, item_id, item_tag);
            Loader.msc.addItemToSquade(sqi_1, item_tag, item_id, 1);
        }
        Load_first();
        Load_second();
    }
    public void Load_first()
    {
        Posy1 = -5;
        // Only active children are destroyed, so inactive ones are kept. The Destroy calls take
        // effect at the end of the frame.
        foreach (Transform child in Cont_1.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < Sq_inf_1.Inventory.Length; i++)
        {
            if (Sq_inf_1.Inventory[i].TagItem != string.Empty)
            {
                GameObject g = Instantiate(Pref_1_item);
                g.transform.SetParent(Pref_1_item.transform.parent);
                g.transform.localScale = new Vector2(1, 1);
                g.gameObject.SetActive(true);
                g.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2, Posy1);
                Posy1 -= 35;
                g.GetComponent<exchange_panel_item_scripts>().IdItm = Sq_inf_1.Inventory[i].Id;
                g.GetComponent<exchange_panel_item_scripts>().TagItems = Sq_inf_1.Inventory[i].TagItem;
                g.GetComponent<exchange_panel_item_scripts>().CountItm = Sq_inf_1.Inventory[i].CountItems;
                g.GetComponent<exchange_panel_item_scripts>().id_sq = 1;
                g.GetComponent<exchange_panel_item_scripts>().rStart();

            }

        }
        // Content height is the absolute final offset. Three items move Posy1 from -5 to -110,
        // which gives a height of 110.
        rct_1.sizeDelta = new Vector2(rct_1.sizeDelta.x, Mathf.Abs(Posy1));
    }
    /// <summary>
    /// Mirrors Load_first for the second squad and tags its rows with id_sq 2.
    /// </summary>
    public void Load_second()
    {
        Posy2 = -5;
        foreach (Transform child in Cont_2.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < Sq_inf_2.Inventory.Length; i++)
        {
            if (Sq_inf_2.Inventory[i].TagItem != string.Empty)
            {
                GameObject g = Instantiate(Pref_2_item);
                g.transform.SetParent(Pref_2_item.transform.parent);
                g.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2, Posy2);
                g.transform.localScale = new Vector2(1, 1);
                g.gameObject.SetActive(true);
                Posy2 -= 35;
                g.GetComponent<exchange_panel_item_scripts>().IdItm = Sq_inf_2.Inventory[i].Id;
                g.GetComponent<exchange_panel_item_scripts>().TagItems = Sq_inf_2.Inventory[i].TagItem;
                g.GetComponent<exchange_panel_item_scripts>().CountItm = Sq_inf_2.Inventory[i].CountItems;
                g.GetComponent<exchange_panel_item_scripts>().id_sq = 2;
                g.GetComponent<exchange_panel_item_scripts>().rStart();

            }

        }
        rct_2.sizeDelta = new Vector2(rct_2.sizeDelta.x, Mathf.Abs(Posy2));
    }
    public void press_close_panel()
    {
        // Sets Time.timeScale back to TimScale before the panel is removed.
        Time.timeScale = Loader.lngc.TimScale;
        Destroy(this.gameObject);
    }
}
