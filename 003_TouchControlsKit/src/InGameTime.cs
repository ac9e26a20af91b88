/*
 * Runs the game clock and the sun. It pauses the time scale while a conversation is active and
 * advances GameStat's seconds, day and hour. It rerolls random happenings each new hour and turns
 * the clock into a sun angle and a light intensity.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTime : MonoBehaviour {
	public enum ModeT{SameAsTime,FastMovement}
	public static ModeT SkyMovementMode;
	public int SpeedOfTime = 10;
	public GameObject Sun;
	private Light SunLight;
	private Transform SunT;
	private float SkyMoveTime;
	private float SunLightIntensity = 1;

	private int PrevHour;
	public static bool[] ActiveHappenings = new bool[10];
	private int RandomVal;
	[System.Serializable]
	public class Happening{
		public int ActivationChance,DeactivationChance;
	}
	public Happening[] Happenings = new Happening[10];
	void Start () {
		if(Sun == null){
			Sun = GameObject.Find("Sun");
		}
		if(Sun != null){
			SunT = Sun.transform;
			SunLight = Sun.GetComponent<Light>();
		}
		NewHour();
	}

	void Update () {
		// Time.timeScale also scales Time.deltaTime, so while paused the clock below stops
		// advancing.
		if(GameStat.ConvState == 0){
			if(!GameStat.Showing){
				Time.timeScale = 1;
				GameStat.TimeStat = 1;
			}
		}else{
			if(GameStat.ActionCon != GameStat.ConvState){
				Time.timeScale = 0;
				GameStat.TimeStat = 0;
			}
		}
		// One real second adds SpeedOfTime game seconds, and the day wraps at 86400.
		GameStat.CurSeconds += Time.deltaTime*SpeedOfTime;
		if(GameStat.CurSeconds >= 86400){
			GameStat.CurSeconds = 0;
			GameStat.Day++;
		}
		GameStat.Hour = (int)GameStat.CurSeconds/3600;
		if(PrevHour != GameStat.Hour){
			PrevHour = GameStat.Hour;
			NewHour();
		}
		
		if(SkyMovementMode == ModeT.SameAsTime){
			// Dividing by 240 maps a day onto 360 degrees starting at -90: 06:00 gives 0, noon
			// gives 90 and 18:00 gives 180. Below 0, or from 180 up, counts as night.
			GameStat.SunPosition = (GameStat.CurSeconds/240)-90;
		}
		if(SkyMovementMode == ModeT.FastMovement){
			// Wraps at a day, as the clock does.
			SkyMoveTime = (SkyMoveTime + Time.deltaTime*10000) % 86400;
			GameStat.SunPosition = (SkyMoveTime/240)-90;
		}

		if(GameStat.RegionName == "Dungeon"){
			SunLightIntensity = 0;
		}else{
			if(GameStat.SunPosition>0 && GameStat.SunPosition < 20){
				// Twenty-degree ramps at dawn and dusk: an angle of 10 gives 0.5, and an angle of
				// 170 gives 1 - 0.5 = 0.5.
				SunLightIntensity = (GameStat.SunPosition*5)/100;
			}else if(GameStat.SunPosition>160 && GameStat.SunPosition < 180){
				SunLightIntensity = 1-((GameStat.SunPosition-160)*5)/100;
			}else if(GameStat.SunPosition>=180 || GameStat.SunPosition<0){
				SunLightIntensity = 0;
			}else{
				SunLightIntensity = 1;
			}
		}

		if(Sun != null){
			SunLight.intensity = SunLightIntensity;
			SunT.rotation = Quaternion.Euler(GameStat.SunPosition,0,0);
		}
	}

	/// <summary>
	/// Each happening flips state on a roll of 0 to 99. An inactive one turns on if
	/// ActivationChance exceeds the roll, so a chance of 30 gives 30 percent, and an active one
	/// turns off by DeactivationChance. Reseeding with the frame count inside the loop gives every
	/// happening the same roll within one call.
	/// </summary>
	private void NewHour(){
		for(int a=0;a<Happenings.Length;a++){
			Random.InitState(Time.frameCount);
			RandomVal = Random.Range(0,100);
			if(!ActiveHappenings[a]){
				if(Happenings[a].ActivationChance>RandomVal){
					ActiveHappenings[a] = true;
				}
			}else{
				if(Happenings[a].DeactivationChance>RandomVal){
					ActiveHappenings[a] = false;
				}
			}
		}
	}
}
