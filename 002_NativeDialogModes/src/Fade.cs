using UnityEngine;

/// <summary>
/// Fades the screen out once fadeout is set: a full-screen blank texture whose alpha rises from 0
/// to 1 over fadeTime seconds. Alpha rises once a frame, in Update; OnGUI, which the engine calls
/// more than once a frame, only draws.
/// </summary>
public class Fade : MonoBehaviour
{
	public static bool fadeout;
	public float fadeTime = 1.5f;
	public float alpha;
	Texture2D blank;

	void Start()
	{
		fadeout = false;
		blank = new Texture2D(1, 1);
	}

	void Update()
	{
		if(fadeout)
		{
			alpha = Mathf.Clamp01(alpha + Time.deltaTime / fadeTime);
		}
	}

	void OnGUI()
	{
		if(fadeout)
		{
			GUI.color = new Color(0, 0, 0, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blank);
			GUI.color = Color.white;
		}
	}
}
