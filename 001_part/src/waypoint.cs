using UnityEngine;
using System.Collections;

[System.Serializable()]
public class waypoint : MonoBehaviour
{

	//Adding in Camera Shake effect
	public GameObject CarWaypoint;
	public Camera MainCam;

	//Adding the Bomb
	public GameObject Bomb;

	public float accel = 0.8f;           // The car will accelerate with this value
	public float inertia = 0.9f;         // The car will slow down (emulates inertia) with this value
	public float speedLimit= 10;         // This is the maximum speed
	public float minSpeed = 1;           // When the car will stop
	public float stopTime = 1;           // How much time it will stay until it moves again
	
	

	private float currentSpeed;          // Stores the current speed of the car
	private int functionState = 0;       // It tells if the car should accelerate(0) or slow down(1)
	private bool accelState = false;          // State of acceleration
	private bool slowState = false;           // State if slowing down
	private Transform ao;
	public float rotationDamping = 6.0f;   // The damping value for the left/right turns. 
	public bool smoothRotation = true;     // A knob that determines whether the car should turn with a smooth effect or sharply

	public Transform[] waypoints;
	private int WPindexPointer;
	
	
	public Transform wheel_FL_Trans;	//wheels transform
	public Transform wheel_FR_Trans;				
	public Transform wheel_RL_Trans;
	public Transform wheel_RR_Trans;
	public WheelCollider wheel_FL;		//wheel colliders
	public WheelCollider wheel_FR;
	public WheelCollider wheel_RL;
	public WheelCollider wheel_RR;
	
	public bool slowCar;
	
	// original position and rotation
	public Vector3 originPosition;
	public Quaternion originRotation;
	//intensity and decay
	public float shake_decay;
	public float shake_intensity;
	
	public GameObject bombBlast;
	public GameObject obstacleHit;
	
	
	public int i;
	
	public virtual void Start()
	{
		functionState = 0;
		Application.runInBackground = false;
		
		//Initialising the camera
		MainCam = GameObject.Find("Camera").GetComponent("Camera") as Camera;
		
	}

	public virtual void FixedUpdate()				//Camera Shake Effect
	{
		
		// Inside FixedUpdate, deltaTime is the fixed step, so the camera closes a constant
		// fraction of the gap to this point on each step.
		MainCam.transform.position = Vector3.Lerp(MainCam.transform.position, new Vector3(-16.04761F,-13.62703F,6.838074F),Time.deltaTime * 5);
		if(shake_intensity > 0)
		{
			MainCam.transform.position += Random.insideUnitSphere * shake_intensity;
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f, 
				originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);

			shake_intensity -= shake_decay;
				// Started on every shaking step; the first one ends the shake 0.5 s after the hit
				// by setting intensity to -1. At 50 steps per second that is 25 steps, so the
				// intensity falls only to 0.2 - 25 * 0.002 = 0.15 and decay never reaches zero.
				StartCoroutine(StopShake(0.5f));
		}
		
		if(functionState == 0)
			Accell();
		
		if(functionState == 1)
		{
			if(slowCar)
				StartCoroutine(Slow());
			else
				Accell();
		}
		
		// The target is picked after moving, so steering uses the previous step's waypoint. On the
		// first step ao is null and no turn happens. An empty array throws here.
		ao = waypoints[WPindexPointer];
		
		// 360 degrees times speed per second turns each wheel once per second per unit of speed.
		wheel_FL_Trans.Rotate(currentSpeed * 360 * Time.deltaTime,0,0);//Wheel movement
		wheel_FR_Trans.Rotate(currentSpeed * 360 * Time.deltaTime,0,0);//Wheel movement
		wheel_RL_Trans.Rotate(currentSpeed * 360 * Time.deltaTime,0,0);//Wheel movement
		wheel_RR_Trans.Rotate(currentSpeed * 360 * Time.deltaTime,0,0);//Wheel movement
		
		
	}
	
	public virtual void Accell()
	{
		if(!accelState)					// It's just for setting the state of this script, so to accelerate
		{
			accelState = true;
			slowState = false;
		}
		
		if(ao && smoothRotation)				        // In case any WP field is set and the smoothRotation is enabled make it rotate smooth
		{
	        Quaternion rotation = Quaternion.LookRotation(ao.position - transform.position);
	        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		
		// Speed grows by accel squared per fixed step, not scaled by time: 0.8 * 0.8 = 0.64 per
		// step, so from rest it reaches a limit of 10 in 16 steps.
		currentSpeed += accel * accel;       	// Increase the current speed by accel * accel
		
		transform.Translate(0,0, Time.deltaTime * currentSpeed);		// Move the car forward
			
		if(currentSpeed >= speedLimit) currentSpeed = speedLimit;       // If car exceeds the speed limit just make it stable limit
	}
			
	public virtual void OnTriggerEnter()
	{
		functionState = 1;				// Start to slow down
		WPindexPointer++;       // next waypoint
        // Any trigger advances the index, and it wraps back to the first waypoint.
        if (WPindexPointer >= waypoints.Length) WPindexPointer = 0;
	}
	
	public virtual void OnCollisionEnter(Collision col)//An object is hit
	{
		if(col.gameObject.tag == "Bomb")
		{
			Shake();
			GameObject thisEffect = (GameObject) GameObject.Instantiate(bombBlast, new Vector3(col.transform.position.x, col.transform.position.y, col.transform.position.z+2), Quaternion.identity);
			thisEffect.transform.localScale = new Vector3(2,2,2);
			GameObject.Destroy(col.gameObject);//Blow up the bomb
			MainMenuAICarControl.car_destroyed = true;//The car has been destroyed and the camera should stop the motion blur effect for this
		}
		
	}
	
	public virtual void Shake()
	{
		originPosition = transform.position;
       	originRotation = transform.rotation;
		shake_intensity = .2f;
		shake_decay = 0.002f;
	}
	
	public virtual IEnumerator StopShake(float time)//Called after specified time
	{
		yield return new WaitForSeconds(time);
			shake_intensity = -1.0f;
			Destroy(CarWaypoint.gameObject);
	}
	
	public virtual IEnumerator Slow()
	{
		if(!slowState)						// Just for setting the state of this script, so to slow down
		{
			accelState = false;
			slowState = true;
		}
		
		currentSpeed *= inertia;        	 // Lower the speed by multiplying its current speed by inertia
		
		transform.Translate(0,0, Time.deltaTime * currentSpeed);  // Move it forward but slower
		
	    // IF the car is too slow
		if(currentSpeed <= minSpeed) 
		{
			currentSpeed = 0;
			// Speed stays 0 while waiting, so later steps keep starting more waiting coroutines
			// until the first one resets the state.
			yield return new WaitForSeconds(stopTime);
			functionState = 0;			// Rerun this script using FixedUpdate
		}
	}
}
