/*
 * Drives a monster or NPC each frame. Its life energy drains over time, and its chosen behaviour
 * picks a waypoint (the player, a random spot, or a spot near the player) and a per-frame speed.
 * OrientInSpace then turns the body and moves it toward that waypoint. Attacks damage the player
 * on a cooldown and refill energy. With OnlyClosest, instances share a static minimum distance,
 * and LateUpdate shows only the nearest one.
 */
using UnityEngine;

public class NPCAndMonsterAI : MonoBehaviour {
	public GameObject MonsterBody;
	private CharacterController CharControl;
	private Animator CharAnim;
	private GameObject ThisO;
	private Transform ThisT;
	private Vector3 ThisP;
	private Vector3 CurrentWaypoint;
	private Vector3 ProxyPoint;
	public enum Bod
	{
		Ghost=0,
		RealBody=1
	}
	public Bod BodyType;

	public enum Beh//Поведение
	{
		Passive=0,
		FollowPlayer=1,
		Wandering=2
	}
	public Beh Behavior;

	public enum Exist//Существование
	{
		All=0,
		OnlyClosest=1
	}
	public Exist ExistedMonsters;

	public float AlarmRange=8;
	public float AttackRange=2;
	public float AttackCooldown=1;
	public float DamageMin=1;
	public float DamageMax=5;
	public float Speed=1;
	public float Aggression=1;//скорость поглощения энергии жизни для атаки
	
	private float PlayerDist;
	private float AttackCD;
	private float Damage;
	private float WaypointDist;
	private float ProxyDist;
	private float OwnSizeY;
	private float OwnSizeX;
	private float AngleBetweenWaypoints;

	private bool MonsterActive=true;

	/// <summary>
	/// Shared per-frame minimum of player distances; 10000 means none yet, and the nearest instance
	/// restores it in LateUpdate.
	/// </summary>
	public static float ClosestMonster=10000;

	private float LiveEnergy=100f;//Энергия жизни - отнимает ее у игрока
	private float HitPoints=100f;//Жизнь вообще!
	private bool CenterGrounded;
	private bool ForwardGrounded;
	private float OwnSpeed;
	static Vector3 Forward;
	static Vector3 Down;
	static Vector3 RealCenter;
	static Vector3 TargetQR;
	static Quaternion TargetQ;
	static RaycastHit Hit;
	
	void Start () 
	{

		if(MonsterBody==null)
		{ThisO=gameObject;}
		else{ThisO=MonsterBody;}
		ThisT=ThisO.transform;

		// CharControl and CharAnim come only from MonsterBody.
		if(MonsterBody!=null)
		{
			CharControl=MonsterBody.GetComponent<CharacterController>();
			CharAnim=MonsterBody.GetComponent<Animator>();
			if(CharControl!=null)
			{
				OwnSizeY=CharControl.bounds.extents.y;
				OwnSizeX=CharControl.bounds.extents.x;
			}
		}
		AttackCD=AttackCooldown;
	}
 
	void Update () 
		{			
			// With Aggression 1, energy drops below 90 after ten seconds, which is when
			// FollowPlayer starts reacting.
			LiveEnergy-=Aggression*Time.deltaTime;//Отнимаем энергию жизни
			
			PlayerDist=Vector3.Distance(ThisT.position,W13Core.PlayerP);
			
			if(ExistedMonsters==Exist.OnlyClosest&&ClosestMonster>PlayerDist)//для определения существа к игроку
			{ClosestMonster=PlayerDist;}
			
			if(MonsterActive)
			{
				OrientInSpace();
				if(CharAnim!=null)
				{CharAnim.SetFloat("HP",HitPoints);CharAnim.SetFloat("Speed",OwnSpeed);}
				//Логика существа:
				if(Behavior==Beh.Passive)
				if(AttackRange>PlayerDist)//Базовый радиус атаки в действии?
				{CurrentWaypoint=W13Core.PlayerP;OwnSpeed=0;}
				
				//Поведение тут!
				if(Behavior==Beh.FollowPlayer&&LiveEnergy<90&&AlarmRange>PlayerDist)//В тревожной ситуации
				{
					CurrentWaypoint=W13Core.PlayerP;

					// WaypointDist is measured at the end of the previous Update, so this choice
					// uses last frame's distance.
					if(AttackRange<WaypointDist)
					{
						OwnSpeed=Speed*Time.deltaTime;
					}
					else
					{
						AttackHandler();OwnSpeed=0;
					}

				}//после обработки
				
				if(Behavior==Beh.Wandering)//Бродячее существо
				{
					// WaypointDist starts at zero, so a wanderer picks a waypoint on its first
					// active frame; at 50 energy or less the new point lands near the player.
					if(1<WaypointDist){OwnSpeed=Speed*Time.deltaTime;}
					else
					{OwnSpeed=0;
						if(LiveEnergy>50)
						{CurrentWaypoint=GetRandomWaypoint();}
						else
						{CurrentWaypoint=GetWaypointCloseToPlayer();}
					}
						
					if(AttackRange>PlayerDist)
					{
						if(LiveEnergy<100)
						{AttackHandler();}else{CurrentWaypoint=W13Core.PlayerP;OwnSpeed=0;}
						
					}					
				}//после обработки
				WaypointDist=Vector3.Distance(ThisT.position,CurrentWaypoint);
			}
	}

