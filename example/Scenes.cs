/*
 * Builds, for each scene name, the objects the game's scripts look up, and registers those
 * builders with EngineHost so that loading a scene runs the matching one. Install has to run
 * before any scene loads, because it supplies both the build order and the builders. The builders
 * share a few helpers: Obj makes a named, tagged, optionally parented object, and Add puts one
 * component on such an object. Prefab takes an object out of the scene so that Instantiate can
 * copy it, and Wire fills a script's empty GameObject fields. The Part001 alias takes the menu
 * demo's types from the assembly referenced under that name.
 */
extern alias Part001;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's scenes are not written: each builder creates, as the scene would, just the objects that
/// the scripts look up, with their names, tags, children, fields and prefabs, and blank textures and
/// clips with lengths.
/// </summary>
public static class Scenes
{
	/// <summary>Gives the engine stand-in the scene list (build order) and a builder per scene name.</summary>
	public static void Install()
	{
		// Build indices: Splash is 0, MainMenu is 1, Level_1 to Level_20 are 2 to 21, and
		// CarPhysics is 22.
		EngineHost.Scenes.AddRange(new[] { "Splash", "MainMenu" }.Concat(Enumerable.Range(1, 20).Select(i => "Level_" + i)).Append("CarPhysics"));
		EngineHost.Builders["Splash"] = Splash;
		EngineHost.Builders["MainMenu"] = MainMenu;
		// The twenty level names share one builder, and Level reads no scene name, so every level
		// scene is built the same way.
		for (int i = 1; i <= 20; i++) EngineHost.Builders["Level_" + i] = Level;
		// The CarPhysics scene holds only a CarPhysics component, on an object named LevelMenu.
		EngineHost.Builders["CarPhysics"] = () => Add<CarPhysics>("LevelMenu");
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

	public static GameObject Prefab(string name, string tag = "Untagged") => EngineHost.MakePrefab(Obj(name, null, tag));

	/// <summary>
	/// The clip uses 1000 samples a second at frequency 1000, so its length is the given seconds.
	/// For example, 0.5 gives 500 samples, which is 0.5 s; the cast truncates anything finer than a
	/// millisecond.
	/// </summary>
	public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

	public static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };

