/*
 * Hides or shows a target object based on shared GameStat values, checking either the player role
 * or the state of one main quest.
 */
using UnityEngine;

public class HideOnCondition : MonoBehaviour {
	public enum ChO
	{
		PlayerRole=0,
		MainQuest=1
	}
	public ChO CheckValue;

	public int PlayerRole;

	public int Quest;
	public int StateOfQuest;

	public GameObject Object;
	int Count;
	void Start () 
	{
		if(Object==null)
		{Object=gameObject;}
	}

	void Update () 
	{
		// Count starts at zero, so the check runs on the first frame and then on every eleventh
		// frame.
		if(Count>0){Count--;}
		else{Count=10;Proccess();}
	}

	void Proccess()
	{
		// In PlayerRole mode the object is only ever hidden; nothing here shows it again.
		if(CheckValue==ChO.PlayerRole&&PlayerRole==GameStat.PlayerRole)
		{Object.SetActive(false);}
		if(CheckValue==ChO.MainQuest)
		{
			if(GameStat.mainQuest[Quest]==StateOfQuest)
			{Object.SetActive(true);}
			else{Object.SetActive(false);}
		}
	}
}
