/*
 * Resolves the fixed columns of the castle brush table and answers per-position lookups whose
 * columns are chosen by name at call time. Each lookup builds a header such as Pos2Num from pos
 * and resolves it. It then scans rows in order for the first one whose SceneID and GroupNum
 * columns equal scene and group. The static constructor runs before the first lookup, so SceneID
 * and GroupNum are already set when the scans compare against them.
 */
using UnityEngine;

public class WDB_CastleBrush {
	public static readonly int Id;
	public static readonly int SceneID;
	public static readonly int GroupNum;
	public static readonly int FreshPeriodMin;
	public static readonly int FreshPeriodMax;
	public static readonly int MonsterPrompt;
	public WDB_CastleBrush() {
	}
	static WDB_CastleBrush() {
		WDBData a = CDataMgr.CastleBrushDB;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_CastleBrush.Id);
			a.GetFieldByName("SceneID", out WDB_CastleBrush.SceneID);
			a.GetFieldByName("GroupNum", out WDB_CastleBrush.GroupNum);
			a.GetFieldByName("FreshPeriodMin", out WDB_CastleBrush.FreshPeriodMin);
			a.GetFieldByName("FreshPeriodMax", out WDB_CastleBrush.FreshPeriodMax);
			a.GetFieldByName("MonsterPrompt", out WDB_CastleBrush.MonsterPrompt);
		}
	}
	/// <summary>
	/// Returns the Pos{pos}Num value of the matching row, or 0 when no row matches; pos 3 reads the
	/// Pos3Num column.
	/// </summary>
	public static int GetMaxBrushCount(int scene, int group, int pos) {
		int result = 0;
		int column = -1;
		CDataMgr.CastleBrushDB.GetFieldByName(string.Format("Pos{0}Num", pos), out column);
		// A value of -1 means the lookup left column unchanged, which is taken to mean the column was
		// not found. In that case the row scan is skipped.
		if (column != -1) {
			for (int i = 0; i < CDataMgr.CastleBrushDB.GetRecordCount(); i++) {
				WDBSheetLine dataByNumber = CDataMgr.CastleBrushDB.GetDataByNumber(i);
				// Null rows are skipped. The first row matching both scene and group ends the
				// scan, so later duplicates are ignored.
				if (dataByNumber != null && dataByNumber.GetData<int>(WDB_CastleBrush.SceneID) == scene && dataByNumber.GetData<int>(WDB_CastleBrush.GroupNum) == group) {
					result = dataByNumber.GetData<int>(column);
					break;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Same scan as GetMaxBrushCount, but reads the Pos{pos}FreshTime column as a float and returns
	/// 0f when nothing matches.
	/// </summary>
	public static float GetBrushTime(int scene, int group, int pos) {
		float result = 0f;
		int column = -1;
		CDataMgr.CastleBrushDB.GetFieldByName(string.Format("Pos{0}FreshTime", pos), out column);
		if (column != -1) {
			for (int i = 0; i < CDataMgr.CastleBrushDB.GetRecordCount(); i++) {
				WDBSheetLine dataByNumber = CDataMgr.CastleBrushDB.GetDataByNumber(i);
				if (dataByNumber != null && dataByNumber.GetData<int>(WDB_CastleBrush.SceneID) == scene && dataByNumber.GetData<int>(WDB_CastleBrush.GroupNum) == group) {
					result = dataByNumber.GetData<float>(column);
					break;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Returns the Pos{pos}GroupID value of the matching row, and -1 rather than 0 when no row
	/// matches.
	/// </summary>
	public static int GetBrushMonsterGroup(int scene, int group, int pos) {
		int result = -1;
		int column = -1;
		CDataMgr.CastleBrushDB.GetFieldByName(string.Format("Pos{0}GroupID", pos), out column);
		if (column != -1) {
			for (int i = 0; i < CDataMgr.CastleBrushDB.GetRecordCount(); i++) {
				WDBSheetLine dataByNumber = CDataMgr.CastleBrushDB.GetDataByNumber(i);
				if (dataByNumber != null && dataByNumber.GetData<int>(WDB_CastleBrush.SceneID) == scene && dataByNumber.GetData<int>(WDB_CastleBrush.GroupNum) == group) {
					result = dataByNumber.GetData<int>(column);
					break;
				}
			}
		}
		return result;
	}
}
