/*
 * Publishes the inspector's item list to a static array so the static GiveItem can add item counts
 * to GameStat and announce named items.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {
	[System.Serializable]
	public class AllObj{
		public string Description = "";
		public int NameTextLine = -1;
	}
	public AllObj[] AllItems = new AllObj[100];
	public static AllObj[] AllItemsStatic = new AllObj[100];

	private int Count;
	void Start () {
		// Start must run before any GiveItem call; until then the static array holds only null
		// entries.
		Count = AllItems.Length-1;
		AllItemsStatic = new AllObj[AllItems.Length];
		while(Count>-1){
			AllItemsStatic[Count] = AllItems[Count];
			Count--;
		}
	}

	void Update () {
	}

	public static void GiveItem(int ID,int Qa){
		GameStat.Item[ID] += Qa;
		// A NameTextLine of -1 marks an item with no name line, which is added without a message.
		if(AllItemsStatic[ID].NameTextLine != -1){
			AllGUI.ShowMsg("+"+Qa+" "+Lang.Translate(AllItemsStatic[ID].NameTextLine));
		}
	}
}
