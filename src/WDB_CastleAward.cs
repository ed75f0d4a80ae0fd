/*
 * Maps the castle award table's columns to indices, including three item columns and three
 * win-type column pairs kept in arrays.
 */
using UnityEngine;

public class WDB_CastleAward {
	public static readonly int SceneID;
	public static readonly int GroupNum;
	public static readonly int ActiveState;
	public static readonly int MaxWinType;
	public static readonly int[,] WinTypes;
	public static readonly int MaxItemNum;
	public static readonly int[] Items;
	public WDB_CastleAward() {
	}
	static WDB_CastleAward() {
		// Array sizes are set before the null check, so Items and WinTypes exist even when the
		// table is missing.
		WDB_CastleAward.MaxWinType = 3;
		WDB_CastleAward.WinTypes = new int[3, 2];
		WDB_CastleAward.MaxItemNum = 3;
		WDB_CastleAward.Items = new int[WDB_CastleAward.MaxItemNum];
		WDBData castleAward = CDataMgr.CatleAward;
		if (castleAward == null) {
			return;
		}
		castleAward.GetFieldByName("SceneID", out WDB_CastleAward.SceneID);
		castleAward.GetFieldByName("GroupNum", out WDB_CastleAward.GroupNum);
		castleAward.GetFieldByName("ActiveState", out WDB_CastleAward.ActiveState);
		for (int i = 0; i < WDB_CastleAward.MaxItemNum; i++) {
			// Item columns are numbered from 1, so i = 0 reads Item_1.
			castleAward.GetFieldByName(string.Format("Item_{0}", i + 1), out WDB_CastleAward.Items[i]);
		}
		for (int j = 0; j < WDB_CastleAward.MaxWinType; j++) {
			// Row j holds the WinType_(j+1) column in slot 0 and the Win_(j+1)_1 column in slot 1;
			// j = 2 uses WinType_3 and Win_3_1.
			castleAward.GetFieldByName("WinType_" + (j + 1), out WDB_CastleAward.WinTypes[j, 0]);
			castleAward.GetFieldByName(string.Format("Win_{0:d}_{1:d}", j + 1, 1), out WDB_CastleAward.WinTypes[j, 1]);
		}
	}
}
