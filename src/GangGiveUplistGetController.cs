/*
 * Lists gang members for leadership transfer, redrawing on enable and on every member-list
 * refresh.
 */
using net_protocol;
using UnityEngine;

public class GangGiveUplistGetController : MonoBehaviour {
    public TableViewController mTableViewController;
    void OnEnable() {

        Client.Instance.GangRefreshMemberList += RefreshUI;
        RefreshUI();
    }

    void OnDisable() {
        Client.Instance.GangRefreshMemberList -= RefreshUI;
    }

    void RefreshUI() {
        // Each redraw resets the table position and reinitializes it before assigning the member
        // list.
        mTableViewController.transform.localPosition = new Vector3(0, 86, 0);
        mTableViewController.Init();
        mTableViewController.SetDataSources<PBGangMember>(GangSenceController.mSelf.GangMgr.GangMemberList.member, false);
    }
}
