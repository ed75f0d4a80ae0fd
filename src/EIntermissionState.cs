/*
 * Holds integer codes for a moving state and an intermission state.
 */
using UnityEngine;

public class EIntermissionState
{
    public const int E_MOVE = 1;
    //进入休息
    public const int E_INTERMISSION = 2;
}
