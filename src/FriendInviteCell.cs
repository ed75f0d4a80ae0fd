/*
 * Row for an incoming friend request: shows the requester and sends accept or refuse for the
 * RoleId that SetCellData stores through SetPlayerBaseInfo.
 */
using UnityEngine;

using net_protocol;
public class FriendInviteCell : FriendInfoBaseCell 
{

    void OnReceiveBtn()
    {
        CClientSendMessage.SendFriendApplyPast(RoleId);
    }
    void OnRejectBtn()
    {
        CClientSendMessage.SendFriendApplyRefuse(RoleId);
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }
        PBFriend friendInfo = cellData as PBFriend;
        SetPlayerBaseInfo(friendInfo.role_name, friendInfo.level,friendInfo.combat_power,friendInfo.roleId,friendInfo.occupation,friendInfo.upgraded_occupation);
    }
}
