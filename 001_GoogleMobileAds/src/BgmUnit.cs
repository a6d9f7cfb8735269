/*
 * Holds a background-music play type with an index and time value.
 */
using UnityEngine;


public class BgmUnit
{
    public BGM_PLAY type;
    public int procIndex;
    public float timeTick;
}
