/*
 * Runs the dialog and buy/sell overlays and per-frame game housekeeping. Awake copies inspector
 * settings into static fields and GameStat, maps the platform choice to a number and builds the
 * dialog style; Start then shows the full or demo object. Update counts down the shared timers,
 * toggles the interface with N, saves once when flagged, raises the level when experience
 * suffices, resizes fonts and handles Escape. OnGUI draws either the dialog box with numbered
 * answers or the four-item buy/sell list from GameStat.DialogTexts, and routes each press as a
 * message to GameStat.DialogRespondObject.
 */
using UnityEngine;


/// <summary>
/// Chooses when the first automatic save happens; only SaveFirstCharacter is acted on here, and
/// only when GameStat.PlayerRole is 1 in Awake.
/// </summary>
public enum SaveGS
{
    SaveFirstCharacter,
    SaveFirstLocation
}

[System.Serializable]
public class UMStats : MonoBehaviour {
public string MainSceneName=""; 
public string MainMenuName=""; 
public bool UsingSaveLoad=true;
public bool BackAndExit; // use android back button to exit

public TargPlat TargetPlatform;

[System.NonSerialized]
public static int BackTimer; // if hit too fast app will close
public Texture2D RamTexture; // main texture
/// <summary>
/// These static copies, like the other NonSerialized statics below, are set from the inspector
/// fields in Awake and read through the class.
/// </summary>
[System.NonSerialized]
public static Texture2D RTe;
public Texture2D GearPic; // for loading
[System.NonSerialized]
public static Texture2D GPc;
public Texture2D ButtonPic; // for buttons
[System.NonSerialized]
public static Texture2D BPc;

// for drawing menu
public GUIStyle LargeLetters; 
[System.NonSerialized]
public static GUIStyle LLO;

public GUIStyle SmallWhiteLetters; 
[System.NonSerialized]
public static GUIStyle SWLO;

public GUIStyle InactiveMenGUI; 
[System.NonSerialized]
public static GUIStyle IMG;
public GUIStyle ActiveMenGUI; 
[System.NonSerialized]
public static GUIStyle AMG;

public Font DialogFont;
public GameObject[] FullAndDemo = new GameObject[2]; // first non-demo, second for demo

[HideInInspector]  
public GUIStyle EmptyGUI;
/// <summary>
/// Frames left before the next font resize; it starts at 0, so the first Update resizes at once.
/// </summary>
private int Count;
[System.NonSerialized]
public static GUIStyle EGUI;

/// <summary>
/// Created in Awake if absent; OnGUI rewrites its size and alignment for whichever overlay it
/// draws.
/// </summary>
[HideInInspector]  
public GUIStyle DialogGUI;


public SaveGS SaveGameAtStart; // to save game when player create character (for resumeing game before 1 location)
private bool SaveTrigger; // trigger for saving game

private Rect FontRect; // for dialog
private Rect TextR; // for dialog
/// <summary>
/// Shared by both overlays: CalculateRects fills all five slots for the dialog, CalculateSmallRects
/// overwrites only the first four for buy/sell.
/// </summary>
private Rect[] ButtonRect = new Rect[5]; // for dialog
private Rect[] MobileButtonRect = new Rect[5]; // for dialog 
/// <summary>
/// Screen fractions passed to GLBox.UI3Button for the five touch buttons, set in CalculateRects.
/// </summary>
private Vector2[] MobileButtonPositon = new Vector2[5]; 






/// <summary>
/// Set only through SetDialog and cleared by Update whenever ConvState is 0.
/// </summary>
[System.NonSerialized]
public static bool PlayerCanLeave; // player can leave dialog with fith button
[System.NonSerialized]
public static string MMN=""; // link to MainMenuName
[System.NonSerialized]
public static bool USL=true; // link to UsingSaveLoad


/// <summary>
/// Awake runs before any Start in the loaded scene, so the statics and GameStat values set here are
/// in place when other components start; ConvState 0 means no dialog is open.
/// </summary>
public void Awake()
{
GameStat.ConvState=0;

// Platform numbers: GooglePlay 0, Amazon 1, WindowsUni 2, WebAll 3, WebY8 4, WebKong 5; any other
// choice keeps the previous value.
if (TargetPlatform==TargPlat.GooglePlay)
GameStat.TargPlatform=0;
if (TargetPlatform==TargPlat.Amazon)
GameStat.TargPlatform=1;
if (TargetPlatform==TargPlat.WindowsUni)
GameStat.TargPlatform=2;
if (TargetPlatform==TargPlat.WebAll)
GameStat.TargPlatform=3;
if (TargetPlatform==TargPlat.WebY8)
GameStat.TargPlatform=4;
if (TargetPlatform==TargPlat.WebKong)
GameStat.TargPlatform=5;

USL=UsingSaveLoad;
BPc=ButtonPic;
RTe=RamTexture;
GPc=GearPic;
AMG=ActiveMenGUI;
MMN=MainMenuName;
IMG=InactiveMenGUI;
SWLO=SmallWhiteLetters;
EGUI=EmptyGUI;
LLO=LargeLetters;


GameStat.MainSceneName=MainSceneName;


if (DialogGUI==null)
DialogGUI=new GUIStyle();

DialogGUI.wordWrap=true;
// Size is 4% of screen height, truncated: at 1080 pixels, 43.2 becomes 43.
DialogGUI.fontSize=(int)((Screen.height)*0.04f);
DialogGUI.normal.textColor=Color.white;

// The save is only flagged here and runs in the first Update, after all Awake and Start calls.
if (SaveGameAtStart==SaveGS.SaveFirstCharacter && GameStat.PlayerRole==1)
SaveTrigger=true;




}

/// <summary>
/// Relies on Awake having created DialogGUI before the font is assigned.
/// </summary>
public void Start()
{

DialogGUI.font=DialogFont; // assign dialog font

// Demo mode shows the second object and hides the first, full mode the reverse; empty slots are
// skipped.
if (GameStat.Demo==true)
{
    if (FullAndDemo[0]!=null)
    FullAndDemo[0].SetActive(false);
    
    if (FullAndDemo[1]!=null)
    FullAndDemo[1].SetActive(true);
}
else
{
    if (FullAndDemo[0]!=null)
    FullAndDemo[0].SetActive(true);
    
    if (FullAndDemo[1]!=null)
    FullAndDemo[1].SetActive(false);
}

GameStat.NoInterface=0; // reset no interface state
}

public void Update ()
{
    // allow hide interface
    if (Input.GetKeyDown("n"))
    {
        // Any nonzero value returns to 0 and 0 becomes 1; UniButton draws only while it is 0.
        if (GameStat.NoInterface!=0)
        GameStat.NoInterface=0;
        else
        GameStat.NoInterface=1;    
    }
    
    // to reduce buttons action frequency
    if (GameStat.TimerCon>0)
    GameStat.TimerCon--;

    // The leave button a ReplyAndAnswers node offers through SetDialog ends with that dialog.
    if (GameStat.ConvState==0)
    PlayerCanLeave=false;
    
    
    
    // Lowered before the Escape check below, so the wait after a press is exactly 10 frames.
    if (BackTimer>0)
    BackTimer--;

	// The flag is cleared right after saving, so the save happens once per scene load.
	if (SaveTrigger==true)
	{
	GameStat.SaveGame();
	SaveTrigger=false;
	}

	// if health is dempleted - then death
	if (GameStat.PlayerCarHP==0)
	GameStat.PlayerHP=0;
	// NextLevel is called at most once per Update.
	if (GameStat.CurrentExp>=GameStat.ExpToNextLevel)
	GameStat.NextLevel();

	// resize GUIStyles every 20 frames
	
	if (Count>0)
	Count--;
	else
	{
	// Count is reset to 20 and lowered once per frame, so the resize runs on every 21st Update.
	Count=20;

		// Sizes scale with screen height: large 20%, menu 9%, small 5%; at 720 pixels they come to
		// 144, 64 and 36.
		LLO.fontSize=(int)((Screen.height)*0.2f);
		IMG.fontSize=(int)((Screen.height)*0.09f);
		AMG.fontSize=(int)((Screen.height)*0.09f);
		SWLO.fontSize=(int)((Screen.height)*0.05f);
		
	
	}


	if (BackAndExit==true)
	{
		// From menu state 0 Escape quits; from any positive state or -1 it returns to state 0, so
		// the first press goes back and a later press quits.
		if(Input.GetKey(KeyCode.Escape) && BackTimer==0) 
		{
		BackTimer=10;
			if (GameStat.MenState==0)
			Application.Quit();
			
		if (GameStat.MenState>0 || GameStat.MenState==-1)
		GameStat.MenState=0;
			
		 }
	
	}
	
}



/// <summary>
/// IMGUI calls OnGUI several times per frame, for layout and repaint among others, so rects and
/// font sizes are recomputed on each call.
/// </summary>
public void OnGUI ()
{
// ShowItem false draws the dialog only while ConvState is nonzero; ShowItem true draws the
// buy/sell list whatever ConvState is.
if (GameStat.ShowItem==false) // Dialog
{
    if (GameStat.ConvState!=0) // show dialog 
    { 
    CalculateRects();
    DialogGUI.fontSize=Mathf.RoundToInt(Screen.height*0.04f);
    DialogGUI.alignment=TextAnchor.MiddleLeft;
    GUI.DrawTexture(FontRect, RamTexture);   
    // Slot 0 of DialogTexts is the prompt; slots 1 to 4 are the answers drawn by DrawButtons.
    GUI.Label (TextR, GameStat.DialogTexts[0], DialogGUI);
    DrawButtons();
    }
}
else // Buy/Sell 
{
    CalculateSmallRects();
    // The buy/sell list uses a larger font, 9% of height, centred in each button.
    DialogGUI.fontSize=Mathf.RoundToInt(Screen.height*0.09f);
    DialogGUI.alignment=TextAnchor.MiddleCenter;
    DrawSmallButtons();
}    
    

}

public static void SetShowItem()
{
}

/// <summary>
/// Sets whether the fifth, leave button is drawn; Update clears it once ConvState is 0.
/// </summary>
public static void SetDialog(bool PlayerCanL)
{
PlayerCanLeave=PlayerCanL;
}



