/*
 * Drives a friends panel: while enabled it subscribes to three client events, fills the table view
 * from the friend manager's list, and shows one reusable search-result cell. The search button
 * checks the typed name against the player's own name and current friends before sending a search
 * request, and the result returns through FriendSearchResult into AddFriendSearchCell. Each list
 * refresh first removes a visible search cell.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class MyFriendsUIController : MonoBehaviour 
{
    public TableViewController mTableViewCtrl;
    public UILabel SearchInputLbl;
    public GameObject CellPanel;
    private GameObject mSearchFriendCell;
    private string mSearchFriendCellPath = "HeroFriends/SearchFriendCell";
    void Start()
    {
        mTableViewCtrl.Init();
        RefreshFriendList();       
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.RefreshFriendData += RefreshFriendList;
        Singleton<Client>.Instance.FriendSearchResult += AddFriendSearchCell;
        Singleton<Client>.Instance.CancleAddFriend += DoCancleAddFriend;
        mTableViewCtrl.Init();
        RefreshFriendList();
    }

    void OnDisable()
    {
        // Mirrors the subscriptions in OnEnable so a disabled panel gets no callbacks and
        // re-enabling does not add duplicate handlers.
        Singleton<Client>.Instance.RefreshFriendData -= RefreshFriendList;
        Singleton<Client>.Instance.FriendSearchResult -= AddFriendSearchCell;
        Singleton<Client>.Instance.CancleAddFriend -= DoCancleAddFriend;

    }

    void RefreshFriendList()
    {
        // Until the manager is initialised the table keeps whatever it already shows.
        if (!Client.FriendMgr.Inited)
        {
            return;
        }
        DoCancleAddFriend();
        List<PBFriend> friendDatas = Client.FriendMgr.Friends;
        Debug.Log(Client.FriendMgr.Friends);
        if (friendDatas == null)
            return;
        mTableViewCtrl.SetDataSources<PBFriend>(friendDatas, true);
    }

    void AddFriendSearchCell(PBFriend searchFriend)
    {
        // The cell is built once and reused; after DoCancleAddFriend destroys it, Unity's null
        // check is true again and a new one is built.
        if (mSearchFriendCell == null)
        {
            mSearchFriendCell = NGUITools.AddChildByPath(mSearchFriendCellPath, CellPanel.transform.parent.gameObject);
        }
        GameObjectOperator.SetGameObjectActive(mSearchFriendCell);
        FriendInfoBaseCell fiCell = mSearchFriendCell.GetComponent<FriendInfoBaseCell>();
        if (fiCell != null)
        {
            fiCell.SetPlayerInfo(searchFriend, CellPanel.transform.parent.gameObject, null);
        }
        // Placing it under CellPanel's parent at the local origin puts it beside the table, not
        // inside it.
        mSearchFriendCell.transform.parent = CellPanel.transform.parent;
        mSearchFriendCell.transform.localPosition = Vector3.zero;
    }

    void DoCancleAddFriend()
    {
        // An inactive cell is kept rather than destroyed.
        if (mSearchFriendCell == null || !mSearchFriendCell.activeInHierarchy || !mSearchFriendCell.activeSelf)
        {
            return;
        }
        Destroy(mSearchFriendCell);
    }

    void OnSearchBtn()
    {
        UIInput inputTextField = SearchInputLbl.transform.parent.GetComponentInChildren<UIInput>();
        if (inputTextField == null)
            return;

        // When nothing is typed the label shows the input's placeholder, so that text counts as
        // empty.
        if (!string.IsNullOrEmpty(SearchInputLbl.text)
            && !inputTextField.DefaultText.Equals(SearchInputLbl.text))
        {
            if (SearchInputLbl.text.Equals(Client.ClientRole.name))
            {
                //查找的是自己
                Client.DoTishiCentreSimple(9022, 1);
                return;
            }
            for(int i=0; i < Client.FriendMgr.Friends.Count; i++)
            {
                // Case-sensitive exact match on the role name.
                if(Client.FriendMgr.Friends[i].role_name.Equals(SearchInputLbl.text))
                {
                    //已经是好友了
                    Client.DoTishiCentreSimple(9023, 1);
                    return;
                }
            }
            CClientSendMessage.SendSearchFriend(SearchInputLbl.text);
        }
    }
}
