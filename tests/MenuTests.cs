/*
 * Tests the menus. Scenes.ModeMenu builds the mode selection manager on its own. Static flags on
 * ModeSelectionManager stand for button taps, and each EngineHost.Step lets the manager apply
 * them. Assertions read active screens, sprite ids, text meshes and stored values. CarScreen and
 * ChangeCar set the flags in the order the car-selection buttons set them, and Row lists a bar's
 * objects. Other tests load the Splash and CarPhysics scenes and drive them with mouse state,
 * OnGUI calls and the record of drawn items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Part 002's menus: first launch, mode and car selection, turntable, stars, splash, level menu.</summary>
public class MenuTests : Engine
{
	static int Sprite(GameObject go) => go.GetComponent<tk2dSprite>().spriteId;
	static string Text(GameObject go) => go.GetComponent<tk2dTextMesh>().text;
	/// <summary>
	/// Applies a lookup to the car indexes 0 to 4.
	/// </summary>
	static int[] Levels(System.Func<int, int> level) => Enumerable.Range(0, 5).Select(level).ToArray();

	[Fact]
	public void FirstLaunchWritesTheDefaults()
	{
		// A clear flag is stored before the first launch, yet the Level_1 entry reads "false"
		// afterwards.
		StorageAccess.SetLevelClear(Database.LevelName[0], "true");
		Scenes.ModeMenu();
		Assert.Equal(Database.FreeGem, StorageAccess.GetGem());
		Assert.Equal(new[] { 2, 3, 4, 6, 8 }, Levels(i => StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(i))));
		Assert.Equal(new[] { 2, 2, 5, 6, 8 }, Levels(i => StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(i))));
		Assert.Equal(new[] { 3, 2, 5, 6, 8 }, Levels(i => StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(i))));
		Assert.Equal(new[] { "true", "false", "false", "false" },
			new[] { StorageAccess.GetMode_Beginner(), StorageAccess.GetMode_Expert(), StorageAccess.GetMode_GrandMaster(), StorageAccess.GetMode_Champion() });
		Assert.Equal("Nothing", StorageAccess.GetLastScene());
		Assert.Equal("false", StorageAccess.getLevelClear("Level_1"));
	}

	[Fact]
	public void StoredProgressIsKeptAndThePlayRewardIsPaidOnce()
	{
		StorageAccess.SetGem(7);
		StorageAccess.SetTopSpeedUG(4, Database.SpeedUG1);
		StorageAccess.SetMode_Expert("true");
		StorageAccess.SetLastScene("CarSelection");
		StorageAccess.set_playing_game(1);
		Scenes.ModeMenu();
		Assert.Equal(7, StorageAccess.GetGem());
		Assert.Equal(4, StorageAccess.GetTopSpeedUG(Database.SpeedUG1));
		Assert.Equal("true", StorageAccess.GetMode_Expert());
		Assert.Equal("CarSelection", StorageAccess.GetLastScene());
		// The first step pays the play reward, 7 + 50 = 57 gems, and advances the play counter
		// from 1 to 2. A later step pays nothing, so the gem count written in between stays at 10.
		EngineHost.Step();
		Assert.Equal(57, StorageAccess.GetGem());
		Assert.Equal(2, StorageAccess.get_playing_game());
		StorageAccess.SetGem(10);
		EngineHost.Step();
		Assert.Equal(10, StorageAccess.GetGem());
	}

	[Fact]
	public void ModeScreenOpensOnTheFirstPageShowsLocksAndEasesToTheChosenPage()
	{
		var menu = Scenes.ModeMenu();
		EngineHost.Step();
		Assert.True(menu.ModeSelectionScreen.activeSelf);
		Assert.False(menu.CarSelectionScreen.activeSelf);
		Assert.True(menu.Button_GemsStore.activeSelf);
		Assert.False(menu.Button_ModeLeft.activeSelf);
		Assert.Equal("ModeSelection", StorageAccess.GetLastScene());
		// Each of the four mode buttons shows its locked sprite when only Beginner is unlocked.
		Assert.Equal(new[] { 4, 7, 1, 6 }, new[] { menu.Button_ModeBeginner, menu.Button_ModeExpert, menu.Button_ModeGrandMaster, menu.Button_ModeChampion }.Select(Sprite));
		float background = menu.MovableBackground.transform.position.x, strip = menu.ModeBtnScroll.transform.position.x;
		ModeSelectionManager.ModeButtonCount = 2;
		EngineHost.Step();
		// Each frame moves the background 0.02 × 1.5 and the button strip 0.02 × 2.5 of the way
		// toward their positions for page 2.
		Assert.Equal(Mathf.Lerp(background, -6.75f, 0.02f * 1.5f), menu.MovableBackground.transform.position.x, 5);
		Assert.Equal(Mathf.Lerp(strip, -20, 0.02f * 2.5f), menu.ModeBtnScroll.transform.position.x, 5);
		Assert.True(menu.Button_ModeLeft.activeSelf);
		Assert.True(menu.Button_ModeRight.activeSelf);
		// The left arrow is hidden on page 0 and the right arrow on page 3, so pages run 0 to 3.
		ModeSelectionManager.ModeButtonCount = 3;
		EngineHost.Step();
		Assert.False(menu.Button_ModeRight.activeSelf);
	}

	[Fact]
	public void UnlockedModesShowTheirUnlockSprites()
	{
		StorageAccess.SetMode_Expert("true");
		StorageAccess.SetMode_GrandMaster("true");
		StorageAccess.SetMode_Champion("true");
		var menu = Scenes.ModeMenu();
		EngineHost.Step();
		Assert.Equal(new[] { 2, 3, 5 }, new[] { menu.Button_ModeExpert, menu.Button_ModeGrandMaster, menu.Button_ModeChampion }.Select(Sprite));
		ModeSelectionManager.ModeButtonCount = 3;
		EngineHost.Step();
		// With Champion unlocked, page 3 shows the car selection button.
		Assert.True(menu.Button_CarSelection.activeSelf);
	}

	[Theory]
	[InlineData(1, "Silver")]
	[InlineData(2, "Bronze")]
	[InlineData(3, "Gold")]
	public void TapOnALockedModeShowsItsUnlockPromptOnce(int page, string badge)
	{
		var menu = Scenes.ModeMenu();
		EngineHost.Step();
		ModeSelectionManager.ModeButtonCount = page;
		// Only the clicked flag that matches the page is set. Locked, it keeps the car selection
		// button hidden and shows the prompt naming that mode's badge.
		ModeSelectionManager.Mode2Clicked = page == 1;
		ModeSelectionManager.Mode3Clicked = page == 2;
		ModeSelectionManager.Mode4Clicked = page == 3;
		EngineHost.Step();
		Assert.False(menu.Button_CarSelection.activeSelf);
		Assert.True(menu.UnlockModePrompt.activeSelf);
		Assert.Equal("Achieve " + badge + " Badge with 3 star to unlock", Text(menu.UnlockModePromptText));
		ModeSelectionManager.hideUnlockModePrompt = true;
		EngineHost.Step(2);
		Assert.False(menu.UnlockModePrompt.activeSelf);
		// The hide flag is consumed: after hiding the prompt the manager sets it back to false.
		Assert.False(ModeSelectionManager.hideUnlockModePrompt);
	}

	[Fact]
	public void ScreensPromptsAndMusicFollowTheirFlags()
	{
		PlayerPrefs.SetString(Database.PLAYER_PREFS_MUSIC_SETTINGS, "false");
		var menu = Scenes.ModeMenu();
		EngineHost.Step();
		Assert.True(GameObject.Find("tk2dCamera").GetComponent<AudioSource>().mute);
		ModeSelectionManager.ModeSelectionActive = false;
		ModeSelectionManager.GemsStoreActive = true;
		ModeSelectionManager.ShowNoEnergyPrompt = true;
		ModeSelectionManager.ShowGemesPrompt = true;
		ModeSelectionManager.ShowRepairPrompt = true;
		// RepairPrice is shown as the text of RepairPriceText.
		ModeSelectionManager.RepairPrice = 30;
		EngineHost.Step();
		Assert.True(menu.GemsStoreScreen.activeSelf);
		Assert.False(menu.ModeSelectionScreen.activeSelf);
		Assert.False(menu.Button_GemsStore.activeSelf);
		Assert.True(menu.NoEnergyPrompt.activeSelf);
		Assert.True(menu.GemesPrompt.activeSelf);
		Assert.True(menu.RepairPrompt.activeSelf);
		Assert.Equal("30", Text(menu.RepairPriceText));
		ModeSelectionManager.ShowNoEnergyPrompt = ModeSelectionManager.ShowGemesPrompt = ModeSelectionManager.ShowRepairPrompt = false;
		ModeSelectionManager.GemsStoreActive = false;
		ModeSelectionManager.CarSelectionActive = true;
		EngineHost.Step();
		Assert.True(menu.CarSelectionScreen.activeSelf);
		Assert.False(menu.GemsStoreScreen.activeSelf);
		Assert.False(menu.NoEnergyPrompt.activeSelf || menu.GemesPrompt.activeSelf || menu.RepairPrompt.activeSelf);
		Assert.Equal("CarSelection", StorageAccess.GetLastScene());
	}

	/// <summary>Opens the menu (alone, or in the named scene) on the car selection screen, as its button would.</summary>
	static ModeSelectionManager CarScreen(string scene = null)
	{
		// With a scene, the existing manager is looked up instead of a new one being built. One
		// step runs before the flags are flipped, so the manager has started first.
		if (scene != null) EngineHost.Load(scene);
		var menu = scene == null ? Scenes.ModeMenu() : GameObject.Find("ModeSelectionManager").GetComponent<ModeSelectionManager>();
		EngineHost.Step();
		ModeSelectionManager.ModeSelectionActive = false;
		ModeSelectionManager.CarSelectionActive = true;
		EngineHost.Step();
		return menu;
	}

	/// <summary>
	/// Skip(1) drops the row's own transform, since GetComponentsInChildren includes the object it
	/// is called on.
	/// </summary>
	static GameObject[] Row(string name) => GameObject.Find(name).GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject).ToArray();

	/// <summary>Taps an arrow to the given car, as the arrow buttons do.</summary>
	static void ChangeCar(int car)
	{
		// Writes the target car and the swipe and click flags, and clears changeCar. The manager
		// sets changeCar back to true once the next change is allowed.
		ModeSelectionManager.CarSelectionScreenValue = car;
		ModeSelectionManager.SwipeCar = true;
		ModeSelectionManager.changeCar = false;
		ModeSelectionManager.is_car_left_right_clicked = true;
		EngineHost.Step();
	}

	[Fact]
	public void CarScreenShowsTheFirstCarAtOnceWithBarsPricesHealthAndGems()
	{
		StorageAccess.SetGem(12);
		var menu = CarScreen();
		Assert.True(menu.CarSelectionScreen.activeSelf);
		Assert.Equal("CarSelection", StorageAccess.GetLastScene());
		Assert.True(menu.Car1.activeSelf);
		Assert.False(menu.Car2.activeSelf);
		Assert.True(menu.CS.animation.isPlaying);
		Assert.False(menu.Button_CarLeft.activeSelf);
		Assert.True(menu.Button_CarRight.activeSelf);
		var speed = Row("SpeedUpgrade");
		// The speed and handling rows show four segments for the first car and leave the rest
		// inactive. The strength row shows six.
		Assert.Equal(new[] { 5, 5, 6, 6 }, speed.Take(4).Select(Sprite));
		Assert.All(speed.Skip(4), s => Assert.False(s.activeSelf));
		Assert.Equal(new[] { 5, 5, 6, 6 }, Row("HandlingUpgrade").Take(4).Select(Sprite));
		Assert.Equal(new[] { 5, 5, 5, 6, 6, 6 }, Row("StrengthUpgrade").Take(6).Select(Sprite));
		Assert.Equal("5", Text(menu.SpeedGemsUG));
		Assert.True(menu.UpgradeSpeedButton.GetComponent<tk2dButton>().enabled);
		Assert.Equal(1, menu.CarHealthPercentageBar.transform.localScale.x);
		Assert.Equal("100%", Text(menu.HealthPercentage));
		Assert.False(menu.EnergyIncreaseButton.GetComponent<tk2dButton>().enabled);
		Assert.Equal(0, GameControlManager.SelectedCar);
		Assert.Equal("12", Text(menu.TotalGems));
	}

	[Fact]
	public void CarChangeGoesDownSwapsAt0_7sComesUpAndAllowsTheNextChangeAt1_2s()
	{
		var menu = CarScreen();
		ChangeCar(1);
		Assert.True(menu.CS.animation.isPlaying);
		Assert.True(menu.Car1.activeSelf);
		Assert.Equal(1, GameControlManager.SelectedCar);
		Assert.True(menu.Button_CarLeft.activeSelf && menu.Button_CarRight.activeSelf);
		// 0.68 s plus one 0.02 s frame is 0.70 s, when Car1 is swapped for Car2.
		EngineHost.Run(0.68f);
		Assert.True(menu.Car1.activeSelf);
		EngineHost.Step();
		Assert.False(menu.Car1.activeSelf);
		Assert.True(menu.Car2.activeSelf);
		Assert.True(menu.CS.animation.isPlaying);
		// 0.70 + 0.48 + 0.02 = 1.20 s, when changeCar turns true again.
		EngineHost.Run(0.48f);
		Assert.False(ModeSelectionManager.changeCar);
		EngineHost.Step();
		Assert.True(ModeSelectionManager.changeCar);
		Assert.Equal("8", Text(menu.HandlingGemsUG));
	}

	[Fact]
	public void InTheMainMenuSceneTheSelectedCarFollowsTheCarShown()
	{
		var menu = CarScreen("MainMenu");
		ChangeCar(3);
		EngineHost.Run(1);
		// In the MainMenu scene, the selected car matches the shown car once the change has
		// finished.
		Assert.True(menu.Car4.activeSelf);
		Assert.Equal(3, GameControlManager.SelectedCar);
	}

	[Fact]
	public void BarsFillToTheMaximumAndTheUpgradeButtonDisablesThere()
	{
		// Car 2's stored speed level 6 fills six segments, and the disabled upgrade button shows
		// sprite 13.
		StorageAccess.SetTopSpeedUG(6, Database.SpeedUG2);
		var menu = CarScreen();
		ChangeCar(1);
		var speed = Row("SpeedUpgrade");
		Assert.All(speed.Take(6), s => Assert.Equal(5, Sprite(s)));
		Assert.All(speed.Skip(6), s => Assert.False(s.activeSelf));
		Assert.False(menu.UpgradeSpeedButton.GetComponent<tk2dButton>().enabled);
		Assert.Equal(13, Sprite(menu.UpgradeSpeedButton));
	}

	[Theory]
	[InlineData(75, 0.75f, "75%", true)]
	[InlineData(-5, 0, "0%", true)]
	[InlineData(100, 1, "100%", false)]
	public void HealthBarFollowsTheStoredHealth(float health, float scale, string text, bool repair)
	{
		StorageAccess.SetHealth_Car3(health);
		var menu = CarScreen();
		ChangeCar(2);
		// Stored health becomes the bar scale and percent text, with −5 held at 0. Repair is
		// enabled below 100.
		Assert.Equal(scale, menu.CarHealthPercentageBar.transform.localScale.x);
		Assert.Equal(text, Text(menu.HealthPercentage));
		Assert.Equal(repair, menu.EnergyIncreaseButton.GetComponent<tk2dButton>().enabled);
		Assert.Equal(repair ? 2 : 13, Sprite(menu.EnergyIncreaseButton));
	}

	[Theory]
	[InlineData(1, 0, 14)]
	[InlineData(2, 0, 15)]
	[InlineData(3, 0, 16)]
	[InlineData(4, 0, 17)]
	[InlineData(4, 1, 1)]
	public void GoButtonShowsTheLockedSpriteForACarWithNoStoredTime(int car, int time, int sprite)
	{
		// The key for car index n is "car" + (n + 1). A stored 0 gives that car's locked sprite,
		// and 1 gives sprite 1.
		PlayerPrefs.SetInt("car" + (car + 1), time);
		var menu = CarScreen();
		ChangeCar(car);
		Assert.Equal(sprite, Sprite(menu.go_button));
		// Only car index 4, the last, hides the right arrow.
		Assert.Equal(car == 4, !menu.Button_CarRight.activeSelf);
	}

	[Fact]
	public void UpgradeRedrawsTheBarsSpawnsBothParticlesAndSlowsTheCarsSpin()
	{
		var menu = CarScreen();
		StorageAccess.SetTopSpeedUG(3, Database.SpeedUG1);
		ModeSelectionManager.upgradeCarFeature = true;
		EngineHost.Step();
		// Storing level 3 and raising the upgrade flag redraws the third segment on the next step.
		Assert.Equal(5, Sprite(Row("SpeedUpgrade")[2]));
		Assert.True(GameObject.Find("UpgradeParticle(Clone)"));
		var spin = menu.Car1.GetComponent<CarRotate>();
		Assert.True(spin.isUpgrading);
		// The spin drops 0.02 on the first frame from 0.25.
		Assert.Equal(0.25f - 0.02f, spin.car_rotation_speed, 5);
		// 0.98 s plus one frame is 1.00 s, when the second particle appears and the upgrade spin
		// ends.
		EngineHost.Run(0.98f);
		Assert.False(GameObject.Find("UpgradeParticle1(Clone)"));
		EngineHost.Step();
		Assert.True(GameObject.Find("UpgradeParticle1(Clone)"));
		Assert.False(spin.isUpgrading);
	}

	[Fact]
	public void TurntableTurnsWhileNoFingerTouchesAndEndsTheUpgradeSpinAt0_05()
	{
		var car = Scenes.Add<CarRotate>("Car");
		car.car_rotation_speed = 2;
		// The turntable adds car_rotation_speed degrees each frame: 2 × 3 = 6.
		EngineHost.Step(3);
		Assert.Equal(6, car.transform.eulerAngles.y, 3);
		// A finger on the screen stops the turn.
		EngineHost.SetTouches(Finger(0, 10, 10, TouchPhase.Stationary));
		EngineHost.Step();
		Assert.Equal(6, car.transform.eulerAngles.y, 3);
		EngineHost.SetTouches();
		car.car_rotation_speed = 0.25f;
		car.isUpgrading = true;
		// The upgrade spin loses 0.02 per frame from 0.25. After 9 frames it is 0.07 and still
		// upgrading, and the flag is cleared once it reaches 0.05.
		EngineHost.Step(9);
		Assert.True(car.isUpgrading);
		EngineHost.Step(2);
		Assert.False(car.isUpgrading);
		Assert.True(car.car_rotation_speed <= 0.05f);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(5, 2)]
	[InlineData(13, 1)]
	[InlineData(14, 0)]
	public void LevelStarsFollowTheLevelCountReadAtStart(int level, int sprite)
	{
		LevelCounter.LevelCount = level;
		var star = Scenes.Add<tk2dSprite>("Star").gameObject;
		star.AddComponent<ChangeStar>();
		EngineHost.Step();
		// The level count is read once at start, so changing it afterwards leaves the star sprite
		// as it was.
		LevelCounter.LevelCount = 1;
		EngineHost.Step();
		Assert.Equal(sprite, Sprite(star));
	}

	[Fact]
	public void SplashFadesOutWhenItsAnimationEndsAndLoadsTheMainMenu1_5sLater()
	{
		EngineHost.Load("Splash");
		var fade = GameObject.Find("Fade").GetComponent<Fade>();
		int frames = 0;
		// Frames are counted until fadeout is set, which happens about 2 s into the splash.
		for (; !Fade.fadeout; frames++) EngineHost.Step();
		Assert.Equal(2, frames * EngineHost.FrameTime, 1);
		// Alpha rises FrameTime / 1.5 per frame, 0.02 / 1.5 here, so a full fade takes 1.5 s.
		Assert.Equal(0.02f / 1.5f, fade.alpha, 4);
		for (int i = 0; i < 36; i++) {
			EngineHost.Step();
			fade.gameObject.SendMessage("OnGUI");
		}
		Assert.Equal(37 * 0.02f / 1.5f, fade.alpha, 4);
		// OnGUI draws the texture with the alpha formatted to two decimals.
		Assert.Contains("Texture  alpha " + fade.alpha.ToString("0.00"), EngineHost.Drawn);
		// 0.02 + 36 × 0.02 + 0.76 = 1.50 s after fadeout. The next step loads MainMenu, and alpha
		// then reads 1.
		EngineHost.Run(0.76f);
		Assert.Equal("Splash", Application.loadedLevelName);
		EngineHost.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, fade.alpha);
	}

	[Fact]
	public void LevelMenuSlidersSnapToWholeStepsAndSetTheSelectedCar()
	{
		EngineHost.Load("CarPhysics");
		// Mouse y counts from the bottom of the screen while GUI coordinates count from the top,
		// so positions are given as Screen.height minus the GUI y.
		EngineHost.SetMouse(260, Screen.height - 110, false, true);
		EngineHost.Step();
		Assert.Contains("Label 2", EngineHost.Drawn);
		EngineHost.SetMouse(195, Screen.height - 310, false, true);
		EngineHost.Step();
		// The slider value snaps to whole steps: x 195 gives car 3 and x 178 gives car 2.
		Assert.Equal(3, GameControlManager.SelectedCar);
		EngineHost.SetMouse(178, Screen.height - 310, false, true);
		EngineHost.Step();
		Assert.Equal(2, GameControlManager.SelectedCar);
	}

	[Theory]
	[InlineData(100, 375, "Level_1")]
	[InlineData(340, 500, "Level_9")]
	[InlineData(460, 500, "Level_10")]
	public void LevelMenuButtonsLoadTheirLevels(float x, float y, string level)
	{
		EngineHost.SetScreen(1280, 720);
		EngineHost.Load("CarPhysics");
		EngineHost.Builders.Clear();
		// Each click lands 50 right and 25 down from the button's GUI corner (x, y), with y
		// flipped to mouse coordinates.
		EngineHost.SetMouse(x + 50, Screen.height - y - 25, true);
		EngineHost.Step();
		Assert.Equal(level, Application.loadedLevelName);
	}
}