	public void CalculateSmallRects () 
	{
	// Four buttons stacked at the left edge, 23% wide and 15% of height apart: at 1000 pixels high
	// they start at y 200, 350, 500 and 650.
	ButtonRect[0]= new Rect(Screen.width*0.01f, Screen.height*0.2f, Screen.width*0.23f, Screen.height*0.1f);
	ButtonRect[1]= new Rect(Screen.width*0.01f, Screen.height*0.35f, Screen.width*0.23f, Screen.height*0.1f);
	ButtonRect[2]= new Rect(Screen.width*0.01f, Screen.height*0.5f, Screen.width*0.23f, Screen.height*0.1f);
	ButtonRect[3]= new Rect(Screen.width*0.01f, Screen.height*0.65f, Screen.width*0.23f, Screen.height*0.1f);
	}

	public void CalculateRects () 
	{
	// The dialog fills the bottom 30% of the screen; answers 1 and 2 sit in the left half and 3
	// and 4 in the right, on rows at 79% and 86%, with the leave button at the lower right.
	FontRect = new Rect (Screen.width * 0, Screen.height * 0.7f, Screen.width * 1, Screen.height * 0.3f);

	TextR= new Rect(Screen.width*0.05f, Screen.height*0.7f, Screen.width*0.85f, Screen.height*0.1f);
	ButtonRect[0]= new Rect(Screen.width*0.05f, Screen.height*0.79f, Screen.width*0.45f, Screen.height*0.1f);
	ButtonRect[1]= new Rect(Screen.width*0.05f, Screen.height*0.86f, Screen.width*0.45f, Screen.height*0.1f);
	ButtonRect[2]= new Rect(Screen.width*0.5f, Screen.height*0.79f, Screen.width*0.45f, Screen.height*0.1f);
	ButtonRect[3]= new Rect(Screen.width*0.5f, Screen.height*0.86f, Screen.width*0.45f, Screen.height*0.1f);
	ButtonRect[4]= new Rect(Screen.width*0.7f, Screen.height*0.90f, Screen.width*0.30f, Screen.height*0.1f);


	// Five touch buttons in a row at 55% of height, each 10% of the width, starting 15% of the
	// width apart.
	MobileButtonRect[0]= new Rect(Screen.width*0.05f, Screen.height*0.55f, Screen.width*0.1f, Screen.height*0.15f);
	MobileButtonRect[1]= new Rect(Screen.width*0.2f, Screen.height*0.55f, Screen.width*0.1f, Screen.height*0.15f);
	MobileButtonRect[2]= new Rect(Screen.width*0.35f, Screen.height*0.55f, Screen.width*0.1f, Screen.height*0.15f);
	MobileButtonRect[3]= new Rect(Screen.width*0.5f, Screen.height*0.55f, Screen.width*0.1f, Screen.height*0.15f);
	MobileButtonRect[4]= new Rect(Screen.width*0.65f, Screen.height*0.55f, Screen.width*0.1f, Screen.height*0.15f);
	MobileButtonPositon[0].x=0.05f; MobileButtonPositon[0].y=0.3f;
	MobileButtonPositon[1].x=0.2f; MobileButtonPositon[1].y=0.3f;
	MobileButtonPositon[2].x=0.35f; MobileButtonPositon[2].y=0.3f;
	MobileButtonPositon[3].x=0.5f; MobileButtonPositon[3].y=0.3f;
	MobileButtonPositon[4].x=0.65f; MobileButtonPositon[4].y=0.3f;

	}



