/*
 * Keeps the server-reported progress of each quest, keyed by quest id, with at most one entry per
 * condition type. InitOrUpdateConditionMap merges incoming updates. Quest reads this progress
 * through GetConditionByIdAndType to build its counters and through CheckCondition to test finish
 * conditions. CheckQuestAcceptable combines the quest definition from Client.QuestMgr with this
 * map, and RemoveDailyCondition drops a quest's progress entirely.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class QuestConditionManager
{
    /// <summary>
    /// Maps a quest id to its PBCondition list; each list holds one entry per condition type, as
    /// InitOrUpdateConditionMap enforces.
    /// </summary>
    private Dictionary<int, List<PBCondition>> mAllConditionMap = new Dictionary<int, List<PBCondition>>();

    public QuestConditionManager()
    {
    }

    public Dictionary<int, List<PBCondition>> ConditionMap 
    {
        get { return mAllConditionMap; }
        // Replaces the whole map, so the lists held by the old map are no longer seen by any
        // lookup.
        set { mAllConditionMap = value; }
    }

    public void RemoveQuestCondition(int questId)
    {
    }

    public void InitOrUpdateConditionMap(List<PBCondition> questData)
    {
        // An update replaces the first stored entry of the same type and appends the new one, so
        // list order follows arrival. For example, a kill update for quest 5 replaces quest 5's
        // old kill entry, and a quest not yet seen gets a new list.
        for (int i = 0; i < questData.Count; ++i)
        {
            PBCondition con = questData[i];
            if (mAllConditionMap.ContainsKey(con.quest_id))
            {
                List<PBCondition> list = mAllConditionMap[con.quest_id];
                for (int j = 0; j < list.Count; ++j )
                {
                    if (list[j].type == con.type)
                    {
                        list.RemoveAt(j);
                        break;
                    }
                }
                list.Add(con);
            }
            else
            {
                List<PBCondition> list = new List<PBCondition>();
                list.Add(con);
                mAllConditionMap.Add(con.quest_id, list);
            }
        }
    }

    /// <summary>
    /// 任务完成后或者日常任务转环后，删除日常任务的condition
    /// </summary>
    /// <param name="questId"></param>
    public void RemoveDailyCondition(int questId)
    {
        // An id that is not in the map is ignored.
        if (mAllConditionMap.ContainsKey(questId))
        {
            mAllConditionMap.Remove(questId);
        }
    }

    /// <summary>
    /// Returns the first entry of that type for the quest, comparing the stored int type with the
    /// enum's value. It returns null when the quest is unknown or has no entry of that type.
    /// </summary>
    public PBCondition GetConditionByIdAndType(int questId, QuestConditionType type)
    {
        if (!mAllConditionMap.ContainsKey(questId))
        {
            return null;
        }
        List<PBCondition> list = mAllConditionMap[questId];
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].type == (int)type)
            {
                return list[i];
            }
        }
        return null;
    }

    public bool CheckQuestAcceptable(int questId)
    {
        Quest quest = Client.QuestMgr.GetQuest(questId);
        bool result = true;
        // Each non-None accept condition is met if it holds for any quest id in the map, not just
        // questId. This is because accept conditions such as level are reported under other
        // quests' ids. Empty accept conditions give true.
        for (int i = 0; i < quest.AcceptConditions.Length; ++i)
        {
            bool b = false;
            if (quest.AcceptConditions[i].m_ConditionType == QuestConditionType.QCT_None)
            {
                b = true;
            }
            else
            {
                foreach (int id in mAllConditionMap.Keys)
                {
                    if (CheckCondition(id, quest.AcceptConditions[i]))
                    {
                        b = true;
                        break;
                    }
                }
            }
            result = b && result; 
            // 如果当前的条件不满足，直接返回，不必再判断剩余的条件
            if (!result)
            {
                return false;
            }
        }
        return result;
    }

    public bool CheckCondition(int questId, QuestCondition condition)
    {
        // None is accepted before the lookup, so unused table slots pass even with no server data.
        if(condition.m_ConditionType == QuestConditionType.QCT_None)
        {
            return true;
        }
        bool bRes = false;
        PBCondition conditionFromServer = GetConditionByIdAndType(questId, condition.m_ConditionType);
        if(conditionFromServer == null)
        {
            // A condition with no server entry yet is unmet.
            return false;
        }
        switch (condition.m_ConditionType)
        {
            case QuestConditionType.QCT_None:
                bRes = true;
                break;
            case QuestConditionType.QCT_Talk:
                // A talk counts as done once param3 is positive.
                if(conditionFromServer.param3 > 0)
                {
                    bRes = true;
                }
                break;
            case QuestConditionType.QCT_KillMonster:
                // Kills compare the server's param2 with the required m_Param2; for example, 9 of
                // 10 is unmet and 10 of 10 is met.
                if (conditionFromServer.param2 >= condition.m_Param2)
                {
                    bRes = true;
                }
                break;
            case QuestConditionType.QCT_PassScene:
                if (conditionFromServer.param2 > 0)
                {
                    bRes = true;
                }
                break;
            default:
                // asynPVP 也在此判断
                if (conditionFromServer.param1 >= condition.m_Param1)
                {
                    bRes = true;
                }
                break;
        }
        return bRes;
    }
}
