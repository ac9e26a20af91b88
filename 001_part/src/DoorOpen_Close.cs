/*
 * Makes a clicked object act as a hinged door, loot crate, sliding door or exit to another scene.
 * Click checks the lock mode in Door and calls OpenOrClose, which either loads a scene or sets a
 * start and target value in FromTo and a countdown in Timer. Update lowers Timer and, while it is
 * positive, eases rotation or local x position from FromTo.x toward FromTo.y. Start must run
 * first, since it records the rest pose in StartXYZ that every target is measured from.
 */
using UnityEngine;



[System.Serializable]
public class DoorOpen_Close : MonoBehaviour {
	
	public ModeE Type;
	public string AnotherLevel = "";
	public int IdOfDoor=0;
	
	
	private float Timer=0;
	private bool OpenedByPlayer = false;
	private bool DoorOpen = false;
	
	public int HowManyItemsToGive=0;
	public int ItemIDToGive=0;
	
	public int KeyItemID=0;
	
	private Vector2 FromTo;
	private Vector3 StartXYZ;
	
	public ModeD Door=ModeD.Opened;	
    public bool OpenOutide=false;
	
	
	private Transform DoorT;
	
    /// <summary>
    /// Index 0 plays on every OpenOrClose call; index 1 plays when a locked or closed door is
    /// clicked.
    /// </summary>
    public int[] OpendAndLockedSound = new int[2];
	
	public string[] ItemName = new string[2];
	[HideInInspector]
	public bool BonusTaken =false;
	
	public virtual void Start () {
		DoorT = transform;
		StartXYZ = DoorT.rotation.eulerAngles;
		BonusTaken = false;
		
		// For sliding doors StartXYZ holds the local position, not Euler angles, and OpenOrClose
		// reads its x.
		if (Type == ModeE.SliderDoor) { StartXYZ = DoorT.localPosition; }	
	}
	
	public virtual void Update () {
	    
		if (Timer>0) {
			// At 0.9 per second, a Timer of 1 lasts about 1.1 seconds and a crate's Timer of 2
			// about 2.2, which is how long each movement runs.
			Timer -= 0.9f*Time.deltaTime;
		}
		
		
		if (Type == ModeE.LootCrate) {
		if (OpenedByPlayer == true)
		if(Timer<=0) {
			OpClA();
			OpenedByPlayer = false;
		}
		}
		
		if (Type == ModeE.Door) { if (Timer>0) {
			FromTo.x = Mathf.LerpAngle(FromTo.x, FromTo.y, Time.deltaTime*4);
			
			DoorT.rotation = Quaternion.Euler(StartXYZ.x, FromTo.x, StartXYZ.z);
		}
		}
		
		if (Type == ModeE.SliderDoor) { if (Timer>0) {
			FromTo.x = Mathf.Lerp(FromTo.x, FromTo.y, Time.deltaTime*4);
			
			DoorT.localPosition = new Vector3(FromTo.x, StartXYZ.y, StartXYZ.z);
		}
		}
		
	}
	
	public virtual void Click(){
		
		if (Type == ModeE.LootCrate)
		if (BonusTaken == false)
		{
		   BonusTaken = true;
		   InventoryUP.GiveItem(HowManyItemsToGive, ItemIDToGive, ItemName[GameStat.Lang]);
		}
		
		if (Door == ModeD.Opened) {
			OpenOrClose(1);
		}
		
		if (Door == ModeD.OpenWithKey) {
			if (InventoryUP.CheckItem(KeyItemID) >0) {
			   OpenOrClose(1);
			} else { 
			  GameStat.ShowMsg (UMLang.LockedT);
			  UMSounds.SoundPlay(OpendAndLockedSound[1]);
			}
		}
		
		if (Door == ModeD.Closed) {
			UMSounds.SoundPlay(OpendAndLockedSound[1]);
		}
		
		if (Door == ModeD.Child) {
		    // Child parts hand the click to their parent object, which handles it instead.
		    transform.parent.gameObject.SendMessage("Click");
		}
		
	}
	
	public virtual void OpenOrClose (int AdditionalParameter){
		
		if (Type==ModeE.DoorToAnotherLevel) {
			LoadNextRoom();
		}
		
		if (Type==ModeE.Door || Type==ModeE.LootCrate) {
		  // Closing is checked first and sets Timer to 1, so the opening block below is skipped in
		  // the same call. Example: with StartXYZ.y 0 and OpenOutide false, opening eases from 0
		  // to 90 and closing from 90 back to 0.
		  if (Timer<=0 && DoorOpen == true) {
			Timer = 1;
			DoorOpen = false;
			
			if (OpenOutide==false) { FromTo.x = StartXYZ.y+90; } else { FromTo.x = StartXYZ.y-90;}
			FromTo.y = StartXYZ.y;
			
		}
		
		if (Timer<=0 && DoorOpen == false) {
			Timer = 1;
			FromTo.x = StartXYZ.y;
			DoorOpen = true;
			
			if (OpenOutide==false) { FromTo.y = StartXYZ.y+90; } else { FromTo.y = StartXYZ.y-90; }
			
			if (AdditionalParameter == 1) {
				OpenedByPlayer = true;
				if (Type == ModeE.LootCrate) { Timer =2; }
			}
		}
		}
		
		if (Type==ModeE.SliderDoor) {
		  if (Timer<=0 && DoorOpen == true) {
			Timer = 1;
			DoorOpen = false;
			
			FromTo.y = StartXYZ.x;
			FromTo.x = StartXYZ.x-140;
		}
		
		if (Timer<=0 && DoorOpen == false) {
			Timer = 1;
			
			FromTo.x = StartXYZ.x;
			DoorOpen = true;
			
			FromTo.y =  StartXYZ.x-140;
			
		}
		}
		
		UMSounds.SoundPlay(OpendAndLockedSound[0]);
		
	}
	
	public virtual void OpClA (){
		if (Door == ModeD.Opened) {
			OpenOrClose(0);
		}
	}

	public virtual void PrizeIn (int PrizeN){
	
	    HowManyItemsToGive = PrizeN;
	
	}
	
	public virtual void LoadNextRoom (){
		
		GameStat.LastEnteredDoor = IdOfDoor;
		GameStat.ConvState = 0;
		UnityEngine.SceneManagement.SceneManager.LoadScene(AnotherLevel);
	}

	public virtual void Lock (){
	
	    Door = ModeD.Closed;
	}
	
	public virtual void Main (){
		
	}
	
}
public enum ModeE { Door, LootCrate, DoorToAnotherLevel, SliderDoor }
public enum ModeD { Opened, OpenWithKey, Closed, Child }
