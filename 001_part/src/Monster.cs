/*
 * Drives one creature each frame. It finds the object tagged Player and measures the distance to
 * it. Within 70 units it runs timers, detection, pursuit, attack timing, patrol and a straight
 * move along its facing; farther away it only switches its animator off. Detection uses a child
 * scan object, either aimed at the player or swept side to side, and raises Alarm, which a
 * countdown clears. AtkRe links attacks and patrol: while it counts down the monster is busy, and
 * an aggressive hit lands halfway through it.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{	public string[] MonsterName = new string[2];
	
    /// <summary>
    /// Reach of every detection ray, and the radius in which a neutral monster turns to face the
    /// player.
    /// </summary>
    public float AlarmRange = 10.0f;
    /// <summary>
    /// Pursuit stops at 80% of this (4.4 units at the default 5.5); a hit still lands only if the
    /// player is within the full range.
    /// </summary>
    public float AttackRange = 5.5f;
	
	/// <summary>
	/// Stands in for the animator's Attack bool when no Animator was found; in turn-based mode it
	/// marks that this monster started the battle.
	/// </summary>
	private bool AttackDone = false;
	
    public float MonsterSpeed = 4.0f;
	/// <summary>
	/// Units per second applied along the facing; a positive MonsterChill forces it to zero before
	/// the move.
	/// </summary>
	private float curSpeed = 0.0f;
	
    public float MonsterHP = 100.0f;
	private bool IsDead = false;
	
    public GameObject DestMonsterObj;
	public GameObject CreateOnDeath;
	
	public GameObject CallOnDead;
    public string CallFunction = "";
	
    public bool Immortal = false;
	
    public float MonsterDamage = 20.0f;
    public Atc AttackType;
	
	public int MonsterID = 0;
	/// <summary>
	/// x is added to experience and y to score on death.
	/// </summary>
	public Vector2 ExpAndPoints = Vector2.zero;
	public int Coins = 0;
	
    //----------------------------------------------------------------------
    public AudioSource[] DS = new AudioSource[2];
    /// <summary>
    /// Seconds before Alarm drops; StartAlarm sets 10, a hit sets 5.
    /// </summary>
    private float AlarmTimer = 0.0f;
    
    //----------------------------------------------------------------------
    private bool Alarm = false;
	/// <summary>
	/// When true the player is noticed only by the sweeping ray or by coming within 40% of
	/// AlarmRange; when false a ray is aimed straight at the player each frame in range.
	/// </summary>
	public bool UsingFieldOfView = false;
	/// <summary>
	/// Sweep direction: true turns the scan object +1 degree about the up axis per frame, false
	/// turns it -1.
	/// </summary>
	private bool ScanPPong = true;
	/// <summary>
	/// Counts the 1-degree steps left in the current sweep; starts at half of FieldOfView so the
	/// first sweep runs from the centre to one edge.
	/// </summary>
	private int ScanAngle = 0;
	public int FieldOfView = 70;
		
    private RaycastHit hit;
	/// <summary>
	/// Mirrors the EatingOnFloor animator bool; it holds a neutral monster in place and is cleared,
	/// with a 2-second pause, by StartAlarm(1).
	/// </summary>
	public bool DoingSomething = false;
	
    public  Patrol Patrolling;
    public Beh Behavior;
	
	private bool Escape = false;
	public bool Walking = false;
    private bool FolPlayer = false;
	
    /// <summary>
    /// First waypoint; if empty, Start or FindClosestWayPoint fills it with the closest one found.
    /// </summary>
    public GameObject WaypointO;
	
    /// <summary>
    /// Current patrol target; null makes a calm monster look for a new one.
    /// </summary>
    private GameObject CurrentWaypointO;
    private Transform CurrentWaypointT;
	
    /// <summary>
    /// Child object used as the eye for rays and as the spawn point on death.
    /// </summary>
    private GameObject ScanO;
    private Transform ScanT;
	
    private bool TalkingWithPlayer = false;
	private bool Zombified = false;
	
    public AudioClip[] DamageSound = new AudioClip[2];
    private int RandomSound = 0;
    private AudioSource AttackSound;
    //----------------------------------------------------------------------
    private GameObject PlayerObj;
    private Transform PlayerObjT;
    private Vector3 PlayerObjP;
	
    private CharacterController controller = null;
    private Animator animator = null;
    private GameObject MonsterObj;
    private Transform MonsterObjT;
    private Vector3 MonsterObjP;
    private Vector3 MonsterStartPlace;
	
    private float DistToStartPlace = 0.0f;
	
    private float TakeDamageCoolong = 0.0f;
    private float Dist = 10000.0f;
    /// <summary>
    /// Keeps its last value while there is no waypoint.
    /// </summary>
    private float WayDist = 10000.0f;
	
	/// <summary>
	/// Two-point patrol phase: 1 heading to the waypoint, 2 heading home; 3 and 4 are hand-over
	/// values turned into 2 and 1 on the next call.
	/// </summary>
	private int PatrolState = 0;
    private Vector3 forward;
    private Vector3 ScanForward;
	
    /// <summary>
    /// True only once AtkRe has run out; it gates pursuit, attacks and patrol.
    /// </summary>
    private bool NotBusy = true;
	/// <summary>
	/// Makes the animator toggle once per crossing of the 70-unit line instead of every frame.
	/// </summary>
	private bool farCheck = false;
    
    //----------------------------------------------------------------------
	private Transform ChildObjT;
	
    //----------------------------------------------------------------------
	public float AttackRecharge = 2.0f;
	/// <summary>
	/// Counts down from AttackRecharge after an attack, or from 5 while a neutral monster watches
	/// the player.
	/// </summary>
	private float AtkRe = 0.0f;
	/// <summary>
	/// Seconds of enforced stillness; starting at 2 keeps the monster standing for two seconds
	/// after spawn.
	/// </summary>
	private float MonsterChill = 2.0f;
	
    /// <summary>
    /// Unity calls OnEnable before Start, so InitMonster runs twice on the first activation and
    /// again on each later re-enable.
    /// </summary>
    public void Start() 
    {   InitMonster();
        
        // Home point for the return leg of a two-point patrol.
        MonsterStartPlace = MonsterObjT.position;
        AttackSound = (AudioSource)MonsterObj.GetComponent(typeof(AudioSource));
        
        if((CharacterController)MonsterObj.GetComponent(typeof(CharacterController)) != null) 
		{	controller = (CharacterController)MonsterObj.GetComponent(typeof (CharacterController));
		}
        
        // Each damage clip gets its own added AudioSource; a missing clip leaves its slot null and
        // that sound is skipped.
        if(DamageSound[0] != null)
        {   DS[0] = (AudioSource)MonsterObj.AddComponent(typeof(AudioSource));
            DS[0].clip = DamageSound[0];
        }
        
        if(DamageSound[1] != null)
        {   DS[1] = (AudioSource)MonsterObj.AddComponent(typeof(AudioSource));
            DS[1].clip = DamageSound[1];
        }
        
        ScanAngle = FieldOfView/2;
        
        // Starting fully recharged keeps NotBusy false, so the monster neither patrols nor attacks
        // for the first AttackRecharge seconds.
        AtkRe = AttackRecharge;
        
        if(Behavior == Beh.Agressive)
        AnimSet("Agro", true);
        
        ScanO = new GameObject("ScanObject");
        
        ScanO.transform.position = new Vector3(MonsterObjT.position.x, (MonsterObjT.position.y + 1.135f), MonsterObjT.position.z);
        ScanO.transform.rotation = MonsterObjT.rotation;
        
        ScanT = ScanO.transform;
        // Parented so it follows the monster's movement; its own rotation is still turned by the
        // sweep and by CheckVis.
        ScanO.transform.parent = MonsterObjT;

        if(WaypointO == null)
        {
            // Waypoint patrols without an assigned waypoint take the closest one; if none exists
            // the monster falls back to wandering.
            if((Patrolling == Patrol.AdvancedPatrol || Patrolling == Patrol.TwoPointPatrol))
            {   FindClosestWayPoint();
                
                if(WaypointO == null)
                Patrolling = Patrol.Wandering;
                else if(Patrolling == Patrol.TwoPointPatrol) PatrolState = 1;
            }
            
            if(Patrolling == Patrol.Wandering)    
            MonsterObj.SendMessage("StartScan", SendMessageOptions.DontRequireReceiver);
        }
        else
        {   CurrentWaypointT = WaypointO.transform;
            
            // With an assigned waypoint, two-point patrol starts its outward leg and advanced
            // patrol targets it directly.
            if(Patrolling == Patrol.TwoPointPatrol)
            PatrolState = 1;
            
            if (Patrolling == Patrol.AdvancedPatrol)
            CurrentWaypointO = WaypointO;
        }
    }
	
	public void OnEnable()
	{	InitMonster();
	}
	
	public void InitMonster()
	{	MonsterObj = gameObject;
        MonsterObjT = MonsterObj.transform;
		
        animator = (Animator)MonsterObj.GetComponent(typeof(Animator));
		
		// Without an Animator on the object, the first child's subtree is searched; with no child,
		// animator stays null and every AnimSet call does nothing.
		if(animator==null)
		if(MonsterObjT.childCount>0)
		{	
			ChildObjT = MonsterObjT.GetChild(0);
        
			animator = (Animator)ChildObjT.GetComponentInChildren(typeof(Animator));
		}
		
		// Zombie mode halves speed in the movement helpers and changes the walk-animation
		// threshold.
		if(MonsterName[0] == "Zombie" || MonsterName[0] == "zombie")
		{	Zombified = true;
            animator.SetBool("Zombie", true);
            AnimSet("EatingOnFloor", DoingSomething);
			
		}

	}

    public void Update() 
    {
        
        // Death is sent once, on the first frame after HP reaches zero; receivers such as
        // RagControl get it then too.
        if(!IsDead && MonsterHP > 0)
        {   if(PlayerObj == null)
            PlayerInit(1);
            // With no player in the scene the monster waits; there is nothing to measure from.
            if(PlayerObj == null) return;
            // Positions are cached once, so every distance and LookAt this frame uses the same
            // snapshot.
            PlayerInit(2);
			Dist = Vector3.Distance(PlayerObjP, MonsterObjP);
			
			if(Dist < 70)
			{	if(farCheck == true)
				{	if(animator!=null)animator.enabled = true;
					farCheck = false;
				}
				
                // Taken before any LookAt below, so this frame's move and obstacle ray use the
                // facing from the start of the frame.
                forward = MonsterObjT.TransformDirection(Vector3.forward);
                ScanForward = ScanT.TransformDirection(Vector3.forward);
                
                DistToStartPlace = Vector3.Distance(MonsterStartPlace, MonsterObjP);
                
                if(MonsterChill > 0)
                MonsterChill -= 1 * Time.deltaTime;
                
                // Alarm stays up only while something keeps resetting AlarmTimer.
                if(AlarmTimer > 0) AlarmTimer -= 1 * Time.deltaTime; else
                Alarm = false;
                
                if(TakeDamageCoolong > 0) TakeDamageCoolong -= 1 * Time.deltaTime; else
                AnimSet("TakeDamage", false);
                
                if(AtkRe > 0) 
                {   AtkRe -= 1 * Time.deltaTime;
                    NotBusy = false;
                } else
                NotBusy = true;
                
                // Aura monsters need neither facing nor sight: within 2 units they send
                // SpecialAttack once per AttackRecharge, and the reset also keeps them busy.
                if(AttackType == Atc.Aura && AtkRe <= 0 && Dist < 2)
                {   AtkRe = AttackRecharge;
                    PlayerObj.SendMessage("SpecialAttack", MonsterDamage);
                }
                
                //check and react to player
                //-----------------------------------------------------------------------------
                if(Behavior == Beh.Neutral)
                {   
                    // LookAtPlayer also pins AtkRe to 5 near the player, which keeps a neutral
                    // monster from patrolling.
                    if(!FolPlayer && !DoingSomething)LookAtPlayer();
                    
                    if(DoingSomething == true) curSpeed = 0; else
                    if(FolPlayer == true)
                    {   if(GameStat.PlayerController.enabled == true) 
                        MovingToPlayer(); else
                        curSpeed = 0;
                    }
                }
                
                // Alarmed and not busy, the monster closes in to 80% of AttackRange, then attacks
                // only if GearBox.CheckVisibility sees the player from the scan object; turn-based
                // enemies start a battle there instead.
                if(Behavior == Beh.Agressive || Behavior == Beh.TurnBasedEnemy)
                {
                    // The else pairs with the CheckVis test: an unseen player inside AlarmRange
                    // only refreshes AlarmTimer through StartAlarm(2), which keeps an existing
                    // alarm up without starting one.
                    if(Dist < AlarmRange && !UsingFieldOfView)
                    if(CheckVis() == true) {   if(!Alarm) StartAlarm(1); }
					else StartAlarm(2);
                    
					//checking vis of player
					//---------------------------
                    if(Alarm == true && NotBusy == true)
                    if(Dist > AttackRange * 0.8f) MovingToPlayer(); else
                    if(GearBox.CheckVisibility(ScanO, GameStat.PlayerO) == true) 
					{	StartAttack();
					}
                    
					//finding path
					//--------------------------
                    if(!Alarm && CurrentWaypointO == null)
                    {   if(Patrolling == Patrol.AdvancedPatrol)
                        FindClosestWayPoint();
                
                        // When calm with no target, advanced patrol takes the closest waypoint and
                        // a wanderer asks for a scan on every such frame.
                        if(Patrolling == Patrol.Wandering)    
                        MonsterObj.SendMessage("StartScan", SendMessageOptions.DontRequireReceiver);
                    }
                }
                
                //damage player on Attack and resetting AttackDone
                //-----------------------------------------------------------------------------
                if(Behavior == Beh.Agressive && AtkRe < AttackRecharge/2 && NotBusy == false)
                {   if(animator != null)
                    {   if(animator.GetBool("Attack") == true)
                        {   if(AttackSound != null)AttackSound.Play();
                            
                            // The damage check runs once AtkRe falls below half of AttackRecharge,
                            // after 1 second of a 2-second recharge; clearing Attack here makes
                            // each swing hit once.
                            AnimSet("Attack", false);
                            
                            // Range is checked again at impact, so a player who stepped out of
                            // AttackRange takes nothing.
                            if(Dist <= AttackRange)
                            {   if(AttackType == Atc.Normal) PlayerObj.SendMessage("TakeDamage", MonsterDamage);
                                if(AttackType == Atc.Psy) PlayerObj.SendMessage("SpecialAttack", MonsterDamage);
                            }                        
                        }
                    } else
                    if(AttackDone == true) 
                    {   AttackDone = false;
                        // Without an Animator, AttackDone plays the same one-shot role.
                        if(Dist <= AttackRange)
                        {   if(AttackType == Atc.Normal) PlayerObj.SendMessage("TakeDamage", MonsterDamage);
                            if(AttackType == Atc.Psy) PlayerObj.SendMessage("SpecialAttack", MonsterDamage);
                        }
                    }
                }
                
                // The else pairs with the 40% test: with field of view on and no alarm, a player
                // within 40% of AlarmRange (4 units at 10) raises the alarm at once, whatever the
                // behaviour; farther out only a sweep hit counts.
                if(Dist < AlarmRange && UsingFieldOfView == true && Alarm == false)
                if(Dist > AlarmRange * 0.4f)
                {   if(ScanPPong == true)
                    {   ScanT.Rotate(Vector3.up, 1);
                        if(ScanAngle != 0) ScanAngle--;

                        // At an edge the counter is set to the full FieldOfView so the next sweep
                        // crosses to the other edge; with 70 the first sweep takes 35 frames and
                        // later ones 70.
                        if(ScanAngle == 0)
                        {   ScanAngle = FieldOfView;
                            ScanPPong = false;
                        }
                    } else
                    {   ScanT.Rotate(Vector3.up,-1);
                        if(ScanAngle != 0) ScanAngle--;
                        
                        if(ScanAngle == 0)
                        {   ScanAngle = FieldOfView;
                            ScanPPong = true;
                        }
                    }
                
                    // A Player hit replaces the cached player object with the one struck; only
                    // aggressive and turn-based monsters raise the alarm from it.
                    if(Physics.Raycast(ScanT.position, ScanForward, out hit, AlarmRange) && hit.collider.tag == "Player")
                    {   PlayerObj = hit.collider.gameObject;
                        PlayerObjT = PlayerObj.transform;
                    
                        if(Behavior == Beh.Agressive || Behavior == Beh.TurnBasedEnemy)
                        StartAlarm(1);
                    }
                }  else StartAlarm(1);
                
            //patorling and behavior when no alarm
                
                if(!TalkingWithPlayer && NotBusy == true && Alarm == false)
                {   if(CurrentWaypointT != null)
                        WayDist = Vector3.Distance(CurrentWaypointT.position, MonsterObjP);

                    // A pause, such as the 2 seconds after reaching a waypoint, holds patrol back.
                    if(MonsterChill <= 0)
                    {   
                        if(Patrolling == Patrol.AdvancedPatrol) WaypointPatroling();
                        
                        if(Patrolling == Patrol.Wandering)
                        WanderingLocation();
                    
                        if(Patrolling == Patrol.TwoPointPatrol)
                        TwoPointsPatrol();
                    
                        if(Patrolling == Patrol.StandStill)
                        curSpeed = 0;
                    }
                    
                }
                //-----------------------------------------------------------------------------
                
				//checking for obstacles
                if(MonsterChill <= 0 && Physics.Raycast(ScanT.position, forward, out hit, 3.0f) && hit.collider.tag != "Player")
                {   MonsterChill = 0.5f;
                
                    // A non-player collider within 3 units ahead has paused the monster for half a
                    // second; a door tagged OpenDoor gets Click, other obstacles make a wanderer
                    // rescan and clear a standing monster's alarm.
                    if (hit.collider.tag == "OpenDoor")
                    hit.collider.SendMessage("Click");
                    else
                    {   if(Patrolling == Patrol.Wandering)
                        MonsterObj.SendMessage("StartScan", SendMessageOptions.DontRequireReceiver);
                    
                        if(Patrolling == Patrol.StandStill)
                        Alarm = false;
                    }
                }
                
                // Walking forces the walk animation; otherwise Walk is on only at low speed: below
                // 1.5, or for zombies below 40% of MonsterSpeed (1.6 at 4).
                if(!Walking)
                {   
                    if(!Zombified)
                    {   if(curSpeed > 0 && curSpeed < 1.5f)
                        AnimSet("Walk", true); else
                        AnimSet("Walk", false);
                    } else
                    {   if(curSpeed > 0 && curSpeed < MonsterSpeed * 0.4f)
                        AnimSet("Walk", true); else
                        AnimSet("Walk", false);
                    }
                } else
                AnimSet("Walk", true);
                
                // Applied after patrol and pursuit so any pause overrides the speed they set.
                if(MonsterChill > 0) curSpeed = 0;
                
                AnimSet("Speed", curSpeed);
                
                // Moves by writing the transform directly; the CharacterController found in Start
                // is only disabled on death.
                MonsterObjT.position = MonsterObjT.position + forward * curSpeed * Time.deltaTime;
                
                // Once this monster has started a battle, its HP is copied to TurnBasedBattle
                // every frame.
                if(GameStat.Turn > 0 && AttackDone == true)
                TurnBasedBattle.MonsterHP = MonsterHP;
            

			} else
			if(!farCheck) 
			{	if(animator!=null)animator.enabled = false;
				farCheck = true;
			}
            
        }  else if(!IsDead)
        SendMessage("Death");

    }

    
    public void TakeDamage(float TakenDamage)
    {
	
        // Escape is set first so the search below includes the EscapePoint argument.
        if(Behavior == Beh.Escaping)
        {   
            Escape = true;
            Walking = false;
            AnimSet("Walk", false);
            FindClosestWayPoint();
        }
        
        // Integer Random.Range excludes the top, giving 0 to 9: 6 to 9 (four in ten) play the
        // first clip, 0 to 5 the second.
        RandomSound = Random.Range(0, 10);
        
        if(RandomSound > 5)
        {   if(DS[0] != null) DS[0].Play();
        } else
        if(DS[1] != null) DS[1].Play();
        
        // Immortal monsters stop at 1 HP: 15 HP taking 20 ends at 1, 30 taking 20 ends at 10.
        if(!Immortal)
        MonsterHP -= TakenDamage; else
        if(MonsterHP - TakenDamage > 0)
        MonsterHP -= TakenDamage; else
        MonsterHP = 1;
        
        if(Behavior == Beh.Agressive && !Alarm)
        StartAlarm(1);
        
        if(Behavior == Beh.Neutral)
        {   Behavior = Beh.Agressive;
            AnimSet("Agro", true);
            
            if(!Alarm) StartAlarm(1);
        }
        
        AnimSet("TakeDamage", true);
        AnimSet("HP", MonsterHP);
        
        // Update clears the TakeDamage bool when this second runs out.
        TakeDamageCoolong = 1;
        // Set after any StartAlarm above, so a hit leaves 5 seconds on the timer instead of the 10
        // StartAlarm gives.
        AlarmTimer = 5;
    }
    
    /// <summary>
    /// Reached through SendMessage from Update once HP is gone; IsDead keeps it to one run, so the
    /// counter, experience, score and coins are added once.
    /// </summary>
    public void Death()
    {   GameStat.MaxMonsters++;
        AnimSet("TakeDamage",false);
        AnimSet("Speed",0.0f);

        if(controller != null) controller.enabled = false;
        // DestMonsterObj is deactivated, not destroyed.
        if(DestMonsterObj != null) DestMonsterObj.SetActive(false);
        
        if(CreateOnDeath != null)
        Instantiate(CreateOnDeath, ScanT.position, ScanT.rotation);
        
        // Sent without DontRequireReceiver, so Unity reports an error if CallOnDead has no
        // matching method.
        if(CallOnDead != null)
        CallOnDead.SendMessage(CallFunction);
        
        IsDead = true;
        
        // The int cast drops fractions after adding: 10 plus 2.7 gives 12.
        GameStat.CurrentExp = (int)(GameStat.CurrentExp + ExpAndPoints.x);
        GameStat.CurrScore[0] = (int)(GameStat.CurrScore[0] + ExpAndPoints.y);
        GameStat.CoinsTotal[0] = GameStat.CoinsTotal[0] + Coins;
    }
    
    /// <summary>
    /// Replaces only the current target; WaypointO stays as it was.
    /// </summary>
    public void FindNextWaypoint(GameObject WayP)
    {   CurrentWaypointO = WayP;
        CurrentWaypointT = CurrentWaypointO.transform;
    }
    
    public void FindClosestWayPoint()
    {
        if(Escape == true)
        CurrentWaypointO = GearBox.FindClosest(MonsterObj, "AdvansedWaypoint", "EscapePoint");
        else
        CurrentWaypointO = GearBox.FindClosest(MonsterObj, "AdvansedWaypoint");
        
        if(CurrentWaypointO != null)
        CurrentWaypointT = CurrentWaypointO.transform; 
        
        if(WaypointO == null)
        WaypointO = CurrentWaypointO;
		
		// Clearing Attack and AttackDone cancels a swing whose damage has not landed yet.
		AnimSet("Attack",false);
		AttackDone = false;
	}
	
	public float MonsterHPCheck()
	{	return MonsterHP;
	}
	
	/// <summary>
	/// Only mode 1 is answered, with 1 while following; any other case returns 0.
	/// </summary>
	public int GetStat(int Mode)
	{
		
		if(Mode==1)
		if(FolPlayer == true) return 1; else
		return 0;
		
		return 0;
	}

	/// <summary>
	/// Neither flag is undone here, and other modes do nothing.
	/// </summary>
	public void SetStat(int Mode)
	{	if(Mode == 1) FolPlayer = true;
		
		if(Mode == 3)
		DoingSomething = true;
	}
	
	public void FollowPlayer(bool FP)
	{	FolPlayer = FP;
	}
    //Functions
    //-----------------------------------------------------------------------------
    public void PlayerInit(int ModeP)
    {    if(ModeP == 1)
        {   PlayerObj = GameObject.FindWithTag("Player");
            if(PlayerObj != null) PlayerObjT = PlayerObj.transform;
        }

        // Needs PlayerObjT from mode 1; Update returns early when no player was found.
        if(ModeP == 2)
        {   PlayerObjP = PlayerObjT.position;
            MonsterObjP = MonsterObjT.position;
        }
    }

    public void AnimSet(string Name, int Val)
    {   if(animator != null)
        animator.SetInteger(Name, Val);
    }

    public void AnimSet(string Name, bool Val)
    {   if(animator != null)
        animator.SetBool(Name, Val);
    }    
    
	public void AnimSet(string Name, float Val)
    {   if(animator != null)
        animator.SetFloat(Name, Val);
    }
    
    public void StartAlarm(int ModeA)
    {

        // Only mode 1 raises Alarm and interrupts eating with a 2-second pause; every mode resets
        // the timer to 10.
        if(ModeA == 1)
        {   if(DoingSomething == true)
            {   DoingSomething = false;
                MonsterChill = 2;
            
                AnimSet("EatingOnFloor", DoingSomething);
            }
            
            Alarm = true;
        }
        
        AlarmTimer = 10;
    }
    
    public void StartAttack()
    {    if(GameStat.PlayerHP > 0)
        {   curSpeed = 0;
			
			// Real-time monsters start a swing only when none is running, restarting AtkRe so
			// damage lands halfway through it.
			if(Behavior != Beh.TurnBasedEnemy)
            {   if(animator != null)
                {   if(!animator.GetBool("Attack"))
                    {   AtkRe = AttackRecharge;
                        AnimSet("Attack", true);
					}
                } else
                if(!AttackDone)
                {   AtkRe = AttackRecharge;
                    AttackDone = true;
                }
            } else
            {   if(GameStat.Turn == 0)
                {   PlayerObj.SendMessage("LookAtThis", MonsterObj);
                    
                    // The battle starts only when GameStat.Turn is 0; MonsterName is indexed by
                    // GameStat.Lang, which must stay within its length.
                    TurnBasedBattle.MonsterName = MonsterName[GameStat.Lang];
                    TurnBasedBattle.MonsterStartHP = MonsterHP;
                    TurnBasedBattle.MonsterDamage = MonsterDamage;
                    TurnBasedBattle.MonsterObject = MonsterObj;
                    
                    AttackDone = true;
                    GameStat.Turn = 1;
                }
            }
        }
    }
    
    /// <summary>
    /// Turns the scan object toward the player in full 3D; true only if the first collider hit
    /// within AlarmRange has the Player tag.
    /// </summary>
    public bool CheckVis()
    {   ScanT.LookAt(new Vector3(PlayerObjP.x, PlayerObjP.y, PlayerObjP.z));
        
        return (Physics.Raycast(ScanT.position, ScanForward, out hit, AlarmRange)
        && hit.collider.tag == "Player") ? true : false;
    }
    
    public void WaypointPatroling()
    {

        if(WayDist > 1)
        {   if(CurrentWaypointT != null)
            MonsterObjT.LookAt(new Vector3(CurrentWaypointT.position.x, MonsterObjP.y, CurrentWaypointT.position.z));
    
            // Full speed, halved for zombies and halved again while Walking: MonsterSpeed 4 gives
            // 4, 2, or 1 for a walking zombie.
            if(!Zombified) curSpeed = MonsterSpeed; else
            curSpeed = MonsterSpeed * 0.5f;
		
			if(Walking == true)
			curSpeed = curSpeed * 0.5f;
        } else
        {    MonsterChill = 2;
            // Within 1 unit the monster pauses 2 seconds and hands itself to the waypoint through
            // WID; the target stays until something replaces it.
            curSpeed = 0;

            ((AdvansedWaypoint)CurrentWaypointO.GetComponent(typeof(AdvansedWaypoint))).WID(MonsterObj);
        }
    }
    
    public void WanderingLocation()
    {

        // A point within 2 units counts as reached; then the target is dropped and StartScan is
        // sent, this time without DontRequireReceiver.
        if(WayDist > 2)
        {   if(CurrentWaypointT != null)
            MonsterObjT.LookAt(new Vector3(CurrentWaypointT.position.x, MonsterObjP.y, CurrentWaypointT.position.z));
    
            if(!Zombified) curSpeed = MonsterSpeed; else
            curSpeed = MonsterSpeed * 0.5f;
		
			if(Walking == true)
			curSpeed = curSpeed * 0.5f;
        } else
        {    MonsterChill = 2;
            curSpeed = 0;
            CurrentWaypointO = null; CurrentWaypointT = null;

            MonsterObj.SendMessage("StartScan");
        }
    }
    
    public void TwoPointsPatrol()
    {    if(PatrolState == 3) PatrolState = 2;
        // Setting 3 rather than 2 on arrival keeps the homeward block below from running in the
        // same call; both hand-over values become the next leg here.
        if(PatrolState == 4) PatrolState = 1;
        
        if(PatrolState == 1)
        if(WayDist > 2)
        {   if(!Zombified) curSpeed = MonsterSpeed; else
            curSpeed = MonsterSpeed * 0.5f;
            
            // Start picks two-point patrol only when it has a waypoint, so CurrentWaypointT is
            // set.
            MonsterObjT.LookAt(new Vector3(CurrentWaypointT.position.x, MonsterObjP.y, CurrentWaypointT.position.z));
        } else
        {    curSpeed = 0;
            MonsterChill = 2;
            PatrolState = 3;
        }
        
        if(PatrolState == 2)
        if(DistToStartPlace > 2)
        {   curSpeed = MonsterSpeed;
            MonsterObjT.LookAt(new Vector3(MonsterStartPlace.x, MonsterObjP.y, MonsterStartPlace.z));
        } else
        {    curSpeed = 0;
            MonsterChill = 2;
            PatrolState = 4;
        }
    }
    
    public void LookAtPlayer()
    {   if(Dist < AlarmRange)
        {   MonsterObjT.LookAt(new Vector3(PlayerObjP.x, MonsterObjP.y, PlayerObjP.z));
            curSpeed = 0;
        }
        
        // Within AlarmRange + 1 the recharge is pinned at 5, so a neutral monster stays busy until
        // the player has been outside that radius for 5 seconds.
        if(Dist < AlarmRange + 1)
        AtkRe = 5;
    }
    
    /// <summary>
    /// Sets full or zombie half speed toward the player; callers decide when to stop calling it.
    /// </summary>
    public void MovingToPlayer()
    {   MonsterObjT.LookAt(new Vector3(PlayerObjP.x, MonsterObjP.y, PlayerObjP.z));
      
        if(!Zombified) curSpeed = MonsterSpeed; else
        curSpeed = MonsterSpeed * 0.5f;
    }
    
    public void Click3P()
    {   GameStat.AttackDetected = true;
    }
	
	/// <summary>
	/// Unlike FindNextWaypoint, it also overwrites WaypointO.
	/// </summary>
	public void GetWaypoint(GameObject ThisObj)
	{	WaypointO = ThisObj;
        CurrentWaypointO = ThisObj;
        CurrentWaypointT = CurrentWaypointO.transform;
	}
}
