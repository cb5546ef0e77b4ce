using UnityEngine;
using System.Collections;

public class test_animtion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// When the splash animation stops, fade out and load MainMenu 1.5 seconds later.
		if(!animation.isPlaying)
		{
			Fade.fadeout = true;
			StartCoroutine(LoadMainMenu(1.5f));
		}
	}
	IEnumerator LoadMainMenu(float timer)
	{
		yield return new WaitForSeconds(timer);
		Application.LoadLevel("MainMenu");		
	}	
}
