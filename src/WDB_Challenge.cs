/*
 * Looks up the challenge table's column handles once, then uses them to pick the bosses whose
 * fighting-power band holds a given value.
 */
using System.Collections.Generic;

public class WDB_Challenge
{
	public static readonly int ID;
	public static readonly int FightingMin;
	public static readonly int FightingMax;
	public static readonly int BossId;
	public static readonly int Num;

	public WDB_Challenge()
	{
	}

	static WDB_Challenge()
	{
		WDBData challenge = CDataMgr.Challenge;
		if (challenge != null)
		{
			challenge.GetFieldByName("Id", out WDB_Challenge.ID);
			challenge.GetFieldByName("FightingMin", out WDB_Challenge.FightingMin);
			challenge.GetFieldByName("FightingMax", out WDB_Challenge.FightingMax);
			challenge.GetFieldByName("BossId", out WDB_Challenge.BossId);
			challenge.GetFieldByName("Num", out WDB_Challenge.Num);
		}
	}

	/// <summary>
	/// Scans every record in table order and keeps those whose inclusive range
	/// FightingMin..FightingMax contains fightValue. For example, a row of 100..200 matches 100 and
	/// 200 but not 201. Several rows may match, and no match gives an empty list rather than null.
	/// </summary>
	public static List<ChallengeBossData> GetChallengeData(int fightValue)
	{
		int recordCount = CDataMgr.Challenge.GetRecordCount();
		List<ChallengeBossData> result = new List<ChallengeBossData>();
		for (int i = 0; i < recordCount; i++)
		{
			WDBSheetLine dataByNumber = CDataMgr.Challenge.GetDataByNumber(i);
			int data = dataByNumber.GetData<int>(WDB_Challenge.FightingMin);
			int data2 = dataByNumber.GetData<int>(WDB_Challenge.FightingMax);
			if (fightValue >= data && fightValue <= data2)
			{
				ChallengeBossData item = new ChallengeBossData
				{
					BossID = dataByNumber.GetData<int>(WDB_Challenge.BossId),
					PowerValue = dataByNumber.GetData<int>(WDB_Challenge.Num)
				};
				result.Add(item);
			}
		}

		return result;
	}
}
