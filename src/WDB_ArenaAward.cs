/*
 * Caches the field handles of the ArenaAward table from CDataMgr, plus three reward slots per row
 * kept in parallel arrays, where index i of WinType, Win_Param1 and Win_Param2 describes the same
 * slot.
 */
using System;
using UnityEngine;

public class WDB_ArenaAward
{
    public static readonly int Id;
    public static readonly int Type;
    public static readonly int Levelup;
    public static readonly int Leveldown;
    public static readonly int Desc;
    public static readonly int AwardNum;
    public static readonly int[] WinType;
    public static readonly int[] Win_Param1;
    public static readonly int[] Win_Param2;
    public static readonly int PersonalGradeType;
    public static readonly int GangGvGWinType;
    public static readonly int GangGvGFailType;
	
    static WDB_ArenaAward()
    {
        AwardNum = 3;
        WinType = new int[AwardNum];
        Win_Param1 = new int[AwardNum];
        Win_Param2 = new int[AwardNum];

        // These three values are set in code and stay set even when the table is missing.
        PersonalGradeType = 17;
        GangGvGWinType = 20;
        GangGvGFailType = 21;
		
        WDBData wdb = CDataMgr.ArenaAward;
        // With no table, the scalar handles stay 0 and the arrays stay allocated but zero-filled.
        if (wdb != null)
        {
            wdb.GetFieldByName("ID", out Id);
            wdb.GetFieldByName("Type", out Type);
            wdb.GetFieldByName("Desc", out Desc);
            wdb.GetFieldByName("Levelup", out Levelup);
            wdb.GetFieldByName("Leveldown", out Leveldown);

            for (int i = 0; i < AwardNum; ++i)
            {
                // Column names are one-based: i = 0 reads "WinType_1", "Win_1_1" and "Win_1_2".
                wdb.GetFieldByName(string.Format("WinType_{0}", i + 1), out WinType[i]);
                wdb.GetFieldByName(string.Format("Win_{0}_1", i + 1), out Win_Param1[i]);
                wdb.GetFieldByName(string.Format("Win_{0}_2", i + 1), out Win_Param2[i]);
            }
        }

    }
}
