/*
 * Turns the stored upgrade level of the selected car into driving values. CarUpgrade's static
 * getters pick a per-car method by car index 0 to 4. Each method reads the saved level through
 * StorageAccess, maps it to a value, writes it into a shared static field
 * (SteeringWheel.PlayerCarHandling or PLayerCarControl.PlayerCarStrength) and returns that field.
 * Because the field is written rather than a local, a level that matches no case leaves the
 * field's previous value, and that value is returned. Top speed follows the same path through
 * TopSpeedFeature.
 */
using UnityEngine;

/// <summary>
/// Handling per car: higher upgrade levels give lower PlayerCarHandling numbers, in steps of 10 or
/// 20. Each car accepts its own range of levels, for example 2 to 4 for the first car and 8 to 12
/// for the fifth.
/// </summary>
class HandlingFeature
{
    public float HandlingUpgradeCar1()
    {
        // The saved level is keyed by GameControlManager.SelectedCar, not by the index that
        // GetHandling received.
        switch (StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(GameControlManager.SelectedCar)))
        {
            // Level 2 gives 450, 3 gives 440 and 4 gives 430; any other level keeps the current
            // PlayerCarHandling.
            case 2:
                SteeringWheel.PlayerCarHandling = 450;

                break;
            case 3:
                SteeringWheel.PlayerCarHandling = 440;

                break;
            case 4:
                SteeringWheel.PlayerCarHandling = 430;

                break;

        }
        return SteeringWheel.PlayerCarHandling;
    }

    public float HandlingUpgradeCar2()
    {
        // Levels 2 to 6 map to 420 down to 380, falling by 10 per level.
        switch (StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(GameControlManager.SelectedCar)))
        {
            case 2:
                SteeringWheel.PlayerCarHandling = 420;
                break;
            case 3:
                SteeringWheel.PlayerCarHandling = 410;

                break;
            case 4:
                SteeringWheel.PlayerCarHandling = 400;

                break;
            case 5:
                SteeringWheel.PlayerCarHandling = 390;

                break;
            case 6:
                SteeringWheel.PlayerCarHandling = 380;

                break;

        }
        return SteeringWheel.PlayerCarHandling;
    }
    public float HandlingUpgradeCar3()
    {
        // Levels 5 to 8 map to 390 down to 360; a level such as 4 matches no case and returns the
        // previous value.
        switch (StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(GameControlManager.SelectedCar)))
        {
            case 5:
                SteeringWheel.PlayerCarHandling = 390;

                break;
            case 6:
                SteeringWheel.PlayerCarHandling = 380;

                break;
            case 7:
                SteeringWheel.PlayerCarHandling = 370;

                break;
            case 8:
                SteeringWheel.PlayerCarHandling = 360;

                break;


        }
        return SteeringWheel.PlayerCarHandling;
    }
    public float HandlingUpgradeCar4()
    {
        // Steps here are uneven: 6 gives 360, 7 gives 340, 8 gives 320, 9 gives 300 and 10 gives
        // 290.
        switch (StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(GameControlManager.SelectedCar)))
        {
            case 6:
                SteeringWheel.PlayerCarHandling = 360;

                break;
            case 7:
                SteeringWheel.PlayerCarHandling = 340;

                break;
            case 8:
                SteeringWheel.PlayerCarHandling = 320;

                break;
            case 9:
                SteeringWheel.PlayerCarHandling = 300;

                break;
            case 10:
                SteeringWheel.PlayerCarHandling = 290;

                break;

        }
        return SteeringWheel.PlayerCarHandling;
    }
    public float HandlingUpgradeCar5()
    {
        // Level 8 gives 300, 9 gives 280, 10 gives 270, 11 gives 250 and 12 gives 240.
        switch (StorageAccess.GetHandlingUG(StorageAccess.LevelNameHandling(GameControlManager.SelectedCar)))
        {
            case 8:
                SteeringWheel.PlayerCarHandling = 300;

                break;
            case 9:
                SteeringWheel.PlayerCarHandling = 280;

                break;
            case 10:
                SteeringWheel.PlayerCarHandling = 270;

                break;
            case 11:
                SteeringWheel.PlayerCarHandling = 250;

                break;
            case 12:
                SteeringWheel.PlayerCarHandling = 240;

                break;

        }
        return SteeringWheel.PlayerCarHandling;
    }
    
}
/// <summary>
/// Strength per car: the lowest accepted upgrade level maps to 0 and each level above adds 1. That
/// gives 0 to 3 for the first and third cars and 0 to 4 for the others. PLayerCarControl.CarDamage
/// turns these values into a torque loss per hit.
/// </summary>
class StrengthFeature
{
    public float StrengthUpgradeCar1()
    {
        // First car: levels 3 to 6 give strength 0 to 3. A stored level of 2, for example, matches
        // nothing and returns the previous strength.
        switch (StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(GameControlManager.SelectedCar)))
        {
            case 3:
               PLayerCarControl.PlayerCarStrength  = 0;
                break;
            case 4:
               PLayerCarControl.PlayerCarStrength  = 1;
                break;
            case 5:
               PLayerCarControl.PlayerCarStrength  = 2;
                break;
            case 6:
                PLayerCarControl.PlayerCarStrength = 3;
                break;
      
        }
        return PLayerCarControl.PlayerCarStrength;
    }

    public float StrengthUpgradeCar2()
    {
        // Levels 2 to 6 give strength 0 to 4.
        switch (StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(GameControlManager.SelectedCar)))
        {
            case 2:
                PLayerCarControl.PlayerCarStrength  = 0;
                break;
            case 3:
                PLayerCarControl.PlayerCarStrength  = 1;

                break;
            case 4:
                PLayerCarControl.PlayerCarStrength  = 2;

                break;
            case 5:
                PLayerCarControl.PlayerCarStrength  = 3;

                break;
            case 6:
                PLayerCarControl.PlayerCarStrength  = 4;

                break;

        }
        return PLayerCarControl.PlayerCarStrength;
    }
    public float StrengthUpgradeCar3()
    {
        // Levels 5 to 8 give strength 0 to 3.
        switch (StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(GameControlManager.SelectedCar)))
        {
            case 5:
                PLayerCarControl.PlayerCarStrength  = 0;

                break;
            case 6:
                PLayerCarControl.PlayerCarStrength = 1;
                break;
            case 7:
                PLayerCarControl.PlayerCarStrength = 2;

                break;
            case 8:
                PLayerCarControl.PlayerCarStrength = 3;

                break;
          

        }
        return PLayerCarControl.PlayerCarStrength;
    }
    public float StrengthUpgradeCar4()
    {
        // Levels 6 to 10 give strength 0 to 4.
        switch (StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(GameControlManager.SelectedCar)))
        {
            case 6:
                PLayerCarControl.PlayerCarStrength = 0;

                break;
            case 7:
                PLayerCarControl.PlayerCarStrength = 1;

                break;
            case 8:
                PLayerCarControl.PlayerCarStrength = 2;

                break;
            case 9:
                PLayerCarControl.PlayerCarStrength = 3;

                break;
            case 10:
                PLayerCarControl.PlayerCarStrength = 4;

                break;

        }
        return PLayerCarControl.PlayerCarStrength;
    }
    public float StrengthUpgradeCar5()
    {
        // Levels 8 to 12 give strength 0 to 4.
        switch (StorageAccess.GetStrengthUG(StorageAccess.LevelNameStrength(GameControlManager.SelectedCar)))
        {
            case 8:
                PLayerCarControl.PlayerCarStrength = 0;

                break;
            case 9:
                PLayerCarControl.PlayerCarStrength = 1;

                break;
            case 10:
                PLayerCarControl.PlayerCarStrength = 2;

                break;
            case 11:
                PLayerCarControl.PlayerCarStrength = 3;

                break;
            case 12:
                PLayerCarControl.PlayerCarStrength = 4;

                break;

        }
        return PLayerCarControl.PlayerCarStrength;
    }
   
}
/// <summary>
/// Static entry points, called for example from PLayerCarControl.Start. Each call builds a fresh
/// feature object that holds no state, so every result comes from storage and the shared static
/// fields.
/// </summary>
public class CarUpgrade : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Car index 0 to 4 selects SpeedUpgradeCar1 to SpeedUpgradeCar5; any other index returns 0.
    /// </summary>
    public static float GetTopSpeed(int CarNumber)
    {
        float speed = 0;
        TopSpeedFeature topspeed = new TopSpeedFeature();
        switch (CarNumber)
        {
            case 0:

                speed = topspeed.SpeedUpgradeCar1();
                break;
            case 1:

                speed = topspeed.SpeedUpgradeCar2();
                break;
            case 2:

                speed = topspeed.SpeedUpgradeCar3();
                break;
            case 3:

                speed = topspeed.SpeedUpgradeCar4();
                break;
            case 4:

                speed = topspeed.SpeedUpgradeCar5();
                break;

        }

        return speed;
    }

    /// <summary>
    /// Same dispatch for handling. An index outside 0 to 4 returns 0 and leaves
    /// SteeringWheel.PlayerCarHandling untouched.
    /// </summary>
    public static float GetHandling(int CarNumber)
    {
        float handling = 0;
        HandlingFeature handling1 =new HandlingFeature();
        switch (CarNumber)
        {
            case 0:

                 handling = handling1.HandlingUpgradeCar1();
                break;
            case 1:

                 handling = handling1.HandlingUpgradeCar2();
                break;
            case 2:

                 handling = handling1.HandlingUpgradeCar3();
                break;
            case 3:

                 handling = handling1.HandlingUpgradeCar4();
                break;
            case 4:

                 handling = handling1.HandlingUpgradeCar5();
                break;

        }

        return handling;
    }

    /// <summary>
    /// Same dispatch for strength. An index outside 0 to 4 returns 0 without touching
    /// PLayerCarControl.PlayerCarStrength.
    /// </summary>
    public static float GetStrength(int CarNumber)
    {
        float strength = 0;
        StrengthFeature strength1 =new StrengthFeature();
        switch (CarNumber)
        {
            case 0:

                strength = strength1.StrengthUpgradeCar1();
                break;
            case 1:

                strength = strength1.StrengthUpgradeCar2();
                break;
            case 2:

                 strength = strength1.StrengthUpgradeCar3();
                break;
            case 3:

                 strength = strength1.StrengthUpgradeCar4();
                break;
            case 4:

                 strength = strength1.StrengthUpgradeCar5();
                break;

        }

        return strength;
    }
}
