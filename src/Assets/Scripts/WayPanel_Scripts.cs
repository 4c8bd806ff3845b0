using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WayPanel_Scripts : MonoBehaviour
{
    public GameObject MapWay;   //Карта выбранной локации
    public Sprite[] IconsLocals;  //Иконки локаций

    public Image ic_Map;   //Иконка выбранной локации
    public Text t_back, t_go, t_label, t_info;    //Надписи


    public GameObject[] ArraySquadeAdventures;  //Спиоок экспедиций следующего уровня - переносим на новую карту

    public int IndexNextLocal;      //Классовый номер новой локации

    /// <summary>
    /// Opens the travel window and gathers the squads that go along. Every warrior of the player's
    /// group within 1 unit of MapWay adds its SquadeCore. At most 50 are kept.
    /// </summary>
    public void Rest()  //Запуск окна дороги
    {
        Loader.lngc.Pause();    //Звала есть? На паузу ставим

        // A new array on each call, so squads gathered by an earlier call are dropped.
        ArraySquadeAdventures = new GameObject[50]; //Обнуление списка экспедиций

        ic_Map.sprite = IconsLocals[IndexNextLocal];    //Установка карты
        t_back.text = Loader.lngc.EventsText[123].ToUpper();   //Кнопка отмены
        t_go.text = Loader.lngc.EventsText[161].ToUpper();     //Кнопка идти к локации
        t_info.text = (Loader.lngc.EventsText[224] + "\n" + Loader.lngc.EventsText[225]).ToUpper();   //Информация по локации
        t_label.text = (Loader.lngc.EventsText[162] + " " + Loader.lngc.SectorsName[IndexNextLocal]).ToUpper();     //Имя локации

        GameObject[] cur_warriors = GameObject.FindGameObjectsWithTag("wrc");

        for (int i = 0; i < cur_warriors.Length; i++) //Перебор экспедиций
        {
            if (cur_warriors[i].GetComponent<Warrior_Scripts>().IdGroups == Loader.lngc.IdGroup) //Если это наша группировка
            {
                float cur_distan = Vector3.Distance(cur_warriors[i].transform.position, MapWay.transform.position);   //Получаем расстояние

                if (cur_distan < 1) //Если расстояние не больше округлённой единицы до кнопки - значит это кнопка Next
                {
                    //Мы нашли в сцене экспедиции, которые должны перейти на новую локацию

                    for (int ArExp = 0; ArExp < ArraySquadeAdventures.Length; ArExp++)  //Перебор открытия доступа в массив
                    {
                        if (!ArraySquadeAdventures[ArExp])  //Если открытый слот свободен
                        {
                            ArraySquadeAdventures[ArExp] = cur_warriors[i].GetComponent<Warrior_Scripts>().SquadeCore; //Значит кладем эту экспедицию в буфер

                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes only the label and icon; Press_Go still travels to IndexNextLocal.
    /// </summary>
    public void ShowNewLoc(int idnelocal)   //Загрузка иконки новой локи
    {
        t_label.text = (Loader.lngc.EventsText[223] + " <color=orange><size=23>" + Loader.lngc.SectorsName[idnelocal] + "</size></color>").ToUpper();    //Отображение названия новой локи
        ic_Map.sprite = IconsLocals[idnelocal];     //Отображение карты следующей локи
    }

    private void SquadeDont()   //Отрисовка папок перед сменой сцены
    {
        for (int i = 0; i < ArraySquadeAdventures.Length; i++)  //Перебор всех экспедиций на переход
        {
            if (ArraySquadeAdventures[i])   //Если в нашей папке есть статус экспедиции
            {
                ArraySquadeAdventures[i].tag = "ddonload";  //Убираем тег чтоб не заениманли мото - блочим этой папке доступ к кнопкам

                for (int k = 0; k < ArraySquadeAdventures[i].GetComponent<Squade_Scripts>().Warriors.Length; k++)   //Перебор воинов
                {
                    if (ArraySquadeAdventures[i].GetComponent<Squade_Scripts>().Warriors[k])    //Еесли они есть
                    {
                        ArraySquadeAdventures[i].GetComponent<Squade_Scripts>().Warriors[k].SetActive(false);   //Гасим их
                    }
                }


                // Detached first because DontDestroyOnLoad applies only to root objects.
                ArraySquadeAdventures[i].transform.SetParent(null); //Убираем экспедицию - отпускаем на волю
                DontDestroyOnLoad(ArraySquadeAdventures[i]); //Однако оставляе одну специальную папку на перемену сцен
            }
        }
    }

    public void Press_Go()  //Обработчик нажатия на кнопку - поехали
    {

        // Travel is allowed only while HourToBlow is under 50; otherwise only a message is shown.
        if (Loader.msc.HourToBlow < 50) //Если еще не объявлен выброс
        {
            // Squads are detached and kept before saving and before the loader starts the new
            // scene.
            SquadeDont();   //Команда на перемещение экспедиций на новую карту

            Loader.lngc.SaveGame();    //Сохранение игры перед переходом

            PlayerPrefs.SetInt("PrewLocal", Loader.lngc.IdSector);    //Запись старой локации Вернется если не победим - поражение
            PlayerPrefs.SetInt("wgload", 1);  //Отметка типа загрузки - идем на оставшуюся территорию - сдаем квесты у трейдера

            Loader.lngc.GameUI.GetComponent<Creater_Scripts>().CancelledAll();

            GameObject cur_loader = Instantiate(Loader.lngc.Prefab_LoadScene);    //Инстакнс чупы-блина обязательная штука для перемены сцен
            DontDestroyOnLoad(cur_loader);   //Не уничтажать на время перемены сцен

            // The scene index is one above the location index: IndexNextLocal 2 loads scene 3.
            cur_loader.GetComponent<SceneReloader_Scripts>().IdSceneLoad = (IndexNextLocal + 1);     //Передача индекса на загрузку
        }
        else
        {
            Loader.msc.show_panel_message(Loader.lngc.EventsText[277], string.Empty, false, false);    //Выберите локацию - у нас не выловы СГ
        }
    }

    public void Press_Close()   //Обработчик нажатия на кнопку Закрыть
    {
        Time.timeScale = Loader.lngc.TimScale;    //Заново пресуществляем время игры
        Destroy(gameObject);    //И исчезаем
    }
}
