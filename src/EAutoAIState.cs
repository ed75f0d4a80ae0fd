/*
 * Seven integer state codes, 0 through 6, held as constants with no behaviour of their own.
 */
using UnityEngine;

public class EAutoAIState
{
    public const int E_INIT = 0;
    public const int E_FIGHT = 1;
    public const int E_COMMONATTACK = 2;
    public const int E_ESCAPE = 3;
    public const int E_TRANSFORM = 4;
    public const int E_WALK_RIGHT = 5;
    public const int E_HEAL = 6;
}
