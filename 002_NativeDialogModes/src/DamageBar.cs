/*
 * Tracks the selected car's health as a shrinking bar, signals level failure when damage exceeds
 * what that health can take, and runs the in-level repair purchase. Start loads the car's stored
 * health and strength and converts the health to a 0-to-1 fraction. Each Update then sets the
 * mask's X scale from that starting fraction plus the shared damage counter divided by Strength,
 * and reads current health back as one minus that scale. Static flags such as InGameEnergyRecover
 * and BuyInGameEnergy act as one-shot requests: each is cleared on the frame it is handled. A
 * purchase writes full health and the remaining gems to storage through IncreaseHealthPercentage.
 */
using UnityEngine;

public class DamageBar : MonoBehaviour {
	
	public GameObject 					DamageBarMask;			//Health Bar to be decreased and Increased
	public GameObject 					IncreaseHealthButton;	//Button on the Health Bar Function
	public 	GameObject 					HealthPercentText;		//Display Health Percentage i.e Map of CarDamage and Strength in percentage

	/// <summary>
	/// Converts damage into bar size: each damage point adds 1/Strength to the mask scale. It is
	/// read per car in Start; if the selection value matches no case, it keeps its previous value.
	/// </summary>
	public static float Strength;							//Strength of the Car
	public float 		Limit;								//Limit for Game Over
	public static float currentHealth;						//Currenr Health of the Car
	/// <summary>
	/// Health fraction from 0 to 1 at level start, or 1 after a repair; the bar is drawn as an
	/// offset from it.
	/// </summary>
	private float prev_health;

	public GameObject 	InGameEnergyRecoveryPrompt;
	public GameObject   DamageRepairPriceText;
	public GameObject	GemesPrompt;
	public static bool 	BuyInGameEnergy;
	public static bool 	ShowGemesPrompt;
	public static bool 	HideGemesPrompt;
	public static bool 	InGameEnergyRecover;
	public static bool 	hide_InGameRepairPrompt;

	/// <summary>
	/// Stays 0 until a recovery request is handled in Update, which sets it from the current
	/// damage.
	/// </summary>
	private int 		DamageRepairPrice;


	public static bool stop_blinking;
	public static bool isblinking;

	int i;

	/// <summary>
	/// Restores the selected car to 100 health in storage and charges DamageRepairPrice. For
	/// example, with 50 gems and a price of 30, storage gets 20 and LevelCoinCollect becomes 20.
	/// Both totals are zeroed, so GameControlManager's next Update computes total_coin_collected
	/// again as 0 + 20 = 20.
	/// </summary>
	public void IncreaseHealthPercentage()
	{
		
		// Only selection values 0 to 4 are handled; any other value changes nothing and charges
		// nothing.
		switch (ModeSelectionManager.CarSelectionScreenValue)
		{
			case 0:
				ModeSelectionManager.Car1Health				= 			100.0f;
				Debug.Log("testting");
				StorageAccess.SetHealth_Car1(ModeSelectionManager.Car1Health);
				StorageAccess.SetGem(GameControlManager.total_coin_collected - DamageRepairPrice);
				Debug.Log(GameControlManager.total_coin_collected - DamageRepairPrice);
				GameControlManager.LevelCoinCollect 				= 	GameControlManager.total_coin_collected - DamageRepairPrice;
				GameControlManager.TotalCoinCollect = 0;
				GameControlManager.total_coin_collected =0;
				break;
			case 1:
				ModeSelectionManager.Car2Health				= 			100.0f;
				Debug.Log("testting");
				StorageAccess.SetHealth_Car2(ModeSelectionManager.Car2Health);	
				StorageAccess.SetGem(GameControlManager.total_coin_collected - DamageRepairPrice);
				Debug.Log(GameControlManager.total_coin_collected - DamageRepairPrice);
				GameControlManager.LevelCoinCollect 				= 	GameControlManager.total_coin_collected - DamageRepairPrice;
				GameControlManager.TotalCoinCollect = 0;
				GameControlManager.total_coin_collected =0;
				break;
			case 2:
				ModeSelectionManager.Car3Health				= 			100.0f;
				Debug.Log("testting");
				StorageAccess.SetHealth_Car3(ModeSelectionManager.Car3Health);	
				StorageAccess.SetGem(GameControlManager.total_coin_collected - DamageRepairPrice);
				Debug.Log(GameControlManager.total_coin_collected - DamageRepairPrice);
				GameControlManager.LevelCoinCollect 				= 	GameControlManager.total_coin_collected - DamageRepairPrice;
				GameControlManager.TotalCoinCollect = 0;
				GameControlManager.total_coin_collected =0;
				break;
			case 3:
				ModeSelectionManager.Car4Health				= 			100.0f;
				Debug.Log("testting");
				StorageAccess.SetHealth_Car4(ModeSelectionManager.Car4Health);	
				StorageAccess.SetGem(GameControlManager.total_coin_collected - DamageRepairPrice);
				Debug.Log(GameControlManager.total_coin_collected - DamageRepairPrice);
				GameControlManager.LevelCoinCollect 				= 	GameControlManager.total_coin_collected - DamageRepairPrice;
				GameControlManager.TotalCoinCollect = 0;
				GameControlManager.total_coin_collected =0;
				break;
			case 4:
				ModeSelectionManager.Car5Health				= 			100.0f;
				Debug.Log("testting");
				StorageAccess.SetHealth_Car5(ModeSelectionManager.Car5Health);	
				StorageAccess.SetGem(GameControlManager.total_coin_collected - DamageRepairPrice);
				Debug.Log(GameControlManager.total_coin_collected - DamageRepairPrice);
				GameControlManager.LevelCoinCollect 				= 	GameControlManager.total_coin_collected - DamageRepairPrice;
				GameControlManager.TotalCoinCollect = 0;
				GameControlManager.total_coin_collected =0;
				break;
		}
	}

