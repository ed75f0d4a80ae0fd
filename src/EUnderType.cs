/*
 * Integer codes 0 to 4 naming which of the normal, airborne and knocked-back states an action may
 * not interrupt.
 */
using UnityEngine;

public class EUnderType  
{
    // 通用
    public const int E_COMMON = 0;
    //不可以打断普通和浮空
    public const int E_NoHitFly = 1;
    //不可以打断普通和击退
    public const int E_NoHitBack = 2;
    //任何情况下都无法释放,这条规则主要是用于普通和被浮空等情况
    public const int E_NO = 3;
    //不可以打断击退和击飞，击飞按击退
    public const int E_NoHitBackAndFlyAsBack = 4;

 
}
