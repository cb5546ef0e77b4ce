/// <summary>
/// Drives a four-wheeled car from shared TouchControl state and the on-screen steering wheel. Each
/// physics step first sets motor, steering and brake values on the WheelColliders. It then turns
/// the wheel meshes to match and adjusts the body's drag. The rigidbody starts kinematic, so the
/// car stays frozen until another script, or the keyboard path, clears isKinematic. While no
/// control is active, drag creeps up until the body is frozen again.
/// </summary>
[System.Serializable]
public class Car_Controller : UnityEngine.MonoBehaviour
{
	public UnityEngine.WheelCollider wheel_FL;
	public UnityEngine.WheelCollider wheel_FR;
	public UnityEngine.WheelCollider wheel_RL1;
	public UnityEngine.WheelCollider wheel_RR1;

	public UnityEngine.Transform wheel_FL_Trans;
	public UnityEngine.Transform wheel_FR_Trans;
	public UnityEngine.Transform wheel_RL1_Trans;
	public UnityEngine.Transform wheel_RR1_Trans;

	public int maxtorque;
	public float lowestSpeedAtspeed;

	public float lowspeedsteerangle;

	public float highspeedsteerangle;

	public float deceleration;

	public float currentspeed;

	public float topspeed;

	public float maxreversespeed;

	public bool braked;

	public float maxBrakeTorque;

	public UnityEngine.GUITexture joystickControl;

	public UnityEngine.GUITexture Acc;

	public UnityEngine.Material car1_D_texture;
	public UnityEngine.Material car2_D_texture;
	public UnityEngine.Material car3_D_texture;
	public UnityEngine.Material car4_D_texture;

	public UnityEngine.GameObject car_body;

	/// <summary>
	/// These field initialisers serve as inspector defaults; Start later overwrites torque, top
	/// speed and reverse speed regardless of the inspector values.
	/// </summary>
	public Car_Controller()
	{
		maxtorque = 40;
		lowestSpeedAtspeed = 30;
		lowspeedsteerangle = 35;
		highspeedsteerangle = 15;
		deceleration = 40;
		topspeed = 50;
		maxreversespeed = 25;
		maxBrakeTorque = 100;
	}

	public virtual void Start()
	{
		maxtorque = 55;
		topspeed = 120;
		maxreversespeed = 50;
		// The car begins frozen; TouchControl's accelerator clears this through
		// RigidbodyKinematic(false).
		transform.rigidbody.isKinematic = true;
		transform.rigidbody.mass = 1030;
	}

	/// <summary>
	/// Handbrake runs after Controle so that a held handbrake overrides the brake torque and rear
	/// motor torque that ForAndroidDevice just set.
	/// </summary>
	public virtual void FixedUpdate()
	{
		Controle();
		Handbrake();

		if (!transform.rigidbody.isKinematic) {
			// Converts rpm to degrees for this step: rpm/60 gives revolutions per second, times
			// 360 gives degrees. For example, 60 rpm with deltaTime 0.02 turns 7.2 degrees.
			wheel_FL_Trans.Rotate(wheel_FL.rpm / 60 * 360 * UnityEngine.Time.deltaTime, 0, 0);
			wheel_FR_Trans.Rotate(wheel_FR.rpm / 60 * 360 * UnityEngine.Time.deltaTime, 0, 0);
			wheel_RL1_Trans.Rotate(wheel_RL1.rpm / 60 * 360 * UnityEngine.Time.deltaTime, 0, 0);
			wheel_RR1_Trans.Rotate(wheel_RR1.rpm / 60 * 360 * UnityEngine.Time.deltaTime, 0, 0);
		}
		else if (transform.rigidbody.isKinematic) {
			wheel_FL_Trans.Rotate(UnityEngine.Vector3.zero);
			wheel_FR_Trans.Rotate(UnityEngine.Vector3.zero);
			wheel_RL1_Trans.Rotate(UnityEngine.Vector3.zero);
			wheel_RR1_Trans.Rotate(UnityEngine.Vector3.zero);
		}

		UnityEngine.Vector3 temp;
		// The visual front wheels take the collider's steer angle on the local y axis, minus the
		// current z angle.
		temp = wheel_FL_Trans.localEulerAngles;
		temp.y = wheel_FL.steerAngle - wheel_FL_Trans.localEulerAngles.z;
		wheel_FL_Trans.localEulerAngles = temp;
		UnityEngine.Vector3 temp2;
		temp2 = wheel_FR_Trans.localEulerAngles;
		temp2.y = wheel_FR.steerAngle - wheel_FR_Trans.localEulerAngles.z;
		wheel_FR_Trans.localEulerAngles = temp2;

		if (!TouchControl.controle_active) {
			// Drag grows by 0.0001 per physics step from 0.8, so freezing takes about 192,000
			// steps without control; any active control resets drag to 0.8.
			transform.rigidbody.drag += 0.0001F;
			if (transform.rigidbody.drag > 20) {
				transform.rigidbody.drag = 50;
				transform.rigidbody.isKinematic = true;
			}
		}
		else {
			transform.rigidbody.drag = 0.8F;
		}
	}

	public virtual void Update()
	{
		rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezeRotationY;
	}

	public virtual void Controle()
	{
		ForAndroidDevice();
	}