	void OrientInSpace()
	{
		Forward = ThisT.TransformDirection (Vector3.forward);
		Down = ThisT.TransformDirection (Vector3.down);

		ThisP=ThisT.position;
		if(BodyType==Bod.RealBody)//реальное тело
		{	
			// The aim is flattened to the body's own height so it only yaws; a waypoint straight
			// above or below leaves TargetQ as it was.
			TargetQR=new Vector3(CurrentWaypoint.x,ThisP.y,CurrentWaypoint.z)-ThisP;if(TargetQR!=Vector3.zero)
			{TargetQ=Quaternion.LookRotation(TargetQR);}ThisT.rotation = Quaternion.Slerp(ThisT.rotation, TargetQ, Time.deltaTime * Speed);
			// RealBody needs MonsterBody with a CharacterController, because CharControl is used
			// here without a null check.
			CharControl.enabled=false;//Для обработки поведения
						
			//Если кубик засел
			RealCenter=CharControl.bounds.center;
			if(Physics.Raycast(RealCenter,Forward,out Hit,2f))
			{AngleBetweenWaypoints=Quaternion.Angle(TargetQ,ThisT.rotation);
				// OwnSpeed is zeroed on any hit within 2 units ahead; only the reset of the
				// waypoint depends on already facing within 10 degrees of the target.
				if(AngleBetweenWaypoints<10)CurrentWaypoint=ThisP;OwnSpeed=0;//стоим если угол лишь слегка отклонен
			}
						
						//Земля снизу
						if(Physics.Raycast(RealCenter, Down, out Hit, OwnSizeY*1.05f))
						{CenterGrounded=true;}else{CenterGrounded=false;}
						//Земля спереди
						if(Physics.Raycast(new Vector3(RealCenter.x+OwnSizeX,RealCenter.y,RealCenter.z), Down, out Hit, OwnSizeY))
							{ForwardGrounded=true;}else{ForwardGrounded=false;}
						//если нет - опускаем
						if(!ForwardGrounded&&!CenterGrounded)
						{ThisT.Translate(Down*Time.deltaTime);}
						//Если же перешла грань - притягиваем
						if(ForwardGrounded&&CenterGrounded)
						{ThisT.Translate(-Down*Time.deltaTime);}
						
						// The center ray reaches 5% past half-height, and the second ray starts
						// half a width along world X. If neither ray hits, the body sinks; if both
						// hit, it lifts, at one unit per second either way.
						CharControl.enabled = true;
		}
		
		if(BodyType==Bod.Ghost)//Призрачное тело
		{ThisT.LookAt(CurrentWaypoint);}//Смотрим в подходящую точку
		
		// Movement is in local space, and OwnSpeed is already scaled by deltaTime, so the body
		// covers Speed units per second along its facing.
		ThisT.Translate(Vector3.forward*OwnSpeed);//К точке-цели
	}

	void AttackHandler()//Атака игрока
	{
		// The cooldown only ticks while an attack is attempted. Example: a range of 1 to 5 rolls
		// 3.6, which rounds to 4 damage and adds 20 energy.
		if(AttackCD>0){AttackCD=AttackCD-Time.deltaTime;}else
		{
			Damage=Random.Range(DamageMin,DamageMax);
			Damage=Mathf.RoundToInt(Damage);
			AttackCD=AttackCooldown;
			W13Core.Player.GetComponent<FPSPlayer>().TakeDamage(Damage);
			LiveEnergy+=Damage*5;
		}
	}

	Vector3 GetRandomWaypoint()//Цель для существа в случайном месте
	{
		return new Vector3(Random.Range(ThisP.x-10,ThisP.x+10),ThisP.y,Random.Range(ThisP.z-10,ThisP.z+10));
	}
	
	Vector3 GetWaypointCloseToPlayer()//Цель для существа близкая к игроку
	{	
		ProxyDist=Vector3.Distance(ThisP,W13Core.PlayerP);
		// Lerp clamps its factor to 0..1, so at distance 6 it returns the player position itself,
		// which is then jittered by up to 3 units.
		ProxyPoint=Vector3.Lerp(ThisP,W13Core.PlayerP,ProxyDist);
		return new Vector3(Random.Range(ProxyPoint.x-3,ProxyPoint.x+3),ProxyPoint.y,Random.Range(ProxyPoint.z-3,ProxyPoint.z+3));
	}

	void LateUpdate()
	{
		if(ExistedMonsters==Exist.OnlyClosest)//если существо одно
		{
			// Hidden instances keep updating their distance while this script's own object is
			// active, so they reappear once they are nearest.
			if(ClosestMonster==PlayerDist)//и оно ближайшее
			{MonsterBody.SetActive(true);MonsterActive=true;ClosestMonster=10000;}
			else//либо спряталось
			{MonsterBody.SetActive(false);MonsterActive=false;}
		}
	}
}
