/*
 * Holds the data for one help entry and a comparer that sorts entries by ascending Lv.
 */
using System;
using System.Collections.Generic;

public class HelpInfo
{
    public int ID;

    public string Name;

    public string MethodName;

    public HelpType Type;

    public string Icon;

    public int Lv;

    public int ReqMission;

    public int ShowBtn;

    public HelpActionType ActionType;

    public string Desc;

    public AwardType[] AwardTypes;

    public int[] StarNums;
}

public class HelpInfoCompare : IComparer<HelpInfo>
{
    /// <summary>
    /// Compares Lv only, so entries with equal Lv return 0 and keep no defined order among
    /// themselves; both arguments must be non-null.
    /// </summary>
    int IComparer<HelpInfo>.Compare(HelpInfo hi1, HelpInfo hi2)
    {
        if (hi1.Lv > hi2.Lv)
        {
            return 1;
        }
        else if (hi1.Lv < hi2.Lv)
        {
            return -1;
        }
        return 0;
    }
}
