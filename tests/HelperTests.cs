using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Part 002's level helpers: AI rays, camera rays and follow, waypoints, wheel placement, small effects.</summary>
public class HelperTests : Engine
{
	/// <summary>
	/// The object is named and tagged alike, so GameObject.Find(tag) reaches it later; a layer can
	/// be passed for the layer-mask cases.
	/// </summary>
	static BoxCollider Box(string tag, Vector3 position, Vector3 size, int layer = 0)
	{
		var box = Scenes.Add<BoxCollider>(tag);
		box.tag = tag;
		box.gameObject.layer = layer;
		box.transform.position = position;
		box.size = size;
		return box;
	}

	// The +20 degree ray enters a box whose near face is at z = 9.5 at this distance.
	static readonly float WideHit = 9.5f / Mathf.Cos(20 * Mathf.Deg2Rad);

	[Fact]
	public void ObstacleRightOfTheCarSteersLeftByItsDistance()
	{
		Scenes.Add<AI_RayCast>("AI_Car");
		Box("Obstacle", new Vector3(3.46f, 0, 10), Vector3.one);
		EngineHost.Step();
		Assert.True(AI_RayCast.raycasting);
		// The box spans x from 2.96 to 3.96 on its near face at z = 9.5, where the +20 degree ray
		// sits at x ≈ 9.5 × tan 20° ≈ 3.46. WideHit ≈ 10.11, so the steer is -0.8 × (1 − 10.11/20)
		// ≈ -0.396.
		Assert.Equal(-0.8f * (1 - WideHit / 20), AI_RayCast.newInputSteer, 4);
		Box("Spike", new Vector3(2, 0, 0), Vector3.one);
		EngineHost.Step();
		// The spike's near face is at x = 1.5, so a second term of -1.5 × (1 − 1.5/4) = -0.9375 is
		// added, for a total of about -1.333.
		Assert.Equal(-0.8f * (1 - WideHit / 20) - 1.5f * (1 - 1.5f / 4), AI_RayCast.newInputSteer, 4);
	}

	[Fact]
	public void MirroredHitsCancelAndOtherTagsOrLayer9DoNotCount()
	{
		var car = Scenes.Add<AI_RayCast>("AI_Car");
		// A 90 degree yaw turns the car's forward to +x and its right to -z, so the Obstacle lies
		// right and the Bomb is its mirror image on the left.
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Box("Obstacle", new Vector3(10, 0, -3.46f), Vector3.one);
		var left = Box("Bomb", new Vector3(10, 0, 3.46f), Vector3.one);
		EngineHost.Step();
		Assert.True(AI_RayCast.raycasting);
		Assert.Equal(0, AI_RayCast.newInputSteer, 5);
		Object.Destroy(left.gameObject);
		Box("Wall", new Vector3(10, 0, 3.46f), Vector3.one);
		GameObject.Find("Obstacle").layer = 9;
		// Two steps are needed because Destroy only takes effect at the end of the frame.
		EngineHost.Step(2);
		Assert.False(AI_RayCast.raycasting);
		Assert.Equal(0, AI_RayCast.newInputSteer);
	}

	[Fact]
	public void CameraBackRaysFlagBoardsKeepTheirFlagOnOtherTagsAndIgnoreLayer12()
	{
		Scenes.Add<CameraCollisionCheck>("Main Camera");
		// The 4-unit-wide board two units behind the camera is wide enough for all three back rays
		// to hit it.
		var board = Box("Board", new Vector3(0, 0, -2), new Vector3(4, 1, 1));
		EngineHost.Step();
		Assert.True(CameraCollisionCheck.isCameraColliding && CameraCollisionCheck.isCameraColliding1 && CameraCollisionCheck.isCameraColliding2);
		board.tag = "Wall";
		EngineHost.Step();
		Assert.True(CameraCollisionCheck.isCameraColliding && CameraCollisionCheck.isCameraColliding1 && CameraCollisionCheck.isCameraColliding2);
		board.tag = "Board";
		board.gameObject.layer = 12;
		EngineHost.Step();
		Assert.False(CameraCollisionCheck.isCameraColliding || CameraCollisionCheck.isCameraColliding1 || CameraCollisionCheck.isCameraColliding2);
	}

