/*
 * Tilts this object 90 degrees back on its x axis once Move90Deg is called. It eases from the
 * start angle toward the start angle minus 90 and keeps the start y and z angles.
 */
using UnityEngine;
using UnityEngine.UI;

public class Motion : MonoBehaviour {
	private GameObject ThisObject;
	private Transform ThisObjectT;
	private Vector3 ThisObjectP;
	private Vector3 ThisObjectEulerRotation;
	private Vector2 FromTo;
	private bool StartMove90Deg;

	void Start () {
		ThisObject = this.gameObject;
		ThisObjectT = ThisObject.transform;
		ThisObjectP = ThisObjectT.position;
		ThisObjectEulerRotation = ThisObjectT.rotation.eulerAngles;
		FromTo.y = ThisObjectEulerRotation.x-90;
		FromTo.x = ThisObjectEulerRotation.x;
		StartMove90Deg = false;
	}

	void Update () {
		if(StartMove90Deg){
			// LerpAngle with deltaTime covers a fraction of the remaining angle each frame, so the
			// motion slows as it nears the target and has no set end.
			FromTo.x = Mathf.LerpAngle(FromTo.x,FromTo.y,Time.deltaTime);
			ThisObjectT.rotation = Quaternion.Euler(FromTo.x,ThisObjectEulerRotation.y,ThisObjectEulerRotation.z);
		}
	}

	public void Move90Deg(){
		StartMove90Deg = true;
	}   
}
