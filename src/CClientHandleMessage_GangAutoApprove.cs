/*
 * Passes the guild auto-approve minimum level, minimum combat power and on/off flag to
 * Client.DoGangAutoApprove. A null payload raises no event.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 自动审批
    /// <summary>
    /// 自动审批
    /// </summary>
    void HandleGangAutoApprove(CNetRecvMsg msg)
    {
        PBGangAutoApprove pbGangGangAutoApprove = msg.DeSerializeProtocol<PBGangAutoApprove>();
        if (pbGangGangAutoApprove != null) Client.DoGangAutoApprove(pbGangGangAutoApprove.min_level, pbGangGangAutoApprove.min_combat_power, pbGangGangAutoApprove.isAuto);
    }
    #endregion
}
