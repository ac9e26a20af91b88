using UnityEngine;
using UnityEngine.Advertisements;


/// <summary>
/// Shows an interstitial ad when the menu state matches, only while ConstantItems[0] is 0. AdShown
/// 1 means an ad was already shown.
/// </summary>
public class AdRandom : MonoBehaviour {

	int RandomVal;
	
	public int ShowAtMenState;
	public enum AdMode{Show1to2, ShowAlways, OnceOnLevel}
	public AdMode Behavior;
	
	// Use this for initialization
	void Start () {
		GameStat.AdShown = 0;
		// The int overload excludes its max, so this gives 0 or 1. It is rolled once per Start, so
		// Show1to2 shows on every visit or on none.
		RandomVal = UnityEngine.Random.Range(0, 2);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStat.ConstantItems[0] == 0){
			if(GameStat.MenState == ShowAtMenState){
				
				if(Behavior == AdMode.Show1to2)if(GameStat.AdShown != 1)if(RandomVal == 1){
					AdShowInt();
				}
				if(Behavior == AdMode.ShowAlways || Behavior == AdMode.OnceOnLevel){
					if(GameStat.AdShown != 1){
						AdShowInt();
					}
				}
				
			} else {
				//Empty Game State
				if(GameStat.AdShown == 1)if(Behavior != AdMode.OnceOnLevel){ // If not empty - we need it to be visable once per level
					GameStat.AdShown = 0; //If Empty - switch flag so we can onether Ad
				}
			}
		}
	}
	
	void AdShowInt () {
		Debug.Log("Showing Ad");
		if(UnityEngine.Advertisements.Advertisement.IsReady()){
			Advertisement.Show();
			// The flag is set only when an ad was ready, so an unready ad is retried every frame.
			GameStat.AdShown = 1;
		}
	}
}
