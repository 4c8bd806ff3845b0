/*
 * Shows a hover card for a warrior or a monster. Callers set Informer and NowTag and then activate
 * the panel, so OnEnable reads both to fill the icon, the name and the attack-range circle. Each
 * frame the card follows the target on screen, and it hides itself and the circle once the target
 * is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class SquadeInformerPanelScripts : MonoBehaviour
{	
	public Text t_Name_informer;
	public Image ic_squade;
	public GameObject Informer;

	public RectTransform RCT;

	public string NowTag = string.Empty;
	private RectTransform InformerAncorPos;
	
	private void OnEnable ()
	{
		if(Informer) {
			switch(NowTag){
				case "Warrior":
					ic_squade.sprite = Informer.GetComponent<Warrior_Scripts>().IconNPC;
				    t_Name_informer.text = Loader.msc.AllGC[Informer.GetComponent<Warrior_Scripts>().IdGroups].GetComponent<Groups_Scripts>().Name_Groups.ToUpper();
				    // The circle size is a diameter, twice the weapon range, so a range of 1.5
				    // gives 3 by 3.
				    float wsize = Informer.GetComponent<Warrior_Scripts>().RangeWeapon * 2;
				    Loader.msc.m_circle_distane_attack.sizeDelta = new Vector2(wsize, wsize);
				    Loader.msc.m_circle_distane_attack.gameObject.SetActive(true);
				    // Update reads InformerAncorPos, so a NowTag other than these two cases leaves
				    // the value from an earlier target.
				    InformerAncorPos = Informer.GetComponent<RectTransform>();
				break;
				case "Monster":
					ic_squade.sprite = Loader.itmc.array_all_mutant[Informer.GetComponent<Monster_Scripts>().IdMonster].Icon[Loader.lngc.IdPackIcon];
				    t_Name_informer.text = Loader.itmc.array_all_mutant[Informer.GetComponent<Monster_Scripts>().IdMonster].NameMonster.ToUpper();
				    float msize = Informer.GetComponent<Monster_Scripts>().AttackDistance * 2;
				    Loader.msc.m_circle_distane_attack.sizeDelta = new Vector2(msize, msize);
				    Loader.msc.m_circle_distane_attack.gameObject.SetActive(true);
				    InformerAncorPos = Informer.GetComponent<RectTransform>();
				break;
			}
		}
	}
	
	private void Update ()
	{
		if (Informer) {

			transform.position = Camera.main.WorldToScreenPoint (Informer.transform.position);
			Loader.msc.m_circle_distane_attack.anchoredPosition = InformerAncorPos.anchoredPosition;
		} else {
			gameObject.SetActive (false);
			Loader.msc.m_circle_distane_attack.gameObject.SetActive(false);
		}
	}
}
