/*
 * Holds a list of configured events and runs either every one of them or a single one per call.
 * The single event is picked with Unity's global random generator, reseeded according to
 * RandomMode. CallEvent makes the pick and loops over AllEvents. ProcessEvent applies one entry:
 * it raises a main quest value in GameStat, sends a message to a GameObject, or sends a message
 * and sets a side quest value.
 */
using UnityEngine;

public class EventW13 : MonoBehaviour {

	[System.Serializable] 
	public class AllE
	{
		public EventT EventType;
		public AffV AffectedValue;
		public int ValueInstance;
		public int ValueItself;
		public GameObject ObjectToCall;
		public string MessToCall;
	}

	public AllE[] AllEvents = new AllE[10]; 
	public RunE EventMode;
	public RndE RandomMode;
	int RandomChoise;
	/// <summary>
	/// Set once OnsePerGame has made its pick; Start clears it, so that pick holds for this
	/// component's lifetime.
	/// </summary>
	bool FirstTime;

	public enum RunE
	{
		All = 0,
		OneRandom = 1,
	}

	public enum RndE
	{
		Always = 0,
		OnsePerInGameHour = 1,
		OnsePerGame = 2,
	}

	public enum AffV
	{
		MainQuest = 0,
		SideQuest = 1,
	}

	public enum EventT
	{
		IncreaseValueTo = 0,
		CallObject = 1,
		SetValueAndCallObject = 2,
	}


	void Start () {
		FirstTime = false;
	}
	
	void Update () {
	
	}

	void RandChoise()
	{
		RandomChoise = Random.Range (0, AllEvents.Length);
	}

	void CallEvent()
	{
		if (RandomMode == RndE.Always) 
		{
			Random.InitState(Time.frameCount);
			RandChoise();
		}	
		if(RandomMode == RndE.OnsePerInGameHour) 
		{
			// The seed is the whole in-game hour times Day+1, so calls within one hour give the
			// same pick: CurSeconds 7300 on Day 0 seeds 2.
			Random.InitState((int)(GameStat.CurSeconds/3600) * (GameStat.Day + 1));
			RandChoise();
		}
		if (RandomMode == RndE.OnsePerGame) 
		{
			Random.InitState(Time.frameCount);
			if(FirstTime == false)
			{
				RandChoise();
				FirstTime = true;
			}
		}
	
		for (int CountEvent = 0; CountEvent < AllEvents.Length; CountEvent ++) 
		{
			if(EventMode == RunE.All)
			{
				ProcessEvent(CountEvent);
			}

			if(EventMode == RunE.OneRandom && RandomChoise == CountEvent)
			{
				ProcessEvent(CountEvent);
			}
		}
	}

	void ProcessEvent(int ID)
	{
		// This only raises a value: it applies when the stored main quest value is below
		// ValueItself.
		if (AllEvents[ID].EventType == EventT.IncreaseValueTo && AllEvents[ID].AffectedValue == AffV.MainQuest &&
			GameStat.mainQuest[AllEvents[ID].ValueInstance] < AllEvents[ID].ValueItself) 
		{
			Debug.Log ("Main Quest # " + AllEvents[ID].ValueInstance + " set to " + AllEvents [ID].ValueItself);
			GameStat.mainQuest[AllEvents[ID].ValueInstance] = AllEvents[ID].ValueItself;		
		}
		
		if (AllEvents[ID].EventType == EventT.CallObject) {
			AllEvents[ID].ObjectToCall.SendMessage(AllEvents[ID].MessToCall);	
		}
		
		if (AllEvents[ID].EventType == EventT.SetValueAndCallObject) {
			AllEvents[ID].ObjectToCall.SendMessage(AllEvents[ID].MessToCall);
			
			if(AllEvents[ID].AffectedValue == AffV.SideQuest)
			{
				Debug.Log ("Side Quest # " + AllEvents[ID].ValueInstance + " set to " + AllEvents [ID].ValueItself);
				GameStat.sideQuest[AllEvents[ID].ValueInstance] = AllEvents [ID].ValueItself;
			}
		}
	}
}
