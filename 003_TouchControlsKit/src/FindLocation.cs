/*
 * Fires an action once each time the player comes within TriggerDistance of this object: it sends
 * CallMessege to ObjectToCall, sends "CallEvent", or stores DoorID and loads the scene named by
 * CallMessege.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FindLocation : MonoBehaviour {
	public enum ModeLoc{CallFunction,LoadLevel,CallEvent}
	public ModeLoc Action;
	public GameObject ObjectToCall;
	public float TriggerDistance = 5;
	public string CallMessege = "";
	public int DoorID;

	private Transform ThisTransform;
	private float MDistance;
	private bool Trigger;

	void Start () {
		ThisTransform = this.transform;
	}

	void Update () {
		MDistance = Vector3.Distance(ThisTransform.position,GameStat.PlayerT.position);
		if(TriggerDistance>MDistance){
			// Trigger makes this fire on entry only; it clears when the player moves out of range,
			// so re-entering fires again.
			if(!Trigger){
				Trigger = true;
				if(Action == ModeLoc.CallFunction){
					ObjectToCall.SendMessage(CallMessege, SendMessageOptions.DontRequireReceiver);
				}
				if(Action == ModeLoc.CallEvent){
					ObjectToCall.SendMessage("CallEvent", SendMessageOptions.DontRequireReceiver);
				}
				if(Action == ModeLoc.LoadLevel){
					GameStat.LastEnteredDoor = DoorID;
					SceneManager.LoadScene(CallMessege);
				}
			}
		}else{
			Trigger = false;
		}
	}
}
