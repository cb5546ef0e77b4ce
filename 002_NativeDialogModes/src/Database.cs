/*
 * Holds the PlayerPrefs key names and static tables that the other scripts share, plus
 * process-wide values such as sfxEnable. Every member is static or constant, so no instance is
 * needed to read them; Start and Update do nothing.
 */
using UnityEngine;

public class Database : MonoBehaviour {

	/// <summary>
	/// Key for the gem total that StorageAccess.GetGem and SetGem read and write.
	/// </summary>
	public const string TotalGem = "TotalGem";
	public const string Car1Health = "Car1HealthPercentage";
	public const string Car2Health = "Car2HealthPercentage";
	public const string Car3Health = "Car3HealthPercentage";
	public const string Car4Health = "Car4HealthPercentage";
	public const string Car5Health = "Car5HealthPercentage";
	
	/// <summary>
	/// One upgrade key triple per slot. StorageAccess.LevelNameSpeed, LevelNameHandling and
	/// LevelNameStrength map indexes 0 to 4 onto suffixes 1 to 5.
	/// </summary>
	public const string SpeedUG1 = "SpeedUG1";
	public const string HandlingUG1 = "HandlingUG1";
	public const string StrengthUG1 = "StrengthUG1";
	
	public const string SpeedUG2 = "SpeedUG2";
	public const string HandlingUG2 = "HandlingUG2";
	public const string StrengthUG2 = "StrengthUG2";
	
	public const string SpeedUG3 = "SpeedUG3";
	public const string HandlingUG3 = "HandlingUG3";
	public const string StrengthUG3 = "StrengthUG3";
	
	public const string SpeedUG4 = "SpeedUG4";
	public const string HandlingUG4 = "HandlingUG4";
	public const string StrengthUG4 = "StrengthUG4";
	
	public const string SpeedUG5 = "SpeedUG5";
	public const string HandlingUG5 = "HandlingUG5";
	public const string StrengthUG5 = "StrengthUG5";

	public const string Mode_Beginner = "Mode_Beginner";
	public const string Mode_Expert = "Mode_Expert";
	public const string Mode_GrandMaster = "Mode_GrandMaster";
	public const string Mode_Champion = "Mode_Champion";

	public const string Mode1Star = "Mode_Beginner_Star";
	public const string Mode2Star = "Mode_Expert_Star";
	public const string Mode3Star = "Mode_GrandMaster_Star";
	public const string Mode4Star = "Mode_Champion_Star";

	public const string LevelCounter = "DesktopParking_LevelCount";
	
	public const string LastSceneName = "LastScene";
	
	/// <summary>
	/// Each table has five entries that line up with the five key triples, so index 2 goes with the
	/// keys ending in 3; for example, SpeedMax[2] is 6 next to SpeedUG3.
	/// </summary>
	public static int[] SpeedMax = new int[]
	{
		4,
		6,
		6,
		10,
		12
	
	};
	
	public static int[] HandlingMax = new int[]
	{
		4,
		6,
		8,
		10,
		12
	
	};
	
	
	public static int[] StrengthMax = new int[]
	{
		6,
		6,
		8,
		10,
		12
	
	};

	
	/// <summary>
	/// Uses the same five-slot indexing as the tables above; at index 3 all three gem tables hold
	/// 20.
	/// </summary>
	public static int[] SpeedGemValue = new int[]
	{
		5,
		8,
		10,
		20,
		25
	
	};
	
	public static int[] HandlingGemValue = new int[]
	{
		5,
		8,
		10,
		20,
		25
	
	};
	
	
	public static int[] StrengthGemValue = new int[]
	{
		5,
		8,
		10,
		20,
		25
	
	};
	
	/// <summary>
	/// Index 0 is "Level_1", so level number n sits at index n - 1.
	/// </summary>
	public static string[] LevelName = new string[]
	{
		"Level_1",
		"Level_2",
		"Level_3",
		"Level_4",
		"Level_5",
		"Level_6",
		"Level_7",
		"Level_8",
		"Level_9",
		"Level_10",
		"Level_11",
		"Level_12",
		"Level_13",
		"Level_14",
		"Level_15",
		"Level_16",
		"Level_17",
		"Level_18",
		"Level_19",
		"Level_20"
	};
	
	public static string LevelCoin;
	
	
	public static int FreeGem = 0;
	public static int LevelGem = 0;
	
	public const string PLAYER_PREFS_MUSIC_SETTINGS = "music_settings";
	public const string PLAYER_PREFS_SFX_SETTINGS = "sfx_settings";

	/// <summary>
	/// CarSound.Start and CollisionSound.Start set this from the sfx_settings preference, and both
	/// read it each frame to decide muting or playback.
	/// </summary>
	public static bool sfxEnable;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
