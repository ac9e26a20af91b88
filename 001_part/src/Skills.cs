/*
 * Shows a character button in the corner during play. When the button is clicked, it opens a
 * framed stats panel. The shared Shown flag holds whether the panel is open, and Escape closes it.
 * Start copies styles and textures from UMStats and lays out the rectangles from the screen size.
 */
using UnityEngine;

public class Skills : MonoBehaviour {


/// <summary>
/// Static and counted down once per frame, so it is shared by all instances. The button ignores
/// clicks until it reaches 0.
/// </summary>
static public int PressDelay = 10;

static public GUIStyle LocalMen;
static public bool Shown;
private Rect SkMenR;
private Rect SkButtonR;
private Texture2D CharacterButton;
public Texture2D CharacterPortrait;
private Texture2D Ramka;
private Rect RamkaR;
static public GUIStyle EmptyGUI;

public void Start(){
    LocalMen = UMStats.LLO;
    CharacterButton  = UMStats.BPc;
    EmptyGUI = UMStats.EGUI;
    Ramka = UMStats.RTe;


    SkMenR = new Rect(Screen.width * 0.1f,Screen.height * 0.15f,Screen.width * 0.8f,Screen.height * 0.1f);
    SkButtonR = new Rect(Screen.width * 0.01f,Screen.height * 0.15f,Screen.width * 0.1f,Screen.width * 0.1f);
    RamkaR = new Rect(Screen.width * 0.02f,Screen.height * 0.1f,Screen.width * 0.98f,Screen.height * 0.9f);
}

public void Update(){
    if(PressDelay > 0) PressDelay--;

    if(Shown == true) {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Shown = false;
            // Closing the panel also sets the time scale back to 1 and writes the same value to
            // GameStat.TimeStat.
            Time.timeScale = 1;
            GameStat.TimeStat = 1;
        }
    }

}


public void OnGUI()
{

    if(GameStat.Showing == false){
        if(GameStat.ConvState == 0)
        {
            // The button is shown only while time is running, no conversation is active (ConvState
            // 0) and the panel is closed.
            if(Time.timeScale != 0) if(Shown == false)
            {
                GUI.DrawTexture(SkButtonR,CharacterButton);
                GUI.DrawTexture(SkButtonR,CharacterPortrait);
                if (GUI.Button (SkButtonR, "", EmptyGUI)&&PressDelay == 0) ShowSk();
            }
        }

        if(Shown == true)
        {
            GUI.DrawTexture(RamkaR,Ramka);
            // This button has no click action; it only shows the Stats caption.
            if (GUI.Button (SkMenR, UMLang.Stats, LocalMen)){
            }
        }
    }
}

static public void ShowSk(){
// Opening the panel clears any conversation state.
GameStat.ConvState = 0;
Shown = true;
}

public void Main(){
}
}
