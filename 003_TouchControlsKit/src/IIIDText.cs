/*
 * Shows per-language or numeric text on its own TextMesh or on ExternalText, choosing the language
 * by GameStat.Lang. Update can hide the text outside one conversation state and applies integers
 * queued by Refresh(int); the string Refresh overloads apply at once.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class IIIDText : MonoBehaviour
{
    public int ShowAtConvState;

	private GameObject ThisObject;
	private string ThisText;
	private int PrevIntVal;
	private int NewVal;
	private int TextInUse;
	private TextMesh TextC;
	private bool RefreshIntFlasg;

	public TextMesh ExternalText;
	public string[] TextLangs = new string[2];
	// Use this for initialization
	void Start ()
	{
		ThisObject = gameObject;
		ThisText = TextLangs[GameStat.Lang];

        if (ExternalText == null)
			TextC = ThisObject.GetComponent<TextMesh>();
		else
			TextC = ExternalText;

        // Literal backslash-n pairs become newlines before Regex.Unescape resolves the other
        // escapes.
        ThisText = ThisText.Replace("\\n", "\n");
        ThisText = Regex.Unescape(ThisText);
        TextC.text = ThisText;
	}

	// Update is called once per frame
	void Update ()
	{
        // A value of -1 turns gating off. Otherwise the text shows only while ConvState matches
        // and is a single space at other times.
        if (ShowAtConvState != -1)
        {
            if (ShowAtConvState == GameStat.ConvState)
                TextC.text = ThisText;
            else
                TextC.text = " ";
        }

		// A queued integer is written only if it differs from the last one shown.
		if (PrevIntVal != NewVal && TextC != null && RefreshIntFlasg == true)
		{
			ThisText = NewVal + string.Empty;
			PrevIntVal = NewVal;
			TextC.text = ThisText;
			RefreshIntFlasg = false;
		}
	}

	public void Refresh(int Msg)
	{
		NewVal = Msg;
		RefreshIntFlasg = true;
	}

	public void Refresh(string Msg)
	{
		// "A/B" gives A for Lang 0 and B for Lang 1.
		TextLangs = Msg.Split(new char[] { '/' });
		ThisText = TextLangs[GameStat.Lang];
        ProccesText();
	}

	public void Refresh(string EngT, string RusT)
	{
		TextLangs[0] = EngT;
		TextLangs[1] = RusT;
		ThisText = TextLangs[GameStat.Lang];
        ProccesText();
	}

    private void ProccesText()
    {
        ThisText = ThisText.Replace("\\n", "\n");
        if (TextC != null)
            TextC.text = ThisText;
    }
}
