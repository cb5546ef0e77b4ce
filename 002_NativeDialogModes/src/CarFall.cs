/*
 * Every frame, asks the first four wheel colliders whether they touch ground and writes the result
 * to GameControlManager.PlayerCar_IsGrounded. The car counts as grounded only when all four wheels
 * have contact.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarFall : MonoBehaviour 
{
	private bool fl_Wheel,fr_Wheel,rl_Wheel,rr_Wheel;
	/// <summary>
	/// Must hold at least four wheel colliders; IsGrounded reads indices 0 to 3, and a shorter list
	/// makes the List indexer throw.
	/// </summary>
	public List<WheelCollider> WheelColliders = new List<WheelCollider>();

	// Use this for initialization
	void Start () 
	{
		
		fl_Wheel = false;
		fr_Wheel = false;
		rl_Wheel = false;
		rr_Wheel = false;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (IsGrounded () == false)
		{
			GameControlManager.PlayerCar_IsGrounded = false;
		}
		else
		{
			GameControlManager.PlayerCar_IsGrounded = true;
		}
	}

	public bool IsGrounded() 
	{
		WheelHit hit;
		
		if (WheelColliders[0].GetGroundHit(out hit) == true)
		{
			fl_Wheel = true;
		}
		else
			fl_Wheel = false;
		
		if (WheelColliders[1].GetGroundHit(out hit) == true)
		{
			fr_Wheel = true;
		}
		else
			fr_Wheel = false;
		
		if (WheelColliders[2].GetGroundHit(out hit) == true)
		{
			rl_Wheel = true;
		}
		else
			rl_Wheel = false;
		
		if (WheelColliders[3].GetGroundHit(out hit) == true)
		{
			rr_Wheel = true;
		}
		else
			rr_Wheel = false;
		
		// A single wheel without ground contact makes the whole car count as not grounded.
		if(fl_Wheel == false || fr_Wheel == false || rl_Wheel == false || rr_Wheel == false)
		{
			return false;
		}
		else return true;
	}
}
