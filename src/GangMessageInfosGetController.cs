/*
 * Keeps the join-request table in step with the client's gang events: while enabled it rebuilds
 * the table on member-list, message-list and reject events, and once on enable.
 */
using net_protocol;
using UnityEngine;

public class GangMessageInfosGetController : MonoBehaviour
{
    public TableViewController mTableViewController;

    void OnEnable()
    {
        Singleton<Client>.Instance.GangRefreshMemberList += RefreshUI;
        Singleton<Client>.Instance.GangMemberReject += RejectId;
        Singleton<Client>.Instance.GangMessageList += RefreshUI;
        RefreshUI();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangRefreshMemberList -= RefreshUI;
        Singleton<Client>.Instance.GangMemberReject -= RejectId;
        Singleton<Client>.Instance.GangMessageList -= RefreshUI;
    }

    void RejectId(long rejectId)
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // Nothing is shown unless the player's gang_position is at least 8 and a message list
        // exists; for example, position 7 returns early.
        if (GangSenceController.mSelf.GangMgr.Me.gang_position < 8 ||
            GangSenceController.mSelf.GangMgr.GangMessageList == null)
            return;
        mTableViewController.transform.localPosition = new Vector3(0, 86, 0);
        mTableViewController.Init();
        mTableViewController.SetDataSources(GangSenceController.mSelf.GangMgr.GangMessageList.member);
    }
}
