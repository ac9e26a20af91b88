/*
 * Maps keyboard keys to messages. Every frame, for each entry with a target object, each held key
 * in its list sends the entry's method name to that object through SendMessage.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    [System.Serializable]
    public class AllB
    {
        public GameObject ObjectToCall;
        public string SendMessage = string.Empty;
        public KeyCode[] Keys = new KeyCode[10];
    }
    public AllB[] AllButtons = new AllB[10];

    void Start()
    {

    }

    void Update()
    {
        for (int i = 0; i < AllButtons.Length; i++)
        {
            if (AllButtons[i].ObjectToCall != null)
            {
                for (int k = 0; k < AllButtons[i].Keys.Length; k++)
                {
                    // GetKey is true in every frame the key is held, and each held key sends once,
                    // so two held keys send twice in one frame.
                    if (Input.GetKey(AllButtons[i].Keys[k])) { ButtonPressed(i); }
                }
            }
        }
    }

    public void ButtonPressed(int ID)
    {
        AllButtons[ID].ObjectToCall.SendMessage(AllButtons[ID].SendMessage);
    }

    public void ButtonZero()
    {
        AllButtons[0].ObjectToCall.SendMessage(AllButtons[0].SendMessage);
    }

    public void ButtonOne()
    {
        AllButtons[1].ObjectToCall.SendMessage(AllButtons[1].SendMessage);
    }
}
