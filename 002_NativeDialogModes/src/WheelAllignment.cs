/*
 * Makes a wheel mesh follow its WheelCollider each physics step. The mesh sits on the ground under
 * the collider or at full suspension drop, turns with steering and spins with rpm, and a slip
 * effect spawns when sideways slip is high.
 */
using UnityEngine;
public class WheelAllignment : MonoBehaviour
{
	
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	public float RotationValue;
	// Use this for initialization
	void Start()
	{

	}
	
	void FixedUpdate()
	{
		RaycastHit hit;
		hit = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		if (Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit,(CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)))
		{

			// When the ray hits within suspension length plus radius, the wheel centre sits one
			// radius above the contact point.
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{

			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		// rpm × 6 converts revolutions per minute to degrees per second, since 360 / 60 = 6.
		RotationValue += CorrespondingCollider.rpm * (6) * Time.deltaTime;
	
		WheelHit CorrespondingGroundHit;
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		// A new effect spawns every physics step while the slip stays above 1.5 and a prefab is
		// set.
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 1.5 && SlipPrefab)
		{

            Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);

			
		}

	}
}
