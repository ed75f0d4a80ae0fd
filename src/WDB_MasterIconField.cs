/// <summary>
/// 名镖师属性表
/// </summary>
public class WDB_MasterIconField
{
    public static readonly int PartID;                     //部位ID
    public static readonly int PartName;                   //部位名字
    public static readonly int PartIcon;                   //部位名字对应的重铸图标
    public static readonly int PartNum;                    //名镖师数值

    static WDB_MasterIconField()
    {
        // Resolved once on first use from the EquipMasterICON table; if that table is null then,
        // PartID, PartName, PartIcon and PartNum all stay 0.
        WDBData data = CDataMgr.EquipMasterICON;
        if (data == null)
            return;

        data.GetFieldByName("PartID", out PartID);
        data.GetFieldByName("PartName", out PartName);
        data.GetFieldByName("PartIcon", out PartIcon);
        data.GetFieldByName("PartNum", out PartNum);
    }
}
