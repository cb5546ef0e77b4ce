/*
 * Drives the game through the engine loop one frame at a time. It loads the first scene, then
 * waits on conditions or runs fixed spans of time. Input it can't simulate is injected by hand:
 * touches, mouse presses and the trigger or collision messages a physics step would send. After
 * each step it prints what the game's static state and components now hold. Each step depends on
 * the scene the previous one left loaded.
 */
extern alias Part001;
using System;
using UnityEngine;
using AICar = Part001::waypoint;

// Plays the game as the engine would, from its first scene through one parked level, and prints what
// the game's own classes computed at each step.
EngineHost.Reset();
// Reset empties EngineHost.Scenes and Builders, so scenes must be installed after it; Load then
// finds the "Splash" builder by name.
Scenes.Install();
EngineHost.Load("Splash");

// Splash: the animation plays for its length, then Fade fades out and MainMenu loads 1.5 s later.
var fade = GameObject.Find("Fade").GetComponent<Fade>();
// Until steps frames and stops at 60 seconds, so a condition that never holds returns about 60
// rather than hanging.
float ended = Until(() => Fade.fadeout);
Console.WriteLine($"Splash: animation ended at {ended:0.00} s, Fade.fadeout = {Fade.fadeout}");
// A level requested during a frame loads at that frame's end. The old scene is only marked
// destroyed, so fade can still be read afterwards.
float loaded = Until(() => Application.loadedLevelName != "Splash");
Console.WriteLine($"Splash: \"{Application.loadedLevelName}\" loaded {loaded:0.00} s later, Fade alpha {fade.alpha:0.00}");

// MainMenu: the menu wrote the first-launch upgrade levels; the AI car drives its waypoints.
Console.WriteLine($"MainMenu: first launch, speed level of car 1 = {StorageAccess.GetTopSpeedUG(Database.SpeedUG1)}, gems = {StorageAccess.GetGem()}");
var car = GameObject.Find("AI_Car");
var waypoints = car.GetComponent<AICar>().waypoints;
// Run rounds seconds to whole frames: 0.5 / 0.02 gives 25 frames.
EngineHost.Run(0.5f);
Console.WriteLine($"MainMenu: AI car accelerates to {car.transform.position} heading for {waypoints[0].name} at {waypoints[0].position}");
// Nothing moves bodies into triggers, so the run waits until the car is near the waypoint and then
// sends the trigger message itself.
Until(() => Vector3.Distance(car.transform.position, waypoints[0].position) < 1.5f);
car.SendMessage("OnTriggerEnter", null);
// Two half-second windows: the first shows how far the car slows, the second that it has stopped.
Vector3 before = car.transform.position;
EngineHost.Run(0.5f);
Vector3 stopped = car.transform.position;
EngineHost.Run(0.5f);
Console.WriteLine($"MainMenu: trigger at {waypoints[0].name}: slowed {Vector3.Distance(before, stopped):0.00} units, then stood still ({Vector3.Distance(stopped, car.transform.position):0.00})");
EngineHost.Run(1f);
Console.WriteLine($"MainMenu: moves on towards {waypoints[1].name}, now at {car.transform.position}");
var bomb = GameObject.Find("Bomb");
// The Collision is built with no contact points, so its contacts array is empty.
car.SendMessage("OnCollisionEnter", new Collision(bomb));
// Destroys queued during a frame apply at its end, so one Step is needed before Find stops seeing
// the bomb.
EngineHost.Step();
var blast = GameObject.Find("BombBlast(Clone)");
Console.WriteLine($"MainMenu: bomb hit, blast at {blast.transform.position} scale {blast.transform.localScale}, bomb destroyed: {!GameObject.Find("Bomb")}");
EngineHost.Run(3f);
var newBomb = GameObject.Find("Bomb(Clone)");
var newCar = GameObject.Find("CarWaypoint(Clone)");
Console.WriteLine($"MainMenu: old car destroyed: {!car}; 3 s later {newBomb.name} at {newBomb.transform.position} scale {newBomb.transform.localScale.x}, {newCar.name} at {newCar.transform.position}");

// The car screen, as its button opens it; an arrow tap to car 3 (index 2) sets the arrow flags.
ModeSelectionManager.ModeSelectionActive = false;
// The flags are set directly, as the car screen's button would set them; the Step lets the menu
// react before the arrow flags follow.
ModeSelectionManager.CarSelectionActive = true;
EngineHost.Step();
ModeSelectionManager.CarSelectionScreenValue = 2;
ModeSelectionManager.SwipeCar = true;
ModeSelectionManager.changeCar = false;
ModeSelectionManager.is_car_left_right_clicked = true;
EngineHost.Run(1.2f);
var menu = GameObject.Find("ModeSelectionManager").GetComponent<ModeSelectionManager>();
Console.WriteLine($"MainMenu: car screen, arrow to car 3: Car3 shown {menu.Car3.activeSelf}, SelectedCar {GameControlManager.SelectedCar}");

