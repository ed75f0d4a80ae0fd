/*
 * Lists pending friend requests in a table view. It asks the server for the request list and
 * presents at start, and redraws whenever the Client raises FriendApplyList.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;
public class FriendInviteUIController : MonoBehaviour 
{
    public TableViewController mTableViewCtrl;
    public UILineFlowLayout CellParent;

    void Start()
    {
        CClientSendMessage.SendGetFriendApplyList();
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);
        // OnEnable runs before Start on first activation, so Init and the refresh happen twice
        // then.
        mTableViewCtrl.Init();
        RefreshApplyList();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.FriendApplyList += new Client.OnFriendApplyList(RefreshApplyList);
        mTableViewCtrl.Init();
        RefreshApplyList();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FriendApplyList -= new Client.OnFriendApplyList(RefreshApplyList);
    }
    void RefreshApplyList()
    {
        // this == null catches a destroyed component still reached by the event.
        if (this == null || this.gameObject==null || CellParent==null)
        {
            return;
        }
        List<PBFriend> tempDatas = Client.FriendMgr.FriendApplyList;
        // An empty or missing list clears every child under CellParent instead of passing empty
        // data to the table.
        if (Client.FriendMgr.FriendApplyList == null || Client.FriendMgr.FriendApplyList.Count == 0)
        {  
            NGUITools.RemoveChild(CellParent.transform);
            return;
        }
        mTableViewCtrl.SetDataSources<PBFriend>(tempDatas, false);
    }
}
