using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// 附近的朋友显示界面
/// </summary>
public class FriendNearRoleController : MonoBehaviour 
{
    public TableViewController mTableViewCtrl;
    void Start()
    {

        // Subscribed in OnEnable and removed in OnDisable, so the list keeps refreshing once the
        // object is disabled and enabled again.
        mTableViewCtrl.Init();
        NearPlayerRefresh();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.NearPlayerRefresh += new Client.OnNearPlayerRefresh(NearPlayerRefresh);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.NearPlayerRefresh -= new Client.OnNearPlayerRefresh(NearPlayerRefresh);
    }

    /// <summary>
    /// 刷新附近好友方法
    /// </summary>
    void NearPlayerRefresh()
    {
        List<PBFriend> friends = Client.FriendMgr.NearFriendList;

        // A null list keeps the current cells, and an empty list is passed through.
        if (friends == null) {
            return;
        }
        mTableViewCtrl.SetDataSources<PBFriend>(friends, false);
    }
}
