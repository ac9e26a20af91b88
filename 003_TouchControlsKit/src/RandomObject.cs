/*
 * Activates at most one object from a weighted list at Start and deactivates the others. The roll
 * is seeded from this object's truncated position plus GameStat.LevelSeed, so the same spot and
 * seed give the same pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomObject : MonoBehaviour {
	[System.Serializable]
	public class AllObj{
		public GameObject ObjectToShow;
		[HideInInspector]
		public Vector2 Range;
		public int ChanceToAppear;
	}
	public GameObject EditorDummy;
	public AllObj[] AllObjects = new AllObj[10];

	private int SummOfChances;
	private int RanodmVal;

	private int GenValue;
	private GameObject ThisObject;
	private Transform ThisObjectT;
	void Start () {
		ThisObject = this.gameObject;
		ThisObjectT = ThisObject.transform;
		if(EditorDummy != null){
			EditorDummy.SetActive(false);
		}
		for(int a=0;a<AllObjects.Length;a++){
			// Ranges are cumulative and start at 1, so chances of 30 and 50 give ranges of 1 to 30
			// and 31 to 80.
			AllObjects[a].Range.x = SummOfChances+1;
			SummOfChances += AllObjects[a].ChanceToAppear;
			AllObjects[a].Range.y = SummOfChances;
		}
		GenValue = (int)ThisObjectT.position.x+(int)ThisObjectT.position.y+(int)ThisObjectT.position.z+GameStat.LevelSeed;
		Random.InitState(GenValue);
		// Totals under 100 are raised to 100, and the remainder becomes a chance of showing
		// nothing; with the ranges above, rolls of 81 to 100 activate no object.
		if(SummOfChances<100){
			SummOfChances = 100;
		}
		// The roll runs from 0 to SummOfChances-1 and is compared below as 1 to SummOfChances.
		RanodmVal = Random.Range(0,SummOfChances);
		for(int r=0;r<AllObjects.Length;r++){
			if(AllObjects[r].ObjectToShow != null){
				if(AllObjects[r].Range.x<=RanodmVal+1 && AllObjects[r].Range.y>=RanodmVal+1){
					AllObjects[r].ObjectToShow.SetActive(true);
				}else{
					AllObjects[r].ObjectToShow.SetActive(false);
				}
			}
		}
	}

	
	void Update () {
	
	}
}
