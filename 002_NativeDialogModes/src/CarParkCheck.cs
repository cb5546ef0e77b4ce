/*
 * Tracks whether the player car's front and rear bumpers are inside this trigger volume. It sets
 * two shared GameControlManager flags as colliders tagged as either bumper enter or leave, and
 * other code can read both flags together.
 */
using UnityEngine;

public class CarParkCheck : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each bumper is matched by its own tag, so one collider sets at most one flag. A flag stays
    /// true only between its bumper's enter and exit events.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "FrontBumperPlayerCar")
        {

            if (GameControlManager.playerCarFrontBumperInside == false)
            {
                GameControlManager.playerCarFrontBumperInside = true;
            }
        }

        if (other.gameObject.tag == "RearBumperPlayerCar")
        {
            if (GameControlManager.playerCarRearBumperInside == false)
            {
                GameControlManager.playerCarRearBumperInside = true;
            }
        }

        

    }
    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "FrontBumperPlayerCar")
        {

            if (GameControlManager.playerCarFrontBumperInside == true)
            {
                GameControlManager.playerCarFrontBumperInside = false;
            }
        }

        if (other.gameObject.tag == "RearBumperPlayerCar")
        {
            if (GameControlManager.playerCarRearBumperInside == true)
            {
                GameControlManager.playerCarRearBumperInside = false;
            }
        }
    }
}
