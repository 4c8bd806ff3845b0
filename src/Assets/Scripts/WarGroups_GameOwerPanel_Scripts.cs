/*
 * End panel for the groups mode. Start pauses the game and fills the labels and end text. Both
 * buttons restore Time.timeScale from TimScale, then either close the panel or load the menu scene
 * through a loader kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarGroups_GameOwerPanel_Scripts : MonoBehaviour
{
	public Text t_end_text, t_btn_to_menu, t_btn_continouns;

	public TextAsset text_groups_end, text_groups_end_ru, text_groups_end_en;

	private void Start()
	{
		Loader.lngc.Pause ();
		t_btn_continouns.text = Loader.lngc.EventsText [146].ToUpper ();
		t_btn_to_menu.text = Loader.lngc.EventsText [87].ToUpper ();
		t_end_text.text = LoadText().ToUpper();
	}

	string LoadText(){
		switch (PlayerPrefs.GetInt ("Lang_wgr")) {
		case 0:
			text_groups_end = text_groups_end_ru;    
		break;
		case 1:
			text_groups_end = text_groups_end_en;
		break;
		}

		// Each line of the chosen text asset belongs to one group and is indexed by IdGroup; a
		// Lang_wgr other than 0 or 1 keeps the asset set in the inspector.
		string[] alllines = text_groups_end.text.Split ('\n');
		return alllines[Loader.lngc.IdGroup];
	}

	public void Prss_Contunue ()
	{
		DestrThis ();	
	}

	public void DestrThis ()
	{
		Time.timeScale = Loader.lngc.TimScale;
		Destroy (gameObject);
	}

	public void Press_to_Menu ()
	{
		Time.timeScale = Loader.lngc.TimScale;
		gameObject.GetComponent<Animator>().SetTrigger("close");
		GameObject sceneloader = Instantiate(Loader.lngc.Prefab_LoadScene);
		DontDestroyOnLoad(sceneloader);
		sceneloader.GetComponent<SceneReloader_Scripts>().IdSceneLoad = 19;
	}
}
