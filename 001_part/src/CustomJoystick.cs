/*
 * Turns touches into stepped joystick values from -4 to 4 on each axis and publishes them to
 * GameStat: LeftJoy writes JoyInputX/JoyInputY, while RightJoy and RightPad write
 * JoyInputRX/JoyInputRY. Awake lays out the touch area in GUI coordinates from the screen size.
 * Update reads every touch while GameStat.TimeStat is 1, and OnGUI draws the base and knob from
 * the rectangles that Update leaves behind. A shared static counter searches for the Player-tagged
 * object every 20 frames until one is found.
 */
using UnityEngine;

[System.Serializable]
public class CustomJoystick : MonoBehaviour
{
	[System.NonSerialized]
	public static int PlayerScanTimer = 20;

	[System.NonSerialized]
	public static GameObject Player;

	public Texture2D JoystickBase;

	public JoyM JoyMode;

	private Rect JoystickBaseR;

	private Rect StickR;

	/// <summary>
	/// Area cut out of JoystickBaseR, set only for RightPad as the left half of the screen; in
	/// other modes it is a zero-size Rect, which contains no point and so excludes nothing.
	/// </summary>
	private Rect ExeptR;

	private Vector2 touchPosition;

	private Vector2 JoystickStartPoint;

	private Vector2 StickVector;

	private Vector2 StickStartVector;

	private bool TimerOn = false;

	private int x;

	private int y;

	/// <summary>
	/// Fraction of screen height used for the side of the base; the knob is a quarter of that, and
	/// the direction thresholds in Update scale with it too.
	/// </summary>
	private float JoystickSize = 0.5f;

	public virtual void Awake()
	{
		if (JoyMode == JoyM.LeftJoy)
		{
			// The base is a square of side Screen.height * 0.5 whose top edge sits at mid-height;
			// at 1920x1080 it is 540 px at (0, 540), with its centre at (270, 810).
			JoystickBaseR = new Rect(Screen.width * 0, Screen.height * 0.5f, Screen.height * this.JoystickSize, Screen.height * this.JoystickSize);
			JoystickStartPoint = new Vector2(Screen.width * 0 + Screen.height * this.JoystickSize / 2, Screen.height * 0.5f + Screen.height * this.JoystickSize / 2);
		}
		if (JoyMode == JoyM.RightJoy)
		{
			JoystickBaseR = new Rect(Screen.width * 0.7f, Screen.height * 0.5f, Screen.height * JoystickSize, Screen.height * JoystickSize);
			JoystickStartPoint = new Vector2(Screen.width * 0.7f + Screen.height * JoystickSize / 2, Screen.height * 0.5f + Screen.height * JoystickSize / 2);
		}
		if (JoyMode == JoyM.RightPad)
		{
			// RightPad uses the whole screen minus its left half, and JoystickStartPoint stays at
			// (0, 0) until a touch begins.
			ExeptR = new Rect(0, 0, Screen.width / 2, Screen.height);
			JoystickBaseR = new Rect(0, 0, Screen.width, Screen.height);
		}
		// The knob rect is Screen.height * JoystickSize / 4 wide, so subtracting an eighth puts
		// its centre on the point; at a height of 1080 px that is a 135 px knob offset by 67.5 px.
		StickVector = new Vector2(JoystickStartPoint.x - Screen.height * JoystickSize / 8, JoystickStartPoint.y - Screen.height * JoystickSize / 8);
		StickStartVector = new Vector2(JoystickStartPoint.x - Screen.height * JoystickSize / 8, JoystickStartPoint.y - Screen.height * JoystickSize / 8);
	}

