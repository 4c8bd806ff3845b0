/*
 * Holds a squad's warriors and pushes squad-level state down to each of them. activate_squade must
 * run first: it binds every warrior to the group object and id and sets its base speed before
 * activating it. The other methods loop over Warriors and skip empty slots, which DestroyMe leaves
 * when a warrior dies. The squad itself is destroyed once no warrior remains.
 */
using UnityEngine;

public class Squade_Scripts : MonoBehaviour
{
	private GameObject GC;
	public InventItem_Class[] Inventory;
	public GameObject[] Warriors;
	public int GroupId, Hunger, Radiation, Adids;
	public string PlNameSq, UID;

	public int RelSq;

	public GameObject FingArt;
	public int[] ArtArray = new int[3];

	public void activate_squade(){
		GC = Loader.msc.AllGC[GroupId];
		float movespeed = get_sq_move_speed();
		for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i])
	     	{
	     	          Warriors[i].GetComponent<Warrior_Scripts>().GC = GC;               
	                  Warriors[i].GetComponent<Warrior_Scripts>().IdGroups = GroupId;
			  Warriors[i].GetComponent<Warrior_Scripts>().mspeed_def = movespeed;
	                  Warriors[i].GetComponent<Warrior_Scripts>().activate_warrior();                
	                  Warriors[i].SetActive(true);
	        }
       }
       gameObject.SetActive(true);
	}
	
	public void go_war_to_actor()
	{
	// Sets the relation to 2 and recolors each warrior's squad icon with the colour Loader.msc
	// returns for this group.
	RelSq = 2;
		for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i])
	     	{
		Warriors[i].GetComponent<Warrior_Scripts>().my_sq_icon.GetComponent<UnityEngine.UI.Image>().color = Loader.msc.GetColorToActor(GroupId);
		Warriors[i].SetActive(true);
		}
		}
	}

		public void AddedArtEffectToWarriors (int ef_Arm_added_removed, int ef_Res_added_removed, int ef_WeaponDamage_Aded, int ef_MutantArmore, int ef_Rad_added_removed, int ef_Hel_added, int ef_Hun_added_removed)
	{
	 // The first four effects go to each warrior and need Refresh_Armore and Refresh_Weapon to
	 // take effect; the last three are stored once on a squad-level component, which is added on
	 // first use.
	 for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i])
	     	{
			Warriors[i].GetComponent<Warrior_Scripts>().ef_Arm_added_removed = ef_Arm_added_removed;
            Warriors[i].GetComponent<Warrior_Scripts>().ef_Res_added_removed = ef_Res_added_removed;
            Warriors[i].GetComponent<Warrior_Scripts>().ef_WeaponDamage_Aded = ef_WeaponDamage_Aded;
			Warriors[i].GetComponent<Warrior_Scripts>().ef_MutantArmore = ef_MutantArmore;
	        Warriors[i].GetComponent<Warrior_Scripts>().Refresh_Armore();
		    Warriors[i].GetComponent<Warrior_Scripts>().Refresh_Weapon();
		    }
		}


	if(!gameObject.GetComponent<Artifact_EffectSquade_Scripts>()) gameObject.AddComponent<Artifact_EffectSquade_Scripts>();
		gameObject.GetComponent<Artifact_EffectSquade_Scripts>().Rad_added_removed = ef_Rad_added_removed;
		gameObject.GetComponent<Artifact_EffectSquade_Scripts>().Hel_added = ef_Hel_added;
		gameObject.GetComponent<Artifact_EffectSquade_Scripts>().Hun_added_removed = ef_Hun_added_removed;
	}


	public void checkToRad(){
		// Keeps the radiation component present only while Radiation is above zero, adding or
		// removing it as the value crosses zero.
		if(Radiation > 0 & gameObject.GetComponent<Rdiation_effect_scripts>() == null)
		{
			gameObject.AddComponent<Rdiation_effect_scripts>();
		}
		if(Radiation <= 0 & gameObject.GetComponent<Rdiation_effect_scripts>())
		{
			Destroy(gameObject.GetComponent<Rdiation_effect_scripts>());
		}

	}

	public void DestroyMe(GameObject Warriordied)
	{
		if(Loader.lngc.IdGame == 3) Loader.MlGo.check_main_to_defeated();

		// Counts survivors while clearing the dead warrior's slot, so alive_count excludes that
		// warrior. With three warriors and one dying it ends at 2 and an open panel is refreshed;
		// at 0 the panel is closed and the squad destroyed.
		int alive_count =0;
		for(int i=0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i]){
				if(Warriors[i]== Warriordied){
		     		Warriors[i] = null;
		     	}else alive_count++;
	     	}
	     }

		Destroy(Warriordied);
		
		if(alive_count > 0){
			
			if(Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().Informer == gameObject)
			{
			Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().Press_Open_Panel ();
			}
		}
		else
		{
		   if(Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().Informer == gameObject)
			{
			 Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().Press_Close_Panel ();
			}
		   
		   Destroy(gameObject);
		}
	}


	public void HealSquade(int HhpAdd = 0){
		// Each point heals 5, so HhpAdd 4 adds 20, and health is then clamped to 0..500; in game
		// mode 3 the new value is sent through Multiplayer_Listener.
		int Hhp = 5 * HhpAdd;
		for(int i=0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i]){
		     	Warriors[i].GetComponent<Warrior_Scripts>().Health+= Hhp;
		     	Warriors[i].GetComponent<Warrior_Scripts>().Health = Mathf.Clamp(Warriors[i].GetComponent<Warrior_Scripts>().Health, 0, 500);
				if(Loader.lngc.IdGame == 3) Multiplayer_Listener.send_message("h1&"+Warriors[i].GetComponent<Warrior_Scripts>().UID+"&"+Warriors[i].GetComponent<Warrior_Scripts>().Health+"&", false); //view heal

		    }
	     }
	}

	public void squade_under_attack(Transform Enemy){
		for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     if(Warriors[i])  Warriors[i].GetComponent<Warrior_Scripts>().bot_under_attack(Enemy);
	    }
	}


	public float get_sq_move_speed(){
		// Base speed 0.15 drops to 0.12 above 50 hunger and to 0.1 above 75; game mode 3 ignores
		// hunger.
		float mspeed = 0.15f;
		if(Loader.lngc.IdGame != 3){	
		 if(Hunger > 50) mspeed = 0.12f;
		 if(Hunger > 75) mspeed = 0.1f;
		}
		return mspeed;
	}
	
	public void sq_refresh_movespeed(){
		// Game mode 3 returns early because its speed never depends on hunger.
		if(Loader.lngc.IdGame == 3) return;
		float movespeed = get_sq_move_speed();
		for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i]) Warriors[i].GetComponent<Warrior_Scripts>().mspeed_def = movespeed;
	    }
	}


	public void sq_all_stop(){
	for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	if(Warriors[i]) Warriors[i].GetComponent<Warrior_Scripts>().attack_stop();
	    }
	}
	
	public void check_sq_all_stop(){
	for(int i = 0 ; i < Warriors.Length; i++)
	    {
	     	// Only warriors with no AttackTarget are stopped, so those still fighting keep going.
	     	if(Warriors[i] && Warriors[i].GetComponent<Warrior_Scripts>().AttackTarget == null) Warriors[i].GetComponent<Warrior_Scripts>().attack_stop();
	    }
	}
	public void SquadeMoveStart(Vector3 NewMovePos)
    {
     foreach(GameObject War in Warriors){
     // Each warrior gets its own point within 0.15 of the target on x and z, so the squad does not
     // converge on one spot.
     if(War) War.GetComponent<Warrior_Scripts>().SetNewMovePos((NewMovePos + new Vector3(Random.Range(-0.15f, 0.15f), 0, Random.Range(-0.15f, 0.15f))), false);
		}
    }
    public void SquadeMoveStop()
    {
    	foreach(GameObject War in Warriors){
     		if(War)War.GetComponent<Warrior_Scripts>().squade_stop(false);
		}
    }
}