	/// <summary>As the inspector links them: each GameObject field still empty gets a new object named after it.</summary>
	static void Wire(Component script)
	{
		// GetFields without flags returns public fields only. A field set before Wire keeps its
		// value, so callers assign fields such as CarControl before calling it. Each new object
		// takes the field's name.
		foreach (var f in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
			f.SetValue(script, Obj(f.Name));
	}

	static void With<T>(params GameObject[] objects) where T : Component
	{
		// Each object gets one new component. The builders pass fields only after Wire has filled
		// them, so none of them is null here.
		foreach (var go in objects) go.AddComponent<T>();
	}

	public static void Splash()
	{
		var splash = Obj("Splash");
		// The splash clip lasts 2 seconds, and the Animation stub's Start plays the default clip.
		splash.AddComponent<Animation>().clip = new AnimationClip { name = "Splash", length = 2 };
		splash.AddComponent<test_animtion>();
		Add<Fade>("Fade");
	}

	public static void MainMenu()
	{
		// The main menu scene holds both the selection menu and the AI car demo.
		ModeMenu();
		AiCarDemo();
	}

	/// <summary>The mode and car selection menu; its Awake writes the first-launch defaults.</summary>
	public static ModeSelectionManager ModeMenu()
	{
		Add<AudioSource>("tk2dCamera");
		var menu = Add<ModeSelectionManager>("ModeSelectionManager");
		menu.CarUpgradeParticle = Prefab("UpgradeParticle");
		menu.CarUpgradeParticle1 = Prefab("UpgradeParticle1");
		menu.car_speed_rotate = 0.25f;
		Wire(menu);
		// These calls have to follow Wire, because the text, sprite and car fields are empty until
		// Wire fills them.
		With<tk2dTextMesh>(menu.HealthPercentage, menu.RepairPriceText, menu.UnlockModePromptText, menu.SpeedGemsUG, menu.HandlingGemsUG, menu.StrengthGemsUG, menu.TotalGems);
		With<tk2dSprite>(menu.EnergyIncreaseButton, menu.UpgradeSpeedButton, menu.UpgradeHandlingButton, menu.UpgradeStrengthButton,
			menu.Button_ModeBeginner, menu.Button_ModeExpert, menu.Button_ModeGrandMaster, menu.Button_ModeChampion, menu.go_button);
		With<tk2dButton>(menu.EnergyIncreaseButton, menu.UpgradeSpeedButton, menu.UpgradeHandlingButton, menu.UpgradeStrengthButton);
		With<CarRotate>(menu.Car1, menu.Car2, menu.Car3, menu.Car4, menu.Car5);
		// Each row gets twelve segment sprites under CarSelectionScreen, for example SpeedUpgrade1
		// to SpeedUpgrade12.
		foreach (string row in new[] { "SpeedUpgrade", "HandlingUpgrade", "StrengthUpgrade" }) {
			var bar = Obj(row, menu.CarSelectionScreen);
			for (int i = 1; i <= 12; i++) Add<tk2dSprite>(row + i, bar);
		}
		// CS is an object that Wire made. Its two clips are registered under the names CS_down and
		// CS_up.
		var platform = menu.CS.AddComponent<Animation>();
		platform.AddClip(new AnimationClip { name = "CS_down", length = 0.7f }, "CS_down");
		platform.AddClip(new AnimationClip { name = "CS_up", length = 0.5f }, "CS_up");
		return menu;
	}

	/// <summary>Part 001's menu demo: the AI car drives its waypoints until it hits the bomb.</summary>
	public static void AiCarDemo()
	{
		Add<Camera>("Camera");
		var bomb = Prefab("Bomb", "Bomb");
		bomb.AddComponent<BoxCollider>();
		var root = Prefab("CarWaypoint");
		// The car and its waypoints are all children of the CarWaypoint prefab root. Instantiating
		// the root therefore copies them together, and CopyFields points the copy's waypoint
		// fields at the copied children.
		var car = Add<Part001::waypoint>("AI_Car", root);
		car.CarWaypoint = root;
		car.bombBlast = Prefab("BombBlast");
		car.slowCar = true;
		// Three waypoints, WP1 to WP3, placed at local positions under the root.
		car.waypoints = new[] { new Vector3(0, 0, 10), new Vector3(8, 0, 18), new Vector3(0, 0, 26) }
			.Select((p, i) => { var w = Obj("WP" + (i + 1), root).transform; w.localPosition = p; return w; }).ToArray();
		car.wheel_FL_Trans = Obj("FL", car.gameObject).transform;
		car.wheel_FR_Trans = Obj("FR", car.gameObject).transform;
		car.wheel_RL_Trans = Obj("RL", car.gameObject).transform;
		car.wheel_RR_Trans = Obj("RR", car.gameObject).transform;
		var respawn = Add<Part001::MainMenuAICarControl>("MainMenuAICarControl");
		respawn.Bomb = bomb;
		respawn.AICar1 = root;
		((GameObject)Object.Instantiate(bomb, new Vector3(-17.0157f, -2f, -4.574306f), Quaternion.identity)).name = "Bomb";
		((GameObject)Object.Instantiate(root, new Vector3(-26.26218f, -14.83546f, -11.0828f), Quaternion.identity)).name = "CarWaypoint";
	}

	/// <summary>A level: its manager and spawner, camera, HUD, controls, screens, parking zone, gems, a bomb and the car prefabs.</summary>
	public static void Level()
	{
		// A box 1 unit tall centred at y -0.5 puts its top face at y 0, across 1000 by 1000.
		var ground = Add<BoxCollider>("Ground");
		ground.center = new Vector3(0, -0.5f, 0);
		ground.size = new Vector3(1000, 1, 1000);
		var controls = Obj("CarControl");
		var touch = controls.AddComponent<TouchControl>();
		// Up sits at viewport x 0.85 and Down at 0.7. Button turns these into pixel hit
		// rectangles.
		touch.Up = Button("Up", controls, 0.85f);
		touch.Down = Button("Down", controls, 0.7f);
		Add<SteeringWheel>("SteeringWheel", controls).AllSteeringWheels = Enumerable.Range(1, 5).Select(i => Tex("Wheel_" + i)).ToArray();
		var pause = Obj("PauseScreen");
		Add<tk2dSprite>("Button_Sound", pause);
		Add<tk2dSprite>("Button_Music", pause);
		var blast = Prefab("BombBlast");
		var hit = Prefab("ObstacleHit");
		var manager = Obj("GameControlManager");
		var game = manager.AddComponent<GameControlManager>();
		game.CarControl = controls;
		game.PauseScreen = pause;
		game.revmob_object = Prefab("revmob prefab");
		game.winClip = Clip("Win", 2);
		game.failClip = Clip("Fail", 2);
		Wire(game);
		// The congratulation screen is created by Wire and starts hidden.
		game.CongratulationScreen.SetActive(false);
		With<tk2dSprite>(game.WinAciveMent);
		With<tk2dTextMesh>(game.TotalGems);
		var spawner = manager.AddComponent<InitPlayerCar>();
		// Five car prefabs, Car_1 to Car_5, all share the same blast and hit prefabs.
		spawner.PlayerCarPrefab = Enumerable.Range(1, 5).Select(i => Car(i, blast, hit)).ToArray();
		spawner.PlayerInitRoute = Obj("PlayerInitRoute");
		// OnSlope is a child of PlayerInitRoute, placed 30 units along z.
		Obj("OnSlope", spawner.PlayerInitRoute).transform.position = new Vector3(0, 0, 30);
		// The MainCamera tag is what Camera.main searches for.
		var camera = Obj("Main Camera", null, "MainCamera");
		With<Camera>(camera);
		With<AudioSource>(camera);
		With<SmoothFollowCSharp>(camera);
		var bar = Add<DamageBar>("DamageBar");
		Wire(bar);
		bar.InGameEnergyRecoveryPrompt.SetActive(false);
		bar.GemesPrompt.SetActive(false);
		With<tk2dTextMesh>(bar.HealthPercentText, bar.DamageRepairPriceText);
		With<tk2dSprite>(bar.IncreaseHealthButton);
		With<tk2dButton>(bar.IncreaseHealthButton);
		With<MeshRenderer>(bar.IncreaseHealthButton);
		// Blink starts disabled.
		bar.IncreaseHealthButton.AddComponent<Blink>().enabled = false;
		Add<TimerScript>("TimerScript").Timer = Add<tk2dTextMesh>("Timer").gameObject;
		var sound = Add<CollisionSound>("CollisionSound");
		With<AudioSource>(sound.gameObject);
		sound.BlastSound = Clip("Blast", 1);
		sound.CoinSound = Clip("Coin", 0.5f);
		var zone = Add<CarParkCheck>("ParkingZone");
		zone.transform.position = new Vector3(0, 0, 20);
		// The parking zone is a trigger 20 units along z. WheelCollider ground casts skip
		// triggers, but Physics.Raycast does not.
		zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// The gem sits under a Gems parent and carries the Gems tag.
		Add<BoxCollider>("Gem", Obj("Gems")).tag = "Gems";
		Add<BoxCollider>("Bomb").tag = "Bomb";
	}

	static GUITexture Button(string name, GameObject parent, float x)
	{
		var button = Add<GUITexture>(name, parent);
		// GUITexture.HitTest places the rectangle at the viewport fraction times the screen size,
		// plus the inset. On the reset 800x480 screen, Up at x 0.85 covers pixels 680 to 780
		// across and 48 to 148 up.
		button.transform.position = new Vector3(x, 0.1f, 0);
		button.pixelInset = new Rect(0, 0, 100, 100);
		return button;
	}

	/// <summary>A player car prefab, named Car_1 to Car_5 as PLayerCarControl expects.</summary>
	static GameObject Car(int number, GameObject blast, GameObject hit)
	{
		var car = Prefab("Car_" + number, "PlayerCar");
		With<Rigidbody>(car);
		With<AudioSource>(car);
		var wheels = new[] { "FL", "FR", "RL", "RR" }.Select((w, i) => {
			var wheel = Add<WheelCollider>("Wheel" + w, car);
			// An even index gives a left wheel and i below 2 gives a front wheel. So FL is (-0.8,
			// 0.4, 1.3), FR is (0.8, 0.4, 1.3), RL is (-0.8, 0.4, -1.3) and RR is (0.8, 0.4,
			// -1.3). Each ground cast reaches 0.2 + 0.4 = 0.6 below the wheel centre.
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.4f, i < 2 ? 1.3f : -1.3f);
			wheel.radius = 0.4f;
			wheel.suspensionDistance = 0.2f;
			return wheel;
		}).ToArray();
		var control = car.AddComponent<PLayerCarControl>();
		// The wheels array keeps the order FL, FR, RL, RR, so indices 0 to 3 map onto these four
		// fields.
		control.FrontLeftWheel = wheels[0];
		control.FrontRightWheel = wheels[1];
		control.RearLeftWheel = wheels[2];
		control.RearRightWheel = wheels[3];
		control.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		var sound = car.AddComponent<CarSound>();
		sound.StartEngineSound = Clip("StartEngine", 1);
		sound.EngineSound = Clip("Engine", 2);
		// CarFall receives all four wheel colliders.
		car.AddComponent<CarFall>().WheelColliders.AddRange(wheels);
		var crash = car.AddComponent<PlayerCarCollision>();
		crash.bombBlast = blast;
		crash.obstacleHit = hit;
		Obj("Follow", car);
		Add<MeshRenderer>("CarBody", car);
		var meshes = Obj("Car_Wheel", car);
		foreach (string w in new[] { "LF_W", "RF_W", "LR_W", "RR_W" }) Add<MeshRenderer>(w, meshes);
		Add<BoxCollider>("FrontBumper", car).tag = "FrontBumperPlayerCar";
		Add<BoxCollider>("RearBumper", car).tag = "RearBumperPlayerCar";
		return car;
	}
}
