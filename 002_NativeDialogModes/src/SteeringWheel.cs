/*
 * Draws a steering wheel texture on screen and turns touch drags inside a square zone into a
 * rotation angle. Update follows one finger at a time by fingerId and adds the change in its angle
 * around the wheel's centre to finalangle. Once that finger lifts or leaves the zone, the angle
 * eases back to zero. OnGUI draws the wheel rotated by finalangle and stores finalangle divided by
 * PlayerCarHandling in the static x, which GetAngle returns.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour {


	public Texture2D[] AllSteeringWheels;
	public Texture2D wheel;
	public Rect rect;
	public Rect touchrect;
	public Vector2 pivotpoint;
	public Vector2 tpos1;
	public Vector2 tpos2;
	public float finalangle;
	public float angletpos1;
	public float angletpos1final;
	public float angletpos2;
	public float angletpos2final;
	public float angletpos3final;
	public float factor = 1f;
	/// <summary>
	/// -1 means no finger holds the wheel.
	/// </summary>
	public int fingerid = -1;
	public float wheelFreeSpeed = 250f;
	public bool returning;

	public static float x = 0;
	public static float PlayerCarHandling;

	/// <summary>
	/// The steering input that PLayerCarControl reads: x, as the last OnGUI set it.
	/// </summary>
	public static float GetAngle() {
		return x;
	}
	
	float guiRatio;
	float sWidth;
	
	Vector3 GUIsF;

	void Awake(){
		Input.multiTouchEnabled = true;

		float Width;
		float Height;
		Width = Screen.width;
		Height = Screen.height;

		// These size checks run in order, and each later match overrides the earlier ones. On a
		// 1280x720 screen the third block wins, giving a 450-pixel wheel whose top sits at 720 -
		// 400 = 320.
		if(Width > 480 || Height > 320)
			
		{
			rect = new Rect(20, Screen.height -300, 280, 280);
			touchrect = new Rect(10,Screen.height -315, 300, 300);
		}
		
		
		
		
		if(Screen.width > 854 || Screen.height > 480)
		{
			if(Screen.width < 1025 || Screen.height < 601)
			{
				rect = new Rect(20, Screen.height -320, 230, 230);
				touchrect = new Rect(10,Screen.height -330, 240, 240);
				
			}
			
		}
		
		if(Screen.width > 1024 || Screen.height > 600)
		{
			if(Screen.width < 1281 || Screen.height < 801)
			{
				rect = new Rect(20, Screen.height -400, 450, 450);
				touchrect = new Rect(10,Screen.height -315, 455, 455);
				
			}
			
		}

		if(Screen.width > 1281 || Screen.height > 800)
		{
			rect = new Rect(20, Screen.height -500, 500, 500);
			touchrect = new Rect(10,Screen.height -510, 510, 510);	

		}

		if(Screen.width < 481 || Screen.height < 321)
			
		{
			rect = new Rect(20, Screen.height -300, 280, 280);
			touchrect = new Rect(10,Screen.height -315, 310, 310);
		}
		
		sWidth = Screen.width;
		// Scales against a 1920-pixel-wide layout; a 960-wide screen gives 0.5.
		guiRatio = sWidth / 1920;
		GUIsF = new Vector3(guiRatio, guiRatio, 1.0f);
		
	}
	
	void  Start (){
		// Any value outside 0 to 4 leaves wheel as it was set in the Inspector.
		switch(ModeSelectionManager.CarSelectionScreenValue)
		{
			case 0:
				wheel = AllSteeringWheels[0];
				break;
				
			case 1:
				wheel = AllSteeringWheels[1];
				break;
				
			case 2:
				wheel = AllSteeringWheels[2];
				break;
				
			case 3:
				wheel = AllSteeringWheels[3];
				break;		

			case 4:
				wheel = AllSteeringWheels[4];
				break;
		}

		PlayerCarHandling = CarUpgrade.GetHandling(GameControlManager.SelectedCar);
	}
	
	void  Update (){
		

		pivotpoint = new Vector2(rect.x + rect.width/2, rect.y + rect.height/2);

		// At the default 250 degrees per second and 60 frames per second, the wheel gives back
		// about 4.2 degrees each frame.
		if(returning) finalangle = Mathf.MoveTowards(finalangle,0,Time.deltaTime*wheelFreeSpeed);

		


		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);

			// Touch positions count y from the bottom but GUI rects count it from the top, so y is
			// flipped before testing against touchrect.
			Vector2 touchPos = new Vector2(t.position.x, Screen.height - t.position.y);

			if(t.phase == TouchPhase.Began) 

			{


				if(touchrect.Contains(touchPos) && fingerid < 0)
				{
					returning = false;
					tpos1 = touchPos;
					fingerid = t.fingerId;
					Vector2 nt1 = tpos1 - pivotpoint;
					angletpos1 = Mathf.Atan2(nt1.y, nt1.x) * Mathf.Rad2Deg;
					// Atan2 yields -180 to 180; this maps the result to 0 to 360.
					if(angletpos1 < 0f) angletpos1 = 360f + angletpos1;
					angletpos1final = angletpos1;
				}

			}// if(t.phase == TouchPhase.Began) 

			if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)

			{

				if(touchrect.Contains(touchPos))
				{
					if(t.fingerId == fingerid)
					{
						tpos2 = touchPos;
						Vector2 nt2 = tpos2 - pivotpoint;
						
						angletpos2 = Mathf.Atan2(nt2.y, nt2.x) * Mathf.Rad2Deg;
						
						if(angletpos2 < 0f) angletpos2 = 360f + angletpos2;
						angletpos2final = angletpos2;
						
						angletpos3final = angletpos2final-angletpos1final;
						
						// Wrapping keeps a drag across the seam small. From 350 to 10 the raw
						// difference is -340, which becomes 20, so at factor 1 finalangle grows by
						// 20 * 1 * 10 = 200.
						if(angletpos3final > 180f) angletpos3final -= 360f;
						if(angletpos3final < -180f) angletpos3final += 360f;

						finalangle += angletpos3final * factor *10f;
						// The new angle becomes the baseline, so each frame adds only the turn
						// made since the last one.
						angletpos1final = angletpos2final;
						finalangle = Mathf.Clamp(finalangle, -360f, 360f);
					}
				}

			}//if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)

			if(t.phase != TouchPhase.Ended || t.phase != TouchPhase.Canceled)
			{

				if(t.fingerId == fingerid)
				{
					// A held finger that slides out of the zone lets the wheel return to centre.
					if(!touchrect.Contains(touchPos))
					{
						fingerid = -1;
						returning = true;
					}
				}
				
				if(fingerid < 0)
				{
					if(touchrect.Contains(touchPos))
					{
						returning = false;
						fingerid = t.fingerId;
						// The baseline is where the finger enters, so its next move adds only its own turn.
						Vector2 nt0 = touchPos - pivotpoint;
						angletpos1final = Mathf.Atan2(nt0.y, nt0.x) * Mathf.Rad2Deg;
						
					}
				} 
			}

			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				// A finger lifted outside the zone was already released by the check above.
				if(t.fingerId == fingerid && touchrect.Contains(touchPos))
				{
					fingerid = -1;
					returning = true;
				}
			}

		}// for(int i = 0; i < Input.touchCount; i++)



		
	}// void  Update (){

	void  OnGUI (){

		Matrix4x4 m = GUI.matrix;
		GUIUtility.RotateAroundPivot( finalangle, pivotpoint);
		GUI.DrawTexture(rect, wheel, ScaleMode.ScaleToFit, true);
		GUI.matrix = m;
		x = finalangle / PlayerCarHandling;
	}
}
