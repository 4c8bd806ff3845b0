/*
 * Drives a mutant on the navmesh. Activate loads its stats by IdMonster, Update steers toward
 * MovePosition or the followed transform, and while fighting a timer calls Hit every AttackSpeed
 * seconds. CheckHealth applies armor-reduced damage and, on death, grants rewards and runs Death.
 * Death lowers the live mutant count, may call a replacement and closes any panel showing this
 * mutant. Pointer handlers open the info panel or the hover informer.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class Monster_Scripts : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	private NavMeshAgent NMAgent;

	public Vector3 MovePosition;

	public Transform TargetMove;

	public int IdMonster, Damage, Health, Armore, full_health;
	public string Name;

	public float AttackSpeed, TimetoAttack, AttackDistance;

	public GameObject AttackTarget;
	private bool Fight, die; 

	/// <summary>
	/// Must run before the first Update, because Update calls SetDestination on the NMAgent fetched
	/// here. Health always starts at 500 whatever the table holds, and the sphere collider radius
	/// equals the attack distance.
	/// </summary>
	public void Activate()
	{
		Loader.msc.AddedNavMesh(gameObject);
		NMAgent = gameObject.GetComponent<NavMeshAgent>();
		NMAgent.speed = Loader.itmc.array_all_mutant[IdMonster].SpeedMove;
		Health = 500;
		full_health = 500;
		Damage = Loader.itmc.array_all_mutant[IdMonster].Damage;
		Armore = Loader.itmc.array_all_mutant[IdMonster].Armore;
		AttackDistance = Loader.itmc.array_all_mutant[IdMonster].Attackdistance;
		NMAgent.stoppingDistance = AttackDistance;
		AttackSpeed = Loader.itmc.array_all_mutant[IdMonster].SpeedAttack;
		Name = Loader.itmc.array_all_mutant[IdMonster].NameMonster;
		gameObject.GetComponent<SphereCollider>().radius = AttackDistance;
		gameObject.GetComponent<SphereCollider>().enabled = true;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Only the first attacker is kept; later calls are ignored until AttackTarget becomes null.
	/// </summary>
	public void AttackStart(GameObject AttackerSq){
		if(!AttackTarget){
			AttackTarget = AttackerSq;
			Fight = true;
			MovePosition = AttackTarget.transform.position;
			TargetMove = AttackTarget.transform;
		}
	}

	private void Hit(){
		if(AttackTarget){
			float distanceToAttacker = Vector3.Distance(transform.position, AttackTarget.transform.position);
			if (distanceToAttacker < AttackDistance)
			{
				if(AttackTarget.GetComponent<Warrior_Scripts>().IdGroups == Loader.lngc.IdGroup)
				{
					// The integer Range excludes its upper bound, so with TimScale 2 roll is 0, 1
					// or 2 and the mutant-attack event fires one time in three.
					int roll = Random.Range(0,1+Loader.lngc.TimScale);
					if(roll == 1){
					    MainMethods_Scripts.MutantAttack(IdMonster);
					}
				}
				AttackTarget.GetComponent<Warrior_Scripts>().GetDamage_mutant(Damage);
			}
		}else Fight = false;		
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = gameObject;
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
	}

	

	public void CheckHealth(int DamageInput = 0, int IdGpDamager = 999)
	{

	    if(!die){
		// Armore works as a percentage with integer division, so 40 damage against 25 armor gives
		// 40 - 1000/100 = 30.
		int calc_damage = DamageInput - (Armore * DamageInput)/100;
		if(IdGpDamager == Loader.lngc.IdGroup) calc_damage += Loader.msc.up_muthunt;
		Health = Health - calc_damage;
		if(Health < 1)
		{
			die = true;
			gameObject.SetActive(false);
			AttackTarget = null;

			// 999 is the default meaning no group dealt the blow, so no experience is given then;
			// IdMonster 3 gives 2 + 6 = 8 experience.
			if(!(IdGpDamager == 999) & !(Loader.lngc.IdGame == 2))
			{
				Loader.msc.AddExp(2 + IdMonster * 2, IdGpDamager);
				if(IdGpDamager == Loader.lngc.IdGroup){
					Loader.msc.AddInf(Random.Range(10, 50));
					MainMethods_Scripts.MutantDead(IdMonster);
				}
			}
			Death();
		}
		}
	}

	private void Update()
	{		
		if(TargetMove) MovePosition = TargetMove.position;		
		NMAgent.SetDestination(MovePosition);
		if(Fight){
			TimetoAttack = TimetoAttack - Time.deltaTime;
			if(TimetoAttack < 0f)
			{
				TimetoAttack = AttackSpeed;
				Hit();
			}
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().SquadeInformer.GetComponent<SquadeInformerPanelScripts>().Informer = gameObject;
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().SquadeInformer.GetComponent<SquadeInformerPanelScripts>().NowTag = "Monster";
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().SquadeInformer.gameObject.SetActive (true);
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().SquadeInformer.gameObject.SetActive (false);
	} 

	private void Death()
	{
		Loader.msc.MonsterHave = Loader.msc.MonsterHave - 1;
		Loader.msc.MonsterHave = Mathf.Clamp(Loader.msc.MonsterHave, 0, 100);
		if (Loader.lngc.IdGame == 1) {
			// In game mode 1 a replacement is called on a coin flip, or always when fewer than 3
			// mutants remain, and half of those times a corpse is left.
			if (Random.Range (0, 2) == 1 || Loader.msc.MonsterHave < 3) {
				if (Random.value > 0.5f) {
					Loader.msc.Create_DeathCorpse_Mutant (transform.position, IdMonster);
				}
				Loader.msc.CallMutant ();
			}
		}
		if(Loader.lngc.GameUI.GetComponent<GameUI_SquadePanel_Scripts> ().Informer == gameObject) {	
			Loader.lngc.GameUI.GetComponent<GameUI_SquadePanel_Scripts> ().enabled = false;
			Loader.lngc.GameUI.GetComponent<GameUI_Scripts> ().Press_Close_Panel ();
		}
		Destroy (gameObject);
	}
	




}
