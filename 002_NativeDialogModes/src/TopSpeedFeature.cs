/*
 * Sets the player's top speed from the stored top-speed upgrade value. Each method maps the value
 * read for GameControlManager.SelectedCar through its own table, with 2 units of speed added per
 * step. A value outside a method's cases leaves PLayerCarControl.PlayerCarTopSpeed unchanged.
 * Every method returns the static's current value either way, so the result may be a speed set
 * earlier.
 */
using UnityEngine;

class TopSpeedFeature
{
	public float SpeedUpgradeCar1()
	{
		// The storage key comes from the selected car, so the same stored value is read whichever
		// method runs; with a stored 3 this table gives 20.
		switch(StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(GameControlManager.SelectedCar)))
		{
		case 2:
			PLayerCarControl.PlayerCarTopSpeed = 18f;
			break;
		case 3:
			PLayerCarControl.PlayerCarTopSpeed = 20f;
			break;
		case 4:
			PLayerCarControl.PlayerCarTopSpeed = 22f;
			break;
		// A stored value such as 1 falls through here and returns whatever top speed was already
		// set.
		default :
			break;
		}
		return PLayerCarControl.PlayerCarTopSpeed;
	}

	public float SpeedUpgradeCar2()
	{
		// This table covers values 3 to 6 and gives speeds 18 to 24.
		switch(StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(GameControlManager.SelectedCar)))
		{
		case 3:
			PLayerCarControl.PlayerCarTopSpeed = 18f;
			break;
		case 4:
			PLayerCarControl.PlayerCarTopSpeed = 20f;
			break;
		case 5:
			PLayerCarControl.PlayerCarTopSpeed = 22f;
			break;
		case 6:
			PLayerCarControl.PlayerCarTopSpeed = 24f;
			break;
		default :
			break;
		}
		return PLayerCarControl.PlayerCarTopSpeed;
	}

	public float SpeedUpgradeCar3()
	{
		// This table covers values 4 to 6 and gives speeds 20 to 24.
		switch(StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(GameControlManager.SelectedCar)))
		{
		case 4:
			PLayerCarControl.PlayerCarTopSpeed = 20f;
			break;
		case 5:
			PLayerCarControl.PlayerCarTopSpeed = 22f;
			break;
		case 6:
			PLayerCarControl.PlayerCarTopSpeed = 24f;
			break;
		default :
			break;
		}
		return PLayerCarControl.PlayerCarTopSpeed;
	}

	public float SpeedUpgradeCar4()
	{
		// This table covers values 6 to 10 and gives speeds 22 to 30.
		switch(StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(GameControlManager.SelectedCar)))
		{
		case 6:
			PLayerCarControl.PlayerCarTopSpeed = 22f;
			break;
		case 7:
			PLayerCarControl.PlayerCarTopSpeed = 24f;
			break;
		case 8:
			PLayerCarControl.PlayerCarTopSpeed = 26f;
			break;
		case 9:
			PLayerCarControl.PlayerCarTopSpeed = 28f;
			break;
		case 10:
			PLayerCarControl.PlayerCarTopSpeed = 30f;
			break;
		default :
			break;
		}
		return PLayerCarControl.PlayerCarTopSpeed;
	}

	public float SpeedUpgradeCar5()
	{
		// This table covers values 8 to 12 and gives speeds 24 to 32; a stored 10 gives 28.
		switch(StorageAccess.GetTopSpeedUG(StorageAccess.LevelNameSpeed(GameControlManager.SelectedCar)))
		{
		case 8:
			PLayerCarControl.PlayerCarTopSpeed = 24f;
			break;
		case 9:
			PLayerCarControl.PlayerCarTopSpeed = 26f;
			break;
		case 10:
			PLayerCarControl.PlayerCarTopSpeed = 28f;
			break;
		case 11:
			PLayerCarControl.PlayerCarTopSpeed = 30f;
			break;
		case 12:
			PLayerCarControl.PlayerCarTopSpeed = 32f;
			break;
		default :
			break;
		}
		return PLayerCarControl.PlayerCarTopSpeed;
	}
}
