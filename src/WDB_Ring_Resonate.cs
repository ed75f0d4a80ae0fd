/// <summary>
/// Column indices for CDataMgr.Ring_Resonate; Eff_1_1 and Eff_2_1 hold the values of Effect_1 and
/// Effect_2.
/// </summary>
public class WDB_Ring_Resonate
{
    /// <summary>
    /// 共鸣ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 共鸣名字
    /// </summary>
    public static readonly int Name = 0;
    /// <summary>
    /// 等级
    /// </summary>
    public static readonly int Level = 0;
    /// <summary>
    /// 效果一
    /// </summary>
    public static readonly int Effect_1 = 0;
    /// <summary>
    /// 效果一数值
    /// </summary>
    public static readonly int Eff_1_1 = 0;
    /// <summary>
    /// 效果二
    /// </summary>
    public static readonly int Effect_2 = 0;
    /// <summary>
    /// 效果二数值
    /// </summary>
    public static readonly int Eff_2_1 = 0;
    

	

	/// <summary>
	/// Runs once; a null table leaves all seven indices at 0.
	/// </summary>
	static WDB_Ring_Resonate()
    {
        WDBData r = CDataMgr.Ring_Resonate;
        if (null != r)
        {
            r.GetFieldByName("ID", out ID);
			r.GetFieldByName("Name", out Name);
			r.GetFieldByName("Level", out Level);
			r.GetFieldByName("Effect_1", out Effect_1);
			r.GetFieldByName("Eff_1_1", out Eff_1_1);
			r.GetFieldByName("Effect_2", out Effect_2);
			r.GetFieldByName("Eff_2_1", out Eff_2_1);
        }
    }

}
