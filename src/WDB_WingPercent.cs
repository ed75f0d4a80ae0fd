
/// <summary>
/// 升级百分比
/// 2012-8-8
/// </summary>
public class WDB_WingPercent
{
    public static readonly int ID;
    /// <summary>
    /// 百分比
    /// </summary>
    public static readonly int Percent;
    /// <summary>
    /// 千古奇缘
    /// </summary>
    public static readonly int Word;
    /// <summary>
    /// 奇文颜色
    /// </summary>
    public static readonly int Colour;

    /// <summary>
    /// Fills the four column positions once from CDataMgr.WingPercent; a null table leaves them at
    /// 0.
    /// </summary>
    static WDB_WingPercent()
    {
        WDBData data = CDataMgr.WingPercent;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Percent", out Percent);
            data.GetFieldByName("Word", out Word);
            data.GetFieldByName("Colour", out Colour);
        }
    }
    /// <summary>
    /// 数据表中一些数值
    /// </summary>
    /// <param name="num">大于该数值显示内容和颜色</param>
    /// <param name="text"></param>
    /// <param name="colr"></param>
	public static void GetWingUpdatePercent(int num, ref string text, ref string colr)
	{
		int nRecordNumber = CDataMgr.WingPercent.GetRecordCount();
		for( int i=0; i < nRecordNumber; i++ )
        {
			WDBSheetLine line = CDataMgr.WingPercent.GetDataByNumber(i);
			if (line != null)
			{
				// Each row visited overwrites text and colr before the test. The caller therefore
				// gets the first row whose threshold reaches num, or the last non-null row when
				// none does. An empty table leaves both arguments unchanged.
				text		= line.GetData<string>(Word);
				colr		= line.GetData<string>(Colour);
				// Percent is divided by 100 with integer division, so 5099 gives 50: a num of 50
				// stops at this row and a num of 51 moves on.
				if (line.GetData<int>(Percent) / 100 >= num)
                {
					break;
                }
			}
		}
	}
}
