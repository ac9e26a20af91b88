/*
 * Chooses up to four neighbouring waypoints for this point and sends a monster to one of them at
 * random. When no slot is set in the inspector, Update calls KnowDaWay every 500 frames. KnowDaWay
 * gathers every object tagged "AdvansedWaypoint" and runs up to four passes of CheckClose, which
 * walks the array from the last entry to the first and calls SetNewPoint for each better
 * candidate. CheckClose and SetNewPoint share PointsCount, DistToAdv, ClosestAdvWay and
 * ClosestIndex, so they only give a meaningful result inside KnowDaWay's loops. WID sends the
 * monster a "FindNextWaypoint" message carrying the chosen waypoint.
 */
using UnityEngine;

[System.Serializable]
public class AdvansedWaypoint : MonoBehaviour
{
  private GameObject Cube;
  private GameObject[] AdvWay;
  private GameObject ClosestAdvWay;
  private int ClosestIndex;
  
  private int PointsCount;
  /// <summary>
  /// Best distance found so far in the current pass. Starting at 1000 means points more than about
  /// 1001 units away are never chosen.
  /// </summary>
  private float DistToAdv = 1000;
  private int WayRandom;
  public GameObject WaypointToMove_1;
  public GameObject WaypointToMove_2;
  public GameObject WaypointToMove_3;
  public GameObject WaypointToMove_4;

  private RaycastHit hit;
  private Vector3 forward;
    
  private bool ScanForPoints;

  /// <summary>
  /// Frame countdown between scans in Update.
  /// </summary>
  private int Count = 500;
  private bool Init;

  public void Start()
  {
    // Needs at least one child; the first child is hidden at start.
    Cube = this.transform.GetChild(0).gameObject;
    Cube.SetActive(false);
   
    // Slots filled in the inspector are kept as they are, and scanning is switched on only when
    // all four are empty.
    if((WaypointToMove_1 == null) && (WaypointToMove_2 == null) && (WaypointToMove_3 == null) && (WaypointToMove_4 == null)) ScanForPoints = true;
  }

  public void KnowDaWay()
  {
    // Once a pass fills slot 1, later calls from Update skip the scan, so the first run that finds
    // any point fixes the result.
    if((WaypointToMove_1 == null) && (WaypointToMove_2 == null) && (WaypointToMove_3 == null) && (WaypointToMove_4 == null))
    {
      AdvWay = GameObject.FindGameObjectsWithTag("AdvansedWaypoint");
      // CheckClose lowers PointsCount on each call, so each loop visits every entry once, from the
      // last index down to 0.
      PointsCount = AdvWay.Length - 1;

      // Each pass keeps the nearest visible point still in AdvWay; the chosen one is then taken
      // out, so the next passes find the next nearest.
      while(PointsCount > -1)
      {
        CheckClose();   
      }

      WaypointToMove_1 = ClosestAdvWay;
      AdvWay[ClosestIndex] = null;
      // Resetting the best distance is required; otherwise the next pass could only accept points
      // closer than the one already taken. A pass that finds nothing leaves its slot empty.
      DistToAdv = 1000;
      ClosestAdvWay = null;
      PointsCount = AdvWay.Length-1;      
      
      while(PointsCount > -1)
      {
        CheckClose();
      }
      
      WaypointToMove_2 = ClosestAdvWay;      
      AdvWay[ClosestIndex] = null;
      DistToAdv = 1000;
      ClosestAdvWay = null;
      PointsCount = AdvWay.Length-1;      
      
      while(PointsCount > -1)
      {
        CheckClose();
      }

      WaypointToMove_3 = ClosestAdvWay;      
      AdvWay[ClosestIndex] = null;
      DistToAdv = 1000;
      ClosestAdvWay = null;
      PointsCount = AdvWay.Length-1;      
      
      while(PointsCount > -1)
      {
        CheckClose();
      }        
      WaypointToMove_4 = ClosestAdvWay;      
     }
  }

  public void Update()
  {
    if(ScanForPoints == true)
    {
      if(Count > 0)
      {
        Count--;
      }else
      {
        Count = 500;
        // Count runs from 500 down to 0 and then resets, so the interval is counted in frames, not
        // seconds.
        KnowDaWay();
      }
    }
  }

  public void WID(GameObject Monster)
  {
    // Range(1,5) with ints gives 1..4; an empty slot falls through to the next, and after slot 4
    // it falls back to the first slot that is set.
    WayRandom = Random.Range(1,5);

    if( (WaypointToMove_1 == null)&&
        (WaypointToMove_2 == null)&&
        (WaypointToMove_3 == null)&&
        (WaypointToMove_4 == null))
    {
      // With no neighbours, only an object named "EscapePoint" removes the monster; any other
      // point sends it nothing.
      if(this.gameObject.name == "EscapePoint")
      {
        Destroy(Monster);
      }
    }else
    {   
      if(WayRandom == 1) 
      {  
        if(WaypointToMove_1 == null)
        {
          WayRandom = 2;
        }else
        {
          Monster.SendMessage("FindNextWaypoint", WaypointToMove_1);
        }
      }

      if(WayRandom == 2) 
      {
        if(WaypointToMove_2 == null)
        {
          WayRandom = 3;
        }else
        {
          Monster.SendMessage("FindNextWaypoint", WaypointToMove_2);
        }      
      }

      if(WayRandom == 3) 
      {
        if(WaypointToMove_3 == null)
        {
          WayRandom = 4;
        }else
        {
          Monster.SendMessage("FindNextWaypoint", WaypointToMove_3);
        }      
      }

      if(WayRandom == 4) 
      {
        if(WaypointToMove_4 == null)
        {
          WayRandom = 100;
        }else
        {
          Monster.SendMessage("FindNextWaypoint", WaypointToMove_4);
        }
      }
      // Example: WayRandom 3 with slots 3 and 4 empty moves to 4, then to 100, and slot 1 is sent
      // if it is set. A slot that is hit keeps WayRandom unchanged, so exactly one message is
      // sent.
      if(WayRandom == 100)
      {
        if(WaypointToMove_1 != null) Monster.SendMessage("FindNextWaypoint", WaypointToMove_1);
        else if(WaypointToMove_2 != null) Monster.SendMessage("FindNextWaypoint", WaypointToMove_2);
        else Monster.SendMessage("FindNextWaypoint", WaypointToMove_3);
      }
    }
  }

  public void CheckClose() 
  {
    // A point qualifies if it is within DistToAdv + 1 and more than 1 unit away, which also rules
    // out this object itself. Because of the +1 slack, with a best of 5.0 a point at 5.8 still
    // replaces it.
    if(((PointsCount-1) <= AdvWay.Length) && (PointsCount > -1))
    {
      if(AdvWay[PointsCount] != null)
      {
        if(Vector3.Distance(AdvWay[PointsCount].transform.position, this.transform.position) < DistToAdv + 1)
        {
          if(Vector3.Distance(AdvWay[PointsCount].transform.position, this.transform.position) > 1)
          {      
            // Only points that GearBox.CheckVisibility reports as visible are taken.
            if(GearBox.CheckVisibility(this.gameObject, AdvWay[PointsCount]) == true)
            {
               SetNewPoint();  
            }
          }
        }
      }
    } 
    // The decrement runs on every call, so the loops in KnowDaWay always end.
    PointsCount--;
  }

  public void SetNewPoint()
  {
    ClosestAdvWay = AdvWay[PointsCount];
    ClosestIndex = PointsCount;
    // Storing the new distance tightens the bound for the rest of the pass.
    DistToAdv = Vector3.Distance(ClosestAdvWay.transform.position, this.transform.position);        
  }
}
