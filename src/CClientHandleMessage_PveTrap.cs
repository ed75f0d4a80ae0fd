/*
 * Plays the PVE blast trap skill on the active SceneControl, and does nothing when there is none.
 */
using UnityEngine;
using net_protocol;


/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage
{


    /// <summary>
    /// PVE爆破陷阱开始
    /// </summary>
    void HandlePveTrapStart(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        SceneControl.mSelf.PlayTrapSkill();
    }
}
