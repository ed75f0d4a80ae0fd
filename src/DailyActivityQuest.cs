/*
 * Wraps one row of the daily activity quest table, chosen by ID, and derives its display text,
 * progress and completion state from table data and the client's daily counters. DailyCount picks
 * the target for the role's level band. DoneCount reads the day counter selected by Enum. IsDone
 * compares the two, and sort drops to -1 once a quest is done so the comparer moves it behind
 * unfinished ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyActivityQuestCompare : IComparer
{
    /// <summary>
    /// Orders by sort, highest first: returns 1 when x's sort is lower, so a done quest at -1
    /// follows quests with higher values.
    /// </summary>
    public int Compare( System.Object x, System.Object y)
    {
        DailyActivityQuest a = x as DailyActivityQuest;
        DailyActivityQuest b = y as DailyActivityQuest;
        if (a.sort < b.sort)
            return 1;
        if (a.sort > b.sort)
            return -1;
        return 0;
    }
}

public class DailyActivityQuest
{
    public int ID = 0;

    public DailyActivityQuest(int id)
    {
        ID = id;
    }

    public int sort
    {
        get
        {
            if (IsDone)
                return -1;
            return CDataMgr.DailyActivityQuest.GetData<int>(ID, WDB_DailyActivityQuest.sort);
        }
    }

    public string QuestName
    {
        get
        {
            string str = CDataMgr.DailyActivityQuest.GetData<string>(ID, WDB_DailyActivityQuest.QuestName);

            // Quest name and activity name are shown in green, followed by the progress in yellow,
            // for example "(2/5)".
            return ColorOperation.MakeGreenColor(str + ActivityName) + ColorOperation.MakeYellowColor("(" + QuestShowStr + ")");
        }
    }

    public string ActivityName
    {
        get
        {
            return CDataMgr.DailyActivityQuest.GetData<string>(ID, WDB_DailyActivityQuest.ActivityName);
        }
    }
    
    public string Desc
    {
        get
        {
            return CDataMgr.DailyActivityQuest.GetData<string>(ID, WDB_DailyActivityQuest.Desc);
        }
    }

    /// <summary>
    /// Enum
    /// </summary>
    public int Enum
    {
        get
        {
            return CDataMgr.DailyActivityQuest.GetData<int>(ID, WDB_DailyActivityQuest.Enum);
        }
    }

    private int DoneCount
    {
        get
        {
            int NUM = Client.QueryDayCountByType((DayCountEnum)Enum);                   //该活动已经做的数量
            // The Activity table supplies the maximum count; a missing row means zero done, even
            // though NUM was already queried.
            if (CDataMgr.Activity.GetData(ID) == null)  return 0;
            int NMAX = CDataMgr.Activity.GetData<int>(ID, CActivityTableField.Number);  //该活动做的最大数量

            int doneCount = 0;
            switch ((DayCountEnum)Enum)
            {
                case DayCountEnum.MONEY_ACTIVITY_DAY_COUNT:                               //点石成金
                    // These two activities count progress with a separate "use" counter, not the
                    // queried one.
                    doneCount = Client.QueryDayCountByType(DayCountEnum.SCENE_TYPE_MONEY_USE);
                    break;
                case DayCountEnum.PVE_GROUP:                               //业障
                    doneCount = Client.QueryDayCountByType(DayCountEnum.PVE_GROUP_USE);
                    break;
                case DayCountEnum.EXP_ACTIVITY_DONE_DAY_COUNT:
                    // Here the counter already holds the done count.
                    return NUM;
                default:
                    if (Enum == (int)DayCountEnum.TIMING_REWARD_DAY_COUNT)                 //在线时长的只要当前做的次数
                        NUM = NMAX - NUM;

                    // The counter holds what remains, so with NMAX 5 and NUM 2, done is 3. For
                    // online-time rewards NUM is flipped first, so the counter itself is the done
                    // count.
                    doneCount = NMAX - NUM;
                    break;
            }
            return doneCount; ;
        }

    }

    public string QuestShowStr
    {
        get
        {
            int shownCount = DoneCount;
            // Clamps the display: 7 done of 5 shows "5/5".
            if (shownCount > DailyCount) shownCount = DailyCount;
            return string.Format("{0:d}/{1:d}", shownCount, DailyCount);
        }
    }

    //已完成
    public bool IsDone
    {
        get
        {
            // If no level band matches, DailyCount is 0, so any nonnegative done count counts as
            // done.
            if (DoneCount >= DailyCount)
                return true;
            else
                return false;
        }
    }

    public int DailyCount
    {
        get
        {
            int level = Client.ClientRole.level;
            WDBSheetLine sheet = CDataMgr.DailyActivityQuest.GetData(ID);

            // Takes the first band whose inclusive min..max range holds the role level; returns 0
            // if none does.
            for (int i = 0; i < WDB_DailyActivityQuest.MaxLevelCount; i++)
            {
                int min = sheet.GetData<int>(WDB_DailyActivityQuest.DailyCount[i,0]);
                int max = sheet.GetData<int>(WDB_DailyActivityQuest.DailyCount[i, 1]);
                if(level >= min && level <= max)
                {
                    int count = sheet.GetData<int>(WDB_DailyActivityQuest.DailyCount[i, 2]);
                    return count;
                }
            }
            return 0;
        }
    }
}
