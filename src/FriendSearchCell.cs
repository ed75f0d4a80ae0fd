/*
 * One row in a search or nearby-player list, showing a PBFriend's basic info with buttons to send
 * a friend request or to dismiss the player.
 */
using UnityEngine;
using net_protocol;
	
public class FriendSearchCell:FriendInfoBaseCell {

	void OnInviteBtn()
	{
		CClientSendMessage.SendFriendApply(RoleId);
	}

    void OnCancleBtn()
    {
        Client.DoCancleAddFriend();
        // The player is removed from the nearby list before the refresh runs, so the redrawn list
        // no longer shows them.
        Client.FriendMgr.RemoveNearPlayer(RoleId);
        Client.DoNearPlayerRefresh();
    }

	public override void SetCellData (object cellData)
	{
        if (cellData == null)
        {
            return;
        }
		// Non-null cellData must be a PBFriend.
		PBFriend info = cellData as PBFriend;

        SetPlayerBaseInfo(info.role_name, info.level, info.combat_power, info.roleId, info.occupation,info.upgraded_occupation);
    }
}
