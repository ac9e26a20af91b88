/*
 * Decides at scene start whether this object, an alternative, or one entry of a list appears.
 * Awake seeds Random from the instance ID and draws a value from 0 to 100. Start then applies the
 * chosen mode.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomObject : MonoBehaviour
{
	private GameObject ThisObject;

	public GameObject AltObject;

	public GameObject[] AllPossible;

	public int ChanseOnAppear = 100;

	public bool RandomRotation;

	private int RandomVal;

	private int Count;

	public RMod RandomMode;

	public RandomObject()
	{
		AllPossible = new GameObject[2];
	}

	public virtual void Awake()
	{
		ThisObject = gameObject;
		UnityEngine.Random.seed = GameStat.LevelSeed;
		// InitState replaces the seed set on the line before, so the draws follow the instance ID.
		UnityEngine.Random.InitState(ThisObject.GetInstanceID());
		// Random.Range with int bounds excludes the max, giving 0 to 100. With ChanseOnAppear at
		// 30, values 31 to 100 hide the object.
		RandomVal = UnityEngine.Random.Range(0, 101);
		if (RandomRotation == true)
		{
			Quaternion rotation = ThisObject.transform.rotation;
			rotation.y = UnityEngine.Random.rotation.y;
			ThisObject.transform.rotation = rotation;
		}
	}

	public virtual void Start()
	{
		if (RandomMode == RMod.ShowOrNot)
		{
			if (RandomVal > ChanseOnAppear)
			{
				ThisObject.SetActive(false);
				if (AltObject != null)
				{
					AltObject.SetActive(false);
				}
			}
			else if (AltObject != null)
			{
				// Among appearing rolls, 0 to 50 keeps this object and 51 and up shows AltObject
				// instead.
				if (RandomVal > 50)
				{
					AltObject.SetActive(true);
					ThisObject.SetActive(false);
				}
				else
				{
					AltObject.SetActive(false);
					ThisObject.SetActive(true);
				}
			}
		}
		if (RandomMode == RMod.OneFromAll)
		{
			for (Count = AllPossible.Length - 1; Count > -1; Count--)
			{
				if (AllPossible[Count] != null)
				{
					AllPossible[Count].SetActive(false);
				}
			}
			// A new draw from 0 to Length - 1; the constructor gives a length of 2.
			RandomVal = UnityEngine.Random.Range(0, AllPossible.Length);
			AllPossible[RandomVal].SetActive(true);
		}
	}
}
