/*
 * Spawns and respawns the player car and makes it blink after a respawn. Each frame, Update works
 * through the shared GameControlManager flags in order: it does the first spawn at level start,
 * respawns at the saved pose after a fall, and respawns at the nearest route waypoint when the car
 * is stuck. It then runs a blink cycle while isRegenerate is set. PlayerCarCollision raises the
 * fall and stuck flags and saves the pose, and this class consumes and clears them. Every spawned
 * instance is stored in GameControlManager.CurrentCar.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitPlayerCar : MonoBehaviour
{
    public GameObject PlayerInitRoute;
    public GameObject[] PlayerCarPrefab;
    /// <summary>
    /// Filled with PlayerInitRoute and its descendants by checkChildWayPoint, searched by
    /// ClosestRouteDistance, and cleared after a stuck respawn.
    /// </summary>
    public List<GameObject> ObjectPool = new List<GameObject>();
    private List<Vector3> CarInitPosition = new List<Vector3>();
    private List<Vector3> CarInitRotation = new List<Vector3>();
    private bool isExist = true;
    /// <summary>
    /// Seconds into the current blink cycle.
    /// </summary>
    private float RegeneratingTime = 2;
    /// <summary>
    /// Completed blink cycles; five end the blink phase.
    /// </summary>
    private float blinkCount = 0;
    public bool blink_effect;
    private int i;

    // Use this for initialization
    void Start()
    {
        isExist = true;
        blink_effect = true;
        RegeneratingTime = 0;
        blinkCount = 0;

    }
    private int getLevelNumber()
    {
        return LevelCounter.LevelCount;
    }
    void Update()
    {

        // isLevelStart makes the first spawn happen once per level. The spawn pose comes from
        // LevelManager arrays indexed by the current level number, which must be within their
        // bounds.
        if (!GameControlManager.isLevelStart)
        {
            GameControlManager.isLevelStart = true;
            GameObject carinitial = (GameObject)Instantiate(PlayerCarPrefab[GameControlManager.SelectedCar], LevelManager.CarPosition[getLevelNumber()], Quaternion.Euler(LevelManager.CarRotation[getLevelNumber()]));
            GameControlManager.CurrentCar = carinitial;


        }
        // A fall counts only when no object tagged PlayerCar remains and the fall flag is set,
        // that is, after PlayerCarCollision has destroyed the car.
        if (GameObject.FindGameObjectWithTag("PlayerCar") == null && GameControlManager.PlayerCar_Fall)
        {

            isExist = false;

        }

        if (isExist == false)
        {

            Debug.Log("hiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii");
            GameControlManager.PlayerCar_Fall = false;
            isExist = true;
            i = 2;
            // The car reappears at the pose last saved on a SideTrigger contact, then blinks.
            GameObject carinitial = (GameObject)Instantiate(PlayerCarPrefab[GameControlManager.SelectedCar], GameControlManager.PlayerCar_savedPosition, Quaternion.Euler(GameControlManager.PlayerCar_savedRotation));
            GameControlManager.CurrentCar = carinitial;
            GameControlManager.isRegenerate = true;

        }

        if (GameControlManager.isStucked)
        {
            GameControlManager.isRegenerate = true;
            GameControlManager.isStucked = false;
            // Destroy takes effect only after the current Update loop, so ClosestRouteDistance
            // below still finds this car and measures from its position.
            Destroy(GameObject.FindGameObjectWithTag("PlayerCar").gameObject);
            // A nearest waypoint named OnSlope also raises ShowUpgradePrompt.
            if (ClosestRouteDistance().transform.name == "OnSlope")
            {
               GameControlManager.ShowUpgradePrompt = true; 
            }
            GameObject reinit = (GameObject)Instantiate(PlayerCarPrefab[GameControlManager.SelectedCar], ClosestRouteDistance().transform.position, Quaternion.Euler(ClosestRouteDistance().transform.localEulerAngles));
            GameControlManager.CurrentCar = reinit;
            GameControlManager.isRegenerate = true;
            ObjectPool.Clear();



        }


        // The car body and its four wheel renderers are hidden while RegeneratingTime is under 0.1
        // s and shown after 0.1 s. After 0.15 s the timer resets and one blink is counted. Five
        // cycles, about 0.75 s, clear isRegenerate. The car must exist and have these child paths.
        if (GameControlManager.isRegenerate == true)
        {

            float maxtime = 0.1f;
            Renderer renderer = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("CarBody").transform.renderer;
            Renderer renderer1 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/LF_W").transform.renderer;
            Renderer renderer2 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/RF_W").transform.renderer;
            Renderer renderer3 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/LR_W").transform.renderer;
            Renderer renderer4 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/RR_W").transform.renderer;
            RegeneratingTime += Time.deltaTime;
            if (RegeneratingTime < maxtime)
            {

                renderer.enabled = false;
                renderer1.enabled = false;
                renderer2.enabled = false;
                renderer3.enabled = false;
                renderer4.enabled = false;
            }
            if (RegeneratingTime > maxtime)
            {
                renderer.enabled = true;
                renderer1.enabled = true;
                renderer2.enabled = true;
                renderer3.enabled = true;
                renderer4.enabled = true;
            }

            if (RegeneratingTime > maxtime * 1.5)
            {
                blinkCount++;
                RegeneratingTime = 0;
            }



            if (blinkCount >= 5)
            {
                blinkCount = 0;
                GameControlManager.isRegenerate = false;


            }
        }


    }
    /// <summary>
    /// Runs the same blink cycle, on the same fields, as the block in Update.
    /// </summary>
    private void BlinkPlayerCar()
    {


        float maxtime = 0.1f;
        Renderer renderer = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("CarBody").transform.renderer;
        Renderer renderer1 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/LF_W").transform.renderer;
        Renderer renderer2 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/RF_W").transform.renderer;
        Renderer renderer3 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/LR_W").transform.renderer;
        Renderer renderer4 = GameObject.FindGameObjectWithTag("PlayerCar").transform.FindChild("Car_Wheel/RR_W").transform.renderer;
        RegeneratingTime += Time.deltaTime;
        if (RegeneratingTime < maxtime)
        {

            renderer.enabled = false;
            renderer1.enabled = false;
            renderer2.enabled = false;
            renderer3.enabled = false;
            renderer4.enabled = false;
        }
        if (RegeneratingTime > maxtime)
        {
            renderer.enabled = true;
            renderer1.enabled = true;
            renderer2.enabled = true;
            renderer3.enabled = true;
            renderer4.enabled = true;
        }

        if (RegeneratingTime > maxtime * 1.5)
        {
            blinkCount++;
            RegeneratingTime = 0;
        }



        if (blinkCount >= 5)
        {
            blinkCount = 0;
            GameControlManager.isRegenerate = false;


        }



    }
    /// <summary>
    /// GetComponentsInChildren includes PlayerInitRoute's own transform, so the route root is also
    /// a candidate. Each call appends to ObjectPool without clearing it.
    /// </summary>
    public void checkChildWayPoint()
    {

        Transform[] allChildlist = PlayerInitRoute.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildlist)
        {

            ObjectPool.Add(child.gameObject);
        }

    }

    /// <summary>
    /// Linear search for the pool entry nearest the object tagged PlayerCar; on a tie the earlier
    /// entry wins. The pool is never empty here, because checkChildWayPoint always adds at least
    /// the route root.
    /// </summary>
    public GameObject ClosestRouteDistance()
    {
        checkChildWayPoint();
        float distance = Vector3.Distance(ObjectPool[0].transform.position, GameObject.FindGameObjectWithTag("PlayerCar").transform.position);
        int index = 0;
        for (int i = 1; i < ObjectPool.Count; i++)
        {

            float tempdistance = Vector3.Distance(ObjectPool[i].transform.position, GameObject.FindGameObjectWithTag("PlayerCar").transform.position);
            if (tempdistance < distance)
            {
                distance = tempdistance;
                index = i;
            }

        }
        return ObjectPool[index];
    }
}
