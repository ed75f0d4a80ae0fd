/*
 * Runs the add-friend panel. It lists nearby players from the friend manager in a table view and
 * lets the player search by name. Client events deliver new nearby lists, search results and
 * cancellations; OnEnable subscribes to them and OnDisable removes them. A search hit appears in a
 * single lazily created cell, which a cancel event destroys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
public class FriendsAddUIController : MonoBehaviour
{
    public TableViewController mTableViewCtrl;

    public UILabel SearchInputLbl;

    public GameObject CellPanel;
    private GameObject mSearchFriendCell;
    private string mSearchFriendCellPath = "HeroFriends/SearchFriendCell";
    void Awake()
    {
        SearchInputLbl.text = CDataMgr.GetText(200022);
    }

    void Start()
    {
        mTableViewCtrl.Init();
        NearPlayerRefresh();
    }
    /// <summary>
    /// On the first activation OnEnable runs before Start, so Init and the refresh happen twice. On
    /// later re-enables only this path runs.
    /// </summary>
    void OnEnable()
    {
        Singleton<Client>.Instance.NearPlayerRefresh += NearPlayerRefresh;
        Singleton<Client>.Instance.FriendSearchResult += AddFriendSearchCell;
        Singleton<Client>.Instance.CancleAddFriend += DoCancleAddFriend;

        mTableViewCtrl.Init();
        NearPlayerRefresh();
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.NearPlayerRefresh -= NearPlayerRefresh;
        Singleton<Client>.Instance.FriendSearchResult -= AddFriendSearchCell;
        Singleton<Client>.Instance.CancleAddFriend -= DoCancleAddFriend;
    }
    void NearPlayerRefresh()
    {
        List<PBFriend> NearPlayerList = Client.FriendMgr.NearFriendList;
        // A null list means none has been received yet, and the table keeps its current rows.
        if (NearPlayerList == null)
            return;

        mTableViewCtrl.SetDataSources(NearPlayerList, false);
    }

    void AddFriendSearchCell(PBFriend searchFriend)
    {
        if (mSearchFriendCell == null)
        {
            // The cell is created once, beside CellPanel rather than inside it. Children 0 and 1
            // have their collider centers moved one unit toward negative z, child 3 is tinted
            // white, and the cell sits at z -2.
            mSearchFriendCell = NGUITools.AddChildByPath(mSearchFriendCellPath, this.CellPanel.transform.parent.gameObject);
            mSearchFriendCell.transform.GetChild(3).GetComponent<UISprite>().color = Color.white;
            mSearchFriendCell.transform.GetChild(0).GetComponent<BoxCollider>().center += new Vector3(0, 0, -1);
            mSearchFriendCell.transform.GetChild(1).GetComponent<BoxCollider>().center += new Vector3(0, 0, -1);
            mSearchFriendCell.transform.localPosition = new Vector3(0, -15, -2);
        }
        
        GameObjectOperator.SetGameObjectActive(mSearchFriendCell);
        
        FriendInfoBaseCell friendCell = mSearchFriendCell.GetComponent<FriendInfoBaseCell>();
        if (friendCell != null)
        {
            friendCell.SetPlayerInfo(searchFriend, this.CellPanel.transform.parent.gameObject);
        }
    }

    void DoCancleAddFriend()
    {
        // After Destroy the reference compares equal to null in Unity, so the next search result
        // builds a new cell.
        if (mSearchFriendCell == null || !mSearchFriendCell.activeInHierarchy||!mSearchFriendCell.activeSelf)
        {
            return;
        }
        
        GameObject.Destroy(mSearchFriendCell);
    }

    void OnSearchBtn()
    {
        UIInput tempInput = this.SearchInputLbl.transform.parent.GetComponentInChildren<UIInput>();
        if (tempInput == null)
        {
            return;
        }
        // Empty input and input still equal to the UIInput placeholder are skipped. The player's
        // own name gets prompt 9022 and a name already in the friend list gets 9023; neither sends
        // a request.
        if (!string.IsNullOrEmpty(SearchInputLbl.text) && !tempInput.DefaultText.Equals(SearchInputLbl.text))
        {            
            if (SearchInputLbl.text.Equals(Client.ClientRole.name))
            {
                Client.DoTishiCentreSimple(9022, 1);
                return;
            }
            for (int i = 0; i < Client.FriendMgr.Friends.Count; i++)
            {
                if (Client.FriendMgr.Friends[i].role_name.Equals(SearchInputLbl.text))
                {
                    Client.DoTishiCentreSimple(9023, 1);
                    return;
                }
            }

            CClientSendMessage.SendSearchFriend(SearchInputLbl.text);
        }

    }


}
