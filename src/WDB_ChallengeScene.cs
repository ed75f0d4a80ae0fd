/*
 * Caches the challenge scene table's column indices by header name on first use; they stay 0 if
 * the table is null.
 */
using UnityEngine;

public class WDB_ChallengeScene {
	public static readonly int ID;
	public static readonly int SceneID;
	public static readonly int UnLockLevel;
	public static readonly int BattleID;
	public static readonly int PosX;
	public static readonly int PosY;
	public WDB_ChallengeScene() {
	}
	static WDB_ChallengeScene() {
		WDBData a = CDataMgr.ChallengeScene;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_ChallengeScene.ID);
			a.GetFieldByName("SceneID", out WDB_ChallengeScene.SceneID);
			a.GetFieldByName("UnLockLevel", out WDB_ChallengeScene.UnLockLevel);
			// BattleID comes from the Show_Battle header, and PosX and PosY come from X_Coordinate
			// and Y_Coordinate; these strings must stay as they are even if the fields are
			// renamed.
			a.GetFieldByName("Show_Battle", out WDB_ChallengeScene.BattleID);
			a.GetFieldByName("X_Coordinate", out WDB_ChallengeScene.PosX);
			a.GetFieldByName("Y_Coordinate", out WDB_ChallengeScene.PosY);
		}
	}
}
