/*
 * Resolves the column indices of the castle activity table once, by header name, when the class is
 * first touched. Other code then reads row values through these indices. If CDataMgr.CastleActDB
 * is null, the constructor does nothing and each index keeps 0.
 */
using UnityEngine;

public class WDB_CastleAct {
	public static readonly int Id;
	public static readonly int RoomLevel;
	public static readonly int SceneID;
	public static readonly int FinalGroup;
	public static readonly int FailMonsterNum;
	public static readonly int FreshNeedMon;
	public static readonly int CharBorn;
	public static readonly int SceneLength;
	public static readonly int MaxExp;
	public WDB_CastleAct() {
	}
	static WDB_CastleAct() {
		WDBData a = CDataMgr.CastleActDB;
		if (a != null) {
			a.GetFieldByName("Id", out Id);
			a.GetFieldByName("RoomLevel", out RoomLevel);
			a.GetFieldByName("SceneID", out SceneID);
			a.GetFieldByName("FinalGroup", out FinalGroup);
			a.GetFieldByName("FailMonsterNum", out FailMonsterNum);
			a.GetFieldByName("FreshNeedMon", out FreshNeedMon);
			a.GetFieldByName("CharBorn", out CharBorn);
			a.GetFieldByName("SceneLength", out SceneLength);
			a.GetFieldByName("MaxExp", out MaxExp);
		}
	}
}
