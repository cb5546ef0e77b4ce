/*
 * Builds small scenes through Scenes and EngineHost, feeds fake touches and buttons, steps frames
 * and asserts on component fields to check the touch-driven car, the on-screen steering wheel, the
 * level timer, the menu AI car and the truck rear part. Drive builds the shared driving scene and
 * stores the car, touch pads and wheel in fields that the driving tests read afterwards. Hold and
 * Turn place a finger on a pad or on the wheel's circle, then advance frames. Static values such
 * as TouchControl.moveCar and Timer.timeup are read straight off the types as results.
 */
extern alias Part001;
using UnityEngine;
using Xunit;
using Car_Controller = Part001::Car_Controller;
using SteeringControl = Part001::SteeringControl;

/// <summary>Part 001: touch driving, level timer, menu AI car, truck rear part.</summary>
public class Part001Tests : Engine
{
	// With this radius Car_Controller's speed (2 pi r rpm 60 / 1000) equals the rear-left rpm.
	const float Radius = 1000f / (120 * Mathf.PI);

	/// <summary>
	/// Set only by Drive, so any test that reads these fields must call Drive first.
	/// </summary>
	Car_Controller car;
	Part001::TouchControl touch;
	SteeringControl wheel;

	/// <summary>A driving scene: "Player_car" with its wheels, the touch pads and the on-screen wheel.</summary>
	void Drive(int width = 800, int height = 480)
	{
		// The screen size is set before anything is built, so the first Step lays out the pads and
		// the joystick area for this size.
		EngineHost.SetScreen(width, height);
		var player = Scenes.Obj("Player_car");
		player.AddComponent<Rigidbody>();
		car = player.AddComponent<Car_Controller>();
		// Every wheel gets Radius, so 2π·r·rpm·60/1000 reduces to 1·rpm and a test can set rpm to
		// stand directly for speed.
		WheelCollider Wheel(string name) { var w = Scenes.Add<WheelCollider>(name, player); w.radius = Radius; return w; }
		car.wheel_FL = Wheel("FL");
		car.wheel_FR = Wheel("FR");
		car.wheel_RL1 = Wheel("RL");
		car.wheel_RR1 = Wheel("RR");
		car.wheel_FL_Trans = Scenes.Obj("FL_mesh", player).transform;
		car.wheel_FR_Trans = Scenes.Obj("FR_mesh", player).transform;
		car.wheel_RL1_Trans = Scenes.Obj("RL_mesh", player).transform;
		car.wheel_RR1_Trans = Scenes.Obj("RR_mesh", player).transform;
		// The wheel texture also serves as the car's joystickControl, so the SteeringControl added
		// next shares its GameObject.
		car.joystickControl = Scenes.Add<GUITexture>("Joystick");
		wheel = car.joystickControl.gameObject.AddComponent<SteeringControl>();
		touch = Scenes.Add<Part001::TouchControl>("TouchControl");
		touch.forward = Scenes.Tex("forward");
		touch.reverse = Scenes.Tex("reverse");
		touch.Acc = Pad("Acc", 0.85f, 0.1f);
		touch.brake = Pad("brake", 0.7f, 0.1f);
		touch.gear = Pad("gear", 0.55f, 0.1f);
		// Gear starts on the forward texture; the gear test expects one ended tap to swap it to
		// "reverse".
		touch.gear.texture = touch.forward;
		touch.camera_change = Pad("camera_change", 0.9f, 0.8f);
		touch.levelselection = Pad("levelselection", 0.1f, 0.8f);
		touch.pauseButton = Pad("pauseButton", 0.5f, 0.8f);
		// Placed at the origin here; the scene's own start-up moves and resizes it, and
		// JoystickAreaFollowsTheScreenBand checks the result.
		touch.joystick_area = Pad("joystick_area", 0, 0);
		touch.joystick_area_tran = touch.joystick_area.transform;
		// One frame runs the components' start-up, so fields like maxtorque, mass and isKinematic
		// hold their first values before any test reads them.
		EngineHost.Step();
	}

