/*
 * Shows one friend row from a PBFriend and orders friends for lists. FriendCommonCell copies name,
 * level, power, id and occupation into the base labels and keeps the record in PbFriend for
 * subclasses. CompareFriedsInfo puts online friends first, then higher levels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using net_protocol;
using System;
/// <summary>
/// 这是一个简单的类，城市或玩家暂时没有什么信息可存，好友就拥有许多信息，可修改这个显示朋友，记录的简易版
/// </summary>
public class FriendCommonCell : FriendInfoBaseCell
{
    public GameObject friendPrefab;
    protected PBFriend PbFriend;
    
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

        // Expects a PBFriend; the record goes into PbFriend rather than the base mFriend field,
        // and subclasses read it from there.
        PBFriend friendInfo = cellData as PBFriend;
        PbFriend = friendInfo;
        SetPlayerBaseInfo(friendInfo.role_name, friendInfo.level, friendInfo.combat_power, friendInfo.roleId, friendInfo.occupation, friendInfo.upgraded_occupation);
    }
}

public class CompareFriedsInfo : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        PBFriend left = (PBFriend)arg0;
        PBFriend right = (PBFriend)arg1;
        // Arguments are swapped so larger values sort first: two online friends at levels 30 and
        // 25 fall through to the level check, placing 30 before 25.
        int result = (right.is_online.CompareTo(left.is_online));
        if (result == 0)
        {
            return right.level.CompareTo(left.level);
        }
        else
        {
            return result;
        }
    }
}
