/*
 * Translates a default-language string into the device's system language. Translate scans Words,
 * then that entry's LocalizationText, from last to first, so later duplicates win, and it returns
 * the first Text whose Language equals Application.systemLanguage.
 */
using UnityEngine;

public class Localization : MonoBehaviour {

	[System.Serializable]
	public class LocalizationS
	{
		public SystemLanguage Language;
		public string Text = string.Empty;
	}

	[System.Serializable]
	public class WordsS
	{
		public string DefaultLanguage = string.Empty;
		public LocalizationS[] LocalizationText = new LocalizationS[4];
	}

	public WordsS[] Words = new WordsS[4];
	int Count;
	int CountA;

	public string Translate (string Input)
	{
		for (Count = Words.Length - 1; Count > -1; Count --) 
		{
			if (Input == Words[Count].DefaultLanguage) {
				for (CountA = Words[Count].LocalizationText.Length - 1; CountA > -1; CountA --)
				{
					if (Application.systemLanguage == Words[Count].LocalizationText[CountA].Language) {
						return Words[Count].LocalizationText[CountA].Text;	
					} 
				}
			}

		}

		// Returned when no pair matches.
		return "none";
	}

}
