using UnityEngine;

public class QuestNpc_Scripts : MonoBehaviour
{
	public int Id_Npc;
	public int dGp_npc = 999; //для квестов, соотвецтвующим бандам

	// Start is called before the first frame update
	void Start()
	{
	     // 999 means no group; hidden when relation to that group is 2.
	     if((dGp_npc != 999)&& Loader.msc.GetRelSq(dGp_npc) == 2) gameObject.SetActive(false); 
	}
}
