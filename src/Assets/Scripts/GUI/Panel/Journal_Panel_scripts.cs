/*
 * Drives the journal window, which has two views: a message history and an item encyclopedia. On
 * Start it fills the localized captions and picks the group-history text by the language setting.
 * It then stacks one label per non-empty message from the shared message array and grows the
 * scroll container to fit them. Press_to_Show_pedia clears old rows and clones one row per entry
 * of the chosen category, tagging each clone "iifgo". It tells each row its tag and index and
 * shows entry 0. ShowInfoItem fills the icon and description for an (Id, Tag) pair. DestroyAll
 * removes tagged rows when switching views.
 */
using UnityEngine;
using UnityEngine.UI;

public class Journal_Panel_scripts : MonoBehaviour {

	public Text t_btn_history,t_label_journal,t_journal_history,t_btn_info,t_btn_wapon,t_btn_armore,t_btn_artifact,t_btn_equip,t_btn_monster,
	t_btn_groups,t_pedia_infoitem;
	
	public RectTransform ContainerHistory,contentItems;
	
	public GameObject Pref_Icon_message,Prefab_message,Prefab_Item_Info,Panel_Histry,Panel_iteminfo;
	
	public Image Ic_item;

	public TextAsset nameGrouphistory_rus, nameGrouphistory_eng;
	/// <summary>
	/// Stays null unless the language setting is 0 (Russian file) or 1 (English file).
	/// </summary>
	TextAsset nameGrouphistory;

	/// <summary>
	/// Filled only by the "Gp" branch of Press_to_Show_pedia, one line per group, and indexed by
	/// IdGroup in ShowInfoItem.
	/// </summary>
	private string[] ArrayDescriptGroupsgistory;
					   
	void Start () {
		#region LangTextset
		switch(PlayerPrefs.GetInt("Lang_wgr")){
			case 0:
			nameGrouphistory = nameGrouphistory_rus;
			break;
			case 1:
			nameGrouphistory = nameGrouphistory_eng;
			break;
		}
		t_btn_wapon.text = Loader.lngc.EventsText[4].ToUpper();
		t_btn_armore.text = Loader.lngc.EventsText[5].ToUpper();
		t_btn_artifact.text = Loader.lngc.EventsText[173].ToUpper();
		t_btn_equip.text = Loader.lngc.EventsText[256].ToUpper();
		t_btn_monster.text = Loader.lngc.EventsText[257].ToUpper();
		
		t_btn_groups.text = Loader.lngc.EventsText[247].ToUpper();
		t_btn_history.text = Loader.lngc.EventsText[266].ToUpper();
		t_btn_info.text = Loader.lngc.EventsText[258].ToUpper();
		
		t_label_journal.text = Loader.lngc.EventsText[26].ToUpper();
		#endregion
		
		t_journal_history.text = string.Empty;
		
		// Labels are laid out top-down from y = -5, so ypos_label becomes more negative as each
		// message is added.
		float ypos_label=-5;
		var label_height =0.0f;
		for (var i = 0; i < Loader.msc.LastMessages; i++)
		{
			if (Loader.msc.MessagesArray[i].Message != string.Empty) {
			
				// Each message starts at height 17 and gains 7 for every further 100 characters. A
				// 250-character message gives 17+7+7 = 31, and the next label then starts 31+10
				// lower, e.g. from -5 to -46.
				label_height = 17;
			var pref = GameObject.Instantiate (Prefab_message);
			pref.transform.SetParent (Prefab_message.transform.parent);
			pref.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (38, ypos_label);
			pref.transform.localScale = new Vector2 (1, 1);
				var labtx = pref.GetComponent<Text> ();
				labtx.text = labtx.text+"<color=orange><size=8>"+Loader.msc.MessagesArray[i].TimeSenden+"</size></color>\n"+Loader.msc.MessagesArray[i].Message+"\n\n" ;
				for (var f=Loader.msc.MessagesArray[i].Message.Length;f>100;f-=100) {
					label_height += 7;
				}
			pref.GetComponent<RectTransform>().sizeDelta = new Vector2 (pref.GetComponent<RectTransform>().sizeDelta.x, label_height);
			ypos_label = ypos_label - label_height;
			ypos_label = ypos_label - 10;
			pref.SetActive (true);
	
			}
		}
		
		// The container is 300 units taller than the stacked labels, so the last message can
		// scroll fully into view.
		ContainerHistory.GetComponent<RectTransform>().sizeDelta = new Vector2 (ContainerHistory.GetComponent<RectTransform>().sizeDelta.x, 300+Mathf.Abs(ypos_label));
	
	}

