/*
 * Persistent intro object: it survives scene loads, shows the language picker only when no
 * "Lang_wgr" key is saved, stores the chosen index and hides, loads MainMenuScene, and can destroy
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadScripts : MonoBehaviour
{
    void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
    public void checklanguage()
    {
        if (PlayerPrefs.HasKey("Lang_wgr")) GetComponent<Animator>().SetTrigger("close");
        else GetComponent<Animator>().SetTrigger("show");
    }

    public void SetLang(int lang = 0)
    {
        PlayerPrefs.SetInt("Lang_wgr", lang);
        GetComponent<Animator>().SetTrigger("hide");
    }
    public void LoadScene()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
    public void destroyThis() { Destroy(gameObject); }
}
