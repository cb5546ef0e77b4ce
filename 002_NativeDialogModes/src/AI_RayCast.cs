/*
 * Steers around hazards by casting six rays each frame from this object: a wide pair at ±20°, a
 * tight pair at ±7° and a side pair at ±90° about its up axis. Only hits on objects tagged
 * Obstacle, Bomb or Spike count. Each such hit adds a value that is largest when the hit is
 * closest and falls to zero at the ray's full length. The sum goes into the static newInputSteer,
 * and the static raycasting flag records whether any ray hit, so other code can read both without
 * a reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_RayCast : MonoBehaviour 
{
	/// <summary>
	/// Sum of all ray contributions from the latest frame, or 0 when no ray hit a tagged object;
	/// with every ray hit at zero distance its magnitude can reach 0.8 + 1 + 1.5 = 3.3.
	/// </summary>
	public static float newInputSteer = 0;

	/// <summary>
	/// True when at least one ray hit a tagged object in the latest frame; overwritten every frame
	/// by FixedRaycasts.
	/// </summary>
	public static bool raycasting;
	bool reversing;
	float longRayBraking;
	/// <summary>
	/// Ray lengths in world units; each is used for the debug line, as the cast distance and as the
	/// divisor that turns a hit distance into a 0 to 1 fraction.
	/// </summary>
	public int wideRayDistance = 20;
	public int tightRayDistance = 20;
	public int longRayDistance = 20;
	public int sideRayDistance = 4;
	
	public float brakeZone = 1000f;
	public float brakeRaycast = 500f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		FixedRaycasts ();
	}

	void FixedRaycasts()
	{
		bool raywhite1 = false;	// hit 20
		bool raywhite2 = false; // hit -20
		bool raywhite3 = false; // hit 7
		bool raywhite4 = false; // hit -7
		bool raywhite5 = false; // hit 90
		bool raywhite6 = false; // hit -90
		bool raywhite7 = false; // hit 180

		float ray1hit = 0f; // 20
		float ray2hit = 0f; // -20
		float ray3hit = 0f; // 7
		float ray4hit = 0f; // -7
		float ray5hit = 0f; // 90
		float ray6hit = 0f; // -90

		// The local forward axis in world space; every ray below is this vector turned about the
		// object's up axis by a fixed angle.
		Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));

		//WIDE RAYCASTS
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(20, transform.up) * fwd * wideRayDistance, Color.white);
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(-20, transform.up) * fwd * wideRayDistance, Color.white);
		
		//TIGHT RAYCASTS
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(7, transform.up) * fwd * tightRayDistance, Color.white);
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd * tightRayDistance, Color.white);		
		
		//SIDE RAYCASTS
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(90, transform.up) * fwd * sideRayDistance, Color.white);
		Debug.DrawRay(transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd * sideRayDistance, Color.white);


		//RAYCAST HITS WITH RED
		//WIDE RAYCASTS
		RaycastHit hit;
		// Mask with every layer except layer 9, so colliders on that layer never block a ray.
		int layerMask = 1 << 9;
		layerMask = ~layerMask;
		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(20, transform.up) * fwd, out hit, wideRayDistance, layerMask))
		{
			// A hit on an object with any other tag leaves this ray's contribution at its initial
			// 0.
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(20, transform.up) * fwd * wideRayDistance, Color.red);
				// Contribution shrinks linearly with distance: a hit 5 units away on a 20-unit ray
				// gives t = 0.25 and Lerp(-0.8, 0, 0.25) = -0.6.
				ray1hit = Mathf.Lerp (-0.8f, 0f, hit.distance / wideRayDistance);
				raywhite1 = true;
			}
		}
		else 
		{
			ray1hit = 0f;
			raywhite1 = false;
		}

		if(Physics.Raycast (transform.position, Quaternion.AngleAxis(-20, transform.up) * fwd, out hit, wideRayDistance, layerMask))
		{
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(-20, transform.up) * fwd * wideRayDistance, Color.red);
				// Same weight as the +20° ray but with the opposite sign, so equal hits on both
				// wide rays cancel out.
				ray2hit = Mathf.Lerp (0.8f, 0f, hit.distance / wideRayDistance);
				raywhite2 = true;
			}
		}
		else 
		{
			ray2hit = 0f;
			raywhite2 = false;
		}

		// TIGHT RAYCASTS
		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(7, transform.up) * fwd, out hit, tightRayDistance, layerMask))
		{
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(7, transform.up) * fwd * tightRayDistance, Color.red);
				// Tight rays sit closest to straight ahead and carry a larger weight of 1.
				ray3hit = Mathf.Lerp (-1f, 0f, hit.distance / tightRayDistance);
				raywhite3 = true;
			}
		}
		else 
		{
			ray3hit = 0f;
			raywhite3 = false;
		}

		if(Physics.Raycast (transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd, out hit, tightRayDistance, layerMask))
		{
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(-7, transform.up) * fwd * tightRayDistance, Color.red);
				ray4hit = Mathf.Lerp (1f, 0f, hit.distance / tightRayDistance);
				raywhite4 = true;
			}
		}
		else 
		{
			ray4hit = 0f;
			raywhite4 = false;
		}

		//SIDE RAYCASTS
		if (Physics.Raycast (transform.position, Quaternion.AngleAxis(90, transform.up) * fwd, out hit, sideRayDistance, layerMask))
		{
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(90, transform.up) * fwd * sideRayDistance, Color.red);
				// Side rays carry the largest weight, 1.5, but over the short sideRayDistance: a
				// hit 1 unit away on a 4-unit ray gives Lerp(-1.5, 0, 0.25) = -1.125.
				ray5hit = Mathf.Lerp (-1.5f, 0f, hit.distance / sideRayDistance);
				raywhite5 = true;
			}
		}
		else 
		{
			ray5hit = 0f;
			raywhite5 = false;
		}

		if(Physics.Raycast (transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd, out hit, sideRayDistance, layerMask))
		{
			if(hit.transform.tag == "Obstacle" || hit.transform.tag == "Bomb" || hit.transform.tag == "Spike")
			{
				Debug.DrawRay(transform.position, Quaternion.AngleAxis(-90, transform.up) * fwd * sideRayDistance, Color.red);
				ray6hit = Mathf.Lerp (1.5f, 0f, hit.distance / sideRayDistance);
				raywhite6 = true;
			}
		}
		else 
		{
			ray6hit = 0f;
			raywhite6 = false;
		}


		//	BOOL CHECKS


		if (raywhite1 == true || raywhite2 == true || raywhite3 == true || raywhite4 == true || raywhite5 == true || raywhite6 == true || raywhite7 == true)
		{
			raycasting = true;
		}
		else 
		{
			raycasting = false;
		}
		
		if (raycasting)
		{

			
			// Opposite rays have opposite signs: tight rays both hit 10 units away on 20-unit rays
			// give -0.5 + 0.5 = 0.
			newInputSteer = ray1hit + ray4hit + ray3hit + ray2hit + ray5hit + ray6hit;
		}
		else newInputSteer = 0f;
	}

}