	/// <summary>
	/// Each nonempty DialogTexts slot 1 to 4 becomes a button sending GetAction with a zero-based
	/// index, so slot 1 sends 0, while DrawButtons sends CheckPa numbered from 1.
	/// </summary>
	public void DrawSmallButtons () 
{



// These number keys are not held back by TimerCon, unlike the dialog keys; they are read in the
// repaint pass alone, so a press acts once.
if (GameStat.DialogTexts[1]!="")
{ 
GUI.DrawTexture(ButtonRect[0], RamTexture);
if (GUI.Button (ButtonRect[0], "1."+GameStat.DialogTexts[1], DialogGUI)) 
GameStat.DialogRespondObject.SendMessage("GetAction",0);

if (Input.GetKeyDown(KeyCode.Alpha1) && Event.current.type == EventType.Repaint)
GameStat.DialogRespondObject.SendMessage("GetAction",0);
}

if (GameStat.DialogTexts[2]!="")
{ 
GUI.DrawTexture(ButtonRect[1], RamTexture);
if (GUI.Button (ButtonRect[1],  "2."+GameStat.DialogTexts[2], DialogGUI)) 
GameStat.DialogRespondObject.SendMessage("GetAction",1);

if (Input.GetKeyDown(KeyCode.Alpha2) && Event.current.type == EventType.Repaint)
GameStat.DialogRespondObject.SendMessage("GetAction",1);
}

if (GameStat.DialogTexts[3]!="")
{ 
GUI.DrawTexture(ButtonRect[2], RamTexture);
if (GUI.Button (ButtonRect[2],  "3."+GameStat.DialogTexts[3], DialogGUI)) 
GameStat.DialogRespondObject.SendMessage("GetAction",2);

if (Input.GetKeyDown(KeyCode.Alpha3) && Event.current.type == EventType.Repaint)
GameStat.DialogRespondObject.SendMessage("GetAction",2);
}

if (GameStat.DialogTexts[4]!="")
{ 
GUI.DrawTexture(ButtonRect[3], RamTexture);
if (GUI.Button (ButtonRect[3],  "4."+GameStat.DialogTexts[4], DialogGUI)) 
GameStat.DialogRespondObject.SendMessage("GetAction",3);

if (Input.GetKeyDown(KeyCode.Alpha4) && Event.current.type == EventType.Repaint)
GameStat.DialogRespondObject.SendMessage("GetAction",3);
}

}


	

