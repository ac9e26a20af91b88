using UnityEngine;

public class Click3DHandler : MonoBehaviour {

	public enum Md{CallObject, GiveItem}
	public Md Mode;
	public GameObject CallObject;
	public string CallFunction;
	public int AddVal;
	public int QuantityMin;
	public int QuantityMax;
	GameObject ThisObject;
	int ItemsToGive;

	// Use this for initialization
	void Start () {
		ThisObject = gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Click () { // если клик по этому объекту
		if(Mode == Md.CallObject){
			CallObject.SendMessage(CallFunction, AddVal);
		}
		if(Mode == Md.GiveItem){
		// The int overload excludes QuantityMax: 1 and 3 give 1 or 2, and equal bounds give
		// QuantityMin.
		ItemsToGive = UnityEngine.Random.Range(QuantityMin, QuantityMax);
			Inventory.GiveItem(AddVal, ItemsToGive);
			// Deactivating makes the pickup one-time.
			ThisObject.SetActive(false);
		}
	}
}
