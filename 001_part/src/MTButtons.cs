/*
 * Draws up to five on-screen buttons and reports touches on them to InputManager as ButtonPressed
 * with the button index. Start fixes each rectangle from ButtonPlaces, which are given as
 * fractions of the screen. Update hit-tests touches while TimeStat is 1, OnGUI draws the visible
 * buttons, and GameStat.ButtonHide both hides and disables a slot.
 */
using UnityEngine;

[System.Serializable]
public class MTButtons : MonoBehaviour
{
	/// <summary>
	/// A place of (0, 0) marks an unused slot, which is neither hit-tested nor drawn.
	/// </summary>
	public Vector2[] ButtonPlaces = new Vector2[5];

	public Texture2D BasicButtonPic;

	public GameObject InputManager;

	public Texture2D[] ButtonsPic = new Texture2D[5];

	private Rect[] ButtonsRect = new Rect[5];

	private Vector2 touchPosition;

	public virtual void Start()
	{
		// Each button is a square whose side is 10% of screen width, so a place of (0.8, 0.6) on
		// 1920x1080 gives a 192 px button at (1536, 648).
		ButtonsRect[0] = new Rect(Screen.width * ButtonPlaces[0].x, Screen.height * ButtonPlaces[0].y, Screen.width * 0.1f, Screen.width * 0.1f);
		ButtonsRect[1] = new Rect(Screen.width * ButtonPlaces[1].x, Screen.height * ButtonPlaces[1].y, Screen.width * 0.1f, Screen.width * 0.1f);
		ButtonsRect[2] = new Rect(Screen.width * ButtonPlaces[2].x, Screen.height * ButtonPlaces[2].y, Screen.width * 0.1f, Screen.width * 0.1f);
		ButtonsRect[3] = new Rect(Screen.width * ButtonPlaces[3].x, Screen.height * ButtonPlaces[3].y, Screen.width * 0.1f, Screen.width * 0.1f);
		ButtonsRect[4] = new Rect(Screen.width * ButtonPlaces[4].x, Screen.height * ButtonPlaces[4].y, Screen.width * 0.1f, Screen.width * 0.1f);
	}

	public virtual void Update()
	{
		if (GameStat.TimeStat == 1)
		{
			for (var touchIndex = 0; touchIndex < Input.touchCount; touchIndex++)
			{
				touchPosition = Input.GetTouch(touchIndex).position;
				touchPosition.y = Screen.height - touchPosition.y;
				for (var i = 0; i < ButtonPlaces.Length; i++)
				{
					if ((ButtonPlaces[i].x != 0 || ButtonPlaces[i].y != 0))
					{
						if ((GameStat.ButtonHide[i] == false && ButtonsRect[i].Contains(touchPosition)))
						{
							// Sent on every frame that a touch stays inside, once per touch, so
							// holding a button repeats the message.
							InputManager.SendMessage("ButtonPressed", i);
						}
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		// Only drawing checks NoInterface; Update still reports touches.
		if (GameStat.NoInterface == 0 && GameStat.TimeStat == 1)
		{
			if (GameStat.ButtonHide[0] == false && (ButtonPlaces[0].x != 0 || ButtonPlaces[0].y != 0))
			{
				// The shared background is drawn first and the button's own icon on top of it.
				GUI.DrawTexture(ButtonsRect[0], BasicButtonPic);
				GUI.DrawTexture(ButtonsRect[0], ButtonsPic[0]);
			}
			if (GameStat.ButtonHide[1] == false && (ButtonPlaces[1].x != 0 || ButtonPlaces[1].y != 0))
			{
				GUI.DrawTexture(ButtonsRect[1], BasicButtonPic);
				GUI.DrawTexture(ButtonsRect[1], ButtonsPic[1]);
			}
			if (GameStat.ButtonHide[2] == false && (ButtonPlaces[2].x != 0 || ButtonPlaces[2].y != 0))
			{
				GUI.DrawTexture(ButtonsRect[2], BasicButtonPic);
				GUI.DrawTexture(ButtonsRect[2], ButtonsPic[2]);
			}
			if (GameStat.ButtonHide[3] == false && (ButtonPlaces[3].x != 0 || ButtonPlaces[3].y != 0))
			{
				GUI.DrawTexture(ButtonsRect[3], BasicButtonPic);
				GUI.DrawTexture(ButtonsRect[3], ButtonsPic[3]);
			}
			if (GameStat.ButtonHide[4] == false && (ButtonPlaces[4].x != 0 || ButtonPlaces[4].y != 0))
			{
				GUI.DrawTexture(ButtonsRect[4], BasicButtonPic);
				GUI.DrawTexture(ButtonsRect[4], ButtonsPic[4]);
			}
		}
	}
}
