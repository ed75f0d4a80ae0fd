/// <summary>
/// Resolves column indices of the CDataMgr.GhostStar table in the static constructor and offers
/// lookups over that table. Each lookup scans the records in order for the first row whose StarID
/// cell equals its argument, then returns one other cell of that row. The lookups read the shared
/// static indices, so the first call runs the static constructor before any row is read. When no
/// row matches, the numeric lookups return 0, GetGhostTameStarName returns a single space, and
/// CanGhostTameUpByVip returns false. Most lookups also skip rows that come back null.
/// </summary>
public class WDB_GhostStarField
{
	public static readonly int ID;
	public static readonly int StarID;
	public static readonly int ItemID;
	public static readonly int Star;
	public static readonly int StarUp;
	public static readonly int StarPer;
	public static readonly int StarFail;
	
	public static readonly int StarGod;
	public static readonly int ItemName;
	public static readonly int QaMin;
	public static readonly int QaMax;
	public static readonly int DiamondCord;
	public static readonly int Viplevel;
	public static readonly int AddRate;
    public static readonly int ItemNum;

    public WDB_GhostStarField() { }
	
	static WDB_GhostStarField()
	{
		WDBData data = CDataMgr.GhostStar;
		if( data != null )
		{
			data.GetFieldByName( "ID", out ID );
			data.GetFieldByName( "StarID", out StarID );
            data.GetFieldByName("ItemID", out ItemID);
			data.GetFieldByName( "Star", out Star );
			data.GetFieldByName( "StarUp", out StarUp );
			data.GetFieldByName( "StarPer", out StarPer );
			data.GetFieldByName( "StarFail", out StarFail );
			data.GetFieldByName( "StarGod", out StarGod );
			data.GetFieldByName( "ItemName", out ItemName );
            data.GetFieldByName("ItemNum", out ItemNum);
			data.GetFieldByName( "QaMin", out QaMin );
            data.GetFieldByName("QaMax", out QaMax);
            data.GetFieldByName("DiamondCord", out DiamondCord);
			data.GetFieldByName( "Viplevel", out Viplevel );
			data.GetFieldByName( "AddRate", out AddRate );
		}
	}

