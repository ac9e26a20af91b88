/*
 * Restricts web builds to listed hosts. On target platforms 3, 4 and 5, Start locks the game,
 * splits the page address at each dot and calls Unlock if any piece exactly equals an entry in
 * AllowedSites. On all other platforms, Start unlocks at once. The lock state is written to
 * GameStat, and two optional objects are swapped to show it.
 */
using UnityEngine;

public class SiteLock : MonoBehaviour {

public GameObject AdModule;
public bool DemoTrigger;
public string[] AllowedSites = new string[10]; 

private int Count;
private int CountA;
private string AdressLine;
private string[] AdressLineSplit = new string[10];



public GameObject DeactivateIfLocked; //Объекты которые будут выключены на сайтах не из списка
public GameObject ActivateIfLocked; //Объекты которые будут включены на сайтах не из списка

public void Start(){
    bool TrueVal = true;

if(GameStat.TargPlatform == 3 || GameStat.TargPlatform == 4 || GameStat.TargPlatform == 5){
    AdressLine = Application.absoluteURL;
    // The address is split at each '.', so an allowed entry must equal a whole piece between dots,
    // including any scheme or path attached to that piece.
    AdressLineSplit = AdressLine.Split("."[0]);
    GameStat.GameIsLocked = true;
    if(DemoTrigger == TrueVal) GameStat.Demo = true;

    // Every allowed entry is compared with every piece, so Unlock can run once for each match.
    for(Count = AllowedSites.Length-1;0 <= Count;Count--)
    {
        for(CountA = AdressLineSplit.Length-1;0 <= CountA;CountA--)
        {
            if(AdressLineSplit[CountA] == AllowedSites[Count]) Unlock();

        }
    }
    // The locked objects are switched only when no piece matched.
    if(GameStat.GameIsLocked == TrueVal) {
        if(DeactivateIfLocked != null) DeactivateIfLocked.SetActive(false);
        if(ActivateIfLocked != null) ActivateIfLocked.SetActive(true);
    }
}
else Unlock();
}

public void Unlock() {
    bool TrueVal = true;
    Debug.Log("This site is ok");
    GameStat.GameIsLocked = false;
    if(DemoTrigger == TrueVal) GameStat.Demo = false;
    if(DeactivateIfLocked != null) DeactivateIfLocked.SetActive(true);
    if(ActivateIfLocked != null) ActivateIfLocked.SetActive(false);
}

public void Main(){
}
}
