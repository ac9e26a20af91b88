/*
 * Moves a non-hostile character between places picked by quest progress. About every 12 frames
 * UpdScr looks up GameStat.mainQuest[MovingQuest] in QuestPlaceState and takes the row's place and
 * animator state. Update then walks toward that place with the CharacterController and snaps onto
 * it on arrival. A hit freezes movement for 2 seconds and can advance a quest counter.
 */
using UnityEngine;

public class NPCAdv : MonoBehaviour
{	
	public int QuestOnDamage = 0;
	public int HitSound = 0;
	
    private GameObject MonsterObj;
    private Transform MonsterObjT;
	
    private Animator animator = null;
    private CharacterController controller = null;
	
    private Transform CurrentWaypointT;
	
    private Vector3 forward;
	
	private int CurrBeh = 0;
	
    private float WayDist = 0.0f;
	
	private bool SetPlace = false;
    //---------------------------------------------
	public float NPCSpeed = 0.0f;
	private float Speed = 0.0f;
	public int MovingQuest = 0;
	public Vector3[] QuestPlaceState = new Vector3[10];//x - quest, y - place, z - state
	public GameObject[] Places = new GameObject[10];
	
	private int Count = 0;
	private int UpdCount = 0;
	
	/// <summary>
	/// Starting at 1 holds the character still with the Hit animation for its first second.
	/// </summary>
	private float DamageTakenDown = 1.0f;
	
    public void Start()
    {	MonsterObj = gameObject;
  		MonsterObjT = MonsterObj.transform;

		animator = (Animator)MonsterObj.GetComponent(typeof(Animator));
		controller = (CharacterController)MonsterObj.GetComponent(typeof(CharacterController));
    }
    
    public void Update()
    {   if(UpdCount > -1) UpdCount--; else
		{	UpdCount = 10;
			UpdScr();
		}
        
        if(CurrentWaypointT != null)
        {   WayDist = Vector3.Distance(CurrentWaypointT.position, MonsterObjT.position);

            if(WayDist>0.5f)
            {   SetPlace = false;
                Speed = NPCSpeed;
                MonsterObjT.LookAt(new Vector3(CurrentWaypointT.position.x, MonsterObjT.position.y, CurrentWaypointT.position.z));
            } else
            {    Speed = 0;
                // Snaps once per arrival to the place's position and rotation.
                if(!SetPlace)
                {   SetPlace = true;
                    MonsterObjT.position = CurrentWaypointT.position;
                    MonsterObjT.rotation = CurrentWaypointT.rotation;
                }
            }
        }
        
        forward = MonsterObjT.TransformDirection(Vector3.forward);

        animator.SetFloat("Speed", Speed);

        if(DamageTakenDown > 0)
        {   DamageTakenDown -= Time.deltaTime;
            animator.SetBool("Hit", true);
        } else
        {   controller.SimpleMove(forward * Speed);
            animator.SetBool("Hit", false);
        }
    }
    
    public void TakeDamage()
    {	DamageTakenDown = 2;
        
		if(QuestOnDamage != 0)
		GameStat.mainQuest[QuestOnDamage] = GameStat.mainQuest[QuestOnDamage] + 1;
		
		UMSounds.SoundPlay(HitSound);
    }
    
    public void UpdScr()
    {	Count = QuestPlaceState.Length-1;
		
		for(; Count > -1; Count--)
		if(GameStat.mainQuest[MovingQuest] == QuestPlaceState[Count].x)
		{	CurrentWaypointT = Places[(int)QuestPlaceState[Count].y].transform;
			animator.SetInteger("State", (int)QuestPlaceState[Count].z);
		}
    }
}
