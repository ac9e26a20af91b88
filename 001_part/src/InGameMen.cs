/*
 * Runs the pause menu and the death screen, with GameStat.Showing as the shared switch. While the
 * player has HP, Update counts down a frame debounce and lets Escape toggle the menu through
 * PausePressed. At zero HP, Update forces the screen on. OnGUI then draws either the pause buttons
 * (continue, optional save, exit) or the death screen. GameStat.Pause is called on each toggle, on
 * Continue and on Exit from the pause menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class InGameMen : MonoBehaviour
{
	private int PressDelay;

	private Rect RamMenR;

	private Rect PauseR;

	private Rect ContR;

	private Rect SaveGameR;

	private Rect ExitR;

	public bool InGameSaveOption;

	public GUIStyle MenGUI;

	[NonSerialized]
	public static GUIStyle LargeMen;

	public virtual void Start()
	{
		// Button font is 9% of screen height.
		MenGUI.fontSize = (int)(UnityEngine.Screen.height * 0.09f);
		LargeMen = UMStats.LLO;
		GameStat.Showing = false;
		// The rects are computed once from the screen size at Start and kept until the component
		// starts again.
		RamMenR = new Rect(UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.2f, UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.6f);
		PauseR = new Rect(UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.1f);
		ContR = new Rect(UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.21f, UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.1f);
		SaveGameR = new Rect(UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.32f, UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.1f);
		ExitR = new Rect(UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.66f, UnityEngine.Screen.width * 0.33f, UnityEngine.Screen.height * 0.1f);
	}

	public virtual void Update()
	{
		if (GameStat.PlayerHP > 0)
		{
			// The debounce only counts down while the player is alive.
			if (PressDelay != 0)
			{
				PressDelay--;
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				this.PausePressed();
			}
		}
		else
		{
			// At zero HP, Escape is ignored and the screen stays shown, which switches OnGUI to
			// the death branch.
			GameStat.Showing = true;
		}
	}

	public virtual void PausePressed()
	{
		// Twenty Update frames must pass between toggles, so one Escape press flips the menu only
		// once.
		if (PressDelay == 0)
		{
			PressDelay = 20;
			GameStat.Pause();
			if (!GameStat.Showing)
			{
				GameStat.Showing = true;
			}
			else
			{
				GameStat.Showing = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (GameStat.Showing)
		{
			if (GameStat.PlayerHP > 0)
			{
				GUI.DrawTexture(RamMenR, UMStats.RTe);
				if (GUI.Button(PauseR, UMLang.Pause, LargeMen))
				{
				}
				if (GUI.Button(ContR, UMLang.Continue, MenGUI))
				{
					GameStat.Pause();
					GameStat.Showing = false;
				}
				if (InGameSaveOption && GUI.Button(SaveGameR, UMLang.SaveGame, MenGUI))
				{
					GameStat.SaveGame();
					// If the debounce from the Escape that opened the menu is still running, this
					// call does nothing and the menu stays open.
					this.PausePressed();
				}
				if (GUI.Button(ExitR, UMLang.Exit, MenGUI))
				{
					GameStat.Pause();
					SceneManager.LoadScene(UMStats.MMN);
				}
				// Returning here keeps the death screen from drawing under the live menu.
				return;
			}
			if (GameStat.CurrScore[0] > GameStat.TopScore[0])
			{
				// Runs on every OnGUI call while the death screen shows and the current score
				// beats GameStat.TopScore[0].
				PlayerPrefs.SetInt("TopScore0", GameStat.CurrScore[0]);
			}
			GUI.DrawTexture(RamMenR, UMStats.RTe);
			if (GUI.Button(PauseR, UMLang.Death, LargeMen))
			{
			}
			if (GUI.Button(ExitR, UMLang.Exit, MenGUI))
			{
				// Exit from the death screen loads the scene without calling GameStat.Pause.
				SceneManager.LoadScene(UMStats.MMN);
			}
		}
	}
}
