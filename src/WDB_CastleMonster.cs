/*
 * Resolves the column indices of the castle monster table by header name the first time the class
 * is used; when CDataMgr.CastleMonsterDB is null, each index stays at its default 0.
 */
using UnityEngine;

public class WDB_CastleMonster {
	public static readonly int Id;
	public static readonly int SceneID;
	public static readonly int MustFreID;
	public static readonly int MustFreshNum;
	public static readonly int MonsterGroup;
	public WDB_CastleMonster() {
	}
	static WDB_CastleMonster() {
		WDBData a = CDataMgr.CastleMonsterDB;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_CastleMonster.Id);
			a.GetFieldByName("SceneID", out WDB_CastleMonster.SceneID);
			a.GetFieldByName("MustFreID", out WDB_CastleMonster.MustFreID);
			a.GetFieldByName("MustFreshNum", out WDB_CastleMonster.MustFreshNum);
			a.GetFieldByName("MonsterGroup", out WDB_CastleMonster.MonsterGroup);
		}
	}
}
