/// <summary>
/// Holds column indices for the god craft table, resolved once by the static constructor through
/// GetFieldByName on CDataMgr.GodCraft, so rows can be read by index instead of by name. If that
/// table is null when the class is first touched, every index stays 0. Each lookup writes its own
/// field, so the lookup order need not match the declaration order.
/// </summary>
public class WDB_GodCraft
{
    static WDB_GodCraft()
    {
        WDBData dataBase = CDataMgr.GodCraft;
        if (dataBase != null)
        {
            dataBase.GetFieldByName("ID", out WDB_GodCraft.ID);
            dataBase.GetFieldByName("Name", out WDB_GodCraft.Name);
            dataBase.GetFieldByName("Desc", out WDB_GodCraft.Desc);
            dataBase.GetFieldByName("Quality", out WDB_GodCraft.Quality);
            dataBase.GetFieldByName("Expend", out WDB_GodCraft.Expend);
            dataBase.GetFieldByName("Eff_1_1", out WDB_GodCraft.Eff_1_1);
            dataBase.GetFieldByName("Eff_1_2", out WDB_GodCraft.Eff_1_2);
            dataBase.GetFieldByName("MoneyID", out WDB_GodCraft.MoneyID);
            dataBase.GetFieldByName("Money_Num", out WDB_GodCraft.Money_Num);
        }
    }

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Quality;
    public static readonly int Desc;
    public static readonly int Expend;
    public static readonly int Eff_1_1;
    public static readonly int Eff_1_2;
    public static readonly int MoneyID;
    public static readonly int Money_Num;
}
