/*
 * Resolves the dragon dot table's column indices on first use, storing the four colour columns
 * Colour_0 to Colour_3 in Colour; the array exists even if the table is null.
 */
using UnityEngine;

public class WDB_DragonDot {
	public const int MAX_COLOR = 4;
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int[] Colour = new int[4];
	public static readonly int Profession;
	public WDB_DragonDot() {
	}
	static WDB_DragonDot() {
		WDBData a = CDataMgr.DragonDot;
		if (a == null) {
			return;
		}
		a.GetFieldByName("Id", out WDB_DragonDot.Id);
		a.GetFieldByName("Name", out WDB_DragonDot.Name);
		for (int i = 0; i < 4; i++) {
			a.GetFieldByName("Colour_" + i, out WDB_DragonDot.Colour[i]);
		}
		a.GetFieldByName("Profession", out WDB_DragonDot.Profession);
	}
}
