/*
 * Row in the friend-removal list: fills the labels from a PBFriend and, on the delete button, asks
 * for confirmation before sending a remove request for this friend's RoleId.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// 删除好友界面Cell
/// </summary>
public class FriendDeleteCell : FriendInfoBaseCell 
{
    public override void SetPlayerInfo(PBFriend friendInfo, GameObject dragPanelObject, GameObject scrollBtn)
    {
        base.SetPlayerInfo(friendInfo, dragPanelObject, scrollBtn);
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }
        PBFriend friendInfo = cellData as PBFriend;
        mFriend = friendInfo;
        SetPlayerBaseInfo(friendInfo.role_name, friendInfo.level, friendInfo.combat_power, friendInfo.roleId, friendInfo.occupation, friendInfo.upgraded_occupation);
    }

    void OnDeleteBtn()
    {
        MessageBox msgBox = new MessageBox();
        // Needs SetCellData to have stored mFriend; text 61 gets the friend's name inserted, and
        // the removal is sent only from the confirm callback.
        string strTmp = string.Format(CDataMgr.GetText(61), mFriend.role_name);
        msgBox.Show(strTmp, null, delegate()
        {
            CClientSendMessage.SendRemoveFriend(RoleId);
        }, null);
    }
}
