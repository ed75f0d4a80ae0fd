/// <summary>
/// Resolves the CDataMgr.GodLvExp column indices, and GetUpLvExp uses them to look up the Exp cell
/// for a Type and Level pair.
/// </summary>
public class WDB_GodLvExp
{
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int Level;
    public static readonly int Exp;
    public WDB_GodLvExp() { }
    
    static WDB_GodLvExp()
    {
        WDBData data = CDataMgr.GodLvExp;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Exp", out Exp);
        }
    }

    public static int GetUpLvExp(int quality, int level)
    {
        int res = 0;
        // The null check makes an absent table return 0 instead of throwing on the GetRecordCount
        // call.
        if (CDataMgr.GodLvExp != null)
        {
            for (int i = 0; i < CDataMgr.GodLvExp.GetRecordCount(); ++i)
            {
                var line = CDataMgr.GodLvExp.GetDataByNumber(i);
                // The quality argument is compared with the Type column. For example, quality 2
                // and level 10 return the Exp of the first row with Type 2 and Level 10.
                if (line != null && line.GetData<int>(Type) == quality && line.GetData<int>(Level) == level)
                {
                    res = line.GetData<int>(Exp);
                    break;
                }
            }
        }

        return res;
    }
}
