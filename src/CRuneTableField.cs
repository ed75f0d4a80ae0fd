using System.Text;
using UnityEngine;

/// <summary>
/// rune.tab
/// </summary>

public class CRuneTableField
{
	/// <summary>
	/// 符文ID
	/// </summary>
	public static readonly int ID = 0;

	/// <summary>
	/// 符文名字
	/// </summary>
	public static readonly int Name = 0;

	/// <summary>
	/// 套装ID
	/// </summary>
	public static readonly int SuitID = 0;

	/// <summary>
	/// 套装名字
	/// </summary>
	public static readonly int SuitShortName = 0;

	/// <summary>
	/// 星座ID
	/// </summary>
	public static readonly int ConstellationID=0;

	/// <summary>
	/// Looks up the five rune columns once, on first use. A null CDataMgr.Rune at that point leaves
	/// them all at 0 permanently.
	/// </summary>
	static CRuneTableField()
	{
		WDBData r = CDataMgr.Rune;
		if (null != r)
		{
			r.GetFieldByName("ID", out ID);
			r.GetFieldByName("Name", out Name);
			r.GetFieldByName("SuitID", out SuitID);
			r.GetFieldByName("SuitShortName", out SuitShortName);
			r.GetFieldByName("ConstellationID", out ConstellationID);
		}
	}
};// the class end
