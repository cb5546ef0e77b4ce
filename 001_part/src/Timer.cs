/// <summary>
/// Runs a minutes:seconds:hundredths clock on the object's TextMesh and sets the shared static
/// timeup flag. The limit is two minutes for scenes below index 18 and four minutes from 18 on.
/// </summary>
[System.Serializable]
public class Timer : UnityEngine.MonoBehaviour
{
	public int minutes;
	public int seconds;
	public float miliseconds;
	public UnityEngine.TextMesh timer;
	[System.NonSerialized]
	public static bool timeup;

	public virtual void Start()
	{
		timer = GetComponent<UnityEngine.TextMesh>();
		timeup = false;
	}

	public virtual void Update()
	{
		Clock();

		if (UnityEngine.Application.loadedLevel < 18) {
			if (minutes >= 2) {
				timeup = true;
			}
			else {
				timeup = false;
			}
		}

		if (UnityEngine.Application.loadedLevel >= 18) {
			if (minutes >= 4) {
				timeup = true;
			}
			else {
				timeup = false;
			}
		}
	}

	public virtual void Clock()
	{
		// The hundredths counter rolls over at 99, then seconds roll into minutes after 59.
		if (miliseconds >= 99) {
			if (seconds >= 59) {
				minutes += 1;
				seconds = 0;
			}
			else if (seconds >= 0) {
				seconds += 1;
			}

			miliseconds = 0;
		}

		// deltaTime × 100 counts hundredths of a second; since the rollover check runs first, the
		// shown value can briefly exceed 99.
		miliseconds += (UnityEngine.Time.deltaTime * 100);


		int stMilis = (int)miliseconds;
		timer.text = string.Empty + minutes + ":" + seconds + ":" + stMilis;
	}
}
