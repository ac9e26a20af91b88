/*
 * Acts as one dialogue node. While GameStat.ConvState equals StartThisReply, it pushes its text
 * and four button labels for the current language into GameStat and moves the camera toward
 * CamPlace. CheckPa applies the pressed button's action: go to another node, move the player, load
 * a scene, or end the conversation. Ending sets ConvState to 0, which sets TimeStat back to 1 and
 * lets any node put the camera back.
 */
using UnityEngine;

[System.Serializable]
public class ReplyAndAnswers : MonoBehaviour
{
	public Texture2D Portrait;

	private string SetDialogT = string.Empty;

	public int StartThisReply;

	public bool PlayerCanLeave;

	public string ReplyTextLang0 = string.Empty;

	public string ReplyTextLang1 = string.Empty;

	/// <summary>
	/// Each label array holds one entry per language, indexed by GameStat.Lang (0 or 1).
	/// </summary>
	public string[] ButtonName_1 = new string[2];

	public int ReplyIfPressed_1;

	public string[] ButtonName_2 = new string[2];

	public int ReplyIfPressed_2;

	public string[] ButtonName_3 = new string[2];

	public int ReplyIfPressed_3;

	public string[] ButtonName_4 = new string[2];

	public int ReplyIfPressed_4;

	public bool NoPause;

	public bool SaveGame;

	/// <summary>
	/// Armed whenever this node is inactive, so SaveGame runs once each time the node becomes
	/// active rather than on every frame.
	/// </summary>
	private bool SaveTrigger;

	public GameObject CamPlace;

	public GameObject PlayerCam;

	private Vector3 InitalPlace;

	/// <summary>
	/// Static and shared by every node, so one node can lock the camera and another can release it.
	/// </summary>
	[System.NonSerialized]
	public static bool CamLocked;

	public GameObject ActivateObject;

	public DoOn_1 DoAfter_1;

	public DoOn_2 DoAfter_2;

	public DoOn_3 DoAfter_3;

	public DoOn_4 DoAfter_4;

	public Transform[] MoveOlayerToT = new Transform[5];

	public string[] MoveToLocation = new string[5];

	public int[] MoveToLocationDoorID = new int[5];

	private object ThisObject;

	public virtual void Start()
	{
		PlayerCam = (Camera.main).gameObject;
		// The local position is kept so the camera can be restored when the conversation ends;
		// rotation is not restored.
		InitalPlace = PlayerCam.transform.localPosition;
		ThisObject = gameObject;
	}

	public virtual void Update()
	{
		if (GameStat.ConvState == StartThisReply)
		{
			if (GameStat.Lang == 0)
			{
				SetDialogT = ReplyTextLang0;
			}
			if (GameStat.Lang == 1)
			{
				SetDialogT = ReplyTextLang1;
			}
			UMStats.SetDialog(PlayerCanLeave);
			GameStat.DialogRespondObject = (GameObject)ThisObject;
			GameStat.DialogTexts[0] = SetDialogT;
			GameStat.DialogTexts[1] = ButtonName_1[GameStat.Lang];
			GameStat.DialogTexts[2] = ButtonName_2[GameStat.Lang];
			GameStat.DialogTexts[3] = ButtonName_3[GameStat.Lang];
			GameStat.DialogTexts[4] = ButtonName_4[GameStat.Lang];
		}
		if (StartThisReply == GameStat.ConvState)
		{
			if (SaveTrigger == true && SaveGame == true)
			{
				GameStat.SaveGame();
				SaveTrigger = false;
			}
			if ((ActivateObject != null))
			{
				ActivateObject.SetActive(true);
			}
			if (NoPause == true)
			{
				GameStat.ActionCon = StartThisReply;
			}
			// Any active node with a camera sets the lock, but the camera moves only if CamPlace
			// is set.
			if (!CamLocked && (PlayerCam != null))
			{
				CamLocked = true;
			}
			if (CamLocked == true && (CamPlace != null))
			{
				// Lerping by deltaTime closes that fraction of the remaining gap each frame, about
				// 1/60 at 60 fps, so the camera eases toward CamPlace without quite arriving.
				PlayerCam.transform.position = Vector3.Lerp(PlayerCam.transform.position, CamPlace.transform.position, Time.deltaTime);
				PlayerCam.transform.rotation = Quaternion.Lerp(PlayerCam.transform.rotation, CamPlace.transform.rotation, Time.deltaTime);
			}
		}
		else
		{
			SaveTrigger = true;
		}
		// The first node to see ConvState 0 resets its own camera's local position and clears the
		// lock for all nodes.
		if (GameStat.ConvState == 0 && CamLocked == true)
		{
			PlayerCam.transform.localPosition = InitalPlace;
			CamLocked = false;
		}
	}

