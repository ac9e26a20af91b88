/*
 * Draws a stat box with a background, an icon and a number whenever GameStat.MenState equals one
 * of the values in ShowAtStat. Start lays out the box from the InsertX and InsertY screen
 * fractions. The number shown is whatever was last passed to GetVal.
 */
using UnityEngine;

public class StatShow : MonoBehaviour {

public Texture2D BackGround;
public Texture2D ResToShow;
private Rect[] StatRect = new Rect[10];
public int[] ShowAtStat = new int[10];
public float InsertX;
public float InsertY;
public GUIStyle FontSt;

private int ThisVal;

public void Start(){
    // The rectangles for the box, number and icon are all offsets from the InsertX and InsertY
    // fractions of the screen. Widths and heights scale with screen width.
    StatRect[0] = new Rect(Screen.width * InsertX,Screen.height * InsertY,Screen.width * 0.3f,Screen.width * 0.15f);
    StatRect[1] = new Rect(Screen.width * (InsertX + 0.15f),Screen.height * (InsertY + 0.036f),Screen.width * 0.1f,Screen.width * 0.03f);
    StatRect[2] = new Rect(Screen.width * (InsertX + 0.025f),Screen.height * (InsertY + 0.012f),Screen.width * 0.11f,Screen.width * 0.11f);
FontSt.fontSize = (int)(Screen.height * 0.025f);
}

public void OnGUI(){
// All ten entries are checked, and unset entries are 0. The box therefore also shows when MenState
// is 0, unless all ten entries are set to other values.
if(ShowAtStat[0] == GameStat.MenState || ShowAtStat[1] == GameStat.MenState || ShowAtStat[2] == GameStat.MenState ||
ShowAtStat[3] == GameStat.MenState || ShowAtStat[4] == GameStat.MenState || ShowAtStat[5] == GameStat.MenState ||
ShowAtStat[6] == GameStat.MenState || ShowAtStat[7] == GameStat.MenState || ShowAtStat[8] == GameStat.MenState ||
ShowAtStat[9] == GameStat.MenState){

    GUI.DrawTexture(StatRect[0],BackGround);
    GUI.Label(StatRect[1],""+ThisVal, FontSt);
    GUI.DrawTexture(StatRect[2],ResToShow);
	
}

}

/// <summary>
/// Other code pushes the value in here. Until then, ThisVal stays 0.
/// </summary>
public void GetVal(int GetValI){
ThisVal = GetValI;
}



public void Main () {

}
}
