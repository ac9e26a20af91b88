/*
 * Shows or hides a list of objects by comparing one tracked value against each entry's
 * QuestIDState. The tracked value is a main or side quest state, an item count or the player role.
 * The comparison runs in Awake and every frame, but objects are toggled only when the tracked
 * value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestDependentObject : MonoBehaviour {
	public enum QuestS{MainQuests,SideQuests,Item,PlayerRole}
	public enum QuestL{ShowIfQuestStateSameOrMore,ShowIfQuestStateSame,ShowIfQuestStateSameOrLess}

	public QuestS QuestType;
	public int QuestID;
	private int QuestIDCurrentState;
	private int Count;
	private int LastCheck = -1;

	[System.Serializable]
	public class QuestObjeccts{
		public string Name = "";
		public GameObject Object;
		public int QuestIDState;
		public QuestL QuestLogic;
	}
	public QuestObjeccts [] QuestObjects = new QuestObjeccts[100];

	void Awake () {
		// A LastCheck of -1 forces the first pass to apply, unless the tracked value is itself -1.
		LastCheck = -1;
		CheckQuest();
	}

	void Start () {
	}

	void Update () {
		CheckQuest();
	}

	private void CheckQuest(){
		if(QuestType == QuestS.MainQuests){
			QuestIDCurrentState = GameStat.mainQuest[QuestID];
		}
		if(QuestType == QuestS.SideQuests){
			QuestIDCurrentState = GameStat.sideQuest[QuestID];
		}
		if(QuestType == QuestS.Item){
			QuestIDCurrentState = GameStat.Item[QuestID];
		}
		if(QuestType == QuestS.PlayerRole){
			QuestIDCurrentState = GameStat.PlayerRole;
		}

		if(LastCheck != QuestIDCurrentState){
			LastCheck = QuestIDCurrentState;
			Count = QuestObjects.Length-1;
			while(Count>-1){
				if(QuestObjects[Count].Object != null){
					// Example with QuestIDState 3: SameOrMore shows at 3 and 4 and hides at 2,
					// Same shows only at 3, and SameOrLess shows at 2 and 3 and hides at 4.
					// Entries without an Object are skipped.
					if(QuestObjects[Count].QuestLogic == QuestL.ShowIfQuestStateSameOrMore){
						if(QuestIDCurrentState >= QuestObjects[Count].QuestIDState){
							QuestObjects[Count].Object.SetActive(true);
						}else{
							QuestObjects[Count].Object.SetActive(false);
						}
					}
					if(QuestObjects[Count].QuestLogic == QuestL.ShowIfQuestStateSame){
						if(QuestIDCurrentState == QuestObjects[Count].QuestIDState){
							QuestObjects[Count].Object.SetActive(true);
						}else{
							QuestObjects[Count].Object.SetActive(false);
						}
					}
					if(QuestObjects[Count].QuestLogic == QuestL.ShowIfQuestStateSameOrLess){
						if(QuestIDCurrentState <= QuestObjects[Count].QuestIDState){
							QuestObjects[Count].Object.SetActive(true);
						}else{
							QuestObjects[Count].Object.SetActive(false);
						}
					}
				}
				Count--;
			}
		}
	}
}
