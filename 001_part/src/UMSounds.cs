/*
 * Creates one AudioSource on this object for each clip set in GameSounds, stored in the static
 * GameSoundsA at the clip's own index. Other code asks for a sound by setting GameStat.PlaySound,
 * which Update plays and then clears. The optional menu music loops on its own object. A button
 * steps SounVol through 1, 0.6, 0.3 and 0, and each frame SetVol applies it to the global listener
 * volume.
 */
using UnityEngine;


[System.Serializable]
public class UMSounds : MonoBehaviour
{
	public AudioClip MainMenMusic;
	private GameObject MainMenMusicObj;
	public float MainMusicVolume = 1;
	
	
	
	private GameObject ThisObject;
	private int SoundsCount;
	public AudioClip[] GameSounds = new AudioClip[20];
	public static AudioSource[] GameSoundsA = new AudioSource[20];
	
	public bool SoundChange;
	
	public static float SounVol = 1;
	
	public Texture2D[] SoundPics = new Texture2D[4];
	private Texture2D ShowPic;
	
	private Rect SoundButton;
	
	public AudioListener Listener;
	
	
	[HideInInspector]
	public GUIStyle EmptyGUI;
 
	
	public void Start()
	{
		ShowPic = SoundPics[3];
		
		// This is a square sized from the screen height in the bottom-left corner, worked out once
		// in Start.
		SoundButton = new Rect(Screen.width*0.01f,Screen.height*0.8f,Screen.height*0.2f,Screen.height*0.2f);
		
		SoundsCount = GameSounds.Length - 1;
		
		ThisObject = this.gameObject;
		
		
		// Counts down from the last index to 0 and skips empty clips, so their slots stay null;
		// SoundPlay checks for that.
		for(;SoundsCount != -1; SoundsCount --)
		if(GameSounds[SoundsCount] != null){
		GameSoundsA[SoundsCount] = ThisObject.AddComponent(typeof(AudioSource)) as AudioSource;
		GameSoundsA[SoundsCount].clip = GameSounds[SoundsCount];
		}
		
		if(MainMenMusic != null){
		MainMenMusicObj = new GameObject("Main Men Music");
		MainMenMusicObj.AddComponent(typeof(AudioSource));
		(MainMenMusicObj.GetComponent(typeof(AudioSource)) as AudioSource).clip = MainMenMusic;
		(MainMenMusicObj.GetComponent(typeof(AudioSource)) as AudioSource).loop = true;
		(MainMenMusicObj.GetComponent(typeof(AudioSource)) as AudioSource).Play();
		}
		
		if(MainMenMusicObj != null)
		(MainMenMusicObj.GetComponent(typeof(AudioSource)) as AudioSource).volume = MainMusicVolume;

		SoundW();
	}
	
	public void Update()
	{
		// 0 means no request, so slot 0 cannot be played through GameStat.PlaySound.
		if(GameStat.PlaySound != 0){
		SoundPlay(GameStat.PlaySound);
		GameStat.PlaySound = 0;}
		
		SetVol();
	}
	
	
	public static void SoundPlay(int Mode)
	{
		if(GameSoundsA[Mode]!= null)
		GameSoundsA[Mode].Play();
	}
	
	
	public void OnGUI()
	{
		if(SoundChange == true)
		if(GUI.Button(SoundButton, ShowPic, EmptyGUI)){
		
			// Exact float comparison works only because SounVol is assigned these same literals;
			// any other value matches no branch and the button does nothing.
			if(SounVol == 0.3f)
				SounVol = 0;
			else if(SounVol == 0.6f)
				SounVol = 0.3f; 
			else if(SounVol == 1)
				SounVol = 0.6f; 
			else if(SounVol == 0)
				SounVol = 1;
			
			SoundW();
		}
	}
	
	
	public void SoundW()
	{
		if(SounVol == 0.3f)
			ShowPic = SoundPics[1];
		
		if(SounVol == 0.6f)
			ShowPic = SoundPics[2];
		
		if(SounVol == 1)
			ShowPic = SoundPics[3];
		
		if(SounVol == 0)
			ShowPic = SoundPics[0];
	}
	
	
	
	public void SetVol()
	{
		// The Listener field only gates this; the write goes to the static AudioListener.volume,
		// and mute overrides SounVol.
		if(Listener != null)
		if(GameStat.Mute == true)
			AudioListener.volume = 0;
		else
			AudioListener.volume = SounVol;
	}
}
