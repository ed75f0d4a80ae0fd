/*
 * Caches the column indices of the constellation scene table, looked up by header name when the
 * type is first used. Callers pass these indices to row readers instead of repeating name lookups.
 * With no table loaded, every index keeps its default 0.
 */
using UnityEngine;

public class ConstellationTable {
	public static readonly int ID;
	public static readonly int ScendID;
	public static readonly int SceneName;
	public static readonly int Xsit;
	public static readonly int Ysit;
	public static readonly int Head_Img;
	public static readonly int Zoom;
	public static readonly int BattleId;
	public static readonly int XCamOffset;
	public static readonly int YCamOffset;
	public static readonly int Desc;
	public static readonly int Rotation;
	public ConstellationTable() {
	}
	static ConstellationTable() {
		WDBData a = CDataMgr.Constellation_Scene;
		if (a != null) {
			a.GetFieldByName("ID", out ConstellationTable.ID);
			// Several headers differ from the field names: SceneID feeds ScendID, Xsitz and Ysitz
			// feed Xsit and Ysit, BattleType feeds BattleId, and Dec feeds Desc. Renaming a field
			// must not change these strings.
			a.GetFieldByName("SceneID", out ConstellationTable.ScendID);
			a.GetFieldByName("SceneName", out ConstellationTable.SceneName);
			a.GetFieldByName("Xsitz", out ConstellationTable.Xsit);
			a.GetFieldByName("Ysitz", out ConstellationTable.Ysit);
			a.GetFieldByName("Head_img", out ConstellationTable.Head_Img);
			a.GetFieldByName("Zoom", out ConstellationTable.Zoom);
			a.GetFieldByName("BattleType", out ConstellationTable.BattleId);
			a.GetFieldByName("Xcamera", out ConstellationTable.XCamOffset);
			a.GetFieldByName("Ycamera", out ConstellationTable.YCamOffset);
			a.GetFieldByName("Dec", out ConstellationTable.Desc);
			a.GetFieldByName("Rotation", out ConstellationTable.Rotation);
		}
	}
}
