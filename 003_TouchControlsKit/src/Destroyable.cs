/*
 * Tracks hit points: TakeDamage subtracts from HP, and at zero or below it hides this object and
 * spawns DestrObject in its place.
 */
using UnityEngine;

public class Destroyable : MonoBehaviour {

	public int HP;
	public GameObject DestrObject;

	// Use this for initialization
	void Start () {
	
	}
	
	void TakeDamage(int Dam)
	{
		HP -= Dam;
		if (HP <= 0) {
			gameObject.SetActive (false);
			GameObject ObjectDestr = Instantiate(DestrObject, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		}
	}

}
