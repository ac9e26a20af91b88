/*
 * Runs a turn-based battle overlay as a state machine on the shared GameStat.Turn. The states are:
 * 0 idle, 1 monster turn begins, 2 one-second wait, 3 monster hit shown and player choice awaited,
 * 4 player hit, 5 player miss. Update advances the states, and OnGUI draws the panel and moves
 * Turn to 4 or 5 through CalcAttack. This class reads the monster fields but never sets them.
 */
using UnityEngine;


[System.Serializable]
public class TurnBasedBattle : MonoBehaviour
{
	public Texture[] BackGround = new Texture[5];
	
	private GUIStyle LocalSmallText;
	private GUIStyle ActiveText;
	
	public static float MonsterStartHP;
	public static float MonsterHP;
	public static float MonsterDamage;
	
	public static int DealedDmg;
	public static int DealedDmgByPlayer;
	
	public static float PlayerAttack;
	
	public static int AttackModifer = 1;
	
	public static Rect[] ObjectsR = new Rect[50];
	
	public int[] WeaponID = new int[10];
	
	public static GameObject MonsterObject;
	
	public static string MonsterName = "";
	
	public static float TurnTimer;
	
	public static int RandomV;
	public static int TimerCon;
	
	public void Awake()
	{
		GameStat.Turn = 0;
	}
	
	public void Start()
	{
		LocalSmallText = UMStats.SWLO;
		ActiveText = UMStats.AMG;
	}
	
	/// <summary>
	/// Frame countdown that rebuilds the layout rects once every 21 frames; it starts at 0, so the
	/// rects exist from the first frame.
	/// </summary>
	int Count;
	public void Update()
	{
		
		if(Count > 0)
		Count--;
		else{
		Count = 20;
		ObjectsR[0] = new Rect(Screen.width*0.7f,Screen.height*0.6f,Screen.width*0.3f,Screen.height*0.4f);
		ObjectsR[1] = new Rect(Screen.width*0.72f,Screen.height*0.6f,Screen.width*0.26f,Screen.height*0.1f);
		ObjectsR[2] = new Rect(Screen.width*0.72f,Screen.height*0.7f,Screen.width*0.26f,Screen.height*0.1f);
		
		ObjectsR[3] = new Rect(Screen.width*0.2f,Screen.height*0.4f,Screen.width*0.2f,Screen.height*0.05f);
		ObjectsR[4] = new Rect(Screen.width*0,Screen.height*0.4f,Screen.width*0.2f,Screen.height*0.05f);
		ObjectsR[5] = new Rect(Screen.width*0.2f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.05f);
		}
		
		if(TimerCon > 0)
			TimerCon--;
		
		if(GameStat.Turn == 1){
		GameStat.Turn = 2;
		TurnTimer = 1;
		}
		
		if(GameStat.Turn == 2)
		if(TurnTimer > 0)
		TurnTimer-= 1*Time.deltaTime;
		
		// This check runs in the same frame as the decrement, so the monster attacks on the frame
		// the one-second timer reaches zero.
		if(GameStat.Turn == 2)
		if(TurnTimer <= 0){
		GameStat.Turn = 3;
		DamagePlayer();
		}
		
		if(GameStat.Turn == 4){
		DamageToMonster();
		FlyingNumbers.ShowN(DealedDmgByPlayer);
		
			// MonsterHP is not reduced in this class, because the hit goes to MonsterObject; this
			// only chooses another round (1) or the end (0).
			if(MonsterHP - DealedDmgByPlayer > 0)
			GameStat.Turn = 1;
			else
			GameStat.Turn = 0;
		}
		
		if(GameStat.Turn == 5){
		FlyingNumbers.ShowN("miss");
		GameStat.Turn = 1;
		}

	}
	
	
	
	
	void OnGUI()
	{
		if(GameStat.Turn > 0){
		GUI.DrawTexture(ObjectsR[0],BackGround[0]);
		GUI.Label(ObjectsR[1], MonsterName+ " " +UMLang.AttackYou, LocalSmallText);
		}
		
		if(GameStat.Turn == 3)
		GUI.Label(ObjectsR[2]," - "+DealedDmg+" HP" , LocalSmallText);
		
		if(GameStat.Turn == 3){
		
		GUI.DrawTexture(ObjectsR[3],BackGround[1]);
		if(GUI.Button(ObjectsR[3],"1. Attack"+ " x"+AttackModifer, ActiveText))
			CalcAttack(20);
		if(Input.GetKeyDown(KeyCode.Alpha1))
			CalcAttack(20);
		
		
		if(GameStat.PlayerMP > 10){
		GUI.DrawTexture(ObjectsR[4],BackGround[1]);
		if(GUI.Button(ObjectsR[4],"2. Concentrate", ActiveText)){
			GameStat.PlayerMP-=10;
			AttackModifer++;
		}
		// OnGUI can run several times in one frame while GetKeyDown stays true, and Concentrate
		// keeps Turn at 3, so the 10-frame TimerCon stops one key press from spending MP
		// repeatedly.
		if(Input.GetKeyDown(KeyCode.Alpha2) && TimerCon == 0){
			GameStat.PlayerMP-=10;
			AttackModifer++;
			TimerCon = 10;
		}
		}
		
		if(GameStat.Item[WeaponID[0]] > 0){
		GUI.DrawTexture(ObjectsR[5],BackGround[1]);
		if(GUI.Button(ObjectsR[5],"3. Knife", ActiveText))
			CalcAttack(40);
		if(Input.GetKeyDown(KeyCode.Alpha3))
			CalcAttack(40);
		}
		
		}
	}
	
	
	
	
	public void DamagePlayer()
	{
		if(GameStat.PlayerHP - MonsterDamage <= 0)
		GameStat.Turn = 0;
		
		// The float Random.Range result is truncated: MonsterDamage 10 gives 5.0 to 10.0, so
		// mostly 5 to 9.
		DealedDmg = (int)Random.Range(MonsterDamage/2, MonsterDamage);
		GameStat.DamagePlayer(DealedDmg,0);
	}
	
	
	public void DamageToMonster()
	{
		DealedDmgByPlayer = (int)Random.Range(PlayerAttack/2, PlayerAttack);
		MonsterObject.SendMessage("TakeDamage", DealedDmgByPlayer);
	}
	
	
	
	public void CalcAttack(int BaceAtk)
	{
		RandomV = Random.Range(0,100);
		
		// RandomV is 0 to 99, so 71 to 99 is a miss (29 in 100). On a hit after two Concentrates,
		// AttackModifer is 3 and a 20 base becomes 60; the modifier resets only on a hit.
		if(RandomV > 70){
		GameStat.Turn = 5;}
		else{
		PlayerAttack = BaceAtk*AttackModifer;
		GameStat.Turn = 4;
		AttackModifer = 1;}
	}
	
}