	// 进阶所需经验
	public static int GetGhostTameUpValue(int StarNum)
	{
		// Example: a row with StarID 3 and StarUp 120 makes GetGhostTameUpValue(3) return 120; the
		// break means any later row with StarID 3 is never read.
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && line.GetData<int>(StarID) == StarNum)
			{
				num = line.GetData<int>(StarUp);
				break;
			}
		}
		return num;
	}
	/// <summary>
	/// 进阶成功几率
	/// </summary>
	/// <param name="StarNum"></param>
	/// <returns></returns>
	public static int GetGhostTameUpNum(int StarNum)
	{
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && line.GetData<int>(StarID) == StarNum)
			{
				num = line.GetData<int>(StarPer);
				break;
			}
		}
		return num;
	}
	/// <summary>
	/// 妖灵星级
	/// </summary>
	/// <param name="StarNum"></param>
	/// <returns></returns>
	public static string GetGhostTameStarName(int StarNum)
	{
		// The default is a one-space string rather than null, so callers always get a non-null
		// string even when no row matches.
		string name = " ";
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && line.GetData<int>(StarID) == StarNum)
			{
				name = line.GetData<string>(ItemName);
				break;
			}
		}
		return name;
	}
	/// <summary>
	/// 进阶一次元宝
	/// </summary>
	/// <param name="StarNum"></param>
	/// <returns></returns>
	public static int GetGhostTameStarCost(int StarNum)
	{
		int cost = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && line.GetData<int>(StarID) == StarNum)
			{
				cost = line.GetData<int>(DiamondCord);
				break;
			}
		}
		return cost;
	}

	/// <summary>
	/// 通过完美的妖灵进阶丹ID
	/// </summary>
	/// <param name="Star"></param>
	/// <returns></returns>
	public static int GetGhostTameItemID(int Star)
	{
		// Returns from inside the loop instead of breaking, which gives the ItemID of the first
		// matching row, or 0 after a full scan with no match.
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && Star == line.GetData<int>(StarID))
			{
				return line.GetData<int>(ItemID);
			}
		}
		return 0;
	}

	/// <summary>
	/// 通过等级获取妖灵星级
	/// </summary>
	/// <param name="StarNum"></param>
	/// <returns></returns>
	public static int GetGhostTameStarID(int StarNum)
	{
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); i++)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line != null && line.GetData<int>(StarID) == StarNum)
			{
				// Returns the row's own ID cell rather than StarID, so this maps a StarID value to
				// that record's ID.
				num = line.GetData<int>(ID);
				break;
			}
		}
		return num;
	}
	/// <summary>
	/// 进阶失败奖励经验
	/// </summary>
	/// <param name="StarNum"></param>
	/// <returns></returns>
	public static int GetGhostTameUpExtureNum(int StarNum)
	{
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line!=null && line.GetData<int>(StarID) == StarNum)
			{
				num = line.GetData<int>(StarFail);
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// 通过星级值查找当前星级
	/// </summary>
	/// <param name="StarValue"></param>
	/// <returns></returns>
	public static int GetGhostStarByStarValue(int StarValue)
	{
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
            if (line != null && line.GetData<int>(StarID) == StarValue)
			{
				// Maps a StarID value to the Star cell of the first row holding it.
				num = line.GetData<int>(Star);
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// 获取达到完美妖灵不小于该星级所加的经验值
	/// </summary>
	/// <param name="StarValue"></param>
	/// <returns></returns>
	public static int GetGodGhostStar(int StarValue)
	{
		// Matching uses equality on StarID only, so a StarValue that falls between the table's
		// StarID values yields 0.
		int num = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line != null && line.GetData<int>(StarID) == StarValue)
			{
				num = line.GetData<int>(StarGod);
				break;
			}
		}
		return num;
	}

	public static int GetQaMin(int StarValue)
	{
		// Together with GetQaMax, this gives the QaMin and QaMax cells stored for one StarID; both
		// return 0 when no row matches.
		int qaMin = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line != null && line.GetData<int>(StarID) == StarValue)
			{
				qaMin = line.GetData<int>(QaMin);
				break;
			}
		}
		return qaMin;
	}
	public static int GetQaMax(int StarValue)
	{
		int qaMax = 0;
		for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
		{
			var line = CDataMgr.GhostStar.GetDataByNumber(i);
			if (line != null && line.GetData<int>(StarID) == StarValue)
			{
				qaMax = line.GetData<int>(QaMax);
				break;
			}
		}
		return qaMax;
	}

	/// <summary>
	/// Only the first row whose StarID equals num decides the result. It allows the step when the
	/// row's Viplevel is at most viplevel: with Viplevel 3, viplevel 5 gives true and viplevel 2
	/// gives false.
	/// </summary>
	public static bool CanGhostTameUpByVip(int num, int viplevel)
    {
        bool can = false;
        for (int i = 0; i < CDataMgr.GhostStar.GetRecordCount(); ++i)
        {
            var line = CDataMgr.GhostStar.GetDataByNumber(i);
            if (line != null && line.GetData<int>(StarID) == num)
            {
                if (line.GetData<int>(Viplevel) <= viplevel)
                {
                    can = true;
                }
                // The break sits outside the level check, so a failing first match still ends the
                // search and returns false.
                break;
            }
        }
        return can;
    }

    /// <summary>
    /// Compares the quality argument with the StarID column and reads single cells by record
    /// number, without fetching the whole row or checking it for null.
    /// </summary>
    public static int GetQualityAddRate(int quality)
    {
        // The record count is read once before the loop, whereas the other lookups call
        // GetRecordCount on every pass.
        int totalCount = CDataMgr.GhostStar.GetRecordCount();
        for (int i = 0; i < totalCount; ++i)
        {
            int qCmp = CDataMgr.GhostStar.GetDataByNumber<int>(i, StarID);
            if (quality == qCmp)
            {
                return CDataMgr.GhostStar.GetDataByNumber<int>(i, AddRate);
            }
        }

        return 0;
    }
}
