/*
 * Resolves the level-range columns of the convoy table and reads exp and gold from columns at
 * fixed positions. Each row holds a level range in Levelup and Leveldown, plus blocks of four
 * columns starting at startpoint, one block per index.
 */
using UnityEngine;

public class WDB_ConvoyField {
	public static readonly int ID;
	public static readonly int LevelUp;
	public static readonly int LevelDown;
	public static readonly int startpoint;
	public WDB_ConvoyField() {
	}
	static WDB_ConvoyField() {
		// startpoint is a fixed column position, not looked up by name, and it is set whether or
		// not the table loaded.
		WDB_ConvoyField.startpoint = 3;
		WDBData convoy = CDataMgr.Convoy;
		if (convoy != null) {
			convoy.GetFieldByName("Id", out WDB_ConvoyField.ID);
			convoy.GetFieldByName("Levelup", out WDB_ConvoyField.LevelUp);
			convoy.GetFieldByName("Leveldown", out WDB_ConvoyField.LevelDown);
		}
	}
	/// <summary>
	/// Scans every row without stopping, so when several ranges contain lv, the last one wins.
	/// Index 0 reads column 3 and index 2 reads column 11; the result is 0 when no range matches.
	/// </summary>
	public static int GetExpByIndex(int index, int lv) {
		int recordCount = CDataMgr.Convoy.GetRecordCount();
		int result = 0;
		for (int i = 0; i < recordCount; i++) {
			WDBSheetLine dataByNumber = CDataMgr.Convoy.GetDataByNumber(i);
			int data = dataByNumber.GetData<int>(WDB_ConvoyField.LevelUp);
			int data2 = dataByNumber.GetData<int>(WDB_ConvoyField.LevelDown);
			// Both bounds are inclusive: a row with range 10 to 19 matches lv 10 and lv 19.
			if (lv >= data && lv <= data2) {
				result = dataByNumber.GetData<int>(WDB_ConvoyField.startpoint + 4 * index);
			}
		}
		return result;
	}
	/// <summary>
	/// Scans every row, starting at row 0, like GetExpByIndex. Gold is one column after the exp
	/// column: index 1 reads column 8. Returns 0 when no range matches.
	/// </summary>
	public static int GetGoldByIndex(int index, int lv) {
		int recordCount = CDataMgr.Convoy.GetRecordCount();
		int result = 0;
		for (int i = 0; i < recordCount; i++) {
			WDBSheetLine dataByNumber = CDataMgr.Convoy.GetDataByNumber(i);
			int data = dataByNumber.GetData<int>(WDB_ConvoyField.LevelUp);
			int data2 = dataByNumber.GetData<int>(WDB_ConvoyField.LevelDown);
			if (lv >= data && lv <= data2) {
				result = dataByNumber.GetData<int>(WDB_ConvoyField.startpoint + 4 * index + 1);
			}
		}
		return result;
	}
}
