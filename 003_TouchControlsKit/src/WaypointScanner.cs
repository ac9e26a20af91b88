/*
 * After StartScan, tries one random point per frame inside a square of half-width Range, centred
 * on the object or on its start position when Rooted, one unit above the object. A point is
 * accepted when a 3-unit ray finds ground under it and a ray from it toward the object's center
 * hits this object. Scanning then stops and ScanPoint is sent with GetWaypoint; otherwise the next
 * frame tries again.
 */
using UnityEngine;

public class WaypointScanner : MonoBehaviour {

public float Range=50f;
public bool Rooted;
	
private GameObject	ThisObject;
private Transform	ThisObjectT;
private GameObject	ScanPoint;
private Transform	ScanPointT;
private Vector3 StartPosition;
private float		RandomX;
private float		RandomZ;
RaycastHit		hit;
private Vector3		down;
private Vector3		forward;
private bool		Ground=true;
private bool		ReScan;
private int			ThisID;
private int			ScanID;

void Start()
	{
	ThisObject=gameObject;
	ThisObjectT=ThisObject.transform;
	StartPosition=ThisObjectT.position;
	
	ThisID=ThisObject.GetInstanceID();
	ScanPoint=new GameObject("ScanPoint");
	ScanPointT=ScanPoint.transform;
	down=ThisObjectT.TransformDirection(Vector3.down);
	}

void Update()
	{		
		// queriesHitBackfaces is a global physics setting, so it stays on for every raycast after
		// the first scan.
		if(ReScan){Physics.queriesHitBackfaces=true;CheckLocation();}
	}

void CheckLocation()
	{
		if(!Rooted)
		{
			RandomX=Random.Range(ThisObjectT.position.x-Range,ThisObjectT.position.x+Range);		
			RandomZ=Random.Range(ThisObjectT.position.z-Range,ThisObjectT.position.z+Range);
		}
		else
		{			
			RandomX=Random.Range(StartPosition.x-Range,StartPosition.x+Range);		
			RandomZ=Random.Range(StartPosition.z-Range,StartPosition.z+Range);
		}
		// The single ScanPoint object is moved on each try, so the object passed to GetWaypoint
		// moves again on the next scan.
		ScanPointT.position=new Vector3(RandomX,ThisObjectT.position.y+1,RandomZ);

		if(Physics.Raycast(ScanPointT.position,down, out hit, 3))
		{Ground=true;}
		else{Ground=false;}
		if(Ground)
		{CheckVisibility();}


	}
	void CheckVisibility()
	{
		if(ThisObjectT.GetComponent<CharacterController>()!=null)//если цель существо - смотрим на него
		{ScanPointT.LookAt(ThisObjectT.GetComponent<CharacterController>().bounds.center);}
		else
		{ScanPointT.LookAt(ThisObjectT.GetComponent<Renderer>().bounds.center);}//иначе строения
		

		forward=ScanPointT.TransformDirection(Vector3.forward);

		if(Physics.Raycast(ScanPointT.position,forward, out hit, 200))
		{
			ScanID=hit.collider.gameObject.GetInstanceID();
			if(ScanID==ThisID)
			{
				ReScan=false;
				ThisObject.SendMessage("GetWaypoint",ScanPoint,SendMessageOptions.DontRequireReceiver);
			}
			else
			{ReScan=true;}
		}
	}

public void StartScan(){ReScan=true;}
}
