/*
 * Resolves the score-reward table's Id column and four item/count column pairs once, then turns
 * the row for a rank into a list of rewards. If the table is absent, every handle stays 0.
 */
using System.Collections.Generic;

public class WDB_ChallengeScore
{
	public static readonly int ID;
	public static readonly int WinItem_0;
	public static readonly int WinNum_0;
	public static readonly int WinItem_1;
	public static readonly int WinNum_1;
	public static readonly int WinItem_2;
	public static readonly int WinNum_2;
	public static readonly int WinItem_3;
	public static readonly int WinNum_3;

	public WDB_ChallengeScore()
	{
	}

	static WDB_ChallengeScore()
	{
		WDBData challengeScore = CDataMgr.ChallengeScore;
		if (challengeScore != null)
		{
			challengeScore.GetFieldByName("Id", out WDB_ChallengeScore.ID);
			challengeScore.GetFieldByName("WinItem_0", out WDB_ChallengeScore.WinItem_0);
			challengeScore.GetFieldByName("WinNum_0", out WDB_ChallengeScore.WinNum_0);
			challengeScore.GetFieldByName("WinItem_1", out WDB_ChallengeScore.WinItem_1);
			challengeScore.GetFieldByName("WinNum_1", out WDB_ChallengeScore.WinNum_1);
			challengeScore.GetFieldByName("WinItem_2", out WDB_ChallengeScore.WinItem_2);
			challengeScore.GetFieldByName("WinNum_2", out WDB_ChallengeScore.WinNum_2);
			challengeScore.GetFieldByName("WinItem_3", out WDB_ChallengeScore.WinItem_3);
			challengeScore.GetFieldByName("WinNum_3", out WDB_ChallengeScore.WinNum_3);
		}
	}

	/// <summary>
	/// Maps a rank to record rank - 1, so rank 1 reads the first row. It returns null when rank is
	/// below 1 or the row is missing, and otherwise a list of up to four rewards.
	/// </summary>
	public static List<RewardsData> GetRewardsData(int rank)
	{
		int recordCount = CDataMgr.ChallengeScore.GetRecordCount();
		List<RewardsData> list = new List<RewardsData>();
		if (rank < 1)
		{
			return null;
		}
		WDBSheetLine dataByNumber = CDataMgr.ChallengeScore.GetDataByNumber(rank - 1);
		RewardsData rewardsData = null;
		if (dataByNumber == null)
		{
			return null;
		}
		rewardsData = new RewardsData();
		rewardsData.ItemID = dataByNumber.GetData<int>(WDB_ChallengeScore.WinItem_0);
		rewardsData.ItemNum = dataByNumber.GetData<int>(WDB_ChallengeScore.WinNum_0);
		// An ItemID of -1 ends the list and later slots are not read, so a row whose first item is
		// -1 gives an empty list, not null.
		if (rewardsData.ItemID == -1)
		{
			return list;
		}
		list.Add(rewardsData);
		rewardsData = new RewardsData();
		rewardsData.ItemID = dataByNumber.GetData<int>(WDB_ChallengeScore.WinItem_1);
		rewardsData.ItemNum = dataByNumber.GetData<int>(WDB_ChallengeScore.WinNum_1);
		// With slots 0 and 1 filled and slot 2 at -1, the result holds two rewards, and slot 3 is
		// ignored even if it has an item.
		if (rewardsData.ItemID == -1)
		{
			return list;
		}
		list.Add(rewardsData);
		rewardsData = new RewardsData();
		rewardsData.ItemID = dataByNumber.GetData<int>(WDB_ChallengeScore.WinItem_2);
		rewardsData.ItemNum = dataByNumber.GetData<int>(WDB_ChallengeScore.WinNum_2);
		if (rewardsData.ItemID == -1)
		{
			return list;
		}
		list.Add(rewardsData);
		rewardsData = new RewardsData();
		rewardsData.ItemID = dataByNumber.GetData<int>(WDB_ChallengeScore.WinItem_3);
		rewardsData.ItemNum = dataByNumber.GetData<int>(WDB_ChallengeScore.WinNum_3);
		if (rewardsData.ItemID == -1)
		{
			return list;
		}
		list.Add(rewardsData);
		return list;
	}
}
