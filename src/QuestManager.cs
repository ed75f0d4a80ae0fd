/*
 * Keeps the client-side quest state. It holds a Quest object for every quest table row, sets that
 * group story quest ids by state, a list of daily quest ids and a list of daily activity quests.
 * Init has to run first: it builds the Quest objects, sorts the ids into the sets from the
 * server's states and subscribes UpdateGuide to Client's QuestChange, and Clear removes that
 * subscription again. Methods such as AcceptQuest or FinishQuest only send a request, and the
 * matching On* method applies the server's reply, moves ids between sets and raises a Client
 * notification. UpdateGuideQuest picks the quest to guide the player to from these sets.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class QuestManager
{
    public QuestConditionManager ConditionMgr
    {
        get { return m_ConditionMgr; }
    }

    /// <summary>
    /// Read by MayAward, MayTask and GetTaskInfo and emptied by Clear. The setter can replace the
    /// whole list, and the null checks in MayAward and MayTask cover a null assignment.
    /// </summary>
    private List<PBTaskInfo> everydayInfo = new List<PBTaskInfo>();
    private QuestDailyItem curClickItem = new QuestDailyItem();

    public List<PBTaskInfo> EverydayInfo
    {
        get { return everydayInfo; }
        set { everydayInfo = value; }
    }

    public QuestDailyItem CurClickItem
    {
        get { return curClickItem; }
        set { curClickItem = value; }
    }

    public string EverdayHelp { get; set; }
    /// <summary>
    /// Starts at -1 and is set back to -1 whenever a non-gang quest finishes.
    /// </summary>
    public int BattleMapGuid = -1;
    /// <summary>
    /// Set by IsSameNPCWithNextUnLockId, and -1 when that method found no match.
    /// </summary>
    public int NextQuestId = -1;
    private static Predicate<PBTaskInfo> ns;

    public QuestManager()
    {}
    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <returns>true=可以领取奖励</returns>
    public bool MayAward()
    {
        // True as soon as one entry is not yet awarded and its current_value has reached
        // xml_value. For example, current 5 against xml 5 counts as claimable.
        if (null != EverydayInfo)
        {
            PBTaskInfo neet = EverydayInfo.Find(delegate(PBTaskInfo obj) 
            {
                if (obj.is_award == false && obj.current_value >= obj.xml_value)
                {
                    return true;
                }
                return false;
            });

            if(null == neet)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 去任务
    /// </summary>
    /// <returns>true=显示奖励</returns>
    public bool MayTask()
    {
        if (null != EverydayInfo)
        {
            // MayAward runs for every entry, so this is true only when nothing is claimable at all
            // and at least one entry is still unawarded.
            PBTaskInfo neet = EverydayInfo.Find(delegate(PBTaskInfo obj)
            {
                if (obj.is_award == false && MayAward() == false)
                {
                    return true;
                }
                return false;
            });

            if (null == neet)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    private int m_GuideQuestId;
    private List<DailyActivityQuest> mDailyActivityQuest;
    private QuestConditionManager m_ConditionMgr
        = new QuestConditionManager();

    public List<int> DailyQuests
    {
        get { return m_DailyQuests; }
    }

    public HashSet<int> AcceptableQuests
    {
        get { return m_AcceptableQuests; }
    }

    public HashSet<int> AcceptedQuests
    {
        get { return m_AcceptedQuests; }
    }

    public HashSet<int> FinishableQuests
    {
        get { return m_FinishableQuests; }
    }

    public HashSet<int> FinishedQuests
    {
        get { return m_FinishedQuests; }
    }

    public HashSet<int> CannotAcceptQuests
    {
        get { return m_CannotAcceptQuests; }
    }

    public int GuideQuestId
    {
        get { return m_GuideQuestId; }
        set { m_GuideQuestId = value; }
    }

    /// <summary>
    /// Removing the QuestChange handler keeps a later Init from subscribing UpdateGuide a second
    /// time. The guide id and the daily activity list are left as they are.
    /// </summary>
    public void Clear()
    {
        m_DailyQuests.Clear();
        m_AcceptableQuests.Clear();
        m_AcceptedQuests.Clear();
        m_FinishableQuests.Clear();
        m_FinishedQuests.Clear();
        m_CannotAcceptQuests.Clear();
        m_Quests.Clear();
        EverydayInfo.Clear();
        Singleton<Client>.Instance.QuestChange -= UpdateGuide;
    }

    /// <summary>
    /// 检查是否有可做的日常任务
    /// </summary>
    public bool CheckIfThereIsQuestToDo()
    {
        if (DailyQuests.Count > 0)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Ids that are not in the quest dictionary are skipped after GetQuest logs them. Every known
    /// quest gets its state and level, but only accepted, finishable and acceptable quests are
    /// added to the daily list.
    /// </summary>
    public void InitDailyQuest(List<PBQuestState> quests)
    {
        foreach (PBQuestState state in quests)
        {
            Quest quest = GetQuest(state.quest_id);

            if (quest != null)
            {
                quest.State = (QuestState)state.state;
                quest.Level = state.level;

                if (quest.State == QuestState.QS_Accepted
                    || quest.State == QuestState.QS_Finishable
                    || quest.State == QuestState.QS_Acceptable)
                {
                    m_DailyQuests.Add(state.quest_id);
                }
            }
        }
    }

    public void Init(List<PBCondition> questData, List<PBQuestState> quests)
    {
        // The condition map is loaded before any quest state is applied.
        OnQuestCondition(questData);
        for (int i = 0; i < CDataMgr.Quest.GetRecordCount(); i++)
        {
            // Column 0 of each quest row is used as the quest id.
            int id = CDataMgr.Quest.GetDataByNumber<int>(i, 0);

            InitAllQuest(id);
            Quest quest = GetQuest(id);

            // Everyday quests stay out of every state set and are tracked only through the daily
            // list.
            if (quest.Type != QuestType.QT_Everyday)
            {
                m_CannotAcceptQuests.Add(id);
            }
        }
        foreach (PBQuestState state in quests)
        {
            // States for ids that are not in the table are ignored.
            if (!CDataMgr.Quest.HasIndex(state.quest_id))
            {
                continue;
            }
            
            // Every reported quest leaves the cannot-accept set first, and the switch then files
            // it under its reported state.
            m_CannotAcceptQuests.Remove(state.quest_id);
            
            switch ((QuestState)state.state)
            {
                case QuestState.QS_Acceptable:
                    Quest quest = GetQuest(state.quest_id);
                    m_AcceptableQuests.Add(state.quest_id);
                    quest.State = QuestState.QS_Acceptable;
                    break;
                case QuestState.QS_Accepted:
                    Quest quest2 = GetQuest(state.quest_id);
                    m_AcceptedQuests.Add(state.quest_id);
                    quest2.State = QuestState.QS_Accepted;
                    break;
                case QuestState.QS_Finishable:
                    Quest quest3 = GetQuest(state.quest_id);
                    m_FinishableQuests.Add(state.quest_id);
                    quest3.State = QuestState.QS_Finishable;
                    break;
                // Finished quests are only added to the set, and their Quest.State stays as it was
                // when the object was built.
                case QuestState.QS_Finished:
                    m_FinishedQuests.Add(state.quest_id);
                    break;
                default:
                    Debug.Log("QuestState Error");
                    break;
            }
        }

        // The guide is computed after the sets are filled, and the handler is attached last, so it
        // only reacts to changes made after Init.
        UpdateGuideQuest();
        Singleton<Client>.Instance.QuestChange += UpdateGuide;
    }

    /// <summary>
    /// Does nothing if the id already exists, so calling it again keeps the existing Quest object.
    /// </summary>
    public void InitAllQuest(int id)
    {
        if (!m_Quests.ContainsKey(id))
        {
            Quest quest = new Quest(id);
            m_Quests.Add(id, quest);
        }
    }

    /// <summary>
    /// Returns null without logging for ids of 0 or less, and returns null with a log for unknown
    /// positive ids. Most callers in this class use the result directly, so the ids kept in the
    /// sets must come from the dictionary.
    /// </summary>
    public Quest GetQuest(int id)
    {
        if (id > 0)
        {
            if (m_Quests.ContainsKey(id))
            {
                return m_Quests[id];
            }
            else
            {
                Debug.Log("invalidate quest id=" + id);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry whose activity_id matches, or null when there is none or when the id
    /// is 0 or less.
    /// </summary>
    public PBTaskInfo GetTaskInfo(long id)
    {
        if (id > 0)
        {
            PBTaskInfo info = EverydayInfo.Find(
                delegate(PBTaskInfo obj)
                {
                    if (obj.activity_id == id)
                        return true;
                    return false;
                }
                );
            return info;
        }

        return null;
    }

    /// <summary>
    /// Promotes cannot-accept quests whose column 3 value is -1 or a finished quest id, provided
    /// Quest.CheckAcceptable agrees.
    /// </summary>
    private void CheckAcceptable()
    {
        foreach (int questId in m_CannotAcceptQuests)
        {
            int preTaskId = (int)CDataMgr.Quest.GetData(questId, 3);

            if ((preTaskId == -1 || m_FinishedQuests.Contains(preTaskId)))
            {
                Quest q = GetQuest(questId);
                if (q.Type == QuestType.QT_Gang)
                {
                    // For a gang quest, its own id is taken out of the finished set instead of
                    // being promoted, and it stays in the cannot-accept set.
                    m_FinishedQuests.Remove(q.ID);
                }
                else if (q.CheckAcceptable())
                {
                    q.State = QuestState.QS_Acceptable;
                    m_Temp.Add(questId);
                }
            }
        }

        // The moves are collected in m_Temp and applied only here, because changing a HashSet
        // while a foreach runs over it throws. m_Temp is cleared afterwards for the other overload
        // to reuse.
        foreach (int id in m_Temp)
        {
            m_CannotAcceptQuests.Remove(id);
            m_AcceptableQuests.Add(id);
            Client.DoQuestAccpetable(id);
        }
        m_Temp.Clear();
    }
    /// <summary>
    /// Narrower than the overload without arguments: it only looks at quests whose column 3 value
    /// equals the quest that was just finished, and it has no gang quest branch.
    /// </summary>
    private void CheckAcceptable(int curId)
    {
        foreach (int questId in m_CannotAcceptQuests)
        {
            int preTaskId = (int)CDataMgr.Quest.GetData(questId, 3);
            if (preTaskId == curId)
            {
                Quest q = GetQuest(questId);
                if (q.CheckAcceptable())
                {
                    q.State = QuestState.QS_Acceptable;
                    m_Temp.Add(questId);
                }
            }
        }

        foreach (int id in m_Temp)
        {
            m_CannotAcceptQuests.Remove(id);
            m_AcceptableQuests.Add(id);
            Client.DoQuestAccpetable(id);
        }
        m_Temp.Clear();
    }

    /// <summary>
    /// Requests the daily list only when the level exactly equals CanDoDailyQuestLV and the list is
    /// empty. A player already above that level is not covered here. The reply arrives in
    /// OnGetDailyQuest.
    /// </summary>
    private void CheckDailyQuest()
    {
        if (Client.ClientRole.level == CPlayerConfig.CanDoDailyQuestLV
            && Client.QuestMgr.DailyQuests.Count == 0)
        {
            Client.QuestMgr.GetDailyQuestData();
        }
    }

    /// <summary>
    /// The condition map is updated first, so the targets refreshed below read the new values.
    /// </summary>
    public void OnQuestCondition(List<PBCondition> questData)
    {
        m_ConditionMgr.InitOrUpdateConditionMap(questData);

        foreach (int id in m_AcceptedQuests)
        {
            Quest q = GetQuest(id);
            q.RefreshTarget();
        }

        // refresh daily quests
        foreach (int id in DailyQuests)
        {
            Quest q = GetQuest(id);
            // Only daily quests in the accepted state have their targets refreshed.
            if (q.State == QuestState.QS_Accepted)
            {
                q.RefreshDailyQuestTarget();
            }
        }
    }

    /// <summary>
    /// Everyday quests only take the new state and send a notification when they become finishable,
    /// and no set changes. Other quests leave the set of their old state and join the set of their
    /// new one. For example, quest 12 going from accepted to finishable is removed from the
    /// accepted set, added to the finishable set and passed to DoQuestFinishable(12).
    /// </summary>
    public void OnUpdateQuestState(List<PBQuestState> quests)
    {
        foreach (PBQuestState state in quests)
        {
            Quest quest = GetQuest(state.quest_id);
            if (quest == null)
            {
                continue;
            }
            if (quest.Type == QuestType.QT_Everyday)
            {
                quest.State = (QuestState)state.state;
                if (quest.State == QuestState.QS_Finishable)
                {
                    Client.DoDailyQuestFinishable(state.quest_id);
                }
            }
            else
            {

                // The state from before this update decides which set the id is removed from.
                switch (quest.State)
                {
                    case QuestState.QS_CanotAccept:
                        m_CannotAcceptQuests.Remove(state.quest_id);
                        break;
                    case QuestState.QS_Acceptable:
                        m_AcceptableQuests.Remove(state.quest_id);
                        break;
                    case QuestState.QS_Accepted:
                        m_AcceptedQuests.Remove(state.quest_id);
                        break;
                    case QuestState.QS_Finishable:
                        m_FinishableQuests.Remove(state.quest_id);
                        break;
                    case QuestState.QS_Finished:
                        m_FinishedQuests.Remove(state.quest_id);
                        break;
                    default:
                        Debug.Log("QuestState Error");
                        break;
                }

                quest.State = (QuestState)state.state;

                switch (quest.State)
                {
                    case QuestState.QS_CanotAccept:
                        m_CannotAcceptQuests.Add(state.quest_id);
                        break;
                    case QuestState.QS_Acceptable:
                        m_AcceptableQuests.Add(state.quest_id);
                        break;
                    case QuestState.QS_Accepted:
                        m_AcceptedQuests.Add(state.quest_id);
                        break;
                    case QuestState.QS_Finishable:
                        m_FinishableQuests.Add(state.quest_id);
                        Client.DoQuestFinishable(state.quest_id);
                        break;
                    case QuestState.QS_Finished:
                        m_FinishedQuests.Add(state.quest_id);
                        break;
                    default:
                        Debug.Log("QuestState Error");
                        break;
                }
            }
        }
    }

    public void AcceptQuest(int id)
    {
        CClientSendMessage.SendAcceptQuest(id);
    }

    /// <param name="questId">使用对话领取任务</param>
    public bool IsSameNPCWithNextUnLockId(int questId, int npcId)
    {
        NextQuestId = -1;
        int count = CDataMgr.Quest.GetRecordCount();
        int indexOfUnLockQuest;
        // Column indexes are looked up by name on every call.
        CDataMgr.Quest.GetFieldByName("UnLockQuest", out indexOfUnLockQuest);
        for (int i = 0; i < count; i++)
        {
            int unLockQuestId = CDataMgr.Quest.GetDataByNumber<int>(i, indexOfUnLockQuest);
            if (unLockQuestId == questId)
            {
                int indexOfStart;
                CDataMgr.Quest.GetFieldByName("Start", out indexOfStart);
                int st = CDataMgr.Quest.GetDataByNumber<int>(i, indexOfStart);

                if (st == npcId)
                {
                    int indexOfId;
                    CDataMgr.Quest.GetFieldByName("ID", out indexOfId);
                    NextQuestId = CDataMgr.Quest.GetDataByNumber<int>(i, indexOfId);
                    return true;
                }

                // The first row that names questId decides the result, and later rows are not
                // checked.
                return false;

            }
        }

        return false;
    }

    /// <summary>
    /// The guide is recomputed only when a main quest is accepted.
    /// </summary>
    public void OnQuestAccepted(int id)
    {
        m_AcceptableQuests.Remove(id);
        m_AcceptedQuests.Add(id);
        Quest quest = GetQuest(id);
        quest.OnAccepted();
        if (quest.Type == QuestType.QT_Main)
        {
            UpdateGuideQuest();
        }
        Client.DoQuestAccpeted(id);

    }

    public void FinishQuest(int id)
    {
        CClientSendMessage.SendFinishQuest(id);
    }

    /// <summary>
    /// Moves the id from the finishable set to the finished set. A non-gang quest then unlocks the
    /// quests that follow it, recomputes the guide if it was the guide quest, resets BattleMapGuid
    /// and sends a notification. A gang quest is only removed from the accepted set.
    /// </summary>
    public void OnQuestFinished(int id)
    {
        Quest quest = GetQuest(id);

        m_FinishableQuests.Remove(id);
        m_FinishedQuests.Add(id);
        quest.OnFinished();

        if (quest.Type != QuestType.QT_Gang)
        {
            CheckAcceptable(id);

            if (m_GuideQuestId == id)
            {
                UpdateGuideQuest();
            }
            BattleMapGuid = -1;

            Client.DoQuestFinished(id);
        }
        else
        {
            AcceptedQuests.Remove(id);
        }
    }

    public void AbandonDailyQuest(int id)
    {
        CClientSendMessage.SendDailyQuestAbandon(id);
    }

    /// <summary>
    /// Puts the quest back to cannot-accept, drops its conditions and removes it from the daily
    /// list before sending the notification.
    /// </summary>
    public void OnAbandonDailyQuest(int id)
    {
        Quest quest = GetQuest(id);
        quest.State = QuestState.QS_CanotAccept;
        m_ConditionMgr.RemoveQuestCondition(id);
        m_DailyQuests.Remove(id);

        Client.DoDailyQuestAbandon(id);
    }

    public void RefreshDailyQuest(int id)
    {
        CClientSendMessage.SendDailyQuestUpdateLv(id);
    }

    /// <summary>
    /// Only the level is stored locally, and the state is just passed on to the notification.
    /// </summary>
    public void OnRefreshDailyQuest(int id, int state, int level)
    {
        Quest quest = GetQuest(id);

        quest.Level = level;

        Client.DoDailyQuestRefresh(id, state, level);
    }

    public void FinishedDailyQuest(int id)
    {
        CClientSendMessage.SendDailyQuestFinished(id, 1);
    }

    public void DiamondFinishedDailyQuest(int id)
    {
        CClientSendMessage.SendDailyQuestDiamondFinished(id, 1);
    }

    /// <summary>
    /// The state is set to finished, and the quest leaves the daily list and the condition map.
    /// </summary>
    public void OnFinishedDailyQuest(int id)
    {
        Quest quest = GetQuest(id);

        quest.State = QuestState.QS_Finished;

        m_DailyQuests.Remove(id);

        m_ConditionMgr.RemoveQuestCondition(id);

        Client.DoDailyQuestFinished(id);
    }

    public void AcceptedDailyQuest(int id)
    {
        CClientSendMessage.SendAcceptedDailyQuest(id);
    }

    /// <summary>
    /// The state is always set to accepted, and only the level comes from the reply.
    /// </summary>
    public void OnAcceptedDailyQuest(int id, int state, int level)
    {
        Quest quest = GetQuest(id);

        quest.State = QuestState.QS_Accepted;
        quest.Level = level;

        Client.DoDailyQuestAccepted(id);
    }

    public void GetDailyQuestData()
    {
        CClientSendMessage.SendGetDailyQuest();
    }

    /// <summary>
    /// Daily conditions are removed for the old ids while they are still in the list, then the list
    /// is rebuilt from the reply and the notification is sent.
    /// </summary>
    public void OnGetDailyQuest(List<PBQuestState> quests)
    {
        for (int i = 0; i < m_DailyQuests.Count; i++ )
        {
            m_ConditionMgr.RemoveDailyCondition(m_DailyQuests[i]);
        }

        m_DailyQuests.Clear();

        InitDailyQuest(quests);
        Client.DoGetDailyQuest();
    }


    /// <summary>
    /// Main quests are tried first. UpdateGuideQuest(QT_Main) already falls back to daily
    /// activities, so if an unfinished activity exists the guide becomes that activity and branch
    /// quests are never checked.
    /// </summary>
    private void UpdateGuideQuest()
    {
        if(!UpdateGuideQuest(QuestType.QT_Main)
            )
        {
            UpdateGuideQuest(QuestType.QT_Branch);
        }
    }

    /// <summary>
    /// Tries, in order, acceptable, finishable and accepted quests of the given type, then the
    /// first unfinished daily activity, and otherwise sets 0. Inside each set, the pick is
    /// whichever matching id the HashSet enumerates first.
    /// </summary>
    public bool UpdateGuideQuest(QuestType type)
    {
        bool hasQuest = false;
        foreach (int id in m_AcceptableQuests)
        {
            Quest quest = GetQuest(id);
            if (quest.Type == type)
            {
                m_GuideQuestId = id;
                hasQuest = true;
                break;
            }
        }

        if (!hasQuest)
        {
            foreach (int id in m_FinishableQuests)
            {
                Quest quest = GetQuest(id);
                if (quest.Type == type)
                {
                    m_GuideQuestId = id;
                    hasQuest = true;
                    break;
                }
            }
        }

        if (!hasQuest)
        {
            foreach (int id in m_AcceptedQuests)
            {
                Quest quest = GetQuest(id);
                if (quest.Type == type)
                {
                    m_GuideQuestId = id;
                    hasQuest = true;
                    break;
                }
            }
        }
        if (!hasQuest)
        {
            // The activity list is rebuilt from the table every time this fallback runs.
            InitDailyActivityQuest();
            for (int i = 0; i < mDailyActivityQuest.Count; ++i)
            {
                if (!mDailyActivityQuest[i].IsDone)
                {
                    // Activity ids are stored as negative numbers to keep them apart from quest
                    // ids. For example, activity 7 becomes guide id -7.
                    m_GuideQuestId = -mDailyActivityQuest[i].ID;
                    hasQuest = true;
                    break;
                }
            }
        }
        if (!hasQuest)
        {
            // A guide id of 0 means there is nothing to guide to, and UpdateGuide then skips
            // DoGuideUpdate.
            m_GuideQuestId = 0;
        }
        return hasQuest;
    }

    public void OnExpLevelChanged(bool levelup)
    {
        if (levelup)
        {
            UpdateGuide();
        }
    }

    /// <summary>
    /// Also runs on every QuestChange event after Init. Unlocking runs first so that newly
    /// acceptable quests can become the guide. DoGuideUpdate is only raised when there is a guide.
    /// </summary>
    private void UpdateGuide()
    {
        CheckAcceptable();
        CheckDailyQuest();
        UpdateGuideQuest();

        if (m_GuideQuestId != 0)
        {
            Client.DoGuideUpdate();
        }
    }

    /// <summary>
    /// Compares against the quest table's Start column.
    /// </summary>
    public bool AcceptableQuestInNPC(int npcId)
    {
        foreach (int questId in m_AcceptableQuests)
        {
            if (npcId == (int)CDataMgr.Quest.GetData(questId, "Start"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares against the quest table's End column.
    /// </summary>
    public bool FinishableQuestInNPC(int npcId)
    {
        foreach (int questId in m_FinishableQuests)
        {
            if (npcId == (int)CDataMgr.Quest.GetData(questId, "End"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only accepted and finishable quests count, not acceptable or finished ones.
    /// </summary>
    public bool ContainsQuest(int questId)
    {
        if (m_AcceptedQuests.Contains(questId))
        {
            return true;
        }

        if (m_FinishableQuests.Contains(questId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first accepted quest whose talks include npcId. When there is none, dialogId is
    /// -1.
    /// </summary>
    public bool ContainsAccepted(int npcId, out int dialogId)
    {
        foreach (int questId in m_AcceptedQuests)
        {
            Quest quest = GetQuest(questId);
            if (quest.ContainsTalk(npcId, out dialogId))
            {
                return true;
            }
        }

        dialogId = -1;
        return false;
    }

    /// <summary>
    /// Also checks Quest.State, not just whether the id is in the acceptable set.
    /// </summary>
    public Quest ContainAcceptable(int npcId)
    {
        foreach (int questId in m_AcceptableQuests)
        {
            Quest quest = GetQuest(questId);
            if (quest.AccecptNPC == npcId && quest.State == QuestState.QS_Acceptable)
            {
                return quest;
            }
        }

        return null;
    }

    public Quest GetCurrentMainQuest()
    {
        foreach (int questId in m_AcceptedQuests)
        {
            Quest quest = null;
            // TryGetValue is used instead of GetQuest, so missing ids are skipped without logging.
            if (m_Quests.TryGetValue(questId, out quest))
            {
                if (quest.Type == QuestType.QT_Main)
                {
                    return quest;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Reads through Client.QuestMgr and returns the first cannot-accept quest of the given type in
    /// set order, or null if there is none.
    /// </summary>
    public Quest GetNextUnAccpteQuest(QuestType questType)
    {
        Quest q = null;
        foreach (int id in Client.QuestMgr.CannotAcceptQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(id);
            if (quest != null && quest.Type == questType)
            {
                q = quest;
                break;
            }
        }

        return q;
    }

    /// <summary>
    /// Builds the list on first access, and later calls to InitDailyActivityQuest replace it.
    /// </summary>
    public List<DailyActivityQuest> DailyActivityQuest
    {
        get
        {
            if (mDailyActivityQuest == null)
            {
                InitDailyActivityQuest();
            }
            return mDailyActivityQuest;
        }
    }

    /// <summary>
    /// Rows with a DailyCount of 0 or less are left out, and the rest are sorted with
    /// DailyActivityQuestCompare.
    /// </summary>
    public void InitDailyActivityQuest()
    {
        mDailyActivityQuest = new List<DailyActivityQuest>();

        int size = CDataMgr.DailyActivityQuest.GetRecordCount();
        for (int i = 0; i < size; ++i)
        {
            int id = CDataMgr.DailyActivityQuest.GetDataByNumber<int>(i, WDB_DailyActivityQuest.ID);
            DailyActivityQuest q = new DailyActivityQuest(id);
            if (q.DailyCount <= 0)
                continue;
            mDailyActivityQuest.Add(q);
        }
        mDailyActivityQuest.Sort(new DailyActivityQuestCompare().Compare);
    }

    private List<int> m_DailyQuests = new List<int>();
    /// <summary>
    /// Story quest ids grouped by state. OnUpdateQuestState moves an id out of the set of its old
    /// state and into the set of its new one.
    /// </summary>
    private HashSet<int> m_AcceptableQuests = new HashSet<int>();
    private HashSet<int> m_AcceptedQuests = new HashSet<int>();
    private HashSet<int> m_FinishableQuests = new HashSet<int>();
    private HashSet<int> m_FinishedQuests = new HashSet<int>();
    private HashSet<int> m_CannotAcceptQuests = new HashSet<int>();
    /// <summary>
    /// Scratch list used by both CheckAcceptable overloads, and empty between calls.
    /// </summary>
    private List<int> m_Temp = new List<int>();

    /// <summary>
    /// Every quest table row gets an entry here during Init, and GetQuest reads from it.
    /// </summary>
    private Dictionary<int, Quest> m_Quests = new Dictionary<int, Quest>();
}
