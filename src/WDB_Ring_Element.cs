using System;
using UnityEngine;

/// <summary>
/// Column indices for CDataMgr.Ring_Element. Each effect comes as a pair: Effect_1 with its value
/// Eff_1_1, Effect_2 with Eff_2_1.
/// </summary>
public class WDB_Ring_Element
{
    /// <summary>
    /// 增幅技能ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 名字
    /// </summary>
    public static readonly int Name = 0;
    /// <summary>
    /// 图标
    /// </summary>
    public static readonly int Icon = 0;
    /// <summary>
    /// 元素
    /// </summary>
    public static readonly int Type = 0;
    /// <summary>
    /// 增幅主ID
    /// </summary>
    public static readonly int Compositor = 0;
    /// <summary>
    /// 激活使用次数
    /// </summary>
    public static readonly int Use = 0;
    /// <summary>
    /// 激活消耗遗魂值
    /// </summary>
    public static readonly int Xcost = 0;
    /// <summary>
    /// 等级
    /// </summary>
    public static readonly int Level = 0;
    /// <summary>
    /// 消耗经验值
    /// </summary>
    public static readonly int Exp = 0;
    /// <summary>
    /// 效果一
    /// </summary>
    public static readonly int Effect_1 = 0;
    /// <summary>
    /// 效果二
    /// </summary>
    public static readonly int Effect_2 = 0;
    /// <summary>
    /// 效果一数值
    /// </summary>
    public static readonly int Eff_1_1 = 0;
    /// <summary>
    /// 效果二数值
    /// </summary>
    public static readonly int Eff_2_1 = 0;

	

	/// <summary>
	/// Resolved once, on first access to any field. If the table is null at that moment, all
	/// thirteen indices stay 0 even if the table loads afterwards.
	/// </summary>
	static WDB_Ring_Element()
    {

        WDBData r = CDataMgr.Ring_Element;
        if (null != r)
        {
            r.GetFieldByName("ID", out ID);
			r.GetFieldByName("Name", out Name);
			r.GetFieldByName("Icon", out Icon);
			r.GetFieldByName("Type", out Type);
			r.GetFieldByName("Compositor", out Compositor);
			r.GetFieldByName("Use", out Use);
			r.GetFieldByName("Xcost", out Xcost);
			r.GetFieldByName("Level", out Level);
			r.GetFieldByName("Exp", out Exp);
			r.GetFieldByName("Effect_1", out Effect_1);
			r.GetFieldByName("Effect_2", out Effect_2);
			r.GetFieldByName("Eff_1_1", out Eff_1_1);
			r.GetFieldByName("Eff_2_1", out Eff_2_1);
        }
    }
}
