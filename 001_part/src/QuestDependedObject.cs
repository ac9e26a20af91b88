/*
 * Shows or hides scene objects based on quest progress held in GameStat. About every 21 frames,
 * Update calls CheckQuest, which reads the quest named in QuestAndState.x, or the player role. It
 * then turns the QuestDependednt (and HideOnQuest) objects on or off according to QuestMode.
 * Activate and DeActivate swap between slot 0 and slot 1 for the threshold modes.
 */
using UnityEngine;

public enum ModeQ {ShowAndHideOnSideQuest, ReplaceAfterMainQuest, ReplaceAfterSideQuest, ActivateAtSpecificSideQuest, PlayerRoleDependent, ActivateAtSpecificMainQuest} 

public class QuestDependedObject : MonoBehaviour {

public GameObject[] QuestDependednt = new GameObject[2]; //Условия 0 - да, 1 - нет
public GameObject[] HideOnQuest = new GameObject[2]; //названия объектов для деактивации 0 - да, 1 - нет

private int Check;
private int Count;

public Vector2 QuestAndState;  //Первая цифра - ID Квеста, вторая - необходимое значение.
public ModeQ QuestMode;

/// <summary>
/// Check counts down from 20, so CheckQuest runs on one frame in 21.
/// </summary>
public void Update(){
    if(Check < 1){
        Check = 20;
        CheckQuest();
    }
    else Check--;
}

public void CheckQuest(){

    if(QuestMode == ModeQ.ShowAndHideOnSideQuest){
        // This mode needs an exact match of the side quest value with y. The QuestDependednt[0]
        // and HideOnQuest[0] slots are always set to opposite states.
        if(GameStat.sideQuest[(int)QuestAndState.x] == QuestAndState.y) {
            QuestDependednt[0].SetActive(true);
            if(HideOnQuest[0] != null) HideOnQuest[0].SetActive(false);
        }
        else{
            QuestDependednt[0].SetActive(false);
            if(HideOnQuest[0] != null) HideOnQuest[0].SetActive(true);
        }
    }
    if(QuestMode == ModeQ.ReplaceAfterMainQuest){
        // This mode is a threshold. Once the main quest reaches y or more, slot 1 replaces slot 0;
        // below y, slot 0 is shown again.
        if(GameStat.mainQuest[(int)QuestAndState.x] >= QuestAndState.y) Activate();
        else DeActivate();
    }
    if(QuestMode == ModeQ.ReplaceAfterSideQuest){
        if(GameStat.sideQuest[(int)QuestAndState.x] >= QuestAndState.y) Activate();
        else DeActivate();
    }
    if(QuestMode == ModeQ.ActivateAtSpecificSideQuest){
        // In this mode, the array index is treated as a quest value. Only the object whose index
        // equals the side quest's current value is active. For example, a value of 2 turns on slot
        // 2 and turns off all other slots. Null slots are skipped.
        for(Count = QuestDependednt.Length-1;Count != -1;Count--)
        {
            if(QuestDependednt[Count] != null){
            if(GameStat.sideQuest[(int)QuestAndState.x] == Count) QuestDependednt[Count].SetActive(true);
            if(GameStat.sideQuest[(int)QuestAndState.x] != Count) QuestDependednt[Count].SetActive(false);
            }
        }
    }
    if(QuestMode == ModeQ.ActivateAtSpecificMainQuest){
        for(Count = QuestDependednt.Length-1;Count != -1;Count--)
        {
            if(QuestDependednt[Count] != null){
            if(GameStat.mainQuest[(int)QuestAndState.x] == Count) QuestDependednt[Count].SetActive(true);
            if(GameStat.mainQuest[(int)QuestAndState.x] != Count) QuestDependednt[Count].SetActive(false);
            }
        }
    }
    if(QuestMode == ModeQ.PlayerRoleDependent){
        for(Count = QuestDependednt.Length-1;Count != -1;Count--)
        {
            if(QuestDependednt[Count] != null){
            // The same index matching is applied to GameStat.PlayerRole, so slot n is active only
            // for role n.
            if(Count == GameStat.PlayerRole) QuestDependednt[Count].SetActive(true);
            if(Count != GameStat.PlayerRole) QuestDependednt[Count].SetActive(false);
            }
        }
    }
}

public void Activate(){
    if(QuestDependednt[0] != null) QuestDependednt[0].SetActive(false);
    if(QuestDependednt[1] != null)QuestDependednt[1].SetActive(true);
}

public void DeActivate(){
   if(QuestDependednt[0] != null)  QuestDependednt[0].SetActive(true);
   if(QuestDependednt[1] != null) QuestDependednt[1].SetActive(false);
}




public void Main(){
}
}
