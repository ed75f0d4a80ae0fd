/*
 * Holds the union scene table's column positions, looked up once from CDataMgr.UnionScene by
 * header names that match the field names; a null table leaves all six at 0.
 */
using UnityEngine;

/// <summary>
/// 战国战场
/// </summary>
public class WDB_UnionScene
{
	public static readonly int SceneId;
	public static readonly int Name;
	public static readonly int Sword;
	public static readonly int UnionLv;
	public static readonly int Reward1;
	public static readonly int Reward2;

	static WDB_UnionScene()
	{
		WDBData data = CDataMgr.UnionScene;
		
		if (data != null)
		{
			data.GetFieldByName("SceneId", out SceneId);
			data.GetFieldByName("Name", out Name);
			data.GetFieldByName("Sword", out Sword);
			data.GetFieldByName("UnionLv", out UnionLv);
			data.GetFieldByName("Reward1", out Reward1);
			data.GetFieldByName("Reward2", out Reward2);
		}		
	}
}
