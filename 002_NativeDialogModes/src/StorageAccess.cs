/*
 * Wraps PlayerPrefs in static getters and setters for gems, car health, upgrade values, mode
 * states, a level counter, and per-level and per-car times. Most keys come from Database
 * constants; the time and play-state keys are literal strings written here. Each getter goes
 * through PlayerPrefs' default, so a key never written returns 0, 0f or an empty string.
 */
using UnityEngine;

public class StorageAccess : MonoBehaviour {

	
	public static void SetGem(int Gem)
	{
		// Overwrites the total rather than adding to it. A caller that awards gems must read
		// GetGem first and pass the sum; for example, 40 held plus 5 won gives SetGem(45).
		PlayerPrefs.SetInt (Database.TotalGem, Gem);
	}
	
	public static int GetGem()
	{
		// Returns 0 until SetGem has stored a value.
		return PlayerPrefs.GetInt (Database.TotalGem);
	}
	
	
	public static void SetLevelClear(string keyVal, string text)
	{
		// The key is whatever the caller passes, so it shares one namespace with every other key
		// here; a key of "TotalGem" would overwrite the gem total.
		PlayerPrefs.SetString(keyVal, text);
	}
	
	public static string getLevelClear(string keyVal)
	{
		// An unset key gives an empty string, not null.
		return PlayerPrefs.GetString(keyVal);
	}
	
	
	
	//-------------------------------------------------------|
	// for HEALTH BAR This is the interface class	 		 |
	//-------------------------------------------------------|
	//-------------------------------------------------------|
	// Setting Health account for Car 1						 |
	//-------------------------------------------------------|
	public static void SetHealth_Car1(float Health)
	{
		// Each car's health has its own float key, Car1HealthPercentage through
		// Car5HealthPercentage, and the value is stored as given with no range check.
		PlayerPrefs.SetFloat (Database.Car1Health, Health);
	}
	
	//-------------------------------------------------------|
	// Getting Health account for Car 1						 |
	//-------------------------------------------------------|	
	public static float GetHealth_Car1()
	{
		// Returns 0 for a car whose health was never stored, so a caller that expects a full bar
		// on first play must set the value itself.
		return PlayerPrefs.GetFloat (Database.Car1Health);
	}
	
	//-------------------------------------------------------|
	// Setting Health account for Car 2						 |
	//-------------------------------------------------------|
	public static void SetHealth_Car2(float Health)
	{
		PlayerPrefs.SetFloat (Database.Car2Health, Health);
	}
	
	//-------------------------------------------------------|
	// Getting Health account for Car 2						 |
	//-------------------------------------------------------|	
	public static float GetHealth_Car2()
	{
		return PlayerPrefs.GetFloat (Database.Car2Health);
	}
	
	//-------------------------------------------------------|
	// Setting Health account for Car 3						 |
	//-------------------------------------------------------|
	public static void SetHealth_Car3(float Health)
	{
		PlayerPrefs.SetFloat (Database.Car3Health, Health);
	}
	
	//-------------------------------------------------------|
	// Getting Health account for Car 3						 |
	//-------------------------------------------------------|	
	public static float GetHealth_Car3()
	{
		return PlayerPrefs.GetFloat (Database.Car3Health);
	}
	
	//-------------------------------------------------------|
	// Setting Health account for Car 4						 |
	//-------------------------------------------------------|
	public static void SetHealth_Car4(float Health)
	{
		PlayerPrefs.SetFloat (Database.Car4Health, Health);
	}
	
	//-------------------------------------------------------|
	// Getting Health account for Car 4						 |
	//-------------------------------------------------------|
	public static float GetHealth_Car4()
	{
		return PlayerPrefs.GetFloat (Database.Car4Health);
	}
	
	//-------------------------------------------------------|
	// Setting Health account for Car 5						 |
	//-------------------------------------------------------|
	public static void SetHealth_Car5(float Health)
	{
		// The five health pairs differ only in their Database key; adding a sixth car would need
		// its own key constant and pair.
		PlayerPrefs.SetFloat (Database.Car5Health, Health);
	}
	
	//-------------------------------------------------------|
	// Getting Health account for Car 5						 |
	//-------------------------------------------------------|
	public static float GetHealth_Car5()
	{
		return PlayerPrefs.GetFloat (Database.Car5Health);
	}
	
