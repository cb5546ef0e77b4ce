using UnityEngine;

/// <summary>
/// Shows the level time as m:s in the tk2dTextMesh on Timer while the level runs, and clears it once
/// the level is cleared or failed.
/// </summary>
public class TimerScript : MonoBehaviour {

	private float startTime;
	private float timeLeft;
	
	public GameObject Timer;
	private string timeText = string.Empty;
	
	

	// Use this for initialization
	void Start () {
		// The level's time counts from here, not from the game's launch.
		startTime = -Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GameControlManager.isLevelCleared == false && GameControlManager.isLevelFailed == false)
		{
			timeLeft = startTime + Time.time;
			Timer.GetComponent<tk2dTextMesh>().text = FormatTime(timeLeft);
		}
		else
		{
			Timer.GetComponent<tk2dTextMesh>().text = string.Empty;
		}
	}

	public string FormatTime(float time)
	{
		// Drops the fraction, so 125.7 gives 2 minutes and 5 seconds, shown as "2:5".
		int intTime = Mathf.FloorToInt(time);
		int minutes = intTime / 60;
		int seconds = (intTime % 60);
			
		timeText = minutes.ToString() + ":";
		timeText = timeText + seconds.ToString();
			
		return timeText;
	}

}
