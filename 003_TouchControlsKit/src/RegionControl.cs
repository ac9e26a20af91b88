/*
 * Applies a region's fog, sky tint and exposure while the player is inside it, checked every frame
 * through Process. A region is a height band (YRange) or the box of this object's collider; while
 * inside, SetLocation enables RegionOnly, sends CallText to ObjectToCall once, records RegionName
 * and writes the global RenderSettings and skybox material. Since these settings are global, with
 * several regions in range the last one to run in a frame decides.
 */
using UnityEngine;

public class RegionControl : MonoBehaviour {

	public enum ModeR{Collision, YRange}
	public ModeR RegionMode;

	public enum Type{Dungeon, DarkDungeon, RedSky, GrayDust, BlueForest, DetectOnly, DynamicTime}
	public Type RegionType;

	public string RegionName = string.Empty;
	public string CallText = string.Empty;
	public GameObject ObjectToCall;
	/// <summary>
	/// True once the entry message was sent; reset on leaving only when RegionOnly is set, so
	/// without it the message goes out once.
	/// </summary>
	bool Checked;
	public GameObject RegionOnly;
	public Vector2 YRange;

	Material Sky;
	Vector3 ThisPoint;
	Collider ThisColl;
	Color FogColor;
	float ColorModifer;
	float ExposureModifer = 1;
	   
	// Use this for initialization
	void Start () {
		Sky = RenderSettings.skybox;
		// The box test is centred on the position at Start, so moving the object later leaves the
		// region where it was.
		ThisPoint = transform.position;
		if(GetComponent<Collider>() != null){
			ThisColl = GetComponent<Collider>();
		}
		Process ();
	}
	
	// Update is called once per frame
	void Update () {
		Process ();
	}

	void Process () {
		if(GameStat.GetPlayer() != null){

			// Bounds are exclusive: player y must lie strictly between YRange.x and YRange.y.
			if(RegionMode == ModeR.YRange){
				if(GameStat.PlayerO.transform.position.y > YRange.x){
					if(GameStat.PlayerO.transform.position.y < YRange.y){
						SetLocation();
						return;
					}
				}
				if(RegionOnly != null){
					RegionOnly.SetActive(false);
					Checked = false;
				}
			}
			if(RegionMode == ModeR.Collision){
				// Axis-aligned test with the collider's half sizes: position (0, 10, 0) and
				// extents (5, 2, 5) accept y between 8 and 12 and x and z between -5 and 5.
				if(GameStat.PlayerO.transform.position.y < ThisPoint.y + ThisColl.bounds.extents.y + 0){
					if(GameStat.PlayerO.transform.position.y > ThisPoint.y - ThisColl.bounds.extents.y - 0){
						if(GameStat.PlayerO.transform.position.x < ThisPoint.x + ThisColl.bounds.extents.x + 0){
							if(GameStat.PlayerO.transform.position.x > ThisPoint.x - ThisColl.bounds.extents.x - 0){
								if(GameStat.PlayerO.transform.position.z < ThisPoint.z + ThisColl.bounds.extents.z + 0){
									if(GameStat.PlayerO.transform.position.z > ThisPoint.z - ThisColl.bounds.extents.z - 0){
										SetLocation ();
										return;
									}
								}
							}
						}
					}
				}
				if(RegionOnly != null){
					RegionOnly.SetActive(false);
					Checked = false;
				}
			}
		}
	}

	void SetLocation () {
		if(RegionOnly != null){
			RegionOnly.SetActive(true);

		}
		if(!Checked)if(ObjectToCall != null){
			ObjectToCall.SendMessage(CallText);
		}
		Checked = true;
		GameStat.RegionName = RegionName;
		// DetectOnly leaves fog switched as it was, but the fog colour and exposure below still
		// use this instance's last values, exposure starting at 1.
		if(RegionType != Type.DetectOnly){
			RenderSettings.fog = true;
			RenderSettings.fogMode = FogMode.Exponential;
		}
		if(RegionType == Type.DarkDungeon){
			RenderSettings.fogEndDistance = 10;
			RenderSettings.fogStartDistance = 0;
			SetSky(Color.black, 0);
			ExposureModifer = 0;
		}
		if(RegionType == Type.Dungeon){
			RenderSettings.fogEndDistance = 50;
			RenderSettings.fogStartDistance = 10;
			SetSky(Color.black, 0);
			ExposureModifer = 0;
		}
		if(RegionType == Type.RedSky){
			RenderSettings.fogEndDistance = 60;
			RenderSettings.fogStartDistance = 10;
			SetSky (Color.red, 1);
			ExposureModifer = 1.5f;
		}
		if(RegionType == Type.GrayDust){
			RenderSettings.fogEndDistance = 40;
			RenderSettings.fogStartDistance = 0;
			SetSky(Color.gray, 1);
			ExposureModifer = 1.5f;
		}
		if(RegionType == Type.DynamicTime){
			SetSky(Color.gray, 1);
			RenderSettings.fogEndDistance = 40;
			RenderSettings.fogStartDistance = 0;
			ExposureModifer = 1.5f;
		}
		if(RegionType == Type.BlueForest){
			RenderSettings.fogEndDistance = 30;
			RenderSettings.fogStartDistance = 0;
			SetSky(Color.blue, 0);
			ExposureModifer = 1.5f;
		}

		//Colormodifer
		if(GameStat.SunPosition > 0 && GameStat.SunPosition < 20){
			// Darkening by sun position: 5 gives 0.15, 170 gives 0.1, 180 and above or below 0
			// give 0.2, and 0 or 20 to 160 give none.
			ColorModifer = 0.2f - GameStat.SunPosition/100;
		} else if(GameStat.SunPosition > 160 && GameStat.SunPosition < 180){
			ColorModifer = (GameStat.SunPosition - 160)/100;
		} else if(GameStat.SunPosition >= 180 || GameStat.SunPosition < 0) {
			ColorModifer = 0.2f;
		} else {
			ColorModifer = 0;
		}
		if(RegionType == Type.DarkDungeon){
			ColorModifer = 0;
		}
		// The darkening goes to the render settings, not to FogColor, so it is applied once each
		// frame to the last sky tint. Example: red with a modifier of 0.2 becomes (0.6, -0.4, -0.4).
		RenderSettings.fogColor = new Color(FogColor.r - ColorModifer*2, FogColor.g - ColorModifer*2, FogColor.b - ColorModifer*2, FogColor.a);
		if(Sky != null){
			Sky.SetFloat("_Exposure", ExposureModifer);
		}
	}
	
	/// <summary>
	/// Changes the type only; the red settings apply at the next SetLocation.
	/// </summary>
	public void SetToRed () {		RegionType = Type.RedSky;	}
	
	/// <summary>
	/// Stores the colour as the base for the fog colour and sets the skybox tint and SkyMode;
	/// without a skybox only the fog colour changes.
	/// </summary>
	public void SetSky (Color col, float mode) {
		FogColor = col;
		if(Sky != null){
			Sky.SetColor("_SkyTint", col);
			Sky.SetFloat("SkyMode", mode);
		}
	}
}
