using UnityEngine;

[System.Serializable]
public class WarpZone : MonoBehaviour {

[System.NonSerialized]
public static WarpZone[] AllVarps=new WarpZone[0]; // all warps

private GameObject ThisWarpPoint;
private Transform ThisWarpPointT;

private GameObject PlayerO;	// player
private Transform PlayerT;

public string LevelToLoad=""; // location ( scene) name to load
public int EntrNo; // entrance number during loading

private float Dist=100; // distance player - warp
/// <summary>
/// Starts true, so a player who spawns inside the zone does not warp back at once. They must first
/// move 3 units or more away.
/// </summary>
private bool InClose=true;
private int Timer;
private int WarpID; // ID of the current warp
[System.NonSerialized]
public static int i;

public bool VisitOnse;
public string[] LocationIsVisitedTxt=new string[2]; // text that appears for dungeon, or locked door


public void Start ()
{
InClose=true;

AllVarps=FindObjectsOfType<WarpZone>();
ThisWarpPoint=this.gameObject;
ThisWarpPointT=ThisWarpPoint.transform;

for (i=0; i< AllVarps.Length; i++)
    AllVarps[i].WarpID=i;
    
    
}

public void Update ()
{
	if (PlayerO==null)
	{  // wait for player loaded
	
		// Looks for the Player tag every 11th frame until it is found.
		if (Timer>0)
		Timer--;
		else
		{
		Timer=10;
		PlayerO=GameObject.FindWithTag ("Player");
		if (PlayerO!=null)
		{
		PlayerT = PlayerO.transform;
		// -1 means no warp was used. Otherwise the index must still match the warp order in this
		// scene.
		if (GameStat.LastEnteredDunDoor!=-1)
		PlayerO.transform.position=AllVarps[GameStat.LastEnteredDunDoor].transform.position;
		}
		}
	}
	else
	{
	
		Dist=Vector3.Distance(PlayerT.position, ThisWarpPointT.position);
		if (Dist<3)
		{
			if (InClose==false) // If Player is first enter zone
			{
				if (VisitOnse==false) // not first visit
				LoadLocation();
				else
				LoadLocation();
			
			} // End In close
		}
		else
		InClose=false;
	
	
	}
	
}


public void LoadLocation()
{
// game stat to load right save game
GameStat.LastEnteredDoor=EntrNo; 
GameStat.LastEnteredDunDoor=WarpID; 
Application.LoadLevel(LevelToLoad);
}
}
