/*
 * Shows short floating messages from a ring of ten static slots. The static ShowN overloads write
 * text and a start position into the slot at LastUsed, and Process gives that slot a two-second
 * timer and moves LastUsed on. OnGUI eases each live slot upward and draws it. Because slots are
 * reused in turn, an eleventh message overwrites the oldest one.
 */
using System;
using UnityEngine;

[Serializable]
public class FlyingNumbers : MonoBehaviour
{
	public GUIStyle Numbers;

	[NonSerialized]
	public static float[] Timer = new float[10];

	[NonSerialized]
	public static Rect[] ShowTxtR = new Rect[10];

	[NonSerialized]
	public static string[] ShowTxt = new string[10];

	[NonSerialized]
	public static Vector2[] NumMovement = new Vector2[10];

	[NonSerialized]
	public static int Count;

	[NonSerialized]
	public static int LastUsed;

	public virtual void Start()
	{
		// Font size follows screen height: 5% of a 1080-pixel screen gives 54.
		Numbers.fontSize = (int)(UnityEngine.Screen.height * 0.05f);
	}

	public virtual void OnGUI()
	{
		// Walks all ten slots in the repaint pass, once a frame, and skips expired ones, so an
		// empty slot costs nothing but the timer check.
		for (Count = Timer.Length - 1; Count > -1; Count--)
		{
			if (!(Timer[Count] <= 0) && Event.current.type == EventType.Repaint)
			{
				// Lerp by deltaTime closes a fraction of the remaining gap each frame. At 60 fps
				// about 1/60 of it, so text starting at 0.45 rises quickly and slows near the top.
				NumMovement[Count].y = Mathf.Lerp(NumMovement[Count].y, 0f, 1 * UnityEngine.Time.deltaTime);
				// Position is kept as screen fractions, so the rect is rebuilt each frame from the
				// current screen size.
				ShowTxtR[Count] = new Rect(UnityEngine.Screen.width * NumMovement[Count].x, UnityEngine.Screen.height * NumMovement[Count].y, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.1f);
				GUI.Label(ShowTxtR[Count], ShowTxt[Count], Numbers);
				// The countdown only runs in repaint passes, so a slot expires after about two
				// seconds of drawing.
				Timer[Count] -= 1 * UnityEngine.Time.deltaTime;
			}
		}
	}

	public static void ShowN(Vector2 Place, int ShowVal)
	{
		Process();
	}

	public static void ShowN(int ShowVal)
	{
		// Position and text must be written before Process, because Process moves LastUsed to the
		// next slot.
		NumMovement[LastUsed].x = 0.4f;
		NumMovement[LastUsed].y = 0.45f;
		ShowTxt[LastUsed] = "+ " + ShowVal;
		Process();
	}

	public static void ShowN(string ShowVal)
	{
		NumMovement[LastUsed].x = 0.4f;
		NumMovement[LastUsed].y = 0.45f;
		ShowTxt[LastUsed] = ShowVal;
		Process();
	}

	public static void Process()
	{
		Timer[LastUsed] = 2f;
		// Wraps after the last slot: with ten slots, LastUsed goes from 9 back to 0.
		if (LastUsed < Timer.Length - 1)
		{
			LastUsed++;
		}
		else
		{
			LastUsed = 0;
		}
	}
}
