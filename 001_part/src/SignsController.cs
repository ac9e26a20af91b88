/*
 * Keeps one spawned sign hidden and shows it briefly: ShowSign puts it two units above a point and
 * starts a 10-frame countdown that Update runs down before hiding it.
 */
using UnityEngine;

[System.Serializable]
public class SignsController : MonoBehaviour {

public GameObject SignObject;

[System.NonSerialized]
public static GameObject SignObjectS; // current sign


/// <summary>
/// Timer is static, so any ShowSign call restarts the one shared countdown.
/// </summary>
[System.NonSerialized]
public static int Timer;


public void Start () 
{

SignObjectS=Instantiate(SignObject, Vector3.zero, Quaternion.identity);
SignObjectS.SetActive(false);
}

public void Update () 
{
if (Timer!=0)
Timer--;
else
{
    if (SignObjectS.activeInHierarchy==true)
    HideSign();
}

}

public static void ShowSign(Vector3 Location) // will show for a short time
{
    if (SignObjectS!=null)
    SignObjectS.SetActive(true);
    
    Timer=10;
    if (SignObjectS!=null)
    SignObjectS.transform.position=new Vector3(Location.x, Location.y+2, Location.z);
}

public static void HideSign() 
{
SignObjectS.SetActive(false);    
}
}