	[Fact]
	public void CameraFollowsTheCarsFollowPointSmoothlyFromBehindAndAbove()
	{
		var camera = Scenes.Add<SmoothFollowCSharp>("Main Camera").transform;
		camera.position = new Vector3(0, 5, -20);
		var car = Scenes.Obj("Car_1(Clone)", null, "PlayerCar");
		var follow = Scenes.Obj("Follow", car).transform;
		follow.localPosition = new Vector3(0, 1, 0);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		EngineHost.Step();
		// After one frame the camera has left y = 5 but has not yet reached its final height of
		// 2.2.
		Assert.True(camera.position.y < 5 && camera.position.y > 2.2f);
		EngineHost.Run(3);
		// With the car facing +x, behind it is -x, so the camera is expected to settle 4 units
		// back at height 2.2 while aiming at the follow point.
		Assert.Equal(0, Vector3.Distance(new Vector3(-4, 2.2f, 0), camera.position), 2);
		Assert.Equal(0, Vector3.Distance((follow.position - camera.position).normalized, camera.rotation * Vector3.forward), 3);
	}

	static WayPoint Point(string name, Vector3 position, WayPoint next = null, bool isStart = false)
	{
		var go = Scenes.Obj(name);
		// AddComponent on an inactive object skips Awake, so the waypoint only wakes on
		// SetActive(true), after next, isStart and position have been set.
		go.SetActive(false);
		var point = go.AddComponent<WayPoint>();
		point.next = next;
		point.isStart = isStart;
		go.transform.position = position;
		go.SetActive(true);
		return point;
	}

	[Fact]
	public void WaypointsMarkTheStartAimAtTheNextWithinSixUnitsAndWarnWhenUnconnected()
	{
		var log = new StringWriter();
		var console = System.Console.Out;
		// Debug.Log writes to the console, so output is captured only while the unconnected End
		// point wakes.
		System.Console.SetOut(log);
		var end = Point("End", new Vector3(0, 0, 20));
		System.Console.SetOut(console);
		var start = Point("Start", Vector3.zero, end, true);
		Assert.Contains("This waypoint is not connected", log.ToString());
		Assert.Same(start, WayPoint.start);
		Assert.Equal(end.transform.position, start.CalculateTargetPosition(new Vector3(0, 0, 5.9f)));
		// 5.9 units from the start switches the target to the next point, while exactly 6 keeps
		// the start, so the range test is strictly less than 6.
		Assert.Equal(start.transform.position, start.CalculateTargetPosition(new Vector3(0, 0, 6)));
	}

	[Theory]
	[InlineData(true, 0.8f, 0, 1 - 0.8f + 0.01f)]
	[InlineData(true, 1.2f, 0, 1)]
	[InlineData(false, 0.8f, 0, 1)]
	[InlineData(true, 0.5f, 2, 1)]
	public void DrawnWaypointDropsOntoAColliderWithinToleranceBelowItOutsideLayer2(bool grounded, float gap, int layer, float y)
	{
		var point = Scenes.Add<DrawWayPoint>("WayPoint");
		point.isGrounded = grounded;
		point.transform.position = new Vector3(0, 1, 0);
		// The box's top face is at 1 − gap. In the first row the top is at 0.2 and the point lands
		// 0.01 above it at 0.21; a gap of 1.2, an ungrounded point or layer 2 leaves it at y = 1.
		Box("Ground", new Vector3(0, 1 - gap - 0.5f, 0), new Vector3(10, 1, 10), layer);
		// The callback is sent directly because the host draws no gizmos.
		point.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(y, point.transform.position.y, 4);
	}

