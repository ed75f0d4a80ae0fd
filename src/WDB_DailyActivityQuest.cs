/*
 * Resolves the daily activity quest columns, including five level brackets, each with a min level,
 * a max level and a count column.
 */
using System;
using UnityEngine;

public static class WDB_DailyActivityQuest {
	public static readonly int ID;
	public static readonly int QuestName;
	public static readonly int ActivityName;
	public static readonly int Desc;
	public static readonly int Enum;
	public static readonly int sort;
	public static readonly int MaxLevelCount;
	/// <summary>
	/// Not readonly, unlike the other fields, so other code can reassign the array reference.
	/// </summary>
	public static int[,] DailyCount;
	static WDB_DailyActivityQuest() {
		// The bracket array is allocated before the null check, so DailyCount exists even without
		// a table.
		WDB_DailyActivityQuest.MaxLevelCount = 5;
		WDB_DailyActivityQuest.DailyCount = new int[WDB_DailyActivityQuest.MaxLevelCount, 3];
		WDBData a = CDataMgr.DailyActivityQuest;
		if (a == null) {
			return;
		}
		a.GetFieldByName("ID", out WDB_DailyActivityQuest.ID);
		a.GetFieldByName("QuestName", out WDB_DailyActivityQuest.QuestName);
		a.GetFieldByName("ActivityName", out WDB_DailyActivityQuest.ActivityName);
		a.GetFieldByName("Desc", out WDB_DailyActivityQuest.Desc);
		a.GetFieldByName("Enum", out WDB_DailyActivityQuest.Enum);
		a.GetFieldByName("sort", out WDB_DailyActivityQuest.sort);
		for (int i = 0; i < WDB_DailyActivityQuest.MaxLevelCount; i++) {
			// Bracket headers are numbered from 0: i = 0 reads LvMin0, LvMax0 and Number0 into row
			// 0, slots 0, 1 and 2.
			a.GetFieldByName("LvMin" + i, out WDB_DailyActivityQuest.DailyCount[i, 0]);
			a.GetFieldByName("LvMax" + i, out WDB_DailyActivityQuest.DailyCount[i, 1]);
			a.GetFieldByName("Number" + i, out WDB_DailyActivityQuest.DailyCount[i, 2]);
		}
	}
}
