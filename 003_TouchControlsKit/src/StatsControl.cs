/*
 * Shows an HP, item or coin value from GameStat in a TextMesh, or text pushed in through ExtText,
 * refreshing every twelfth frame. Blink mode hides the text briefly at random moments;
 * ShowWhenChanged shows it only for a while after the text changes.
 */
using UnityEngine;

public class StatsControl : MonoBehaviour {
	public enum ModeIW
	{
		HP=0,
		Item=1,
		OnCall=2,
		Coins=3
	}
	public ModeIW WhatToSHow;

	public enum ModeI
	{
		Blink=0,
		ShowWhenChanged=1,
	}
	public ModeI IndicatorMode;
	public int ID;
	public TextMesh TextObject;

	private GameObject TextGameObject;
	private int Count;
	private int Blinc;
	private int ShowVal;
	private int Show = -1;
	private string NewVal = string.Empty;
    private string PrevVal=string.Empty; 
	void Start()
	{
		if (WhatToSHow == ModeIW.Item)
		{
			PrevVal="= "+GameStat.Item[ID];
		}
		if(WhatToSHow==ModeIW.Coins)
		{
			ShowVal=GameStat.CoinsTotal[ID]+GameStat.CoinsToAdd[ID];
			PrevVal="= "+ShowVal;
		}

		TextGameObject=TextObject.gameObject;
	}

	void Update () 
	{
		if(Count>-1){Count--;}else{Count=10;UpdText();}
		if(IndicatorMode==ModeI.Blink)
		{
			// Show counts down; when it runs out, the text hides for 10 frames and a new countdown
			// of 0 to 999 frames starts.
			if(Show>-1){Show--;}else{Blinc=10;Show=Random.Range(0,1000);}

			if (Blinc>0){Blinc--;TextGameObject.SetActive(false);}
			else{TextGameObject.SetActive(true);}
		}

		if(IndicatorMode==ModeI.ShowWhenChanged)
		{
			// A change sets Show to 0, which renews Blinc so the text stays visible for about 200
			// frames.
			if(Show>-1){Show--;Blinc=200;}
			
			if (Blinc>0){Blinc--;TextGameObject.SetActive(true);}
			else{TextGameObject.SetActive(false);}
		}
	}

	void UpdText()
	{
		if(WhatToSHow==ModeIW.HP){NewVal=GameStat.PlayerHP+"HP";}
		if(WhatToSHow==ModeIW.Item){NewVal="= "+GameStat.Item[ID];}

		if(WhatToSHow==ModeIW.Coins)
		{
			ShowVal=GameStat.CoinsTotal[ID]+GameStat.CoinsToAdd[ID];
			NewVal="= "+ShowVal;
		}

		if(PrevVal!=NewVal){Show=0;}
		PrevVal=NewVal;
		TextObject.text=NewVal;
	}

	public void ExtText( string showt)
	{
        NewVal = showt;

        if (PrevVal != NewVal) { Show = 0; }
        PrevVal = NewVal;
        TextObject.text = NewVal;
	}
}
