/*
 * Draws the whole immediate-mode interface: version or time label, timed message line,
 * conversation portrait, fading full-screen hit masks, a table of configurable buttons, and a
 * short loading screen before a scene change or save load. Each OnGUI call walks AllButtons from
 * last to first through the shared index Counters[0]. An entry's Condition decides whether
 * ButtonProcess runs; that method checks the menu state, lays out the rect and font, draws the
 * design and acts on a click. State is read from and written to the static GameStat, so other
 * scripts steer the interface through MenState, SubMenState, ShowingMasks, ShowMsg and
 * LoadingScreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AllGUI : MonoBehaviour {

	public GUIStyle ButtonStyle;
	public GUIStyle SmallWhiteText;
	public GUIStyle WhiteTextLine;
	public GUIStyle ButtonStyleGreen;

	/// <summary>
	/// Scene name for the pending load; the value "Load" makes OnGUI call GameStat.LoadGame instead
	/// of loading a scene.
	/// </summary>
	static string LevelToLoad = string.Empty;

	/// <summary>
	/// Caption of the entry being drawn, set by ButtonProcess or ProcessNewGame just before
	/// GUI.Button.
	/// </summary>
	static string ButtionShow = string.Empty;
	Rect Placement;
	Rect FullScreen;
	Rect ButtonRect;
	public bool ShowVer;
	public bool ShowTime;
	Rect VersionRect;
	Rect PortraitR;

	/// <summary>
	/// A full-screen overlay restarted when GameStat.ShowingMasks holds 1 at its index; ShowTimeNow
	/// starts at ShowTime and is used directly as the alpha while it fades.
	/// </summary>
	[System.Serializable]
	public class HitMask {
		public Texture2D Image;
		public float ShowTime;
		[HideInInspector]
		public float ShowTimeNow;
	}
	public static Texture2D PortraitImg;

	/// <summary>
	/// Scratch value for pixel font sizes, reused by Start and SetFontSize.
	/// </summary>
	static float SizeFont;

	public enum Design{BlackStripe, ThreeStripes, Button}
	public enum Setup{Sensitive}
	/*=======BUTTONS INITIALIZATION========*/
	public enum ModeButton{ChangeMenState, LoadLevel, NewGameOrContinue, QuitApp
		, CallMess, Settings, NoClick, BuyItem, OpenURL}
	public enum Condition{MenState, MenStatAndQuest, MenStateAndCoin, MenStateAndConstant, Weapon, AnyWeapon
		,ChangeWeapon}

	/// <summary>
	/// One entry of the button table. Position and Size are fractions of the screen,
	/// VariableAndValue holds an array index in x and the value to match in y, and SubMenState -1
	/// accepts any sub state.
	/// </summary>
	[System.Serializable]
	public class Buttons {
		public string Name;
		public bool Show;
		public GameObject ObjectToCall;
		public int ItemToBuy;
		public Condition ShowOnCondition;
		public Vector2 VariableAndValue;
		public int ShowOnMenState = -1;
		public int SubMenState = -1;
		public ModeButton Mode;
		public Design UsingDesign;
		public Setup Value;
		public Vector2 Position;
		public Vector2 Size;
		public int SetMenState;
		public int CallTextLineOnFalse = -1;
		public string MessToCall = string.Empty;
		public string LoadLevelName = string.Empty;
		public int PressingPrice = 0;
		/*=========TEXT=========*/
		public string[] ButtonText = new string[10]; //0 - Eng, 1 - Russian
		public float FontSize = 0.9f;
		public string[] ButtonTextAlt = new string[10]; //0 - Eng, 1 - Russian
		
		/*=========OTHER ITEMS=========*/
		public int PlayerClass = 0;
		public int DoorEntered = 0;
		public bool NewGameOnly = false;
	}
	/// <summary>
	/// Counters[0] holds the index of the entry being handled and is the only slot of Counters the
	/// code uses.
	/// </summary>
	public Buttons[] AllButtons = new Buttons[100];
	public HitMask[] HitMasks = new HitMask[10];
	int[] Counters = new int[10];
	/// <summary>
	/// Countdown shared by every instance: 0 means normal drawing, LoadingScreen sets 5, and OnGUI
	/// counts it down to 1, when the load starts.
	/// </summary>
	static int LoadingCD;

	// Use this for initialization
	void Start () {
		// Message strip across the bottom tenth with 5% side margins; the portrait sits at the
		// right edge over the lower 60%, 30% of the height wide. On 1920x1080 Placement is (96,
		// 972, 1728, 108).
		Placement = new Rect(Screen.width*0.05f, Screen.height*0.9f, Screen.width*0.9f, Screen.height*0.1f);
		VersionRect = new Rect(0, 0, Screen.width*0.1f, Screen.height*0.04f);
		PortraitR = new Rect(Screen.width - Screen.height*0.3f, Screen.height*0.4f, 
		                         Screen.height*0.3f, Screen.height*0.6f);
		LoadingCD = 0;
		GameStat.MessageTimer = 0;
		GameStat.LoadStatisics();
		ButtonStyle.wordWrap = true;
		WhiteTextLine.font = ButtonStyle.font;
		WhiteTextLine.normal.textColor = Color.white;
		WhiteTextLine.alignment = TextAnchor.MiddleCenter;
		// Font sizes are 5%, 3% and 4% of the screen height, truncated to int: 54, 32 and 43 on a
		// 1080 pixel screen.
		SizeFont = Screen.height*0.05f;
		WhiteTextLine.fontSize = (int)SizeFont;
		SmallWhiteText.font = ButtonStyle.font;
		SmallWhiteText.normal.textColor = Color.white;
		SmallWhiteText.alignment = TextAnchor.MiddleCenter;
		SizeFont = Screen.height*0.03f;
		SmallWhiteText.fontSize = (int)SizeFont;
		ButtonStyleGreen.font = ButtonStyle.font;
		ButtonStyleGreen.normal.textColor = Color.green;
		ButtonStyleGreen.alignment = TextAnchor.MiddleCenter;
		SizeFont = Screen.height*0.04f;
		ButtonStyleGreen.fontSize =(int)SizeFont;
		ButtonStyleGreen.wordWrap = true;
	}

	void OnGUI () {
		FullScreen = new Rect(0, 0, Screen.width, Screen.height);
		// While a conversation runs, the message line stays hidden by holding its timer at zero.
		if(GameStat.ConvState != 0){
			GameStat.MessageTimer = 0;
		}
		// Any nonzero LoadingCD replaces the whole interface with the loading branch.
		if (LoadingCD == 0) {
			if (ShowVer == true) {
								if (GUI.Button (VersionRect, "v. " + Application.version, SmallWhiteText)) {
					
								}
						}
			if (ShowTime == true) {
				if (GUI.Button (VersionRect, "Day: " + GameStat.Day + ", Hour: " + GameStat.Hour, SmallWhiteText)) {
					
				}
			}
			
			if(GameStat.NoInterface == 0){
				if(GameStat.ConvState != 0){
					if (PortraitImg != null) {
						GUI.DrawTexture (PortraitR, PortraitImg);
					}
						}
				// The timer drops by Time.deltaTime at each OnGUI call, starting from the 10 set
				// by ShowMsg.
				if (GameStat.MessageTimer > 0) {
					GameStat.MessageTimer -= Time.deltaTime;
					ShowLineMessage ();
				}

				// GameStat.ShowingMasks needs at least as many entries as HitMasks. A 1 there is
				// consumed and restarts the mask; with ShowTime 1 it starts fully opaque and its
				// alpha drops by 0.2 times deltaTime at each call until it is no longer above
				// zero.
				for (int x = 0; x < HitMasks.Length; x++) {
					if (GameStat.ShowingMasks [x] == 1) {
						GameStat.ShowingMasks [x] = 0;
						HitMasks [x].ShowTimeNow = HitMasks[x].ShowTime;
					}
					if (HitMasks [x].Image != null) {
						if (HitMasks[x].ShowTimeNow > 0) {
								GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, HitMasks[x].ShowTimeNow);
								GUI.DrawTexture (FullScreen, HitMasks[x].Image);
								HitMasks[x].ShowTimeNow -= 0.2f * Time.deltaTime;
						}
					}
				}
				// Conditions are exclusive per entry, so each button reaches ButtonProcess at most
				// once per call. Example: MenStatAndQuest with VariableAndValue (2, 1) passes only
				// when mainQuest[2] equals 1; ButtonProcess then still checks the menu state.
				Counters [0] = AllButtons.Length-1;
				while (Counters[0] > -1) {
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.Weapon) {
						if (AllButtons [Counters [0]].VariableAndValue.y == GameStat.WeaponUsing) {
							ButtonProcess ();
						}
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.AnyWeapon) {
						if (GameStat.WeaponInUse != 0) {
							ButtonProcess ();
						}
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.ChangeWeapon) {
						if (GameStat.WeaponsHave > 1) {
							ButtonProcess ();
						}
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.MenState) {
						ButtonProcess ();
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.MenStatAndQuest) {
						if (AllButtons [Counters [0]].VariableAndValue.y == GameStat.mainQuest [(int)AllButtons [Counters [0]].VariableAndValue.x]) {
							ButtonProcess ();
						}
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.MenStateAndCoin) {
						if (AllButtons [Counters [0]].VariableAndValue.y == GameStat.CoinsTotal [(int)AllButtons [Counters [0]].VariableAndValue.x]) {
							ButtonProcess ();
						}
					}
					if (AllButtons [Counters [0]].ShowOnCondition == Condition.MenStateAndConstant) {
						if (AllButtons [Counters [0]].VariableAndValue.y == GameStat.ConstantItems [(int)AllButtons [Counters [0]].VariableAndValue.x]) {
							ButtonProcess ();
						}
					}
					Counters [0]--;
				}
			}
		} else {
			// Starting from 5, the dark overlay and label are drawn on four OnGUI calls (Unity may
			// make several per frame), and the load starts on the fourth as the count reaches 1.
			// At 1 nothing more is drawn here; an AllGUI in the loaded scene resets the count in
			// Start.
			if(LoadingCD > 1){
				LoadingCD--;
				GLBox.CamLinesDark();
				GUILayout.Label (Lang.Translate(8) + "...", ButtonStyle);
				if(LoadingCD == 1) { //Делаем загрузку чуть раньше, чтобы отобразить состояние загрузки
					if(LevelToLoad != "Load"){
						SceneManager.LoadScene (LevelToLoad);
					} else {
						GameStat.LoadGame();
					}
				}
			}
		}
	}
	
	public void ShowLineMessage () {
		GUI.Label (Placement, GameStat.MessageLineText, WhiteTextLine);
	}
	
	/// <summary>
	/// Shows a line for 10 seconds of OnGUI time, replacing any earlier message.
	/// </summary>
	public static void ShowMsg (string StringM) {
		GameStat.MessageTimer = 10;
		GameStat.MessageLineText = StringM;
	}
	/// <summary>
	/// Picks the text by GameStat.Lang, 0 for English and 1 for Russian; any other value still
	/// restarts the timer but keeps the previous text.
	/// </summary>
	public static void ShowMsg (string StringEng, string StringRus) {
		GameStat.MessageTimer = 10;
		if(GameStat.Lang == 0){
			GameStat.MessageLineText = StringEng;
		}
		if(GameStat.Lang == 1){
			GameStat.MessageLineText = StringRus;
		}
	}
	
	/// <summary>
	/// A call while a countdown runs is ignored, so the first requested level wins.
	/// </summary>
	public static void LoadingScreen (string Level) { //Static Waiter
		if(LoadingCD == 0){
			LoadingCD = 5;
			LevelToLoad = Level;
		}
	}
	/// <summary>
	/// Size is a fraction of the screen height; ButtonStyle is shared, so the size holds for every
	/// later entry until set again.
	/// </summary>
	public void SetFontSize (float Size) {
		SizeFont = Screen.height*Size;
		ButtonStyle.fontSize = (int)SizeFont;
	}

	/// <summary>
	/// Draws the background of the entry at Counters[0]. Stripe designs get the vertical fraction
	/// mirrored as 1 minus Position.y and a negative height; the Button design uses 0.85 minus
	/// Position.y and no size. ThreeStripes and Button centre the shared ButtonStyle text, while
	/// BlackStripe keeps whatever alignment an earlier entry left.
	/// </summary>
	public void DesignProcess () {
		if (AllButtons [Counters [0]].UsingDesign == Design.BlackStripe) {
			GLBox.UILine(AllButtons[Counters[0]].Position.x, 1f-
						AllButtons[Counters[0]].Position.y,
						AllButtons[Counters[0]].Size.x, 
						-AllButtons[Counters[0]].Size.y);
		}
		if (AllButtons [Counters [0]].UsingDesign == Design.ThreeStripes) {
			ButtonStyle.alignment = TextAnchor.MiddleCenter;
			GLBox.UI3Lines(AllButtons[Counters[0]].Position.x, 1f-
						AllButtons[Counters[0]].Position.y,
						AllButtons[Counters[0]].Size.x, 
						-AllButtons[Counters[0]].Size.y);
		}
		if (AllButtons [Counters [0]].UsingDesign == Design.Button) {
			ButtonStyle.alignment = TextAnchor.MiddleCenter;
			GLBox.UI3Button(AllButtons[Counters[0]].Position.x, 0.85f-
						AllButtons[Counters[0]].Position.y);
		}
	}

	/// <summary>
	/// Uses ButtonTextAlt and shrinks the font to 60% when the caption is longer than 12
	/// characters; Size.y 0.1 and FontSize 0.9 give 0.054 of the height, 58 pixels on a 1080
	/// screen. A click spends PressingPrice through GameStat.InflSpend, and only when that returns
	/// true does it start a new game, set role and entry door from the entry and start the
	/// countdown for the main scene.
	/// </summary>
	public void ProcessNewGame () {
		ButtionShow = AllButtons [Counters [0]].ButtonTextAlt [GameStat.Lang];
			if(AllButtons [Counters [0]].ButtonTextAlt [GameStat.Lang].Length >
			   12){
				SetFontSize(AllButtons [Counters [0]].Size.y * AllButtons [Counters [0]].FontSize*0.6f);
			} else {
				SetFontSize(AllButtons [Counters [0]].Size.y * AllButtons [Counters [0]].FontSize);
			}
		if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) {
			if(GameStat.InflSpend(AllButtons [Counters [0]].PressingPrice)){
				GameStat.NewGame();
				GameStat.PlayerRole = AllButtons[Counters[0]].PlayerClass;
				GameStat.LastEnteredDoor = AllButtons[Counters[0]].DoorEntered;
				LoadingScreen(GameStat.MainSceneName);
			} else {
				ShowMsg("Not Enough of Influence", "Не хватает влияния");
			}
		}
	}
	/// <summary>
	/// Runs only when ShowOnMenState equals GameStat.MenState. On 1920x1080, Position (0.1, 0.2)
	/// and Size (0.3, 0.1) give the rect (192, 216, 576, 108), and FontSize 0.9 gives a 97 pixel
	/// font.
	/// </summary>
	public void ButtonProcess () {
		if (AllButtons [Counters [0]].ShowOnMenState == GameStat.MenState) {
			ButtonRect = new Rect (Screen.width * AllButtons [Counters [0]].Position.x, Screen.height * AllButtons [Counters [0]].Position.y, 
			                       Screen.width * AllButtons [Counters [0]].Size.x, Screen.height * AllButtons [Counters [0]].Size.y);
			ButtionShow = AllButtons [Counters [0]].ButtonText [GameStat.Lang];
			SetFontSize(AllButtons [Counters [0]].Size.y * AllButtons [Counters [0]].FontSize);
			if (AllButtons [Counters [0]].SubMenState == -1 || AllButtons [Counters [0]].SubMenState == GameStat.SubMenState) {
					// With SaveSlot 1 the entry is a continue button that loads the save through
					// the countdown, unless NewGameOnly forces the new-game path; any other
					// SaveSlot takes the new-game path.
					if (AllButtons [Counters [0]].Mode == ModeButton.NewGameOrContinue) {
						DesignProcess ();
						if (GameStat.SaveSlot == 1) {
								if (AllButtons [Counters [0]].NewGameOnly == false) {
										if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) {
												LoadingScreen ("Load");
										}
								} else {
										ProcessNewGame();
								}
						} else {
							ProcessNewGame();
						}
					}
					if (AllButtons [Counters [0]].Mode == ModeButton.ChangeMenState) {
						DesignProcess ();
						if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) {
							GameStat.MenState = AllButtons [Counters [0]].SetMenState;
						}
					}
					// LoadLevel loads the scene at once, without the countdown. CallMess needs
					// ObjectToCall set; BuyItem passes ItemToBuy to the Purchaser on
					// Purchaser.StoreObject.
					if (AllButtons [Counters [0]].Mode == ModeButton.CallMess || AllButtons [Counters [0]].Mode == ModeButton.LoadLevel || AllButtons [Counters [0]].Mode == ModeButton.QuitApp
							 || AllButtons [Counters [0]].Mode == ModeButton.BuyItem) {
						DesignProcess ();
						if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) {
							if (AllButtons [Counters [0]].Mode == ModeButton.CallMess) {
									AllButtons [Counters [0]].ObjectToCall.SendMessage (AllButtons [Counters [0]].MessToCall);
							}
							if (AllButtons [Counters [0]].Mode == ModeButton.LoadLevel) {
								SceneManager.LoadScene (AllButtons [Counters [0]].LoadLevelName);
							}
							if (AllButtons [Counters [0]].Mode == ModeButton.QuitApp) {
									Application.Quit ();
							}
							if(AllButtons [Counters [0]].Mode == ModeButton.BuyItem) {
									Purchaser.StoreObject.GetComponent<Purchaser>().BuyNonConsumable(AllButtons [Counters [0]].ItemToBuy);
							}
						}
					}
					// OpenURL takes its address from LoadLevelName and, like NoClick, uses the
					// green style; NoClick is drawn as a button but does nothing on a click.
					if (AllButtons [Counters [0]].Mode == ModeButton.OpenURL) {
						DesignProcess ();
						if (GUI.Button (ButtonRect, ButtionShow, ButtonStyleGreen)) {
							Application.OpenURL(AllButtons [Counters [0]].LoadLevelName);
						}
					}
					if(AllButtons [Counters [0]].Mode == ModeButton.NoClick) {
						DesignProcess ();
						if (GUI.Button (ButtonRect, ButtionShow, ButtonStyleGreen)) {
							
						}
					}
					// Skips DesignProcess and draws its own bar starting 60% across the button,
					// Size.x times (0.1 + sensitivity/10) wide, so sensitivity 3 gives 0.4. Clicks
					// step 1, 1.5, 2, 2.5, 3, then back to 1, and store the value under the
					// PlayerPrefs key Sens.
					if(AllButtons [Counters [0]].Mode == ModeButton.Settings) {
							GLBox.UILine(AllButtons[Counters[0]].Position.x+AllButtons[Counters[0]].Size.x*0.6f, 1f-
						AllButtons[Counters[0]].Position.y,
						AllButtons[Counters[0]].Size.x*(0.1f+GameStat.ContrlSensetinity/10), 
						-AllButtons[Counters[0]].Size.y, Color.white);
							// Left alignment stays on the shared ButtonStyle until a ThreeStripes
							// or Button design resets it.
							ButtonStyle.alignment = TextAnchor.MiddleLeft;
							if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) {
								if(AllButtons [Counters [0]].Value == Setup.Sensitive){
									if(GameStat.ContrlSensetinity < 3){
										GameStat.ContrlSensetinity += 0.5f;
									} else {
										GameStat.ContrlSensetinity = 1;
									}
									PlayerPrefs.SetFloat ("Sens", GameStat.ContrlSensetinity);
								}
							}
						}
				}
			}
	}
}
