using UnityEngine;
using UnityEngine.SceneManagement;



[System.Serializable]
public class UniButton : MonoBehaviour {
 
 /// <summary>
 /// Sets GUI.depth in OnGUI. A lower value draws on top.
 /// </summary>
 public int GUILevel=2;
 public float ButtonWidth; // in screen percent ( for common using and for command or byer/seller )
 public float ButtonHigh;
 public GUIStyle ButtonStyle; 
 private Rect ButtonRect;
 private float XRect;
 public string ButtonName=""; 
 public string ButtonNameLang_1=""; 
 private string ButtionShow=""; 
 public float InsertButtonWidth;
 public float InsertButtonHigh;

 /// <summary>
 /// Shown when MenState equals this value, unless a DoNotDisappear flag widens the match to
 /// greater-or-equal, less-or-equal, or any state.
 /// </summary>
 public int AppearIfMenuStatus; // -1 for show any
 public int MenuStatusIfPressed; // -1 for just closing menu
 public int ConvStatusIfPressed=-1; // state of dialog
 public int AdditionalParameter; // for mode Command, set number of active command
 public string HTTPOrScene=""; // if Mode ==2 or Mode ==3 ( scene to load or web page )
 public bool DoNotDisappearIfMore; // sometimes button shoud not disspear if Window status is more than 0 ( for dialogs )
 public bool DoNotDisappearIfLess;
 public Md Mode;
 public AMd AppiarFrom=AMd.Left;
 public float TextSize=0.9f;
 /// <summary>
 /// Both sizes are scaled by the screen height, so the button stays square on any aspect ratio.
 /// WidthInsteadHigh scales both by the width instead.
 /// </summary>
 public bool HighInsteadWidth; // to create square buttons using one parametr
 public bool WidthInsteadHigh;
 private float XRectStart;
 private int TimerOPT=5; // to reduce refreshing
 
/// <summary>
/// Indexed by GameStat.Lang, so the array needs an entry for each language code in use.
/// </summary>
public Texture2D[] LocalizedPic=new Texture2D[2]; // pictures on startup gui
public string[] LocalizedLink=new string[2]; // links on startup gui

public GameObject ObjectToSend;// this object ( responder )  will send  onpress to other

public void Start()
{
	// Sets the off-screen start for the slide-in: past the right edge, or one button width past
	// the left edge. NotMoving starts at its final x.
	if (AppiarFrom==AMd.Right)
	XRectStart=1;
	if (AppiarFrom==AMd.Left)
	XRectStart=0-ButtonWidth;
	if (AppiarFrom==AMd.NotMoving)
	XRectStart=InsertButtonWidth;
	
	XRect=XRectStart;
}


public void Update () 
{

	if (HighInsteadWidth==false && WidthInsteadHigh==false)
	ButtonRect = new Rect ((Screen.width * XRect), Screen.height * InsertButtonHigh, Screen.width * ButtonWidth, Screen.height * ButtonHigh);	
	if (HighInsteadWidth==true)
	ButtonRect = new Rect ((Screen.width * XRect), Screen.height * InsertButtonHigh, Screen.height * ButtonWidth, Screen.height * ButtonHigh);	
	if (WidthInsteadHigh==true)
	ButtonRect = new Rect ((Screen.width * XRect), Screen.height * InsertButtonHigh, Screen.width * ButtonWidth, Screen.width * ButtonHigh);	
	
	
	
	if (TimerOPT!=0)
	TimerOPT--;
	else
	{
	// refresh stylw
	TimerOPT=5;
	
	
	
	// The label is chosen only on refresh, so a new Lang or ShowVal text appears within 6 frames.
	if (GameStat.Lang==0)
	ButtionShow=ButtonName;
		
	if (GameStat.Lang==1)
	ButtionShow=ButtonNameLang_1;
	
	// Font size is a fraction of the button height. For example, on a 1000 px screen with
	// ButtonHigh 0.1 and TextSize 0.9 the size is 90.
	ButtonStyle.fontSize= (int)(Screen.height*(ButtonHigh*TextSize));
	
	
	}
	
	



}

public void OnGUI () 
{
if (GameStat.NoInterface==0)
{
GUI.depth=GUILevel;

// no disappear
if (DoNotDisappearIfMore==false && DoNotDisappearIfLess==false)
{
// A hidden button goes back to its start x, so it slides in again the next time it is shown.
if (GameStat.MenState==AppearIfMenuStatus)
    HandleButton();
else
    XRect=XRectStart;
}

// do not disappear if more
if (DoNotDisappearIfMore==true && DoNotDisappearIfLess==false)
{
if (GameStat.MenState>=AppearIfMenuStatus)
    HandleButton();
else
    XRect=XRectStart;
}

// do not disappear if less
if (DoNotDisappearIfLess==true && DoNotDisappearIfMore==false)
{
if (GameStat.MenState<=AppearIfMenuStatus)
    HandleButton();
else
    XRect=XRectStart;
}

// doesn't disppear anyway
if (DoNotDisappearIfLess==true && DoNotDisappearIfMore==true)
HandleButton();
}
}



public void ShowVal(string lang1, string lang2)
{
ButtonName=lang1;
ButtonNameLang_1=lang2;
}


public void ShowVal(string lang)
{
ButtonName=lang;
ButtonNameLang_1=lang;
}


public void ShowVal(int lang1, int lang2) // special for command and bying/selling buttons
{
ButtonName=lang1+"";
ButtonNameLang_1=lang2+"";
}

public void HandleButton()
{
	if (AppiarFrom!=AMd.NotMoving)
	XRect= Mathf.Lerp (XRect, InsertButtonWidth, (1*Time.fixedDeltaTime)); // apearing from left


	if (GUI.Button (ButtonRect, ButtionShow, ButtonStyle)) // button pressed
	{
	
			if (Mode==Md.Button)
			{
			GameStat.MenState=MenuStatusIfPressed; // switch menu
			if (ConvStatusIfPressed!=-1)
			GameStat.ConvState=ConvStatusIfPressed;
			// 0 means no submenu change, so 0 can never be set as a SubMenState.
			if (AdditionalParameter!=0)
			GameStat.SubMenState=AdditionalParameter;
			} // END Button
			
			if (Mode==Md.Link) // web link
			Application.OpenURL(HTTPOrScene);
	
			if (Mode==Md.LocalizedLink) // web link
			Application.OpenURL(LocalizedLink[GameStat.Lang]);
			
			
			if (Mode==Md.LoadScene) // load Unity scene
			SceneManager.LoadScene(HTTPOrScene);
			
			if (Mode==Md.NewGame) // new game, then the main scene
			{ GameStat.NewGame(); SceneManager.LoadScene(GameStat.MainSceneName); }
			
			if (Mode==Md.SendMessage) // send some messsage to player
		    ObjectToSend.SendMessage(HTTPOrScene);
			
			if (Mode==Md.QuitApp) // quit app
			Application.Quit();
		

	
	}

	// The picture is drawn after the button so that it covers the label.
	if (LocalizedPic[GameStat.Lang]!=null)
    GUI.DrawTexture(ButtonRect, LocalizedPic[GameStat.Lang]);	  
	

	if (Mode==Md.Score)
	{
	ButtonName=CoinsHandler.CurScore+"";
	ButtonNameLang_1=CoinsHandler.CurScore+"";
	}
	
}
}