	//-------------------------------------------------------|
	// For UPGRADE This is the interface class			   	 |
	//-------------------------------------------------------|
	
	//-------------------------------------------------------|
	// Setting Top Speed Upgrade account	  				 |
	//-------------------------------------------------------|	
	public static void SetTopSpeedUG(int UGval, string prefText)
	{
		// The value comes first and the key second, the reverse of PlayerPrefs.SetInt. Paired with
		// LevelNameSpeed(1), this stores the value under "SpeedUG2".
		PlayerPrefs.SetInt (prefText, UGval);
	}
	
	//-------------------------------------------------------|
	// Getting Top Speed Upgrade account	  				 |
	//-------------------------------------------------------|	
	public static int GetTopSpeedUG(string prefText)
	{
		// Yields 0 for a key never set.
		return PlayerPrefs.GetInt (prefText);
	}
	
	//-------------------------------------------------------|
	// Setting Handling Upgrade account	  					 |
	//-------------------------------------------------------|	
	public static void SetHandlingUG(int UGval, string prefText)
	{
		// Same body as SetTopSpeedUG; only the key passed in, such as one from LevelNameHandling,
		// separates handling from speed.
		PlayerPrefs.SetInt (prefText, UGval);
	}
	
	//-------------------------------------------------------|
	// Getting Handling Upgrade account	  					 |
	//-------------------------------------------------------|	
	public static int GetHandlingUG(string prefText)
	{
		return PlayerPrefs.GetInt (prefText);
	}
	
	//-------------------------------------------------------|
	// Setting Strength Upgrade account	  					 |
	//-------------------------------------------------------|	
	public static void SetStrengthUG(int UGval, string prefText)
	{
		PlayerPrefs.SetInt (prefText, UGval);
	}
	
	//-------------------------------------------------------|
	// Getting Strength Upgrade account	  					 |
	//-------------------------------------------------------|	
	public static int GetStrengthUG(string prefText)
	{
		// Returns 0 for any key never written.
		return PlayerPrefs.GetInt (prefText);
	}
	
	public static void SetLastScene(string text)
	{
		// Stores the given scene name under the LastScene key; GetLastScene returns an empty
		// string until this runs.
		PlayerPrefs.SetString(Database.LastSceneName, text);
	}
	
	public static string GetLastScene()
	{
		return PlayerPrefs.GetString(Database.LastSceneName);
	}
	
	
	public static void set_playing_game(int play_value)
	{
		// The key is a literal here, not a Database constant, so any other reader must use the
		// same spelling.
		PlayerPrefs.SetInt("desktop_parking_play_game", play_value);
	}
	
	
	public static int get_playing_game()
	{
		// Returns 0 when the value was never set.
		return PlayerPrefs.GetInt("desktop_parking_play_game");
	}
	
	public static void SetMode_Beginner(string val)
	{
		// Each mode has its own string key, and GetMode_Beginner and the other three getters
		// return an empty string until their setter runs.
		PlayerPrefs.SetString(Database.Mode_Beginner, val);
	}
	
	public static string GetMode_Beginner()
	{
		return PlayerPrefs.GetString(Database.Mode_Beginner);
	}

	public static void SetMode_Expert(string val)
	{
		PlayerPrefs.SetString(Database.Mode_Expert, val);
	}
	
	public static string GetMode_Expert()
	{
		return PlayerPrefs.GetString(Database.Mode_Expert);
	}

	public static void SetMode_GrandMaster(string val)
	{
		PlayerPrefs.SetString(Database.Mode_GrandMaster, val);
	}
	
	public static string GetMode_GrandMaster()
	{
		return PlayerPrefs.GetString(Database.Mode_GrandMaster);
	}
	
	public static void SetMode_Champion(string val)
	{
		PlayerPrefs.SetString(Database.Mode_Champion, val);
	}
	
	public static string GetMode_Champion()
	{
		return PlayerPrefs.GetString(Database.Mode_Champion);
	}
	
	public static void SetLevelCount(int val)
	{
		// Stored under DesktopParking_LevelCount through Database.LevelCounter; GetLevelCount
		// returns 0 before the first write.
		PlayerPrefs.SetInt(Database.LevelCounter, val);
	}
	
