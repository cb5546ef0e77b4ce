using UnityEngine;

public class CarDierction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Needs an object named ParkingZone in the scene, which is looked up every frame.
		transform.LookAt(GameObject.Find("ParkingZone").transform.position);
	}
}
