/*
 * Manages the player's weapon slots, each tying an inventory item ID in GameStat.Item to a scene
 * object, optional hands, sounds and a mode. Update shows the slot whose ItemID equals
 * GameStat.WeaponInUse and hides the rest. Every 26th frame it recounts owned weapons and resolves
 * the slot index again. Shoot and ChangeWeapon are the public entry points: Shoot dispatches by
 * mode to a ranged shot, a melee hit or a named message for PlayerInteractor, all gated by one
 * reload timer.
 */
using UnityEngine;

public class WeaponCotrol : MonoBehaviour {
	[System.Serializable]
	public class AllWeapons
	{
		public GameObject SceneObject;
		public enum ModeWep
		{
			RangedWeapon=0,
			CloseCombat =1,
			SendMsg =2,
		}

		public ModeWep WeaponMode;
		public AudioClip AttackSound;
		public AudioClip ReloadSound;
		public int ItemID=0;


		public GameObject Hands;

		public int ClipCapacity;
		public int HitDamage;
		public float ReloadTime;
		/// <summary>
		/// Index into GameStat.Item; each ranged shot takes one from it as well as one from the
		/// loaded rounds.
		/// </summary>
		public int AmmoItems;
		[HideInInspector]
		public Animator PistolAnim;
		[HideInInspector]
		public Animator HandsAnim;
		public string SendMsg=string.Empty;
	}

	public AllWeapons[] Weapons=new AllWeapons[100];
	public GameObject PlayerInteractor;
	private AudioSource SoundSrse;
	public GameObject MuzzleFlash;
	private ParticleSystem ShotParticle;
    private int Count;
	private int BulletsToFull;
	private int Delay;
	private float ReloadTimeCount;
	private float ChangeTimeCount;
	private bool WeaponSelected;
	/// <summary>
	/// With unique ItemIDs, WeaponInList and GameStat.WeaponUsing name the same slot; ammo, damage
	/// and messages read the first, while sounds and timers read the second.
	/// </summary>
	private int WeaponInList;
	private int WeaponsListed;
	private bool WeaponIsUsing;

	private Rect CentralPoint;
	private Rect StatsPoint;


	void Start () 
	{
		SoundSrse=gameObject.AddComponent<AudioSource>();

		if(MuzzleFlash!=null)
		{
			ShotParticle=MuzzleFlash.GetComponent<ParticleSystem>();
			ShotParticle.Stop();
		}

		InitWeapon();
		WeaponSelected=false;
		RiseWeapon();
	}

	void Update () 
	{
		// Resetting State every frame makes a shot's State of 1 last a single frame.
		if(Weapons[GameStat.WeaponUsing].PistolAnim!=null&&Weapons[GameStat.WeaponUsing].PistolAnim.isInitialized)
		{Weapons[GameStat.WeaponUsing].PistolAnim.SetInteger("State",0);}
		if(Delay>0)
		{Delay--;}
		else
		{	
			// Delay starts at zero, so this block runs on the first frame and then every 26th
			// frame.
			Delay=25;	
			CentralPoint=new Rect(Screen.width*0.5f,Screen.height*0.5f,Screen.width*0.1f,Screen.width*0.05f);
			StatsPoint=new Rect(Screen.width*0.55f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.05f);

			if (GameStat.WeaponInUse==0){RiseWeapon();}

			WeapCount();
			CheckWeapon();
			WeaponIsUsing=false;
		}


		// Button 0 hides when no weapon is in use; button 1 also needs more than one owned weapon
		// to show.
		if(GameStat.WeaponInUse==0){GameStat.ButtonHide[0]=true;GameStat.ButtonHide[1]=true;}else{GameStat.ButtonHide[0]=false;if(GameStat.WeaponsHave>1){GameStat.ButtonHide[1]=false;}else{GameStat.ButtonHide[1]=true;}}

		if(ReloadTimeCount>0f){ReloadTimeCount=ReloadTimeCount-1f*Time.deltaTime;}
		if(ChangeTimeCount>0f){ChangeTimeCount=ChangeTimeCount-1f*Time.deltaTime;}

		Count=Weapons.Length-1;

		// Because the loop counts down, the lowest slot with the matching ItemID ends up as
		// WeaponUsing, and every matching slot is shown.
		while(Count!=-1)
		{
			if(Weapons[Count].SceneObject!=null)
			{
				if(Weapons[Count].ItemID==GameStat.WeaponInUse)
				{
					GameStat.WeaponUsing=Count;
					WeaponIsUsing=true;
					if(Weapons[Count].Hands!=null){Weapons[Count].Hands.SetActive(true);}
					Weapons[Count].SceneObject.SetActive(true);
					if(!WeaponSelected){WeaponSelected=true;WeaponInList=Count;Reload(Count);}
				}
				else
				{
					Weapons[Count].SceneObject.SetActive(false);
					if(Weapons[Count].Hands!=null){Weapons[Count].Hands.SetActive(false);}
				}
			}

			Count--;
		}



	}

