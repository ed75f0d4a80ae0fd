/*
 * Shows a ranking list and the player's own standing, built from the shared
 * Client.PvPStrideRankMgr state. A rank-list event rewrites the labels and rebuilds the rows from
 * rankTop. A config event fills the button and rule texts. The display button swaps the rows to
 * rankEnd. Rows are prefab copies under one parent, which is cleared before each rebuild and on
 * destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PvPStrideRankController : MonoBehaviour {

	public UILabel m_ruleLabel;

	public GameObject m_cellPrefab;
	public GameObject m_cellParent;
	public UILabel[] m_BtnLabels;
	
	public UILabel m_DisplayBtnLabel;
	
	public UILabel m_MyselfRankLabel;

    public UILabel m_TimeLabel;

	public UILabel m_PlayerRankLabel;

	public UILabel m_PlayerScoreLabel;
	
	void Awake()
	{
		// Subscribed here and removed in OnDestroy, so a destroyed panel gets no more callbacks.
		Singleton<Client>.Instance.PvSRankList += OnRankListUpdate;
        Singleton<Client>.Instance.PvSRankConfig += OnConfigChange;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.PvSRankList -= OnRankListUpdate;
        Singleton<Client>.Instance.PvSRankConfig -= OnConfigChange;
		clearRankList();
	}

	// Use this for initialization
	void Start () {
		// CanUpdateRankInfo is false once the rule text is non-empty, so the texts are filled now
		// instead of waiting for the config event.
		if(!Client.PvPStrideRankMgr.CanUpdateRankInfo())
			OnConfigChange();
			
	}
	
	void OnRankListUpdate()
	{
		refreshLabel();
		clearRankList();
		refreshRankList(Client.PvPStrideRankMgr.rankTop);
	}
	
	void clearRankList() 
	{ 
		PvPStrideRankCell[] cells = m_cellParent.GetComponentsInChildren<PvPStrideRankCell>();
		
		foreach (PvPStrideRankCell cell in cells) 
		{
			// DestroyImmediate removes the rows at once, so the rebuild that follows does not sit
			// beside rows still pending destruction at frame end.
			DestroyImmediate(cell.gameObject);
		}
		
		// Resets any drag offset so a new list starts at its top.
		m_cellParent.transform.localPosition = Vector3.zero;		
	}
	
	void refreshLabel()
	{
		int myRank = Client.PvPStrideRankMgr.MyRank;

        m_TimeLabel.text = string.Empty;
        // Only status 1 or 2 shows a time text; any other value leaves the label empty.
        if (Client.PvPStrideRankMgr.RankStatus == 1)
        {
            m_TimeLabel.text = CDataMgr.GetText(EClientText.E_CT_3164);
        }
        if (Client.PvPStrideRankMgr.RankStatus == 2)
        {
            m_TimeLabel.text = CDataMgr.GetText(EClientText.E_CT_3165); 
        }
		
		m_PlayerScoreLabel.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_3161), Client.PvPStrideRankMgr.MyPoint);
		
		// A rank of 0 or below counts as unranked and shows the unranked texts.
		if(myRank > 0)
		{
			m_MyselfRankLabel.text = CDataMgr.GetText(EClientText.E_CT_7025);
			m_PlayerRankLabel.text = string.Format("{0} {1}",CDataMgr.GetText(EClientText.E_CT_7029),myRank);		
			m_DisplayBtnLabel.text = CDataMgr.GetText(EClientText.E_CT_7028);
		}
		else
		{
			m_MyselfRankLabel.text = CDataMgr.GetText(EClientText.E_CT_7026);
			m_PlayerRankLabel.text = string.Format("{0} {1}",CDataMgr.GetText(EClientText.E_CT_7029),CDataMgr.GetText(EClientText.E_CT_7030));		
			m_DisplayBtnLabel.text = CDataMgr.GetText(EClientText.E_CT_7027);		
		}
	}
	
	void refreshRankList(List<S2CConsumeRankData> rankDatas)
	{
		int myRank = Client.PvPStrideRankMgr.MyRank;
		int index = 0;
		Vector3 start_position = Vector3.zero;
		
		foreach(S2CConsumeRankData rankData in rankDatas)
		{
			GameObject new_cell = NGUITools.AddChild(m_cellParent, m_cellPrefab);
			PvPStrideRankCell cell = new_cell.GetComponent<PvPStrideRankCell>();
			cell.InitItemCellInfo(rankData.idx, rankData.rolename, rankData.servername, rankData.point);
			// Highlights the row whose idx equals the player's own rank.
			cell.ChooseRoleCell(myRank == rankData.idx);
			
			UIDragObject dragObject = new_cell.GetComponent<UIDragObject>();
			// Every row drags the shared parent, so dragging any row scrolls the whole list.
			dragObject.target = m_cellParent.transform;
			// Rows step down 58 units from y 114: index 0 at 114, 1 at 56, 2 at -2.
			start_position.y = 114 - 58*index;
			new_cell.transform.localPosition = start_position;
			index ++;
		}
	}
	
	void OnConfigChange()
	{   
		// Button texts are set only when exactly three labels are assigned.
		if(m_BtnLabels.Length == 3)
		{
			m_BtnLabels[0].text = string.Format(CDataMgr.GetText(EClientText.E_CT_3160),Client.PvPStrideRankMgr.BtnText1);
			m_BtnLabels[1].text = string.Format(CDataMgr.GetText(EClientText.E_CT_3160),Client.PvPStrideRankMgr.BtnText2);
			m_BtnLabels[2].text = CDataMgr.GetText(EClientText.E_CT_3163);
		}
		
		m_ruleLabel.text = Client.PvPStrideRankMgr.ConsumeRule.Trim();
	}

	void OnDisplayBtnClick()
	{
		clearRankList();
		// Shows rankEnd in place of rankTop without touching the labels; the next rank-list event
		// puts rankTop back.
		refreshRankList(Client.PvPStrideRankMgr.rankEnd);
	}
}
