/*
 * A pickup that, in the Auto and AutoRandom modes, takes itself when the player comes within 2
 * units. Click hides the object and adds GivePoints to the score. It then adds items to
 * GameStat.Item, or coins through GameStat.GiveCoin scaled by the static Modifer. It marks
 * ItemStat so the pickup starts hidden next time, and shows a message.
 */
using System;
using UnityEngine;

[Serializable]
public class TakeItem : MonoBehaviour
{
	public ModeT TakeMode;

	/// <summary>
	/// -1 means not tracked; otherwise an index into GameStat.ItemStat, where 1 marks the pickup as
	/// taken.
	/// </summary>
	public int ItemID = -1;

	public int TakeSound;

	public string[] ItemName;

	public int[] ItemsID;

	public int GivePoints;

	private int GiveNow;

	public int CoinType;

	public int[] ItemsQuantity;

	[NonSerialized]
	public static float Modifer = 1f;

	private float Dist = 10000f;

	private GameObject ThisObject;

	private Transform ThisObjectT;

	public bool AddPoints;

	public TakeItem()
	{
		ItemName = new string[2];
		ItemsID = new int[2];
		ItemsQuantity = new int[2];
	}

	public virtual void Start()
	{
		ThisObject = gameObject;
		ThisObjectT = ThisObject.transform;
		if (ItemID != -1 && GameStat.ItemStat[ItemID] == 1)
		{
			ThisObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		if (TakeMode != ModeT.Auto && TakeMode != ModeT.AutoRandom)
		{
			return;
		}
		if (GameStat.PlayerT != null)
		{
			Dist = Vector3.Distance(ThisObjectT.position, GameStat.PlayerT.position);
			if (!(Dist >= 2f))
			{
				// Click deactivates the object, so Update stops running and the pickup is taken
				// only once.
				this.Click();
				if (TakeSound != 0)
				{
					UMSounds.SoundPlay(TakeSound);
				}
			}
		}
	}

	public virtual void Click()
	{
		ThisObject.SetActive(false);
		GameStat.CurrScore[0] = GameStat.CurrScore[0] + GivePoints;
		if (!AddPoints)
		{
			if (TakeMode != ModeT.AutoRandom)
			{
				// A quantity of 0 in the first entry gives one item; the second entry only adds
				// when it is positive.
				if (ItemsQuantity[0] == 0)
				{
					GameStat.Item[ItemsID[0]] = GameStat.Item[ItemsID[0]] + 1;
					GiveNow = 1;
				}
				else
				{
					GameStat.Item[ItemsID[0]] = GameStat.Item[ItemsID[0]] + ItemsQuantity[0];
					GiveNow = ItemsQuantity[0];
				}
				if (ItemsQuantity[1] > 0)
				{
					GameStat.Item[ItemsID[1]] = GameStat.Item[ItemsID[1]] + ItemsQuantity[1];
				}
			}
			if (TakeMode == ModeT.AutoRandom)
			{
				// Int Range excludes the max: quantities {2,5} give 2 to 4.
				GiveNow = UnityEngine.Random.Range(ItemsQuantity[0], ItemsQuantity[1]);
				GameStat.Item[ItemsID[0]] = GameStat.Item[ItemsID[0]] + GiveNow;
			}
			GameStat.LastTakenItem = ItemsID[0];
		}
		else
		{
			GiveNow = UnityEngine.Random.Range(ItemsQuantity[0], ItemsQuantity[1]);
			// The cast truncates: 3 × 1.5 = 4.5 becomes 4.
			GiveNow = (int)(GiveNow * Modifer);
			GameStat.GiveCoin(GiveNow, CoinType);
		}
		if (ItemID != -1)
		{
			GameStat.ItemStat[ItemID] = 1;
		}
		if (ItemName[0] != null)
		{
			// ItemName is indexed by GameStat.Lang, so it needs an entry for each language index;
			// only entry 0 is checked.
			GameStat.ShowMsg("+ " + GiveNow + " " + ItemName[GameStat.Lang]);
		}
	}
}
