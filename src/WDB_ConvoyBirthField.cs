/*
 * Caches the column indices of the convoy birth table on first use.
 */
using UnityEngine;

public class WDB_ConvoyBirthField {
	public static readonly int ID;
	public static readonly int PosX;
	public static readonly int PosY;
	public static readonly int WayNumber;
	public WDB_ConvoyBirthField() {
	}
	static WDB_ConvoyBirthField() {
		WDBData a = CDataMgr.ConvoyBirth;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_ConvoyBirthField.ID);
			// PosX and PosY read the Xsitz_0 and Ysitz_0 headers, and WayNumber reads way.
			a.GetFieldByName("Xsitz_0", out WDB_ConvoyBirthField.PosX);
			a.GetFieldByName("Ysitz_0", out WDB_ConvoyBirthField.PosY);
			a.GetFieldByName("way", out WDB_ConvoyBirthField.WayNumber);
		}
	}
}
