/*
 * Reacts to the player car's collisions and trigger contacts by setting shared GameControlManager
 * flags and counters. InitPlayerCar, PLayerCarControl and the sound code read these, and a bomb
 * hit also shakes the car. Falling destroys the car, train and boundary contacts mark it stuck,
 * and side triggers save the pose used for a fall respawn.
 */
using UnityEngine;
using System.Collections;

public class PlayerCarCollision : MonoBehaviour
{

    private Vector3 originPosition;
    private Quaternion originRotation;

    public float shake_decay;
    public float shake_intensity;
    public GameObject bombBlast;
    public GameObject obstacleHit;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// While shake_intensity is positive, the car jumps to a random offset around the pose saved by
    /// Shake. Intensity drops by shake_decay each frame, so 0.2 at 0.002 would last 100 frames.
    /// Every shaking frame also starts a coroutine that sets the intensity to -1 after 0.5 s, which
    /// ends the shake sooner at 60 frames per second.
    /// </summary>
    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;

            StartCoroutine(StopShake(0.5f));

        }
    }
    IEnumerator StopShake(float time)
    {
        yield return new WaitForSeconds(time);
        shake_intensity = -1;
    }

    void OnCollisionEnter(Collision collision)
    {
        // The flag check lets a fall register once. Destroying the car is the signal InitPlayerCar
        // waits for.
        if (collision.transform.tag == "DownTrigger" && GameControlManager.PlayerCar_Fall == false)
        {
            GameControlManager.PlayerCar_Fall = true;
            Destroy(this.gameObject);



        }
        if (collision.gameObject.tag == "Bomb")
        {
            CollisionSound.BombCollision = true;
            GameControlManager.damageControl_PlayerCar++;
            PLayerCarControl.CarDamage();
            Shake();
            Instantiate(bombBlast, collision.transform.position, Quaternion.identity);
            Destroy(collision.gameObject);
        }
        // Spike damage stops once the counter exceeds DamageBar.Strength, while bombs add damage
        // with no such limit.
        if (collision.gameObject.tag == "Spike")
        {
            if (GameControlManager.damageControl_PlayerCar <= DamageBar.Strength)
            {
                GameControlManager.damageControl_PlayerCar++;
                PLayerCarControl.CarDamage();

            }

        }
        if (collision.gameObject.tag == "Board")
        {
            // One hit effect per contact point.
            foreach (ContactPoint hitObstacle in collision.contacts)
            {

                Instantiate(obstacleHit, hitObstacle.point, Quaternion.identity);


            }


        }
    }




    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Train")
        {
            GameControlManager.isStucked = true;
        }
        if (other.gameObject.tag == "SideTrigger")
        {

            GameControlManager.PlayerCar_savedPosition = GameObject.FindGameObjectWithTag("PlayerCar").transform.position;
            GameControlManager.PlayerCar_savedRotation = GameObject.FindGameObjectWithTag("PlayerCar").transform.localEulerAngles;

        }
        if (other.gameObject.tag == "Boundary")
        {

            GameControlManager.isStucked = true;

        }

        if (other.gameObject.tag == "Gems")
        {
            CollisionSound.CoinCollected = true;
            GameControlManager.LevelCoinCollect++;
            Destroy(other.gameObject);
        }
        // A boundary contact both marks the car stuck (above) and starts the blink phase here.
        if (other.gameObject.tag == "Boundary")
        {

            GameControlManager.isRegenerate = true;
            
        }
        if (other.gameObject.tag == "Jumper")
        {
            GameControlManager.hasJumped = true;
        }

    }
    private void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = 0.2f;
        shake_decay = 0.002f;
    }
}
