using UnityEngine;

/// <summary>
/// Holds braking and engine power values for a trigger area.
/// </summary>
public class BrakeZone : MonoBehaviour
{
	public float brakingPower = 20f;
	public float enginePower = 20f;
	public float enginePowerONExit = 60f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
	}

	void OnTriggerExit(Collider other)
	{
	}
}
