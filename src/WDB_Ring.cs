/*
 * Resolves the ring table's ID, Type, Name, Icon and Color column indices once, on first access,
 * and leaves each at 0 if CDataMgr.Ring is null.
 */
using System;
using UnityEngine;

public class WDB_Ring
{
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 类型
    /// </summary>
    public static readonly int Type = 0;
    /// <summary>
    /// 名字
    /// </summary>
    public static readonly int Name = 0;
    /// <summary>
    /// 图标
    /// </summary>
    public static readonly int Icon = 0;
    /// <summary>
    /// 颜色
    /// </summary>
    public static readonly int Color = 0;

	

	static WDB_Ring()
    {
        WDBData r = CDataMgr.Ring;
        // The static constructor never reruns, so a table loaded after first access is never
        // picked up.
        if (null != r)
        {
            r.GetFieldByName("ID", out ID);
            r.GetFieldByName("Type", out Type);
            r.GetFieldByName("Name", out Name);
            r.GetFieldByName("Icon", out Icon);
            r.GetFieldByName("Color", out Color);
            
        }
    }

}
