// 材料获得表 WDB_MaterialGain.txt 文件

using UnityEngine;

public class WDB_MaterialGain
{

	public static readonly int ID;					// Id字段
    public static readonly int[] Way;          // 获取方式
    public static readonly int[] TextId;      // 文字处理标识符

    /// <summary>
    /// Instances carry nothing, but creating one still triggers the static constructor before it
    /// runs.
    /// </summary>
    public WDB_MaterialGain()
    {
    }
    static WDB_MaterialGain()
    {
        // Three Way/TextId pairs; the arrays exist even when the table is missing, and the
        // suffixes are 0-based, so Way[0] maps to Way_0 and Way[2] to Way_2.
        Way = new int[3];
        TextId = new int[3];
        WDBData data = CDataMgr.MaterialGain;
        if (data == null)
            return;

        data.GetFieldByName("ID", out  ID);
        for (int i = 0; i < Way.Length; ++i)
        {
            data.GetFieldByName("Way_" + i.ToString(), out Way[i]);
            data.GetFieldByName("TextId_" + i.ToString(), out TextId[i]);
        }
    }


}