	/// <summary>
	/// The Jump button or the touch handbrake puts maxBrakeTorque on the rear wheels and removes
	/// their drive; on release nothing is reset here, as the next Controle call rewrites the rear
	/// brake torque.
	/// </summary>
	public virtual void Handbrake()
	{
		if (UnityEngine.Input.GetButton("Jump") || TouchControl.handbrake) {
			braked = true;
		}
		else {
			braked = false;
		}

		if (braked) {
			wheel_RL1.brakeTorque = maxBrakeTorque;
			wheel_RR1.brakeTorque = maxBrakeTorque;
			wheel_RL1.motorTorque = 0;
			wheel_RR1.motorTorque = 0;
		}
	}

	public virtual void RigidbodyKinematic(bool isKinematic)
	{
		transform.rigidbody.isKinematic = isKinematic;
	}

	public virtual System.Collections.IEnumerator StopMovement(float time)
	{
		yield return new UnityEngine.WaitForSeconds(time);

		transform.rigidbody.isKinematic = true;
	}

	public virtual void ForAndroidDevice()
	{
		// Rear-left wheel circumference (2πr) times rpm is distance per minute; ×60/1000 makes it
		// per hour in thousands of units. For example, r = 0.4 at 500 rpm gives 75.4, rounded to
		// 75.
		currentspeed = 2f * UnityEngine.Mathf.PI * wheel_RL1.radius * wheel_RL1.rpm * 60 / 1000;
		currentspeed = UnityEngine.Mathf.Round(currentspeed);
		// Drive torque is cut once speed reaches topspeed forwards or maxreversespeed backwards;
		// moveCar (−1, 0 or 1) sets its direction.
		if (currentspeed < topspeed && currentspeed > -maxreversespeed) {
			wheel_RL1.motorTorque = maxtorque * TouchControl.moveCar;
			wheel_RR1.motorTorque = maxtorque * TouchControl.moveCar;
		}
		else {
			wheel_RL1.motorTorque = 0;
			wheel_RR1.motorTorque = 0;
		}

		// Lerp clamps speedFactor to [0,1], so the steer limit falls from 35 at rest to 15 at
		// velocity magnitude 30 or more; at 15 it is 25.
		float speedFactor = rigidbody.velocity.magnitude / lowestSpeedAtspeed;
		float currentSteerAngle = UnityEngine.Mathf.Lerp(lowspeedsteerangle, highspeedsteerangle, speedFactor);
		// SteeringControl.x lies in [−1,1], scaling the limit by the wheel's turn.
		currentSteerAngle *= joystickControl.GetComponent<SteeringControl>().x;
		wheel_FL.steerAngle = currentSteerAngle;
		wheel_FR.steerAngle = currentSteerAngle;

		if (currentSteerAngle != 0) {
			transform.rigidbody.freezeRotation = false;
		}

		// With no throttle, a light brake of deceleration slows the car instead of letting it roll
		// freely.
		if (TouchControl.moveCar == 0) {
			wheel_RL1.brakeTorque = deceleration;
			wheel_RR1.brakeTorque = deceleration;
		}
		else {
			wheel_RL1.brakeTorque = 0;
			wheel_RR1.brakeTorque = 0;
		}
		// Called at the end of every ForAndroidDevice; its body is empty here.
		PizzaCarContainer();
	}

	/// <summary>
	/// Keyboard variant of ForAndroidDevice that writes TouchControl's shared moveCar and
	/// controle_active itself from the Up arrow. Steering comes from the Horizontal axis instead of
	/// the on-screen wheel.
	/// </summary>
	public virtual void ForUnityEditor()
	{
		currentspeed = 2f * UnityEngine.Mathf.PI * wheel_RL1.radius * wheel_RL1.rpm * 60 / 1000;
		currentspeed = UnityEngine.Mathf.Round(currentspeed);
		if (currentspeed < topspeed && currentspeed > -maxreversespeed) {
			wheel_RL1.motorTorque = maxtorque * TouchControl.moveCar;
			wheel_RR1.motorTorque = maxtorque * TouchControl.moveCar;
		}
		else {
			wheel_RL1.motorTorque = 0;
			wheel_RR1.motorTorque = 0;
		}

		float speedFactor = rigidbody.velocity.magnitude / lowestSpeedAtspeed;
		float currentSteerAngle = UnityEngine.Mathf.Lerp(lowspeedsteerangle, highspeedsteerangle, speedFactor);
		currentSteerAngle *= UnityEngine.Input.GetAxis("Horizontal");
		wheel_FL.steerAngle = currentSteerAngle;
		wheel_FR.steerAngle = currentSteerAngle;

		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow)) {
			TouchControl.controle_active = true;
			transform.rigidbody.isKinematic = false;
			TouchControl.moveCar = 1;
		}
		else {
			TouchControl.controle_active = false;
			// Every call made without the Up arrow held starts another two-second coroutine that
			// freezes the body.
			StartCoroutine(StopMovement(2f));
			TouchControl.moveCar = 0;
		}

		if (UnityEngine.Input.GetAxis("Horizontal") != 0) {
			transform.rigidbody.freezeRotation = false;
		}

		if (TouchControl.moveCar == 0) {
			wheel_RL1.brakeTorque = deceleration;
			wheel_RR1.brakeTorque = deceleration;
		}
		else {
			wheel_RL1.brakeTorque = 0;
			wheel_RR1.brakeTorque = 0;
		}
	}

	public virtual void PizzaCarContainer() {
	}
}
