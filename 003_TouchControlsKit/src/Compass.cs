/*
 * Each frame turns Arrow about its Y axis in 4-degree steps toward the target, comparing the
 * horizontal direction from arrow to target with the camera's horizontal forward; with no target
 * the arrow is hidden.
 */
using UnityEngine;

public class Compass : MonoBehaviour {

	public GameObject PointToObject;
	Transform PointToObjectT;
	public GameObject Arrow;
	Transform ArrowT;
	Vector3 ThisVector;
	Vector3 TargetVector;
	Vector3 CrossVector;
	Transform CamT;

	float angle;
	float arrangle;
	float diff;
	
	// Use this for initialization
	void Start () {
		if(Arrow != null){
			ArrowT = Arrow.transform;
		}
		CamT = Camera.main.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(PointToObject == null){
			Arrow.SetActive(false);
		} else {
			if(PointToObject != null){
				PointToObjectT = PointToObject.transform;
			}
			Arrow.SetActive(true);
			
			ThisVector = CamT.forward;
			ThisVector.y = 0;
			
			TargetVector = PointToObjectT.position - ArrowT.position;
			TargetVector.y = 0;
			
			// Vector3.Angle is unsigned, so the cross product's Y gives the side.
			angle = Vector3.Angle(TargetVector, ThisVector);
			CrossVector = Vector3.Cross(TargetVector, ThisVector);
			if(CrossVector.y < 0) angle = -angle;
			
			// Local Y is mapped to -180..180 and negated: 300 becomes 60, 30 becomes -30. It turns
			// only beyond 2 degrees off, and not at 177 degrees or more.
			if(ArrowT.localEulerAngles.y <= 180){
				arrangle = ArrowT.localEulerAngles.y;
			} else{
				arrangle = ArrowT.localEulerAngles.y - 180;
				arrangle = -180 + arrangle;
			}
			if(arrangle > 0){
				arrangle = -arrangle;
			} else {
				arrangle = Mathf.Abs(arrangle);
			}
			if(angle < 177 && angle > -177){
				if(angle > arrangle + 2){
					ArrowT.Rotate(-Vector3.up*4);
				}
				if(angle < arrangle - 2){
					ArrowT.Rotate(Vector3.up*4);
				}
			}
		}
	}
	
	public void Init (GameObject Obj) {
		PointToObject = Obj;
	}
}
