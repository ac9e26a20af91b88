using UnityEngine;

public class ContinieOrNew : MonoBehaviour {

	public GameObject NewGame;
	public GameObject ContGame;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStat.SaveSlot == 0){
		}
	}
}
