using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]

public class SmoothFollowCSharp : MonoBehaviour {

	private Transform target; //This is the target the camera should follow
	public float distance  = 10.0f;
	public float height  = 5.0f;
	public float heightDamping  = 2.0f;
	public float rotationDamping  = 3.0f;
	
	private Vector3 velocity  = Vector3.zero;
	
	void  Start ()   {
		
	}

   
	void Update()
	{
        if (!target)
        {
            // The lookup repeats every frame until an object tagged "PlayerCar" with a child named
            // "Follow" exists.
            GameObject car = GameObject.FindGameObjectWithTag("PlayerCar");
            if (car) target = car.transform.FindChild("Follow");
            if (!target) return;
        }
        // This point is in the target's local space, 1.2 units above it and 4 units behind it.
        Vector3 wantedPositionz = target.TransformPoint(new Vector3(0, 1.2f, -4));
        transform.position = Vector3.SmoothDamp(transform.position, wantedPositionz, ref velocity, 0.3f);

        transform.LookAt(target);
	}
}
