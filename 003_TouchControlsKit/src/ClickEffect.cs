/*
 * Runs a configured list of effects: Click runs the entries set to activate on click, and InitTalk
 * runs those set for a talk start. Process walks AllEffects in order. It stores the trigger kind
 * in UsedCall and the current index in Count, and ProcessOne reads both to send messages, show
 * popups, start dialogs or raise GameStat quest values.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour
{
    public enum ClickEff
    {
        None,

        CallFuction,

        ShowMessage,

        StartDialog,

        IncreaseGameValueTo,

        CallFuctionWithGameValue
    }

    public enum ValEff
    {
        MainQuest,

        SideQuest
    }

    public enum ActivateF
    {
        Click,

        InitTalk
    }

    [System.Serializable]
    public class AllEff
    {
        public ClickEff Effect;
        public ValEff AffectedValue;
        public ActivateF ActivateAt;
        public GameObject ObjectToCall;
        public string CallMessage = string.Empty;
        public int GameValue;
        public int TargetValue;
        public int DialogID;
        public string[] ShowMessage = new string[2];
    }

    public AllEff[] AllEffects = new AllEff[100];
    public bool CallAtStart;

    private int UsedCall;
    /// <summary>
    /// Process writes this index and ProcessOne reads it, so ProcessOne only makes sense when
    /// called from inside the Process loop.
    /// </summary>
    private int Count;

	void Start ()
    {
        if (CallAtStart)
            Click();
	}

    private void InitTalk()
    {
        UsedCall = 1;
        Process();
    }

    private void Click()
    {
        UsedCall = 0;
        Process();
    }

    private void Process()
    {
        for (int i=0; i<AllEffects.Length; i++)
        {
            Count = i;
            if (UsedCall == 0 && AllEffects[Count].ActivateAt == ActivateF.Click)
                ProcessOne();

            if (UsedCall == 1 && AllEffects[Count].ActivateAt == ActivateF.InitTalk)
                ProcessOne();
        }
    }

    private void ProcessOne()
    {
        if (AllEffects[Count].Effect == ClickEff.CallFuction)
            AllEffects[Count].ObjectToCall.SendMessage(AllEffects[Count].CallMessage);

        if (AllEffects[Count].Effect == ClickEff.CallFuctionWithGameValue)
            AllEffects[Count].ObjectToCall.SendMessage(AllEffects[Count].CallMessage, AllEffects[Count].GameValue);

        if (AllEffects[Count].Effect == ClickEff.ShowMessage)
            AllGUI.ShowMsg(AllEffects[Count].ShowMessage[0], AllEffects[Count].ShowMessage[1]);

        if (AllEffects[Count].Effect == ClickEff.StartDialog)
        {
            // A DialogID of 0 keeps the current ConvState; any other value becomes the active
            // conversation.
            if (AllEffects[Count].DialogID != 0)
                GameStat.ConvState = AllEffects[Count].DialogID;

            if(AllEffects[Count].ObjectToCall != null && AllEffects[Count].ObjectToCall.activeSelf == true)
                AllEffects[Count].ObjectToCall.SendMessage("Talk");
        }

        if (AllEffects[Count].Effect == ClickEff.IncreaseGameValueTo)
        {
            if (AllEffects[Count].AffectedValue == ValEff.MainQuest)
            {
                // GameValue selects the quest slot, and TargetValue can only raise it. With
                // mainQuest[2] at 3, a TargetValue of 5 stores 5, while a TargetValue of 2 leaves
                // it at 3.
                if (AllEffects[Count].TargetValue > GameStat.mainQuest[AllEffects[Count].GameValue])
                    GameStat.mainQuest[AllEffects[Count].GameValue] = AllEffects[Count].TargetValue;
            }
            if (AllEffects[Count].AffectedValue == ValEff.SideQuest)
            {
                if (AllEffects[Count].TargetValue > GameStat.sideQuest[AllEffects[Count].GameValue])
                    GameStat.sideQuest[AllEffects[Count].GameValue] = AllEffects[Count].TargetValue;
            }
        }
    }
}
