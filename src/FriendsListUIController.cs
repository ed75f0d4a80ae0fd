/*
 * Fills a table view with the friend manager's friends and redraws it each time Client raises
 * RefreshFriendData while the object is enabled.
 */
using UnityEngine;
using net_protocol;

public class FriendsListUIController : MonoBehaviour { 
    public TableViewController mTableViewCtrl;

	void Start () {
        mTableViewCtrl.Init();
        RefreshFriendList();
	}

    void OnEnable()
    {
        Client.Instance.RefreshFriendData += RefreshFriendList;
        // Init and refresh run both here and in Start, so the table refreshes on every enable.
        mTableViewCtrl.Init();
        RefreshFriendList();
    }
	
    void OnDisable()
    {
        Client.Instance.RefreshFriendData -= RefreshFriendList;
    }

    void RefreshFriendList()
    {
        // If the manager isn't ready or has no friends list, the table keeps its current rows.
        if(!Client.FriendMgr.Inited)
        {
            return;
        }
        var friendsInfo = Client.FriendMgr.Friends;
        if (friendsInfo == null)
        {
            return;
        }
        mTableViewCtrl.SetDataSources<PBFriend>(friendsInfo);
    }


	
}
