/*
 * Checks every frame for objects tagged Board behind this object by casting three 4-unit rays: one
 * straight back at 180° and two more 10° to either side (±190° about the up axis). Each ray has
 * its own public static flag so other code can read the result without a reference. A ray that
 * hits nothing clears its flag. Start clears all three flags.
 */
using UnityEngine;

public class CameraCollisionCheck : MonoBehaviour 
{
	public static bool isCameraColliding = false;
	public static bool isCameraColliding1;
	public static bool isCameraColliding2;

	// Use this for initialization
	void Start () 
	{
		isCameraColliding = false;
		isCameraColliding1 = false;
		isCameraColliding2 = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));

		Debug.DrawRay(transform.position, Quaternion.AngleAxis(180, transform.up) * fwd * 4, Color.white);
		// Turning 190° puts this ray 10° past straight back, on the opposite side from the -190°
		// ray.
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(190, transform.up) * fwd * 4, Color.white);
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(-190, transform.up) * fwd * 4, Color.white);
		
		
		
		
		RaycastHit hit;
		// Mask with every layer except layer 12, so colliders on that layer are never reported.
		int layerMask = 1 << 12;
		layerMask = ~layerMask;

		//	CAMCOLLIDE CAMERA
		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(180, transform.up) * fwd, out hit, 4, layerMask)) 
		{
			if(hit.transform.tag == "Board")
			{
				isCameraColliding = true;
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(180, transform.up) * fwd * 4, Color.red);
			}
		} 
		else
		{
			isCameraColliding = false;
		}

		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(190, transform.up) * fwd, out hit, 4, layerMask)) 
		{
			if(hit.transform.tag == "Board")
			{
				isCameraColliding1 = true;
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(190, transform.up) * fwd * 4, Color.red);
			}
		} 
		else
		{
			isCameraColliding1 = false;
		}
		
		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(-190, transform.up) * fwd, out hit, 4, layerMask)) 
		{
			if(hit.transform.tag == "Board")
			{
				isCameraColliding2 = true;
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(-190, transform.up) * fwd * 4, Color.red);
			}
		} 
		else
		{
			isCameraColliding2 = false;
		}
	}
}
