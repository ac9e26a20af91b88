/*
 * Spreads an anomaly level between objects. Every 101 frames a Source object turns its coin total
 * into a budget of points. It hands them out one at a time to up to 50 nearby objects found
 * through GearBox. On the same timer each Normal object shows the one stage whose StartFrom its
 * level has reached and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class Posession : MonoBehaviour {
	public enum MdP{Normal,Source}
	public MdP Mode;
	public string Name = "";
	public int StartPoints,PointsFromCoinsTotal;

	[System.Serializable]
	public class PossesionSt{
		public GameObject Object;
		public int StartFrom;
	}
	public PossesionSt[] PossesionStages = new PossesionSt[10];

	private GameObject[] NearestPosessed = new GameObject[50];
	private int[] Count = new int[10];
	private GameObject CheckObj;
	private int LastCheck,AnomalityLevel,PointsToSpend;
	private int LastPointsCheck,LastPossCheck;
	private int PointsSpended;
	private int MaxPoints;

	/// <summary>
	/// Raises the level by one and returns the point spent. MaxPoints is set in CheckPoss, so
	/// before the first check it is 0 and nothing is accepted.
	/// </summary>
	public int UpAnimality(){
		if(AnomalityLevel<MaxPoints){
			AnomalityLevel++;
			return 1;
		}
		return 0;
	}
	void Start () {
		this.gameObject.name = Name;
		GearBox.ResetFinder();
	}

	void Update () {
		// Count[0] counts down from 100, so the checks run every 101st frame.
		if(Count[0]>0){
			Count[0]--;
		}else{
			Count[0] = 100;
			if(Mode == MdP.Source){
				CheckPoints();
			}
			if(Mode == MdP.Normal){
				CheckPoss();
			}
		}
	}

	public void CheckPoss(){
		Count[1] = PossesionStages.Length-1;
		LastCheck = 0;
		MaxPoints = 0;
		LastPossCheck = 0;

		// Scanning from the last stage, the first stage whose StartFrom is not above the level
		// wins, since LastCheck then equals the level. Example: StartFrom 0, 3 and 6 with level 4
		// shows stage 1. With level 0 nothing matches and stage 0 is shown.
		while(Count[1]>-1){
			if(PossesionStages[Count[1]].Object != null){
				if(PossesionStages[Count[1]].StartFrom>MaxPoints){
					MaxPoints = PossesionStages[Count[1]].StartFrom;
				}
				if(PossesionStages[Count[1]].StartFrom<=AnomalityLevel && AnomalityLevel>LastCheck){
					LastCheck = AnomalityLevel;
					LastPossCheck = Count[1];
				}
			}
			Count[1] -= 1;
		}

		Count[1] = PossesionStages.Length-1;

		while(Count[1]>-1){
			if(PossesionStages[Count[1]].Object != null){
			if(LastPossCheck == Count[1]){
					PossesionStages[Count[1]].Object.SetActive(true);
			}else{
					PossesionStages[Count[1]].Object.SetActive(false);
			}
			}
			Count[1] -= 1;
		}
	}
	public void CheckPoints(){
		AnomalityLevel = GameStat.CoinsTotal[PointsFromCoinsTotal];
		// The budget is StartPoints plus 10 per coin, refilled only when that total changes rather
		// than on every check.
		if(LastPointsCheck != StartPoints + AnomalityLevel*10){
			PointsToSpend = StartPoints + AnomalityLevel*10;
			LastPointsCheck = StartPoints + AnomalityLevel*10;
		}
		for(int a=0;a<NearestPosessed.Length;a++){
			if(NearestPosessed[a] == null){
				if(a == 0){
					NearestPosessed[a] = GearBox.FindClosest(this.gameObject,"Monster",Name);
				}else{
					CheckObj = GearBox.FindNextClosest(this.gameObject,"Monster",Name);
					// A later slot is filled only if its result differs from the object in the
					// previous slot.
					if(NearestPosessed[a-1] != null && CheckObj != null){
						if(CheckObj.GetInstanceID() != NearestPosessed[a-1].GetInstanceID()){
							NearestPosessed[a] = CheckObj;
						}
					}
				}
			}
			if(NearestPosessed[a] != null){
				// The roll is under 50 out of 100 plus the distance: at distance 0 the chance is
				// 50 percent, and at distance 100 it is 25 percent.
				if(Random.Range(0.0f,100.0f+Vector3.Distance(transform.position,NearestPosessed[a].transform.position)) < 50.0f){
					if(PointsToSpend>0){
						PointsToSpend -= NearestPosessed[a].GetComponent<Posession>().UpAnimality();
					}
				}
			}
		}
	}
}
