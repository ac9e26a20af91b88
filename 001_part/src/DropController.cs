/*
 * Keeps pooled, inactive copies of up to three drop prefabs and shows one at a given spot when an
 * item ID is dropped. Awake publishes the inspector ID list into the static IDOfDropS, which
 * static ShowDrop and ItemDrop both read. Start counts the nonzero IDs into ItemsTotal and creates
 * DropCountStat + 1 copies of each of Drop[0] to Drop[2]. ShowDrop maps an ID to its slot,
 * activates that slot's next copy, records it for GetLastDrop and advances a cursor for that slot.
 * All of this state is static, so a second controller would overwrite it.
 */
using UnityEngine;

[System.Serializable]
public class DropController : MonoBehaviour
{ 
    static public int DropMassiveSize = 10;
    static public int DropCountStat = 4;
    /// <summary>
    /// Used only as a loop counter in Start.
    /// </summary>
    static public int[] DropCount = new int[DropMassiveSize];

    private int HowManyItemsCanBe = DropMassiveSize - 1;
    static public int ItemsTotal;
    public GameObject[] Drop = new GameObject[DropMassiveSize];
    public int[] IDOfDrop = new int[DropMassiveSize];   
    static public int[] IDOfDropS = new int[DropMassiveSize];
     
    static public int IDOfDropL;
    /// <summary>
    /// Index of the next pooled copy to show for each slot. It cycles from 0 to DropCountStat.
    /// </summary>
    static public int[] DropInstInUse = new int[DropMassiveSize];
      
    static public GameObject[] Drop_0 = new GameObject[DropMassiveSize+1];
    static public GameObject[] Drop_1 = new GameObject[DropMassiveSize+1];
    static public GameObject[] Drop_2 = new GameObject[DropMassiveSize+1];

    static public GameObject LastDroppedObject;
  public void Awake () 
  {
     // Assigns the array reference, so both names point to the same array.
     IDOfDropS = IDOfDrop;
  }

  public void Start () 
  {
     ItemsTotal = 0;
     while(HowManyItemsCanBe != -1)
     {
       // An ID of 0 counts as empty. ItemDrop draws from indices 0 to ItemsTotal - 1.
       if(IDOfDrop[HowManyItemsCanBe] != 0) ItemsTotal++;
       HowManyItemsCanBe--;
     }

    if(Drop[0] != null) 
    {
      DropCount[0] = DropCountStat;
      // Runs from 4 down to 0, which creates five copies.
      while(DropCount[0]!= -1) 
      {
         Drop_0[DropCount[0]] = Instantiate (Drop[0],new Vector3(0,0,0),new Quaternion(0,0,0,0));
         Drop_0[DropCount[0]].SetActive(false);
         DropCount[0]-= 1;
      }
    }

    if(Drop[1] != null) 
    {
      DropCount[1] = DropCountStat;
      while(DropCount[1]!= -1) 
      {
         Drop_1[DropCount[1]] = Instantiate (Drop[1],new Vector3(0,0,0),new Quaternion(0,0,0,0));
         Drop_1[DropCount[1]].SetActive(false);
         DropCount[1]-= 1;
      }
    }

    if(Drop[2] != null) 
    {
      DropCount[2] = DropCountStat;
      while(DropCount[2]!= -1) 
      {
         Drop_2[DropCount[2]] = Instantiate (Drop[2],new Vector3(0,0,0),new Quaternion(0,0,0,0));
         Drop_2[DropCount[2]].SetActive(false);
         DropCount[2]-= 1;
      }
    }
  }

  public static void ShowDrop(int DTS, Vector3 Where)
  {
    // Searches from the last index down for the highest index whose ID equals DTS, then replaces
    // DTS with that index. For example, IDs {7,12,3}: DTS 12 becomes 1, so Drop_1 is used. If
    // nothing matches, DTS keeps the ID value.
    IDOfDropL = IDOfDropS.Length-1;  
    while(IDOfDropL != -1) 
    {
        if(IDOfDropS[IDOfDropL] != DTS) 
        {
          IDOfDropL--;
        }else 
        {
          DTS = IDOfDropL;
          IDOfDropL = -1;
        } 
    }

   if(DTS == 0)
   {
     // The drop appears one unit above the given position.
     Drop_0[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y + 1,Where.z);
     Drop_0[DropInstInUse[DTS]].SetActive(true);
     LastDroppedObject = Drop_0[DropInstInUse[DTS]];
  }
   if(DTS == 1)
   {
     Drop_1[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y + 1,Where.z);
     Drop_1[DropInstInUse[DTS]].SetActive(true);
     LastDroppedObject = Drop_1[DropInstInUse[DTS]];
  }
   if(DTS == 2)
   {
     Drop_2[DropInstInUse[DTS]].transform.position = new Vector3(Where.x,Where.y + 1,Where.z);
     Drop_2[DropInstInUse[DTS]].SetActive(true);   
     LastDroppedObject = Drop_2[DropInstInUse[DTS]];
  }

  // The cursor goes 0,1,2,3,4 and then back to 0, so the sixth drop reuses the first copy.
  if(DropInstInUse[DTS] >= DropCountStat)
  {
    DropInstInUse[DTS] = 0;
  }     
  else
  {
    DropInstInUse[DTS] += 1;
  }
 }

 public static GameObject GetLastDrop ()
 {
   return LastDroppedObject;
 }
}
