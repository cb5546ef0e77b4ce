using UnityEngine;

public class CarRotate : MonoBehaviour 
{
	public float car_rotation_speed;
	public bool isUpgrading;

	// Use this for initialization
	void Start () 
	{
		isUpgrading = false;
	}

	public void RotateThis(float angle)
	{
		transform.Rotate(0, angle, 0, Space.World);
	}

	// Update is called once per frame
	void Update () 
	{
		//if player is upgrading direction by collision.
		if (isUpgrading == true) 
		{
			//	if rotation speed is greater than 0.05f,
			//	then reduce it.
			if(car_rotation_speed > 0.05f)
			{
				// Slows the spin 0.02 per frame until it is at most 0.05. From 0.25 that takes
				// about ten frames, so it depends on frame rate.
				car_rotation_speed -= 0.02f;
			}
			//	if it has reached the limit stop, the direction changin
			//	give control ot player.
			if(car_rotation_speed <= 0.05f)
			{
				isUpgrading = false;
			}
		}

		//	If use taps instead, stop auto roation.
		if (Input.touchCount == 0) 
		{
			// The speed is degrees per frame, and it applies only while no finger touches the
			// screen.
			transform.Rotate (0, car_rotation_speed, 0, Space.World);
		}
	}
}
