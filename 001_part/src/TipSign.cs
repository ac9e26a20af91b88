/*
 * Spins its object about the vertical axis at 30 degrees per second while Rotating is set.
 */
using UnityEngine;

[System.Serializable]
public class TipSign : MonoBehaviour {
public bool Rotating=true;
private Transform ThisTranform;

public void Start ()
{
ThisTranform=transform;
}


public void Update ()
{
	if (Rotating==true)
	ThisTranform.Rotate(0, 30*Time.deltaTime, 0);


}
}
