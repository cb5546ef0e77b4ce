/*
 * Plays a blast or coin sound when other code sets the matching static flag. Update clears each
 * flag before playing, so a flag set several times between frames still yields one sound.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour {

	public AudioClip BlastSound;
	public AudioClip CoinSound;

	public static bool BombCollision = false;
	public static bool CoinCollected = false;

	// Use this for initialization
	void  Start (){
		string sounds = PlayerPrefs.GetString(Database.PLAYER_PREFS_SFX_SETTINGS, "true");
		
		if(sounds.Equals("true"))
		{
			Database.sfxEnable = true;
			
		}
		else
		{
			Database.sfxEnable = false;
		}
	}
	
	// Update is called once per frame
	void  Update (){
		if(BombCollision == true)
		{
			Debug.Log("Bomb sound");
			GetComponent<AudioSource>().clip = null;
			// Cleared even when effects are off, so a muted hit is not replayed later.
			BombCollision = false;

			if(Database.sfxEnable == true)
			{
				audio.PlayOneShot(BlastSound);
			}

		}
		
		if(CoinCollected == true)
		{
			GetComponent<AudioSource>().clip = null;
			CoinCollected = false;

			if(Database.sfxEnable == true)
			{
				audio.PlayOneShot(CoinSound);
			}

		}

	}

	
	
}
