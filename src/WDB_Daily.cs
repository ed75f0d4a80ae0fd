/*
 * Resolves the daily login award columns and reads per-level rewards by row position.
 */
using UnityEngine;

public class WDB_Daily {
	public static readonly int Level;
	public static readonly int Money;
	public static readonly int DailyMoney;
	public static readonly int DailyExp;
	public static readonly int DailyFlower;
	public WDB_Daily() {
	}
	static WDB_Daily() {
		WDBData a = CDataMgr.DialyLoginAward;
		if (a != null) {
			a.GetFieldByName("Level", out WDB_Daily.Level);
			a.GetFieldByName("Money", out WDB_Daily.Money);
			a.GetFieldByName("Daily_Money", out WDB_Daily.DailyMoney);
			a.GetFieldByName("Daily_Exp", out WDB_Daily.DailyExp);
			a.GetFieldByName("Daily_Flower", out WDB_Daily.DailyFlower);
		}
	}
	/// <summary>
	/// Rows are addressed by position, so row lv - 1 must hold level lv: lv 1 reads row 0 and lv 30
	/// reads row 29. The value is cast to int.
	/// </summary>
	public static int GetDailyMoney(int lv) {
		return (int)CDataMgr.DialyLoginAward.GetDataByNumber(lv - 1, WDB_Daily.DailyMoney);
	}
	/// <summary>
	/// Same row rule as GetDailyMoney, reading the Daily_Exp column.
	/// </summary>
	public static int GetDailyExp(int lv) {
		return (int)CDataMgr.DialyLoginAward.GetDataByNumber(lv - 1, WDB_Daily.DailyExp);
	}
	public static int GetDailyFlower(int lv) {
		return (int)CDataMgr.DialyLoginAward.GetDataByNumber(lv - 1, WDB_Daily.DailyFlower);
	}
}
