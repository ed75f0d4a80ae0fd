/*
 * Builds the quest panel's table rows for three pages: accepted quests, daily quests and everyday
 * tasks. The panel is the table's data source, so NumberOfRowsForTableView and
 * TableViewCellAtIndexPath both branch on mCurrentPageTag. Each page handler sets that tag,
 * rebuilds mCurrentQuestList (and, on the Accepted page, the padding-state list that runs beside
 * it), then calls ReloadData. Client events subscribed in Awake reload or refresh pages when
 * server data arrives, and OnDestroy removes the same handlers. Row components report size,
 * padding and disable changes back through handlers that are attached whenever a cell is
 * configured.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;

public class QuestUI : MonoBehaviour, ILKUITableViewDataSourceInterface
{
    /// <summary>
    /// Chooses which data the data-source methods read; TableViewCellAtIndexPath builds Acceptable
    /// rows the same way as Accepted rows.
    /// </summary>
    private enum QuestPageTag
    {
        Accepted = 0,   // 接受的任务
        Acceptable = 1, // 可接取的任务
        Daily = 2,      // 每日任务
        GangQuest = 3,  // 公会任务
        EverydayQuest = 4,  // 日常任务
    }

    public delegate void QuestItemDisable(LKUITableViewCell cell);
    public delegate void QuestItemSizeChanging(LKUITableViewCell cell);
    public delegate void QuestItemOnPadded(LKUITableViewCell cell);
    public delegate void QuestItemOnShrinked(LKUITableViewCell cell);

    public GameObject m_QuestItemPreb;
    public GameObject m_AcceptedLabel;
    public GameObject m_DailyLabel;
    public GameObject m_DailyQuestCountPreb;
    public GameObject AcceptedCount;
    public GameObject DailyCount;
    public GameObject EverydayCount;
    public GameObject EverydayPrb;
    public GameObject EverydayTips;

    public GuideViewController m_GuideViewController;

    public QuestTableView questTableView;

    /// <summary>
    /// Rows for the current page; on the Daily page, index 0 holds a null placeholder for the
    /// header row.
    /// </summary>
    private List<Quest> mCurrentQuestList = new List<Quest>();
    /// <summary>
    /// Runs beside mCurrentQuestList by index on the Accepted page only; the Daily and Everyday
    /// pages leave it empty.
    /// </summary>
    private List<ItemPaddingState> mCurrentQuestItemPaddingStateList = new List<ItemPaddingState>();
    private QuestPageTag mCurrentPageTag;
 
    void Awake()
    {
        // Each handler added here has a matching removal in OnDestroy, so the singleton client
        // does not keep calling a destroyed panel.
        Singleton<Client>.Instance.EverydayInfo += EverydayInfo;
        Singleton<Client>.Instance.DailyQuestAccepted += RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestFinished += RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestAbandon += RefreshDailyQuest;
        Singleton<Client>.Instance.GetDailyQuest += LoadDailyQuest;
        Singleton<Client>.Instance.ShowDailyQuest += PressDailyQuestBtn;
        Singleton<Client>.Instance.QuestChange += OnSetCornerCount;
        // Runs once when the panel is created, before any Accepted page reads
        // Client.QuestMgr.DailyActivityQuest.
        Client.QuestMgr.InitDailyActivityQuest();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.EverydayInfo -= EverydayInfo;
        Singleton<Client>.Instance.DailyQuestAccepted -= RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestFinished -= RefreshDailyQuest;
        Singleton<Client>.Instance.DailyQuestAbandon -= RefreshDailyQuest;
        Singleton<Client>.Instance.GetDailyQuest -= LoadDailyQuest;
        Singleton<Client>.Instance.ShowDailyQuest -= PressDailyQuestBtn;
        Singleton<Client>.Instance.QuestChange -= OnSetCornerCount;
    }

    void OnEnable()
    {
        // Every time the panel opens, it starts on the Accepted page.
        mCurrentPageTag = QuestPageTag.Accepted;
        if(EverydayTips!=null)
        {
            EverydayTips.SetActive(false);
        }
        // The Daily tab only appears once the role reaches the configured level.
        if (Client.ClientRole.level >= CPlayerConfig.CanDoDailyQuestLV)
        {
            m_DailyLabel.SetActive(true);
        }
        else
        {
            m_DailyLabel.SetActive(false);
        }
        // Runs the Accepted tab's OnChooseButton handler, the same way PressDailyQuestBtn selects
        // the Daily tab.
        m_AcceptedLabel.SendMessage("OnChooseButton");
        questTableView.dataSource = this;
        OnSetCornerCount();
    }

    void OnSetCornerCount()
    {
        // Requests the everyday tasks; the EverydayCount badge is only updated later, when the
        // reply reaches EverydayInfo.
        CClientSendMessage.SendEverydayQuest();        
        SetCornerState(AcceptedCount, Client.QuestMgr.AcceptedQuests.Count);
        SetCornerState(DailyCount, Client.QuestMgr.DailyQuests.Count);
    }

    /// <summary>
    /// A count of zero or below hides the badge. Otherwise the count is written into the first
    /// UILabel found, inactive children included; for example, 3 shows as "3".
    /// </summary>
    void SetCornerState(GameObject countCorner, int count)
    {
        if (count <= 0)
        {
            GameObjectOperator.SetGameObjectUnActive(countCorner);
            return;
        }
        GameObjectOperator.SetGameObjectActive(countCorner);
        UILabel[] label = countCorner.GetComponentsInChildren<UILabel>(true);
        label[0].text = count.ToString();
    }

    /// <summary>
    /// Returns true only when the everyday list holds at least one entry whose is_award is false; a
    /// null or empty list gives false.
    /// </summary>
    bool IsViewTips()
    {
        if (Client.QuestMgr != null && Client.QuestMgr.EverydayInfo != null)
        {
            if (Client.QuestMgr.EverydayInfo.Count <= 0)
            {
                return false;
            }
           
            PBTaskInfo data = Client.QuestMgr.EverydayInfo.Find(obj =>
            {
                if (!obj.is_award)
                {
                    return true;
                }
                return false;
            });
            if (data == null)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    void OnClose()
    {
		// Resets the page, then sets the client's everyday red-dot from IsViewTips.
		mCurrentPageTag = QuestPageTag.Accepted;
        if (IsViewTips())
        {
            Client.DoEverdayRedTips(true);
        }
        else
        {
            Client.DoEverdayRedTips(false);
        }
    }

    /// <summary>
    /// Main quests come first, with finishable ones ahead of accepted ones, and branch and gang
    /// quests follow. Because Insert(0) reverses order, accepted main A, finishable main B,
    /// finishable branch C and accepted gang D give [B, A, C, D]. Any other quest type is skipped.
    /// </summary>
    void OnAcceptedActive()
    {
        if (EverydayTips != null)
        {
            EverydayTips.SetActive(false);
        }
        mCurrentQuestList.Clear();
        mCurrentQuestItemPaddingStateList.Clear();

        mCurrentPageTag = QuestPageTag.Accepted;
        foreach (int questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if(quest.Type == QuestType.QT_Main)
            {
                mCurrentQuestList.Insert(0, quest);
                // Each insert into the padding list mirrors the quest-list insert, so both lists
                // keep the same index for a quest.
                mCurrentQuestItemPaddingStateList.Insert(0, ItemPaddingState.Shrinked);
                 
            }
        }
        foreach (int questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if(quest.Type == QuestType.QT_Main)
            {
                mCurrentQuestList.Insert(0, quest);
                mCurrentQuestItemPaddingStateList.Insert(0, ItemPaddingState.Shrinked);
            }
            else if(quest.Type == QuestType.QT_Branch)
            {
                mCurrentQuestList.Add(quest);
                mCurrentQuestItemPaddingStateList.Add(ItemPaddingState.Shrinked);
            }
            else if(quest.Type == QuestType.QT_Gang)
            {
                mCurrentQuestList.Add(quest);
                mCurrentQuestItemPaddingStateList.Add(ItemPaddingState.Shrinked);
            }
        }
        foreach (int questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (quest.Type == QuestType.QT_Branch)
            {
                mCurrentQuestList.Add(quest);
                mCurrentQuestItemPaddingStateList.Add(ItemPaddingState.Shrinked);
            }
            else if (quest.Type == QuestType.QT_Gang)
            {
                mCurrentQuestList.Add(quest);
                mCurrentQuestItemPaddingStateList.Add(ItemPaddingState.Shrinked);
            }
        }

        questTableView.ReloadData();
    }

    void OnEverydayActive()
    {
        // The table is rebuilt only while the panel is active and everyday data exists. Rows on
        // this page read Client.QuestMgr.EverydayInfo directly, so both lists are emptied.
        if (this.gameObject.activeSelf && Client.QuestMgr != null && Client.QuestMgr.EverydayInfo != null)
        {
            mCurrentQuestList.Clear();
            mCurrentQuestItemPaddingStateList.Clear();

            mCurrentPageTag = QuestPageTag.EverydayQuest;
            questTableView.ReloadData();
            if (EverydayTips != null)
            {
                EverydayTips.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Server reply for everyday tasks. The help text is kept for OnQuestionTip, and the daily page
    /// is rebuilt if it is the one showing. The Accepted page keeps its lists, which its rows and
    /// padding states read.
    /// </summary>
    public void EverydayInfo(net_protocol.S2CTaskInfo req)
    {
        if (Client.QuestMgr != null)
        {
            Client.QuestMgr.EverydayInfo = req.item;
            Client.QuestMgr.EverdayHelp = req.help;
        }
        else
            Debug.Log("Client.QuestMgr == null");
        

        // The lists are cleared before the daily check, so LoadDailyQuest rebuilds from empty.
        if (mCurrentPageTag != QuestPageTag.Accepted)
        {
            mCurrentQuestList.Clear();
            mCurrentQuestItemPaddingStateList.Clear();
        }
        if (mCurrentPageTag == QuestPageTag.Daily)
        {
            this.LoadDailyQuest();
        }
        // The badge counts every everyday entry, including entries that are already awarded.
        SetCornerState(EverydayCount, Client.QuestMgr.EverydayInfo.Count);
    }

    void OnQuestionTip()
    {
        // Only opens when EverydayInfo has stored non-empty help text.
        if(Client.QuestMgr != null && !string.IsNullOrEmpty(Client.QuestMgr.EverdayHelp))
        Client.DoOpenQuestionTextTips(47304, Client.QuestMgr.EverdayHelp);
    }

    void OnDailyActive()
    {
        if (EverydayTips != null)
        {
            EverydayTips.SetActive(false);
        }
        // Fetches daily data only when none is held. The table is loaded at once from the current
        // list anyway, and the GetDailyQuest event subscribed in Awake loads it again when the
        // data arrives.
        if (this.gameObject.activeSelf && Client.QuestMgr.DailyQuests.Count == 0)
        {
            Client.QuestMgr.GetDailyQuestData();
        }
        LoadDailyQuest();
    }

    private void LoadDailyQuest()
    {
        // Events can arrive while the panel is hidden, so nothing is rebuilt unless it is active.
        if (this.gameObject.activeSelf)
        {
            mCurrentQuestList.Clear();
            mCurrentQuestItemPaddingStateList.Clear();

            mCurrentPageTag = QuestPageTag.Daily;         
            // Placeholder for the header row. Finishable quests are inserted just after it, and
            // accepted quests are appended. For example, X accepted, Y finishable and Z finishable
            // give [null, Z, Y, X]. Quests in other states are left out.
            mCurrentQuestList.Add(null);
            foreach (int questId in Client.QuestMgr.DailyQuests)
            {
                Quest quest = Client.QuestMgr.GetQuest(questId);               
                if(quest.State == QuestState.QS_Finishable)
                {
                    mCurrentQuestList.Insert(1, quest);
                }
                else if (quest.State == QuestState.QS_Accepted)
                {
                    mCurrentQuestList.Add(quest);
                }                
            }

            questTableView.ReloadData();
        }
    }

    /// <summary>
    /// Ignores the id and rebuilds the whole daily list. Because LoadDailyQuest sets the page tag,
    /// the table shows the Daily page whenever the panel is active.
    /// </summary>
    private void RefreshDailyQuest(int id)
    {
        LoadDailyQuest();
    }

    private void PressDailyQuestBtn()
    {
        m_DailyLabel.SendMessage("OnChooseButton");
    }

    #region ILKUITableViewDataSourceInterface
    /// <summary>
    /// Takes a pooled cell by identifier, or creates one from the matching prefab. The cell is then
    /// filled according to the current page.
    /// </summary>
    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        LKUITableViewCell cell = null;
        if (mCurrentPageTag ==  QuestPageTag.Acceptable || mCurrentPageTag == QuestPageTag.Accepted)
        {
            cell = tableView.GetUnactivedCell("QuestItem");
            if (cell == null)
            {
                GameObject Obj = Instantiate(m_QuestItemPreb) as GameObject;
                cell = Obj.GetComponent<LKUITableViewCell>();
            }
            QuestItem questItem = cell.GetComponent<QuestItem>();
            // Indexes past the quest list map to DailyActivityQuest[index - count], and any row
            // beyond those gets null. With an empty quest list, GuideQuestId <= 0 and two activity
            // quests, rows 0 and 1 show activity quests and row 2 gets null.
            if (index < mCurrentQuestList.Count)
            {
                questItem.InitItem(mCurrentQuestList[index], mCurrentQuestItemPaddingStateList[index]);
            }
            else
            {
                if (index - mCurrentQuestList.Count >= Client.QuestMgr.DailyActivityQuest.Count)
                {
                    questItem.InitDailyActivityQuest(null);
                }
                else
                {                   
                    questItem.InitDailyActivityQuest(Client.QuestMgr.DailyActivityQuest[index - mCurrentQuestList.Count]);
                }
            }

            questItem.m_QuestUI = this;
            questItem.m_GuideViewController = m_GuideViewController;

            // These handlers are attached each time a cell is configured, and QuestItemDisabled
            // removes them when the cell is disabled.
            questItem.itemSizeChanging += QuestItemSizeChanged;
            questItem.itemDisable += QuestItemDisabled;
            questItem.itemOnPadded += QuestItemPadded;
            questItem.itemOnShrinked += QuestItemShrinked;
        }
        else if (mCurrentPageTag == QuestPageTag.Daily)
        {
            cell = tableView.GetUnactivedCell("DailyItem");
            if (cell == null)
            {
                GameObject Obj = Instantiate(m_DailyQuestCountPreb) as GameObject;
                cell = Obj.GetComponent<LKUITableViewCell>();
            }

            Quest quest = mCurrentQuestList[index];
            QuestDailyItem questItem = cell.GetComponent<QuestDailyItem>();
            // Row 0 holds the null placeholder that LoadDailyQuest added. Row 1, the first real
            // quest, is the only row that gets true.
            if (index == 0 && quest == null)
            {
                questItem.InitItem(null, false);
            }
            else if(index == 1)
            {
                questItem.InitItem(quest, true);
            }
            else
            {
                questItem.InitItem(quest, false);
            }

            questItem.itemSizeChanging += QuestItemSizeChanged;
            questItem.itemDisable += QuestItemDisabled;
        }
        else if (mCurrentPageTag == QuestPageTag.EverydayQuest)//日常任务
        {
            cell = tableView.GetUnactivedCell("EverydayCellUI");
            
            if (cell == null)
            {
                GameObject Obj = Instantiate(EverydayPrb) as GameObject;
                cell = Obj.GetComponent<LKUITableViewCell>();
            }
                      
            QuestEverydayItem questEverydayItem = cell.GetComponent<QuestEverydayItem>();

            PBTaskInfo pBTask = null;
            if (Client.QuestMgr != null)
            {
                // Out-of-range indexes leave pBTask null. Unlike the Daily page, row 0 here is a
                // real task whenever one exists.
                if (Client.QuestMgr.EverydayInfo.Count != 0 && Client.QuestMgr.EverydayInfo.Count > index)
                {
                    pBTask = Client.QuestMgr.EverydayInfo[index];
                }
            }
            else
                Debug.Log("questMgr == null");


            if (index == 0 && pBTask == null)
            {
                questEverydayItem.InitItem(null, false);
            }
            else if (index == 1)
            {
                questEverydayItem.InitItem(pBTask, true);
            }
            else
            {
                questEverydayItem.InitItem(pBTask, false);
            }

            questEverydayItem.itemSizeChanging += QuestItemSizeChanged;
            questEverydayItem.itemDisable += QuestItemDisabled;
        }
        return cell;
    }

    /// <summary>
    /// Must agree with what TableViewCellAtIndexPath can fill for the same page. On the Daily page,
    /// the count includes the header placeholder, so three quests give four rows.
    /// </summary>
    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        if (mCurrentPageTag == QuestPageTag.Accepted)
        {
            if (Client.QuestMgr.GuideQuestId <= 0)
            {
                // When GuideQuestId is zero or below, the quest list is not counted.
                return Client.QuestMgr.DailyActivityQuest.Count + 1;// 多一个，新手期间无日常，放一个空格
            }
            else
            {
                return mCurrentQuestList.Count + Client.QuestMgr.DailyActivityQuest.Count;
            }
        }
        else if (mCurrentPageTag == QuestPageTag.EverydayQuest)
        {
            if (Client.QuestMgr != null)
            {
                return Client.QuestMgr.EverydayInfo.Count;
            }
        }
        return mCurrentQuestList.Count;
    }

    private void QuestItemSizeChanged(LKUITableViewCell cell)
    {
        // Inactive cells are not re-laid out; active ones are refreshed at their own row index.
        if (cell.gameObject.activeSelf)
        {
            questTableView.UpdateCellAtIndex(cell.cellIndex);
        }
    }

    /// <summary>
    /// Removes whichever handlers fit the components present on the cell, so a pooled cell does not
    /// keep this panel's handlers when it is reused.
    /// </summary>
    private void QuestItemDisabled(LKUITableViewCell cell)
    {
        QuestDailyItem questDailyItem = cell.GetComponent<QuestDailyItem>();
        QuestItem questItem = cell.GetComponent<QuestItem>();
        QuestEverydayItem questEverydayItem = cell.GetComponent<QuestEverydayItem>();

        if (questDailyItem != null)
        {
            questDailyItem.itemSizeChanging -= QuestItemSizeChanged;
            questDailyItem.itemDisable -= QuestItemDisabled;
        }

        if (questItem != null)
        {
            questItem.itemSizeChanging -= QuestItemSizeChanged;
            questItem.itemDisable -= QuestItemDisabled;
            questItem.itemOnPadded -= QuestItemPadded;
            questItem.itemOnShrinked -= QuestItemShrinked;
        }

        if (questEverydayItem != null)
        {
            questEverydayItem.itemSizeChanging -= QuestItemSizeChanged;
            questEverydayItem.itemDisable -= QuestItemDisabled;
        }
    }

    private void QuestItemPadded(LKUITableViewCell cell)
    {
        if (cell != null)
        {
            // Stores the expanded state at the row's index so the next InitItem on that row gets
            // it back. This depends on the padding list matching row indexes, which
            // OnAcceptedActive keeps.
            mCurrentQuestItemPaddingStateList[cell.cellIndex] = ItemPaddingState.Padded;
        }
    }

    private void QuestItemShrinked(LKUITableViewCell cell)
    {
        if (cell != null)
        {
            mCurrentQuestItemPaddingStateList[cell.cellIndex] = ItemPaddingState.Shrinked;
        }
    }

    #endregion



}