	/// <summary>
	/// Each tag sets its own icon size and picks its sprite from the matching list. Tags not listed
	/// leave the panel unchanged.
	/// </summary>
	public void ShowInfoItem(int Id=0,string Tag=""){

		switch(Tag){
			case "Weapon":
			Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(122,35);
			Ic_item.sprite= Loader.itmc.all_weapon[Id].Icon;
			t_pedia_infoitem.text= (string.Empty+Loader.msc.GetDescript_Items(Id, Tag)).ToUpper();
			break;

			case "Armore":
				Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(55,55);
				Ic_item.sprite= Loader.itmc.all_armore[Id].Icon;
				t_pedia_infoitem.text= (string.Empty+Loader.msc.GetDescript_Items(Id, Tag)).ToUpper();
			break;

			case "Equip":
				Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(30,30);
				Ic_item.sprite= Loader.itmc.all_equip[Id].Icon;
				t_pedia_infoitem.text= (string.Empty+Loader.msc.GetDescript_Items(Id, Tag)).ToUpper();
			break;
			
			case "Art":
				Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(30,30);
				Ic_item.sprite= Loader.itmc.all_artifact[Id].Icon;
				t_pedia_infoitem.text= (string.Empty+Loader.msc.GetDescript_Items(Id, Tag)).ToUpper();
			break;

			case "Mutant":
				Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(90,50);
				Ic_item.sprite= Loader.itmc.array_all_mutant[Id].Icon[Loader.lngc.IdPacIcon_M];
				// The first stat is damage divided by attack speed, rounded down. For example,
				// Damage 30 and SpeedAttack 4 show 7.
				t_pedia_infoitem.text= ("<color=orange>"+Loader.itmc.array_all_mutant[Id].NameMonster +"</color>"
				+"\n"+Loader.lngc.EventsText[13]+" "+Mathf.Floor(Loader.itmc.array_all_mutant[Id].Damage/Loader.itmc.array_all_mutant[Id].SpeedAttack)
				+"\n"+Loader.lngc.EventsText[16]+" "+Loader.itmc.array_all_mutant[Id].Armore+" %"
				+"\n"+Loader.lngc.EventsText[255]+" "+Loader.itmc.all_equip[Loader.itmc.array_all_mutant[Id].IdEquip].Name).ToUpper();
			break;

			case "Gp":
				// Relies on ArrayDescriptGroupsgistory, so it is only usable after
				// Press_to_Show_pedia("Gp") has split the history text.
				Ic_item.GetComponent<RectTransform>().sizeDelta= new Vector2(90,45);
				Ic_item.sprite= Loader.msc.AllGC[Id].GetComponent<Groups_Scripts>().IconGp;
				t_pedia_infoitem.text= ("<color=orange>"+Loader.lngc.EventsText[7]+" "+ Loader.msc.AllGC[Id].GetComponent<Groups_Scripts>().Name_Groups+"</color>"
				+"\n"+Loader.lngc.EventsText[243]+" "	+Loader.itmc.array_all_npc[Loader.msc.AllGC[Id].GetComponent<Groups_Scripts>().idLeader_npc].Name
				+"\n"+ ArrayDescriptGroupsgistory[Loader.msc.AllGC[Id].GetComponent<Groups_Scripts>().IdGroup]).ToUpper();
			break;
		}
	}

	public void Press_show_history(){
		DestroyAll();
		Panel_Histry.SetActive(true);
		Panel_iteminfo.SetActive(false);
	
	}
	
	public void Press_to_Show_pedia(string TagItem=""){
		DestroyAll();
		// Removes the rows from the previous category before new ones are built, since every clone
		// shares the "iifgo" tag.
		contentItems.anchoredPosition = new Vector2 (contentItems.sizeDelta.x, 0);
		Panel_Histry.SetActive(false);
		
		int CountItem=0;
		var ypos = -1.0f;
		switch(TagItem){
			case "Weapon":
			CountItem = Loader.itmc.all_weapon.Count;
			break;
			case "Armore":
			CountItem = Loader.itmc.all_armore.Count;
			break;
			case "Equip":
			// The row counts can be smaller than their lists. Equip leaves out its last two
			// entries and Gp leaves out the last group controller.
			CountItem = Loader.itmc.all_equip.Count-2;
			break;
			case "Art":
			CountItem = Loader.itmc.all_artifact.Count;
			break;
			case "Mutant":
			CountItem = Loader.itmc.array_all_mutant.Length;
			break;
			case "Gp":
			CountItem = Loader.msc.AllGC.Length-1;
			ArrayDescriptGroupsgistory = nameGrouphistory.text.Split('\n');
			break;
		}
		
		for(var i = 0;i<CountItem;i++){
			var PrefabClone = Instantiate(Prefab_Item_Info);
			PrefabClone.tag="iifgo";
			PrefabClone.transform.SetParent(Prefab_Item_Info.transform.parent);
   			PrefabClone.transform.localScale =new Vector2(1,1);
   			PrefabClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, ypos);
   			// Rows are 36 units apart, so n rows take 1+36n units, which becomes the content
   			// height below.
   			ypos = ypos-36;
   			var GetScript = PrefabClone.GetComponent<Journal_InfoPanel_Item_Scripts>();
   			GetScript.TagItem=TagItem;
   			GetScript.IdItem=i;
			PrefabClone.SetActive(true);
	
		}
		 contentItems.sizeDelta = new Vector2(contentItems.sizeDelta.x, Mathf.Abs(ypos));
		   // Opens the category with its first entry already described.
		   ShowInfoItem(0, TagItem);
		   Panel_iteminfo.SetActive(true);
	}

	void DestroyAll(){
		// Finds clones only through their tag, which is what keeps the untagged template objects
		// in place.
		var DestroyObject = GameObject.FindGameObjectsWithTag("iifgo");
		for(var i=0 ; i< DestroyObject.Length ; i++){
			if(DestroyObject[i]){
				Destroy(DestroyObject[i]);
			}
		}
	}
}
