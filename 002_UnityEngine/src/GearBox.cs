/*
 * Finds the tagged GameObjects nearest to a given object and hands them out one at a time, and
 * also offers a raycast line-of-sight test. ScanObject fills or refreshes a per-tag ScanCache slot
 * in the static ScanRes array and stores its index in ScanResInUse. The Find methods then run a
 * minimum-distance search over that slot and flag the winner in AllTaggedCheck. FindClosest starts
 * a fresh sequence, while FindNextClosest keeps the flags, so repeated calls step outward. All of
 * this state is static and shared by every caller.
 */
using UnityEngine;

public class GearBox : MonoBehaviour
{						
	[System.Serializable]
	public class ScanCache
	{
	 /// <summary>
	 /// An empty or null Tag marks a free slot, and ScanObject claims the first free slot for a tag
	 /// it has not yet cached.
	 /// </summary>
	 public string Tag = string.Empty;
	 /// <summary>
	 /// A scan replaces this with the FindGameObjectsWithTag result and sizes the distance and
	 /// flag arrays to it.
	 /// </summary>
	 public GameObject[] AllTagged = new GameObject[100];
	 /// <summary>
	 /// A value of 1 marks an entry already returned by a Find method, so FindNextClosest skips it;
	 /// 0 means the entry is still available.
	 /// </summary>
	 public int[] AllTaggedCheck = new int[100];
	 public float[] AllTaggedDist = new float[100];
	}
	
	/// <summary>
	/// Holds one slot per tag, each created lazily by ScanObject, so at most 100 distinct tags can
	/// be cached.
	/// </summary>
	public static ScanCache[] ScanRes = new ScanCache[100];
	static int LastCheck = 0;
	static int ScanResInUse = 0;
	/// <summary>
	/// Scratch threshold that is rewritten on every step of a Find loop and is not carried from one
	/// call to the next.
	/// </summary>
	static float LastDist = 0.0f;
	
	static Vector3 Forward;
	static RaycastHit Hit;
	/// <summary>
	/// Best candidate so far and the result of every Find method; ScanObject resets it to null.
	/// </summary>
	static GameObject Object;
	
 /// <summary>
 /// Nulling every slot makes the next ScanObject rescan tags starting from slot 0, which forgets
 /// all returned flags.
 /// </summary>
 public static void ResetFinder()
 {
  LastCheck = 0;
  ScanResInUse = 0;
  LastDist = 0;
  Object = null;

  for (int b=0;b<ScanRes.Length;b++)
  {
   if (ScanRes[b] != null)
   {
    ScanRes[b] = null;
   }
  } 
 }
	 
	 /// <summary>
	 /// Leaves ThisObject rotated to face the target, then casts a ray 100 units forward with layer
	 /// mask 25. Returns true only when the first collider hit belongs to TargetObject itself, so a
	 /// hit on a child collider or on anything in between gives false.
	 /// </summary>
	 public static bool CheckVisibility(GameObject ThisObject, GameObject TargetObject)
	 {
	  ThisObject.transform.LookAt(TargetObject.transform);
	  Forward = ThisObject.transform.TransformDirection(Vector3.forward);
	   
	  if (Physics.Raycast (ThisObject.transform.position, Forward, out Hit, 100.0f, 25))
	  if (Hit.collider.gameObject.GetInstanceID()==TargetObject.GetInstanceID())
	  {
		   return true;
	  }
		
	  return false;
	 }
	 
	 public static GameObject FindClosest(GameObject ThisObject, string TagName)
	 {
   // Mode 0 scans the tag afresh from ThisObject and clears the returned flags.
   ScanObject(TagName, 0, ThisObject);

   for (int b=0;b<ScanRes[ScanResInUse].AllTagged.Length;b++)
   {
    if (ScanRes[ScanResInUse].AllTagged[b] != null)
    {
	   // The threshold is the current best's distance, or 100500 when there is none yet, so an
	   // object farther than 100500 is never picked.
	   if (Object != null)
	   {
	    LastDist = Vector3.Distance (Object.transform.position, ThisObject.transform.position);
	   } else {
	    LastDist = 100500;
	   }

	   // With distances 5, 3, 8: entry 0 beats 100500, entry 1 beats 5, and entry 2 loses to 3, so
	   // entry 1 is returned and flagged.
	   if (ScanRes[ScanResInUse].AllTaggedDist[b]<LastDist)
	   {
	    Object = ScanRes[ScanResInUse].AllTagged[b];
     LastCheck = b;
	   }
 	  }
	 }

	 if (Object != null)
	 ScanRes[ScanResInUse].AllTaggedCheck[LastCheck] = 1;

  return Object;
	 }
	 
	 
	 /// <summary>
	 /// Keeps earlier flags, so each call returns the nearest object not yet returned, and null
	 /// once every entry is flagged.
	 /// </summary>
	 public static GameObject FindNextClosest(GameObject ThisObject, string TagName)
	 {
   ScanObject(TagName, 1, ThisObject);

   for (int b=0;b<ScanRes[ScanResInUse].AllTagged.Length;b++)
   {
    if (ScanRes[ScanResInUse].AllTagged[b] != null)
    {
	   if (Object != null)
	   {
	    LastDist = Vector3.Distance (Object.transform.position, ThisObject.transform.position);
	   } else {
	    LastDist = 100500;
	   }

	   if (ScanRes[ScanResInUse].AllTaggedDist[b]<LastDist)
	   if (ScanRes[ScanResInUse].AllTaggedCheck[b]==0)
	   {
	    Object = ScanRes[ScanResInUse].AllTagged[b];
     LastCheck = b;
	   }
 	  }
	 }

	 if (Object != null)
	 ScanRes[ScanResInUse].AllTaggedCheck[LastCheck] = 1;

  return Object;
	 }
	 

