/// <summary>
/// 装备品质加成表 
/// </summary>
public static class WDB_EquipQualityRate
{
    public static readonly int QualityId;                   //品质ID 
    public static readonly int QualityNum;                  //品质数值

    static WDB_EquipQualityRate()
    {
        WDBData data = CDataMgr.EquipQuality;

        if (data == null)
            return;

        // QualityId is read from the column named PartID, not one named QualityId.
        data.GetFieldByName("PartID", out QualityId);
        data.GetFieldByName("QualityNum", out QualityNum);
    }
}
