/*
 * Caches the column indices of the convoy way table on first use.
 */
using UnityEngine;

public class WDB_ConvoyWayField {
	public static readonly int ID;
	public static readonly int PosX;
	public static readonly int PosY;
	public static readonly int LineAngle;
	public static readonly int WayNumber;
	public WDB_ConvoyWayField() {
	}
	static WDB_ConvoyWayField() {
		WDBData a = CDataMgr.ConvoyWay;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_ConvoyWayField.ID);
			a.GetFieldByName("Xsitz_0", out WDB_ConvoyWayField.PosX);
			a.GetFieldByName("Ysitz_0", out WDB_ConvoyWayField.PosY);
			// LineAngle is read from the X1sitz_0 header, while the position fields use Xsitz_0
			// and Ysitz_0.
			a.GetFieldByName("X1sitz_0", out WDB_ConvoyWayField.LineAngle);
			a.GetFieldByName("way", out WDB_ConvoyWayField.WayNumber);
		}
	}
}