// The level menu scene: its car slider (GUI rect 120,305 100x30, 0 to 4) is moved to that car, then
// its "Level 1" button (GUI rect 100,375 100x50) is clicked; the mouse has y up.
EngineHost.Load("CarPhysics");
// The mouse has y up, so this is GUI point (170, 320): the middle of the 120 to 220 slider, which
// is 2 on its 0 to 4 range. Held but not pressed acts as a drag.
EngineHost.SetMouse(170, Screen.height - 320, false, true);
EngineHost.Step();
Console.WriteLine($"CarPhysics: car slider moved, SelectedCar {GameControlManager.SelectedCar}");
// GUI point (150, 400) lies inside the button's 375 to 425 band. Pressed lasts one frame, so one
// Step makes one click.
EngineHost.SetMouse(150, Screen.height - 400, true);
EngineHost.Step();
Console.WriteLine($"CarPhysics: clicked \"Level 1\", loaded \"{Application.loadedLevelName}\"");

// Level_1: the selected car spawns at LevelManager's pose for LevelCount 0.
EngineHost.Step(2);
var player = GameControlManager.CurrentCar;
var control = player.GetComponent<PLayerCarControl>();
Console.WriteLine($"Level_1: {player.name} spawned at {player.transform.position} (LevelManager {LevelManager.CarPosition[LevelCounter.LevelCount]}), top speed {PLayerCarControl.PlayerCarTopSpeed}, torque {PLayerCarControl.EngineTorque}");

var wheel = GameObject.Find("SteeringWheel").GetComponent<SteeringWheel>();
// The wheel's centre in touch coordinates, with y flipped back to count up. At 800x480 the wheel
// rect is (20, 180, 280, 280), so the pivot is (160, 160).
Vector2 pivot = new Vector2(wheel.rect.x + wheel.rect.width / 2, Screen.height - (wheel.rect.y + wheel.rect.height / 2));
Touch Finger(int id, float x, float y, TouchPhase phase) => new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
// Finger 1 starts 100 pixels right of the pivot, at angle 0, inside the wheel's touch rect. Finger
// 0 lies outside that rect.
EngineHost.SetTouches(Finger(0, 700, 80, TouchPhase.Began), Finger(1, pivot.x + 100, pivot.y, TouchPhase.Began));
EngineHost.Step();
// After the y flip, the -15.64 offset becomes +15.64, an Atan2 angle near 9 degrees. At factor 1
// that turns finalangle by 90. The second frame adds nothing, because the baseline already moved.
EngineHost.SetTouches(Finger(0, 700, 80, TouchPhase.Stationary), Finger(1, pivot.x + 98.77f, pivot.y - 15.64f, TouchPhase.Moved));
EngineHost.Step(2);
Console.WriteLine($"Level_1: Up held, moveCar {TouchControl.moveCar}, rear motor torque {control.RearLeftWheel.motorTorque}; wheel dragged 9 degrees, finalangle {wheel.finalangle:0}, steer angle {control.FrontLeftWheel.steerAngle:0.00}");

// Wheel rpm is set here because no wheel is simulated.
foreach (var w in new[] { control.FrontLeftWheel, control.FrontRightWheel, control.RearLeftWheel, control.RearRightWheel }) w.rpm = 900;
int gear = control.CurrentGear;
EngineHost.Step();
Console.WriteLine($"Level_1: wheels at 900 rpm, gear {gear} -> {control.CurrentGear}, engine pitch {player.GetComponent<AudioSource>().pitch}");
// With no arguments, SetTouches lifts every finger.
EngineHost.SetTouches();

// The torque is saved before the hit so the printed line can show the change.
float torque = PLayerCarControl.EngineTorque;
player.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Bomb")));
EngineHost.Step(2);
Console.WriteLine($"Level_1: bomb hit, damage {GameControlManager.damageControl_PlayerCar}, health bar {GameObject.Find("HealthPercentText").GetComponent<tk2dTextMesh>().text}, torque {torque} -> {PLayerCarControl.EngineTorque}");

player.SendMessage("OnTriggerEnter", GameObject.Find("Gem").GetComponent<Collider>());
EngineHost.Step();
Console.WriteLine($"Level_1: gem collected, gems text {GameObject.Find("TotalGems").GetComponent<tk2dTextMesh>().text}");

var zone = GameObject.Find("ParkingZone");
zone.SendMessage("OnTriggerEnter", player.transform.FindChild("FrontBumper").GetComponent<Collider>());
zone.SendMessage("OnTriggerEnter", player.transform.FindChild("RearBumper").GetComponent<Collider>());
EngineHost.Step();
var manager = GameObject.Find("GameControlManager").GetComponent<GameControlManager>();
Console.WriteLine($"Level_1: parked, cleared {GameControlManager.isLevelCleared}, clear screen shown {manager.LevelClearScreen.activeSelf}, win clip played {EngineHost.Played.Contains("Win")}, badge sprite {manager.WinAciveMent.GetComponent<tk2dSprite>().spriteId}, stored completion for level 0 = {StorageAccess.Get_level_time()}");
// The loop logs exceptions from messages and coroutines and keeps going, so every line can print
// while scripts have failed.
Console.WriteLine(EngineHost.Errors.Count == 0 ? "No script errors." : $"{EngineHost.Errors.Count} script errors.");

// Steps frames until the condition holds and returns the seconds that took.
static float Until(Func<bool> condition)
{
	float seconds = 0;
	// Counts FrameTime per frame, unscaled by Time.timeScale. A condition that already holds
	// returns 0 without stepping.
	for (; !condition() && seconds < 60; seconds += EngineHost.FrameTime) EngineHost.Step();
	return seconds;
}
