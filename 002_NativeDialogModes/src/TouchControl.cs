using UnityEngine;
using System.Collections;

public class TouchControl : MonoBehaviour {

	public GUITexture Up, Down;	
	public static bool handbrake ;
	/// <summary>
	/// Shared across scripts: 1 drives forward, 0 stops, -1 reverses. Start resets it because
	/// static values outlive a scene.
	/// </summary>
	public static int moveCar = 0;
	private bool reverseCar;

	// Use this for initialization
	void Start () {
		moveCar = 0;
	}
	
	// Update is called once per frame
	void Update () {
		AndroidTouchControl();
	}
	
	void AndroidTouchControl(){
		for(int i = 0;i < Input.touchCount;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began||touch.phase == TouchPhase.Moved||touch.phase == TouchPhase.Stationary){
				if(Up.HitTest(touch.position)){
					moveCar = 1;
				}
				if(Down.HitTest(touch.position)){
					// A new Down touch brakes first again.
					if(touch.phase == TouchPhase.Began){
						reverseCar = false;
					}
					if(!reverseCar){
						moveCar = 0;
						handbrake = true;
					}else{
						moveCar = -1;
					}
					// After 0.3 seconds reverseCar turns true, so the held Down touch reverses
					// instead of braking.
					StartCoroutine(ReverseCar(0.3f));
				}
				
			}else{
				// Ended or Canceled touches stop the car and release the handbrake.
				moveCar = 0;
				handbrake = false;
			}
		}
	}
	
	
	IEnumerator ReverseCar(float waitTime){
		yield return new WaitForSeconds(waitTime);
		reverseCar = true;
		handbrake = false;
	}
	
}
