/*
 * When GameStat.ConvState reaches StartOnConvState, teleports the player to a random point and
 * sends the matching Msg entry to ObjectToCall.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerRandomTeleport : MonoBehaviour {
	public Transform[] TeleportTo = new Transform[10];
	public string[] Msg = new string[10];
	public int StartOnConvState;
	private int Count;
	private int RandomV;
	private int PointsFilled;
	public GameObject ObjectToCall;
	void Start () {
		PointsFilled = 0;
		Count = TeleportTo.Length-1;
		while(Count!=-1){
			if(TeleportTo[Count] != null){
				PointsFilled++;
			}
			Count--;
		}
	}

	void Update () {
		if(StartOnConvState != 0){
			if(StartOnConvState == GameStat.ConvState){
				// The index is drawn below the count of non-null points, so those points must fill
				// the first slots. Resetting ConvState to 0 makes this fire once per state change.
				RandomV = Random.Range(0,PointsFilled);
				GameStat.PlayerT.position = TeleportTo[RandomV].position;
				GameStat.ConvState = 0;
				if(ObjectToCall != null){
					if(Msg[RandomV] != string.Empty){
						ObjectToCall.SendMessage(Msg[RandomV], SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
}