	/// <summary>
	/// Position is a viewport fraction (0..1) and the inset is 60×60 pixels from that corner. For
	/// example, Acc at 0.85 on an 800-pixel screen starts at x = 680.
	/// </summary>
	static GUITexture Pad(string name, float x, float y)
	{
		var pad = Scenes.Add<GUITexture>(name);
		pad.transform.position = new Vector3(x, y, 0);
		pad.pixelInset = new Rect(0, 0, 60, 60);
		return pad;
	}

	/// <summary>Holds one finger on the pad for a few frames.</summary>
	void Hold(GUITexture pad, TouchPhase phase = TouchPhase.Stationary, int frames = 2)
	{
		Vector3 p = pad.transform.position;
		// Finger 0 is aimed at the pad's centre, its pixel corner plus 30. For Acc on 800×480 that
		// is (710, 78).
		EngineHost.SetTouches(Finger(0, p.x * Screen.width + 30, p.y * Screen.height + 30, phase));
		EngineHost.Step(frames);
	}

	/// <summary>
	/// wheel.rect is in GUI space with y down, so the centre's y is subtracted from Screen.height
	/// to get touch space, where y points up.
	/// </summary>
	Vector2 Pivot => new Vector2(wheel.rect.x + wheel.rect.width / 2, Screen.height - (wheel.rect.y + wheel.rect.height / 2));

	/// <summary>A finger on the wheel at this angle (GUI space, y down) from its pivot.</summary>
	void Turn(float angle, TouchPhase phase, float radius = 100)
	{
		float a = angle * Mathf.Deg2Rad;
		// Finger id 1 lets a wheel touch coexist with pad finger 0. Sine is subtracted because the
		// angle is measured in GUI space.
		EngineHost.SetTouches(Finger(1, Pivot.x + radius * Mathf.Cos(a), Pivot.y - radius * (float)System.Math.Sin(a), phase));
		EngineHost.Step();
	}

	[Fact]
	public void TouchDrivingPutsTorqueOnTheRearWheelsSteersTheFrontAndFreezesAfterRelease()
	{
		Drive();
		Assert.Equal(55, car.maxtorque);
		Assert.Equal(1030, car.rigidbody.mass);
		Assert.True(car.rigidbody.isKinematic);
		// A quarter turn from 0 to 90 is expected to give wheel.x = 90/360 = 0.25, and a front
		// steer angle of 35 × 0.25.
		Turn(0, TouchPhase.Began);
		Turn(90, TouchPhase.Moved);
		Hold(touch.Acc);
		Assert.Equal(1, Part001::TouchControl.moveCar);
		Assert.False(car.rigidbody.isKinematic);
		Assert.Equal(55, car.wheel_RL1.motorTorque);
		Assert.Equal(0, car.wheel_RL1.brakeTorque);
		Assert.Equal(0.25f, wheel.x);
		Assert.Equal(35 * 0.25f, car.wheel_FL.steerAngle);
		// Once the pad touch ends and no touches remain, the body must stay dynamic through 5.9 s
		// and turn kinematic by 6.1 s.
		Hold(touch.Acc, TouchPhase.Ended, 1);
		EngineHost.SetTouches();
		Assert.Equal(0, Part001::TouchControl.moveCar);
		EngineHost.Run(5.9f);
		Assert.False(car.rigidbody.isKinematic);
		EngineHost.Run(0.2f);
		Assert.True(car.rigidbody.isKinematic);
	}

	/// <summary>
	/// Each row gives the screen size and then the expected band position (viewport fraction) and
	/// square inset size.
	/// </summary>
	[Theory]
	[InlineData(800, 480, 0.09f, 0.09f, 310)]
	[InlineData(1280, 720, 0.06f, 0.065f, 310)]
	[InlineData(480, 320, 0.15f, 0.11f, 180)]
	public void JoystickAreaFollowsTheScreenBand(int width, int height, float x, float y, int size)
	{
		Drive(width, height);
		Assert.Equal(x, touch.joystick_area_tran.position.x);
		Assert.Equal(y, touch.joystick_area_tran.position.y);
		Assert.Equal(size, touch.joystick_area.pixelInset.width);
		Assert.Equal(size, touch.joystick_area.pixelInset.height);
	}

