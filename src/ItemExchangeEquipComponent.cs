/// <summary>
/// 职业转职 配置WDB 预留头文件
/// </summary>

public static class CExchangeFunctionTableField
{
    public static readonly int MaxFunctionNum; 
    public static readonly int ID;
    /// <summary>
    /// 名字
    /// </summary>
    public static readonly int Name;
    /// <summary>
    /// 职业-物理，魔法，牧师，潜行
    /// </summary>
    public static readonly int Profession;
    /// <summary>
    /// 功能 开启窗口 关闭窗口 使用技能【职业技能，战斗技能，对话技能，活动技能，其他】 
    /// </summary>
    public static readonly int[] ItemFunctions;


    /// <summary>
    /// Finds the exchange-function table's column indices by field name once, when the class is
    /// first used; MaxFunctionNum is fixed at 10, so the columns read are ItemFunction0 to
    /// ItemFunction9.
    /// </summary>
    static CExchangeFunctionTableField()
    {
        MaxFunctionNum = 10;
        // The array is made before the table check, so it exists even when no table is loaded.
        ItemFunctions = new int[MaxFunctionNum];

        WDBData _Data = CDataMgr.ExchangeFunction;
        // Without the table every index keeps the int default of 0.
        if (_Data == null)
        {
            return;
        }

        _Data.GetFieldByName("ID", out ID);
        _Data.GetFieldByName("Name", out Name);
        _Data.GetFieldByName("Profession", out Profession);

        for (int i = 0; i < MaxFunctionNum; ++i)
        {
            _Data.GetFieldByName("ItemFunction" + i, out ItemFunctions[i]);
        }
    }
}

public static class CExchangeAbiTableField
{
    /// <summary>
    /// 名字
    /// </summary>
    public static readonly int Name;
    /// <summary>
    /// 可用职业
    /// </summary>
    public static readonly int UseProfession;
    /// <summary>
    /// 技能ID
    /// </summary>
    public static readonly int AbiId;

    /// <summary>
    /// Finds the Name, UseProfession and AbiId columns by name; when the ExchangeAbi table is not
    /// loaded they stay 0.
    /// </summary>
    static CExchangeAbiTableField()
    {
        WDBData _Data = CDataMgr.ExchangeAbi;
        if (_Data == null)
        {
            return;
        }

        _Data.GetFieldByName("Name", out Name);
        _Data.GetFieldByName("UseProfession", out UseProfession);
        _Data.GetFieldByName("AbiId", out AbiId);
    }
}
