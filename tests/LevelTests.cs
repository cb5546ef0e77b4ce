/*
 * Plays levels through EngineHost and checks the results. Each test stores any values it needs and
 * calls Play. Play opens the mode menu so the first-launch values are written, loads a level scene
 * and steps a few frames. The test then drives the car with simulated touches, keyboard axes,
 * collision and trigger messages, and checks static flags, components, drawn text and played clip
 * names. Play caches the manager, damage bar, current car and its control for the helpers. Hold,
 * Hit, Enter and Park feed input, while Sprite, Text and Count read results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Part 002's level play, on the example's level scene with the menu's first-launch values stored.</summary>
public class LevelTests : Engine
{
	/// <summary>
	/// Set by Play from the loaded scene. When a test respawns the car it reassigns car itself, but
	/// control and bar keep the components Play found first.
	/// </summary>
	GameObject car;
	GameControlManager game;
	PLayerCarControl control;
	DamageBar bar;

	/// <summary>
	/// Opening the mode menu first stores the first-launch values, and a stored value is kept when
	/// one already exists. The selected car is written to both statics so the menu and the level
	/// agree. Stepping before the lookups lets the scene create its car, so
	/// GameControlManager.CurrentCar is set when it is read.
	/// </summary>
	void Play(int selected = 0, int level = 0, string scene = "Level_1", int frames = 2)
	{
		Scenes.ModeMenu();
		GameControlManager.SelectedCar = ModeSelectionManager.CarSelectionScreenValue = selected;
		LevelCounter.LevelCount = level;
		// handbrake is static and a Down touch leaves it true, so it is cleared before each level
		// loads.
		TouchControl.handbrake = false;
		EngineHost.Load(scene);
		EngineHost.Step(frames);
		game = GameObject.Find("GameControlManager").GetComponent<GameControlManager>();
		bar = GameObject.Find("DamageBar").GetComponent<DamageBar>();
		car = GameControlManager.CurrentCar;
		control = car.GetComponent<PLayerCarControl>();
	}

	/// <summary>
	/// The x position is a fraction of the screen width plus 50, and y is 10% of the height plus
	/// 50. On a 1000-pixel-wide screen, Up gives x = 900 and Down gives x = 750.
	/// </summary>
	static void Hold(float x, TouchPhase phase = TouchPhase.Stationary, int frames = 2)
	{
		EngineHost.SetTouches(Finger(0, x * Screen.width + 50, 0.1f * Screen.height + 50, phase));
		EngineHost.Step(frames);
	}

	/// <summary>
	/// Screen-width fractions for Hold. The tests show Up gives throttle (moveCar 1) and Down first
	/// brakes and then reverses.
	/// </summary>
	const float Up = 0.85f, Down = 0.7f;

	/// <summary>
	/// Adds a BoxCollider because Enter passes the object's Collider to the car's OnTriggerEnter.
	/// </summary>
	static GameObject Thing(string tag)
	{
		var thing = Scenes.Obj(tag, null, tag);
		thing.AddComponent<BoxCollider>();
		return thing;
	}

	/// <summary>
	/// Hit and Enter call the car's handlers directly through SendMessage, so no physics contact is
	/// needed. Each contact point becomes a point of the Collision, and Board hits spawn one effect
	/// per point.
	/// </summary>
	void Hit(GameObject other, params Vector3[] contacts) => car.SendMessage("OnCollisionEnter", new Collision(other, contacts));
	void Enter(GameObject other) => car.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

	/// <summary>
	/// With no arguments both bumpers enter the ParkingZone trigger, and one frame runs so the zone
	/// can react.
	/// </summary>
	void Park(params string[] bumpers)
	{
		foreach (string bumper in bumpers.Length > 0 ? bumpers : new[] { "FrontBumper", "RearBumper" })
			GameObject.Find("ParkingZone").SendMessage("OnTriggerEnter", car.transform.FindChild(bumper).GetComponent<Collider>());
		EngineHost.Step();
	}

	static int Sprite(GameObject go) => go.GetComponent<tk2dSprite>().spriteId;
	static string Text(string name) => GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	/// <summary>
	/// Counts how many times a clip name has been played since the level loaded, so Count("Win") is
	/// 1 when the win sound played once.
	/// </summary>
	static int Count(string clip) => EngineHost.Played.Count(c => c == clip);

	[Fact]
	public void DrivingTakesTheUpgradedCarValuesPedalsAndSteeringWheel()
	{
		Play();
		// These are the first car's values at its first-launch upgrade levels.
		Assert.Equal(18, PLayerCarControl.PlayerCarTopSpeed);
		Assert.Equal(0, PLayerCarControl.PlayerCarStrength);
		Assert.Equal(35, PLayerCarControl.EngineTorque);
		Assert.Equal(450, SteeringWheel.PlayerCarHandling);
		Hold(Up);
		Assert.Equal(1, TouchControl.moveCar);
		Assert.Equal(35, control.RearRightWheel.motorTorque);
		var wheel = GameObject.Find("SteeringWheel").GetComponent<SteeringWheel>();
		Assert.Equal("Wheel_1", wheel.wheel.name);
		// The pivot is taken as the wheel's centre. The finger starts 100 units to its right, then
		// moves to the point 100 units away at −9 degrees (cos 9° ≈ 0.98769, sin 9° ≈ 0.15643).
		Vector2 pivot = new Vector2(160, 160);
		EngineHost.SetTouches(Finger(1, pivot.x + 100, pivot.y, TouchPhase.Began));
		EngineHost.Step();
		EngineHost.SetTouches(Finger(1, pivot.x + 98.7688f, pivot.y - 15.6434f, TouchPhase.Moved));
		EngineHost.Step(2);
		Assert.Equal(90, wheel.finalangle, 2);
		// GetAngle is finalangle over the handling value: 90 / 450 = 0.2. The front wheel steers
		// 15 times that, which is 3 degrees.
		Assert.Equal(90 / 450f, SteeringWheel.GetAngle(), 4);
		Assert.Equal(15 * 90 / 450f, control.FrontLeftWheel.steerAngle, 3);
		EngineHost.SetTouches(Finger(1, pivot.x + 98.7688f, pivot.y - 15.6434f, TouchPhase.Ended));
		EngineHost.Step();
		EngineHost.Run(0.2f);
		// Once the finger is lifted, the wheel returns at wheelFreeSpeed per second, so after 0.2
		// s it reads 90 − 0.2 × wheelFreeSpeed.
		Assert.Equal(90 - 0.2f * wheel.wheelFreeSpeed, wheel.finalangle, 2);
		// A new finger whose first touch is already Moved, with no Began, still adds the same 90
		// for the same 9-degree drag. The expected angle counts 0.22 s of return: the 0.2 s run
		// plus one 0.02 s frame.
		EngineHost.SetTouches(Finger(2, pivot.x + 100, pivot.y, TouchPhase.Moved));
		EngineHost.Step();
		EngineHost.SetTouches(Finger(2, pivot.x + 98.7688f, pivot.y - 15.6434f, TouchPhase.Moved));
		EngineHost.Step();
		Assert.Equal(90 - 0.22f * wheel.wheelFreeSpeed + 90, wheel.finalangle, 2);
	}

	[Fact]
	public void DownBrakesFirstThenReversesFrom0_3sAndAnEndedTouchStops()
	{
		Play(selected: 3);
		Assert.Equal("Car_4(Clone)", car.name);
		Assert.Equal(6, StorageAccess.GetTopSpeedUG(Database.SpeedUG4));
		Assert.Equal(22, PLayerCarControl.PlayerCarTopSpeed);
		Assert.Equal(55, PLayerCarControl.EngineTorque);
		// Car_4 at speed level 6 has top speed 22 and torque 55. The first Down frames set the
		// handbrake and brake at 50 without moving the car.
		Hold(Down);
		Assert.Equal(0, TouchControl.moveCar);
		Assert.True(TouchControl.handbrake);
		Assert.Equal(50, control.RearLeftWheel.brakeTorque);
		// After 18 frames of holding Down in total (0.36 s, past 0.3 s), the car switches to
		// reverse at −55 torque and releases the brake.
		Hold(Down, TouchPhase.Stationary, 16);
		Assert.Equal(-1, TouchControl.moveCar);
		Assert.Equal(-55, control.RearLeftWheel.motorTorque);
		Assert.Equal(0, control.RearLeftWheel.brakeTorque);
		Hold(Down, TouchPhase.Ended, 2);
		Assert.Equal(0, TouchControl.moveCar);
		Assert.Equal(0, control.RearLeftWheel.motorTorque);
	}

	[Fact]
	public void InTheEditorTheKeyboardAxesDriveAndSteerAndTheHandbrakeStaysOnTouch()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		Play();
		// In the editor, Vertical −1 gives −35 torque and Horizontal 0.5 gives 15 × 0.5 = 7.5
		// degrees of steering, while the Down touch still sets the brake.
		EngineHost.SetAxis("Vertical", -1);
		EngineHost.SetAxis("Horizontal", 0.5f);
		Hold(Down);
		Assert.Equal(-35, control.RearLeftWheel.motorTorque);
		Assert.Equal(7.5f, control.FrontLeftWheel.steerAngle);
		Assert.Equal(50, control.RearLeftWheel.brakeTorque);
	}

	[Theory]
	[InlineData(17, 1)]
	[InlineData(18, 0)]
	[InlineData(-9, 0)]
	public void ThrottleWorksInsideTheSpeedWindowWithReverseUpToHalfTheTopSpeed(float speed, float throttle)
	{
		Play();
		// With this radius the circumference 2πr is 1000/60, so each rpm is 1 km/h of rim speed
		// and a row's value can be read as a speed. At 17 (below top speed 18) the car throttles.
		// At 18 it gets no throttle, and at −9 (reverse at half of 18) it also gets none.
		control.RearLeftWheel.radius = 1000f / (120 * Mathf.PI);
		control.RearLeftWheel.rpm = speed;
		Hold(Up, TouchPhase.Stationary, 3);
		Assert.Equal(throttle * 35, control.RearLeftWheel.motorTorque);
	}

	[Fact]
	public void GearsShiftUpAndDownByRpmAndSetTheEnginePitch()
	{
		Play();
		var wheels = new[] { control.FrontLeftWheel, control.FrontRightWheel, control.RearLeftWheel, control.RearRightWheel };
		// At 900 rpm on every wheel the car is in gear 1 with pitch 2. At 300 rpm it is back in
		// gear 0, with pitch 300 × 2.71 / 3000 + 1 ≈ 1.271.
		foreach (var w in wheels) w.rpm = 900;
		EngineHost.Step();
		Assert.Equal(1, control.CurrentGear);
		Assert.Equal(2, control.audio.pitch);
		foreach (var w in wheels) w.rpm = 300;
		EngineHost.Step();
		Assert.Equal(0, control.CurrentGear);
		Assert.Equal(300 * 2.71f / 3000 + 1, control.audio.pitch, 4);
	}

	[Theory]
	[InlineData(0, 4, 22, 3, 440, 6, 3)]
	[InlineData(1, 6, 24, 6, 380, 6, 4)]
	[InlineData(2, 5, 22, 8, 360, 7, 2)]
	[InlineData(3, 10, 30, 9, 300, 8, 2)]
	[InlineData(4, 12, 32, 11, 250, 12, 4)]
	public void UpgradeTablesMapEachCarsStoredLevelsAndUnlistedLevelsKeepTheLastValue(int car, int speedLevel, float speed, int handlingLevel, float handling, int strengthLevel, float strength)
	{
		// CarUpgrade is read straight from storage, so this needs no scene. Each row stores a
		// car's levels and expects the mapped speed, handling and strength.
		GameControlManager.SelectedCar = car;
		StorageAccess.SetTopSpeedUG(speedLevel, StorageAccess.LevelNameSpeed(car));
		StorageAccess.SetHandlingUG(handlingLevel, StorageAccess.LevelNameHandling(car));
		StorageAccess.SetStrengthUG(strengthLevel, StorageAccess.LevelNameStrength(car));
		Assert.Equal(speed, CarUpgrade.GetTopSpeed(car));
		Assert.Equal(handling, CarUpgrade.GetHandling(car));
		Assert.Equal(strength, CarUpgrade.GetStrength(car));
		// The second writes use levels with no table entry (99, and 1 for handling). The mapped
		// values stay those of the levels written before.
		StorageAccess.SetTopSpeedUG(99, StorageAccess.LevelNameSpeed(car));
		StorageAccess.SetHandlingUG(1, StorageAccess.LevelNameHandling(car));
		StorageAccess.SetStrengthUG(99, StorageAccess.LevelNameStrength(car));
		Assert.Equal(speed, CarUpgrade.GetTopSpeed(car));
		Assert.Equal(handling, CarUpgrade.GetHandling(car));
		Assert.Equal(strength, CarUpgrade.GetStrength(car));
	}

	[Fact]
	public void ParkingWithBothBumpersClearsTheLevelOnce()
	{
		Play();
		Park();
		EngineHost.Step(2);
		Assert.True(GameControlManager.isLevelCleared);
		// The level time entry becomes 1 and the brake is held at 50 after parking.
		Assert.Equal(1, StorageAccess.Get_level_time());
		Assert.False(game.GamePlayHUD.activeSelf);
		Assert.False(game.CarControl.activeSelf);
		Assert.True(game.LevelClearScreen.activeSelf);
		Assert.Equal(1, Count("Win"));
		Assert.Equal(2, Sprite(game.WinAciveMent));
		Assert.Equal(50, control.RearLeftWheel.brakeTorque);
		// The time entry is reset and the spawned clone is destroyed. After two more frames
		// neither comes back, so clearing runs only once.
		StorageAccess.Set_leve_time(0);
		Object.Destroy(GameObject.Find("revmob prefab(Clone)"));
		EngineHost.Step(2);
		Assert.Equal(0, StorageAccess.Get_level_time());
		Assert.False(GameObject.Find("revmob prefab(Clone)"));
	}

	[Fact]
	public void OneBumperInsideDoesNotClear()
	{
		Play();
		Park("FrontBumper");
		// Because the front bumper leaves before the rear one enters, the two are never inside
		// together, and the level stays uncleared.
		GameObject.Find("ParkingZone").SendMessage("OnTriggerExit", car.transform.FindChild("FrontBumper").GetComponent<Collider>());
		Park("RearBumper");
		Assert.False(GameControlManager.isLevelCleared);
		Assert.False(game.LevelClearScreen.activeSelf);
	}

	[Theory]
	[InlineData("Level_8", 7, 1)]
	[InlineData("Level_9", 8, 3)]
	[InlineData("Level_15", 14, 8)]
	[InlineData("Level_20", 19, 8)]
	public void BadgeFollowsTheSceneAndTheLastLevelShowsTheCongratulationScreenWithoutAClip(string scene, int level, int badge)
	{
		Play(level: level, scene: scene);
		Park();
		Assert.Equal(badge, Sprite(game.WinAciveMent));
		// Clearing writes 1 to the "desktop" key for the level count.
		Assert.Equal(1, PlayerPrefs.GetInt("desktop" + level));
		// Only level count 19 shows the congratulation screen instead of the clear screen, and it
		// plays no Win clip.
		Assert.Equal(level == 19, game.CongratulationScreen.activeSelf);
		Assert.Equal(level != 19, game.LevelClearScreen.activeSelf);
		Assert.Equal(level == 19 ? 0 : 1, Count("Win"));
	}

	[Theory]
	[InlineData(0, "Level_1")]
	[InlineData(1, "Level_1")]
	[InlineData(7, "Level_3")]
	[InlineData(8, "Level_9")]
	[InlineData(14, "Level_15")]
	public void LevelChangeLoadsTheSceneOfTheLevelCountRange(int level, string scene)
	{
		Play(level: level, scene: "Level_5");
		// The level's scene is loaded as Level_5 whatever the count. The expected scene follows
		// the count alone: 0 and 1 go to Level_1, 7 to Level_3, 8 to Level_9 and 14 to Level_15.
		EngineHost.Builders.Clear();
		GameControlManager.isLevelChange = true;
		EngineHost.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeShowsThePauseScreenSetsTheSoundButtonsOnceAndResumeUndoesIt()
	{
		PlayerPrefs.SetString(Database.PLAYER_PREFS_MUSIC_SETTINGS, "false");
		Play();
		GameControlManager.isPause = true;
		EngineHost.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.PauseScreen.activeSelf);
		Assert.False(game.CarControl.activeSelf);
		// The sound buttons' sprites are set once on pausing. Turning SFX off while paused leaves
		// Button_Sound at 16.
		Assert.Equal(16, Sprite(GameObject.Find("Button_Sound")));
		Assert.Equal(10, Sprite(GameObject.Find("Button_Music")));
		// Pausing silences the engine (volume 0), and resuming restores volume 1 together with
		// timeScale 1.
		Assert.Equal(0, control.audio.volume);
		PlayerPrefs.SetString(Database.PLAYER_PREFS_SFX_SETTINGS, "false");
		EngineHost.Step();
		Assert.Equal(16, Sprite(GameObject.Find("Button_Sound")));
		GameControlManager.isPause = false;
		EngineHost.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.False(game.PauseScreen.activeSelf);
		Assert.True(game.CarControl.activeSelf);
		Assert.Equal(1, control.audio.volume);
	}

	[Fact]
	public void HudShowsStoredPlusLevelGemsHidesAClearedLevelsGemsMutesMusicAndShowsTheUpgradePrompt()
	{
		StorageAccess.SetGem(40);
		// Level 3's time entry marks it cleared, so its Gems object is absent, and music off mutes
		// the main camera's AudioSource.
		StorageAccess.Set_leve3_time(1);
		PlayerPrefs.SetString(Database.PLAYER_PREFS_MUSIC_SETTINGS, "false");
		Play(level: 3, scene: "Level_3");
		Assert.False(GameObject.Find("Gems"));
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Assert.False(game.UpgradeCarPrompt.activeSelf);
		GameControlManager.LevelCoinCollect = 2;
		GameControlManager.ShowUpgradePrompt = true;
		EngineHost.Step();
		// The total shown is the stored gems plus those collected in the level: 40 + 2 = 42.
		Assert.Equal("42", Text("TotalGems"));
		Assert.True(game.UpgradeCarPrompt.activeSelf);
	}

	[Fact]
	public void CarSpawnsAtTheLevelsPoseAndBlinksFiveTimes()
	{
		// The spawn pose is read from LevelManager's arrays at the level count index (3 here).
		LevelManager.CarPosition[3] = new Vector3(5, 0, 9);
		LevelManager.CarRotation[3] = new Vector3(0, 90, 0);
		Play(level: 3, scene: "Level_3", frames: 1);
		Assert.Equal(new Vector3(5, 0, 9), car.transform.position);
		Assert.Equal(90, car.transform.eulerAngles.y, 3);
		var body = car.transform.FindChild("CarBody").renderer;
		var wheel = car.transform.FindChild("Car_Wheel/RR_W").renderer;
		int blinks = 0;
		// A blink is counted each time the body goes from hidden to visible. The body and rear
		// wheel renderers toggle together, and 60 frames hold five blinks.
		for (int i = 0; i < 60; i++) {
			bool hidden = !body.enabled;
			Assert.Equal(body.enabled, wheel.enabled);
			EngineHost.Step();
			if (hidden && body.enabled) blinks++;
		}
		Assert.Equal(5, blinks);
		Assert.False(GameControlManager.isRegenerate);
	}

	[Fact]
	public void FallRespawnsTheCarAtThePoseSavedAtTheLastSideTrigger()
	{
		Play();
		car.transform.position = new Vector3(3, 0, 7);
		car.transform.localEulerAngles = new Vector3(0, 30, 0);
		// Entering a SideTrigger saves the car's current pose, (3, 0, 7) at 30 degrees.
		Enter(Thing("SideTrigger"));
		car.transform.position = new Vector3(3, -20, 40);
		Hit(Thing("DownTrigger"));
		EngineHost.Step(2);
		// The DownTrigger hit destroys the car, and the replacement appears at the saved pose
		// rather than where the car fell.
		Assert.False(car);
		var again = GameControlManager.CurrentCar;
		Assert.Equal(new Vector3(3, 0, 7), again.transform.position);
		Assert.Equal(30, again.transform.eulerAngles.y, 3);
		Assert.True(GameControlManager.isRegenerate);
	}

	[Fact]
	public void StuckCarIsReplacedAtTheNearestRoutePointAndOnSlopeRaisesTheUpgradePrompt()
	{
		Play();
		car.transform.position = new Vector3(0, 0, 22);
		// A Boundary trigger marks the car stuck at once. Two frames later it is replaced from z =
		// 22 at (0, 0, 30) and the upgrade prompt shows.
		Enter(Thing("Boundary"));
		Assert.True(GameControlManager.isStucked);
		EngineHost.Step(2);
		Assert.False(car);
		Assert.Equal(new Vector3(0, 0, 30), GameControlManager.CurrentCar.transform.position);
		Assert.True(game.UpgradeCarPrompt.activeSelf);
	}

	[Fact]
	public void CarAirborneForOver200FramesIsStuckAndAfterAJumpOnlyOnceItIsStill()
	{
		Play();
		Object.Destroy(GameObject.Find("Ground"));
		// Without ground the car stays airborne. 3.9 s is 195 frames of 0.02 s, under 200, so the
		// car is kept. Another 0.2 s passes 200 frames and it is replaced.
		EngineHost.Run(3.9f);
		Assert.Same(car, GameControlManager.CurrentCar);
		EngineHost.Run(0.2f);
		Assert.NotSame(car, GameControlManager.CurrentCar);
		car = GameControlManager.CurrentCar;
		EngineHost.Step();
		// After a Jumper, a car that is moving is kept for 5 s. Once its velocity is zero it is
		// replaced within two frames.
		Enter(Thing("Jumper"));
		Assert.True(GameControlManager.hasJumped);
		car.rigidbody.velocity = new Vector3(10, 0, 0);
		EngineHost.Run(5);
		Assert.Same(car, GameControlManager.CurrentCar);
		car.rigidbody.velocity = Vector3.zero;
		EngineHost.Step(2);
		Assert.NotSame(car, GameControlManager.CurrentCar);
	}

	[Fact]
	public void BombHitDamagesCostsTorqueShakesSpawnsTheBlastAndPlaysItOnce()
	{
		Play();
		var bomb = GameObject.Find("Bomb");
		bomb.transform.position = new Vector3(1, 0, 4);
		Hit(bomb);
		var crash = car.GetComponent<PlayerCarCollision>();
		Assert.Equal(1, GameControlManager.damageControl_PlayerCar);
		// One bomb adds 1 damage and costs 1.75 torque, 5% of 35. Shake starts at 0.2 and falls
		// 0.002 per frame.
		Assert.Equal(35 - 1.75f, PLayerCarControl.EngineTorque);
		Assert.Equal(0.2f, crash.shake_intensity);
		EngineHost.Step(3);
		Assert.False(bomb);
		// The bomb is destroyed, and the blast spawns at the bomb's own position.
		Assert.Equal(new Vector3(1, 0, 4), GameObject.Find("BombBlast(Clone)").transform.position);
		Assert.Equal(1, Count("Blast"));
		Assert.Equal(0.2f - 3 * 0.002f, crash.shake_intensity, 4);
	}

	[Theory]
	[InlineData(10, 1.25f)]
	[InlineData(12, 1f)]
	public void EachBombCostsTorqueByStrengthForThreeHitsOnly(int strengthLevel, float loss)
	{
		StorageAccess.SetStrengthUG(strengthLevel, Database.StrengthUG5);
		Play(selected: 4);
		// Car 5 starts at torque 60. Four bombs cost torque only three times: 1.25 each at
		// strength level 10, 1 each at level 12.
		for (int i = 0; i < 4; i++) Hit(Thing("Bomb"));
		Assert.Equal(60 - 3 * loss, PLayerCarControl.EngineTorque, 4);
	}

	[Fact]
	public void SpikesAddDamageOnlyWhileItIsAtMostTheStrength()
	{
		Play();
		// Six spikes leave damage at 4, and torque is lost for three of them.
		for (int i = 0; i < 6; i++) Hit(Thing("Spike"));
		Assert.Equal(4, GameControlManager.damageControl_PlayerCar);
		Assert.Equal(35 - 3 * 1.75f, PLayerCarControl.EngineTorque, 4);
	}

	[Fact]
	public void GemsAreCollectedBoardsSpawnAHitPerContactAndTrainsStickTheCar()
	{
		Play();
		var gem = GameObject.Find("Gem");
		Enter(gem);
		Assert.Equal(1, GameControlManager.LevelCoinCollect);
		// The Board hit has two contact points, so two ObstacleHit clones are expected, each at
		// its own contact.
		Hit(Thing("Board"), new Vector3(1, 0, 0), new Vector3(2, 0, 0));
		EngineHost.Step();
		Assert.False(gem);
		Assert.Equal(1, Count("Coin"));
		foreach (float x in new[] { 1f, 2f }) {
			// Each clone found is destroyed and a frame runs before the next lookup, so they are
			// checked in contact order.
			var hit = GameObject.Find("ObstacleHit(Clone)");
			Assert.Equal(new Vector3(x, 0, 0), hit.transform.position);
			Object.Destroy(hit);
			EngineHost.Step();
		}
		Assert.False(GameObject.Find("ObstacleHit(Clone)"));
		Enter(Thing("Train"));
		Assert.True(GameControlManager.isStucked);
	}

	[Fact]
	public void WithSoundEffectsOffNothingIsPlayedAndTheEngineIsMuted()
	{
		// With SFX off, a bomb, a gem and a win play no clips and the engine source is muted.
		PlayerPrefs.SetString(Database.PLAYER_PREFS_SFX_SETTINGS, "false");
		Play();
		Hit(GameObject.Find("Bomb"));
		Enter(GameObject.Find("Gem"));
		Park();
		EngineHost.Step(2);
		Assert.Equal(0, Count("Blast") + Count("Coin") + Count("Win"));
		Assert.True(control.audio.mute);
	}

	[Fact]
	public void EngineSoundPlaysTheStartClipThenLoopsTheEngineAndIsSilentOnceTheLevelIsCleared()
	{
		Play();
		var engine = control.audio;
		Assert.Equal("StartEngine", engine.clip.name);
		Assert.False(engine.mute);
		// The StartEngine clip plays first. By 1.1 s the looping Engine clip has started once, at
		// volume 1.
		EngineHost.Run(1.1f);
		Assert.Equal("Engine", engine.clip.name);
		Assert.True(engine.loop && engine.isPlaying);
		Assert.Equal(1, Count("Engine"));
		Assert.Equal(1, engine.volume);
		Park();
		Assert.Equal(0, engine.volume);
	}

	[Fact]
	public void DamageGrowsTheBarAndARepairBoughtWithGemsRestoresIt()
	{
		StorageAccess.SetHealth_Car1(80);
		StorageAccess.SetGem(100);
		Play();
		Hit(Thing("Bomb"));
		EngineHost.Step(2);
		// Health 80 leaves 20% of the bar as damage, and one bomb adds a third: 0.2 + 1/3 ≈ 0.533,
		// shown as 47%.
		Assert.Equal(0.2f + 1 / 3f, bar.DamageBarMask.transform.localScale.x, 4);
		Assert.Equal("47%", Text("HealthPercentText"));
		Assert.True(bar.IncreaseHealthButton.GetComponent<tk2dButton>().enabled);
		DamageBar.InGameEnergyRecover = true;
		EngineHost.Step(2);
		// The repair price is the missing percent, 100 − 47 = 53, and buying it leaves 100 − 53 =
		// 47 gems.
		Assert.Equal("53", Text("DamageRepairPriceText"));
		Assert.True(bar.InGameEnergyRecoveryPrompt.activeSelf);
		DamageBar.BuyInGameEnergy = true;
		EngineHost.Step(2);
		Assert.Equal(0, GameControlManager.damageControl_PlayerCar);
		Assert.Equal(100, StorageAccess.GetHealth_Car1());
		Assert.Equal(47, StorageAccess.GetGem());
		Assert.Equal("47", Text("TotalGems"));
		Assert.Equal("100%", Text("HealthPercentText"));
		Assert.False(bar.IncreaseHealthButton.GetComponent<tk2dButton>().enabled);
		Assert.False(bar.InGameEnergyRecoveryPrompt.activeSelf);
	}

	[Fact]
	public void RepairPricedAtAllTheGemsShowsTheRepairPromptAndCanBeBought()
	{
		StorageAccess.SetGem(33);
		Play();
		// At full health one bomb leaves 67%, so the price 33 equals all the stored gems. The
		// repair prompt shows, not the gems prompt, and buying leaves 0.
		Hit(Thing("Bomb"));
		EngineHost.Step(2);
		DamageBar.InGameEnergyRecover = true;
		EngineHost.Step(2);
		Assert.True(bar.InGameEnergyRecoveryPrompt.activeSelf);
		Assert.False(bar.GemesPrompt.activeSelf);
		DamageBar.BuyInGameEnergy = true;
		EngineHost.Step();
		Assert.Equal(0, StorageAccess.GetGem());
		Assert.Equal(0, GameControlManager.damageControl_PlayerCar);
	}

	[Fact]
	public void TheHitThatEmptiesTheBarFailsTheLevel()
	{
		StorageAccess.SetHealth_Car1(50);
		Play();
		// At 50 health one bomb leaves the level running, with the increase button blinking. The
		// second bomb empties the bar and fails the level.
		Hit(Thing("Bomb"));
		EngineHost.Step(20);
		Assert.False(GameControlManager.isLevelFailed);
		Assert.True(bar.IncreaseHealthButton.GetComponent<Blink>().enabled);
		Hit(Thing("Bomb"));
		EngineHost.Step(4);
		Assert.True(GameControlManager.isLevelFailed);
		Assert.False(game.GetComponent<InitPlayerCar>().enabled);
		Assert.False(Camera.main.GetComponent<SmoothFollowCSharp>().enabled);
		Assert.True(game.LevelFailedScreen.activeSelf);
		Assert.False(game.GamePlayHUD.activeSelf);
		Assert.Equal(1, Count("Fail"));
		Assert.Equal(50, control.RearLeftWheel.brakeTorque);
	}

	[Fact]
	public void CarIsGroundedOnlyWhileAllFourWheelsHaveGround()
	{
		Play();
		Assert.True(GameControlManager.PlayerCar_IsGrounded);
		// Raising one rear wheel by 2 units takes it off the ground, which is enough to clear the
		// grounded flag.
		control.RearRightWheel.transform.localPosition += new Vector3(0, 2, 0);
		EngineHost.Step();
		Assert.False(GameControlManager.PlayerCar_IsGrounded);
	}

	[Fact]
	public void LevelTimeStartsAtTheLevelsLoadAndShowsAsMinutesAndSecondsUntilTheLevelIsCleared()
	{
		EngineHost.Load("MainMenu");
		// 9.76 s pass in MainMenu first, so a timer counting from application start would not show
		// 0:0. The format is minutes:seconds without zero padding, and the text is empty once the
		// level is cleared.
		EngineHost.Run(9.76f);
		Play();
		Assert.Equal("0:0", Text("Timer"));
		EngineHost.Run(2);
		Assert.Equal("0:2", Text("Timer"));
		Park();
		Assert.Equal(string.Empty, Text("Timer"));
	}
}