	void Start () 
	{
		// Blinking is allowed at the start; isblinking turns true only once the low-health
		// threshold is reached.
		stop_blinking = true;
		isblinking = false;
		BuyInGameEnergy 				= 			false;
		ShowGemesPrompt					=			false;
		InGameEnergyRecoveryPrompt.SetActive(false);
		hide_InGameRepairPrompt			= 			false;
		InGameEnergyRecover				=			false;

		switch (ModeSelectionManager.CarSelectionScreenValue)
		{
			case 0:
				if(PlayerPrefs.HasKey(Database.Car1Health))
				{
					currentHealth					 			=			StorageAccess.GetHealth_Car1();
				}
				else
				{
					// A car with no saved health starts at full health, stored as 100 on the
					// 0-to-100 scale.
					currentHealth														=			100.0f;
				}

			Strength = StorageAccess.GetStrengthUG (Database.StrengthUG1);
			
				break;
			
			
			case 1:
				if(PlayerPrefs.HasKey(Database.Car2Health))
				{
					currentHealth					 			=			StorageAccess.GetHealth_Car2();
				}
				else
				{
					currentHealth								 					=			100.0f;
				}
				Strength = StorageAccess.GetStrengthUG (Database.StrengthUG2);
				break;
			
			
			case 2:
				if(PlayerPrefs.HasKey(Database.Car3Health))
				{
					currentHealth					 			=			StorageAccess.GetHealth_Car3();
				}
				else
				{
					currentHealth								 					=			100.0f;
				}
				Strength = StorageAccess.GetStrengthUG (Database.StrengthUG3);
				break;
			
			
			case 3:
				if(PlayerPrefs.HasKey(Database.Car4Health))
				{
					currentHealth					 			=			StorageAccess.GetHealth_Car4();
				}
				else
				{
					currentHealth								 					=			100.0f;
				}
				Strength = StorageAccess.GetStrengthUG (Database.StrengthUG4);
				break;
			case 4:
				if(PlayerPrefs.HasKey(Database.Car5Health))
				{
					currentHealth					 			=			StorageAccess.GetHealth_Car5();
				}
				else
				{
					currentHealth								 					=			100.0f;
				}
				Strength = StorageAccess.GetStrengthUG (Database.StrengthUG5);

				break;

		}

		// Converts the 0-to-100 value to the 0-to-1 scale used from here on; for example, 80
		// becomes 0.8.
		prev_health = currentHealth / 100.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Low-health threshold as a whole percentage: Strength 10 gives 10, so the button starts
		// blinking at 10% health or less. Because i is never reset here, the check runs on every
		// frame after the first 20.
		int blink_at = Mathf.RoundToInt((1f/Strength)*100  );
		i++;
		if(i > 20 &&  Mathf.RoundToInt(currentHealth*100) <= blink_at) 
		{
			if(stop_blinking)
			{
				isblinking = true;
				IncreaseHealthButton.GetComponent<Blink>().enabled = true;
			}
			else
			{
				IncreaseHealthButton.GetComponent<Blink>().enabled = false;
			}
		}
		DamageRepairPriceText.GetComponent<tk2dTextMesh>().text = DamageRepairPrice.ToString();

		// Shows health rather than damage: a mask scale of 0.25 displays "75%".
		HealthPercentText.GetComponent<tk2dTextMesh>().text					=			(Mathf.RoundToInt((1-DamageBarMask.transform.localScale.x)*100)).ToString() + "%";
		if(ShowGemesPrompt)
		{
			ShowGemesPrompt								=			false;
			GemesPrompt.SetActive(true);
		}
		if(HideGemesPrompt)
		{
			HideGemesPrompt								=			false;
			GemesPrompt.SetActive(false);
		}
		//Since Prev_Level is Global and sharing between all the levels there is a need to constantly check the Health of the selected bar
		Limit													=			Strength/currentHealth ;
		
		// Handles a repair request: it either opens the purchase prompt or, if the gems are short,
		// asks for the gems prompt on the next frame.
		if(InGameEnergyRecover)
		{
			InGameEnergyRecover											=			false;
			// The price equals the damage percentage, so a mask scale of 0.3 costs 30 gems. The
			// prompt, like the purchase below, accepts an equal amount.
			DamageRepairPrice											=			Mathf.RoundToInt((DamageBarMask.transform.localScale.x)*100);
			if(GameControlManager.total_coin_collected >= DamageRepairPrice)
			{
				InGameEnergyRecoveryPrompt.SetActive(true);
			}
			else
			{
				ShowGemesPrompt									=		true;
			}
		}
		if(hide_InGameRepairPrompt)
		{
			hide_InGameRepairPrompt									=			false;
			InGameEnergyRecoveryPrompt.SetActive(false);
		}
		if(BuyInGameEnergy == true)
		{
			BuyInGameEnergy											=			false;

			// Funds are checked again at purchase time because the gem total may have changed
			// since the prompt opened.
			if(GameControlManager.total_coin_collected >= DamageRepairPrice)
			{
				GameControlManager.damageControl_PlayerCar			=			0;

			// Zeroing the damage and setting prev_health to 1 makes the mask computed at the end
			// of this frame equal to 0, which is full health.
			prev_health = 1;		
				IncreaseHealthPercentage();
				InGameEnergyRecoveryPrompt.SetActive(false);
			}
		}
		// From here on, currentHealth is the 0-to-1 fraction read back from the bar. The Limit
		// computed above used the value from the previous frame.
		currentHealth												=			(1 - DamageBarMask.transform.localScale.x);


		// The exact comparison succeeds only when the mask scale is exactly 0. At that point the
		// repair button is disabled and its sprite changes.
		if(currentHealth == 1f)
		{
			IncreaseHealthButton.GetComponent<tk2dButton>().enabled = false;
			IncreaseHealthButton.GetComponent<tk2dSprite>().spriteId = 13;
		}
		else
		{
			IncreaseHealthButton.GetComponent<tk2dButton>().enabled = true;
			IncreaseHealthButton.GetComponent<tk2dSprite>().spriteId = 2;
		}
		// With zero health, any damage at all fails the level. Otherwise damage must exceed Limit:
		// for example, Strength 10 and health 0.5 give a Limit of 20.
		if(currentHealth != 0)
		{

			if(GameControlManager.damageControl_PlayerCar > Limit)
			{
				GameControlManager.isLevelFailed							=			true;
			}
		}
		else
		{
			if(GameControlManager.damageControl_PlayerCar > 0)
			{
				GameControlManager.isLevelFailed							=			true;
			}
		}

		// A car that starts the level with no health shows a full mask whatever the damage.
		if(prev_health <= 0f)
		{
			DamageBarMask.transform.localScale			=			new Vector3(
				1.0f, 1.0f, 1.0f);
		}
		else{
			// For example, prev_health 0.8, damage 1 and Strength 10 give 0.2 + 0.1 = 0.3, so the
			// next frame reads health as 0.7. The scale is not clamped.
			DamageBarMask.transform.localScale			=			new Vector3(
				1f - prev_health + GameControlManager.damageControl_PlayerCar*(1/Strength), 1.0f, 1.0f);
		}
	}
}