	[Fact]
	public void GearTapReversesBrakeHoldsAndAnEndedTouchFreezesOnlyWithTheWheelCentred()
	{
		Drive();
		// One ended tap on gear flips the direction, so holding Acc afterwards gives moveCar -1
		// and a torque of -55.
		Hold(touch.gear, TouchPhase.Ended, 1);
		Assert.Equal("reverse", touch.gear.texture.name);
		Hold(touch.Acc);
		Assert.Equal(-1, Part001::TouchControl.moveCar);
		Assert.Equal(-55, car.wheel_RR1.motorTorque);
		Hold(touch.brake);
		Assert.Equal(0, Part001::TouchControl.moveCar);
		Assert.True(Part001::TouchControl.handbrake);
		Assert.True(car.rigidbody.isKinematic);
		Assert.Equal(100, car.wheel_RL1.brakeTorque);
		// Here the wheel is left at 90 degrees and an ended touch lands away from the pads. The
		// body must not freeze even after 7 s, because the wheel is off centre.
		EngineHost.Run(6);
		Turn(0, TouchPhase.Began);
		Turn(90, TouchPhase.Moved);
		Hold(touch.Acc, TouchPhase.Stationary, 1);
		EngineHost.SetTouches(Finger(0, 600, 300, TouchPhase.Ended));
		EngineHost.Step();
		Assert.False(Part001::TouchControl.handbrake);
		EngineHost.Run(7);
		Assert.False(car.rigidbody.isKinematic);
	}

	/// <summary>
	/// Because rpm equals speed with Radius, 119 still gets full torque, 120 gets none, and a
	/// negative rpm gets none while driving forward.
	/// </summary>
	[Theory]
	[InlineData(119, 55)]
	[InlineData(120, 0)]
	[InlineData(-50, 0)]
	public void DriveTorqueStaysInsideTheSpeedWindow(float rpm, float torque)
	{
		Drive();
		car.wheel_RL1.rpm = rpm;
		Hold(touch.Acc);
		Assert.Equal(torque, car.wheel_RL1.motorTorque);
	}

	[Fact]
	public void JumpButtonBrakesOverThrottleAndNoThrottleBrakesLightly()
	{
		Drive();
		Hold(touch.Acc);
		// Jump overrides the held throttle, giving torque 0 and brake 100. With nothing held
		// afterwards, the brake settles at 40.
		EngineHost.SetButton("Jump", true);
		EngineHost.Step();
		Assert.Equal(0, car.wheel_RL1.motorTorque);
		Assert.Equal(100, car.wheel_RR1.brakeTorque);
		EngineHost.SetButton("Jump", false);
		EngineHost.SetTouches(Finger(0, 600, 300, TouchPhase.Ended));
		EngineHost.Step(2);
		Assert.Equal(40, car.wheel_RL1.brakeTorque);
	}

	[Fact]
	public void WheelMeshesTurnByRpmAndTheIdleBodyFreezesWhenDragPasses20()
	{
		Drive();
		Hold(touch.Acc);
		// At 120 rpm (2 rev/s = 720°/s), one 0.02 s step turns the mesh 14.4°.
		car.wheel_FL.rpm = 120;
		EngineHost.Step();
		Assert.Equal(14.4f, car.wheel_FL_Trans.localEulerAngles.x, 2);
		// A touch away from every pad is expected to clear controle_active.
		EngineHost.SetTouches(Finger(0, 600, 300, TouchPhase.Began));
		EngineHost.Step();
		Assert.False(Part001::TouchControl.controle_active);
		// Set just under 20 so that one step's change pushes drag past 20. The drag is then
		// expected to jump to 50 and the body to freeze.
		car.rigidbody.drag = 19.99995f;
		EngineHost.Step();
		Assert.Equal(50, car.rigidbody.drag);
		Assert.True(car.rigidbody.isKinematic);
	}

