/*
 * Reads ladder ranking rows. WDB_Ladders resolves the Ladders table's column indices once, and
 * LadderLineData wraps one sheet line, exposing typed properties that read through those indices
 * on each access. At construction LadderLineData splits the line's comma-separated privilege id
 * list, fetches each Privilege row and caches PrivilegeLineData objects. The Best* properties then
 * scan that cache for the first privilege of type 3, 2 or 1. The static GetBestNameBorder does the
 * type-3 search straight from a raw id string, querying the Privilege table per id without
 * building any LadderLineData.
 */
using System;
using System.Collections.Generic;

public class WDB_Ladders
{
    public static readonly int ID;
    public static readonly int Type;                 // 天梯排行榜变化方式1：周赛 2：月赛 3：暂时没有
    public static readonly int LadderName;           // 排行榜名称
    public static readonly int LadderLevel;          // 排行榜等级 0,1,2,3,4等级
    public static readonly int OpenConditionsText;   // 开启条件
    public static readonly int MinNeedPoints;        // 需要积分下限
    public static readonly int MaxNeedPoints;        // 需要积分上限
    public static readonly int WinningStreak;        // 连胜加分上限
    public static readonly int WinningStreak_1;      // 每加分次数
    public static readonly int AddAttributeText;     // buffer描述
    public static readonly int Buffer_1;             // BUFFID
    public static readonly int Param_1_1;            // 参数1,用于计算BUFF加多少属性
    public static readonly int PrivilegeText;        // 特权描述
    public static readonly int PrivilegeID;          // 包含的特权ID
    public static readonly int Icon;                 // 图标

    /// <summary>
    /// Runs once before first use; if CDataMgr.Ladders is null then, every index stays 0 for good.
    /// </summary>
    static WDB_Ladders()
    {
        WDBData data = CDataMgr.Ladders;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Type", out Type);
        data.GetFieldByName("LadderName", out LadderName);
        data.GetFieldByName("LadderLevel", out LadderLevel);
        data.GetFieldByName("OpenConditionsText", out OpenConditionsText);
        data.GetFieldByName("MinNeedPoints", out MinNeedPoints);
        data.GetFieldByName("MaxNeedPoints", out MaxNeedPoints);
        data.GetFieldByName("WinningStreak", out WinningStreak);
        data.GetFieldByName("WinningStreak_1", out WinningStreak_1);
        data.GetFieldByName("AddAttributeText", out AddAttributeText);
        data.GetFieldByName("Buffer_1", out Buffer_1);
        data.GetFieldByName("Param_1_1", out Param_1_1);
        data.GetFieldByName("PrivilegeText", out PrivilegeText);
        // The PrivilegeID index points at the column named PrivilegeID_1, which is the list both
        // PrivilegeID and InitPrivileges split.
        data.GetFieldByName("PrivilegeID_1", out PrivilegeID);
        data.GetFieldByName("Icon", out Icon);
    }
}

public class LadderLineData
{
    /// <summary>
    /// Row this object reads from; the constructor stores it without a null check and immediately
    /// calls InitPrivileges on it.
    /// </summary>
    private WDBSheetLine m_RightLine;
    public LadderLineData(WDBSheetLine line)
    {
        m_RightLine = line;
        InitPrivileges();
    }


    public WDBSheetLine RightLine { get { return m_RightLine; } }

    /// <summary>
    /// Like every property below, this reads the row each time it is called rather than caching the
    /// value.
    /// </summary>
    public int ID { get { return m_RightLine.GetData<int>(WDB_Ladders.ID); } }

    /// <summary>
    /// 天梯排行榜类型 1：周赛 2：月赛 3：暂时没有
    /// </summary>
    public int Ladder { get { return m_RightLine.GetData<int>(WDB_Ladders.Type); } }

    /// <summary>
    /// 排行榜名称
    /// </summary>
    public string LadderName { get { return m_RightLine.GetData<string>(WDB_Ladders.LadderName); } }

    /// <summary>
    /// 等级 0,1,2,3,4等级
    /// </summary>
    public int LadderLevel { get { return m_RightLine.GetData<int>(WDB_Ladders.LadderLevel); } }

    /// <summary>
    /// 开启条件
    /// </summary>
    public string OpenConditionsText { get { return m_RightLine.GetData<string>(WDB_Ladders.OpenConditionsText); } }

    /// <summary>
    /// 需要积分下限
    /// </summary>
    public int MinNeedPoints { get { return m_RightLine.GetData<int>(WDB_Ladders.MinNeedPoints); } }