	/// <summary>
	/// An answer slot holding "nan" or an empty string is unused, which hides both its button and
	/// its number key. Clicks act at any time, but the number keys act only while TimerCon is 0.
	/// </summary>
	public void DrawButtons () 
	{
	if (GameStat.DialogTexts[1]!="nan" && GameStat.DialogTexts[1]!="")
	{ 
	
		// CheckPa gets the answer number as shown on screen, 1 to 4.
		if (GUI.Button (ButtonRect[0], "1. "+GameStat.DialogTexts[1], DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",1);
		if (Input.GetKeyDown(KeyCode.Alpha1) && GameStat.TimerCon==0)
		GameStat.DialogRespondObject.SendMessage("CheckPa",1);

	}
	
	if (GameStat.DialogTexts[2]!="nan" && GameStat.DialogTexts[2]!="")
	{ 
		if (GUI.Button (ButtonRect[1],  "2. "+GameStat.DialogTexts[2], DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",2);
   		if (Input.GetKeyDown(KeyCode.Alpha2) && GameStat.TimerCon==0)
		GameStat.DialogRespondObject.SendMessage("CheckPa",2);
	}
	
	if (GameStat.DialogTexts[3]!="nan" && GameStat.DialogTexts[3]!="")
	{ 
		if (GUI.Button (ButtonRect[2],  "3. "+GameStat.DialogTexts[3], DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",3);
		if (Input.GetKeyDown(KeyCode.Alpha3) && GameStat.TimerCon==0)
		GameStat.DialogRespondObject.SendMessage("CheckPa",3);
	}
	
	
	if (GameStat.DialogTexts[4]!="nan" && GameStat.DialogTexts[4]!="")
	{ 
		if (GUI.Button (ButtonRect[3],  "4. "+GameStat.DialogTexts[4], DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",4);

		if (Input.GetKeyDown(KeyCode.Alpha4) && GameStat.TimerCon==0)
		GameStat.DialogRespondObject.SendMessage("CheckPa",4);

	}
	

	


	// +++++++++++++++++++++++++ Area for leave button ++++++++++++++++++++++++++++++++

	if (PlayerCanLeave==true)
	{
	
		// Only a ReplyAndAnswers node offers the leave button, which calls that node directly.
		if (GUI.Button (ButtonRect[4], "5. "+UMLang.LeaveT, DialogGUI)) 
			(GameStat.DialogRespondObject.GetComponent(typeof(ReplyAndAnswers))as ReplyAndAnswers).CheckPa(5);
			
		// Key 5 follows the same TimerCon rule as keys 1 to 4.
		if (Input.GetKeyDown(KeyCode.Alpha5) && GameStat.TimerCon==0)
			(GameStat.DialogRespondObject.GetComponent(typeof(ReplyAndAnswers))as ReplyAndAnswers).CheckPa(5);
			
	}
	// +++++++++++++++++++++++++ END Area for leave button ++++++++++++++++++++++++++++++++

	
	
	

	
// area for mobile buttons	
	DialogGUI.alignment=TextAnchor.MiddleCenter;
	
	// The touch buttons are drawn only while TimerCon is 0, so they disappear for as long as the
	// cooldown runs, while the text buttons above stay.
	if (GameStat.TimerCon==0) // reduce even calling
	{
		if (GameStat.DialogTexts[1]!="nan" && GameStat.DialogTexts[1]!="")
		{ 
			// GLBox.UI3Button draws at the stored fractions before the GUI.Button for the same
			// slot.
			GLBox.UI3Button(MobileButtonPositon[0].x, MobileButtonPositon[0].y);
			if (GUI.Button (MobileButtonRect[0], "1", DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",1); 
		}
		
		if (GameStat.DialogTexts[2]!="nan" && GameStat.DialogTexts[2]!="")
		{
			GLBox.UI3Button(MobileButtonPositon[1].x, MobileButtonPositon[1].y);
			if (GUI.Button (MobileButtonRect[1], "2", DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",2); 
		}
		
		if (GameStat.DialogTexts[3]!="nan" && GameStat.DialogTexts[3]!="")
		{ 
			GLBox.UI3Button(MobileButtonPositon[2].x, MobileButtonPositon[2].y);
			if (GUI.Button (MobileButtonRect[2], "3", DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",3); 
		}
		
		if (GameStat.DialogTexts[4]!="nan" && GameStat.DialogTexts[4]!="")
		{ 
			GLBox.UI3Button(MobileButtonPositon[3].x, MobileButtonPositon[3].y);
			if (GUI.Button (MobileButtonRect[3], "4", DialogGUI)) 
			GameStat.DialogRespondObject.SendMessage("CheckPa",4); 
		}
		
		if (PlayerCanLeave==true)
		{ 
			GLBox.UI3Button(MobileButtonPositon[4].x, MobileButtonPositon[4].y);
			if (GUI.Button (MobileButtonRect[4], "5", DialogGUI)) 
			(GameStat.DialogRespondObject.GetComponent(typeof(ReplyAndAnswers))as ReplyAndAnswers).CheckPa(5); 
		}

	}
	
	// END area for mobile buttons	
	
	}



}
