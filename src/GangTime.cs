/*
 * Refreshes the countdown label once a second from the gang manager, from Start until the object
 * is destroyed.
 */
using UnityEngine;

public class GangTime : MonoBehaviour
{
    public UILabel LeftTime;

    void Start()
    {
        InvokeRepeating("SetLeftTime", 0f, 1f);
    }

    void SetLeftTime()
    {
        // Outside the fight countdown, or once left time is negative, the label keeps its last
        // text.
        if ((Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
            && Client.GangMgr.GetLeftTime() >= 0)
        {
            LeftTime.text = Client.GangMgr.GetFreeTime();
        }
    }

    void OnDestroy()
    {
        CancelInvoke("SetLeftTime");
    }
}
