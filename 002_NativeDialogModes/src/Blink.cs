using UnityEngine;

/// <summary>
/// Hides the mesh after frame 20 and shows it again after frame 40, so a full on/off cycle is about
/// 41 frames.
/// </summary>
public class Blink : MonoBehaviour {
	int i;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		i++;
		if(i > 20)
		{
			GetComponent<MeshRenderer>().enabled = false;
			if(i > 40)
			{
				GetComponent<MeshRenderer>().enabled = true;
				i = 0;
			}

		}
	}
}
