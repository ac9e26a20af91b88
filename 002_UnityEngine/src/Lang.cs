/*
 * Chooses a display language from the system language and returns short game texts by numeric id,
 * in English or Russian. SetLang sets the shared GameStat.Lang to 1 for Russian, Ukrainian or
 * Belarusian systems and otherwise leaves it unchanged. Translate reads that value on every call,
 * so SetLang should run before any text is fetched.
 */
using UnityEngine;
public class Lang : MonoBehaviour
{
	 /// <summary>
	 /// Keeps the last result between calls, so an id outside 1 to 10, or a Lang other than 0 or 1,
	 /// returns the previous call's text, or an empty string if there has been no match yet.
	 /// </summary>
	 static string Translated = string.Empty;
	
  public static void SetLang()
  {
   if (Application.systemLanguage == SystemLanguage.Russian || 
       Application.systemLanguage == SystemLanguage.Ukrainian ||
       Application.systemLanguage == SystemLanguage.Belarusian)
   {
    GameStat.Lang = 1;
   }
  }

  /// <summary>
  /// Each id block overwrites Translated only when Lang is 0 (English) or 1 (Russian); for example,
  /// Translate(4) with Lang 0 gives "Cartridges.".
  /// </summary>
  public static string Translate(int Line)
  {
	  if (Line == 1)
	  {
		  if (GameStat.Lang == 0)
		  {
			  Translated = "Nothing interesting.";
		  }
		  if (GameStat.Lang == 1)
		  {
			  Translated = "Ничего интересного.";
		  }
	  }

    if (Line == 2)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "*You press the call button, but there is no answer.*";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "*Вы нажимаете на кнопку вызова, но вам не отвечают.*";
      }
    }

    if (Line == 3)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "*Only interference is heard.*";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "*Слышны только помехи.*";
      }
    }

  if (Line == 4)
  {
    if (GameStat.Lang == 0)
    {
      Translated = "Cartridges.";
    }
    if (GameStat.Lang == 1)
    {
      Translated = "Патроны.";
    }
  }

    if (Line == 5)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "Boot.";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "Ботинок.";
      }
    }

    if (Line == 6)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "Leaves.";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "Листья.";
      }
    }

    if (Line == 7)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "*It seems the signal is lost.*";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "*Кажется, связь пропала.*";
      }
    }

    if (Line == 8)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "Loading";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "Загрузка";
      }
    }

    if (Line == 9)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "Not enough influence.";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "Не хватает влияния.";
      }
    }

    if (Line == 10)
    {
      if (GameStat.Lang == 0)
      {
        Translated = "- Are you in the closet? What are you looking for there?";
      }
      if (GameStat.Lang == 1)
      {
        Translated = "- Вы в шкафу? А что вы там ищете?";
      }
    }

   return Translated;
  }

}
