/*
 * Marks a place in the world: when the player comes within Distance and the CheckCondition rule
 * holds, it writes a conversation state and, in AllOnce mode, a main quest value. Update measures
 * the distance every frame until QuestComplited is set. ThisCheckCondition then decides whether
 * the condition holds.
 */
using UnityEngine;
public enum FQMd{OncePress,AllOnce}
public enum ChCo{No,Skills,SideQuest}
public class QuestFindPlace : MonoBehaviour {

public int CheckIDQuest;
public int CheckQuestVal;

public int IDOfQuest;  //Айди главного квеста, значение которого нужно изменить.
public int SetQuestValue;  //Установить значение конкретного квеста
/// <summary>
/// Static, so it is shared by every QuestFindPlace. Once one of them completes, all of them stop
/// checking until Awake resets it.
/// </summary>
static public bool QuestComplited;
public int SetConvState; //Установить значение состояния диалогового окна

public int Distance = 5; //Дистанция замечания у игрока
public FQMd Mode;
private GameObject ThisOb;
private Transform ThisObT;

private float RangeTO; //дистанция до игрока
public ChCo CheckCondition;



public void Awake() {QuestComplited = false;}

public void Start(){
    ThisOb = gameObject;
    ThisObT = ThisOb.transform;
}

public void Update(){
    if (!QuestComplited)
    {

        RangeTO = Vector3.Distance(ThisObT.position, GameStat.PlayerT.position);

        if (ThisCheckCondition() == true) {
            // In OncePress mode the quest is never marked complete, so ConvState is written again
            // on every frame the condition holds.
            if (Mode == FQMd.AllOnce) {
                GameStat.mainQuest[IDOfQuest] = SetQuestValue;
                QuestComplited = true;
            }
            GameStat.ConvState = SetConvState;
        }

    }
}



public bool ThisCheckCondition() {
    switch (CheckCondition) {
        case ChCo.No:
            return RangeTO < Distance;
        case ChCo.SideQuest:
            return (RangeTO < Distance && GameStat.sideQuest[CheckIDQuest] == CheckQuestVal);
        // Skills has no case of its own, so it falls here and never passes.
        default:
            return false;
    }
        
}

public bool QuestCheck() {
return QuestComplited;
}

public void Main(){

}
}