	[Fact]
	public void SteeringWrapsAcrossZeroClampsReturnsWhenReleasedOutsideItsRectAndTakesAFingerSlidingBackIn()
	{
		Drive();
		// Moving from 350 to 10 must count as +20 across zero, not -340.
		Turn(350, TouchPhase.Began);
		Turn(10, TouchPhase.Moved);
		Assert.Equal(20, wheel.finalangle, 3);
		// Each 120° move is under half a turn, so the moves add up. The total would pass 360, so
		// it is clamped to 360 and x becomes 1.
		for (int a = 180; a <= 900; a += 120) Turn(a, TouchPhase.Moved);
		Assert.Equal(360, wheel.finalangle);
		Assert.Equal(1, wheel.x);
		// A radius of 400 puts the finger outside the wheel's rect, so the wheel starts returning
		// at 5° per step. That gives 10 steps in 0.2 s.
		Turn(0, TouchPhase.Moved, 400);
		Assert.True(wheel.returning);
		EngineHost.Run(0.2f);
		Assert.Equal(360 - 10 * 5, wheel.finalangle, 3);
		// Sliding back in first costs one more return step (11 × 5). Control then resumes, and the
		// 90→80 move subtracts 10.
		Turn(90, TouchPhase.Moved);
		Turn(80, TouchPhase.Moved);
		Assert.False(wheel.returning);
		Assert.Equal(360 - 11 * 5 - 10, wheel.finalangle, 3);
	}

	GameObject TimerIn(string level)
	{
		GameObject clock = null;
		// The builder is registered before Load and captures clock, so the Timer exists once Load
		// returns.
		EngineHost.Builders[level] = () => { clock = Scenes.Obj("Timer"); clock.AddComponent<TextMesh>(); clock.AddComponent<Part001::Timer>(); };
		EngineHost.Load(level);
		return clock;
	}

	[Fact]
	public void LevelTimerRunsAndTimesUpAfterTwoMinutesBeforeLevelIndex18()
	{
		// Level_16 falls below index 18, so the limit is two minutes. Text is
		// minutes:seconds:milliseconds-field.
		var clock = TimerIn("Level_16");
		EngineHost.Run(60);
		Assert.Equal("0:59:100", clock.GetComponent<TextMesh>().text);
		EngineHost.Run(59.9f);
		Assert.False(Part001::Timer.timeup);
		EngineHost.Run(0.2f);
		Assert.True(Part001::Timer.timeup);
	}

	[Fact]
	public void TimerRollsSecondsIntoMinutesAndAllowsFourMinutesFromLevelIndex18()
	{
		var timer = TimerIn("Level_17").GetComponent<Part001::Timer>();
		// 3:59:99 rolls over within one step to "4:0:2", which is already past the limit at this
		// level. Going back to 2 minutes clears timeup.
		timer.minutes = 3;
		timer.seconds = 59;
		timer.miliseconds = 99;
		EngineHost.Step();
		Assert.Equal("4:0:2", timer.timer.text);
		Assert.True(Part001::Timer.timeup);
		timer.minutes = 2;
		EngineHost.Step();
		Assert.False(Part001::Timer.timeup);
	}

	Part001::waypoint MenuCar()
	{
		Scenes.AiCarDemo();
		return GameObject.Find("AI_Car").GetComponent<Part001::waypoint>();
	}

	/// <summary>How far the car moves in the next fixed step.</summary>
	static float StepLength(Part001::waypoint car)
	{
		Vector3 before = car.transform.position;
		EngineHost.Step();
		return Vector3.Distance(before, car.transform.position);
	}

