/*
 * Component whose Start and Update methods are empty, so it has no behaviour.
 */
using UnityEngine;

public class GoPoint : MonoBehaviour {

	void Start () 
	{
	
	}

	void Update () {
	
	}

	
}
