/*
 * Resolves three column indices, ID, Effect and Num, of the table held in CDataMgr.GongMing, once
 * on first use; they stay 0 if it is null.
 */
using UnityEngine;

public class WDB_ConsGONGMING {
	public static readonly int ID;
	public static readonly int Effect;
	public static readonly int Num;
	public WDB_ConsGONGMING() {
	}
	static WDB_ConsGONGMING() {
		WDBData a = CDataMgr.GongMing;
		if (a != null) {
			a.GetFieldByName("ID", out WDB_ConsGONGMING.ID);
			a.GetFieldByName("Effect", out WDB_ConsGONGMING.Effect);
			a.GetFieldByName("Num", out WDB_ConsGONGMING.Num);
		}
	}
}
