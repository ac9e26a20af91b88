/*
 * Keeps this object only on platforms whose flag is set. At Start the flag matching
 * GameStat.TargPlatform, codes 0 to 5, is checked, and the whole GameObject is destroyed if that
 * flag is false or the code matches none of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformDependent : MonoBehaviour {
	public bool GooglePlay = true;
	public bool Amazon = true;
	public bool WindowsUni = true;
	public bool WebAll = true;
	public bool WebY8 = true;
	public bool WebKong = true;
	private bool TargetTrigger;

	void Start () {
		TargetTrigger = false;

		if(GameStat.TargPlatform == 0 && GooglePlay){
			TargetTrigger = true;
		}
		if(GameStat.TargPlatform == 1 && Amazon){
			TargetTrigger = true;
		}
		if(GameStat.TargPlatform == 2 && WindowsUni){
			TargetTrigger = true;
		}
		if(GameStat.TargPlatform == 3 && WebAll){
			TargetTrigger = true;
		}
		if(GameStat.TargPlatform == 4 && WebY8){
			TargetTrigger = true;
		}
		if(GameStat.TargPlatform == 5 && WebKong){
			TargetTrigger = true;
		}

		if(!TargetTrigger){
			Destroy(this.gameObject);
		}
	}

	void Update () {
	
	}
}
