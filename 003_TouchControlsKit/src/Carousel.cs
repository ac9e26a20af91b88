/*
 * Shows three neighbouring entries of a list of prefab copies as a carousel while
 * GameStat.MenState equals ShowAtMenState. Start makes a hidden child copy of each prefab; each
 * frame the copy at GameStat.SubMenState goes to Places[0], the next to Places[1] and the previous
 * to Places[2], others are hidden, and only the DependentItems entry at SubMenState is active.
 * Outside that state everything is hidden; Change moves the selection.
 */
using UnityEngine;

public class Carousel : MonoBehaviour {

	public GameObject[] Places = new GameObject[3];
	public GameObject[] Items = new GameObject[10];
	public GameObject[] DependentItems = new GameObject[10];
	public GameObject[] GeneratedItems = new GameObject[10];
	public int ShowAtMenState;
	int Count;
	
	// Use this for initialization
	void Start () {
		Count = Items.Length-1;
		while(Count > -1){
			if(Items[Count] != null){
				// A copy already set in GeneratedItems is reused instead of instantiated; a null
				// Items slot leaves its slot untouched.
				if(GeneratedItems[Count] == null)GeneratedItems[Count] = Instantiate(Items[Count]) as GameObject;
				GeneratedItems[Count].transform.parent = gameObject.transform;
				GeneratedItems[Count].SetActive(false);
			}
			Count--;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStat.MenState == ShowAtMenState){
			
			Count = GeneratedItems.Length-1;
			while(Count > -1){
				// Example: SubMenState 3 puts copy 3 in front, 4 at Places[1] and 2 at Places[2];
				// at 0, Places[2] stays empty.
				if(Count == GameStat.SubMenState){
					if(GeneratedItems[Count] != null){
						GeneratedItems[Count].SetActive(true);
						GeneratedItems[Count].transform.position = Places[0].transform.position;
						GeneratedItems[Count].transform.rotation = Places[0].transform.rotation;
					}
				} else if(Count == (GameStat.SubMenState+1)){
					if(GeneratedItems[Count] != null){
						GeneratedItems[Count].SetActive(true);
						GeneratedItems[Count].transform.position = Places[1].transform.position;
						GeneratedItems[Count].transform.rotation = Places[1].transform.rotation;
					}
				} else if(Count == (GameStat.SubMenState-1)){
					if(GeneratedItems[Count] != null){
						GeneratedItems[Count].SetActive(true);
						GeneratedItems[Count].transform.position = Places[2].transform.position;
						GeneratedItems[Count].transform.rotation = Places[2].transform.rotation;
					}
				} else {
						if(GeneratedItems[Count] != null){
						GeneratedItems[Count].SetActive(false);
					}
				}
				Count--;
				}
			Count = DependentItems.Length-1;
			while(Count > -1){
				if(DependentItems[Count] != null){
					if(Count == GameStat.SubMenState){
						DependentItems[Count].SetActive(true);
					} else {
						DependentItems[Count].SetActive(false);
					}
				}
				Count--;
			}
		} else {
			Count = GeneratedItems.Length-1;
			while(Count > -1){
				if(GeneratedItems[Count] != null){
					GeneratedItems[Count].SetActive(false);
				}
				if(DependentItems[Count] != null){
					DependentItems[Count].SetActive(false);
				}
				
				Count--;
			}
		}
	}
	public void Change (int Val) {
		GameStat.SubMenState = Val;
	}
}
