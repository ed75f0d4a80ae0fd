/*
 * Builds the daily-award panel for up to three goddesses. On start it fills three name labels from
 * the goddess table and spawns five day cells under a grid. It then shows the first goddess that
 * has award data. Each day cell gets its Day index here and is filled later by RefreshAward, which
 * matches entries in the goddess manager's daily-award list by goddess id and day. Tab buttons are
 * clickable only for goddesses with data, and the tab handlers re-run RefreshAward for their
 * goddess.
 */
using UnityEngine;

public class GoddessAwardController : MonoBehaviour
{
    public Transform ScrollBar;
    public GameObject[] Tabs;
    public UILabel m_goddessName01;
    public UILabel m_goddessName02;
    public UILabel m_goddessName03;
    /// <summary>
    /// Number of day cells created, so RefreshAward can only fill days 1 through this value.
    /// </summary>
    private static readonly int Goddess_Award_DayNum = 5;
    public GameObject m_DailyPrefab;
    public GameObject m_DailyParent;

    private void Start()
    {
        string name1 = CDataMgr.Goddess.GetData<string>(1, WDB_Goddess.Name);
        string name2 = CDataMgr.Goddess.GetData<string>(2, WDB_Goddess.Name);
        string name3 = CDataMgr.Goddess.GetData<string>(3, WDB_Goddess.Name);
        m_goddessName01.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3227), name1);
        m_goddessName02.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3227), name2);
        m_goddessName03.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3227), name3);
        InitPrefab();
        RefreshUI();
    }
    private void OnClose()
    {
        Destroy(gameObject);
    }

    private void InitPrefab()
    {
        // Days are numbered from 1 so they compare directly with the day field of the award
        // entries.
        for (int i = 1; i <= Goddess_Award_DayNum; ++i)
        {
            GameObject go = NGUITools.AddChild(m_DailyParent, m_DailyPrefab);
            if (go != null)
            {
                // The prefab's existing drag component moves the grid itself. A second one is
                // added so the same drag also moves the scroll bar, inverted on Y and kept within
                // the panel.
                UIDragObject drag1 = go.GetComponent<UIDragObject>();
                drag1.target = m_DailyParent.transform;
                UIDragObject drag2 = go.AddComponent<UIDragObject>();
                drag2.target = ScrollBar;
                drag2.scale = new Vector3(0, -1, 0);
                drag2.restrictWithinPanel = true;
                GoddessAwardDayController day = go.GetComponent<GoddessAwardDayController>();
                day.Day = i;
            }
        }
        // Asks the grid to lay out the newly added cells.
        m_DailyParent.GetComponent<UIGrid>().repositionNow = true;
    }
    private void RefreshUI()
    {
        // Tries goddesses 1, 2 and 3 in order and stops at the first that has data. If none has
        // data, no tab is clicked.
        bool opened = RefreshAward(1);
        if (!opened)
            opened = RefreshAward(2);
        if (!opened)
            opened = RefreshAward(3);

        for (int i = 0; i < Tabs.Length; ++i)
        {
            // Tab i belongs to goddess i + 1. Its collider is turned off when the manager holds no
            // data for that goddess, so it can't be clicked.
            Tabs[i].GetComponent<BoxCollider>().enabled = Client.GoddessMgr.HasGoddessData(i + 1);
        }
    }
    private void OnOpenAward01()
    {
        RefreshAward(1);
    }
    private void OnOpenAward02()
    {
        RefreshAward(2);
    }
    private void OnOpenAward03()
    {
        RefreshAward(3);
    }
    /// <summary>
    /// Returns false without touching the cells when the manager has no data for gid. Otherwise
    /// each day cell is set from every award entry whose goddess id and day match; if there are
    /// duplicates, the last one wins. Cells with no matching entry keep their previous contents.
    /// </summary>
    private bool RefreshAward(int gid)
    {
        bool hasData = false;
        if (Client.GoddessMgr.HasGoddessData(gid))
        {
            hasData = true;
            var children = m_DailyParent.GetComponentsInChildren<GoddessAwardDayController>();
            foreach (var child in children)
            {
                foreach (var daily in Client.GoddessMgr.m_dailyAwards)
                {
                    if (gid == daily.lakessId && daily.day == child.Day)
                    {
                        child.SetData(daily.lakessId, daily.day, daily.available, daily.get_time, daily.awards);
                    }
                }
            }
        }
        if (hasData)
        {
            // Sends OnClick to this goddess's tab at index gid - 1, so gid must run from 1 to the
            // number of tabs.
            Tabs[gid - 1].SendMessage("OnClick");
        }
        return hasData;
    }
}
