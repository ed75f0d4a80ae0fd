/*
 * Shows the top-ten score ranking and the player's own score and rank from
 * PvStrideManager.GetPvsScoreRankData(). Start fills the player's row first, so myrank is known
 * when the rows are built and the player's row can be highlighted. The display button clears the
 * rows and rebuilds them from rank_self. Nothing is built when the rank data is null.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PvPTopTenController : MonoBehaviour 
{
    public UILabel m_MyselfScore;
    public UILabel m_MyselfOrder;

    public GameObject m_CellPrefab;
    public GameObject m_CellParent;
    
    public UILabel m_infoText;
    
    public UILabel m_DisplayBtnLabel;

    /// <summary>
    /// Player's own rank, set by RefreshMyRank and compared with each row's rank_index.
    /// </summary>
    int myrank = 0;


	void Start () {
        if(PvStrideManager.GetPvsScoreRankData() != null)
        {
            RefreshMyRank();
            List<WorldS2CRankRow> ranks = PvStrideManager.GetPvsScoreRankData().rank_top10;
            RefreshUI(ranks);
        }
	}



    void RefreshUI(List<WorldS2CRankRow> ranks)
    {
        Vector3 start_position = Vector3.zero;
        int index = 0;
        foreach (WorldS2CRankRow rankrow in ranks)
        {
            GameObject new_cell = NGUITools.AddChild(m_CellParent, m_CellPrefab);
            PvPScrollCell cell = new_cell.GetComponent<PvPScrollCell>();

            cell.SetData(rankrow.rank_index,rankrow.obj_name,rankrow.rank_value);
            cell.ChooseRoleCell(myrank == rankrow.rank_index);

            UIDragObject dragObject = new_cell.GetComponent<UIDragObject>();
            dragObject.target = m_CellParent.transform;
            // Rows step down 70 units from y 150.5: 150.5, 80.5, 10.5 for the first three.
            start_position.y = 150.5f - index * 70;
            new_cell.transform.localPosition = start_position;
            index++;
        }

        // The parent then moves to y -55, replacing the zero set by ClearRank.
        m_CellParent.transform.localPosition = new Vector3(0f,-55f,0f);
    }

    void RefreshMyRank()
    {
        myrank = PvStrideManager.GetPvsScoreRankData().self_index;
        int myscore = PvStrideManager.GetPvsScoreRankData().self_value;
        m_MyselfScore.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_3161), myscore);

        // Both branches show the same info text; only a rank above 0 shows the number, otherwise
        // the unranked text.
        if(myrank > 0)
        {
            m_infoText.text = CDataMgr.GetText(EClientText.E_CT_7025);
            m_MyselfOrder.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_7029), myrank);
            m_DisplayBtnLabel.text = CDataMgr.GetText(EClientText.E_CT_7028);
        }
        else
        {
            m_infoText.text = CDataMgr.GetText(EClientText.E_CT_7025);
            m_MyselfOrder.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_7029), CDataMgr.GetText(EClientText.E_CT_7030));
            m_DisplayBtnLabel.text = CDataMgr.GetText(EClientText.E_CT_7027);
        }
    }

    void ClearRank()
    {
        PvPScrollCell[] cells = m_CellParent.GetComponentsInChildren<PvPScrollCell>();

        foreach (PvPScrollCell cell in cells)
        {
            DestroyImmediate(cell.gameObject);
        }

        m_CellParent.transform.localPosition = Vector3.zero;
    }

    void OnDisplayBtnClick()
    {
        // Rows are cleared even when there is no data, leaving the list empty.
        ClearRank();
        if(PvStrideManager.GetPvsScoreRankData() != null)
          {
            List<WorldS2CRankRow> ranks = PvStrideManager.GetPvsScoreRankData().rank_self;
            RefreshUI(ranks);
         }
    }
}