	public void Shoot()
	{

		// Nothing fires during a conversation, while Showing is set, with no weapon in use, or
		// before the reload timer runs out.
		if(GameStat.ConvState==0&&!GameStat.Showing&&GameStat.WeaponInUse!=0&&ReloadTimeCount<=0f)
		{
			if(Weapons[WeaponInList].WeaponMode==AllWeapons.ModeWep.RangedWeapon)
			{RangedAttack();}
			if(Weapons[WeaponInList].WeaponMode==AllWeapons.ModeWep.CloseCombat)
			{CloseCombat();}
			if(Weapons[WeaponInList].WeaponMode==AllWeapons.ModeWep.SendMsg)
			{CallMsg();}

		}
	}

	void CallMsg()
	{
		if(Weapons[GameStat.WeaponUsing].AttackSound!=null)
		{SoundSrse.clip=Weapons[GameStat.WeaponUsing].AttackSound;SoundSrse.Play();}
		ReloadTimeCount=Weapons[GameStat.WeaponUsing].ReloadTime;
		if (Weapons[WeaponInList].SendMsg=="InitTalk"){AllGUI.ShowMsg(Lang.Translate(1));}
		PlayerInteractor.SendMessage(Weapons[WeaponInList].SendMsg);
	}

	void RangedAttack()
	{
		// Example: 6 loaded rounds and 10 ammo items become 5 and 9; if either is zero, Reload
		// runs instead.
		if(GameStat.ShootsInWeapon>0&&GameStat.Item[Weapons[WeaponInList].AmmoItems]>0)
		{
			GameStat.ShootsInWeapon--;
			GameStat.Item[Weapons[WeaponInList].AmmoItems]--;
			if(Weapons[GameStat.WeaponUsing].AttackSound!=null)
			{SoundSrse.clip=Weapons[GameStat.WeaponUsing].AttackSound;SoundSrse.Play();}
			if(ShotParticle!=null){ShotParticle.Play();}
			if(Weapons[GameStat.WeaponUsing].PistolAnim!=null)
			{Weapons[GameStat.WeaponUsing].PistolAnim.SetInteger("State",1);}
			ReloadTimeCount=Weapons[GameStat.WeaponUsing].ReloadTime;
			PlayerInteractor.SendMessage("Shoot",Weapons[WeaponInList].HitDamage);

		}
		else{Reload(GameStat.WeaponUsing);}		
	}

	void CloseCombat()
	{
		GameStat.EventID=10017;
		// HandsAnim is used without a null check, so a CloseCombat slot needs Hands with an
		// Animator.
		Weapons[GameStat.WeaponUsing].HandsAnim.SetInteger("State",1);
		PlayerInteractor.SendMessage("CloseCombat",Weapons[WeaponInList].HitDamage);
		ReloadTimeCount=Weapons[GameStat.WeaponUsing].ReloadTime;
	}

