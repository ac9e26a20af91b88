using UnityEngine;

public class QuestFindItem : MonoBehaviour {

public int ItemID;
public Texture2D ItemPortrait;
private Rect PortraitR; //Рамка с портретом предмета
private Rect CounterR; //Рамка с количеством собранных предметов
/// <summary>
/// Completion needs CollectedItems to equal this exactly; a count that jumps past it never
/// completes.
/// </summary>
public int NowManyItemsToCollect; //Сколько нужно собрать
/// <summary>
/// Static, so all QuestFindItem instances share one counter and one completion flag; Start on any
/// instance resets them.
/// </summary>
static public int CollectedItems;  //Сколько уже собрали
public bool ActiveAtStart; //Активен ли квест в самом начале
public int QestID; //ID квеста, при условии завершения которого нужно собрать этот предмет
public int SetQestStateIfComplited; //ID состояния квеста, которое нужно установить после того как все предметы будут собраны.
private int ItemsAtBeginning; //Сколько всего было предметов в инвентаре в начале квеста.

static public bool QestIsActive;
static public bool QuestComplited;



public void Start(){
  QuestComplited = false;
      CollectedItems = 0;
    if(ActiveAtStart == true) InitQ();
    else QestIsActive = false;

    PortraitR = new Rect(Screen.width * 0.8f,Screen.height * 0.2f,Screen.width * 0.07f,Screen.width * 0.07f);
    CounterR = new Rect(Screen.width * 0.9f,Screen.height * 0.2f,Screen.width * 0.07f,Screen.width * 0.07f);

}

public void Update(){
    if(QuestComplited == false)if(NowManyItemsToCollect == CollectedItems){
        QuestComplited = true;
        Debug.Log("Quest: Quest complited.");
        GameStat.mainQuest[QestID] = SetQestStateIfComplited;
    }
    // Taking the item is consumed by resetting LastTakenItem to 0, so each pickup counts once and
    // only for the first instance with a matching ItemID.
    if(GameStat.LastTakenItem == ItemID){
        GameStat.LastTakenItem = 0;
        CollectedItems += 1;
    }
}

public void OnGUI(){

if(QestIsActive == true){
        GUI.DrawTexture(PortraitR,ItemPortrait);
        GUI.Label(CounterR,CollectedItems+"/"+NowManyItemsToCollect,UMStats.IMG);
    }

}


public void InitQ(){
    QestIsActive = true;
    ItemsAtBeginning = InventoryUP.CheckItem(20);
}




static public bool QuestCheck(){
return QuestComplited;
}

public void Main(){
}
}
