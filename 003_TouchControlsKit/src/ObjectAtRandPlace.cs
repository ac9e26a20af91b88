/*
 * Scatters the given objects over distinct places at Start. The draw is seeded with
 * GameStat.LevelSeed, so one seed always yields one layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectAtRandPlace : MonoBehaviour {
	public GameObject[] PossiblePlaces = new GameObject[20];
	public GameObject[] PossibleObjects = new GameObject[20];
	public bool UseRotation;

	private int Count;
	private int RandVal;
	private int AllIterations;
	private int[] PlacedOfType = new int[20];

	private int EndlessCicleProtection;
	void Start () {
		EndlessCicleProtection = 1000;
		AllIterations = PossibleObjects.Length-1;
		Random.InitState(GameStat.LevelSeed);

		while(AllIterations>-1){
			if(PossibleObjects[AllIterations] == null){
				AllIterations--;
			}else{
				RandVal = Random.Range(0,PossiblePlaces.Length);
				// A place index is marked used when it is drawn, even if its slot is empty, so it
				// is not drawn again; the object then retries on a later pass.
				if(PlacedOfType[RandVal] == 0){
					PlacedOfType[RandVal] = 1;
					if(PossiblePlaces[RandVal] != null){
						PossibleObjects[AllIterations].transform.position = PossiblePlaces[RandVal].transform.position;
						if(UseRotation){
							PossibleObjects[AllIterations].transform.rotation = PossiblePlaces[RandVal].transform.rotation;
						}
						AllIterations--;
					}
				}
			}
			// Caps the loop at about 1000 passes, which ends it when the objects outnumber the
			// usable places.
			EndlessCicleProtection--;
			if(EndlessCicleProtection<0){
				AllIterations = -1;
			}
		}
	}
}
