/*
 * Fills one item row in the exchange panel between two squads and turns a double click on it into
 * a transfer request. The owner sets the fields and then calls rStart, which takes the icon and
 * upper-case name from the Loader.itmc catalog matching TagItems and shows CountItm. A click
 * within 0.4 s of unscaled time after the recorded one calls put_to_Squade on MainPanel's
 * exchange_panel_scripts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Строка предмета в панели обмена между отрядами
public class exchange_panel_item_scripts : MonoBehaviour, IPointerClickHandler
{
    public GameObject MainPanel; //Панель обмена (exchange_panel_scripts)
    public Image Icn; //Иконка предмета
    public Text t_name; //Имя предмета
    public Text t_count; //Количество
    public int IdItm; //Ид предмета
    public string TagItems; //Тег предмета
    public int CountItm; //Количество в отряде
    public int id_sq; //Чей предмет: 1 - первого отряда, 2 - второго
    private float lastClick;
    private float interval = 0.4f;

    public void rStart()
    {
        // An unknown tag leaves the icon and name as they were, but the count is still written.
        switch (TagItems)
        {
            case "Weapon":
                Icn.sprite = Loader.itmc.all_weapon[IdItm].Icon;
                t_name.text = Loader.itmc.all_weapon[IdItm].Name.ToUpper();
                break;
            case "Armore":
                Icn.sprite = Loader.itmc.all_armore[IdItm].Icon;
                t_name.text = Loader.itmc.all_armore[IdItm].Name.ToUpper();
                break;
            case "Equip":
                Icn.sprite = Loader.itmc.all_equip[IdItm].Icon;
                t_name.text = Loader.itmc.all_equip[IdItm].Name.ToUpper();
                break;
            case "Art":
                Icn.sprite = Loader.itmc.all_artifact[IdItm].Icon;
                t_name.text = Loader.itmc.all_artifact[IdItm].Name.ToUpper();
                break;
        }
        t_count.text = string.Empty + CountItm;
    }

    //Двойной щелчок - передаем один предмет другому отряду
    public void OnPointerClick(PointerEventData eventData)
    {
        // Example: a click at 10.0 s stores 10.0; a click at 10.3 s passes, since 10.0 + 0.4 >
        // 10.3. That click does not reset lastClick, so another click at 10.35 s also passes.
        if (lastClick + interval > Time.unscaledTime)
        {
            MainPanel.GetComponent<exchange_panel_scripts>().put_to_Squade(id_sq, IdItm, TagItems);
        }
        else
        {
            lastClick = Time.unscaledTime;
        }
    }
}
