/*
 * Drives the player car through four wheel colliders. Start loads the selected car's top speed,
 * strength and engine torque, and sets the centre of mass by prefab name. FixedUpdate turns touch
 * or editor input into rear motor torque, rear brake torque and front steering, picks a gear from
 * wheel rpm and sets the engine sound pitch. Torque, speed and strength are static, so
 * SteeringWheel, CarUpgrade and CarDamage share them, and a new car's Start resets them.
 */
using UnityEngine;

public class PLayerCarControl : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    public float[] GearRatio;

    public int CurrentGear;

    /// <summary>
    /// Base torque per car from GetEngineTorque; it is scaled by input each step and lowered by
    /// CarDamage.
    /// </summary>
    public static float EngineTorque;

    private float EngineRPM;

    public float MaxEngineRPM = 3000;

    public float MinEngineRPM = 1000;

    private int AppropriateGear;

    public static float wheelTorque;

    public static float motorTorque;

    public static float BrakeTorque;

    public static Vector3 PlayerCar_Speed;

    public static float PlayerCar_Acceleration;

    bool braked = false;

    /// <summary>
    /// Speed in km/h from the rear left wheel, rounded, and negative when reversing.
    /// </summary>
    public static float currentspeed;
    public static float PlayerCarTopSpeed;
    private float MaxReverseSpeed ;
    public static float PlayerCarStrength;

    // Use this for initialization

    void Start()
    {


       
        PlayerCarTopSpeed  = CarUpgrade.GetTopSpeed(GameControlManager.SelectedCar);
        PlayerCarStrength = CarUpgrade.GetStrength(GameControlManager.SelectedCar);
     
        GetEngineTorque(GameControlManager.SelectedCar);


        wheelTorque = 0;
        motorTorque = 0;
        BrakeTorque = 0;
        braked = false;
        // Reverse speed is capped at half the top speed.
        MaxReverseSpeed = PlayerCarTopSpeed / 2;

        // The name checks run in order and the first match wins. A name matching none keeps the
        // rigidbody's own centre of mass.
        if (this.transform.name.Contains("Car_1"))
        {
            rigidbody.centerOfMass = new Vector3(0, -.75f, 0.07f);
        }
        else if (this.transform.name.Contains("Car_2"))
        {

            rigidbody.centerOfMass = new Vector3(0, -1f, 0f);
        }
        else if (this.transform.name.Contains("Car_3"))
        {
            rigidbody.centerOfMass = new Vector3(0, -.75f, 0f);

        }
        else if (this.transform.name.Contains("Car_4"))
        {
            rigidbody.centerOfMass = new Vector3(0, -.75f, 0f);

        }
        else if (this.transform.name.Contains("Car_5"))
        {
            rigidbody.centerOfMass = new Vector3(0, -.75f, 0.07f);

        }


    }

    void getSpeed()
    {


        // The circumference 2πr in metres times rpm gives metres per minute; times 60 and divided
        // by 1000 gives km/h. For r = 0.4 and 500 rpm: 2.513 × 500 × 60 / 1000 ≈ 75.4, rounded to
        // 75.
        currentspeed = (2 * Mathf.PI * RearLeftWheel.radius * RearLeftWheel.rpm * 60) / 1000;
        currentspeed = Mathf.Round(currentspeed);

    }

    void FixedUpdate()
    {
        if (!GameControlManager.isLevelCleared && !GameControlManager.isLevelFailed)
        {


            // This check uses the previous step's speed, since getSpeed runs after it. Outside the
            // range no drive torque is applied, but brakes and steering still work.
            if (currentspeed < PlayerCarTopSpeed && currentspeed > -MaxReverseSpeed)
            {
                motorTorque = TouchControl.moveCar;

            }
            else
            {
                motorTorque = 0;

            }


            wheelTorque = SteeringWheel.GetAngle();
            getSpeed();

            if (TouchControl.handbrake)
            {
                braked = true;
            }
            else
            {
                braked = false;
            }

            if (braked)
            {
                BrakeTorque = 50;
            }
            else
            {
                BrakeTorque = 0.0f;
            }


            // In the Windows editor, keyboard axes replace the touch and steering values,
            // bypassing the speed limit above.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                motorTorque = Input.GetAxis("Vertical");
                wheelTorque = Input.GetAxis("Horizontal");
            }

            
        }
        else
        {
           motorTorque = 0;
            wheelTorque = 0;
            // After the level ends, all input is dropped and brake torque 50 is applied.
            BrakeTorque = 50;
        }


        // CurrentGear must be a valid index into GearRatio.
        EngineRPM = ((RearLeftWheel.rpm + RearRightWheel.rpm) / 2f) * GearRatio[CurrentGear];


        ShiftGears();
        // Pitch is 1 at zero rpm and reaches its cap of 2 at MaxEngineRPM.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1;

        if (audio.pitch > 2)
        {
            audio.pitch = 2;
        }


        RearLeftWheel.motorTorque = EngineTorque * motorTorque;
        RearRightWheel.motorTorque = EngineTorque * motorTorque;


        RearLeftWheel.brakeTorque = BrakeTorque;
        RearRightWheel.brakeTorque = BrakeTorque;

        // Steering input of -1 to 1 becomes up to 15 degrees either way.
        FrontLeftWheel.steerAngle = 15 * wheelTorque;
        FrontRightWheel.steerAngle = 15 * wheelTorque;

    }

    /// <summary>
    /// Above MaxEngineRPM, picks the lowest gear where the front left wheel's rpm times that gear's
    /// ratio stays under the maximum. Below MinEngineRPM, picks the highest gear where it stays
    /// above the minimum. If no gear qualifies, the current gear stays.
    /// </summary>
    public void ShiftGears()
    {
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int i = 0; i < GearRatio.Length; ++i)
            {
                if ((FrontLeftWheel.rpm * GearRatio[i]) < MaxEngineRPM)
                {

                    AppropriateGear = i;
                    break;
                }

            }

            CurrentGear = AppropriateGear;
        }


        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length - 1; j >= 0; --j)
            {
                if ((FrontLeftWheel.rpm * GearRatio[j]) > MinEngineRPM)
                {

                    AppropriateGear = j;
                    break;
                }

            }

            CurrentGear = AppropriateGear;
        }
    }

    /// <summary>
    /// Indices outside 0 to 4 leave EngineTorque unchanged.
    /// </summary>
    private void GetEngineTorque(int CarNumber)
    {
        switch (CarNumber)
        {
            case 0:
                EngineTorque = 35;
                break;
            case 1:
                EngineTorque = 40;
                break;
            case 2:
                EngineTorque = 45;
                break;
            case 3:
                EngineTorque = 55;
                break;
            case 4:
                EngineTorque = 60;
                break;

        }
    }

    

    /// <summary>
    /// For damage counts 1 to 3, lowers EngineTorque once per call by a step that shrinks as
    /// strength rises. Other counts, or strengths outside 0 to 4, change nothing. With torque 35
    /// and strength 0, three hits leave 35 − 3 × 1.75 = 29.75.
    /// </summary>
    public static void CarDamage()
    {
        float TorqueDecrement = 0;
        if (PlayerCarStrength == 0 )
        {
           TorqueDecrement  = 1.75f;
        }
        else if (PlayerCarStrength == 1)
        {
            TorqueDecrement = 1.5f;
        }
        else if (PlayerCarStrength == 2)
        {
            TorqueDecrement = 1.25f;
        }
        else if (PlayerCarStrength == 3)
        {
            TorqueDecrement = 1.1f;
        }
        else if (PlayerCarStrength == 4)
        {
            TorqueDecrement = 1;
        }
        switch (GameControlManager.damageControl_PlayerCar)
        {
            case 1:
                    EngineTorque = EngineTorque - TorqueDecrement;
                    break;
            case 2:
                    EngineTorque = EngineTorque - TorqueDecrement;
                        break;
            case 3:
                        EngineTorque = EngineTorque - TorqueDecrement;
                        break;
           
        }


    }

	
}
