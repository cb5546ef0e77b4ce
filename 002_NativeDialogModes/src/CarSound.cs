/*
 * Plays a start-up clip, then switches once to a looping engine clip when that clip ends. Each
 * frame the source is muted unless the shared sfx flag is on, and its volume drops to zero while
 * the game is paused, changing level, cleared or failed.
 */
using UnityEngine;


public class CarSound : MonoBehaviour {

	public AudioClip EngineSound; //Drag an AudioClip here in the Inspector
	public AudioClip StartEngineSound;
	
	
	//Defined variables
	private bool enginesoundplaying = false;
	
		void  Awake (){
		
	}
	//Some stock Unity code to play the assigned AudioClip
	void  Start (){
		// A missing setting reads as "true", so sound starts enabled.
		string sounds = PlayerPrefs.GetString(Database.PLAYER_PREFS_SFX_SETTINGS, "true");
		
		if(sounds.Equals("true"))
		{
			Database.sfxEnable = true;
			
		}
		else
		{
			Database.sfxEnable = false;
		}


		audio.clip = StartEngineSound;
		audio.Play();

		if(Database.sfxEnable == true)
		{
			audio.mute = false;
		}else{
			audio.mute = true;
		}
		
		
	}
	void  Update (){
		if(GetComponent<AudioSource>().isPlaying == false && enginesoundplaying == false)
		{
			// The flag keeps this switch to a single time.
			enginesoundplaying = true;
			GetComponent<AudioSource>().loop = true;
			audio.clip = EngineSound;
			audio.Play();
		}
		
		
		if(Database.sfxEnable == true)
		{
			audio.mute = false;
		}else{
			audio.mute = true;
		}

		if(GameControlManager.isPause || GameControlManager.isLevelChange || GameControlManager.isLevelCleared || GameControlManager.isLevelFailed)
		{
			GetComponent<AudioSource>().volume = 0.0f;
		}
		else
		{
			GetComponent<AudioSource>().volume = 1.0f;
		}

	}
}
