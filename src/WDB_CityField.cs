/*
 * Resolves the city table's column indices by header name once, in the static constructor; if
 * CDataMgr.City is null, the indices remain 0.
 */
using UnityEngine;

public class WDB_CityField {
	public static readonly int CityID;
	public static readonly int CityName;
	public static readonly int UnLock;
	public static readonly int Battle;
	public static readonly int BackGround;
	public WDB_CityField() {
	}
	static WDB_CityField() {
		WDBData a = CDataMgr.City;
		if (a != null) {
			a.GetFieldByName("CityID", out WDB_CityField.CityID);
			a.GetFieldByName("CityName", out WDB_CityField.CityName);
			a.GetFieldByName("UnLock", out WDB_CityField.UnLock);
			a.GetFieldByName("Battle", out WDB_CityField.Battle);
			a.GetFieldByName("BackGround", out WDB_CityField.BackGround);
		}
	}
}