	public virtual int GetID()
	{
		return StartThisReply;
	}

	public virtual void Init()
	{
		GameStat.ConvState = StartThisReply;
	}

	/// <summary>
	/// Buttons 1 to 4 use their own DoAfter value and array slot n-1, so only slots 0 to 3 of the
	/// five-slot arrays are read; button 5 simply ends the conversation. TimerCon is set to 15 on
	/// every press.
	/// </summary>
	public virtual void CheckPa(int PressedButton)
	{
		GameStat.TimerCon = 15;
		if (PressedButton == 1)
		{
			if (DoAfter_1 == DoOn_1.ShowNextDialog)
			{
				GameStat.ConvState = ReplyIfPressed_1;
			}
			if (DoAfter_1 == DoOn_1.MovePlayerTo)
			{
				GameStat.PlayerT.position = MoveOlayerToT[0].position;
				GameStat.ConvState = 0;
			}
			if (DoAfter_1 == DoOn_1.LoadLevel)
			{
				GameStat.LastEnteredDoor = MoveToLocationDoorID[0];
				// LoadScene finishes on a later frame, so the ConvState reset below still runs;
				// LastEnteredDoor is set first so the new scene can read it.
				UnityEngine.SceneManagement.SceneManager.LoadScene(MoveToLocation[0]);
				GameStat.ConvState = 0;
			}
		}
		if (PressedButton == 2)
		{
			if (DoAfter_2 == DoOn_2.ShowNextDialog)
			{
				GameStat.ConvState = ReplyIfPressed_2;
			}
			if (DoAfter_2 == DoOn_2.MovePlayerTo)
			{
				GameStat.PlayerT.position = MoveOlayerToT[1].position;
				GameStat.ConvState = 0;
			}
			if (DoAfter_2 == DoOn_2.LoadLevel)
			{
				GameStat.LastEnteredDoor = MoveToLocationDoorID[1];
				UnityEngine.SceneManagement.SceneManager.LoadScene(MoveToLocation[1]);
				GameStat.ConvState = 0;
			}
		}
		if (PressedButton == 3)
		{
			if (DoAfter_3 == DoOn_3.ShowNextDialog)
			{
				GameStat.ConvState = ReplyIfPressed_3;
			}
			if (DoAfter_3 == DoOn_3.MovePlayerTo)
			{
				GameStat.PlayerT.position = MoveOlayerToT[2].position;
				GameStat.ConvState = 0;
			}
			if (DoAfter_3 == DoOn_3.LoadLevel)
			{
				GameStat.LastEnteredDoor = MoveToLocationDoorID[2];
				UnityEngine.SceneManagement.SceneManager.LoadScene(MoveToLocation[2]);
				GameStat.ConvState = 0;
			}
		}
		if (PressedButton == 4)
		{
			if (DoAfter_4 == DoOn_4.ShowNextDialog)
			{
				GameStat.ConvState = ReplyIfPressed_4;
			}
			if (DoAfter_4 == DoOn_4.MovePlayerTo)
			{
				GameStat.PlayerT.position = MoveOlayerToT[3].position;
				GameStat.ConvState = 0;
			}
			if (DoAfter_4 == DoOn_4.LoadLevel)
			{
				GameStat.LastEnteredDoor = MoveToLocationDoorID[3];
				UnityEngine.SceneManagement.SceneManager.LoadScene(MoveToLocation[3]);
				GameStat.ConvState = 0;
			}
		}
		if (PressedButton == 5)
		{
			GameStat.ConvState = 0;
		}
		// Whenever an action ends the conversation, TimeStat returns to 1.
		if (GameStat.ConvState == 0)
		{
			GameStat.TimeStat = 1;
		}
	}
}