	public virtual void Update()
	{
		// Rebuilt every frame from StickVector, so OnGUI draws the knob where the last touch left
		// it.
		StickR = new Rect(StickVector.x, StickVector.y, Screen.height * JoystickSize / 4, Screen.height * JoystickSize / 4);
		if ((Player == null))
		{
			if (PlayerScanTimer != 0)
			{
				--PlayerScanTimer;
			}
			else
			{
				PlayerScanTimer = 20;
				Player = GameObject.FindWithTag("Player");
			}
		}
		if (GameStat.TimeStat == 1)
		{
			for (var touchIndex = 0; touchIndex < Input.touchCount; touchIndex++)
			{
				touchPosition = Input.GetTouch(touchIndex).position;
				// Touch positions have their origin at the bottom-left; flipping y matches the
				// top-left GUI coordinates of the rectangles.
				touchPosition.y = Screen.height - touchPosition.y;
				if ((JoystickBaseR.Contains(touchPosition) && !ExeptR.Contains(touchPosition)))
				{
					StickVector = new Vector2(touchPosition.x - Screen.height * JoystickSize / 8, touchPosition.y - Screen.height * JoystickSize / 8);
					if ((this.JoyMode == JoyM.RightPad && Input.GetTouch(touchIndex).phase == TouchPhase.Began))
					{
						// A pad recentres on each new touch, so only the drag distance from where
						// the finger landed counts.
						JoystickStartPoint = new Vector2(touchPosition.x, touchPosition.y);
					}
					// The offset is start minus touch, normalised by width for x and by height for
					// y, so a touch left of or above the centre gives a positive value.
					touchPosition.x = JoystickStartPoint.x - touchPosition.x;
					touchPosition.y = JoystickStartPoint.y - touchPosition.y;
					touchPosition.x = touchPosition.x / Screen.width;
					touchPosition.y = touchPosition.y / Screen.height;
					x = 0;
					y = 0;
					// With JoystickSize 0.5 the x bands are (0.035, 0.05) for 1, [0.05, 0.125) for
					// 2, [0.125, 0.2) for 3 and 0.2 or more for 4, mirrored for negative values;
					// anything within 0.035 of the centre stays 0. Example: 150 px left on a 1920
					// px screen gives 0.078, so x = 2.
					if (!(touchPosition.x <= this.JoystickSize * 0.07f) && !(touchPosition.x >= this.JoystickSize * 0.1f)) {x = 1;}
					if (!(touchPosition.x < this.JoystickSize * 0.1f) && !(touchPosition.x >= this.JoystickSize * 0.25f)) {x = 2;}
					if (!(touchPosition.x < this.JoystickSize * 0.25f) && !(touchPosition.x >= this.JoystickSize * 0.4f)) {x = 3;}
					if (!(touchPosition.x < this.JoystickSize * 0.4f)) {x = 4;}
					if (!(touchPosition.x >= -this.JoystickSize * 0.07f) && !(touchPosition.x <= -this.JoystickSize * 0.1f)) {x = -1;}
					if (!(touchPosition.x > -this.JoystickSize * 0.1f) && !(touchPosition.x <= -this.JoystickSize * 0.25f)) {x = -2;}
					if (!(touchPosition.x > -this.JoystickSize * 0.25f) && !(touchPosition.x <= -this.JoystickSize * 0.4f)) {x = -3;}
					if (!(touchPosition.x > -this.JoystickSize * 0.4f)) {x = -4;}
					// Y uses the same bands with the sign flipped, so dragging up gives -1 to -4
					// and dragging down gives 1 to 4.
					if (!(touchPosition.y <= this.JoystickSize * 0.07f) && !(touchPosition.y >= this.JoystickSize * 0.1f)) {y = -1;}
					if (!(touchPosition.y < this.JoystickSize * 0.1f) && !(touchPosition.y >= this.JoystickSize * 0.25f)) {y = -2;}
					if (!(touchPosition.y < this.JoystickSize * 0.25f) && !(touchPosition.y >= this.JoystickSize * 0.4f)) {y = -3;}
					if (!(touchPosition.y < this.JoystickSize * 0.4f)) {y = -4;}
					if (!(touchPosition.y >= -this.JoystickSize * 0.07f) && !(touchPosition.y <= -this.JoystickSize * 0.1f)) {y = 1;}
					if (!(touchPosition.y > -this.JoystickSize * 0.1f) && !(touchPosition.y <= -this.JoystickSize * 0.25f)) {y = 2;}
					if (!(touchPosition.y > -this.JoystickSize * 0.25f) && !(touchPosition.y <= -this.JoystickSize * 0.4f)) {y = 3;}
					if (!(touchPosition.y > -this.JoystickSize * 0.4f)) {y = 4;}
					if (this.JoyMode == JoyM.LeftJoy)
					{
						GameStat.JoyInputX = x;
						GameStat.JoyInputY = y;
					}
					if (this.JoyMode == JoyM.RightJoy || this.JoyMode == JoyM.RightPad)
					{
						GameStat.JoyInputRX = x;
						GameStat.JoyInputRY = y;
					}
				}
				// Checked for every touch, even ones outside this control, so any finger that
				// lifts recentres the knob and zeroes this mode's outputs.
				if ((Input.GetTouch(touchIndex).phase == TouchPhase.Ended || Input.GetTouch(touchIndex).phase == TouchPhase.Canceled))
				{
					StickVector = StickStartVector;
					x = 0;
					y = 0;
					if (this.JoyMode == JoyM.LeftJoy)
					{
						GameStat.JoyInputX = 0;
						GameStat.JoyInputY = 0;
					}
					if (this.JoyMode == JoyM.RightJoy || this.JoyMode == JoyM.RightPad)
					{
						GameStat.JoyInputRX = 0;
						GameStat.JoyInputRY = 0;
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		if (!GameStat.KeyboardDetected)
		{
			if ((GameStat.TimeStat == 1 && this.JoyMode != JoyM.RightPad))
			{
				GUI.DrawTexture(JoystickBaseR, JoystickBase);
				GUI.DrawTexture(StickR, JoystickBase);
			}
			// Once any of the listed keys is held, KeyboardDetected stays true, and the joystick
			// is neither drawn nor checked again.
			if (Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("a") || Input.GetKey("c"))
			{
				Debug.Log("Keyboard detected");
				GameStat.KeyboardDetected = true;
			}
		}
	}

	/// <summary>
	/// Exposes the touch area, in GUI coordinates, as computed in Awake.
	/// </summary>
	public virtual Rect GetRect()
	{
		return JoystickBaseR;
	}
}
