/*
 * Holds the column positions of the soul city table, read once from CDataMgr.SoulCity in the
 * static constructor. The four soul position columns are kept in the Souls array rather than in
 * separate fields. With a null table every position, including each Souls slot, stays 0.
 */
using UnityEngine;

/// <summary>
/// 魂石墓穴数据
/// 日期：2011年10月10日 18:39:48
/// 描述：存储魂石墓穴表格数据
/// </summary>
public class WDB_SoulCityField
{
	public static readonly int MAXSOUL = 4;
	public static readonly int CityID;
	public static readonly int CityName;
	public static readonly int BackGround;
	public static readonly int EnterPos;
	public static readonly int NpcPos;
	public static readonly int NpcAnim1;
	public static readonly int NpcAnim2;
	public static readonly int NpcScale;
	public static readonly int SoulBattlePos, SoulBattleRadiusX, SoulBattleRadiusY;
	public static readonly int SceneID;
	/// <summary>
	/// Its initializer runs before the static constructor body, so the array already exists when
	/// the loop below writes into its MAXSOUL slots through out Souls[i].
	/// </summary>
	public static readonly int[] Souls = new int[MAXSOUL];
	public static readonly int RefreshPos;
	public static readonly int Refresh_Effect;
	public static readonly int PlayerBattlePos_X;
	
	static WDB_SoulCityField()
	{
		WDBData data = CDataMgr.SoulCity;
		
		if (data != null)
		{
			data.GetFieldByName("CityID", out CityID);
			data.GetFieldByName("CityName", out CityName);
			data.GetFieldByName("BackGround", out BackGround);
			data.GetFieldByName("EnterPos", out EnterPos);
			data.GetFieldByName("NpcPos", out NpcPos);
			data.GetFieldByName("NpcAnim1", out NpcAnim1);
			data.GetFieldByName("NpcAnim2", out NpcAnim2);
			data.GetFieldByName("NpcScale", out NpcScale);
			data.GetFieldByName("SoulBattlePos", out SoulBattlePos);
			data.GetFieldByName("SoulBattleRadiusX", out SoulBattleRadiusX);
			data.GetFieldByName("SoulBattleRadiusY", out SoulBattleRadiusY);
			data.GetFieldByName("SceneID", out SceneID);
			data.GetFieldByName("RefreshPos", out RefreshPos);
			data.GetFieldByName("Refresh_Effect", out Refresh_Effect);
			data.GetFieldByName("PlayerBattlePos_X", out PlayerBattlePos_X);
			for (int i=0; i<MAXSOUL; i++)
			{
				// Builds the names SoulPos1 to SoulPos4 from the 0-based index, so i = 0 gives
				// SoulPos1 and i = 3 gives SoulPos4.
				data.GetFieldByName(string.Format("SoulPos{0:d}", i+1), out Souls[i]);
			}		
		}
	}
	
}
