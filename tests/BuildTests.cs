using UnityEngine;
using Xunit;

public class BuildTests : Engine
{
	[Fact]
	public void FirstLaunchUpgradeLevelsGiveTheSelectedCarItsTopSpeedAndTorque()
	{
		Scenes.ModeMenu();
		EngineHost.Load("Level_1");
		GameControlManager.SelectedCar = 3;
		EngineHost.Step(2);
		Assert.Equal("Car_4(Clone)", GameControlManager.CurrentCar.name);
		Assert.Equal(6, StorageAccess.GetTopSpeedUG(Database.SpeedUG4));
		Assert.Equal(22, PLayerCarControl.PlayerCarTopSpeed);
		Assert.Equal(55, PLayerCarControl.EngineTorque);
	}
}
