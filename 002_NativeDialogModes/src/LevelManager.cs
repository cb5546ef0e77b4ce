using UnityEngine;

/// <summary>
/// The player car's start pose for each LevelCounter.LevelCount, 0 to 20: a world position and an
/// Euler rotation in degrees. InitPlayerCar spawns the car there when a level starts.
/// </summary>
public class LevelManager
{
	public static Vector3[] CarPosition = new Vector3[21];
	public static Vector3[] CarRotation = new Vector3[21];
}
