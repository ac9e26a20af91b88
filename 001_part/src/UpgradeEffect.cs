/*
 * Pays passive income once per second of game time, based on an upgrade's level. Update scales
 * AddPerSec by the item level and LevelModifer, and AddPoints pays that amount. Components for
 * resource 0 also post their rate into CountAll and total all slots into AddPerSecAll.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeEffect : MonoBehaviour
{
    public System.Int32 UpgradeID;
    [System.NonSerialized]
    public static System.Int32 Count;
    [System.NonSerialized]
    public static System.Int32[] CountAll = new System.Int32[50];
    public System.Int32 AddPerSec;
    System.Int32 RealAdd;
    [System.NonSerialized]
    public static System.Int32 AddPerSecAll;
    public System.Single LevelModifer;
    System.Single SecCounter;
    public System.Int32 ResID;

    public virtual void Awake()
    {
        Count = CountAll.Length - 1;
        while (Count != -1)
        {
            CountAll[Count] = 0;
            Count--;
        }
    }

    public virtual void Update()
    {
        // For example, AddPerSec 5 at level 3 with modifier 1.5 gives (int)22.5, which is 22.
        RealAdd = (int)(AddPerSec * (CoinsHandler.Item[UpgradeID] * LevelModifer));

        if (SecCounter > 0)
            SecCounter = SecCounter - 1 * Time.deltaTime;
        else
        {
            SecCounter = 1;
            AddPoints();
        }

        if (ResID == 0)
        {
            CountAll[UpgradeID] = RealAdd;
            Count = CountAll.Length - 1;
            AddPerSecAll = 0;
            while (Count != -1)
            {
                AddPerSecAll = CountAll[Count] + AddPerSecAll;
                Count--;
            }
        }
    }

    public virtual void AddPoints()
    {
        if (CoinsHandler.Item[UpgradeID] > 0)
            GameStat.GiveCoin(RealAdd, ResID);
    }
}
