/*
 * Shows a touch-driven, paged inventory grid of item counts held in GameStat.Item. Each frame,
 * Update rebuilds every cell rect from the screen size and reads touches. A touch can toggle the
 * panel, turn pages with the arrows, or record a tapped cell number in SlotPressedID. OnGUI walks
 * item numbers 1 to 40 and packs the owned ones (count above zero) into cells in order. It draws
 * only those that fall on the current page, and turns a pending cell tap into ItemPressedID.
 * CheckCellID keeps the walk's current rects, count and picture in step. The static CheckItem and
 * GiveItem read and add to the same counts.
 */
using System;
using UnityEngine;

[Serializable]
public class InventoryUP : MonoBehaviour
{
	/// <summary>
	/// Only adds one extra empty cell, drawn at PlaceForWeapon.
	/// </summary>
	public bool EquippingCharacter = true;

	public bool OneLineInvent;

	[NonSerialized]
	public static int InventorySize = 4;

	public InTy InventoryType;

	/// <summary>
	/// Indexed by the same item number as GameStat.Item, through SetVal in CheckCellID.
	/// </summary>
	public Texture2D[] ItemPic = new Texture2D[52];

	private Vector2 touchPosition;

	public Texture2D Inventory;

	private Rect InventoryT;

	[NonSerialized]
	public static Texture2D InventoryBtn;

	public Texture2D ArrowLeft;

	public Texture2D ArrowRight;

	private Rect ArrowLeftR;

	private Rect ArrowRightR;

	public Texture2D PlaceForItem;

	private Rect PlaceForItem_1;

	private Rect PlaceForItem_2;

	private Rect PlaceForItem_3;

	private Rect PlaceForItem_4;

	private Rect PlaceForItem_5;

	private Rect PlaceForItem_6;

	private Rect PlaceForItem_7;

	private Rect PlaceForItem_8;

	private Rect PlaceForItemQ_1;

	private Rect PlaceForItemQ_2;

	private Rect PlaceForItemQ_3;

	private Rect PlaceForItemQ_4;

	private Rect PlaceForItemQ_5;

	private Rect PlaceForItemQ_6;

	private Rect PlaceForItemQ_7;

	private Rect PlaceForItemQ_8;

	private Rect PlaceForWeapon;

	private Rect PlaceForItemLocateR;

	private Rect PlaceForItemLocateQR;

	private bool InventOpened;

	private int PressDelay;

	private int ItemListing;

	private int CellID;

	private int SlotsUsed;

	private int ItemID;

	private int ItemID_N;

	private Texture2D ItemTexture;

	/// <summary>
	/// Both the number of item IDs OnGUI scans and the start of its SlotsUsed countdown. The page
	/// thresholds and the CheckCellID table are written for 40.
	/// </summary>
	public int MaxSlots = 40;

	private int MaxSlots1;

	private float InvWidth = 0.1f;

	private int ItemPressedID;

	private int ItemPressedIDRe;

	/// <summary>
	/// -1 means no pending tap; 1 to 8 is the cell number that was tapped.
	/// </summary>
	private int SlotPressedID = -1;

	private int SetVal;

	private GUIStyle EmtyGUI;

	public virtual void Start()
	{
		// Used by ProsseingItem to turn the countdown ID back into an item number.
		MaxSlots1 = MaxSlots + 1;
		// AlwaysShown opens the panel at start; only UseButton gets a toggle button.
		if (InventoryType == InTy.AlwaysShown)
		{
			InventOpened = true;
		}
		InventoryBtn = UMStats.BPc;
		EmtyGUI = UMStats.EGUI;
	}

