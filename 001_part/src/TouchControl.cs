/// <summary>
/// Reads on-screen touch buttons and publishes the result through static fields that Car_Controller
/// and SteeringControl share. These fields are moveCar, handbrake and controle_active. Start finds
/// the Player_car object and sizes the steering area for the screen. Update scans every touch for
/// the gear toggle, accelerator and brake. It freezes or releases the car's rigidbody directly and
/// schedules delayed freezes when input stops.
/// </summary>
[System.Serializable]
public class TouchControl : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUITexture Acc;
	public UnityEngine.GUITexture brake;
	public UnityEngine.GUITexture gear;
	public UnityEngine.GUITexture camera_change;
	public UnityEngine.GUITexture levelselection;
	public UnityEngine.GUITexture pauseButton;

	public UnityEngine.Texture forward;
	public UnityEngine.Texture reverse;
	public UnityEngine.GUITexture joystick_area;
	/// <summary>
	/// Statics are shared by every instance and reset in Start.
	/// </summary>
	[System.NonSerialized]
	public static int moveCar;
	[System.NonSerialized]
	public static bool handbrake;
	[System.NonSerialized]
	public static bool controle_active;
	public Car_Controller carControllerScript;
    public UnityEngine.Transform carControllerTransform;

	public UnityEngine.Transform joystick_area_tran;

	public UnityEngine.AudioClip audio_clip;

	public virtual void Awake()
	{
		UnityEngine.Input.multiTouchEnabled = true;
	}

	public virtual void Start()
	{
		// Needs an object named Player_car carrying Car_Controller in the scene.
		carControllerTransform = UnityEngine.GameObject.Find("Player_car").transform;
		carControllerScript = carControllerTransform.GetComponent<Car_Controller>();
		controle_active = false;
		moveCar = 0;


		// Screen-size tiers set the steering area's position and pixel size; a later matching tier
		// overwrites an earlier one. For example, 800×480 matches only the first, 1024×600 only
		// the second, and 480×320 only the last.
		if (UnityEngine.Screen.width > 480 || UnityEngine.Screen.height > 320) {
			if (UnityEngine.Screen.width < 855 || UnityEngine.Screen.height < 481) {
				joystick_area_tran.transform.position = new UnityEngine.Vector3(0.09f, joystick_area_tran.transform.position.y, joystick_area_tran.transform.position.z);
				joystick_area_tran.transform.position = new UnityEngine.Vector3(joystick_area_tran.transform.position.x, 0.09f, joystick_area_tran.transform.position.z);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, 310, joystick_area.pixelInset.height);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, joystick_area.pixelInset.width, 310);
			}
		}

		if (UnityEngine.Screen.width > 854 || UnityEngine.Screen.height > 480) {
			if (UnityEngine.Screen.width < 1025 || UnityEngine.Screen.height < 601) {
				joystick_area_tran.transform.position = new UnityEngine.Vector3(0.075f, joystick_area_tran.transform.position.y, joystick_area_tran.transform.position.z);
				joystick_area_tran.transform.position = new UnityEngine.Vector3(joystick_area_tran.transform.position.x, 0.075f, joystick_area_tran.transform.position.z);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, 310, joystick_area.pixelInset.height);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, joystick_area.pixelInset.width, 310);
			}
		}

		if (UnityEngine.Screen.width > 1024 || UnityEngine.Screen.height > 600) {
			if (UnityEngine.Screen.width < 1281 || UnityEngine.Screen.height < 801) {
				joystick_area_tran.transform.position = new UnityEngine.Vector3(0.06f, joystick_area_tran.transform.position.y, joystick_area_tran.transform.position.z);
				joystick_area_tran.transform.position = new UnityEngine.Vector3(joystick_area_tran.transform.position.x, 0.065f, joystick_area_tran.transform.position.z);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, 310, joystick_area.pixelInset.height);
				joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, joystick_area.pixelInset.width, 310);
			}
		}

		if (UnityEngine.Screen.width < 481 || UnityEngine.Screen.height < 321) {
			joystick_area_tran.transform.position = new UnityEngine.Vector3(0.15f, joystick_area_tran.transform.position.y, joystick_area_tran.transform.position.z);
			joystick_area_tran.transform.position = new UnityEngine.Vector3(joystick_area_tran.transform.position.x, 0.11f, joystick_area_tran.transform.position.z);
			joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, 180, joystick_area.pixelInset.height);
			joystick_area.pixelInset = new UnityEngine.Rect(joystick_area.pixelInset.x, joystick_area.pixelInset.y, joystick_area.pixelInset.width, 180);
		}
	}

	public virtual void Update()
	{
		for (int i = 0; i < UnityEngine.Input.touchCount; ++i) {
			UnityEngine.Touch t = UnityEngine.Input.GetTouch(i);

			if (t.phase == UnityEngine.TouchPhase.Ended) {
				// Gear
				if (gear.HitTest(t.position)) {
					// The gear state is held by the button texture itself, compared by name to the
					// forward texture.
					if (gear.guiTexture.texture.name.Equals(forward.name)) {
						gear.guiTexture.texture = reverse;
					}
					else {
						gear.guiTexture.texture = forward;
					}
				}

			}

			if (t.phase == UnityEngine.TouchPhase.Began || t.phase == UnityEngine.TouchPhase.Stationary || t.phase == UnityEngine.TouchPhase.Moved) {
				// Acc
				if (Acc.HitTest(t.position)) {
					carControllerScript.RigidbodyKinematic(false);
					controle_active = true;
					if (gear.guiTexture.texture.name.Equals(forward.name))
						moveCar = 1;
					else
						moveCar = -1;
				}
				// Brake
				if (brake.HitTest(t.position)) {
					moveCar = 0;
					carControllerScript.RigidbodyKinematic(true);
					handbrake = true;
				}
				else {
					handbrake = false;
				}
			}
			else {
				// An ended or cancelled touch anywhere drops throttle; if the wheel is centred,
				// the car freezes six seconds later.
				moveCar = 0;
				handbrake = false;
				if (carControllerScript.joystickControl.GetComponent<SteeringControl>().x == 0)
					StartCoroutine(StopMovement(6f));
			}

			// Lifting a finger from the accelerator schedules a freeze six seconds later.
			if (t.phase == UnityEngine.TouchPhase.Ended) {
				// Acc
				if (Acc.HitTest(t.position)) {
					moveCar = 0;
					handbrake = false;
					if (carControllerScript.currentspeed >= 0 || carControllerScript.currentspeed <= 0)
						StartCoroutine(StopMovement(6f));
				}
			}

			if (t.phase == UnityEngine.TouchPhase.Began || t.phase == UnityEngine.TouchPhase.Stationary || t.phase == UnityEngine.TouchPhase.Moved) {
				// A touch on any control marks controls active, while a new touch outside all of
				// them clears the flag.
				if (Acc.HitTest(t.position) || brake.HitTest(t.position) || gear.HitTest(t.position) || joystick_area.HitTest(t.position) || camera_change.HitTest(t.position) || levelselection.HitTest(t.position))
					controle_active = true;

				if (t.phase == UnityEngine.TouchPhase.Began) {
					if (!Acc.HitTest(t.position) && !brake.HitTest(t.position) && !gear.HitTest(t.position) && !joystick_area.HitTest(t.position) && !camera_change.HitTest(t.position) && !levelselection.HitTest(t.position))
						controle_active = false;
				}
			}

		}// input touch count

		if (UnityEngine.Input.GetMouseButtonDown(0)) {
			if (levelselection.HitTest(UnityEngine.Input.mousePosition)) {
			}

			if (pauseButton.HitTest(UnityEngine.Input.mousePosition)) {
			}
		}
	}

	/// <summary>
	/// Loads scene index 2 after the given delay.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadGamePlay(float time)
	{
		yield return new UnityEngine.WaitForSeconds(time);

		UnityEngine.Application.LoadLevel(2);
	}

	/// <summary>
	/// Freezes the player car's rigidbody after the delay, through Car_Controller.
	/// </summary>
	public virtual System.Collections.IEnumerator StopMovement(float time)
	{
		yield return new UnityEngine.WaitForSeconds(time);

		carControllerScript.RigidbodyKinematic(true);
	}

	/// <summary>
	/// Clears controle_active after the delay, which lets Car_Controller's drag build up again.
	/// </summary>
	public virtual System.Collections.IEnumerator StopControls(float time)
	{
		yield return new UnityEngine.WaitForSeconds(time);

		controle_active = false;
	}
}
