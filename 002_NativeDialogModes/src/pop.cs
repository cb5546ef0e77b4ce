/*
 * Pulses x and y scale between 1 and 1.2 each physics step, following |cos(time)| divided by
 * devider.
 */
using UnityEngine;

public class pop : MonoBehaviour {
	public float devider;
	float cosFactor;
	void Start () {
	
	}
	
	void FixedUpdate () {
		cosFactor = Mathf.Clamp(Mathf.Abs(Mathf.Cos(Time.time)/devider),0.0f,0.2f);
		this.transform.localScale = new Vector3((1 + cosFactor),(1+cosFactor),1);
	}
}
