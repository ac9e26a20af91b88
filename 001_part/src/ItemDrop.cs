/*
 * Watches its monster's health, rolls for an item drop once the monster reaches zero health, and
 * gives that item to the player when they come close. Update polls Monster.MonsterHPCheck every
 * eleventh frame. DropItems runs once, picks an ID from DropController's shared list, shows a
 * pooled drop and keeps a reference to it. While a drop is pending, the player coming within 0.6
 * units receives the item through InventoryUP.GiveItem, and the drop object is hidden.
 */
using UnityEngine;

[System.Serializable]
public class ItemDrop : MonoBehaviour
{     
  private int[] ItemID = new int[DropController.DropMassiveSize];
  private int MonsterHP = 100;
  static public GameObject Player;
  static public Transform PlayerT;
  private float DistTP;
  private int Couner = 10;

  private int ItenToGive;
  private int RandomItemVal;
  private bool ItemDropped;
  private GameObject DroppedItemObj;
  public int ChanseToDrop;
  private int Rand;
  
  public string[] ItemName = new string[2];

  private GameObject MonsterObj;
  private Transform MonsterObjT;
  
  private bool Drop;
  
  public void Start ()
  {
    // Shares the array set in DropController.Awake, so that Awake must already have run.
    ItemID = DropController.IDOfDropS;
    MonsterObj = this.gameObject;
    MonsterObjT = MonsterObj.transform;
  }

  public void Update ()
  {
   // Player is a static field, so all ItemDrop instances share the lookup once it succeeds.
   if(Player == null)
   {
     Player = GameObject.FindWithTag("Player");
     if(Player != null) PlayerT = Player.transform;
   }
   
    if(Drop == false)
    {
     if(Couner > 0)
     {
        Couner--;
     }else
     {
        Couner = 10;
        MonsterHP = (int)MonsterObj.GetComponent<Monster>().MonsterHPCheck();
        if(MonsterHP <= 0)
        {
          DropItems();            
        }
     }
    }

    if(ItemDropped == true)
    {
      DistTP = Vector3.Distance(PlayerT.position, MonsterObjT.position);
      if(DistTP < 0.6f)
      {
       // The display name is chosen by GameStat.Lang.
       InventoryUP.GiveItem(1, ItenToGive, ItemName[GameStat.Lang]);
       ItemDropped = false;
       DroppedItemObj.SetActive(false); 
      }
    }
  }
  
  public void DropItems () 
  {
    Rand = Random.Range(0, 100);
    // Rand is 0 to 99. With ChanseToDrop 30 the drop happens for 31 of the 100 values, and 99 or
    // more always drops.
    if(ChanseToDrop >= Rand)
    {
          RandomItemVal = Random.Range(0, DropController.ItemsTotal);
          ItenToGive = ItemID[RandomItemVal];     
          Debug.Log(DropController.ItemsTotal + " Drop " + ItenToGive);
          DropController.ShowDrop(ItenToGive, this.transform.position); 
          ItemDropped = true;
          DroppedItemObj = DropController.GetLastDrop();
    }  
    // This is set whatever the roll, so each monster rolls only once.
    Drop = true;  
  }
}
