using UnityEngine;

/// <summary>
/// Tapping toggles inspection. The object becomes a child of the main camera and is placed in front
/// of it. The next toggle restores its saved parent, position and rotation.
/// </summary>
public class ShowToCam : MonoBehaviour
{
	public ShowMode Mode;
	public PlaMode Placement; //Where to place object in front of the camera
	public Vector3 RotationOnLook; //How to rotate object on look
	private bool Watching = false; //Object is shown in front of the camera
	private Vector3 ThisStartP; //To move from start position and to come back after
	private Quaternion ThisStartR; //To rotate back
	private float InitDistToStart = 0; //Distance between start position and current
	private float CurDistToStart = 0; //Distance between current position and start position
	private int Timer = 0; //Time between events
	private int Count = 0;
	private Transform CamTransform;
	private Transform ParentObjCache;
	private GameObject ThisObject;

	[System.Serializable]
	public class GeneratedObjecct
	{
		public GameObject SendMessageTo;
		public string Message = string.Empty;
	}
	public GeneratedObjecct SendMessageAtShow = new GeneratedObjecct(); //Wake up other object

	[System.Serializable]
	public class GeneratedObjecctA
	{
		public GameObject SendMessageTo;
		public string Message = string.Empty;
		public string ButtonName = string.Empty;
	}
	public GeneratedObjecctA[] SendMessageAtButton = new GeneratedObjecctA[4]; //Look at buttons

	public float Distance = 0.5f;
	public Texture2D Background; //Background on show
	public GameObject LocalizationScript; //Look at buttons localization object

	private string GetTranslated = string.Empty;

	void Start()
	{
		ThisObject = this.gameObject;
		CamTransform = Camera.main.gameObject.transform;

		if (LocalizationScript != null)
		{
			// Button names are translated once at start. A "none" result keeps the stored name.
			// Every entry must be assigned, or this throws.
			for (Count = SendMessageAtButton.Length - 1; Count > -1; Count--)
			{
				GetTranslated = LocalizationScript.GetComponent<Localization>().Translate(SendMessageAtButton[Count].ButtonName);

				if (GetTranslated != "none") { SendMessageAtButton[Count].ButtonName = GetTranslated; }
			}
		}
	}

	void Update()
	{
		if (Watching == true)
		{ //When it is
			//Changing values
			GameStat.ShowItem = true;
			// Dialog slots 1 to 4 hold the four button names, so the array needs at least four
			// entries.
			GameStat.DialogTexts[1] = SendMessageAtButton[0].ButtonName;
			GameStat.DialogTexts[2] = SendMessageAtButton[1].ButtonName;
			GameStat.DialogTexts[3] = SendMessageAtButton[2].ButtonName;
			GameStat.DialogTexts[4] = SendMessageAtButton[3].ButtonName;
			GameStat.DialogRespondObject = ThisObject;

			CurDistToStart = Vector3.Distance (gameObject.transform.position, ThisStartP);

			// Closes once the object drifts over 1.5 times its initial offset, e.g. an offset of
			// 0.8 closes past 1.2. Timer is zeroed so the delay cannot block the close.
			if (InitDistToStart * 1.5 < CurDistToStart)
			{ //I got away too far
				Timer = 0;
				Click();
			}

			if (Mode == ShowMode.RotateZ && Watching == true)
			{
				// Needs a Collider. Turns 5 degrees per second about the vertical axis through its
				// bounds center.
				gameObject.transform.RotateAround (gameObject.GetComponent<Collider>().bounds.center, Vector3.up, 5.0f * Time.deltaTime);
				//Go around object
			}
		}

		// Timer counts frames, not seconds.
		if (Timer > 0)
		{
			Timer--;
		}
	}

	//From look at buttons
	public void GetAction(int mode)
	{
		// mode must be 0 to 3, and that entry's target must be assigned.
		SendMessageAtButton[mode].SendMessageTo.SendMessage(SendMessageAtButton[mode].Message);
		// Zeroed so the delay cannot swallow the close after a button press.
		Timer = 0;
		Click ();
	}

	//Button script
	private void Click()
	{
		if (Timer == 0)
		{ //Delay
			// Ten-frame delay between toggles.
			Timer = 10;

			if (Watching == false) //When show it on camera
			{
				Watching = true;
				ThisStartP = gameObject.transform.position; //All values to start watch
				ThisStartR = gameObject.transform.rotation;
				ParentObjCache = gameObject.transform.parent;
				gameObject.transform.parent = CamTransform; //Now this is camera child

				//Setting position on camera
				if (Placement == PlaMode.xy)
				{
					// Offsets by half the scaled mesh size, e.g. a width of 0.4 at scale 2 gives x
					// 0.4.
					gameObject.transform.localPosition = new Vector3(GetComponent<MeshFilter>().mesh.bounds.size.x / 2 * gameObject.transform.localScale.x,
					                                                 -GetComponent<MeshFilter>().mesh.bounds.size.y / 2 * gameObject.transform.localScale.y, Distance);
				}

				if (Placement == PlaMode.xz)
				{
					gameObject.transform.localPosition = new Vector3(GetComponent<MeshFilter>().mesh.bounds.size.x / 2 * gameObject.transform.localScale.x,
					                                                 -GetComponent<MeshFilter>().mesh.bounds.size.z / 2 * gameObject.transform.localScale.z, Distance);
				}

				// Measured after reparenting and placement, because it is the reference for the
				// drift check in Update.
				InitDistToStart = Vector3.Distance(gameObject.transform.position, ThisStartP);
				gameObject.transform.localEulerAngles = new Vector3 (RotationOnLook.x, RotationOnLook.y, RotationOnLook.z); //Rotation look direction

				if (SendMessageAtShow.SendMessageTo != null)
				{
					SendMessageAtShow.SendMessageTo.SendMessage(SendMessageAtShow.Message, SendMessageOptions.DontRequireReceiver);
					//Wake up some object on show
				}
			}
			else
			{ //Click to close
				Watching = false;
				GameStat.ShowItem = false; //Values

				// The parent is restored first so the saved world position and rotation apply
				// under it.
				gameObject.transform.parent = ParentObjCache; //Cancel everything in belonging to start position
				gameObject.transform.position = ThisStartP;
				gameObject.transform.rotation = ThisStartR;
			}
		}
	}

	public enum PlaMode
	{
		xy = 0,
		xz = 1
	}

	public enum ShowMode
	{
		Show = 0,
		RotateZ = 1
	}
}
