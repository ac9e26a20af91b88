/*
 * Spawns monsters at this point on a timer, when the player is far enough away and
 * GameStat.MaxMonsters still allows it. Update counts TimerP down in seconds. Once the timer has
 * expired and the player is beyond MinDistance, Update uses up one from that budget, restarts the
 * timer and calls Spawn. When an alternative prefab is set, each spawn picks one of the two
 * prefabs at random. That choice can be held back until GameStat.mainQuest[QuestID] reaches
 * TargetQuestState.
 */
using UnityEngine;

[System.Serializable]
public class Respavner : MonoBehaviour
{
  private GameObject RespO;
  private Transform RespT;
  private GameObject Cube;

  private GameObject PlayerO; 
  private Transform PlayerT;

  private float DistRtoP;
  public float MinDistance = 10f;
  
  public float Timer = 0.0f;
  private bool CanResp;
  private float TimerP;
  
  public GameObject Monster;
  public GameObject AlternativeMonster;
  
  private bool SpawnAlternative;

  private int Rand;
  
  public bool StartRespAlternAfterQuest;
  public int QuestID;
  public int TargetQuestState;

  public void Start()
  {
    Cube = this.transform.GetChild(0).gameObject;
    // Needs at least one child; the first child is removed at start.
    Destroy(Cube);
    TimerP = Timer;
    RespO = this.gameObject;
    RespT = RespO.transform;
    PlayerO = GameObject.FindWithTag("Player"); 
    // An object tagged "Player" must exist at start.
    PlayerT = PlayerO.transform;
    if(AlternativeMonster != null) SpawnAlternative = true;
  }

  public void Update()
  {
    if(TimerP > 0)
    {
      TimerP -= 1 * Time.deltaTime;    
    }else
    {
      if(CanResp == false) 
      {      
          CanResp = true;
      }
    }  

    DistRtoP = Vector3.Distance(PlayerT.position, RespT.position);
  
    // CanResp stays true while the player is near, so the spawn happens as soon as the player
    // moves beyond MinDistance.
    if((DistRtoP > MinDistance) && (CanResp == true) && (GameStat.MaxMonsters > 0))
    {
      CanResp = false;
      TimerP = Timer;
      GameStat.MaxMonsters--;
      if(SpawnAlternative == false) Spawn(1);

      if(SpawnAlternative == true)
      {
        if(StartRespAlternAfterQuest == false) 
        {
          Rand = Random.Range(0, 100);
          // Rand is 0 to 99, and only 51 to 99 picks the main monster: 49% main, 51% alternative.
          if(Rand > 50) 
          {
            Spawn(1);
          }else{
            Spawn(2);
          }
        }else
        {
          if(GameStat.mainQuest[QuestID] >= TargetQuestState)
          {
            Rand = Random.Range(0, 100);
            if(Rand > 50) 
            {
              Spawn(1);
            }else{
              Spawn(2);
            }
          }else
          {
            // Until the quest state is reached, only the main monster spawns.
            Spawn(1);
          }
        }
      }
    }  
  }
  public void Spawn(int MonsterR)
  {
    if(MonsterR == 1) Instantiate (Monster ,RespT.position, RespT.rotation);
    if(MonsterR == 2) Instantiate (AlternativeMonster ,RespT.position, RespT.rotation);
  }
}
