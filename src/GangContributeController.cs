/*
 * Contribute panel: shows the gang's fund and the player's contribution over its running total,
 * refreshing on enable and on each contribute event, and in Start builds one GangContributeCell
 * per sheet row under the list node.
 */
using UnityEngine;


public class GangContributeController : MonoBehaviour {
    public UILabel MyContri;
    public UILabel GangMoney;
    public GameObject m_DonateList;
    public GameObject m_DonatePrefab;
    public GangSenceController m_Ctrl;
    public int cellHeight = 81;
    public int space = 10;
    void On_DoSetInfo() {
        if (m_Ctrl.GangMgr == null || m_Ctrl.GangMgr.CurGang == null ||m_Ctrl.GangMgr.Me==null) {
            return;
        }
        GangMoney.text = string.Format("{0}",m_Ctrl.GangMgr.CurGang.gang_exp);
        // The aggregate is wrapped in an NGUI color tag, so only it is drawn in that color.
        MyContri.text = string.Format("{0}/[fff8e7]{1}[-]", m_Ctrl.GangMgr.Me.gang_contribution,m_Ctrl.GangMgr.Me.gang_contribution_aggregate);
    }

    void OnEnable() {
        On_DoSetInfo();
        Client.Instance.GangContributeManager += ShowSuc;
    }
    // Use this for initialization
    void Start() {
        InitUI();
    }

    /// <summary>
    /// The event arguments are not read; labels are refilled from the gang manager.
    /// </summary>
    void ShowSuc(int gang_exp, long role_id,int member_contribute,int member_contribute_aggregate)
    {
        GangMoney.text = string.Format("{0}", m_Ctrl.GangMgr.CurGang.gang_exp);
        MyContri.text = string.Format("{0}/[fff8e7]{1}[-]", m_Ctrl.GangMgr.Me.gang_contribution, m_Ctrl.GangMgr.Me.gang_contribution_aggregate);
    }
    void OnDisable() {
        Client.Instance.GangContributeManager -= ShowSuc;
    }

    void InitUI() {
        if (m_Ctrl.GangMgr == null || m_Ctrl.GangMgr.CurGang == null) {
            return;
        }
        int num = CDataMgr.GangContribute.GetRecordCount();
        for (int i = 0; i < num; i++) {
            GameObject grid = NGUITools.AddChild(m_DonateList, m_DonatePrefab);
            // Rows stack downward by cellHeight + space; with 81 and 10, row 2 sits at y = -182.
            grid.transform.localPosition = new Vector3(0, -(i * (cellHeight + space)), 0);
            GangContributeCell cell = grid.GetComponent<GangContributeCell>();
            if (cell != null) {
                cell.SetData(i,GangSenceController.mSelf.GangMgr.CurGang.gang_id);
            }
        }
    }

    void OnClose() {
        m_Ctrl.EnterGangMain();
    }

}
