/// <summary>
/// 累积消费表
/// </summary>
public class CAccumulateExpenseTableField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Desc;
    public static readonly int ExpenseNum;
    public static readonly int Picture;

    /// <summary>
    /// Resolves the five column indices of CDataMgr.AccumulateExpense by name, once, before the
    /// class is first used; with no table loaded they all remain 0.
    /// </summary>
    static CAccumulateExpenseTableField()
	{
		WDBData db = CDataMgr.AccumulateExpense;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Desc", out Desc);
            db.GetFieldByName("ExpenseNum", out ExpenseNum);
            db.GetFieldByName("Picture", out Picture);
        }
	}
}
