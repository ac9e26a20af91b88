/*
 * Holds the game's global state in static fields and moves it to and from Unity's PlayerPrefs.
 * NewGame and ResetGame set starting values. SaveGame writes stats, arrays and player position
 * under fixed keys, and LoadGame reads them back, switches to the saved scene and raises
 * GoingToPlacePlayer for code in that scene. Coin changes persist at once through SaveCoins, but
 * GiveCoin and BuyItem do so only when SaveModeS is 0. Broadcast sends a named message to every
 * loaded GameObject, so saving, loading and new games also notify scene objects. Every loop in the
 * class uses the static Count field as its index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStat : MonoBehaviour{   
	public static  GameObject DialogRespondObject = null;

	public static GameObject PlayerO = null;

	public static Transform PlayerT = null;

	public static Vector3 PlayerP = new Vector3(0.0f, 0.0f, 0.0f);

	public static CharacterController PlayerController = null;

	/// <summary>
	/// Sets ShowingMasks[Type] to 1 and lowers HP without going below zero. HP 30 hit for 50 ends
	/// at 0, and damage equal to HP also gives 0.
	/// </summary>
	public static void DamagePlayer(float Damage, int Type){
		ShowingMasks[Type] = 1;
		if(PlayerHP > Damage)
			PlayerHP -= Damage;
		else
			PlayerHP = 0;
	}

	/// <summary>
	/// Restores run state to starting values. TopScore, Skills, CoinsTotal and PlayerCarMaxGas keep
	/// their current values.
	/// </summary>
	public static void ResetGame(){
		SavedSceneName = string.Empty;

		for(Count = CurrScore.Length-1; Count > -1; Count --)
			CurrScore[Count] = 0;

		PlayerHP = 100;
		PlayerMaxHP = 100;
		PlayerFood = 100;
		PlayerWater = 100;
		PlayerMaxFood = 100;
		PlayerMaxWater = 100; 

		PlayerMP = 100;
		PlayerMaxMP = 100;
		FreeSkillPoints = 0;
		CurrentExp = 0;
		PlayerLevel = 1;
		ExpToNextLevel = 100;

		Day = 0;

		PlayerCarHP = 100;
		PlayerCarMaxHP = 100;
		PlayerCarGas = 100;

		LastEnteredDoor = 0;
		LastEnteredDunDoor = -1;

		for(Count = mainQuest.Length-1; Count > -1; Count --)
			mainQuest[Count] = 0;

		for(Count = sideQuest.Length-1; Count > -1; Count --)
			sideQuest[Count] = 0;

		for(Count = CoinsToAdd.Length-1; Count > -1; Count --)
			CoinsToAdd[Count] = 0;

		for(Count = Item.Length-1; Count > -1; Count --)
			Item[Count] = 0;

		for(Count = ItemStat.Length-1; Count != -1; Count --)
			ItemStat[Count] = 0;

		WeaponInUse = 0;
		WeaponUsing = 0;

		// This overrides the 0 set above, so after a reset LastEnteredDoor is -1.
		LastEnteredDoor = -1;
		GoingToPlacePlayer = false;
	}

	public static void NewGame(){
		// Objects receive Reset while the old stats are still in place, before ResetGame clears
		// them.
		Broadcast("Reset");
		ResetGame();

		GenLvlSeed();
	}

	public static void SaveGame(){
		// Marks that a save exists; LoadStatisics reads this key back into SaveSlot.
		Save("SaveSlot", 1);
		SavedSceneName = SceneManager.GetActiveScene().name;
		Save("SavedSceneName", SavedSceneName);

		Save("PlayerHP", PlayerHP); 
		Save("PlayerMP", PlayerMP); 
		Save("PlayerMaxHP", PlayerMaxHP);
		Save("PlayerMaxMP", PlayerMaxMP); 

		Save("PlayerFood", PlayerFood); 
		Save("PlayerMaxFood", PlayerMaxFood); 
		Save("PlayerWater", PlayerWater); 
		Save("PlayerMaxWater", PlayerMaxWater); 

		Save("CurrentExp", CurrentExp); 
		Save("ExpToNextLevel", ExpToNextLevel); 

		Save("CurSeconds", CurSeconds); 
		Save("Day", Day); 

		for(Count = TopScore.Length-1; Count > -1; Count --)
			Save("TopScore"+Count, TopScore[Count]);

		for(Count = CurrScore.Length-1; Count > -1; Count --)
			Save("CurrScore"+Count, CurrScore[Count]);

		for(Count = mainQuest.Length-1; Count > -1; Count --)
			Save("mainQuest_"+Count, mainQuest[Count]);

		for(Count = sideQuest.Length-1; Count > -1; Count --)
			Save("sideQuest_"+Count, sideQuest[Count]);

		for(Count = Item.Length-1; Count > -1; Count --)
			Save("Item_"+Count, Item[Count]);

		for(Count = Skills.Length-1; Count > -1; Count --)
			Save("Skill"+Count, Skills[Count]);

		for(Count = ItemStat.Length-1; Count > -1; Count --)
			Save("ItemStat_"+Count, ItemStat[Count]);

		Save("FreeSkillPoints", FreeSkillPoints);
		Save("PlayerLevel", PlayerLevel);

		Save("PlayerCarHP", PlayerCarHP);
		Save("PlayerCarMaxHP", PlayerCarMaxHP);
		Save("PlayerCarGas", PlayerCarGas);
		Save("PlayerCarMaxGas", PlayerCarMaxGas);

		Save("LastEnteredDunDoor", LastEnteredDunDoor);

		// Position is written only when PlayerO is set, so a save made with no player keeps
		// whatever coordinates were stored before.
		if(PlayerO != null){
			PlayerP = PlayerO.transform.position;

			Save("PlayerX", PlayerP.x);
			Save("PlayerY", PlayerP.y);
			Save("PlayerZ", PlayerP.z);
		}

		Save("PlayerRole", PlayerRole);
							

		Debug.Log("UMSaveLoad: Saving.");
		// Receivers run after every key above has been written.
		Broadcast("SaveGame");
	}

	public static void TakeCoin(int NCoinsT, int Type){
		// With too few coins, nothing changes and nothing is saved.
		if(CoinsTotal[Type] >= NCoinsT){
			CoinsTotal[Type] = CoinsTotal[Type] - NCoinsT;
			SaveCoins(Type);
		}
	}

	/// <summary>
	/// Chooses the PlayerPrefs key by coin type: 0 writes CoinsTotal, 1 writes AlterCoinsTotal, and
	/// type 5 writes CoinsTotal5. Negative types write nothing.
	/// </summary>
	public static void SaveCoins(int Type){
		if(Type == 0)
			PlayerPrefs.SetFloat("CoinsTotal", CoinsTotal[Type]);
		if(Type == 1)
			PlayerPrefs.SetFloat("AlterCoinsTotal", CoinsTotal[Type]);
		if(Type > 1)
			PlayerPrefs.SetFloat("CoinsTotal"+Type, CoinsTotal[Type]);
	}

	public static void GiveCoin(int NCoins, int Type){
		// In mode 0, the coins go straight to the total and are saved. In mode 1, they only
		// accumulate in CoinsToAdd. Any other mode ignores the call.
		if(SaveModeS == 0){
			CoinsTotal[Type] = NCoins + CoinsTotal[Type];
			SaveCoins(Type);
		}
		if(SaveModeS == 1){
			CoinsToAdd[Type] = NCoins + CoinsToAdd[Type];
		}
	}

	public static void GiveCoin(int NCoins){
		if(SaveModeS == 0){
			CoinsTotal[0] = NCoins + CoinsTotal[0];
			SaveCoins(0);
		}
		if(SaveModeS == 1){
			CoinsToAdd[0] = NCoins + CoinsToAdd[0];
		}
	}

	public static void BuyItem(int BuyItem, int Cost, int CoinType, bool SaveGameNow){
		// Coins are taken and the item counted only when the player can afford it. The coin total
		// is saved only in SaveModeS 0, and SaveGameNow adds a full save.
		if(CoinsTotal[CoinType] >= Cost){

			CoinsTotal[CoinType] = CoinsTotal[CoinType] - Cost;
			Item[BuyItem] += 1;

			if(SaveModeS == 0)
				SaveCoins(CoinType);

			if(SaveGameNow == true)
				SaveGame();
		}
	}

	public static void Pause(){
		// TimeStat 2 locks the current time scale. A value of 0 resumes, and any other value
		// pauses.
		if(TimeStat != 2){
			if(TimeStat == 0){
				Time.timeScale = 1.0f;
				TimeStat = 1;
			}else{
				Time.timeScale = 0.0f;
				TimeStat = 0;
			}
		}
	}
	/// <summary>
	/// Unlike GiveCoin, this always adds to the total and saves, whatever SaveModeS is.
	/// </summary>
	public static void GiveCoinAndSave(int NCoins, int Type){
		CoinsTotal[Type] = NCoins + CoinsTotal[Type];
		SaveCoins(Type);
	}

	public static bool InflSpend(int Amount){
		// For whole numbers, this test means CoinsTotal[1] >= Amount. With 5 coins, spending 5
		// succeeds and leaves 0, while spending 6 returns false and leaves the total unchanged.
		if(CoinsTotal[1] > (Amount-1)){
			CoinsTotal[1] = CoinsTotal[1] - Amount;
			SaveCoins(1);
			return true;
		}else{
			return false;
		}
	}

	public static void LoadGame(){

		// PlayerPrefs returns 0 for int and float keys that were never written, so loading without
		// a save sets these stats to 0, including max HP and MP.
		PlayerRole = Load("PlayerRole", PlayerRole);

		SavedSceneName = PlayerPrefs.GetString("SavedSceneName");

		PlayerMP = Load("PlayerMP", PlayerMP);
		PlayerHP = Load("PlayerHP", PlayerHP);

		PlayerMaxHP = PlayerPrefs.GetFloat("PlayerMaxHP");
		PlayerMaxMP = PlayerPrefs.GetFloat("PlayerMaxMP");

		PlayerFood = Load("PlayerFood", PlayerFood);
		PlayerMaxFood = Load("PlayerMaxFood", PlayerMaxFood);
		PlayerWater = Load("PlayerWater", PlayerWater);
		PlayerMaxWater = Load("PlayerMaxWater", PlayerMaxWater);

		CurSeconds = Load("CurSeconds", CurSeconds);
		Day = Load("Day", Day);

		for(Count = CurrScore.Length-1; Count > -1; Count --)
			CurrScore[Count] = Load("CurrScore"+Count, CurrScore[Count]);

		for(Count = mainQuest.Length-1; Count > -1; Count --)
			mainQuest[Count] = PlayerPrefs.GetInt("mainQuest_"+Count);

		for(Count = sideQuest.Length-1; Count > -1; Count --)
			sideQuest[Count] = PlayerPrefs.GetInt("sideQuest_"+Count);

		for(Count = Item.Length-1; Count > -1; Count --)
			Item[Count] = PlayerPrefs.GetInt("Item_"+Count);

		for(Count = CoinsToAdd.Length-1; Count > -1; Count --)
			CoinsToAdd[Count] = PlayerPrefs.GetInt("CoinsToAdd_"+Count);

		for(Count = Skills.Length-1; Count > -1; Count --)
			Skills[Count] = Load("Skill"+Count, Skills[Count]);

		for(Count = ItemStat.Length-1; Count > -1; Count --)
			ItemStat[Count] = PlayerPrefs.GetInt("ItemStat_"+Count);

		CurrentExp = Load("CurrentExp", CurrentExp);
		ExpToNextLevel = Load("ExpToNextLevel", ExpToNextLevel);

		FreeSkillPoints = Load("FreeSkillPoints", FreeSkillPoints);
		PlayerLevel = Load("PlayerLevel", PlayerLevel);

		PlayerCarHP = PlayerPrefs.GetFloat("PlayerCarHP");
		PlayerCarMaxHP = PlayerPrefs.GetFloat("PlayerCarMaxHP");
		PlayerCarGas = Load("PlayerCarGas", PlayerCarGas);
		PlayerCarMaxGas = Load("PlayerCarMaxGas", PlayerCarMaxGas);

		LastEnteredDunDoor = PlayerPrefs.GetInt("LastEnteredDunDoor");

		// LevelSeed is stored by GenLvlSeed, not by SaveGame.
		LevelSeed = Load("LevelSeed", LevelSeed);

		// Receivers get LoadGame while the current scene is still loaded, before the switch.
		Broadcast("LoadGame");
		// Unity finishes the scene switch on a later frame, so GoingToPlacePlayer is already true
		// when the new scene's objects start.
		SceneManager.LoadScene(SavedSceneName);
		GoingToPlacePlayer = true;
	}

	public static void LoadStatisics(){
		GamesPlayedTotal = PlayerPrefs.GetInt("GamesPlayedTotal");
		GamesWonTotal = PlayerPrefs.GetInt("GamesWonTotal");
		SaveSlot = PlayerPrefs.GetInt("SaveSlot");
		ContrlSensetinity = PlayerPrefs.GetFloat("Sens");

		// A missing Sens key reads as 0, which is replaced with the default 2.0; a stored 0 is
		// replaced the same way.
		if(ContrlSensetinity == 0.0f)
			ContrlSensetinity = 2.0f;

		for(Count = ConstantAchivments.Length-1; Count > -1; Count --)
			ConstantAchivments[Count] = PlayerPrefs.GetInt("ConstantAchivments_"+Count);
	}

	/// <summary>
	/// Increments one achievement counter and saves it at once under ConstantAchivments_ plus its
	/// index.
	/// </summary>
	public static void AddConst(int AddC){
		ConstantAchivments[AddC] += 1;
		Save("ConstantAchivments_"+AddC, ConstantAchivments[AddC]);
	}

	public static void GenLvlSeed(){
		// The integer overload returns 0 to 99, because the upper bound is exclusive.
		LevelSeed = Random.Range(0, 100);
		Save("LevelSeed", LevelSeed);
	}

	public static void NextLevel(){
		// Leftover experience is dropped, and the threshold grows by a quarter using integer
		// division: 100, then 125, then 156.
		CurrentExp = 0;
		ExpToNextLevel = ExpToNextLevel + (ExpToNextLevel / 4);

		PlayerLevel += 1;
		FreeSkillPoints += 1;

		PlayerHP = PlayerMaxHP;
		PlayerMP = PlayerMaxMP;
	}

	public static void GiveXP(int XPToGive){
		// No level check happens here; NextLevel must be called separately.
		CurrentExp += XPToGive;
	}

	public static void Heal(float Restore, int UseItem){
		// When HP is already at max, nothing happens and no item is used. Otherwise HP is clamped
		// to the max, so HP 90 of 100 with Restore 25 ends at 100, and one Item[UseItem] is spent.
		if(PlayerMaxHP > PlayerHP){
			if(PlayerHP + Restore < PlayerMaxHP)
				PlayerHP = PlayerHP + Restore;
			else
				PlayerHP = PlayerMaxHP;

			Item[UseItem] -= 1;
		}
	}

	public static void RestoreMana(float Restore, int UseItem){
		// Same rule as Heal, applied to MP.
		if(PlayerMaxMP > PlayerMP){
			if(PlayerMP + Restore < PlayerMaxMP)
				PlayerMP = PlayerMP + Restore;
			else
				PlayerMP = PlayerMaxMP;

			Item[UseItem] -= 1;
		}
	}

	// ==================== INTERACTION RELATED FUNCTIONS =================== // 

	public static void Broadcast(string Name){
		// Collects the loaded, active GameObjects and sends Name to each. DontRequireReceiver lets
		// objects without a matching method pass silently.
		AllObjects = Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];

		// SendMessage runs receivers immediately, inside this Count loop, so a receiver must not
		// run another Count loop of this class.
		for(Count = AllObjects.Length-1; Count != -1; Count --)
			AllObjects[Count].SendMessage (Name, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string Name, int PlayNo){
		AllObjects = Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];

		for(Count = AllObjects.Length-1; Count != -1; Count --)
			AllObjects[Count].SendMessage (Name, PlayNo, SendMessageOptions.DontRequireReceiver);
	}

	public static void Save(string Name, int Stat){
		PlayerPrefs.SetInt(Name, Stat);
	}

	public static void Save(string Name, float Stat){
		PlayerPrefs.SetFloat(Name, Stat);
	}

	public static void Save(string Name, string Stat){
		PlayerPrefs.SetString(Name, Stat);
	}

	/// <summary>
	/// The second argument only selects the overload; the value comes from PlayerPrefs alone.
	/// </summary>
	public static int Load(string Name, int Stat){
		return PlayerPrefs.GetInt(Name);
	}

	public static float Load(string Name, float Stat){
		return PlayerPrefs.GetFloat(Name);
	}

	public static string Load(string Name, string Stat){
		return PlayerPrefs.GetString(Name);
	}

	// Check the distance between target and player
	public static float ThisToPlayer(Transform Obj){
		// Requires PlayerT, which GetPlayer sets. The result is also stored in ToPlayer.
		ToPlayer = Vector3.Distance(Obj.position, PlayerT.position);
		return ToPlayer;
	}

	public static void LoadLevel(string LevelName, int UsedDoor){
		LastEnteredDoor = UsedDoor;

		// Clears any conversation state before the scene switch.
		ConvState = 0;
		SceneManager.LoadScene(LevelName);
	}

	// =========================== PLAYER STUFF ===============================
	public static GameObject GetPlayer(){
		// Searches by the Player tag only while no player is cached, and tries again on each call
		// until one is found.
		if(PlayerO == null){
			PlayerO = GameObject.FindWithTag("Player");
			if(PlayerO != null)
				PlayerT = PlayerO.transform;
		}

		return PlayerO;
	}

	public static void ShowMsg(string StringM){
		GameStat.MessageTimer = 10.0f;
		GameStat.MessageLineText = StringM;
	}

	public static void ShowMsg(string StringEng, string StringRus){
		// Lang values other than 0 and 1 leave the old text in place but still restart the timer.
		GameStat.MessageTimer = 10.0f;
		
		if(Lang == 0)
			GameStat.MessageLineText = StringEng;

		if(Lang == 1)
			GameStat.MessageLineText = StringRus;
	}
// =============================== STATICS ================================
	public static int TargPlatform = 0; // 0 - macOs, 1 - Win, 2 - Android, 3 - iOS

	public static int Count = 0;
	public static GameObject[] AllObjects = new GameObject[10];

	public static bool NoIAP = false;
	public static bool GameIsLocked = false;
	public static bool KeyboardDetected = false;
	public static bool Demo = false;
	public static int AdShown = 0;

	public static int LevelSeed = 0;

	public static  int Lang = 0; // 0 English, 1 Russian 

	public static int NoInterface = 0; // 0 no interface, 1 interface
	public static bool FPSGame = false; // 0 3rd person, 1 1st person

	public static float ContrlSensetinity = 2.0f;
	public static bool Mute = false;

	// Global
	public static int GamesPlayedTotal = 0;
	public static int GamesWonTotal = 0;
	public static string Msg = string.Empty;


	// Shows the message in the free spot above the player
	public static string MessageLineText = string.Empty;
	public static string MainSceneName = string.Empty;
	public static int PlayerRole = 0;

	// Multiplayer 
	static public bool GameHasStarted = false;

	static public string[] PlayersID = new string[10];
	static public int PlayerNo = 0;
	static public int[] PlayerType = new int[10]; // 0 - player, 1 - hunter, 2 - spectator, 3 - monster, 4 - sidekick
	static public Vector3[] PlayersPos = new Vector3[10];
	static public float[] PlayersRot = new float[10];
	static public int[] AllPlayersHP = new int[10];

	static public Vector3[] SyncObjPos = new Vector3[10];
	static public Vector3[] SyncObjRot = new Vector3[10];

	public static bool Showing = false;
	public static bool ShowItem = false;
	public static bool ClickDetected = false;
	public static bool AttackDetected = false;

	public static int ShootsInWeapon = 0;

	public static int MenState = 0; // Main menu state
	public static int ConvState = 0; // Conversation State
	public static int EventID = 0; // Last stopped conversation id
	public static int TimerCon = 0; // Timer moment when dialog will start again 
	public static int ActionCon = 0; // misc	
	public static int SubMenState = 0;
	public static int TipState = 0;
	public static int Turn = 0; // BSpeaker setting

	public static  int[] CurrScore = new int[10];
	public static  int[] TopScore = new int[10];
	public static int[] CoinsTotal = new int[20];
	/// <summary>
	/// Holds coins collected under SaveModeS 1 that have not yet been added to CoinsTotal. LoadGame
	/// reads these from CoinsToAdd_ keys.
	/// </summary>
	public static int[] CoinsToAdd = new int[20];
	public static string SavedSceneName = string.Empty;
	public static string RegionName = string.Empty; // A place submaps are placed
	public static int SaveSlot = 0;
	public static int SaveModeS = 0;

	public static int WeaponInUse = 0;
	public static int LastTakenItem = 0;
	public static int WeaponUsing = 0;
	public static int KilledMonsters = 0;	
	public static int LastEnteredDoor = 0;
	public static int LastEnteredDunDoor = -1;
	/// <summary>
	/// Indexed by the damage Type passed to DamagePlayer, which sets the entry to 1.
	/// </summary>
	public static int[] ShowingMasks = new int[10];	
	public static int[] Item = new int[52];					// Items
	public static int[] ItemStat = new int[200];			// Stat on items
	public static int[] mainQuest = new int[30];   		 	// Main Quest
	public static int[] sideQuest = new int[30];    		// Additional Quests
	public static int[] ConstantAchivments = new int[50]; 	// Stats
	public static int MaxMonsters = 100; 					// Total Monsters max
	public static int ObjectInForntOfPlayer = 0;			// If player looking at object
	public static int WeaponsHave = 0;  					// ambountof unique weapons player found in game
	public static string[] DialogTexts = new string[10];	// Dialog

	public static int Day = 0;
	public static int Hour = 0; // Where 0 is from 5:00 to 6:00 and 23 from 4:00 to 5:00
	public static float TimeModifer = 0.0f;
	public static float CurSeconds = 43200;
	public static float MessageTimer = 0.0f;

	/// <summary>
	/// Pause treats 2 as locked, 0 as paused and 1 as running.
	/// </summary>
	public static int TimeStat = 1;
	public static float SunPosition = 0.0f;



	// *************************** Player stats ********************
	public static string PlayerName = string.Empty;

	public static int CamEffect = 0;
	public static int PlaySound = 0;

	public static float PlayerHP = 100;
	public static float PlayerMaxHP = 100;
	public static float PlayerMP = 100;
	public static float PlayerMaxMP = 100;
	public static float ToPlayer = 100;

	public static float PlayerFood = 100;
	public static float PlayerMaxFood = 100;
	public static float PlayerWater = 100;
	public static float PlayerMaxWater = 100;


	public static int[] Skills = new int[10]; // Skill

	public static int FreeSkillPoints = 0; // Skills points left to spend
	public static int CurrentExp = 0; // Current amount of exp
	/// <summary>
	/// Grows by a quarter on each NextLevel.
	/// </summary>
	public static int ExpToNextLevel = 100; // Exp to reach before gaining new level
	public static int PlayerLevel = 1; // Level 

	public static float PlayerCarHP = 100f;
	public static float PlayerCarMaxHP = 100f;
	public static float PlayerCarGas = 100f;
	public static float PlayerCarMaxGas = 100f;

	public static bool GoingToPlacePlayer = false;

	public static bool[] ButtonHide = new bool[5]; // button press effect


	public static int JoyInputX = 0;
	public static int JoyInputY = 0;
	public static int JoyInputRX = 0;
	public static int JoyInputRY = 0;

	public static int[] ConstantItems = new int[10];
	public static int[] UsableItems = new int[10];
	public static int[] SimpleIngameItems = new int[50];
}
