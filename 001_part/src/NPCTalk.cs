/*
 * Reacts to an NPC or object being used according to TalkMode: it shows a two-line message, starts
 * a conversation, or sends a named message to another object. StartConve starts a conversation by
 * writing an ID into GameStat.ConvState, which ReplyAndAnswers components compare against their
 * StartThisReply.
 */
using UnityEngine;

[System.Serializable]
public class NPCTalk : MonoBehaviour
{
	public GameObject StartConversation;

	public int ConversationStateIfTalk;

	private Transform ThisTransform;

	/// <summary>
	/// -1 disables the one-time tracking in InitTalk; any other value indexes GameStat.ItemStat.
	/// </summary>
	public int ItemId = -1;

	public bool UseTalkSign = false;

	public bool SameMenState = false;

	public string Messege = string.Empty;

	public GameObject ObjectToCall;

	public string[] MessLine = new string[2];

	public ModeTal TalkMode;

	public virtual void Start()
	{
		ThisTransform = transform;
	}

	/// <summary>
	/// Device mode does nothing here; it responds only through InitTalk.
	/// </summary>
	public virtual void Click()
	{
		if (TalkMode == ModeTal.LineMess)
		{
			GameStat.ShowMsg(MessLine[0], MessLine[1]);
		}
		if (TalkMode == ModeTal.Normal)
		{
			StartConve();
		}
		if (TalkMode == ModeTal.CallFunction)
		{
			if ((ObjectToCall == null))
			{
				// Without a target, the object named Script is found and kept in ObjectToCall for
				// later clicks.
				ObjectToCall = GameObject.Find("Script");
				ObjectToCall.SendMessage(Messege);
			}
			else
			{
				ObjectToCall.SendMessage(Messege);
			}
		}
	}

	/// <summary>
	/// Only Device mode reacts. With an ItemId the conversation, score +10 and the coin award run
	/// once, marked in ItemStat; afterwards it shows NothingNew. Without one it starts the
	/// conversation each time.
	/// </summary>
	public virtual void InitTalk()
	{
		if (TalkMode == ModeTal.Device)
		{
			if (ItemId != -1)
			{
				if (GameStat.ItemStat[ItemId] == 0)
				{
					StartConve();
					GameStat.ItemStat[ItemId] = 1;
					GameStat.CurrScore[0] += 10;
					GameStat.GiveCoin(5, 0);
				}
				else
				{
					GameStat.ShowMsg(UMLang.NothingNew);
				}
			}
			else
			{
				StartConve();
			}
		}
	}

	public virtual void ShowSign()
	{
		if (UseTalkSign == true)
		{
			SignsController.ShowSign(ThisTransform.position);
		}
	}

	public virtual void StartConve()
	{
		if ((StartConversation != null))
		{
			// The ID comes from the referenced reply's StartThisReply via GetID; when SameMenState
			// is set, it is copied into MenState as well.
			GameStat.ConvState = ((ReplyAndAnswers)StartConversation.GetComponent(typeof(ReplyAndAnswers))).GetID();
			if (SameMenState == true)
			{
				GameStat.MenState = ((ReplyAndAnswers)StartConversation.GetComponent(typeof(ReplyAndAnswers))).GetID();
			}
		}
		else
		{
			GameStat.ConvState = ConversationStateIfTalk;
			if (SameMenState == true)
			{
				GameStat.MenState = ConversationStateIfTalk;
			}
		}
	}
}
