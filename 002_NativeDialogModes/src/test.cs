using UnityEngine;

public class test : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves deltaTime*0.5 of the remaining gap each frame (about 0.8% at 60 fps), easing in.
		transform.position = Vector3.Lerp(this.transform.position, target.transform.position, Time.deltaTime * 0.5f);
	
	}
}
