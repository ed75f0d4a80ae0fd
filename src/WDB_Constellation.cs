/// <summary>
/// Caches the constellation table's column handles on first use, including six hole position and
/// hole type pairs held in parallel arrays. Other code reads row values through these handles, and
/// when the table is absent every handle, array slots included, stays 0.
/// </summary>
public class WDB_Constellation
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Desc;
	public static readonly int Prefab;
	public static readonly int Show;
	public static readonly int HoleNum;
	public static readonly int[] HolePos;
	public static readonly int[] HoleType;
	public static readonly int Open;
	public static readonly int BattleID;
	public static readonly int Redrune;

	public WDB_Constellation()
	{
	}

	static WDB_Constellation()
	{
		// The arrays are allocated before the null check, so they always hold six entries even
		// when there is no table.
		WDB_Constellation.HolePos = new int[6];
		WDB_Constellation.HoleType = new int[6];
		WDBData constellation = CDataMgr.Constellation;
		if (constellation != null)
		{
			constellation.GetFieldByName("ID", out WDB_Constellation.ID);
			constellation.GetFieldByName("Name", out WDB_Constellation.Name);
			constellation.GetFieldByName("Desc", out WDB_Constellation.Desc);
			constellation.GetFieldByName("Prefab", out WDB_Constellation.Prefab);
			constellation.GetFieldByName("Show", out WDB_Constellation.Show);
			constellation.GetFieldByName("HoleNum", out WDB_Constellation.HoleNum);
			constellation.GetFieldByName("Open", out WDB_Constellation.Open);
			for (int i = 0; i < WDB_Constellation.HolePos.Length; i++)
			{
				// Hole columns are 0-based and have no separator, running from HolePos0 to
				// HolePos5, unlike the 1-based names in the other tables.
				constellation.GetFieldByName("HolePos" + i, out WDB_Constellation.HolePos[i]);
				constellation.GetFieldByName("HoleType" + i, out WDB_Constellation.HoleType[i]);
			}
			constellation.GetFieldByName("BattleID", out WDB_Constellation.BattleID);
			constellation.GetFieldByName("Redrune", out WDB_Constellation.Redrune);
		}
	}
}
