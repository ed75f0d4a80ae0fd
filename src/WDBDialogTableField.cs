/// <summary>
/// Column indices of the Dialog table.
/// </summary>
public class WDBDialogTableField
{
    public static readonly int ID;
    public static readonly int Content;

    static WDBDialogTableField()
    {
        WDBData data = CDataMgr.Dialog;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Dialog", out Content);
        }
    }
}
