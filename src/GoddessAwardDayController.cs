/*
 * Represents one day cell in the award panel. SetData fills the day label, the button text and
 * state, and the item cells for one goddess-day entry, and keeps that goddess id and day. Clicking
 * the claim button sends a claim request for the pair. When the client raises the award-success
 * event for the same pair, the cell disables its button, shows a tip and marks the matching
 * entries in the shared daily-award list as claimed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoddessAwardDayController : MonoBehaviour
{
    public UIImageButton m_obtainBtn;
    private int m_goddessID;
    private int m_dayNum;
    public int Day
    {
        get { return m_dayNum; }
        set { m_dayNum = value; }
    }
    public GameObject m_awardPrefab;
    public GameObject m_awardParent;
    public UILabel m_btnLabel;           // 按钮文字
    public UILabel m_dayLabel;              // 第几天

    private void Awake()
    {
        // The cell subscribes here and unsubscribes in OnDestroy, so a destroyed cell is no longer
        // called by the success event.
        Singleton<Client>.Instance.ObtainGoddessAwardSuccess += RestBtn;
    }
    private void OnDestroy()
    {
        Singleton<Client>.Instance.ObtainGoddessAwardSuccess -= RestBtn;
    }


    /// <summary>
    /// A btnFlag of 1 enables the claim button and any other value disables it. An IsGet above zero
    /// picks the claimed text. Only awards of type 3 become item cells, with param1 as the item id
    /// and param2 as the count.
    /// </summary>
    public void SetData(int gid, int day, int btnFlag, int IsGet,  List<net_protocol.PBAward> awards)
    {
        m_goddessID = gid;
        m_dayNum = day;
        m_dayLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3230), day);
        if (IsGet > 0)
        {
            m_btnLabel.text = CDataMgr.GetText(3029);
        }
        else
        {
            m_btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3030);
        }
        m_obtainBtn.enable = (btnFlag == 1) ? true : false;

        // Old item cells are destroyed immediately so the grid reposition below doesn't count
        // them; the cell is refilled whenever another goddess is shown.
        ClearData();
        foreach (var award in awards)
        {
            if (award.type == 3)
            {
                AddItem((int)award.param1, award.param2);
            }
        }
        m_awardParent.GetComponent<UIGrid>().repositionNow = true;
    }
    private void ClearData()
    {
        var awards = m_awardParent.GetComponentsInChildren<ItemCell>();
        for (int i = 0; i < awards.Length; ++i)
        {
            DestroyImmediate(awards[i].gameObject);
        }
    }
    private void AddItem(int itemId, int count)
    {
        GameObject prefab = NGUITools.AddChild(m_awardParent, m_awardPrefab);
        ItemCell cell = prefab.AddComponent<ItemCell>();
        cell.SetItem(new CItem(itemId));
        // A count of zero or less leaves the count display unset.
        if (count > 0)
        {
            cell.SetItemCount(count);
        }
    }
    private void OnObtainGift()
    {
        // m_goddessID stays zero until SetData runs, so a cell that was never filled sends
        // nothing.
        if (m_goddessID > 0 && m_dayNum > 0)
        {
            CClientSendMessage.SendObtainGoddessAward(m_goddessID, m_dayNum);
        }
    }
    /// <summary>
    /// Every day cell receives the event, but only the one with the matching goddess id and day
    /// reacts. Setting available to 0 and get_time to 1 makes later SetData calls for this entry
    /// show it as claimed with the button disabled.
    /// </summary>
    private void RestBtn(int gid,int day)
    {
        if (gid == m_goddessID && day == m_dayNum)
        {
            m_obtainBtn.enable = false;
            m_btnLabel.text = CDataMgr.GetText(3029);
            TextTip.Add("Prefab/UI/TextTip", m_obtainBtn.gameObject, CDataMgr.GetText(7087), Color.green, Vector3.zero);

            foreach (var daily in Client.GoddessMgr.m_dailyAwards)
            {
                if (gid == daily.lakessId && daily.day == day)
                {
                    daily.available = 0;
                    daily.get_time = 1;
                }
            }
        }
    }
}
