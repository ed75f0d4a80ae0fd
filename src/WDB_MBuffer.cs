/// <summary>
/// Holds the column indices of the MBuffers table: id, name, effect, four numbered parameters and a
/// short name. The static constructor resolves them once by name on first use, and leaves them all
/// at 0 if CDataMgr.MBuffers is null at that moment.
/// </summary>
public class WDB_MBuffer
{
    public static readonly int Id;						// Id字段
    public static readonly int Name;							// 名称
    public static readonly int Effect;	                    // 效果
    public static readonly int Param_1;	                    // 参数1
    public static readonly int Param_2;	                    // 参数2
    public static readonly int Param_3;	                    // 参数3
    public static readonly int Param_4;	                    // 参数4
    public static readonly int EasyName;	                // 简称

    static WDB_MBuffer()
    {
        WDBData data = CDataMgr.MBuffers;
        if (data == null)
            return;
        data.GetFieldByName("Id", out Id);
        data.GetFieldByName("Name", out Name);
        data.GetFieldByName("Effect", out Effect);
        data.GetFieldByName("Param_1", out Param_1);
        data.GetFieldByName("Param_2", out Param_2);
        data.GetFieldByName("Param_3", out Param_3);
        data.GetFieldByName("Param_4", out Param_4);
        data.GetFieldByName("EasyName", out EasyName);
    }

}
