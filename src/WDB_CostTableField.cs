/// <summary>
/// Resolves the cost table's column handles once. Fixed counts of Honor, Money, MoneyCost and
/// talent columns go into arrays, and the private arrays are reached through 1-based accessors that
/// return the stored handle, or -1 for an out-of-range type.
/// </summary>
public class WDB_CostTableField
{
	public static readonly int Level;

	public static readonly int MAX_HONOR;

	public static readonly int MAX_MONEY;

	public static readonly int MAX_MONEY_COST;

	private static readonly int[] Honor;

	private static readonly int[] Money;

	private static readonly int[] MoneyCost;

	private static readonly int Contribution_1;

	public static readonly int SoulMoney;

	public static readonly int PotentialNum;

	public static readonly int GENIUSSKILLTYPE;

	public static readonly int[] TalentNum_X;

	public static readonly int[] TalentType_X;

	public static readonly int[] TalentNum_X_1;

	public WDB_CostTableField()
	{
	}

	static WDB_CostTableField()
	{
		// These counts size the arrays below and bound the accessors, so each must match the
		// number of numbered columns read.
		WDB_CostTableField.MAX_HONOR = 8;
		WDB_CostTableField.MAX_MONEY = 4;
		WDB_CostTableField.MAX_MONEY_COST = 8;
		WDB_CostTableField.Honor = new int[WDB_CostTableField.MAX_HONOR];
		WDB_CostTableField.Money = new int[WDB_CostTableField.MAX_MONEY];
		WDB_CostTableField.MoneyCost = new int[WDB_CostTableField.MAX_MONEY_COST];
		WDB_CostTableField.GENIUSSKILLTYPE = 3;
		WDB_CostTableField.TalentNum_X = new int[WDB_CostTableField.GENIUSSKILLTYPE];
		WDB_CostTableField.TalentType_X = new int[WDB_CostTableField.GENIUSSKILLTYPE];
		WDB_CostTableField.TalentNum_X_1 = new int[WDB_CostTableField.GENIUSSKILLTYPE];
		WDBData cost = CDataMgr.Cost;
		if (cost != null)
		{
			cost.GetFieldByName("Level", out WDB_CostTableField.Level);
			// Each loop runs from 1 to the count to match the 1-based column names and stores at
			// index - 1, so Honor_8 lands in Honor[7].
			for (int i = 1; i <= WDB_CostTableField.MAX_HONOR; i++)
			{
				cost.GetFieldByName(string.Format("Honor_{0:d}", i), out WDB_CostTableField.Honor[i - 1]);
			}
			for (int j = 1; j <= WDB_CostTableField.MAX_MONEY; j++)
			{
				cost.GetFieldByName(string.Format("Money_{0:d}", j), out WDB_CostTableField.Money[j - 1]);
			}
			for (int k = 1; k <= WDB_CostTableField.MAX_MONEY_COST; k++)
			{
				// MoneyCost column names have no underscore, running from MoneyCost1 to
				// MoneyCost8.
				cost.GetFieldByName(string.Format("MoneyCost{0:d}", k), out WDB_CostTableField.MoneyCost[k - 1]);
			}
			for (int l = 1; l <= WDB_CostTableField.GENIUSSKILLTYPE; l++)
			{
				cost.GetFieldByName(string.Format("TalentNum_{0:d}", l), out WDB_CostTableField.TalentNum_X[l - 1]);
			}
			for (int m = 1; m <= WDB_CostTableField.GENIUSSKILLTYPE; m++)
			{
				cost.GetFieldByName(string.Format("TalentType_{0:d}", m), out WDB_CostTableField.TalentType_X[m - 1]);
			}
			for (int n = 1; n <= WDB_CostTableField.GENIUSSKILLTYPE; n++)
			{
				// TalentNum_1_1 to TalentNum_3_1 are a separate set of columns from TalentNum_1 to
				// TalentNum_3.
				cost.GetFieldByName(string.Format("TalentNum_{0:d}_1", n), out WDB_CostTableField.TalentNum_X_1[n - 1]);
			}
			cost.GetFieldByName("Contribution_1", out WDB_CostTableField.Contribution_1);
			cost.GetFieldByName("SoulMoney", out WDB_CostTableField.SoulMoney);
			cost.GetFieldByName("PotentialNum", out WDB_CostTableField.PotentialNum);
		}
	}

	/// <summary>
	/// Returns the TalentNum_ handle for types 1 to 3, so type 2 gives TalentNum_X[1], while 0, 4
	/// or a negative type give -1.
	/// </summary>
	public static int GeniusSkillCost(int type)
	{
		if (type >= 1 && type <= WDB_CostTableField.GENIUSSKILLTYPE)
		{
			return WDB_CostTableField.TalentNum_X[type - 1];
		}
		return -1;
	}

	/// <summary>
	/// Uses the same 1-based check as GeniusSkillCost, against four money columns: MoneyField(4)
	/// reads Money[3] and MoneyField(5) returns -1.
	/// </summary>
	public static int MoneyField(int type)
	{
		if (type >= 1 && type <= WDB_CostTableField.MAX_MONEY)
		{
			return WDB_CostTableField.Money[type - 1];
		}
		return -1;
	}

	/// <summary>
	/// Accepts types 1 to 8 and returns Honor[type - 1]; any other type returns -1 without touching
	/// the array.
	/// </summary>
	public static int HonorField(int type)
	{
		if (type >= 1 && type <= WDB_CostTableField.MAX_HONOR)
		{
			return WDB_CostTableField.Honor[type - 1];
		}
		return -1;
	}

	/// <summary>
	/// Accepts types 1 to 8 for the MoneyCost columns; 0 or 9 and above return -1.
	/// </summary>
	public static int MoneyCostField(int type)
	{
		if (type >= 1 && type <= WDB_CostTableField.MAX_MONEY_COST)
		{
			return WDB_CostTableField.MoneyCost[type - 1];
		}
		return -1;
	}
}
