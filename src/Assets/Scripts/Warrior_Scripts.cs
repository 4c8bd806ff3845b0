/*
 * Drives one squad member on a map canvas. activate_warrior caches components, registers the agent
 * and derives weapon and armour stats; this must run before Update starts steering and firing.
 * Update sends the agent toward MovePosition every frame and, while Attack is set, calls Shoot
 * once per Speed_Weapon seconds. Targets come from OnTriggerEnter, on a collider whose radius is
 * the weapon range. Damage goes through percentage armour into CheckHealth and then Death, which
 * pays experience, updates counters and panels, and hands the object to its squad core. Pointer
 * handlers let the player drag their own members, and in game mode 3 moves, stops, attacks,
 * positions and deaths are sent as '&'-separated messages.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Warrior_Scripts : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler, IDragHandler, IEndDragHandler, IBeginDragHandler {

    public NavMeshAgent my_agent;
    public bool Attack;
    public Transform my_sq_icon;
    public GameObject prefab_flag;
    public GameObject GC;
    private Vector3 MousPos;
    public Vector3 MovePosition;
    public Transform AttackTarget;
    public GameObject SquadeCore;
    public Sprite IconNPC;
    AudioClip ShootAudio;
    public int blowSafe;
    public int MutantArmore;
    public int IdWarrior;
    public int Index_Weapon;
    public int Damage_Weapon;
    public int Index_Armore;
    public int IdGroups;
    public int Armore;
    public int Health;
    public int Radiation;
    public int hunger;
    public int RadResist;
    public int IdRank;

    public float Speed_Weapon;
    public float RangeWeapon;
    GameObject Bullet;
    GameObject Mark;
    float nextFire;
    public float mspeed_def = 0.15f;

    public string NameWarrior;
    public string UID;
    /// <summary>
    /// Set when IdGroups equals the local player's IdGroup; it gates the stat bonuses, drag
    /// control, voice lines and history messages.
    /// </summary>
    bool MySquade;


    public int ef_Arm_added_removed;
    public int ef_Res_added_removed;
    public int ef_WeaponDamage_Aded;
    public int ef_MutantArmore;
    /// <summary>
    /// Latched in CheckHealth, so later damage cannot make CheckHealth start Death a second time.
    /// </summary>
    bool die;
    RectTransform my_rect;
    SphereCollider my_collider;

    /// <summary>
    /// Cleared in game mode 3 when Loader.MlGo.Ifirst is false; this client then skips trigger
    /// attacks, death resolution and squad stop checks for the warrior.
    /// </summary>
    bool fight_master = true;

    public void activate_warrior() {
        AttackTarget = null;
        Attack = false;

        // Fetched before Refresh_Weapon, which writes my_collider.radius.
        my_collider = GetComponent<SphereCollider>();
        my_rect = GetComponent<RectTransform>();

        Loader.msc.AddedNavMesh(gameObject);
        my_agent = gameObject.GetComponent<NavMeshAgent>();
        my_agent.speed = mspeed_def;

        // MySquade must be known before the Refresh calls, because both add bonuses only when it
        // is set.
        if (IdGroups == Loader.lngc.IdGroup) {
            MySquade = true;
        }

        Refresh_Weapon();
        Refresh_Armore();

        // The trigger is enabled here and disabled again during attacks by attack_start.
        my_collider.enabled = true;

        gameObject.SetActive(true);

        //Правки для мультиплеера
        if (Loader.lngc.IdGame == 3) {
            if (!Loader.MlGo.Ifirst) fight_master = false;
            Loader.MlGo.check_main_to_defeated();
        }
    }
    public void HitRad(int Rad = 0) {
        // Integer percent reduction, with the multiplication done before the division: Rad 10 and
        // RadResist 15 give 10 - 150/100 = 10 - 1 = 9.
        int dmg = Rad - RadResist * Rad / 100;
        Health -= dmg;
        SquadeCore.GetComponent<Squade_Scripts>().checkToRad();
        CheckHealth();
    }
    public void Refresh_Weapon() {
        Weapon_Class wc = Loader.itmc.all_weapon[Index_Weapon];
        Damage_Weapon = wc.Damage + ef_WeaponDamage_Aded;
        // A random 0.01–0.02 s is added to the fire interval, so warriors with the same weapon do
        // not shoot on the same frame.
        Speed_Weapon = wc.Speed + Random.Range(0.01f, 0.02f);
        // The trigger radius equals the weapon range, so anything entering the trigger is within
        // shooting range.
        my_collider.radius = wc.Range;
        RangeWeapon = wc.Range;
        Bullet = wc.Bullet;
        ShootAudio = wc.Shoot;
        if (MySquade) {
            // The percent bonus is truncated: Damage 30 with up_attacking 20 gives 600/100 = 6, so
            // the damage becomes 36.
            int up_att_dmg = Damage_Weapon * Loader.msc.up_attacking / 100;
            Damage_Weapon += up_att_dmg;
        }


    }
    public void Refresh_Armore() {
        Armore_Class ac = Loader.itmc.all_armore[Index_Armore];
        Armore = ac.Armore + ef_Arm_added_removed;
        RadResist = ac.RadResist + ef_Res_added_removed;
        MutantArmore = ac.ArmoreMutant + ef_MutantArmore;
        if (MySquade) {
            // Flat addition to the percentage armour used by GetDamage_stalker, unlike the percent
            // bonus on damage.
            Armore += Loader.msc.up_defence_tactic;
        }
    }
    public void Shoot() {
        // The cooldown restarts even when there is no target, so Update retries after one
        // interval.
        nextFire = Time.time + Speed_Weapon;
        if (AttackTarget) {
            GameObject Shoting = Instantiate(Bullet, transform.position, Quaternion.identity);
            // The bullet is only a visual aimed at a jittered point; the damage below is applied
            // at once, whatever the bullet does.
            Shoting.GetComponent<BulletScripts>().Target = AttackTarget.position + new Vector3(Random.Range(-0.1f, 0.1f), 0, Random.Range(-0.1f, 0.1f));
            switch (AttackTarget.tag) {
                case "wrc":
                    AttackTarget.GetComponent<Warrior_Scripts>().GetDamage_stalker(Damage_Weapon, IdGroups);
                    break;
                case "monster":
                    // The monster is told its attacker before it takes damage.
                    AttackTarget.GetComponent<Monster_Scripts>().AttackStart(gameObject);
                    AttackTarget.GetComponent<Monster_Scripts>().CheckHealth(Damage_Weapon, IdGroups);
                    break;
            }

            if (MySquade || Loader.lngc.IdGame==3) MainMethods_Scripts.Weapon_Shoot(ShootAudio);
            else MainMethods_Scripts.WeapondistanceShoot();

            // Range is checked after every shot, so a target that walked away ends the attack.
            AttackdistCheck();
        }
        else {
            // The target reference is gone (the object was destroyed), so the squad is asked
            // whether all members should stop.
            if (fight_master) SquadeCore.GetComponent<Squade_Scripts>().check_sq_all_stop(); //Проверка отряда, если цель убили другие игроки
        }
    }
    void AttackdistCheck()
    {
        if (AttackTarget & Attack) {
            // Distance is measured between canvas anchored positions and compared with
            // RangeWeapon.
            float dist = Vector2.Distance(GetComponent<RectTransform>().anchoredPosition, AttackTarget.GetComponent<RectTransform>().anchoredPosition);
            if (dist > RangeWeapon)
            {
                attack_stop();
            }
        } else {
            if (fight_master) SquadeCore.GetComponent<Squade_Scripts>().sq_all_stop();
        }
    }
    public void GetDamage_mutant(int DamageInpt = 0) {
        // Same integer formula as HitRad: 40 damage and MutantArmore 25 give 40 - 1000/100 = 30.
        int dmg = DamageInpt - MutantArmore * DamageInpt / 100;
        Health -= dmg;
        CheckHealth();
    }
    public void GetDamage_stalker(int DamageInpt = 0, int IdGpAttacker = 999, Transform enemy = null) {
        // 50 damage against Armore 30 gives 50 - 1500/100 = 35; with Armore 100 it gives 0.
        int dmg = DamageInpt - Armore * DamageInpt / 100;
        Health -= dmg;
        // The attacker group defaults to 999, which CheckHealth treats as having no attacker to
        // reward.
        CheckHealth(IdGpAttacker);
    }
    public void CheckHealth(int IdGpAttacker = 999) {

        // Death is resolved only by the fight master, only once, and only when Health is 0 or
        // below.
        if (fight_master && Health < 1 & !die) {
            die = true;
            if (IdGpAttacker != 999) {
                // Integer Random.Range excludes its maximum, so the reward is 15–24 experience
                // and, for the local group, 10–24 influence.
                Loader.msc.AddExp(UnityEngine.Random.Range(15, 25), IdGpAttacker);
                if (IdGpAttacker == Loader.lngc.IdGroup) { Loader.msc.AddInf(UnityEngine.Random.Range(10, 25)); }
            }
            Death();
        }
    }
    void Update() {
        // The destination is reapplied every frame; stopping works by setting the agent speed to 0
        // rather than by clearing the destination.
        if (my_agent) { my_agent.SetDestination(MovePosition); }
        //Атака если отряд или группа
        if (Attack) {
            if (Time.time > nextFire) { Shoot(); }
        }
    }



    public void OnPointerDown(PointerEventData eventData) {
        // Pressing any warrior shows the informer panel for it, and OnPointerUp hides it again.
        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().SquadeInformer.GetComponent<SquadeInformerPanelScripts>().Informer = gameObject;
        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().SquadeInformer.GetComponent<SquadeInformerPanelScripts>().NowTag = "Warrior";
        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().SquadeInformer.gameObject.SetActive(true);
        if (MySquade) {
            // Own members also get a flag at their current destination, linked to the agent
            // through the line renderer; Death destroys the latest flag.
            Mark = Instantiate(Loader.msc.Prefab_Flag);
            Mark.transform.SetParent(Loader.lngc.MapCnvs);
            Mark.transform.position = MovePosition;
            Mark.transform.localScale = new Vector3(1, 1, 1);
            Mark.transform.rotation = Quaternion.identity;
            Loader.msc.LineRender.GetComponent<MoveLiner_Scripts>().reload_sq_informer(Mark, my_agent);

            if (SquadeCore.GetComponent<Squade_Scripts>().FingArt) {
                SquadeCore.GetComponent<Squade_Scripts>().FingArt.GetComponent<Animator>().SetTrigger("end");
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData) {

        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().SquadeInformer.gameObject.SetActive(false);
        Loader.msc.m_circle_distane_attack.gameObject.SetActive(false);
        if (MySquade) {
            Loader.msc.LineRender.GetComponent<MoveLiner_Scripts>().Agent = null;
            Loader.msc.LineRender.gameObject.SetActive(false);
        }
        // Moving the squad core to the first sibling draws it behind the other canvas children.
        SquadeCore.transform.SetAsFirstSibling();
    }
    public void OnPointerClick(PointerEventData eventData) {
        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Informer = SquadeCore;
        Loader.lngc.GameUI.GetComponent<GameUI_Scripts>().Press_Open_Panel();
    }

    public void OnEndDrag(PointerEventData eventData) {
        if (MySquade) {
            Loader.msc.LineRender.gameObject.SetActive(false);
            // The squad starts moving only when the drag ends, toward the last position set in
            // OnDrag.
            SquadeCore.GetComponent<Squade_Scripts>().SquadeMoveStart(MovePosition);
            MainMethods_Scripts.Play_Squade_Move(Loader.msc.MGC.GetComponent<Groups_Scripts>().IdVoices);
            send_my_position();
        }
    }

    public void OnDrag(PointerEventData eventData) {
        if (MySquade) {
            MousPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The world point is flattened to y = 0, and the flag follows it.
            MovePosition = new Vector3(MousPos.x, 0, MousPos.z);
            if (Mark) { Mark.transform.position = new Vector3(MousPos.x, 0, MousPos.z); }
        }
    }
    public void OnBeginDrag(PointerEventData eventData) {
        if (MySquade) {
            Loader.msc.LineRender.GetComponent<MoveLiner_Scripts>().Agent = gameObject.GetComponent<NavMeshAgent>();
            Loader.msc.LineRender.gameObject.SetActive(true);
            SquadeCore.GetComponent<Squade_Scripts>().SquadeMoveStop();
            // MousPos still holds the previous drag's point here, because OnDrag has not yet
            // updated it.
            MovePosition = new Vector3(MousPos.x, 0, MousPos.z);
        }
    }

    /// <summary>
    /// dont_send suppresses the network messages, both the "str" from squade_move and the
    /// "nmp&amp;UID&amp;x&amp;z" sent twice, the second time with the true flag.
    /// </summary>
    public void SetNewMovePos(Vector3 MovePos, bool dont_send = false) {
        MovePosition = MovePos;
        squade_move(dont_send);
        if (Loader.lngc.IdGame == 3 && !dont_send) {
            string mssg = "nmp&"+ UID + "&" + MovePosition.x + "&" + MovePosition.z;
            Multiplayer_Listener.send_message(mssg);
            Multiplayer_Listener.send_message(mssg, true);
        }
    }

    public void squade_stop(bool dont_send = false) {
        // Stopping only zeroes the speed, so the destination stays and squade_move resumes toward
        // it.
        my_agent.speed = 0f;
        if (!dont_send && Loader.lngc.IdGame == 3) Multiplayer_Listener.send_message("stp&" + UID);
    }
    public void squade_move(bool dont_send = false) {
        my_agent.speed = mspeed_def;
        if (!dont_send && Loader.lngc.IdGame == 3) Multiplayer_Listener.send_message("str&" + UID);
    }

    public void bot_under_attack(Transform Enemy) {
        // Moves toward the enemy only when the warrior is not already attacking something.
        if (!AttackTarget) { SetNewMovePos(Enemy.position); }
    }

    public void attack_start(Transform Target, bool dont_send = false) {
        AttackTarget = Target;
        Attack = true;
        // The trigger is switched off during an attack so no new targets are picked up;
        // attack_stop switches it back on.
        my_collider.enabled = false;
        squade_stop(dont_send);

        if (Loader.lngc.IdGame == 3 && !dont_send) {
            // "watk" is sent only when the target is a warrior, because monsters have no UID here.
            if (Target.GetComponent<Warrior_Scripts>()) Multiplayer_Listener.send_message("watk&" + UID + "&" + Target.GetComponent<Warrior_Scripts>().UID, true);

            send_my_position();
        }

        if (MySquade) MainMethods_Scripts.Play_Squade_Attack(Loader.msc.MGC.GetComponent<Groups_Scripts>().IdVoices);
    }
    public void attack_stop() {
        Attack = false;
        AttackTarget = null;
        // Without an argument this sends "str" in game mode 3, even when the stop came from a
        // remote message.
        squade_move();
        my_collider.enabled = true;
    }


    public void OnTriggerEnter(Collider Coll) {
        if (fight_master) {
            switch (Coll.tag) {
                case "warrior":
                    if (!Attack) {
                        // The collider is a child, so the Warrior_Scripts sits on its parent;
                        // checkFight decides whether the two groups are hostile.
                        if (Loader.msc.checkFight(IdGroups, Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().IdGroups)) {
                            attack_start(Coll.transform.parent);
                            // Outside multiplayer the victim's squad is told directly that it is
                            // under attack.
                            if (Loader.lngc.IdGame != 3) Coll.transform.parent.gameObject.GetComponent<Warrior_Scripts>().SquadeCore.GetComponent<Squade_Scripts>().squade_under_attack(transform);
                        }
                    }
                    break;
                case "monster":
                    if (!Attack) { attack_start(Coll.transform); }
                    break;
            }

        }
    }

    public void send_my_position() {
        // Sent with the flag false, unlike the "watk" and "wded" messages.
        if (Loader.lngc.IdGame == 3) Multiplayer_Listener.send_message("wp&" + UID + "&" + my_rect.anchoredPosition.x + "&" + my_rect.anchoredPosition.y, false);
    }

    public void Death(bool dont_send=false) {
        if (Mark) { Destroy(Mark); }
        if (MySquade) {
            Loader.msc.Add_New_Message_in_Histroy(NameWarrior + " " + Loader.lngc.EventsText[211]);
            MainMethods_Scripts.Play_Squade_Death(Loader.msc.MGC.GetComponent<Groups_Scripts>().IdVoices);
        }
        // The group's sector count drops before the optional corpse and the mode checks.
        GC.GetComponent<Groups_Scripts>().WarriorInSector--;

        // Random.value above 0.7 gives about a 30% chance to leave a corpse with this weapon and
        // armour.
        if (Random.value > .7f) {
            Loader.msc.Create_DeathCorpse(Index_Weapon, Index_Armore, gameObject);
        }

        switch (Loader.lngc.IdGame) {
            // Mode 2 rechecks whichever survive or operation panel exists; mode 3 reports the
            // death unless it arrived from the network.
            case 2: //Логика для кампании после смерти любого бца, проверка отрядов
                if (Loader.lngc.SurvivePanel) Loader.lngc.SurvivePanel.GetComponent<Survive_Scripts>().checkSquades();
                if (Loader.lngc.OperationPanel) Loader.lngc.OperationPanel.GetComponent<Operation_Scripts>().checkSquades();
                break;
            case 3:
                if (!dont_send) Multiplayer_Listener.send_message("wded&" + UID, true);
                break;
        }

        // Only bot-controlled group cores have Bot_gc_Scripts, and they may refill their warriors.
        if (Loader.msc.AllGC[IdGroups].GetComponent<Bot_gc_Scripts>()) Loader.msc.AllGC[IdGroups].GetComponent<Bot_gc_Scripts>().check_group_to_new_warriors();

        // Runs last, because the squad core takes over destroying this object.
        SquadeCore.GetComponent<Squade_Scripts>().DestroyMe(gameObject);
    }
}
