/*
 * Builds the list of challenge quests the current role may see, and tracks which of them are
 * finished. ChallengeManager keeps the finished quest IDs passed to init. GetChallengeQuestList
 * walks every row of the ChallengeQuest table and keeps a row only when it passes three checks:
 * the role level, the occupation and the prerequisite quest. addQuestToFinished and IsFinished
 * work on that same list, so init must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------

public class Challenge
{
    public int questIndex;  // 任务在表中的索引，用于查询
    public int questID;     // 任务ID
    public string questTitle;
    public bool isFinished;
}

//-----------------------------------------------------------------------------
public class ChallengeManager
{
    private int m_CurIndex;
    /// <summary>
    /// Stores the caller's list object itself, so additions made here also appear in the caller's
    /// list and the other way round.
    /// </summary>
    private List<int> finishedQuest;

    // constructor
    public ChallengeManager()
    {
        m_CurIndex = 0;
    }

    // properties
    public int CurIndex
    {
        set { m_CurIndex = value; }
        get { return m_CurIndex; }
    }

    public void init(List<int> tasks)
    {
        finishedQuest = tasks;
    }

    //根据职业等级 开启 君主挑战任务
    public List<Challenge> GetChallengeQuestList()
    {
        List<Challenge> result = new List<Challenge>();
        // Before init this returns an empty list rather than failing.
        if (finishedQuest == null)
        {
            return result;
        }
        int level = Client.ClientRole.level;
        int occupation = Client.ClientRole.occupation;
        int count = CDataMgr.ChallengeQuest.GetRecordCount();
        for (int index = 0; index < count; ++index)
        {
            WDBSheetLine line = CDataMgr.ChallengeQuest.GetDataByNumber(index);
            if (line == null)
            {
                continue;
            }
            // Columns 3, 4 and 5 hold the required level, occupation and prerequisite quest ID. A
            // value of 0 or less in column 5 means there is no prerequisite.
            int needLevel = line.GetData<int>(3);
            int needOccupation = line.GetData<int>(4);
            int needPreTask = line.GetData<int>(5);
            bool preCondition = true;

            if (needPreTask > 0)
            {
                preCondition = finishedQuest.Contains(needPreTask);
            }

            // Example: a row needing level 10 with no prerequisite is kept for a level 12 role,
            // but is skipped if the role is level 9.
            if (needLevel > level)
            {
                continue;
            }
            //0-5转职业都相同
            if (!(needOccupation == 5 || needOccupation == occupation))
            {
                continue;
            }
            if (!preCondition)
            {
                continue;
            }
            int questID = line.GetData<int>(0);
            string questTitle = line.GetData<string>(1);
            Challenge quest = new Challenge();

            quest.questID = questID;
            // Stores the row number used to read the table, not the quest ID.
            quest.questIndex = index;
            quest.questTitle = questTitle;
            // Finished quests are still listed, only flagged, so callers can show them as
            // completed.
            if (finishedQuest.Contains(questID))
            {
                quest.isFinished = true;
            }

            result.Add(quest);
        }
        return result;
    }

    public void addQuestToFinished(int questID)
    {
        if (finishedQuest != null)
        {
            // The check stops the same ID from being added twice. Before init the call does
            // nothing.
            if (!finishedQuest.Contains(questID))
            {
                finishedQuest.Add(questID);
            }
        }
    }
    public bool IsFinished(int taskID)
    {
        // Has no null check, unlike the other methods, so it throws if init has not been called.
        return finishedQuest.Contains(taskID);
    }
    /// <summary>
    /// 根据职业获取 君主挑战数量
    /// </summary>
    /// <param name="upgradedOccupation">职业</param>
    public int GetChallengeCount(int upgradedOccupation)
    {
        int questCount = 0;
        // Occupation codes 10/110/210 map to 1 challenge, 20/120/220 to 2 and 30/130/230 to 3. Any
        // other code gives 0.
        switch (upgradedOccupation)
        {
            case 10: case 110: case 210:
                questCount = 1;
                break;
            case 20: case 120: case 220:
                questCount = 2;
                break;
            case 30: case 130: case 230:
                questCount = 3;
                break;

        }
        return questCount;
    }
}
