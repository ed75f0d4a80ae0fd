/*
 * A static class that only exposes the column indices of the combat improvement hint table,
 * resolved by header name in its static constructor.
 */
using UnityEngine;

public static class WDB_CombateImproveHint {
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int ConnectID;
	public static readonly int Icon;
	public static readonly int Desc;
	public static readonly int Lv;
	public static readonly int mission;
	public static readonly int Desc_01;
	public static readonly int Desc_02;
	public static readonly int ButtonText;
	static WDB_CombateImproveHint() {
		WDBData a = CDataMgr.CombatImpoveHint;
		// Returns early when CDataMgr.CombatImpoveHint is null, leaving all ten indices at 0.
		// Because a static constructor runs only once, a table loaded afterwards is never picked
		// up here.
		if (a == null) {
			return;
		}
		a.GetFieldByName("ID", out WDB_CombateImproveHint.ID);
		a.GetFieldByName("Name", out WDB_CombateImproveHint.Name);
		a.GetFieldByName("ConnectID", out WDB_CombateImproveHint.ConnectID);
		a.GetFieldByName("Icon", out WDB_CombateImproveHint.Icon);
		a.GetFieldByName("Desc", out WDB_CombateImproveHint.Desc);
		a.GetFieldByName("Lv", out WDB_CombateImproveHint.Lv);
		a.GetFieldByName("mission", out WDB_CombateImproveHint.mission);
		a.GetFieldByName("Desc_01", out WDB_CombateImproveHint.Desc_01);
		a.GetFieldByName("ButtonText", out WDB_CombateImproveHint.ButtonText);
		a.GetFieldByName("Desc_02", out WDB_CombateImproveHint.Desc_02);
	}
}
