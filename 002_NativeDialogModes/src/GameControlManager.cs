/*
 * Runs the state of a single level. Start resets the shared static flags, whose values would
 * otherwise carry over from a previous scene, and loads the saved gem total and audio settings.
 * Each Update then turns those flags into screen changes: the pause, clear, failed and
 * congratulation screens, the upgrade prompt and the ad prefab. It also recomputes the gem totals,
 * detects a car stuck in the air, and records cleared levels through StorageAccess. Other scripts,
 * such as DamageBar, communicate by setting these static fields; for example,
 * damageControl_PlayerCar and isLevelFailed link damage to failure. When isLevelChange is raised,
 * ChangeLevel loads the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameControlManager  : MonoBehaviour 
{
	//Parameter for Collision Detection
	public static bool isReverse;
	public static bool playerCarFrontBumperInside ;	
	public static bool playerCarRearBumperInside ;	
	public static bool AICarFrontBumperInside;		
	public static bool AICarRearBumperInside;		
	public static bool AICarParked;					
	/// <summary>
	/// Damage counter that DamageBar divides by Strength to size the bar and compares against its
	/// Limit. It is reset to 0 in Start and by a repair purchase.
	/// </summary>
	public static int damageControl_PlayerCar;		
	public static bool PlayerCar_Fall;				
	public static Vector3 PlayerCar_savedPosition ;		
	public static Vector3 PlayerCar_savedRotation ;	
	public static bool PlayerCar_IsGrounded;
	public static int TotalCoinCollect;				//totalcoin collected 
	public static int total_coin_collected;			//for gems display/ they wilk be stored in storage_access_script or in database when the car is repaired/upgrade and while storing it will be decrease by the amount of gem
	public static int LevelCoinCollect;				//only for the display of gemes in that particular level so that we cant add level coin collected to total coin collected or by some other mathematical method
	public static int CoinToStore;					// will save in storage scripts when car is repaired and also when buying the cars and modes
	public static bool isRegenerate;
	public static bool isStucked;

	public static int SelectedCar;					//Play Mode selected
	public static bool isLevelStart;				//Pause
	public static bool isPause;						//Pause
	public static bool isSettings;					//Pause

	//GameObject Reference for Screens
	public GameObject UpgradeCarPrompt;
	/// <summary>
	/// Mirrored onto UpgradeCarPrompt on every frame, but only when that object is assigned.
	/// </summary>
	public static bool ShowUpgradePrompt = false;
	public GameObject PauseScreen;					
	public GameObject LevelClearScreen;							
	public GameObject CongratulationScreen;
	public GameObject LevelFailedScreen;						

	public static bool isLevelCleared;				//Level Cleared
	public static bool isLevelFailed;				//Level Failed

	public GameObject CarControl;					//Enable Disable Steering Buttons
	private bool isActive;							//Enable Disable Steering Buttons

	public GameObject WinAciveMent;					//Badges
	public GameObject TotalGems;					//Gems
	public GameObject GamePlayHUD;

	public static bool isLevelChange;				//Change Level After Completion

	/// <summary>
	/// Filled in Start with CarControl and all of its descendants. GetComponentsInChildren includes
	/// the root object, so the whole control group is switched on and off together.
	/// </summary>
	private List<GameObject> CarControlList = new List<GameObject>();	//For Enabling Disable Steering COntrols

	public AudioClip winClip;
	public AudioClip failClip;
	/// <summary>
	/// Shared by the win and fail paths, so at most one result clip plays per scene load.
	/// </summary>
	private bool hasPlayedClip;

	public static GameObject CurrentCar;

	public GameObject revmob_object;
	/// <summary>
	/// Ensures that the ad prefab is instantiated only once, when the level first ends.
	/// </summary>
	private bool is_revmob_activated;

	/// <summary>
	/// Guards the cleared-level save so that it is written once, even though isLevelCleared stays
	/// true across many frames.
	/// </summary>
	public bool clear_level = true;

	/// <summary>
	/// Stuck detection: counter counts frames, and it is zeroed whenever the car is grounded or
	/// when startCounting is raised at the start of an airborne stretch.
	/// </summary>
	bool startCounting;
	int counter;	
	int counter1;
	int counter2;
	public static  bool hasJumped;


	/// <summary>
	/// Static fields keep their values across scene loads, so every shared flag is reset here
	/// before the level starts.
	/// </summary>
	void Start()
	{
		ShowUpgradePrompt = false;
		is_revmob_activated = true;
		total_coin_collected			= 0;
		CoinToStore						= 0;
		if(PlayerPrefs.HasKey(Database.TotalGem))
		{
			TotalCoinCollect 			=  StorageAccess.GetGem();

		}
		else
		{
			TotalCoinCollect 			=  0;
		}
		
		isLevelCleared					=  false;		
		isLevelFailed					=  false;		
		isReverse						=  false;		
		playerCarFrontBumperInside		=  false;		
		playerCarRearBumperInside		=  false;		
		AICarFrontBumperInside			=  false;		
		AICarRearBumperInside			=  false;		
		AICarParked						=  false;		
		damageControl_PlayerCar			=  0;			
		PlayerCar_Fall					=  false;		
		PlayerCar_IsGrounded			=  false;
		isRegenerate					=  true;		
		isStucked						=  false;		

		LevelCoinCollect				=  0;
		isLevelStart					=  false;
		isPause 						=  false;
		// Starting with true makes the first pause refresh the sound and music buttons.
		isSettings						=  true;
		
	
		isActive						=  false;
		isLevelChange					=  false;

		//*	for enabling and disabling car steering and collecting them into array
		Transform[] objects = CarControl.GetComponentsInChildren<Transform>();		//Deactivation of the objects
		foreach (Transform i in objects)
		{
			CarControlList.Add(i.gameObject);
		}
		// The stored setting is a string: a missing key counts as "true", and any value other than
		// "true" mutes the camera audio.
		AudioSource cameraSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		string value = PlayerPrefs.GetString(Database.PLAYER_PREFS_MUSIC_SETTINGS,"true");
		if(value.Equals("true"))
		{
			cameraSource.mute = false;
		}
		else
		{
			cameraSource.mute = true;
		}
		string value_sfx = PlayerPrefs.GetString(Database.PLAYER_PREFS_SFX_SETTINGS,"true");
		if(value_sfx.Equals("true"))
		{
			Database.sfxEnable = true;
		}
		else
		{
			Database.sfxEnable = false;
		}
	}
	void Update()
	{
		if(UpgradeCarPrompt != null )
		{
			if(ShowUpgradePrompt)
				UpgradeCarPrompt.SetActive(true);
			else
				UpgradeCarPrompt.SetActive(false);
		}

		if(isLevelCleared || isLevelFailed)
		{
			if(is_revmob_activated)
			{
				Instantiate(revmob_object,new Vector3(0f,0f,0f),Quaternion.identity);
				is_revmob_activated = false;
			}
		}

		// While play is running, removes an ad clone left in the scene, found by the name Unity
		// gives instantiated copies.
		if(!isPause && !isLevelCleared && !isLevelFailed && revmob_object)
		{
			Destroy(GameObject.Find("revmob prefab(Clone)"));
		}

		// Recomputed every frame, so writes to it elsewhere last only until the next Update; for
		// example, 50 saved and 20 collected gives 70.
		total_coin_collected =     TotalCoinCollect + LevelCoinCollect ;

		counter ++;
		if(startCounting)
		{
			startCounting = false;
			counter =   0;
		}
		if(PlayerCar_IsGrounded)
		{
			counter = 0;				
		}
		
		// hasJumped is cleared on the first slow airborne frame, where the squared speed is below
		// 2 (speed below about 1.41), so this block runs once per jump. From then on, the airborne
		// branch below keeps the count.
		if(hasJumped)
		{
			if(CurrentCar.rigidbody.velocity.sqrMagnitude < 2 && !PlayerCar_IsGrounded)
			{
				hasJumped = false;
				counter1 ++;
				if(counter1 == 1)
				{
					startCounting = true;
				}				
				
				if(counter > 200)
				{
					if(!PlayerCar_IsGrounded)
					{
						if(CurrentCar.rigidbody.velocity.sqrMagnitude < 2 )
						isStucked = true;
					}
					counter1 = 0;	
					
				}	
				
			}
		}
		else
		{
			if(!PlayerCar_IsGrounded)
			{
				// On the first airborne frame, counter2 reaches 1 and raises startCounting, which
				// zeros counter on the next frame. After more than 200 further airborne frames,
				// isStucked is set, and resetting counter2 starts the same cycle again.
				counter2 ++;
				if(counter2 == 1)
				{
					startCounting = true;
				}	
				if(counter > 200)
				{
					if(!PlayerCar_IsGrounded)
					{
						isStucked = true;
					}
					counter2 = 0;
				}
			}				
		}
		
		CoinToStore		=	TotalCoinCollect + LevelCoinCollect ;	
		TotalGems.GetComponent<tk2dTextMesh>().text = (TotalCoinCollect + LevelCoinCollect).ToString();
		
		// The level counts as cleared once both of the player car's bumper triggers report that
		// they are inside.
		if(playerCarFrontBumperInside == true && playerCarRearBumperInside == true && isLevelCleared == false)		//forLevelClear
		{
			isLevelCleared = true;
			
		}
		//code to enable disble pause screen == using bool is pause condition
		if(isPause == true)
		{
			// A timeScale of 0 freezes physics and time-scaled motion, but Update keeps running,
			// so this block repeats on every paused frame.
			Time.timeScale = 0;
			PauseScreen.SetActive(true);
			//disable any car control functioning
			foreach(GameObject i in CarControlList)
			{
				i.SetActive(false);
			}

			// The sound buttons are refreshed once per pause; isSettings is set back to true when
			// play resumes.
			if(isSettings)
			{
				setSoundButtonUI();
				isSettings = false;
			}
		}
		else if(isPause == false)
		{
			Time.timeScale = 1;
			PauseScreen.SetActive(false);
			foreach(GameObject i in CarControlList)
			{
				i.SetActive(true);
			}
			isSettings = true;
		}
		
		if(isLevelCleared == true)
		{
			if(clear_level)
			{
				Debug.Log(LevelCounter.LevelCount);
				// Each LevelCount from 0 to 20 marks its own level as cleared with a value of 1.
				// Any other count records nothing.
				if(LevelCounter.LevelCount == 0)
				{
					StorageAccess.Set_leve_time(1);
				}
				if(LevelCounter.LevelCount == 1)
				{
					StorageAccess.Set_leve1_time(1);
				}
				if(LevelCounter.LevelCount == 2)
				{
					StorageAccess.Set_leve2_time(1);
				}
				if(LevelCounter.LevelCount == 3)
				{
					StorageAccess.Set_leve3_time(1);
				}
				if(LevelCounter.LevelCount == 4)
				{
					StorageAccess.Set_leve4_time(1);
				}
				if(LevelCounter.LevelCount == 5)
				{
					StorageAccess.Set_leve5_time(1);
				}
				if(LevelCounter.LevelCount == 6)
				{
					StorageAccess.Set_leve6_time(1);
				}
				if(LevelCounter.LevelCount == 0)
				{
					StorageAccess.Set_leve_time(1);
				}
				if(LevelCounter.LevelCount == 7)
				{
					StorageAccess.Set_leve7_time(1);
				}
				if(LevelCounter.LevelCount == 8)
				{
					StorageAccess.Set_leve8_time(1);
				}
				if(LevelCounter.LevelCount == 9)
				{
					StorageAccess.Set_leve9_time(1);
				}
				if(LevelCounter.LevelCount == 10)
				{
					StorageAccess.Set_leve10_time(1);
				}
				if(LevelCounter.LevelCount == 11)
				{
					StorageAccess.Set_leve11_time(1);
				}
				if(LevelCounter.LevelCount == 12)
				{
					StorageAccess.Set_leve12_time(1);
				}
				if(LevelCounter.LevelCount == 13)
				{
					StorageAccess.Set_leve13_time(1);
				}
				if(LevelCounter.LevelCount == 14)
				{
					StorageAccess.Set_leve14_time(1);
				}
				if(LevelCounter.LevelCount == 15)
				{
					StorageAccess.Set_leve15_time(1);
				}
				if(LevelCounter.LevelCount == 16)
				{
					StorageAccess.Set_leve16_time(1);
				}
				if(LevelCounter.LevelCount == 17)
				{
					StorageAccess.Set_leve17_time(1);
				}
				if(LevelCounter.LevelCount == 18)
				{
					StorageAccess.Set_leve18_time(1);
				}
				if(LevelCounter.LevelCount == 19)
				{
					StorageAccess.Set_leve19_time(1);
				}
				if(LevelCounter.LevelCount == 20)
				{
					StorageAccess.Set_leve20_time(1);
				}
				clear_level = false;
			}
			GamePlayHUD.SetActive(false);
			// LevelCount 19 shows the congratulation screen instead of the clear screen, and no
			// win clip plays in that case.
			if(LevelCounter.LevelCount != 19)
			{
				LevelClearScreen.SetActive(true);		//levelSuccessScreen
				if(!hasPlayedClip && Database.sfxEnable)
				{
					hasPlayedClip = true;
					AudioSource.PlayClipAtPoint(winClip, LevelClearScreen.transform.position);
				}
			}
			else if(LevelCounter.LevelCount == 19)
			{
				CongratulationScreen.SetActive(true);		//levelSuccessScreen
			}
			
			
			
			// Runs on every cleared frame; the badge depends on the number in the scene name, not
			// on LevelCount.
			Level_BadgeSystem(LevelNumber());
			
			
			PauseScreen.SetActive(false);
			foreach(GameObject i in CarControlList)//Deactivation of the objects
			{
				i.SetActive(false);
			}
		}
		else if(isLevelCleared == false)
		{
			LevelClearScreen.SetActive(false);
		}
		
		// Failure turns off car input and camera follow. The else branch turns them back on every
		// frame while the level has not failed.
		if(isLevelFailed == true)
		{
			//*	Disable the car steering buttons
			GetComponent<InitPlayerCar>().enabled = false;
			//*	Disable the car camera follow
			Camera.main.GetComponent<SmoothFollowCSharp>().enabled = false;
			
			GamePlayHUD.SetActive(false);
			LevelFailedScreen.SetActive(true);
			if(!hasPlayedClip && Database.sfxEnable)
			{
				hasPlayedClip = true;
				AudioSource.PlayClipAtPoint(failClip, LevelFailedScreen.transform.position);
			}
			//disable any car control functioning
			foreach(GameObject i in CarControlList)//Deactivation of the objects
			{
				i.SetActive(false);
			}
		}
		else
		{
			LevelFailedScreen.SetActive(false);
			GetComponent<InitPlayerCar>().enabled = true;
			Camera.main.GetComponent<SmoothFollowCSharp>().enabled = true;
		}
		
		ChangeLevel();
		#region Accessing Stored data to show gems
		// hide the gems of a level that has already been cleared
		if(LevelCounter.LevelCount == 0)
		{
			// GameObject.Find returns only active objects, so once "Gems" is deactivated, later
			// frames find nothing and skip this block.
			if(StorageAccess.Get_level_time() == 1 && GameObject.Find("Gems"))
			{
				GameObject objects = GameObject.Find("Gems");
				objects.SetActive(false);
				
			}
		}
		if(LevelCounter.LevelCount == 1)
		{
			if(StorageAccess.Get_level1_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects1 = GameObject.Find("Gems");
					objects1.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 2)
		{
			if(StorageAccess.Get_level2_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects2 = GameObject.Find("Gems");
					objects2.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 3)
		{
			if(StorageAccess.Get_level3_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects3 = GameObject.Find("Gems");
					objects3.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 4)
		{
			if(StorageAccess.Get_level4_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects4 = GameObject.Find("Gems");
					objects4.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 5)
		{
			if(StorageAccess.Get_level5_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects5 = GameObject.Find("Gems");
					objects5.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 6)
		{
			if(StorageAccess.Get_level6_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects6 = GameObject.Find("Gems");
					objects6.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 7)
		{
			if(StorageAccess.Get_level7_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects7 = GameObject.Find("Gems");
					objects7.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 8)
		{
			if(StorageAccess.Get_level8_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects8 = GameObject.Find("Gems");
					objects8.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 9)
		{
			if(StorageAccess.Get_level9_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects9 = GameObject.Find("Gems");
					objects9.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 10)
		{
			if(StorageAccess.Get_level10_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects10 = GameObject.Find("Gems");
					objects10.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 11)
		{
			if(StorageAccess.Get_level11_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects11 = GameObject.Find("Gems");
					objects11.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 12)
		{
			if(StorageAccess.Get_level12_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects12 = GameObject.Find("Gems");
					objects12.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 13)
		{
			if(StorageAccess.Get_level13_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects13 = GameObject.Find("Gems");
					objects13.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 14)
		{
			if(StorageAccess.Get_level14_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects14 = GameObject.Find("Gems");
					objects14.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 15)
		{
			if(StorageAccess.Get_level15_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects15 = GameObject.Find("Gems");
					objects15.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 16)
		{
			if(StorageAccess.Get_level16_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects16 = GameObject.Find("Gems");
					objects16.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 17)
		{
			if(StorageAccess.Get_level17_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects17 = GameObject.Find("Gems");
					objects17.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 18)
		{
			if(StorageAccess.Get_level18_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects18 = GameObject.Find("Gems");
					objects18.SetActive(false);
				}
			}
		}
		if(LevelCounter.LevelCount == 19)
		{
			if(StorageAccess.Get_level19_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects19 = GameObject.Find("Gems");
					objects19.SetActive(false);
				}
			}
		}
		
		if(LevelCounter.LevelCount == 20)
		{
			if(StorageAccess.Get_level20_time() == 1)
			{
				if(GameObject.Find("Gems"))
				{
					GameObject objects20 = GameObject.Find("Gems");
					objects20.SetActive(false);
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Called only while paused, after PauseScreen is set active; each button is located by name
	/// and given one of two sprite ids according to the stored setting.
	/// </summary>
	void setSoundButtonUI()
	{
		//sound
		GameObject soundbutton = GameObject.Find("Button_Sound");
		string sfx = PlayerPrefs.GetString(Database.PLAYER_PREFS_SFX_SETTINGS,"true");
		if(sfx.Equals("true"))
		{
			soundbutton.GetComponent<tk2dSprite>().spriteId = 16;
		}
		else
		{
			soundbutton.GetComponent<tk2dSprite>().spriteId = 15;
		}
		
		//music
		GameObject musicbutton = GameObject.Find("Button_Music");
		string music = PlayerPrefs.GetString(Database.PLAYER_PREFS_MUSIC_SETTINGS,"true");
		if(music.Equals("true"))
		{
			musicbutton.GetComponent<tk2dSprite>().spriteId = 11;
		}
		else
		{
			musicbutton.GetComponent<tk2dSprite>().spriteId = 10;
		}
	}
	
	void OnGUI () 
	{
	}
	
	/// <summary>
	/// Maps LevelCount to a scene: 0 and 1 load Level_1, 2 to 7 load Level_3, 8 to 13 load Level_9,
	/// 14 and above load Level_15, and negative values fall back to Level_1. For example, 5 loads
	/// Level_3. The cleared flag is dropped before loading.
	/// </summary>
	void ChangeLevel()
	{
		if(isLevelChange)
		{
			isLevelCleared = false;
			isLevelChange = false;
			string nextLevelName = "Level_1";
			int next = LevelCounter.LevelCount;
			if(next > 0 && next < 2)
			{
				nextLevelName = "Level_1";
			}
			else if(next > 1 && next < 8)
			{
				nextLevelName = "Level_3";
			}
			else if(next > 7 && next < 14)
			{
				nextLevelName = "Level_9";
			}
			else if(next > 13)
			{
				nextLevelName = "Level_15";
			}
			
	Application.LoadLevel(nextLevelName);
		}
	}

	/// <summary>
	/// Substring(6) skips the six characters of "Level_", so "Level_9" gives 9. A shorter name
	/// makes Substring throw, and a non-numeric rest makes int.Parse throw.
	/// </summary>
	int LevelNumber()
	{	
		//Level_number for Badges where Badges will be awarded according to level completeds
		string  levelnumber	=	Application.loadedLevelName;						//THIS THIS THIS works similar to unity_object.name
		//Take the characters after "Level_", i.e 6 in this scenario "Level_6"
		string  value1 		=	levelnumber.Substring(6);							//because first character starts from 0
		return     int.Parse(value1);
	}
	/// <summary>
	/// The bands begin at the scene numbers that ChangeLevel loads (1, 3, 9 and 15). A value
	/// outside 1 to 20 leaves the badge sprite unchanged.
	/// </summary>
	void Level_BadgeSystem(int value)									    //No Star Badge Logic
	{
		if(value >= 1 && value <=2)											//Bronze
		{
			WinAciveMent.GetComponent<tk2dSprite>().spriteId  =  2;
				
		}	
		else if(value >= 3 && value <=8)
		{
			WinAciveMent.GetComponent<tk2dSprite>().spriteId  =  1;				//Silver
		}	
		else 	if(value >= 9 && value <=14)
		{
			WinAciveMent.GetComponent<tk2dSprite>().spriteId  =  3;				//Gold
		}	
		else if(value >= 15 && value <= 20)
		{
			WinAciveMent.GetComponent<tk2dSprite>().spriteId  =  8;				//Platinum
		}
	}
	void Level_StarLogic()
	{
	}
	
	
}
