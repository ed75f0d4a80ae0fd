/*
 * Handles a pushed tower's life change: a nonzero boxed int is sent with the attacked session id,
 * and the blood bar is then refreshed from the HP percentage either way.
 */
using UnityEngine;

public class PushedTowerControl : MonoBehaviour
{

    /// <summary>
    /// 被攻击方控制器
    /// </summary>   
    public UnderAttackControl UnderAttackControl;

    /// <summary>
    /// 血条
    /// </summary>
    public HeadBloodControl BloodControl;

    void OnLifeChanged(object obj)
    {
        int value = (int)obj;
        if (value != 0)
            CClientSendMessage.SendPushedTowerUnderAttack(UnderAttackControl.SessionId,(int)obj);
        BloodControl.BloodPercent = this.UnderAttackControl.GetHPPer();
    }
}
