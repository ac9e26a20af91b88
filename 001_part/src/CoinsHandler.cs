/*
 * Keeps the static economy state in step with PlayerPrefs. Awake loads per-level best scores,
 * currency totals into GameStat.CoinsTotal, item levels and UniqueCoin values, and the static
 * methods then buy, sell, reset and save them. Other scripts such as ClickObject and UpgradeEffect
 * read Item, so Awake needs to run before they use it. SaveMode sets GameStat.SaveModeS to 0 or 1,
 * and with 1, SaveGame adds pending CoinsToAdd into the totals before writing them.
 */
using UnityEngine;

[System.Serializable]
public class CoinsHandler : MonoBehaviour
{
    public SaveMd SaveMode;
    public string[] CantBuyUpgradeText = new string[2];
    [System.NonSerialized]
    public static string[] CantBuyUpgradeTextS = new string[2];

    [System.NonSerialized]
    public static System.Int32 CurScore = 0;
    [System.NonSerialized]
    public static System.Int32 Count;

    [System.NonSerialized]
    public static System.Int32[] Item = new System.Int32[50];
    [System.NonSerialized]
    public static System.Int32[] LevelScore = new System.Int32[20];
    [System.NonSerialized]
    public static System.Int32[] UniqueCoin = new System.Int32[51];

    public virtual void Awake()
    {
        if (SaveMode == SaveMd.Instatnt)
            GameStat.SaveModeS = 0;

        if (SaveMode == SaveMd.GameSave)
            GameStat.SaveModeS = 1;

        CurScore = 0;
        // Loads indices 19 down to 0 to fill the 20-slot LevelScore array, and a missing key reads
        // as 0.
        Count = 19;
        while (Count != -1)
        {
            LevelScore[Count] = PlayerPrefs.GetInt("LevelScore_" + Count);
            Count--;
        }
        CantBuyUpgradeTextS = CantBuyUpgradeText;
        Count = GameStat.CoinsTotal.Length - 1;
        while (Count != -1)
        {
            // Currencies 0 and 1 have their own keys, while index 2 and up use "CoinsTotal" plus
            // the index, such as CoinsTotal2. Values are stored as floats and truncated to int
            // here.
            if (Count == 0)
                GameStat.CoinsTotal[Count] = (int)PlayerPrefs.GetFloat("CoinsTotal");
            if (Count == 1)
                GameStat.CoinsTotal[Count] = (int)PlayerPrefs.GetFloat("AlterCoinsTotal");
            if (Count > 1)
                GameStat.CoinsTotal[Count] = (int)PlayerPrefs.GetFloat("CoinsTotal" + Count);
            Count--;
        }

        Count = Item.Length - 1;
        while (Count > -1)
        {
            Item[Count] = (int)PlayerPrefs.GetFloat("Item_" + Count);
            Count--;
        }

        Count = UniqueCoin.Length - 1;
        while (Count > -1)
        {
            UniqueCoin[Count] = PlayerPrefs.GetInt("UniqueCoin_" + Count);
            Count--;
        }
    }

    public virtual void Start()
    {

    }

    public static void EndLevel(int Level)
    {
        // Writes only a new best: a stored 120 with CurScore 150 saves 150, while 100 leaves 120.
        // Level must be within 0 to 19.
        if (CurScore > LevelScore[Level])
        {
            LevelScore[Level] = CurScore;
            PlayerPrefs.SetInt("LevelScore_" + Level, CurScore);
            Debug.Log("Score saved: " + CurScore);
        }
    }

    public static void CheckItem(int ItemNO)
    {
        PlayerPrefs.SetFloat("Item_" + ItemNO, Item[ItemNO]);
    }
    public static void BuyItem(int ItemNO, int Cost, int Type)
    {
        // Checks Cost only against currency Type. On success it deducts and saves that currency,
        // then raises the item level by 1. Otherwise it shows the message from CantBuyUpgradeTextS
        // for the current language.
        if (Cost <= GameStat.CoinsTotal[Type])
        {
            GameStat.CoinsTotal[Type] = GameStat.CoinsTotal[Type] - Cost;
            GameStat.SaveCoins(Type);

            Item[ItemNO] = Item[ItemNO] + 1;
            PlayerPrefs.SetFloat("Item_" + ItemNO, Item[ItemNO]);
        }
        else
            GameStat.ShowMsg(CantBuyUpgradeTextS[GameStat.Lang]);
    }
    public static void SellItem(int ItemNO)
    {
        // Has no lower bound, so selling at level 0 stores -1.
        Item[ItemNO] = Item[ItemNO] - 1;
        PlayerPrefs.SetFloat("Item_" + ItemNO, Item[ItemNO]);
    }
    public static void Reset(int Coin)
    {
        GameStat.CoinsTotal[Coin] = 0;
        GameStat.SaveCoins(Coin);
    }
    public static void ResetAll()
    {
        Count = GameStat.CoinsTotal.Length - 1;
        while (Count != -1)
        {
            GameStat.CoinsTotal[Count] = 0;
            GameStat.SaveCoins(Count);
            Count--;
        }
        Count = Item.Length - 1;
        while (Count != -1)
        {
            Item[Count] = 0;
            PlayerPrefs.SetFloat("Item_" + Count, 0);
            Count--;
        }
        // Clears currencies and items only, leaving UniqueCoin and LevelScore untouched.
        PlayerPrefs.SetFloat("CoinsTotal", 0);
    }

    public static void SaveCoins()
    {
        Count = GameStat.CoinsTotal.Length - 1;
        while (Count > -1)
        {
            // Adds each pending CoinsToAdd amount and then zeroes it, so a second call does not
            // count it twice.
            GameStat.CoinsTotal[Count] = GameStat.CoinsTotal[Count] + GameStat.CoinsToAdd[Count];
            GameStat.CoinsToAdd[Count] = 0;
            if (Count == 0)
                PlayerPrefs.SetFloat("CoinsTotal", GameStat.CoinsTotal[Count]);
            if (Count == 1)
                PlayerPrefs.SetFloat("AlterCoinsTotal", GameStat.CoinsTotal[Count]);
            if (Count > 1)
                PlayerPrefs.SetFloat("CoinsTotal" + Count, GameStat.CoinsTotal[Count]);
            Count--;
        }
    }
    public virtual void SaveGame()
    {
        if (GameStat.SaveModeS == 1)
            SaveCoins();
    }
}
