
/// <summary>
/// Title表格
/// 2011-12-8
/// </summary>
public class WDB_Title
{
    public static readonly int ID;
	/// <summary>
	//对应的职业
	/// </summary>
	public static readonly int UseProfession;
	/// <summary>
	//当前信物Id
	/// </summary>
	public static readonly int CurrentlyId;
	/// <summary>
	//下一个信物Id
	/// </summary>
	public static readonly int NextId;
    /// <summary>
    //对应的职业
    /// </summary>
    public static readonly int Profession;

    /// <summary>
    /// Fills the column positions once from CDataMgr.Title; with a null table they all stay 0.
    /// </summary>
    static WDB_Title()
    {
        WDBData data = CDataMgr.Title;
		if (data != null)
		{
			data.GetFieldByName("Id", out ID);
            data.GetFieldByName("UseProfession", out UseProfession);
            data.GetFieldByName("CurrentlyId", out CurrentlyId);
            data.GetFieldByName("NextId", out NextId);
            data.GetFieldByName("Profession", out Profession);
		}
    }
	
	/// <summary>
	/// Scans the rows by index and returns the Profession text of the first row whose UseProfession
	/// value equals professionID, or string.Empty when no row does.
	/// </summary>
	public static string getProfessionName(int professionID)
	{
		string retValue = string.Empty;
		int nRecordNumber = CDataMgr.Title.GetRecordCount();
		for (int i = 0; i < nRecordNumber; i++)
		{
			// Reads the cell directly by row number and column instead of first fetching a whole
			// sheet line, as the other lookups do.
			int curID = CDataMgr.Title.GetDataByNumber<int>(i, UseProfession);
			if (curID == professionID)
			{
				retValue = CDataMgr.Title.GetDataByNumber<string>(i, Profession);
				break;
			}
		}
		return retValue;
	}
}
