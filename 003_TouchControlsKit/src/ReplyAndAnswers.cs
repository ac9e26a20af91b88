/*
 * Drives one node of a conversation keyed by GameStat.ConvState. While ConvState equals this
 * object's ID, Update keeps ActivateObj on. It also publishes the main text, portrait and reply
 * labels into GameStat and AllGUI, and registers this object as the one that responds. CheckPa
 * then acts on the chosen reply: it chains to another node, sends a message, or moves the player,
 * and the last two end the conversation.
 */
using UnityEngine;

public class ReplyAndAnswers : MonoBehaviour
{
    public enum DoOnPress
    {
        NextDialog,

        CallObect,

        MoveTo
    }

    [System.Serializable]
    public class Replys
    {
        public DoOnPress DoAfter;
        public GameObject DialogObject;
        public GameObject MoveTo;
        public string[] ButtonText = new string[2];
        public string MessageToCall = string.Empty;
    }

    public int ObjectID;
    public string[] MainText = new string[2];
    public Replys[] ReplysAll = new Replys[4];
    public Texture2D Portrait;
    public GameObject ActivateObj;

    private GameObject ThisObject;
	// Use this for initialization
	void Start ()
    {
        // Init overwrites ObjectID with the instance ID, so any value set in the inspector is
        // discarded.
        Init();
        ThisObject = gameObject;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GameStat.ConvState == ObjectID)
        {
            if (ActivateObj != null)
                ActivateObj.SetActive(true);

            GameStat.DialogTexts[0] = MainText[GameStat.Lang];
            AllGUI.PortraitImg = Portrait;

            if (GameStat.DialogRespondObject != ThisObject)
                GameStat.DialogRespondObject = ThisObject;

            for (int i = 0; i < 4; i++)
                GameStat.DialogTexts[i + 1] = i < ReplysAll.Length ? ReplysAll[i].ButtonText[GameStat.Lang] : "";
        }
        else
        {
            if (ActivateObj != null)
                ActivateObj.SetActive(false);
        }
    }

    public void Talk()
    {
        GameStat.ConvState = ObjectID;
    }

    public void Init()
    {
        ObjectID = gameObject.GetInstanceID();
    }
    
    public void CheckPa(int PressedButton)
    {
        // Buttons are numbered from 1, so button 1 selects ReplysAll[0].
        PressedButton -= 1;
        if (ReplysAll[PressedButton].DoAfter == DoOnPress.NextDialog)
        {
            if (ReplysAll[PressedButton].DialogObject == null)
                GameStat.ConvState = 0;
            else
                ReplysAll[PressedButton].DialogObject.GetComponent<ReplyAndAnswers>().Talk();
        }

        if (ReplysAll[PressedButton].DoAfter == DoOnPress.CallObect)
        {
            GameStat.ConvState = 0;
            ReplysAll[PressedButton].DialogObject.SendMessage(ReplysAll[PressedButton].MessageToCall);
        }

        if (ReplysAll[PressedButton].DoAfter == DoOnPress.MoveTo)
        {
            GameStat.ConvState = 0;
            GameStat.PlayerT.position = ReplysAll[PressedButton].MoveTo.transform.position;
        }
    }
}
