/*
 * Draws an immediate-mode setup screen in OnGUI with three upgrade sliders, a car selector and a
 * row of buttons that load scenes by name. The sliders are read back and rounded on every GUI
 * pass, so each value snaps to a whole number. The selector writes its rounded value straight into
 * GameControlManager.SelectedCar.
 */
using UnityEngine;

public class CarPhysics : MonoBehaviour 
{
	public static float PlayerCarAcceleration = 10f;
	public static float PlayerCarStrength = 10f;

	private float TopSpeedUpgrade = 0f;
	private float HandlingUpgrade = 0f;
	private float StrengthUpgrade = 0f;
	public static float SCar=0f;
	void OnGUI()
	{
		//	HEADING
		GUI.Label(new Rect(10, 10, 500, 50), "Car Physics Set up");
		
		//	LABELS
		GUI.Label(new Rect(10, 100, 500, 50), "Top Speed Upgrade Value : ");
		// HorizontalSlider returns a float from 0 to 3; the next line rounds it to a whole number,
		// so a drag to 1.6 is stored as 2.
		TopSpeedUpgrade = GUI.HorizontalSlider (new Rect (200, 105, 100, 30), TopSpeedUpgrade, 0, 3);
		TopSpeedUpgrade = Mathf.RoundToInt (TopSpeedUpgrade);
		GUI.Label(new Rect(330, 100, 100, 20), TopSpeedUpgrade.ToString());
		
		GUI.Label(new Rect(10, 150, 500, 50), "Handling Upgrade Value : ");
		HandlingUpgrade = GUI.HorizontalSlider (new Rect (200, 155, 100, 30), HandlingUpgrade, 0, 3);
		HandlingUpgrade = Mathf.RoundToInt (HandlingUpgrade);
		GUI.Label(new Rect(330, 150, 100, 20), HandlingUpgrade.ToString());
		
		GUI.Label(new Rect(10, 200, 500, 50), "Strength Upgrade Value : ");
		StrengthUpgrade = GUI.HorizontalSlider (new Rect (200, 205, 100, 30), StrengthUpgrade, 0, 3);
		StrengthUpgrade = Mathf.RoundToInt (StrengthUpgrade);
		GUI.Label(new Rect(330, 200, 100, 20), StrengthUpgrade.ToString());
		
		GUI.Label(new Rect(10, 300, 500, 50), "Select Car : ");
		// SCar keeps the raw slider float between GUI passes, and the static field keeps it across
		// scene loads; only its rounded value 0 to 4 becomes the selected car, for example 2.3
		// selects 2.
		SCar = GUI.HorizontalSlider (new Rect (120, 305, 100, 30), SCar, 0, 4);
		// OnGUI can run more than once per frame, so this assignment repeats even when the slider
		// has not moved.
		GameControlManager.SelectedCar = Mathf.RoundToInt (SCar);
		GUI.Label(new Rect(250, 300, 100, 20), GameControlManager.SelectedCar.ToString());
		
		
		
		//	BUTTONS
		if (GUI.Button (new Rect (100, 375, 100, 50), "Level 1")) 
		{
			// Loads the scene by name; the named scene must be included in the build for the load
			// to work.
			Application.LoadLevel ("Level_1");
		}
		if (GUI.Button (new Rect (220, 375, 100, 50), "Level 2")) 
		{
			Application.LoadLevel ("Level_2");
		}
		if (GUI.Button (new Rect (340, 375, 100, 50), "Level 3")) 
		{
			Application.LoadLevel ("Level_3");
		}
		if (GUI.Button (new Rect (460, 375, 100, 50), "Level 4")) 
		{
			Application.LoadLevel ("Level_4");
		}
		if (GUI.Button (new Rect (580, 375, 100, 50), "Level 5")) 
		{
			Application.LoadLevel ("Level_5");
		}
		if (GUI.Button (new Rect (700, 375, 100, 50), "Level 6")) 
		{
			Application.LoadLevel ("Level_6");
		}
		if (GUI.Button (new Rect (100, 500, 100, 50), "Level 7")) 
		{
			Application.LoadLevel ("Level_7");
		}
		if (GUI.Button (new Rect (220, 500, 100, 50), "Level 8")) 
		{
			Application.LoadLevel ("Level_8");
		}
		// The buttons labelled Mode 3 and Mode 4 load the scenes named Level_9 and Level_10.
		if (GUI.Button (new Rect (340, 500, 100, 50), "Mode 3")) 
		{
			Application.LoadLevel ("Level_9");
		}
		if (GUI.Button (new Rect (460, 500, 100, 50), "Mode 4")) 
		{
			Application.LoadLevel ("Level_10");
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
