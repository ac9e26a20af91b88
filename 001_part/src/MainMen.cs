/*
 * Draws the main menu with Unity's immediate-mode GUI and switches between its screens through the
 * shared GameStat.MenState value: 1 is the main list and 2 is the language options. Awake loads
 * the top score and picks the starting screen. Update rebuilds every button rectangle from the
 * current screen size about every 21 frames and counts down a key-press delay. OnGUI draws the
 * buttons for the current state and acts on clicks and Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public enum MenM {Normal,OnlyLevelChoice} 
public class MainMen: MonoBehaviour {
public MenM MenMode;
public bool UseCustomNewGame;
public bool UseCustomSaveLoad;
public bool ShowTopScore;

public bool OptionsOn = true;
private int PressDelay;
static public int ItemInList; //То что по умолчанию

public GUIStyle LargeMen; //Стили GUI



private Rect OptionsR;
private Rect ExitR;
private Rect TitleR;
private Rect MedMenR;
private Rect MedMen_1R;
private Rect LeftMen_Up;
private Rect RightMen_Up;
private Rect LeftMen_Mid;
private Rect RightMen_Mid;
private Rect LeftArr;
private Rect RightArr;
private Rect StarR;

private Rect LevelChoise;
private float LevelChoiseX;
private float LevelChoiseY;
private string NG = "";
/// <summary>
/// Shared button rectangles: 0 is the score label, 1 is the new/start game button and 2 is the load
/// button.
/// </summary>
static public Rect[] RectContainer = new Rect[3]; 
/// <summary>
/// Running vertical position, as a fraction of screen height, that Update uses to stack the
/// right-hand buttons one below another.
/// </summary>
static public float MenHight;
private int Count;

public void Awake(){
    // Uses whichever of the two stored top-score keys is larger.
    if(PlayerPrefs.GetInt("TopScore0") > PlayerPrefs.GetInt("TopScore")) GameStat.TopScore[0] = PlayerPrefs.GetInt("TopScore0");
    else GameStat.TopScore[0] = PlayerPrefs.GetInt("TopScore");
    // OnlyLevelChoice opens on state 70 instead of the main list.
    if(MenMode == MenM.OnlyLevelChoice) GameStat.MenState = 70;
    else GameStat.MenState = 1;
}


public void Update(){

    // Count runs from 20 down to 0, so the layout is rebuilt on one frame in 21 and follows
    // changes in screen size.
    if(Count > 0) Count--;
    else{
        Count = 20;
        // The font is 20% of screen height, so on a 1080-pixel screen it is 216 pixels.
        LargeMen.fontSize = (int)(Screen.height * 0.2f);
        MenHight = 0.3f;
        RectContainer[0] = new Rect(Screen.width *  0f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f);
        RectContainer[1] = new Rect(Screen.width *  0.65f, Screen.height * MenHight, Screen.width * 0.35f, Screen.height * 0.1f);
        MenHight += 0.15f;
        RectContainer[2] = new Rect(Screen.width *  0.65f, Screen.height * MenHight, Screen.width * 0.35f, Screen.height * 0.1f);
        // The load button gets its own slot only when USL is set. With USL, Options sits at 0.6
        // and Exit at 0.75 of the height; without it, Options moves up to 0.45 and Exit to 0.6.
        if(UMStats.USL == true) MenHight += 0.15f;
        OptionsR = new Rect(Screen.width *  0.65f, Screen.height * MenHight, Screen.width * 0.3f, Screen.height * 0.1f);
        MenHight += 0.15f;
        ExitR = new Rect(Screen.width *  0.65f, Screen.height * MenHight, Screen.width * 0.3f, Screen.height * 0.1f);
        MenHight += 0.15f;
        MedMenR = new Rect(Screen.width *  0.3f, Screen.height * 0.4f, Screen.width * 0.3f, Screen.height * 0.1f);
        MedMen_1R = new Rect(Screen.width *  0.3f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.1f);
        LeftMen_Up = new Rect(Screen.width *  0.05f, Screen.height * 0.25f, Screen.width * 0.3f, Screen.height * 0.1f);
        LeftMen_Mid= new Rect(Screen.width *  0.05f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.1f);
        RightMen_Up= new Rect(Screen.width *  0.4f, Screen.height * 0.25f, Screen.width * 0.3f, Screen.height * 0.1f);
        RightMen_Mid= new Rect(Screen.width *  0.4f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.1f);
        LeftArr = new Rect(0, Screen.height * 0.3f, Screen.width * 0.2f, Screen.width * 0.2f);
        RightArr = new Rect(Screen.width * 0.8f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.width * 0.2f);
        TitleR = new Rect(Screen.width *  0.2f, Screen.height * 0.01f, Screen.width * 0.6f, Screen.height * 0.2f);

    }
    // PressDelay is set when Escape leaves the options screen and counts down once per frame.
    // Quitting is allowed only when it reaches 0.
    if(PressDelay != 0) PressDelay--;


}

public void OnGUI () {

GUIStyle IMG = UMStats.IMG;
GUIStyle AMG = UMStats.AMG;



// This button has no click action; it only displays the top score.
if(ShowTopScore == true){
    if (GUI.Button (RectContainer[0], UMLang.Score+":"+GameStat.TopScore[0], IMG)){
    }
}
if(GameStat.MenState == 1){
    // The button reads New Game when USL is set and Start Game otherwise.
    if(UMStats.USL == true) NG = UMLang.NewGame;
    else NG = UMLang.StartGame;

    if(MenMode == MenM.Normal)
    {
        // Without a custom handler the menu starts the new game itself, in the main scene.
        if(UseCustomNewGame == false && GUI.Button (RectContainer[1], NG, AMG)){
            GameStat.NewGame();
            SceneManager.LoadScene(GameStat.MainSceneName);
        }

        if(UMStats.USL == true && UseCustomSaveLoad == false)
        {
            // With SaveSlot 0, the load button is drawn in the IMG style and has no click action.
            // Only SaveSlot 1 makes it load the game.
            if(GameStat.SaveSlot == 0){
                if (GUI.Button (RectContainer[2], UMLang.LoadGame, IMG)){
                }
            }
            if(GameStat.SaveSlot == 1){
                if (GUI.Button (RectContainer[2], UMLang.LoadGame, AMG)){
                    GameStat.MenState = 100;    // 100 - указатель на картытренировку в Game Stat
                    GameStat.LoadGame();
                }
            }

        }
    }
    if (OptionsOn == true && GUI.Button (OptionsR, UMLang.Options, AMG)){
        GameStat.MenState = 2;
    }
    // Escape on the main list quits, but only once PressDelay has run out.
    if (GUI.Button (ExitR, UMLang.Exit, AMG)||Input.GetKeyDown(KeyCode.Escape)){
        if(PressDelay == 0) Application.Quit();
    }
}

if(GameStat.MenState == 2) {
    if (GUI.Button (LeftMen_Up, UMLang.LangTe, IMG)){
    }
    if(GameStat.Lang == 0) {
        if (GUI.Button (RightMen_Up, UMLang.English,AMG)){
            GameStat.Lang = 1;
        }
    }
    if(GameStat.Lang == 1) {
        if (GUI.Button (RightMen_Up, UMLang.Russian,AMG)){
            GameStat.Lang = 0;
        }
    }
}

// This check comes after the main-list block. Escape therefore switches back to state 1 without
// also quitting in the same GUI pass. PressDelay then blocks later passes in the same frame, where
// Escape still reads as pressed.
if(GameStat.MenState == 2)if (GUI.Button (ExitR, UMLang.Back, AMG)||Input.GetKeyDown(KeyCode.Escape)){
    GameStat.MenState = 1;
    PressDelay = 10;
}
}



public void Main(){
}
}
