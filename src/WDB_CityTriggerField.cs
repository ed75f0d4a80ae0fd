/*
 * Resolves the column indices of the city trigger table once, on first use of the class, so other
 * code can read trigger rows by column. The table carries two map-and-position column groups,
 * resolved separately: MapID1 with Pos1_X and Pos1_Y, and MapID2 with Pos2_X and Pos2_Y. When
 * CDataMgr.CityTrigger is null, no lookups run and all eleven indices stay 0.
 */
using System;
using UnityEngine;

public class WDB_CityTriggerField {
	public static readonly int TriggerID;
	public static readonly int Name;
	public static readonly int Type;
	public static readonly int MapID1;
	public static readonly int Pos1_X;
	public static readonly int Pos1_Y;
	public static readonly int MapID2;
	public static readonly int Pos2_X;
	public static readonly int Pos2_Y;
	public static readonly int Effect;
	public static readonly int SearchPath;
	public WDB_CityTriggerField() {
	}
	static WDB_CityTriggerField() {
		WDBData a = CDataMgr.CityTrigger;
		if (a != null) {
			a.GetFieldByName("TriggerID", out WDB_CityTriggerField.TriggerID);
			a.GetFieldByName("Name", out WDB_CityTriggerField.Name);
			a.GetFieldByName("Type", out WDB_CityTriggerField.Type);
			a.GetFieldByName("MapID1", out WDB_CityTriggerField.MapID1);
			a.GetFieldByName("Pos1_X", out WDB_CityTriggerField.Pos1_X);
			a.GetFieldByName("Pos1_Y", out WDB_CityTriggerField.Pos1_Y);
			a.GetFieldByName("MapID2", out WDB_CityTriggerField.MapID2);
			a.GetFieldByName("Pos2_X", out WDB_CityTriggerField.Pos2_X);
			a.GetFieldByName("Pos2_Y", out WDB_CityTriggerField.Pos2_Y);
			a.GetFieldByName("Effect", out WDB_CityTriggerField.Effect);
			a.GetFieldByName("SearchPath", out WDB_CityTriggerField.SearchPath);
		}
	}
}
