using UnityEngine;
public class Lang : MonoBehaviour
{
	 /// <summary>
	 /// Kept between calls, so an unknown line or language returns the previous text, or an empty
	 /// string before any match.
	 /// </summary>
	 static string Input = string.Empty;
	
  /// <summary>
  /// Sets 1 for Russian, Ukrainian and Belarusian systems; any other language leaves GameStat.Lang
  /// as it was.
  /// </summary>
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
  /// Line 1 to 10 gives English when GameStat.Lang is 0 and Russian when it is 1.
  /// </summary>
  public static string Translate(int Line)
  {
	  if (Line == 1)
	  {
		  if (GameStat.Lang == 0)
		  {
			  Input = "Nothing interesting.";
		  }
		  if (GameStat.Lang == 1)
		  {
			  Input = "Ничего интересного.";
		  }
	  }

    if (Line == 2)
    {
      if (GameStat.Lang == 0)
      {
        Input = "*You press the call button, but there is no answer.*";
      }
      if (GameStat.Lang == 1)
      {
        Input = "*Вы нажимаете на кнопку вызова, но вам не отвечают.*";
      }
    }

    if (Line == 3)
    {
      if (GameStat.Lang == 0)
      {
        Input = "*Only interference is heard.*";
      }
      if (GameStat.Lang == 1)
      {
        Input = "*Слышны только помехи.*";
      }
    }

  if (Line == 4)
  {
    if (GameStat.Lang == 0)
    {
      Input = "Cartridges.";
    }
    if (GameStat.Lang == 1)
    {
      Input = "Патроны.";
    }
  }

    if (Line == 5)
    {
      if (GameStat.Lang == 0)
      {
        Input = "Boot.";
      }
      if (GameStat.Lang == 1)
      {
        Input = "Ботинок.";
      }
    }

    if (Line == 6)
    {
      if (GameStat.Lang == 0)
      {
        Input = "Leaves.";
      }
      if (GameStat.Lang == 1)
      {
        Input = "Листья.";
      }
    }

    if (Line == 7)
    {
      if (GameStat.Lang == 0)
      {
        Input = "*It seems the signal is lost.*";
      }
      if (GameStat.Lang == 1)
      {
        Input = "*Кажется, связь пропала.*";
      }
    }

    if (Line == 8)
    {
      if (GameStat.Lang == 0)
      {
        Input = "Loading";
      }
      if (GameStat.Lang == 1)
      {
        Input = "Загрузка";
      }
    }

    if (Line == 9)
    {
      if (GameStat.Lang == 0)
      {
        Input = "Not enough influence.";
      }
      if (GameStat.Lang == 1)
      {
        Input = "Не хватает влияния.";
      }
    }

    if (Line == 10)
    {
      if (GameStat.Lang == 0)
      {
        Input = "- Are you in the closet? What are you looking for there?";
      }
      if (GameStat.Lang == 1)
      {
        Input = "- Вы в шкафу? А что вы там ищете?";
      }
    }

   return Input;
  }

}
