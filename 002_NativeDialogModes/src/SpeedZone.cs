using UnityEngine;

/// <summary>
/// Holds braking and engine power values that are set per zone in the Inspector.
/// </summary>
public class SpeedZone : MonoBehaviour {

	public float brakingPower =  20f;
	public float enginePower =  20f;
	public float enginePowerONExit =  60f;
	// Use this for initialization
	void  Start (){
		
	}
	
	// Update is called once per frame
	void  Update (){
		
	}
	
	void OnTriggerEnter( Collider other   ){
	}

	void OnTriggerExit(  Collider other  ){
	}

}
