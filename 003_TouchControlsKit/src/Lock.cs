/*
 * Each frame, while GameStat.PlayerT is set, moves this object to fixed Z and X offsets from the
 * player, keeping it on whichever side of the player it is already on.
 */
using UnityEngine;

public class Lock : MonoBehaviour {
	private Transform ThisT;
	public float InitZDist;
	public float InitXDist;
	private bool Init;
	void Start () 
	{
		ThisT=gameObject.transform;
	}

	void Update () 
	{
		if(GameStat.PlayerT!=null)
		{
		// Example: player z 5, object z 7 and InitZDist 3 put the object at z 8; at z 4 it would
		// go to z 2.
		if(ThisT.position.z>GameStat.PlayerT.position.z)
		{ThisT.position=new Vector3(ThisT.position.x,ThisT.position.y,GameStat.PlayerT.position.z+InitZDist);}
		else{ThisT.position=new Vector3(ThisT.position.x,ThisT.position.y,GameStat.PlayerT.position.z-InitZDist);}

		if(ThisT.position.x>GameStat.PlayerT.position.x)
		{ThisT.position=new Vector3(GameStat.PlayerT.position.x+InitXDist,ThisT.position.y,ThisT.position.z);}
		else{ThisT.position=new Vector3(GameStat.PlayerT.position.x-InitXDist,ThisT.position.y,ThisT.position.z);}
		}
	}
}