	[Fact]
	public void MenuAiCarDrivesAndABombHitRespawnsBombAndCarOnceThreeSecondsLater()
	{
		var car = MenuCar();
		// The first fixed step moves 0.64 × 0.02, so the speed after one acceleration step is
		// 0.64.
		Assert.Equal(0.64f * 0.02f, StepLength(car), 4);
		Assert.Equal(Vector3.Lerp(Vector3.zero, new Vector3(-16.04761f, -13.62703f, 6.838074f), 0.1f), GameObject.Find("Camera").transform.position);
		var bomb = GameObject.Find("Bomb");
		Vector3 at = bomb.transform.position;
		// A bomb collision sets the shake to 0.2, and it decays to 0.198 after one step.
		car.gameObject.SendMessage("OnCollisionEnter", new Collision(bomb));
		Assert.Equal(0.2f, car.shake_intensity);
		EngineHost.Step();
		Assert.Equal(0.198f, car.shake_intensity, 4);
		var blast = GameObject.Find("BombBlast(Clone)");
		Assert.Equal(at + new Vector3(0, 0, 2), blast.transform.position);
		Assert.Equal(new Vector3(2, 2, 2), blast.transform.localScale);
		Assert.False(bomb);
		// CarWaypoint survives 0.48 s and is gone one step later. About 2.5 s after that, a new
		// bomb and waypoint clone appear.
		EngineHost.Run(0.48f);
		Assert.True(GameObject.Find("CarWaypoint"));
		EngineHost.Step();
		Assert.False(GameObject.Find("CarWaypoint"));
		EngineHost.Run(2.5f);
		var newBomb = GameObject.Find("Bomb(Clone)");
		Assert.Equal(new Vector3(-17.0157f, -2f, -4.574306f), newBomb.transform.position);
		Assert.Equal(1.705113f, newBomb.transform.localScale.x);
		Assert.Equal(new Vector3(-26.26218f, -14.83546f, -11.0828f), GameObject.Find("CarWaypoint(Clone)").transform.position);
		// The respawned bomb is destroyed and 4 s pass, and no further bomb appears, so the
		// respawn happens once.
		Object.Destroy(newBomb);
		EngineHost.Run(4);
		Assert.False(GameObject.Find("Bomb(Clone)"));
	}

	[Fact]
	public void MenuAiCarSpeedIsCappedAt10()
	{
		var car = MenuCar();
		EngineHost.Run(0.4f);
		// Two successive steps of equal length show that the speed has stopped rising at 10.64.
		Assert.Equal(0.02f * 10.64f, StepLength(car), 4);
		Assert.Equal(0.02f * 10.64f, StepLength(car), 4);
	}

	[Fact]
	public void WaypointTriggersWrapToTheFirstWaypoint()
	{
		var car = MenuCar();
		// With accel 0 the car stays put and only turns, so its heading shows which waypoint is
		// current. Four triggers then two more wrap back to waypoints[0].
		car.accel = 0;
		Vector3 Heading() => car.transform.rotation * Vector3.forward;
		for (int i = 0; i < 4; i++) car.gameObject.SendMessage("OnTriggerEnter", null);
		EngineHost.Run(2);
		Assert.Equal(0, Vector3.Distance(Heading(), (car.waypoints[1].position - car.transform.position).normalized), 2);
		for (int i = 0; i < 2; i++) car.gameObject.SendMessage("OnTriggerEnter", null);
		EngineHost.Run(2);
		Assert.Equal(0, Vector3.Distance(Heading(), (car.waypoints[0].position - car.transform.position).normalized), 2);
	}

	[Fact]
	public void SlowCarSlowsByInertiaStopsForStopTimeAndDrivesOn()
	{
		var car = MenuCar();
		EngineHost.Run(0.5f);
		// The trigger starts a slow-down, and the next step is 0.9 times the previous one.
		car.gameObject.SendMessage("OnTriggerEnter", null);
		float first = StepLength(car);
		Assert.Equal(0.9f, StepLength(car) / first, 3);
		// The car should be at a standstill by now, stay still for the next 0.6 s, and move again
		// after that.
		EngineHost.Run(0.6f);
		Vector3 stopped = car.transform.position;
		EngineHost.Run(0.6f);
		Assert.Equal(stopped, car.transform.position);
		EngineHost.Run(0.6f);
		Assert.NotEqual(stopped, car.transform.position);
	}

	[Fact]
	public void TruckRearPartFindsThePlayerCarAndItsRearBody()
	{
		// After one Step, TruckBackPart is expected to find "Player_car" by name and its child
		// "RearBody".
		var player = Scenes.Obj("Player_car");
		var truck = Scenes.Obj("Truck");
		var rear = Scenes.Obj("RearBody", truck);
		var part = truck.AddComponent<Part001::TruckBackPart>();
		EngineHost.Step();
		Assert.Same(player.transform, part.playerCar);
		Assert.Same(rear.transform, part.rearBody);
	}
}
