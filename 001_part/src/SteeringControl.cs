/// <summary>
/// Draws a rotatable steering wheel on screen and turns finger drags inside its touch area into an
/// angle, exposed as x in [−1,1]. Update tracks one finger by id and adds each move's angular
/// change around the wheel's centre. It springs the angle back to zero after release. OnGUI draws
/// the rotated texture and derives x, which Car_Controller reads each physics step.
/// </summary>
[System.Serializable]
public class SteeringControl : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D wheel;
	public UnityEngine.Rect rect;
	public UnityEngine.Rect touchrect;
	public UnityEngine.Vector2 pivotpoint;
	public UnityEngine.Vector2 tpos1;
	public UnityEngine.Vector2 tpos2;
	public float finalangle;
	public float angletpos1;
	public float angletpos1final;
	public float angletpos2;
	public float angletpos2final;
	public float angletpos3final;
	public bool returning;
	public float factor;
	/// <summary>
	/// −1 means no finger holds the wheel.
	/// </summary>
	public int fingerid;
	public float x;

	public SteeringControl()
	{
		factor = 1;
		fingerid = -1;
	}

	public virtual void Start()
	{
	}

	public virtual void Awake()
	{
		UnityEngine.Input.multiTouchEnabled = true;
		int width = UnityEngine.Screen.width;
		int height = UnityEngine.Screen.height;

		// Screens wider than 480 or taller than 320 get the larger wheel; the second test can also
		// match, and then it wins, so 800×300 gets the small wheel.
		if (width > 480 || height > 320) {
			rect = new UnityEngine.Rect(20, UnityEngine.Screen.height - 300, 280, 280);
			touchrect = new UnityEngine.Rect(10, UnityEngine.Screen.height - 315, 300, 300);
		}
		if (width < 481 || height < 321) {
			rect = new UnityEngine.Rect(20, UnityEngine.Screen.height - 165, 160, 160);
			touchrect = new UnityEngine.Rect(15, UnityEngine.Screen.height - 175, 175, 175);
		}
	}

	public virtual void Update()
	{
		// Pivot is the wheel's centre in GUI coordinates, recomputed each frame from rect.
		pivotpoint = new UnityEngine.Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);

		if (returning) {
			// Returns to centre at 250 degrees per second, for instance 360 degrees takes about
			// 1.44 seconds.
			finalangle = UnityEngine.Mathf.MoveTowards(finalangle, 0, UnityEngine.Time.deltaTime * 250);
		}

		int fc = UnityEngine.Input.touchCount;
		for (int i = 0; i < fc; i++) {
			UnityEngine.Touch finger = UnityEngine.Input.GetTouch(i);
			// Touch y grows upwards while GUI rects grow downwards, so y is flipped before hit
			// tests and angles.
			UnityEngine.Vector2 v = new UnityEngine.Vector2(finger.position.x, UnityEngine.Screen.height - finger.position.y);
			if (finger.phase == UnityEngine.TouchPhase.Began && touchrect.Contains(v) && fingerid < 0) {
				TouchControl.controle_active = true;
				returning = false;
				tpos1 = v;
				fingerid = finger.fingerId;
				UnityEngine.Vector2 t1 = tpos1 - pivotpoint;
				// Atan2 gives −180..180; adding 360 to negatives maps it to 0..360.
				angletpos1 = UnityEngine.Mathf.Atan2(t1.y, t1.x) * UnityEngine.Mathf.Rad2Deg;
				if (angletpos1 < 0) angletpos1 = 360 + angletpos1;
				angletpos1final = angletpos1;
			}
			if ((finger.phase == UnityEngine.TouchPhase.Moved || finger.phase == UnityEngine.TouchPhase.Stationary) && touchrect.Contains(v) && finger.fingerId == fingerid) {
				TouchControl.controle_active = true;
				tpos2 = v;
				UnityEngine.Vector2 t2 = tpos2 - pivotpoint;
				angletpos2 = UnityEngine.Mathf.Atan2(t2.y, t2.x) * UnityEngine.Mathf.Rad2Deg;
				if (angletpos2 < 0) angletpos2 = 360 + angletpos2;
				angletpos2final = angletpos2;

				angletpos3final = angletpos2final - angletpos1final;

				// Wrapping the step into ±180 handles crossing zero: a move from 350 to 10 degrees
				// gives −340, corrected to +20.
				if (angletpos3final > 180f) angletpos3final = angletpos3final - 360f;
				if (angletpos3final < -180f) angletpos3final = angletpos3final + 360f;

				finalangle += (angletpos3final * factor);

				// The new angle becomes the baseline, so each frame adds only the latest movement.
				angletpos1final = angletpos2final;

				// Clamping to ±360 keeps x within ±1.
				finalangle = UnityEngine.Mathf.Clamp(finalangle, -360, 360);
			}
			if (finger.phase != UnityEngine.TouchPhase.Ended || finger.phase != UnityEngine.TouchPhase.Canceled) {
				// A tracked finger sliding out of touchrect releases the wheel, which then returns
				// to centre.
				if (finger.fingerId == fingerid && !touchrect.Contains(v)) {
					fingerid = -1;
					returning = true;
				}
				if (fingerid < 0) {
					if (touchrect.Contains(v)) {
						returning = false;
						fingerid = finger.fingerId;
						// The baseline is where the finger enters, so its next move adds only its own turn.
						UnityEngine.Vector2 t0 = v - pivotpoint;
						angletpos1final = UnityEngine.Mathf.Atan2(t0.y, t0.x) * UnityEngine.Mathf.Rad2Deg;
					}
				}
			}
			if (finger.phase == UnityEngine.TouchPhase.Ended || finger.phase == UnityEngine.TouchPhase.Canceled) {
				// Only the tracked finger ending inside touchrect releases the wheel.
				if (finger.fingerId == fingerid && touchrect.Contains(v)) {
					fingerid = -1;
					returning = true;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		UnityEngine.Matrix4x4 backupmatrix = UnityEngine.GUI.matrix;
		// Rotation applies to the GUI matrix only while the texture is drawn; restoring it keeps
		// the debug label upright.
		UnityEngine.GUIUtility.RotateAroundPivot(finalangle, pivotpoint);
		UnityEngine.GUI.DrawTexture(rect, wheel);
		UnityEngine.GUI.matrix = backupmatrix;
		UnityEngine.GUI.Label(new UnityEngine.Rect(200, 50, 300, 50), finalangle.ToString());

		// For example, a finalangle of 90 gives x = 0.25, a quarter of Car_Controller's current
		// steer limit.
		x = finalangle / 360;
	}
}
