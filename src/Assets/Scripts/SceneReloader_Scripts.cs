using UnityEngine;
using UnityEngine.SceneManagement;

//Загрузчик сцен

public class SceneReloader_Scripts : MonoBehaviour
{
    /// <summary>
    /// Guards against repeated calls, so each loader instance starts at most one scene load.
    /// </summary>
    bool load_started;              //Загрузка уже запущена
    public GameObject Afterloader;  //Префаб после загрузки
    /// <summary>
    /// 999 is a placeholder that callers overwrite before LoadScene runs.
    /// </summary>
    public int IdSceneLoad = 999;   //Индекс сцены на загрузку

    public void LoadScene()
    {
        if (!load_started)
        {
            load_started = true;
            SceneManager.LoadScene(IdSceneLoad);
        }
    }

    public void change_loading()
    {
        // Spawns the follow-up object first, then removes this loader.
        Instantiate(Afterloader);
        destroy_panel();
    }

    public void destroy_panel()
    {
        Destroy(gameObject);
    }
}
