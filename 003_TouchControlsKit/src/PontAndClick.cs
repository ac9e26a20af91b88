/*
 * While GameStat.PlayerHP is positive, walks the player toward CurrWaypoint on the horizontal
 * plane, accelerating by 2 units per second up to Speed. A one-unit ray ahead at height 1 zeroes
 * the speed on each frame it hits something. When GameStat reports a click or an attack, it
 * forwards that to the object hit and clears the flag.
 */
using UnityEngine;

public class PontAndClick : MonoBehaviour {
	private	GameObject PlayerObj;
	private	Transform PlayerObjT;
	private	Animator animator;
	private	CharacterController controller;
	private	Vector3 RayChar;
	private Vector3 GoToPoint;
	private float WayDist;
	private	Vector3 forward;
	public float Speed;
	private float MovingSpeed;
	public Transform CurrWaypoint;
	private RaycastHit hit;
	public int[] DamageOnWeapon=new int[10];

	void Start () 
	{
		PlayerObj=gameObject;
		PlayerObjT=PlayerObj.transform;
		animator=PlayerObj.GetComponent<Animator>();
		controller=PlayerObj.GetComponent<CharacterController>();
	}
	
	void Update () 
	{
		if(GameStat.PlayerHP>0)
		{
		GoToPoint.x=CurrWaypoint.position.x;GoToPoint.y=PlayerObjT.position.y;GoToPoint.z=CurrWaypoint.position.z;
		WayDist=Vector3.Distance(GoToPoint,PlayerObjT.position);
		
		RayChar.x=PlayerObjT.position.x;
		RayChar.y=PlayerObjT.position.y+1;
		RayChar.z=PlayerObjT.position.z;


		forward = PlayerObjT.TransformDirection(Vector3.forward);


		if (Physics.Raycast(RayChar,forward,out hit, 1)) 
		{
			
			MovingSpeed=0;
			if(GameStat.ClickDetected)
			{
				hit.collider.SendMessage("Click",SendMessageOptions.DontRequireReceiver);
				GameStat.ClickDetected=false;
				// Moving the shared waypoint onto the player ends the walk after a click.
				CurrWaypoint.position=PlayerObjT.position;
			}

			if(GameStat.AttackDetected&&hit.collider.tag=="Monster")
			{
				hit.collider.SendMessage("TakeDamage",DamageOnWeapon[0],SendMessageOptions.DontRequireReceiver);
				GameStat.AttackDetected=false;
			}
		}

		if(WayDist>0.5)
		{
			PlayerObjT.LookAt(GoToPoint);
			if(MovingSpeed<Speed){MovingSpeed=MovingSpeed+2*Time.deltaTime;}
		}
		// Between 0.4 and 0.5 units neither branch runs, so speed and heading stay as they were.
		if(WayDist<0.4)
		{MovingSpeed=0;CurrWaypoint.position=PlayerObjT.position;}

		controller.SimpleMove(forward*MovingSpeed);
		animator.SetFloat("Speed",MovingSpeed);
		}
		animator.SetFloat("HP",GameStat.PlayerHP);
	}
}