	 /// <summary>
	 /// Same search as FindClosest, restricted to objects whose name equals Name exactly; returns
	 /// null when none match.
	 /// </summary>
	 public static GameObject FindClosest(GameObject ThisObject, string TagName, string Name)
	 {
   ScanObject(TagName, 0, ThisObject);

   for (int b=0;b<ScanRes[ScanResInUse].AllTagged.Length;b++)
   {
    if (ScanRes[ScanResInUse].AllTagged[b] != null)
    {
	   if (Object != null)
	   {
	    LastDist = Vector3.Distance (Object.transform.position, ThisObject.transform.position);
	   } else {
	    LastDist = 100500;
	   }

	   if (ScanRes[ScanResInUse].AllTaggedDist[b]<LastDist)
	   if (Name == ScanRes[ScanResInUse].AllTagged[b].name)
	   {
	    Object = ScanRes[ScanResInUse].AllTagged[b];
     LastCheck = b;
	   }
 	  }
	 }

	 if (Object != null)
	 ScanRes[ScanResInUse].AllTaggedCheck[LastCheck] = 1;

		if (Object!=null)
		{
		 if (Name != Object.name)
		 {
		  Object = null;
		 }
		}

  return Object;
	 }
	 
	 
	 
	 /// <summary>
	 /// Flags are shared with the unnamed variants for the same tag, so objects already returned by
	 /// either variant are skipped.
	 /// </summary>
	 public static GameObject FindNextClosest(GameObject ThisObject, string TagName, string Name)
	 {
   ScanObject(TagName, 1, ThisObject);

   for (int b=0;b<ScanRes[ScanResInUse].AllTagged.Length;b++)
   {
    if (ScanRes[ScanResInUse].AllTagged[b] != null)
    {
	   if (Object != null)
	   {
	    LastDist = Vector3.Distance (Object.transform.position, ThisObject.transform.position);
	   } else {
	    LastDist = 100500;
	   }

	   if (ScanRes[ScanResInUse].AllTaggedDist[b]<LastDist)
	   if (Name ==  ScanRes[ScanResInUse].AllTagged[b].name)
	   if (ScanRes[ScanResInUse].AllTaggedCheck[b]==0)
	   {
	    Object = ScanRes[ScanResInUse].AllTagged[b];
     LastCheck = b;
	   }
 	  }
	 }

	 if (Object != null)
	 ScanRes[ScanResInUse].AllTaggedCheck[LastCheck] = 1;

		if (Object!=null)
		{
		 if (Name != Object.name)
		 {
		  Object = null;
		 }
		}

  return Object;
	 }
	 
	 
	 /// <summary>
	 /// Scans the scene when the tag has no slot yet, or when Mode is 0 and the tag is cached. In
	 /// Mode 1 a cached slot keeps its list and flags and only refreshes its distances, so objects
	 /// tagged later appear only after a Mode 0 call or ResetFinder.
	 /// </summary>
	 public static void ScanObject(string Tag, int Mode, GameObject ThisObject)
	 {	 
		 Object = null;
	  
	  for (int b=0;b<ScanRes.Length;b++)
	  {
	   if (ScanRes[b]==null)
	   {
	    ScanRes[b] = new ScanCache();
	   }

	   // Slots fill in order from 0 and are cleared only all together, so a cached tag is always
	   // reached before the first free slot and is never cached twice.
	   if (ScanRes[b].Tag==null||ScanRes[b].Tag==string.Empty||(Mode==0&&ScanRes[b].Tag==Tag))
	   {
	    ScanRes[b].Tag = Tag;
	    ScanRes[b].AllTagged = GameObject.FindGameObjectsWithTag(Tag);
	    ScanRes[b].AllTaggedDist = new float[ScanRes[b].AllTagged.Length];
	    ScanRes[b].AllTaggedCheck = new int[ScanRes[b].AllTagged.Length];

     for (int c=0;c<ScanRes[b].AllTagged.Length;c++)
     {
      // Distances are measured from ThisObject here and again on each later call for the tag.
      ScanRes[b].AllTaggedDist[c] = Vector3.Distance (ScanRes[b].AllTagged[c].transform.position, ThisObject.transform.position);
     }

	    if (Mode==0)
	    {
	     for (int c=0;c<ScanRes[b].AllTaggedCheck.Length;c++)
	     {
	      ScanRes[b].AllTaggedCheck[c] = 0;
	     }
	    }
	    
	    ScanResInUse = b;
	    // Setting b to the array length ends the outer loop once a slot is chosen.
	    b = ScanRes.Length;
	   } else {
	    if (ScanRes[b].Tag == Tag)
	    {
	     for (int c=0;c<ScanRes[b].AllTagged.Length;c++)
	     if (ScanRes[b].AllTagged[c] != null)
	      ScanRes[b].AllTaggedDist[c] = Vector3.Distance (ScanRes[b].AllTagged[c].transform.position, ThisObject.transform.position);
	     ScanResInUse = b;
	     b = ScanRes.Length;
	    }
	   }
		 }
	 }
}
