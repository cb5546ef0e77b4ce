/*
 * Editor gizmo for a waypoint. It draws an icon and a 0.3-radius wire sphere, and when isGrounded
 * is set it snaps the object down onto any collider within tolerance below it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawWayPoint : MonoBehaviour 
{
	public bool isGrounded = false;
	RaycastHit hit;
	[Range (0.5f, 2.0f)]
	public float tolerance = 1.0f;
	[Range (0.0f, 1.0f)]
	public float yOffset = 0.01f;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnDrawGizmos()
	{
		if (isGrounded == true && Physics.Raycast(transform.position, -Vector3.up, out hit, tolerance))
		{
			float distance = hit.distance;
			
			// Hit 0.8 below with yOffset 0.01 moves the point down 0.79.
			Vector3 tempHit = transform.position;
			tempHit.y -= distance;
			tempHit.y += yOffset;
			
			transform.position = tempHit;
		}
		
		Vector3 pos = transform.position;
		
		Gizmos.DrawIcon (pos, "Waypoint.tif");
		
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (pos, 0.3f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
