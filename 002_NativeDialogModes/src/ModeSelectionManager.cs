/*
 * Drives a menu scene with three screens (mode selection, car selection and a gem store), picked
 * each frame from the static flags ModeSelectionActive, CarSelectionActive and GemsStoreActive.
 * Awake seeds missing saved values through setAllKeyInit. Start loads the five car health values
 * and resets the shared flags. Update then redraws the scene from those flags and from
 * StorageAccess: screen visibility, lock sprites, upgrade bars and buttons, the health bar and the
 * gem total. Many fields are public static, so other scripts can raise one-shot requests such as
 * upgradeCarFeature, SwipeCar or the prompt flags, which Update acts on and often clears. Car
 * changes run through CarAnimation and two coroutines that swap the visible car model partway
 * through a down and up animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModeSelectionManager : MonoBehaviour {

	/// <summary>
	/// Health of each of the five cars, one field per car index 0 to 4. Start loads them from
	/// PlayerPrefs. Update draws the value of the selected car as a bar and a rounded percentage.
	/// They are static, so other scripts can read or change them while the scene runs.
	/// </summary>
	public static float Car1Health = 0;
	public static float Car2Health = 0;
	public static float Car3Health = 0;
	public static float Car4Health = 0;
	public static float Car5Health = 0;



	/// <summary>
	/// Text mesh that shows the selected car's health as a whole-number percentage.
	/// </summary>
	public GameObject HealthPercentage;
	/// <summary>
	/// Bar whose x scale is set to health/100, so a full car has scale 1 and an empty one has scale
	/// 0.
	/// </summary>
	public GameObject CarHealthPercentageBar;
	/// <summary>
	/// Button that Update enables only while the selected car's health is below 100.
	/// </summary>
	public GameObject EnergyIncreaseButton;
	/// <summary>
	/// Price shown in RepairPriceText while ShowRepairPrompt is true. Update converts it to text
	/// every frame, so a new value shows on the next frame.
	/// </summary>
	public static int RepairPrice = 0;
	/// <summary>
	/// Static switch mirrored onto RepairPrompt's active state in every Update. Start resets it to
	/// false.
	/// </summary>
	public static bool ShowRepairPrompt = false;
	public GameObject RepairPrompt;
	public GameObject RepairPriceText;
	/// <summary>
	/// Static switch mirrored onto NoEnergyPrompt each frame, so any script can raise or lower that
	/// prompt by setting it.
	/// </summary>
	public static bool ShowNoEnergyPrompt = false;
	public GameObject NoEnergyPrompt;





	/// <summary>
	/// Awake runs before Start and before the first Update, so the default upgrade levels and mode
	/// flags already exist in PlayerPrefs when Update first reads them.
	/// </summary>
	private void Awake(){
		setAllKeyInit();
	}

	/// <summary>
	/// Waits the given number of seconds, then spawns the second upgrade particle at a fixed world
	/// position. Update starts it with 1 second, so the two upgrade particles appear one second
	/// apart.
	/// </summary>
	IEnumerator UpgradeParticle2Play(float timer)
	{
		yield return new WaitForSeconds(timer);
		Object.Instantiate(CarUpgradeParticle1, new Vector3(0.08382571f,-1.434797f,6.350312f), Quaternion.identity);
	}

	/// <summary>
	/// Static fields keep their values while the game runs, even when this scene is loaded again.
	/// Start therefore puts every shared flag back to its opening state before the first Update
	/// reads them.
	/// </summary>
	void Start () {

		ShowNoEnergyPrompt = false;
		ShowGemesPrompt = false;
		RepairPrice = 0;
		ShowRepairPrompt = false;
		hideUnlockModePrompt = false;
		UnlockModePrompt.SetActive(false);
		// A car's health is read from storage only if its key has been saved. Otherwise it starts
		// at 100, so a new player sees every car at full health.
		if(PlayerPrefs.HasKey(Database.Car1Health)){
			Car1Health = StorageAccess.GetHealth_Car1();
		}
		else{
			Car1Health = 100;
		}
		if(PlayerPrefs.HasKey(Database.Car2Health)){
			Car2Health = StorageAccess.GetHealth_Car2();
		}
		else{
			Car2Health = 100;
		}
		if(PlayerPrefs.HasKey(Database.Car3Health)){
			Car3Health = StorageAccess.GetHealth_Car3();
		}
		else{
			Car3Health = 100;
		}
		if(PlayerPrefs.HasKey(Database.Car4Health)){
			Car4Health = StorageAccess.GetHealth_Car4();
		}
		else{
			Car4Health = 100;
		}
		if(PlayerPrefs.HasKey(Database.Car5Health)){
			Car5Health = StorageAccess.GetHealth_Car5();
		}
		else{
			Car5Health = 100;
		}

		ModeButtonCount = 0;
		CarSelectionScreenValue = 0;
		navigationBtnTap = false;
		CarSelectionActive = false;
		ModeSelectionActive = false;
		GemsStoreActive = false;
		upgradeCarFeature = false;
		SwipeCar = true;
		loadOnce = false;
		changeCar = true;
		AnimStart = true;

		// ModeSelectionActive was set false just above, so this branch always runs and the scene
		// opens on the mode screen with the gem store button shown.
		if(!ModeSelectionActive){
			ModeSelectionActive = true;
			CarSelectionActive = false;
			ModeSelectionScreen.SetActive(true);
			CarSelectionScreen.SetActive(false);

			Button_GemsStore.SetActive(true);

		}

		// Music on or off is stored as the string "true" or anything else. A missing key defaults
		// to "true", so the camera's AudioSource stays unmuted until the player turns music off.
		AudioSource soundSource = GameObject.Find("tk2dCamera").GetComponent<AudioSource>();
		string val = PlayerPrefs.GetString(Database.PLAYER_PREFS_MUSIC_SETTINGS,"true");

		if(val.Equals("true")){
			soundSource.mute = false;
		}
		else{
			soundSource.mute = true;
		}

	}

	/// <summary>
	/// Moves the background a fraction of the remaining distance toward PositionArray[count] each
	/// frame, which eases it in. At 60 fps the step is 1.5/60 = 0.025 of the gap, so going from x
	/// 4.8 toward 0 the first frame moves 0.12. The array index must stay within the array's
	/// bounds.
	/// </summary>
	void MoveBackGround(GameObject Background, float[] PositionArray, int count, float zValue)
	{
		Background.transform.position = Vector3.Lerp(Background.transform.position, new Vector3(PositionArray[count],0,zValue), Time.deltaTime*1.5f);
	}

	/// <summary>
	/// Eases the row of mode buttons toward the x position for ModeButtonCount, 10 units per mode,
	/// at 2.5 times deltaTime. That is faster than the background, so the buttons settle first.
	/// </summary>
	void ModeSelectionScroll()
	{
		ModeBtnScroll.transform.position = Vector3.Lerp(ModeBtnScroll.transform.position, new Vector3(ModeScrollPosXArray[ModeButtonCount],0,0), Time.deltaTime*2.5f);
	}

	/// <summary>
	/// Background x positions for mode indexes 0 to 3. They must have as many entries as
	/// ModeScrollPosXArray, because both arrays are indexed by ModeButtonCount.
	/// </summary>
	float[] bgScrollPosXArray = {		4.8f		,0			,-6.75f			,-15		};	//ModeSelection
	float[] ModeScrollPosXArray = {		0			,-10		,-20			,-30		};	//ModeScroll
	/// <summary>
	/// Background x positions on the car screen, indexed by CarSelectionScreenValue. The arrow
	/// logic in Update keeps that value between 0 and 4.
	/// </summary>
	float[] bgScrollPosXArray_Carselection = {4.8f	,0			,-4f			,-8f,-12f		,-15.26f		}; //BG_carSelection


    /// <summary>
    /// Runs every frame while the mode screen is shown. Each saved mode flag is compared with the
    /// exact string "true", and that picks between two sprite ids per button. The Beginner button
    /// only changes when its flag is "true".
    /// </summary>
    void CheckLockUnlock()
    {
        if (StorageAccess.GetMode_Beginner() == "true")
            Button_ModeBeginner.GetComponent<tk2dSprite>().spriteId = 4;

        if (StorageAccess.GetMode_Expert() == "true")
            Button_ModeExpert.GetComponent<tk2dSprite>().spriteId = 2;
        else
            Button_ModeExpert.GetComponent<tk2dSprite>().spriteId = 7;

        if (StorageAccess.GetMode_GrandMaster() == "true")
            Button_ModeGrandMaster.GetComponent<tk2dSprite>().spriteId = 3;
        else
            Button_ModeGrandMaster.GetComponent<tk2dSprite>().spriteId = 1;

        if (StorageAccess.GetMode_Champion() == "true")
            Button_ModeChampion.GetComponent<tk2dSprite>().spriteId = 5;
        else
            Button_ModeChampion.GetComponent<tk2dSprite>().spriteId = 6;
    }


    //ModeSelection Scene's Functionalities
    void ModeLockUnlock(int value)
    {
        // Decides whether the car selection button is offered for the mode now in view. Mode 0
        // always allows it. Modes 1 to 3 allow it only when their saved flag is "true", and hide
        // it when the flag is "false". Any other stored string leaves the button as it was.
        switch (value)
        {
            case 0:
                Button_CarSelection.SetActive(true);
                break;

            case 1:
                if (StorageAccess.GetMode_Expert() == "true")
                {
                    Button_CarSelection.SetActive(true);
                }

                else if (StorageAccess.GetMode_Expert() == "false")
                {
                    Button_CarSelection.SetActive(false);
                    // This runs every frame, so the one-shot click flag is cleared before the
                    // prompt opens. That way the text is set and the prompt shown once per click,
                    // not on every frame.
                    if (Mode2Clicked)
                    {
                        Mode2Clicked = false;
                        UnlockModePromptText.GetComponent<tk2dTextMesh>().text = "Achieve Silver Badge with 3 star to unlock";
                        UnlockModePrompt.SetActive(true);
                    }
                }
                break;

            case 2:
                if (StorageAccess.GetMode_GrandMaster() == "true")
                {
                    Button_CarSelection.SetActive(true);
                }

                else if (StorageAccess.GetMode_GrandMaster() == "false")
                {
                    Button_CarSelection.SetActive(false);
                    if (Mode3Clicked)
                    {
                        Mode3Clicked = false;
                        UnlockModePromptText.GetComponent<tk2dTextMesh>().text = "Achieve Bronze Badge with 3 star to unlock";
                        UnlockModePrompt.SetActive(true);
                    }
                }
                break;

            case 3:
                if (StorageAccess.GetMode_Champion() == "true")
                {
                    Button_CarSelection.SetActive(true);
                }

                else if (StorageAccess.GetMode_Champion() == "false")
                {
                    Button_CarSelection.SetActive(false);
                    if (Mode4Clicked)
                    {
                        Mode4Clicked = false;
                        UnlockModePromptText.GetComponent<tk2dTextMesh>().text = "Achieve Gold Badge with 3 star to unlock";
                        UnlockModePrompt.SetActive(true);
                    }
                }
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Update rebuilds the whole scene state each frame. It handles pending requests and rewards
    /// first, then refreshes the buttons and bars for the selected car, then works out which screen
    /// is visible and runs that screen's logic.
    /// </summary>
    void Update()
    {
        // State 1 adds 50 gems, then moves to state 2 so the reward is paid only once.
        if(StorageAccess.get_playing_game() == 1)
        {
            Debug.Log("Increase coin");
            Debug.Log("gems_value" + gems_value);
            StorageAccess.SetGem(StorageAccess.GetGem() + gems_value);
            StorageAccess.set_playing_game(2);
        }
        // The first car's go button always uses sprite 1. For other cars the sprite is only
        // recomputed after a left or right tap.
        if (CarSelectionScreenValue == 0)
        {
            go_button.GetComponent<tk2dSprite>().spriteId = 1;
        }

        // This is a one-shot: it runs after a left or right car tap and is cleared at the end. For
        // cars 1 to 4 the go button takes a per-car sprite when that car's stored time is 0, and
        // sprite 1 otherwise.
        if (is_car_left_right_clicked)
        {
            if (CarSelectionScreenValue == 1)
            {
                if (StorageAccess.Get_car2_time() == 0)
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 14;
                }
                else
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 1;
                }
            }
            else if (CarSelectionScreenValue == 2)
            {
                if (StorageAccess.Get_car3_time() == 0)
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 15;
                }
                else
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 1;
                }
            }
            else if (CarSelectionScreenValue == 3)
            {
                if (StorageAccess.Get_car4_time() == 0)
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 16;
                }
                else
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 1;
                }
            }
            else if (CarSelectionScreenValue == 4)
            {
                if (StorageAccess.Get_car5_time() == 0)
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 17;
                }
                else
                {
                    go_button.GetComponent<tk2dSprite>().spriteId = 1;
                }
            }
           
            is_car_left_right_clicked = false;
        }
        // The two prompts simply follow their static flags, so their visibility is always exactly
        // what the flags say on this frame.
        if (ShowNoEnergyPrompt) {
			NoEnergyPrompt.SetActive(true);
		}
		else
		{
			NoEnergyPrompt.SetActive(false);
		}

		if(ShowGemesPrompt){
			GemesPrompt.SetActive(true);
		}
		else
		{
			GemesPrompt.SetActive(false);
		}

		// This request is one-shot. The prompt is hidden once and the flag cleared, so
		// ModeLockUnlock can show the prompt again later.
		if(hideUnlockModePrompt){
			UnlockModePrompt.SetActive(false);
			hideUnlockModePrompt = false;
		}

        //Upgrade Price 

        string levelname_speed = "";
        string levelname_handling = "";
        string levelname_strength = "";

        // Each car keeps its speed, handling and strength upgrade levels under its own key.
        // StorageAccess maps the car index to those keys.
        levelname_speed = StorageAccess.LevelNameSpeed(CarSelectionScreenValue);
        levelname_handling = StorageAccess.LevelNameHandling(CarSelectionScreenValue);
        levelname_strength = StorageAccess.LevelNameStrength(CarSelectionScreenValue);

        //Car Speed
        if (StorageAccess.GetTopSpeedUG(levelname_speed) < Database.SpeedMax[CarSelectionScreenValue])
        {
            UpgradeSpeedButton.GetComponent<tk2dSprite>().spriteId = 2;
            UpgradeSpeedButton.GetComponent<tk2dButton>().enabled = true;
        }
        else
        {
            UpgradeSpeedButton.GetComponent<tk2dSprite>().spriteId = 13;
            UpgradeSpeedButton.GetComponent<tk2dButton>().enabled = false;
        }

        //Car Handling
        if (StorageAccess.GetHandlingUG(levelname_handling) < Database.HandlingMax[CarSelectionScreenValue])
        {
            UpgradeHandlingButton.GetComponent<tk2dSprite>().spriteId = 2;
            UpgradeHandlingButton.GetComponent<tk2dButton>().enabled = true;
        }
        else
        {
            UpgradeHandlingButton.GetComponent<tk2dSprite>().spriteId = 13;
            UpgradeHandlingButton.GetComponent<tk2dButton>().enabled = false;
        }

        //Car Strength
        if (StorageAccess.GetStrengthUG(levelname_strength) < Database.StrengthMax[CarSelectionScreenValue])
        {
            UpgradeStrengthButton.GetComponent<tk2dSprite>().spriteId = 2;
            UpgradeStrengthButton.GetComponent<tk2dButton>().enabled = true;
        }
        else
        {
            UpgradeStrengthButton.GetComponent<tk2dSprite>().spriteId = 13;
            UpgradeStrengthButton.GetComponent<tk2dButton>().enabled = false;
        }


		if(ShowRepairPrompt)
		{
			RepairPrompt.SetActive(true);
			// The price is written on each frame the prompt is open, so a change to RepairPrice
			// shows on the next frame.
			RepairPriceText.GetComponent<tk2dTextMesh>().text = RepairPrice.ToString();
		}
		else
		{
			RepairPrompt.SetActive(false);
		}

		//Car Energy

		if(Car1Health>100){
			Car1Health = 100;
		}

		// The bar shows health/100 on x and the rounded value as text. For example, health 45.6
		// gives scale 0.456 and "46%". A negative health shows an empty bar and "0%" instead of a
		// negative scale.
		switch(CarSelectionScreenValue)
		{
		case 0 :
			if(Car1Health/100 >= 0)
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(Car1Health/100,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = Mathf.RoundToInt(Car1Health).ToString() + "%";
			}
			else
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(0,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = "0%";
			}

			// Energy can only be bought while the car is below full health. At 100 or more the
			// button gets sprite 13 and is disabled.
			if(Car1Health < 100)
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 2;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = true;
			}
			else
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 13;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = false;
			}
			break;

		case 1 :
			if(Car2Health/100 >= 0)
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(Car2Health/100,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = Mathf.RoundToInt(Car2Health).ToString() + "%";
			}
			else
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(0,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = "0%";
			}

			if(Car2Health < 100)
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 2;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = true;
			}
			else
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 13;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = false;
			}
			break;

		case 2 :
			if(Car3Health/100 >= 0)
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(Car3Health/100,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = Mathf.RoundToInt(Car3Health).ToString() + "%";
			}
			else
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(0,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = "0%";
			}

			if(Car3Health < 100)
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 2;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = true;
			}
			else
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 13;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = false;
			}
			break;

		case 3 :
			if(Car4Health/100 >= 0)
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(Car4Health/100,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = Mathf.RoundToInt(Car4Health).ToString() + "%";
			}
			else
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(0,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = "0%";
			}

			if(Car4Health < 100)
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 2;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = true;
			}
			else
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 13;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = false;
			}
			break;

		case 4 :
			if(Car5Health/100 >= 0)
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(Car5Health/100,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = Mathf.RoundToInt(Car5Health).ToString() + "%";
			}
			else
			{
				CarHealthPercentageBar.transform.localScale =  new Vector3(0,1,1);
				HealthPercentage.GetComponent<tk2dTextMesh>().text = "0%";
			}

			if(Car5Health < 100)
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 2;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = true;
			}
			else
			{
				EnergyIncreaseButton.GetComponent<tk2dSprite>().spriteId = 13;
				EnergyIncreaseButton.GetComponent<tk2dButton>().enabled = false;
			}
			break;
		}

		// The selected car index is handed to GameControlManager every frame, so whatever the car
		// screen shows last is what GameControlManager.SelectedCar holds.
		GameControlManager.SelectedCar = CarSelectionScreenValue;

		// Each of the three branches below runs only when exactly one screen flag is true. Any
		// other mix of flags leaves the screens' active states as they were on the previous frame.
		if(ModeSelectionActive && !CarSelectionActive && !GemsStoreActive)
		{
			ModeSelectionScreen.SetActive(true);
			CarSelectionScreen.SetActive(false);
			CheckLockUnlock();
			GemsStoreScreen.SetActive(false);
			Button_GemsStore.SetActive(true);

			// The mode and car screens record themselves as the last scene each frame. The gem
			// store does not, so the stored name still points at the screen the store was opened
			// from.
			StorageAccess.SetLastScene("ModeSelection");
		}

		if(!ModeSelectionActive && CarSelectionActive && !GemsStoreActive)
		{
			ModeSelectionScreen.SetActive(false);
			CarSelectionScreen.SetActive(true);
			GemsStoreScreen.SetActive(false);
			Button_GemsStore.SetActive(true);
			
			StorageAccess.SetLastScene("CarSelection");
		}

		if(!ModeSelectionActive && !CarSelectionActive && GemsStoreActive)
		{
			ModeSelectionScreen.SetActive(false);
			CarSelectionScreen.SetActive(false);
			Button_GemsStore.SetActive(false);
			GemsStoreScreen.SetActive(true);
		}

		

		//ModeSelection Scene's Functionalities
		if((ModeSelectionScreen!= null && ModeSelectionScreen.activeSelf) || (ModeSelectionActive && !CarSelectionActive))
		{
			// Mode index 0 hides the left arrow and index 3 hides the right arrow. In between,
			// both are shown, which keeps ModeButtonCount inside the four entries of the scroll
			// arrays.
			if(ModeButtonCount==0)
			{
				Button_ModeLeft.SetActive(false);
			}
			else if(ModeButtonCount==3){
				Button_ModeRight.SetActive(false);
			}
			else{
				Button_ModeLeft.SetActive(true);
				Button_ModeRight.SetActive(true);
			}
			
			MoveBackGround(MovableBackground, bgScrollPosXArray, ModeButtonCount,0);
			ModeSelectionScroll();
			CarSelectionActive = false;

            ModeLockUnlock(ModeButtonCount);
		}

		//CarSelection Scene's Functionalities
		if((CarSelectionScreen!= null && CarSelectionScreen.activeSelf) || (!ModeSelectionActive && CarSelectionActive))
		{
			// Car index 0 hides the left arrow and 4 hides the right arrow. This keeps
			// CarSelectionScreenValue in the range 0 to 4 that the car switches and the per-car
			// arrays expect.
			if(CarSelectionScreenValue == 0)
			{
				Button_CarLeft.SetActive(false);
				Button_CarRight.SetActive(true);
			}
			else if(CarSelectionScreenValue == 4)
			{
				Button_CarRight.SetActive(false);
				Button_CarLeft.SetActive(true);
			}
			else
			{
				Button_CarLeft.SetActive(true);
				Button_CarRight.SetActive(true);
			}

			// AccessChildBAR appends to the bar lists, so it must run only once, or every bar
			// segment would be listed twice. It runs before the SwipeCar block below, so the lists
			// are filled before CarUpgrade first draws the bars.
			if(!loadOnce)
			{
				loadOnce = true;
				AccessChildBAR();
			}
			MoveBackGround(MovableBackground_carSelection, bgScrollPosXArray_Carselection, CarSelectionScreenValue,25.45012f);

		    // This is a one-shot upgrade request. It redraws the bars with the new stored levels,
		    // spawns the first particle now and the second one second later, then sets the shown
		    // car's CarRotate to upgrade rotation.
		    if(upgradeCarFeature)
			{
				Debug.Log("Car Upgrade");
				upgradeCarFeature = false;
				CarUpgrade(CarSelectionScreenValue);
				Object.Instantiate(CarUpgradeParticle, new Vector3(0.2304216f,-1.624179f,5.495624f), Quaternion.identity);
				StartCoroutine(UpgradeParticle2Play(1f));

				switch(CarSelectionScreenValue)
				{
				case 0:
					Car1.GetComponent<CarRotate>().car_rotation_speed = car_speed_rotate;
					Car1.GetComponent<CarRotate>().isUpgrading = true;
					break;
				case 1:
					Car2.GetComponent<CarRotate>().car_rotation_speed = car_speed_rotate;
					Car2.GetComponent<CarRotate>().isUpgrading = true;
					break;
				case 2:
					Car3.GetComponent<CarRotate>().car_rotation_speed = car_speed_rotate;
					Car3.GetComponent<CarRotate>().isUpgrading = true;
					break;
				case 3:
					Car4.GetComponent<CarRotate>().car_rotation_speed = car_speed_rotate;
					Car4.GetComponent<CarRotate>().isUpgrading = true;
					break;
				case 4:
					Car5.GetComponent<CarRotate>().car_rotation_speed = car_speed_rotate;
					Car5.GetComponent<CarRotate>().isUpgrading = true;
					break;
				}
			}

			// This is a one-shot swipe request, and Start sets it true so the first car is drawn
			// on entry. It refreshes the bars and prices for the new car, then starts the car
			// change animation.
			if(SwipeCar)
			{
				SwipeCar = false;
				CarUpgrade(CarSelectionScreenValue);
				CarAnimation(CarSelectionScreenValue);
			}
		}

		// The gem total is read from storage every frame, so purchases and rewards show without
		// any extra refresh call.
		TotalGems.GetComponent<tk2dTextMesh>().text = StorageAccess.GetGem().ToString();
	}

	/// <summary>
	/// Reads the three stored upgrade levels for car value, draws them as bars and writes the price
	/// labels. The bar functions take their caps from CarSelectionScreenValue, not from value, so
	/// value must equal it, and both callers pass it. All three price labels show
	/// Database.SpeedGemValue for the car.
	/// </summary>
	void CarUpgrade(int value)
	{
		switch(value)
		{
		case 0:
			SpeedFeature(StorageAccess.GetTopSpeedUG(Database.SpeedUG1));
			HandlingFeature(StorageAccess.GetHandlingUG(Database.HandlingUG1));
			StrengthFeature(StorageAccess.GetStrengthUG(Database.StrengthUG1));

			SpeedGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[0].ToString();
			HandlingGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[0].ToString();
			StrengthGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[0].ToString();

			break;
		case 1:
			SpeedFeature(StorageAccess.GetTopSpeedUG(Database.SpeedUG2));
			HandlingFeature(StorageAccess.GetHandlingUG(Database.HandlingUG2));
			StrengthFeature(StorageAccess.GetStrengthUG(Database.StrengthUG2));

			SpeedGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[1].ToString();
			HandlingGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[1].ToString();
			StrengthGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[1].ToString();

			break;
		case 2:
			SpeedFeature(StorageAccess.GetTopSpeedUG(Database.SpeedUG3));
			HandlingFeature(StorageAccess.GetHandlingUG(Database.HandlingUG3));
			StrengthFeature(StorageAccess.GetStrengthUG(Database.StrengthUG3));

			SpeedGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[2].ToString();
			HandlingGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[2].ToString();
			StrengthGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[2].ToString();

			break;
		case 3:
			SpeedFeature(StorageAccess.GetTopSpeedUG(Database.SpeedUG4));
			HandlingFeature(StorageAccess.GetHandlingUG(Database.HandlingUG4));
			StrengthFeature(StorageAccess.GetStrengthUG(Database.StrengthUG4));

			SpeedGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[3].ToString();
			HandlingGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[3].ToString();
			StrengthGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[3].ToString();

			break;
		case 4:
			SpeedFeature(StorageAccess.GetTopSpeedUG(Database.SpeedUG5));
			HandlingFeature(StorageAccess.GetHandlingUG(Database.HandlingUG5));
			StrengthFeature(StorageAccess.GetStrengthUG(Database.StrengthUG5));

			SpeedGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[4].ToString();
			HandlingGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[4].ToString();
			StrengthGemsUG.GetComponent<tk2dTextMesh>().text = Database.SpeedGemValue[4].ToString();

			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets changeCar back to true after the wait. CarAnimation starts this with 1.2 seconds, after
	/// the swap at 0.7 seconds has already happened.
	/// </summary>
	IEnumerator StopAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		changeCar = true;
	}
	
	/// <summary>
	/// After the wait it plays CS_up and swaps the model. The swap uses CarSelectionScreenValue as
	/// it is when the coroutine resumes, so a tap during the wait changes which car appears.
	/// </summary>
	IEnumerator UpAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		CS.animation.Play("CS_up");
		CarChange(CarSelectionScreenValue);
	}

	/// <summary>
	/// Shows only the car for value and hides the other four. A value outside 0 to 4 changes
	/// nothing.
	/// </summary>
	void CarChange(int value)
	{
		switch(value)
		{
		case 0:
			Car2.SetActive(false);
			Car3.SetActive(false);
			Car4.SetActive(false);
			Car5.SetActive(false);
			Car1.SetActive(true);
			break;
		case 1:
			Car1.SetActive(false);
			Car3.SetActive(false);
			Car4.SetActive(false);
			Car5.SetActive(false);
			Car2.SetActive(true);
			break;
		case 2:
			Car1.SetActive(false);
			Car2.SetActive(false);
			Car4.SetActive(false);
			Car5.SetActive(false);
			Car3.SetActive(true);
			break;
		case 3:
			Car1.SetActive(false);
			Car2.SetActive(false);
			Car3.SetActive(false);
			Car5.SetActive(false);
			Car4.SetActive(true);
			break;
		case 4:
			Car1.SetActive(false);
			Car2.SetActive(false);
			Car3.SetActive(false);
			Car4.SetActive(false);
			Car5.SetActive(true);
			break;
		default:
			break;
		}
	}

	void CarAnimation(int value)
	{
		switch(value)
		{
		// The first time car 0 is shown (AnimStart is still true), its model is swapped in at once
		// and only CS_up plays. Every later change plays CS_down, swaps the model and plays CS_up
		// at 0.7 seconds, then sets changeCar at 1.2 seconds.
		case 0:
			if(AnimStart)
			{
				AnimStart = false;
				CarChange(CarSelectionScreenValue);
				CS.animation.Play("CS_up");
			}
			else
			{
				CS.animation.Play("CS_down");
				StartCoroutine(UpAnim(0.7f));
				StartCoroutine(StopAnim(1.2f));
			}
			break;
		case 1:
			CS.animation.Play("CS_down");
			StartCoroutine(UpAnim(0.7f));
			StartCoroutine(StopAnim(1.2f));
			break;
		case 2:
			CS.animation.Play("CS_down");
			StartCoroutine(UpAnim(0.7f));
			StartCoroutine(StopAnim(1.2f));
			break;
		case 3:
			CS.animation.Play("CS_down");
			StartCoroutine(UpAnim(0.7f));
			StartCoroutine(StopAnim(1.2f));
			break;
		case 4:
			CS.animation.Play("CS_down");
			StartCoroutine(UpAnim(0.7f));
			StartCoroutine(StopAnim(1.2f));
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Bar segments collected by AccessChildBAR. Entry 0 is the parent object itself, because
	/// GetComponentsInChildren includes the object's own Transform. That is why the bar loops skip
	/// index 0.
	/// </summary>
	List<GameObject> speedUG = new List<GameObject>();
	List<GameObject> handlingUG = new List<GameObject>();
	List<GameObject> strengthUG = new List<GameObject>();

	/// <summary>
	/// How many bar segments each car shows per stat, indexed by car 0 to 4. A segment index
	/// greater than the entry is hidden.
	/// </summary>
	int[] SpeedUGMaxArray = {4,6,6,10,12};
	int[] HandlingUGMaxArray = {4,6,8,10,12};
	int[] StrengthUGMaxArray = {6,6,8,10,12};

	/// <summary>
	/// Collects the segments under the three bar parents in hierarchy order. GameObject.Find only
	/// returns active objects, and GetComponentsInChildren without includeInactive skips inactive
	/// children. So the bars must be active on the first frame the car screen runs, or the lookups
	/// miss them.
	/// </summary>
	void AccessChildBAR()
	{
		GameObject SpeedUG;
		Transform[] accessChild;
		
		SpeedUG = GameObject.Find("SpeedUpgrade");
		accessChild = SpeedUG.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in accessChild){
			speedUG.Add(t.gameObject);
		}

		GameObject HandlingUG;
		Transform[] accessChild1;
		
		HandlingUG = GameObject.Find("HandlingUpgrade");
		accessChild1 = HandlingUG.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in accessChild1){
			handlingUG.Add(t.gameObject);
		}

		GameObject StrengthUG;
		Transform[] accessChild2;
		
		StrengthUG = GameObject.Find("StrengthUpgrade");
		accessChild2 = StrengthUG.GetComponentsInChildren<Transform>();
		
		foreach(Transform t in accessChild2){
			strengthUG.Add(t.gameObject);
		}
	}

	/// <summary>
	/// Each segment from 1 up to the car's cap is shown: segments 1 to val get sprite 5 and the
	/// rest get sprite 6. Segments past the cap are hidden. For example, car 1 (cap 6) with val 3
	/// has segments 1 to 3 at sprite 5, 4 to 6 at sprite 6, and any beyond 6 hidden.
	/// </summary>
	void SpeedFeature(int val)
	{
		for(int count=0;count<speedUG.Count;count++)
		{
			if(count>0 && count <= SpeedUGMaxArray[CarSelectionScreenValue])
			{
				speedUG[count].SetActive(true);

				if(count<=val){
					speedUG[count].GetComponent<tk2dSprite>().spriteId = 5;
				}
				if(count>val){
					speedUG[count].GetComponent<tk2dSprite>().spriteId = 6;
				}
			}
			if(count>SpeedUGMaxArray[CarSelectionScreenValue])
			{
				speedUG[count].SetActive(false);
			}

		}
	}

	/// <summary>
	/// Same drawing rule as SpeedFeature, with HandlingUGMaxArray as the cap. For example, car 2
	/// (cap 8) with val 5 fills five of eight segments.
	/// </summary>
	void HandlingFeature(int val)
	{
		for(int count=0;count<handlingUG.Count;count++)
		{
			if(count>0 && count <= HandlingUGMaxArray[CarSelectionScreenValue])
			{
				handlingUG[count].SetActive(true);

				if(count<=val){
					handlingUG[count].GetComponent<tk2dSprite>().spriteId = 5;
				}
				if(count>val){
					handlingUG[count].GetComponent<tk2dSprite>().spriteId = 6;
				}
			}
			if(count>HandlingUGMaxArray[CarSelectionScreenValue])
			{
				handlingUG[count].SetActive(false);
			}
			
		}
	}

	/// <summary>
	/// Same drawing rule as SpeedFeature, with StrengthUGMaxArray as the cap. For example, car 0
	/// (cap 6) with val 3 fills three of six segments.
	/// </summary>
	void StrengthFeature(int val)
	{
		for(int count=0;count<strengthUG.Count;count++)
		{
			if(count>0 && count <= StrengthUGMaxArray[CarSelectionScreenValue])
			{
				strengthUG[count].SetActive(true);

				if(count<=val){
					strengthUG[count].GetComponent<tk2dSprite>().spriteId = 5;
				}
				if(count>val){
					strengthUG[count].GetComponent<tk2dSprite>().spriteId = 6;
				}
			}
			if(count>StrengthUGMaxArray[CarSelectionScreenValue])
			{
				strengthUG[count].SetActive(false);
			}
			
		}
	}

	/// <summary>
	/// Seeds saved defaults on each Awake. PlayerPrefs.GetInt returns 0 for a missing key, so for
	/// gems and upgrade levels a stored value of exactly 0 is treated like a missing key and is
	/// reset to its starting value.
	/// </summary>
	void setAllKeyInit()
	{
		
		if(PlayerPrefs.GetInt(Database.TotalGem) == 0){
			StorageAccess.SetGem(Database.FreeGem);
		}
		// These are the starting upgrade levels for each car, one key per car for each stat. Each
		// is written only if its current value reads as 0.
		if(PlayerPrefs.GetInt(Database.SpeedUG1) == 0){
			StorageAccess.SetTopSpeedUG(2,Database.SpeedUG1);
		}
		if(PlayerPrefs.GetInt(Database.SpeedUG2) == 0){
			StorageAccess.SetTopSpeedUG(3,Database.SpeedUG2);
		}
		if(PlayerPrefs.GetInt(Database.SpeedUG3) == 0){
			StorageAccess.SetTopSpeedUG(4,Database.SpeedUG3);
		}
		if(PlayerPrefs.GetInt(Database.SpeedUG4) == 0){
			StorageAccess.SetTopSpeedUG(6,Database.SpeedUG4);
		}
		if(PlayerPrefs.GetInt(Database.SpeedUG5) == 0){
			StorageAccess.SetTopSpeedUG(8,Database.SpeedUG5);
		}

		//Car Handling Stuff
		if(PlayerPrefs.GetInt(Database.HandlingUG1) == 0){
			StorageAccess.SetHandlingUG(2,Database.HandlingUG1);
		}
		if(PlayerPrefs.GetInt(Database.HandlingUG2) == 0){
			StorageAccess.SetHandlingUG(2,Database.HandlingUG2);
		}
		if(PlayerPrefs.GetInt(Database.HandlingUG3) == 0){
			StorageAccess.SetHandlingUG(5,Database.HandlingUG3);
		}
		if(PlayerPrefs.GetInt(Database.HandlingUG4) == 0){
			StorageAccess.SetHandlingUG(6,Database.HandlingUG4);
		}
		if(PlayerPrefs.GetInt(Database.HandlingUG5) == 0){
			StorageAccess.SetHandlingUG(8,Database.HandlingUG5);
		}

		//Car Strength Stuff
		if(PlayerPrefs.GetInt(Database.StrengthUG1) == 0){
			StorageAccess.SetStrengthUG(3,Database.StrengthUG1);
		}
		if(PlayerPrefs.GetInt(Database.StrengthUG2) == 0){
			StorageAccess.SetStrengthUG(2,Database.StrengthUG2);
		}
		if(PlayerPrefs.GetInt(Database.StrengthUG3) == 0){
			StorageAccess.SetStrengthUG(5,Database.StrengthUG3);
		}
		if(PlayerPrefs.GetInt(Database.StrengthUG4) == 0){
			StorageAccess.SetStrengthUG(6,Database.StrengthUG4);
		}
		if(PlayerPrefs.GetInt(Database.StrengthUG5) == 0){
			StorageAccess.SetStrengthUG(8,Database.StrengthUG5);
		}

		// Only the Beginner mode starts unlocked. Mode flags are strings and are written only when
		// the key is absent, so unlocks saved elsewhere are kept.
		if(!PlayerPrefs.HasKey(Database.Mode_Beginner)){
			StorageAccess.SetMode_Beginner("true");
		}
		if(!PlayerPrefs.HasKey(Database.Mode_Expert)){
			StorageAccess.SetMode_Expert("false");
		}
		if(!PlayerPrefs.HasKey(Database.Mode_GrandMaster)){
			StorageAccess.SetMode_GrandMaster("false");
		}
		if(!PlayerPrefs.HasKey(Database.Mode_Champion)){
			StorageAccess.SetMode_Champion("false");
		}

		if(!PlayerPrefs.HasKey(Database.LastSceneName)){
			StorageAccess.SetLastScene("Nothing");
		}

		// This runs on every Awake, not only on the first one, so the first level's clear flag is
		// set back to "false" each time the scene loads.
		StorageAccess.SetLevelClear(Database.LevelName[0],"false");
	}

	//ModeSelection
	public GameObject ModeSelectionScreen;
	public GameObject GemsStoreScreen;
	public GameObject CarSelectionScreen;
	public GameObject Button_ModeLeft;
	public GameObject Button_ModeRight;
	public GameObject MovableBackground;
	public GameObject ModeBtnScroll;
	public GameObject Button_CarSelection;

    public GameObject Button_ModeBeginner;
    public GameObject Button_ModeExpert;
    public GameObject Button_ModeGrandMaster;
    public GameObject Button_ModeChampion;

    /// <summary>
    /// Each flag is raised by a tap on a locked mode and cleared by ModeLockUnlock once it has
    /// shown the unlock prompt.
    /// </summary>
    public static bool Mode2Clicked = false, Mode3Clicked = false, Mode4Clicked = false;
    public GameObject UnlockModePrompt;
	public GameObject UnlockModePromptText;
	/// <summary>
	/// Static request to close the unlock prompt. Update handles it once and then clears it.
	/// </summary>
	public static bool hideUnlockModePrompt = false;

	//CarSelection
	public GameObject Button_CarLeft;
	public GameObject Button_CarRight;
	public GameObject Platform;
	public GameObject MovableBackground_carSelection;
	public GameObject SpeedGemsUG;
	public GameObject HandlingGemsUG;
	public GameObject StrengthGemsUG;
	public GameObject CS;
	public GameObject Car1;
	public GameObject Car2;
	public GameObject Car3;
	public GameObject Car4;
	public GameObject Car5;
	public GameObject UpgradeSpeedButton;
	public GameObject UpgradeHandlingButton;
	public GameObject UpgradeStrengthButton;

	//MessagePrompt
	public static bool ShowGemesPrompt = false;
	public GameObject GemesPrompt;

	//Button
	public GameObject Button_GemsStore;
	public GameObject TotalGems;


    /// <summary>
    /// Gems added to the stored total when StorageAccess.get_playing_game() reads 1 in Update.
    /// </summary>
    private int gems_value = 50;

	//Booleans

	
	public static int ModeButtonCount = 0;
	/// <summary>
	/// Index of the car in view, 0 to 4. It selects the health field, upgrade keys, caps,
	/// background position and the model shown. Update copies it to GameControlManager.SelectedCar.
	/// </summary>
	public static int CarSelectionScreenValue = 0;

	public static bool navigationBtnTap = false;
	/// <summary>
	/// Exactly one of these three flags should be true. Update only switches screens when that
	/// holds.
	/// </summary>
	public static bool CarSelectionActive = false;
	public static bool ModeSelectionActive = false;
	public static bool GemsStoreActive = false;
	/// <summary>
	/// Static one-shot requests consumed by the car screen in Update. upgradeCarFeature plays the
	/// upgrade effects and SwipeCar runs the car change animation.
	/// </summary>
	public static bool upgradeCarFeature = false;
	public static bool SwipeCar = true;
	/// <summary>
	/// Instance field, unlike most flags here, so every load of the scene collects the bar lists
	/// again.
	/// </summary>
	private bool loadOnce = false;
	public static bool changeCar = true;
	public static int LastStoreValue = 0;
	public static bool AnimStart = true;

	public GameObject CarUpgradeParticle;
	public GameObject CarUpgradeParticle1;
	public float car_speed_rotate;
	public static bool UpgradeButtonClicked = false;
	public static bool UpgradeParticlePlayed = false;

	public GameObject go_button;
	/// <summary>
	/// Set on a left or right car tap so Update recomputes the go button sprite once, then clears
	/// it.
	/// </summary>
	public static bool is_car_left_right_clicked = false;




}
