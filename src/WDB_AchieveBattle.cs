/*
 * Resolves the field handles of the AchieveBattle table held by CDataMgr once, in the static
 * constructor, so callers can read rows through these ints instead of by column name.
 */
using System;
using UnityEngine;
public static class WDB_AchieveBattle
{
    public static readonly int ID;
    public static readonly int SceneID;
    public static readonly int SceneName;
    public static readonly int Part;
    public static readonly int Type;
    public static readonly int Para;
    public static readonly int Dec;
    public static readonly int ParentNum;
    public static readonly int TabTitle;
    public static readonly int LeftTitle;
    public static readonly int MaxItemCount;
    public static readonly int[,] Awards;

    static WDB_AchieveBattle()
    {
        // Must be set before Awards is allocated, since it sizes the array's first dimension.
        MaxItemCount = 3;
        Awards = new int[MaxItemCount, 2];
        WDBData wdb = CDataMgr.AchieveBattle;
        wdb.GetFieldByName("ID", out ID);
        wdb.GetFieldByName("SceneID", out SceneID);
        wdb.GetFieldByName("SceneName", out SceneName);
        wdb.GetFieldByName("Part", out Part);
        wdb.GetFieldByName("Type", out Type);
        wdb.GetFieldByName("Para", out Para);
        wdb.GetFieldByName("Dec", out Dec);
        wdb.GetFieldByName("ParentNum", out ParentNum);
        wdb.GetFieldByName("Title_1", out TabTitle);
        wdb.GetFieldByName("Title_2", out LeftTitle);
        for (int i = 0; i < MaxItemCount; ++i)
        {
            // Names are zero-based, so row 0 holds "Item_0" in column 0 and "Num_0" in column 1,
            // up to row 2 with "Item_2" and "Num_2".
            wdb.GetFieldByName("Item_" + i, out Awards[i, 0]);
            wdb.GetFieldByName("Num_" + i, out Awards[i, 1]);
        }
    }
}