    /// <summary>
    /// 需要积分上限
    /// </summary>
    public int MaxNeedPoints { get { return m_RightLine.GetData<int>(WDB_Ladders.MaxNeedPoints); } }

    /// <summary>
    /// 连胜加分上限
    /// </summary>
    public int WinningStreak { get { return m_RightLine.GetData<int>(WDB_Ladders.WinningStreak); } }

    /// <summary>
    /// WinningStreak_1 每加分次数
    /// </summary>
    public int WinningStreak_1 { get { return m_RightLine.GetData<int>(WDB_Ladders.WinningStreak_1); } }

    /// <summary>
    /// buffer描述
    /// </summary>
    public string AddAttributeText { get { return m_RightLine.GetData<string>(WDB_Ladders.AddAttributeText); } }

    /// <summary>
    /// BUFFID
    /// </summary>
    public int Buffer_1 { get { return m_RightLine.GetData<int>(WDB_Ladders.Buffer_1); } }

    /// <summary>
    /// 参数1,用于计算BUFF加多少属性
    /// </summary>
    public int Param_1_1 { get { return m_RightLine.GetData<int>(WDB_Ladders.Param_1_1); } }

    /// <summary>
    /// 特权描述
    /// </summary>
    public string PrivilegeText { get { return m_RightLine.GetData<string>(WDB_Ladders.PrivilegeText); } }

    /// <summary>
    /// 包含的特权ID
    /// </summary>
    public int PrivilegeID { get { var split = m_RightLine.GetData<string>(WDB_Ladders.PrivilegeID).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries); return split.Length > 0 ? Convert.ToInt32(split[0]) : -1; } }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get { return m_RightLine.GetData<string>(WDB_Ladders.Icon); } }

    /// <summary>
    /// Filled once in the constructor, in the order the ids appear; Privileges hands out this same
    /// list instance, so changes a caller makes also change what the Best* properties find.
    /// </summary>
    private List<PrivilegeLineData> mPrivileges;
    private void InitPrivileges()
    {
        mPrivileges = new List<PrivilegeLineData>();
        var ids = m_RightLine.GetData<string>(WDB_Ladders.PrivilegeID);
        // RemoveEmptyEntries drops blank segments, so "12,,15," gives ids 12 and 15 and an empty
        // string gives no privileges; a non-numeric segment makes Convert.ToInt32 throw.
        var split = ids.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < split.Length; i++)
        {
            int id = Convert.ToInt32(split[i]);
            // Each id's Privilege row is wrapped as is; there is no check that the lookup found a
            // row.
            var line = CDataMgr.Privilege.GetData(id);
            mPrivileges.Add(new PrivilegeLineData(line));
        }
    }

    /// <summary>
    /// 天梯包含的权限
    /// </summary>
    public List<PrivilegeLineData> Privileges
    {
        get
        {
            return mPrivileges;
        }
    }

    /// <summary>
    /// 最强称号显示边框ID,没有为-1
    /// </summary>
    public int BestNameBorder
    {
        get
        {
            // First match wins: with privileges of types 1, 3, 3 the BoardID of the first type-3
            // entry is returned; with no type 3 the result is -1.
            for (int i = 0; i < mPrivileges.Count; i++)
            {
                if (mPrivileges[i].Type == 3)
                {
                    return mPrivileges[i].BoardID;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// 最强称号2技能特权,没有为-1
    /// </summary>
    public int BestSkillID
    {
        get
        {
            // Same first-match scan as BestNameBorder, but for type 2, returning SkillID or -1.
            for (int i = 0; i < mPrivileges.Count; i++)
            {
                if (mPrivileges[i].Type == 2)
                {
                    return mPrivileges[i].SkillID;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// 玩家的称号特权1,没有为-1
    /// </summary>
    public int BestTitleID
    {
        get
        {
            // Same scan for type 1, returning TitleID or -1.
            for (int i = 0; i < mPrivileges.Count; i++)
            {
                if (mPrivileges[i].Type == 1)
                {
                    return mPrivileges[i].TitleID;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Static form of BestNameBorder for callers holding only the id string; it reads Type, and
    /// then BoardID for the first type-3 id, from the Privilege table.
    /// </summary>
    public static int GetBestNameBorder(string privilegeIds)
    {
        var split = privilegeIds.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < split.Length; i++)
        {
            int id = Convert.ToInt32(split[i]);
            int type = CDataMgr.Privilege.GetData<int>(id, WDB_Privilege.Type);
            if (type == 3)
            {
                return CDataMgr.Privilege.GetData<int>(id, WDB_Privilege.BoardID);
            }
        }
        return -1;
    }
}
