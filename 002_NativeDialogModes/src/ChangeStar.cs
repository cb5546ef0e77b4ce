/*
 * Shows one of four tk2dSprite frames chosen by the level number that LevelCounter holds when the
 * object starts. The frame is reassigned every frame from that cached number.
 */
using UnityEngine;
public class ChangeStar : MonoBehaviour
{
    /// <summary>
    /// Read once in Start, so later changes to LevelCounter.LevelCount are not seen by this object.
    /// </summary>
    private int level_count;
    // Use this for initialization

    void Start()
    {
        level_count = LevelCounter.LevelCount;


    }

    // Update is called once per frame
    void Update()
    {


        // The ifs test disjoint values, so at most one applies per frame. From level 3 on, the
        // pattern repeats every six levels: two levels on frame 3, two on frame 2, one on frame 1
        // and one on frame 0. For example, level 15 gives frame 3 and level 19 gives frame 1.
        // Levels below 0 or above 19 leave the sprite unchanged.
        if (level_count == 0)
        {

            GetComponent<tk2dSprite>().spriteId = 3;
        }

        if (level_count == 1)
        {

            GetComponent<tk2dSprite>().spriteId = 1;
        }


        if (level_count == 2)
        {

            GetComponent<tk2dSprite>().spriteId = 0;
        }

        if (level_count == 3 || level_count == 4)
        {

            GetComponent<tk2dSprite>().spriteId = 3;
        }

        if (level_count == 5 || level_count == 6)
        {

            GetComponent<tk2dSprite>().spriteId = 2;
        }

        if (level_count == 7)
        {

            GetComponent<tk2dSprite>().spriteId = 1;
        }

        if (level_count == 8)
        {

            GetComponent<tk2dSprite>().spriteId = 0;
        }

        if (level_count == 9 || level_count == 10)
        {

            GetComponent<tk2dSprite>().spriteId = 3;
        }

        if (level_count == 11 || level_count == 12)
        {

            GetComponent<tk2dSprite>().spriteId = 2;
        }

        if (level_count == 13)
        {

            GetComponent<tk2dSprite>().spriteId = 1;
        }

        if (level_count == 14)
        {

            GetComponent<tk2dSprite>().spriteId = 0;
        }

        if (level_count == 15 || level_count == 16)
        {

            GetComponent<tk2dSprite>().spriteId = 3;
        }

        if (level_count == 17 || level_count == 18)
        {

            GetComponent<tk2dSprite>().spriteId = 2;
        }
        if (level_count == 19)
        {

            GetComponent<tk2dSprite>().spriteId = 1;
        }
    }
}