	public static int GetLevelCount()
	{
		return PlayerPrefs.GetInt(Database.LevelCounter);
	}
	
	public static string LevelNameSpeed(int Value)
	{
		// Starts empty, so an index outside 0 to 4 falls through the switch and returns an empty
		// string; for example, LevelNameSpeed(5) gives "".
		string returnVal = string.Empty;
		
		// Index 0 maps to suffix 1, so LevelNameSpeed(2) returns "SpeedUG3".
		switch(Value)
		{
			case 0:
				returnVal = Database.SpeedUG1;
				break;
			
			case 1:
				returnVal = Database.SpeedUG2;
				break;
			
			case 2:
				returnVal = Database.SpeedUG3;
				break;
			
			case 3:
				returnVal = Database.SpeedUG4;
				break;
				
			case 4:
				returnVal = Database.SpeedUG5;
				break;
		
		}
		
		return returnVal;
	}
	
	public static string LevelNameHandling(int Value)
	{
		// Same shape as LevelNameSpeed, mapping 0 to 4 onto HandlingUG1 to HandlingUG5.
		string returnVal = string.Empty;
		
		switch(Value)
		{
			case 0:
				returnVal = Database.HandlingUG1;
				break;
			
			case 1:
				returnVal = Database.HandlingUG2;
				break;
			
			case 2:
				returnVal = Database.HandlingUG3;
				break;
			
			case 3:
				returnVal = Database.HandlingUG4;
				break;
				
			case 4:
				returnVal = Database.HandlingUG5;
				break;
		
		}
		
		return returnVal;
	}
	
