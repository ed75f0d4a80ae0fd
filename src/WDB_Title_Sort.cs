/// <summary>
/// Resolves the Id and Sort column indices of CDataMgr.TitleSort on first use; both stay 0 if that
/// table is null.
/// </summary>
public class WDB_Title_Sort
{
    public static readonly int Id;
    public static readonly int Sort;
 
    public WDB_Title_Sort() { }

    static WDB_Title_Sort()
    {
        WDBData data = CDataMgr.TitleSort;
        if (data != null)
        {
            data.GetFieldByName("Id", out Id);
            data.GetFieldByName("Sort", out Sort);
        }
    }

}