	[Fact]
	public void WheelSitsOnTheGroundOrHangsTurnsWithSteerAndSpinAndLeavesSlipMarks()
	{
		var body = Scenes.Obj("Car");
		var collider = Scenes.Add<WheelCollider>("WheelFL", body);
		collider.transform.position = new Vector3(0, 1, 0);
		collider.radius = 0.4f;
		collider.suspensionDistance = 0.2f;
		collider.steerAngle = 10;
		collider.rpm = 100;
		collider.sidewaysSlip = 2;
		var wheel = Scenes.Add<WheelAllignment>("FL_W");
		wheel.CorrespondingCollider = collider;
		wheel.SlipPrefab = Scenes.Prefab("Slip");
		var ground = Box("Ground", Vector3.zero, new Vector3(10, 1, 10));
		EngineHost.Step(2);
		// The ground's top is at 0.5 and the radius is 0.4, so the wheel sits at 0.9; the slip
		// mark is placed at the contact point.
		Assert.Equal(new Vector3(0, 0.9f, 0), wheel.transform.position);
		// The yaw of 10 follows steerAngle, and the pitch of 12 is the spin accumulated from the
		// rpm over the two steps.
		Assert.Equal(new Vector3(12, 10, 0), wheel.transform.eulerAngles);
		Assert.Equal(new Vector3(0, 0.5f, 0), GameObject.Find("Slip(Clone)").transform.position);
		Object.Destroy(ground.gameObject);
		EngineHost.Step(2);
		// Without ground the wheel hangs the full suspension distance below the collider: 1 − 0.2
		// = 0.8.
		Assert.Equal(new Vector3(0, 0.8f, 0), wheel.transform.position);
	}

	[Fact]
	public void ArrowTurnsToTheParkingZone()
	{
		var arrow = Scenes.Add<CarDierction>("Arrow");
		Scenes.Obj("ParkingZone").transform.position = new Vector3(10, 0, 0);
		EngineHost.Step();
		// The zone lies along +x from the arrow, which is a yaw of 90 degrees.
		Assert.Equal(90, arrow.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void BlinkHidesTheMeshAfter20FramesAndShowsItAfter40()
	{
		var mesh = Scenes.Add<MeshRenderer>("Button");
		mesh.gameObject.AddComponent<Blink>();
		EngineHost.Step(20);
		Assert.True(mesh.enabled);
		EngineHost.Step();
		Assert.False(mesh.enabled);
		EngineHost.Step(19);
		Assert.False(mesh.enabled);
		EngineHost.Step();
		// The mesh is visible through frame 20, hidden from frame 21 through frame 40, and shown
		// again on frame 41.
		Assert.True(mesh.enabled);
	}

	[Theory]
	[InlineData(51, 1.02539f)]
	[InlineData(1, 1.2f)]
	public void PopPulsesTheScaleBetween1And1_2ByTheFixedStepsTime(int frames, float scale)
	{
		EngineHost.FrameTime = 0.03f;
		var pulse = Scenes.Add<pop>("Gem");
		pulse.devider = 2;
		EngineHost.Step(frames);
		Assert.Equal(scale, pulse.transform.localScale.x, 3);
		// Only x is checked against the pulse; z must stay at its starting 1.
		Assert.Equal(1, pulse.transform.localScale.z);
	}

	[Fact]
	public void TestEasesTowardsItsTargetByHalfTheFrameTimeOfTheGap()
	{
		var mover = Scenes.Add<test>("Mover");
		mover.target = Scenes.Obj("Target").transform;
		mover.target.position = new Vector3(10, 0, 0);
		EngineHost.Step();
		// One frame closes gap × frame time × 0.5 = 10 × 0.02 × 0.5 = 0.1 units.
		Assert.Equal(10 * 0.02f * 0.5f, mover.transform.position.x, 5);
	}
}