	public virtual void Update()
	{
		if (InventoryType != InTy.Hidden)
		{
			if (PressDelay != 0)
			{
				PressDelay--;
			}
			// Sizes use screen width for both sides, so cells stay square. The second row of cells
			// sits 0.2 of screen height below the first.
			InventoryT = new Rect(UnityEngine.Screen.width * 0.01f, UnityEngine.Screen.height * 0.35f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_1 = new Rect(UnityEngine.Screen.width * 0.4f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_2 = new Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_3 = new Rect(UnityEngine.Screen.width * 0.62f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_4 = new Rect(UnityEngine.Screen.width * 0.73f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_5 = new Rect(UnityEngine.Screen.width * 0.4f, UnityEngine.Screen.height * 0.21f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_6 = new Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.21f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_7 = new Rect(UnityEngine.Screen.width * 0.62f, UnityEngine.Screen.height * 0.21f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			PlaceForItem_8 = new Rect(UnityEngine.Screen.width * 0.73f, UnityEngine.Screen.height * 0.21f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			if (!OneLineInvent)
			{
				ArrowLeftR = new Rect(UnityEngine.Screen.width * 0.29f, UnityEngine.Screen.height * 0.1f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
				ArrowRightR = new Rect(UnityEngine.Screen.width * 0.84f, UnityEngine.Screen.height * 0.1f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			}
			if (OneLineInvent == true)
			{
				ArrowLeftR = new Rect(UnityEngine.Screen.width * 0.29f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
				ArrowRightR = new Rect(UnityEngine.Screen.width * 0.84f, UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			}
			// Each count label sits inside its cell, offset 0.01 of width to the right and 0.08 of
			// height down.
			PlaceForItemQ_1 = new Rect(UnityEngine.Screen.width * 0.41f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_2 = new Rect(UnityEngine.Screen.width * 0.52f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_3 = new Rect(UnityEngine.Screen.width * 0.63f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_4 = new Rect(UnityEngine.Screen.width * 0.74f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_5 = new Rect(UnityEngine.Screen.width * 0.41f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_6 = new Rect(UnityEngine.Screen.width * 0.52f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_7 = new Rect(UnityEngine.Screen.width * 0.63f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForItemQ_8 = new Rect(UnityEngine.Screen.width * 0.74f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * InvWidth, UnityEngine.Screen.width * 0.05f);
			PlaceForWeapon = new Rect(UnityEngine.Screen.width * 0.01f, UnityEngine.Screen.height * 0.2f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.width * 0.1f);
			// Every touch is checked on every frame, not just new ones. The 10-frame PressDelay
			// keeps a held finger from firing again each frame.
			for (int i = 0; i < Input.touchCount; i++)
			{
				touchPosition = Input.GetTouch(i).position;
				// Touch y counts from the bottom and GUI y from the top. Flipping it makes
				// Contains match the drawn rects.
				touchPosition.y = UnityEngine.Screen.height - touchPosition.y;
				if (PressDelay != 0 || Time.timeScale == 0f)
				{
					continue;
				}
				if (InventoryT.Contains(touchPosition) && InventoryType == InTy.UseButton)
				{
					PressDelay = 10;
					InventOpened = !InventOpened;
				}
				// While the panel is closed, arrow and cell taps are ignored.
				if (InventOpened != true)
				{
					continue;
				}
				if (ArrowLeftR.Contains(touchPosition))
				{
					PressDelay = 10;
					if (ItemListing != 0)
					{
						ItemListing--;
					}
				}
				if (ArrowRightR.Contains(touchPosition) && PressDelay == 0)
				{
					PressDelay = 10;
					// The last page is 4 for two rows and 9 for one row; OnGUI hides the right
					// arrow there.
					if (ItemListing < (OneLineInvent ? 9 : 4))
					{
						ItemListing++;
					}
				}
				// Cell taps only record the cell number and set no delay; OnGUI resolves the
				// number to an item.
				if (PlaceForItem_1.Contains(touchPosition))
				{
					DoSomthingWithItem(1);
				}
				if (PlaceForItem_2.Contains(touchPosition))
				{
					DoSomthingWithItem(2);
				}
				if (PlaceForItem_3.Contains(touchPosition))
				{
					DoSomthingWithItem(3);
				}
				if (PlaceForItem_4.Contains(touchPosition))
				{
					DoSomthingWithItem(4);
				}
				// In one-row mode the second row takes no taps.
				if (!OneLineInvent)
				{
					if (PlaceForItem_5.Contains(touchPosition))
					{
						DoSomthingWithItem(5);
					}
					if (PlaceForItem_6.Contains(touchPosition))
					{
						DoSomthingWithItem(6);
					}
					if (PlaceForItem_7.Contains(touchPosition))
					{
						DoSomthingWithItem(7);
					}
					if (PlaceForItem_8.Contains(touchPosition))
					{
						DoSomthingWithItem(8);
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		if (InventoryType == InTy.UseButton && InventoryType != InTy.Hidden && Time.timeScale != 0f)
		{
			// The button background is drawn first, then the inventory icon on top of it.
			GUI.DrawTexture(InventoryT, InventoryBtn);
			GUI.DrawTexture(InventoryT, Inventory);
		}
		// When closed or at a timeScale of 0 nothing is drawn; Update also blocks taps then.
		if (InventOpened != true || Time.timeScale == 0f)
		{
			return;
		}
		GUI.DrawTexture(PlaceForItem_1, PlaceForItem);
		GUI.DrawTexture(PlaceForItem_2, PlaceForItem);
		GUI.DrawTexture(PlaceForItem_3, PlaceForItem);
		GUI.DrawTexture(PlaceForItem_4, PlaceForItem);
		if (!OneLineInvent)
		{
			GUI.DrawTexture(PlaceForItem_5, PlaceForItem);
			GUI.DrawTexture(PlaceForItem_6, PlaceForItem);
			GUI.DrawTexture(PlaceForItem_7, PlaceForItem);
			GUI.DrawTexture(PlaceForItem_8, PlaceForItem);
		}
		if (ItemListing != 0)
		{
			GUI.DrawTexture(ArrowLeftR, ArrowLeft);
		}
		// With 40 items, two rows of 8 give pages 0 to 4 and one row of 4 gives pages 0 to 9.
		if (ItemListing != (OneLineInvent ? 9 : 4))
		{
			GUI.DrawTexture(ArrowRightR, ArrowRight);
		}
		if (EquippingCharacter == true)
		{
			GUI.DrawTexture(PlaceForWeapon, PlaceForItem);
		}
		// Resets the walk for this pass: start at cell 0 with item 1's count and picture. ItemID
		// counts down from 40 to 1, and the item paired with it is 41 - ItemID.
		CellID = 0;
		SlotsUsed = MaxSlots;
		ItemID = MaxSlots;
		ItemID_N = GameStat.Item[1];
		PlaceForItemLocateQR = PlaceForItemQ_1;
		PlaceForItemLocateR = PlaceForItem_1;
		ItemTexture = ItemPic[1];
		while (ItemID != 0)
		{
			// Items with a zero count take no cell, so owned items are packed in item-number
			// order.
			if (ItemID_N > 0)
			{
				// A pending tap is matched to the owned item in that cell number on the shown page,
				// then cleared.
				if (SlotPressedID == CellID + 1 && (MaxSlots - SlotsUsed) / (OneLineInvent ? 4 : 8) == ItemListing)
				{
					ProsseingItem(ItemID);
					SlotPressedID = -1;
				}
				if (!OneLineInvent)
				{
					// SlotsUsed starts at 40 and drops once per owned item, so the first eight
					// owned items are 40 to 33 (page 0), the next eight 32 to 25 (page 1), and so
					// on. Example: with ten owned items, page 1 shows the 9th and 10th in the
					// first two cells.
					if (ItemListing == 0 && SlotsUsed > 32)
					{
						ShowItem();
					}
					if (ItemListing == 1 && SlotsUsed > 24 && SlotsUsed < 33)
					{
						ShowItem();
					}
					if (ItemListing == 2 && SlotsUsed > 16 && SlotsUsed < 25)
					{
						ShowItem();
					}
					if (ItemListing == 3 && SlotsUsed > 8 && SlotsUsed < 17)
					{
						ShowItem();
					}
					if (ItemListing == 4 && SlotsUsed > 0 && SlotsUsed < 9)
					{
						ShowItem();
					}
					// CellID wraps after eight items, so the first item of each page lands in the
					// first cell.
					if (CellID < 7)
					{
						CellID++;
					}
					else
					{
						CellID = 0;
					}
				}
				if (OneLineInvent == true)
				{
					// Same banding with four items per page: 40 to 37 is page 0, down to 4 to 1 on
					// page 9.
					if (ItemListing == 0 && SlotsUsed > 36)
					{
						ShowItem();
					}
					if (ItemListing == 1 && SlotsUsed > 32 && SlotsUsed < 37)
					{
						ShowItem();
					}
					if (ItemListing == 2 && SlotsUsed > 28 && SlotsUsed < 33)
					{
						ShowItem();
					}
					if (ItemListing == 3 && SlotsUsed > 24 && SlotsUsed < 29)
					{
						ShowItem();
					}
					if (ItemListing == 4 && SlotsUsed > 20 && SlotsUsed < 25)
					{
						ShowItem();
					}
					if (ItemListing == 5 && SlotsUsed > 16 && SlotsUsed < 21)
					{
						ShowItem();
					}
					if (ItemListing == 6 && SlotsUsed > 12 && SlotsUsed < 17)
					{
						ShowItem();
					}
					if (ItemListing == 7 && SlotsUsed > 8 && SlotsUsed < 13)
					{
						ShowItem();
					}
					if (ItemListing == 8 && SlotsUsed > 4 && SlotsUsed < 9)
					{
						ShowItem();
					}
					if (ItemListing == 9 && SlotsUsed > 0 && SlotsUsed < 5)
					{
						ShowItem();
					}
					if (CellID < 3)
					{
						CellID++;
					}
					else
					{
						CellID = 0;
					}
				}
				// SlotsUsed only drops for owned items, while ItemID drops for every ID.
				SlotsUsed--;
				ItemID--;
				// Moves to the rects for the new CellID and loads the next item's count and
				// picture.
				CheckCellID();
			}
			else
			{
				ItemID--;
				CheckCellID();
			}
		}
	}

	/// <summary>
	/// Makes two lookups: CellID to that cell's picture and count rects, and ItemID to the item
	/// number SetVal.
	/// </summary>
	private void CheckCellID()
	{
		if (CellID == 0)
		{
			PlaceForItemLocateQR = PlaceForItemQ_1;
			PlaceForItemLocateR = PlaceForItem_1;
		}
		if (CellID == 1)
		{
			PlaceForItemLocateQR = PlaceForItemQ_2;
			PlaceForItemLocateR = PlaceForItem_2;
		}
		if (CellID == 2)
		{
			PlaceForItemLocateQR = PlaceForItemQ_3;
			PlaceForItemLocateR = PlaceForItem_3;
		}
		if (CellID == 3)
		{
			PlaceForItemLocateQR = PlaceForItemQ_4;
			PlaceForItemLocateR = PlaceForItem_4;
		}
		if (CellID == 4)
		{
			PlaceForItemLocateQR = PlaceForItemQ_5;
			PlaceForItemLocateR = PlaceForItem_5;
		}
		if (CellID == 5)
		{
			PlaceForItemLocateQR = PlaceForItemQ_6;
			PlaceForItemLocateR = PlaceForItem_6;
		}
		if (CellID == 6)
		{
			PlaceForItemLocateQR = PlaceForItemQ_7;
			PlaceForItemLocateR = PlaceForItem_7;
		}
		if (CellID == 7)
		{
			PlaceForItemLocateQR = PlaceForItemQ_8;
			PlaceForItemLocateR = PlaceForItem_8;
		}
		// For ItemID 39 down to 1, SetVal is 41 - ItemID: 39 gives 2 and 1 gives 40. At ItemID 0
		// no branch matches, so SetVal keeps 40 and the loop then ends.
		if (ItemID == 39)
		{
			SetVal = 2;
		}
		if (ItemID == 38)
		{
			SetVal = 3;
		}
		if (ItemID == 37)
		{
			SetVal = 4;
		}
		if (ItemID == 36)
		{
			SetVal = 5;
		}
		if (ItemID == 35)
		{
			SetVal = 6;
		}
		if (ItemID == 34)
		{
			SetVal = 7;
		}
		if (ItemID == 33)
		{
			SetVal = 8;
		}
		if (ItemID == 32)
		{
			SetVal = 9;
		}
		if (ItemID == 31)
		{
			SetVal = 10;
		}
		if (ItemID == 30)
		{
			SetVal = 11;
		}
		if (ItemID == 29)
		{
			SetVal = 12;
		}
		if (ItemID == 28)
		{
			SetVal = 13;
		}
		if (ItemID == 27)
		{
			SetVal = 14;
		}
		if (ItemID == 26)
		{
			SetVal = 15;
		}
		if (ItemID == 25)
		{
			SetVal = 16;
		}
		if (ItemID == 24)
		{
			SetVal = 17;
		}
		if (ItemID == 23)
		{
			SetVal = 18;
		}
		if (ItemID == 22)
		{
			SetVal = 19;
		}
		if (ItemID == 21)
		{
			SetVal = 20;
		}
		if (ItemID == 20)
		{
			SetVal = 21;
		}
		if (ItemID == 19)
		{
			SetVal = 22;
		}
		if (ItemID == 18)
		{
			SetVal = 23;
		}
		if (ItemID == 17)
		{
			SetVal = 24;
		}
		if (ItemID == 16)
		{
			SetVal = 25;
		}
		if (ItemID == 15)
		{
			SetVal = 26;
		}
		if (ItemID == 14)
		{
			SetVal = 27;
		}
		if (ItemID == 13)
		{
			SetVal = 28;
		}
		if (ItemID == 12)
		{
			SetVal = 29;
		}
		if (ItemID == 11)
		{
			SetVal = 30;
		}
		if (ItemID == 10)
		{
			SetVal = 31;
		}
		if (ItemID == 9)
		{
			SetVal = 32;
		}
		if (ItemID == 8)
		{
			SetVal = 33;
		}
		if (ItemID == 7)
		{
			SetVal = 34;
		}
		if (ItemID == 6)
		{
			SetVal = 35;
		}
		if (ItemID == 5)
		{
			SetVal = 36;
		}
		if (ItemID == 4)
		{
			SetVal = 37;
		}
		if (ItemID == 3)
		{
			SetVal = 38;
		}
		if (ItemID == 2)
		{
			SetVal = 39;
		}
		if (ItemID == 1)
		{
			SetVal = 40;
		}
		// Reads index SetVal, up to 40, so GameStat.Item and ItemPic need at least 41 entries.
		ItemID_N = GameStat.Item[SetVal];
		ItemTexture = ItemPic[SetVal];
	}

	private void DoSomthingWithItem(int ChB)
	{
		SlotPressedID = ChB;
	}

	private void ProsseingItem(int PRI)
	{
		ItemPressedID = PRI;
		// 41 - PRI gives the item number: a PRI of 40 is item 1 and a PRI of 1 is item 40.
		ItemPressedIDRe = MaxSlots1 - ItemPressedID;
	}

	private void ShowItem()
	{
		// With no picture, neither the icon nor the count is drawn.
		if (ItemTexture != null)
		{
			GUI.DrawTexture(PlaceForItemLocateR, ItemTexture);
			GUI.Label(PlaceForItemLocateQR, "" + ItemID_N);
		}
	}

	public static int CheckItem(int ItemID)
	{
		return GameStat.Item[ItemID];
	}

	public static void GiveItem(int NOfItems, int ItemID, string ItemName)
	{
		// Adds NOfItems to the stored count and shows the message "name + n".
		GameStat.Item[ItemID] = GameStat.Item[ItemID] + NOfItems;
		GameStat.ShowMsg(ItemName + " + " + NOfItems);
	}
}
