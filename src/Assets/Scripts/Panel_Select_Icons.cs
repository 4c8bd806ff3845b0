using UnityEngine;

//Запуск меню с иконками

using UnityEngine.UI;

/// <summary>
/// Fills the scroll content with clickable icon buttons in rows of six. Each button is a clone of a
/// template prefab and keeps its array index in Idicon.
/// </summary>
public class Panel_Select_Icons : MonoBehaviour
{
    //Переменные
    public Sprite[] ArrayIconsWarrior;   //Массив доступных иконок воинов
    public Sprite[] ArrayIconGroups;   //Массив доступных иконок групп

    public Sprite[] ArrayMpIcon;         //Массив спрайтов иконок локаций

    public GameObject Preficon;     //Префаб кнопки иконки Выбора спрайтов воинов
    public GameObject Pref_gpicon;  //Префаб кнопки иконки Выбора спрайтов групп

    public GameObject GameObjectPanelWait;  //Панель для работы этого тригера

    public RectTransform rct_content;   //Контейнер с иконками

    float posx = 5;         //Расчет расстановки иконок по Х
    float posy = -5;        //Расчет расстановки иконок по У

    public void show_warriors(GameObject gpw)  //Запуск окна что нарисовать аву игроку
    {
        GameObjectPanelWait = gpw;
        // Reset the layout cursor so every call starts the grid at the top-left corner (5, -5).
        posx = 5;
        posy = -5;

        int k = 0; //Счетчик иконок в ряду
        for (int i = 0; i < ArrayIconsWarrior.Length; i++)
        {
            GameObject cur_c = Instantiate(Preficon);

            // Clones go under the template's own parent. Scale is reset to 1 because the parent's
            // scale would otherwise carry over into the clone.
            cur_c.transform.SetParent(Preficon.transform.parent);
            cur_c.transform.localScale = new Vector3(1f, 1f, 1f);
            cur_c.GetComponent<RectTransform>().anchoredPosition = new Vector2(posx, posy);
            cur_c.GetComponent<Image>().sprite = ArrayIconsWarrior[i];
            cur_c.GetComponent<mm_icon_scr>().MainPanel = gameObject;
            cur_c.GetComponent<mm_icon_scr>().Idicon = i;
            cur_c.SetActive(true);

            k += 1;

            posx += 65;

            // Six icons per row, 65 px apart. Warrior rows are 46 px apart.
            if (k == 6)
            {
                k = 0;
                posx = 5;
                posy -= 46;
            }
        }

        // Content height follows the last row. Example: 13 icons end with posy = -97, so the
        // height is 50 + 97 = 147.
        rct_content.sizeDelta = new Vector2(rct_content.sizeDelta.x, 50f + Mathf.Abs(posy));
    }

    public void show_groups(GameObject gpw)  //Запуск окна выбора иконки группы
    {
        GameObjectPanelWait = gpw;
        posx = 5;
        posy = -5;

        int k = 0; //Счетчик иконок в ряду
        for (int i = 0; i < ArrayIconGroups.Length; i++)
        {
            GameObject cur_c = Instantiate(Pref_gpicon);

            cur_c.transform.SetParent(Pref_gpicon.transform.parent);
            cur_c.transform.localScale = new Vector3(1f, 1f, 1f);
            cur_c.GetComponent<RectTransform>().anchoredPosition = new Vector2(posx, posy);
            cur_c.GetComponent<Image>().sprite = ArrayIconGroups[i];
            cur_c.GetComponent<mm_icon_scr>().MainPanel = gameObject;
            cur_c.GetComponent<mm_icon_scr>().Idicon = i;

            // Group icons are marked with class 1. The warrior grid never sets IconClass.
            cur_c.GetComponent<mm_icon_scr>().IconClass = 1;   //Класс атрибута

            cur_c.SetActive(true);

            k += 1;

            posx += 65;

            if (k == 6)
            {
                k = 0;
                posx = 5;
                // Group rows are 32 px apart, and the final height adds 40 instead of 50.
                posy -= 32;
            }
        }

        rct_content.sizeDelta = new Vector2(rct_content.sizeDelta.x, 40f + Mathf.Abs(posy));
    }
}