	void Reload(int Type)
	{
		// Reloading blocks firing for twice the slot's ReloadTime.
		ReloadTimeCount=Weapons[GameStat.WeaponUsing].ReloadTime*2;
		if(Weapons[GameStat.WeaponUsing].ReloadSound!=null)
		{SoundSrse.clip=Weapons[GameStat.WeaponUsing].ReloadSound;SoundSrse.Play();}

		if(GameStat.Item[Weapons[WeaponInList].AmmoItems]>0)
		{
			// Example: capacity 6 with 2 loaded and 3 ammo items gives BulletsToFull 4; since 3 is
			// below 4, the clip holds 3.
			BulletsToFull=Weapons[Type].ClipCapacity-GameStat.ShootsInWeapon;
			if(GameStat.Item[Weapons[WeaponInList].AmmoItems]<BulletsToFull)
			{GameStat.ShootsInWeapon=GameStat.Item[Weapons[WeaponInList].AmmoItems];}
			else if(GameStat.Item[Weapons[WeaponInList].AmmoItems]>=BulletsToFull)
			{GameStat.ShootsInWeapon=Weapons[Type].ClipCapacity;}
		}
	}

	public void ChangeWeapon()
	{
		if(ChangeTimeCount<=0f && GameStat.WeaponsHave>1)
		{
			ChangeTimeCount=0.5f;
			// The emptied clip and the cleared WeaponSelected make the next Update reload
			// whichever weapon is chosen here.
			GameStat.ShootsInWeapon=0;
			WeaponSelected=false;
			// WeaponsListed counts slots that have a SceneObject, but here it bounds the index.
			// Example: WeaponInList 0 with WeaponsListed 3 checks slots 1 to 3; the first owned
			// one is raised, otherwise RiseWeapon picks.
			if(WeaponInList<WeaponsListed)//если оружие не последнее в списке
			{
				Count=WeaponInList;
				while(Count!=WeaponsListed)//Выбираем оружие из списка до конца
				{
					if(GameStat.Item[Weapons[Count+1].ItemID]>0)//если найдено оружие
					{GameStat.WeaponInUse=Weapons[Count+1].ItemID;Count=WeaponsListed;}//поднимаем оружие и выходим
					else
					{Count++;if(Count==WeaponsListed)//либо дальше по списку
						{RiseWeapon();}//либо если список закончился
					}
				}
			}
			else{RiseWeapon();}//либо если оно последнее выбираем с начала
		}
	}
	//Rise Weapon если самое первое в списке
	void RiseWeapon()
	{	
		// Each owned slot overwrites WeaponInUse as the loop counts down, so the lowest owned slot
		// wins; with none owned, WeaponInUse is left unchanged.
		Count=Weapons.Length-1;
		while(Count!=-1)
		{
			if(Weapons[Count]!=null&&GameStat.Item[Weapons[Count].ItemID]>0)
			{
				GameStat.WeaponInUse=Weapons[Count].ItemID;
			}

			Count--;
		}
	}

	void CheckWeapon()
	{
		// Stays 0 when no slot matches WeaponInUse.
		WeaponInList=0;
		Count=Weapons.Length-1;
		while(Count!=-1)
		{
			if(Weapons[Count].ItemID==GameStat.WeaponInUse)
			{WeaponInList=Count;}

			Count--;
		}
	}

	void InitWeapon()
	{
		Count=Weapons.Length-1;
		WeaponsListed=0;

		while(Count!=-1)
		{
			if(Weapons[Count].SceneObject!=null)
			{
				WeaponsListed++;

				if(Weapons[Count].Hands!=null)
				{
					Weapons[Count].HandsAnim=Weapons[Count].Hands.GetComponent<Animator>();
				}
				if(Weapons[Count].SceneObject.GetComponent<Animator>()!=null)
				{
					Weapons[Count].PistolAnim=Weapons[Count].SceneObject.GetComponent<Animator>();
				}

			}
			Count--;
		}

	}

	void WeapCount()
	{
		Count=Weapons.Length-1;
		// Every slot with a positive item count adds one, even slots that share an ItemID; a
		// nonzero LastTakenItem that matches a slot becomes the weapon in use and is then cleared.
		GameStat.WeaponsHave=0;

		while(Count!=-1)
		{
			if(GameStat.Item[Weapons[Count].ItemID]>0)
			{GameStat.WeaponsHave++;}
			if(GameStat.LastTakenItem==Weapons[Count].ItemID&&GameStat.LastTakenItem!=0)
			{GameStat.WeaponInUse=GameStat.LastTakenItem;GameStat.LastTakenItem=0;}

			Count--;
		}
	}
}
