/*
 * Each frame eases the main camera toward the pose of every entry whose MenState equals
 * GameStat.MenState, moving a deltaTime fraction of the remaining distance and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveCamera : MonoBehaviour {
	[System.Serializable]
	public class CamPosition{
		public int MenState;
		public Transform SetPosition;
	}
	public CamPosition[] CamPositions = new CamPosition[10];
	private Transform MainCamera;
	private int Count;
	void Start () {
		MainCamera = Camera.main.gameObject.transform;
	}

	void Update () {
		Count = CamPositions.Length-1;
		// Loops from last to first, so if several entries match, each applies its pull and the
		// lowest index applies last.
		while(Count>-1){
			if(CamPositions[Count].MenState == GameStat.MenState){
				if(CamPositions[Count].SetPosition != null){
					MainCamera.position = Vector3.Lerp(MainCamera.position,CamPositions[Count].SetPosition.position,Time.deltaTime);
					MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation,CamPositions[Count].SetPosition.rotation,Time.deltaTime);
				}
			}
			Count--;
		}
	}
}