	public static string LevelNameStrength(int Value)
	{
		// Same shape again for StrengthUG1 to StrengthUG5, and out-of-range input also yields an
		// empty string.
		string returnVal = string.Empty;
		
		switch(Value)
		{
			case 0:
				returnVal = Database.StrengthUG1;
				break;
			
			case 1:
				returnVal = Database.StrengthUG2;
				break;
			
			case 2:
				returnVal = Database.StrengthUG3;
				break;
			
			case 3:
				returnVal = Database.StrengthUG4;
				break;
				
			case 4:
				returnVal = Database.StrengthUG5;
				break;
		
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Timer variable holder for storing the player time in each level
	/// </summary>
	public static int Get_level_time()
	{
		
		// Uses the bare "desktop" key, which is separate from the "desktop1" key used by
		// Get_level1_time, so these hold two distinct stored values.
		return PlayerPrefs.GetInt("desktop");	
	}
	
	public static void Set_leve_time(int l1)
	{
		// Takes an int, so any fractional time is dropped before it reaches this method.
		PlayerPrefs.SetInt("desktop",l1);
	}
	
	public static int Get_level1_time()
	{
		// Levels 1 to 20 each use "desktop" plus their number; level 7 reads "desktop7".
		return PlayerPrefs.GetInt("desktop1");

	}
	
	public static void Set_leve1_time(int l1)
	{
		// Overwrites the stored time every time. Keeping a best time needs the caller to compare
		// against Get_level1_time first.
		PlayerPrefs.SetInt("desktop1", l1);
	}
	
	public static int Get_level2_time()
	{
		return PlayerPrefs.GetInt("desktop2");

	}
	
	public static void Set_leve2_time(int l2)
	{
		PlayerPrefs.SetInt("desktop2",l2);
	}
	
	public static int Get_level3_time()
	{
		return PlayerPrefs.GetInt("desktop3");

	}
	
	public static void Set_leve3_time(int l3)
	{
		PlayerPrefs.SetInt("desktop3",l3);
	}
	
	public static int Get_level4_time()
	{
		return PlayerPrefs.GetInt("desktop4");

	}
	public static void Set_leve4_time(int l4)
	{
		PlayerPrefs.SetInt("desktop4",l4);
	}
	
	public static int Get_level5_time()
	{
		return PlayerPrefs.GetInt("desktop5");

	}
	
	public static void Set_leve5_time(int l5)
	{
		PlayerPrefs.SetInt("desktop5",l5);
	}
	
	public static int Get_level6_time()
	{
		return PlayerPrefs.GetInt("desktop6");

	}
	
	public static void Set_leve6_time(int l6)
	{
		PlayerPrefs.SetInt("desktop6",l6);
	}
	
	public static int Get_level7_time()
	{
		return PlayerPrefs.GetInt("desktop7");

	}
	
	public static void Set_leve7_time(int l7)
	{
		PlayerPrefs.SetInt("desktop7",l7);
	}
	
	public static int Get_level8_time()
	{
		return PlayerPrefs.GetInt("desktop8");

	}
	
	public static void Set_leve8_time(int l8)
	{

		PlayerPrefs.SetInt("desktop8",l8);
	}
	public static int Get_level9_time()
	{
		return PlayerPrefs.GetInt("desktop9");

	}
	
	public static void Set_leve9_time(int l9)
	{
		PlayerPrefs.SetInt("desktop9",l9);
	}
	
	public static int Get_level10_time()
	{
		return PlayerPrefs.GetInt("desktop10");

	}
	
	public static void Set_leve10_time(int l10)
	{
		PlayerPrefs.SetInt("desktop10",l10);
	}
	
	public static int Get_level11_time()
	{
		return PlayerPrefs.GetInt("desktop11");

	}
	
	public static void Set_leve11_time(int l11)
	{
		PlayerPrefs.SetInt("desktop11",l11);
	}
	
	public static int Get_level12_time()
	{
		return PlayerPrefs.GetInt("desktop12");

	}
	public static void Set_leve12_time(int l12)
	{
		PlayerPrefs.SetInt("desktop12",l12);
	}
	
	public static int Get_level13_time()
	{
		return PlayerPrefs.GetInt("desktop13");

	}
	
	public static void Set_leve13_time(int l13)
	{
		PlayerPrefs.SetInt("desktop13",l13);
	}
	
	public static int Get_level14_time()
	{
		return PlayerPrefs.GetInt("desktop14");

	}
	
	public static void Set_leve14_time(int l14)
	{
		PlayerPrefs.SetInt("desktop14",l14);
	}
	
	public static int Get_level15_time()
	{
		return PlayerPrefs.GetInt("desktop15");

	}
	
	public static void Set_leve15_time(int l15)
	{
		PlayerPrefs.SetInt("desktop15",l15);
	}
	
	public static int Get_level16_time()
	{
		return PlayerPrefs.GetInt("desktop16");

	}
	
	public static void Set_leve16_time(int l16)
	{
		PlayerPrefs.SetInt("desktop16",l16);
	}
	
	public static int Get_level17_time()
	{
		return PlayerPrefs.GetInt("desktop17");

	}
	
	public static void Set_leve17_time(int l17)
	{
		PlayerPrefs.SetInt("desktop17",l17);
	}
	
	public static int Get_level18_time()
	{
		return PlayerPrefs.GetInt("desktop18");

	}
	
	public static void Set_leve18_time(int l18)
	{
		PlayerPrefs.SetInt("desktop18",l18);
	}
	
	public static int Get_level19_time()
	{
		return PlayerPrefs.GetInt("desktop19");

	}
	
	public static void Set_leve19_time(int l19)
	{
		PlayerPrefs.SetInt("desktop19",l19);
	}
	
	public static int Get_level20_time()
	{
		return PlayerPrefs.GetInt("desktop20");

	}
	
	public static void Set_leve20_time(int l20)
	{
		// Level 20 is the last pair, matching the 20 entries of Database.LevelName.
		PlayerPrefs.SetInt("desktop20",l20);
	}

	public static int Get_car2_time()
	{
		// The car time pairs start at "car2"; there is no car1 getter or setter here.
		return PlayerPrefs.GetInt("car2");

	}
	
	public static void Set_car2_time(int c2){
		// Overwrites the stored value, as the level time setters do, and stores it as given.
		PlayerPrefs.SetInt("car2",c2);
	}

	public static int Get_car3_time()
	{
		return PlayerPrefs.GetInt("car3");

	}
	
	public static void Set_car3_time(int car3)
	{
		PlayerPrefs.SetInt("car3",car3);
	}

	public static int Get_car4_time()
	{
		return PlayerPrefs.GetInt("car4");

	}
	
	public static void Set_car4_time(int c4)
	{
		PlayerPrefs.SetInt("car4",c4);
	}

	public static int Get_car5_time()
	{
		return PlayerPrefs.GetInt("car5");

	}
	
	public static void Set_car5_time(int c5){
		PlayerPrefs.SetInt("car5",c5);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
