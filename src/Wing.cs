using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data for one player's wing; filled from server data by WingManager.InitData and later by
/// upgrade and light replies.
/// </summary>
public class St_Wing
{
    public int Level;             // 翅膀级数
    public int GodFeatherNum;     // 翅膀积分

    public int RoleBody;          // 身体的炼金等级
    public int RoleWeapon;        // 武器的炼金等级

    /// <summary>
    /// Set by WingManager.InitWing; a value above zero also turns bShow on.
    /// </summary>
    public int DisPlayWing;       // 展示积分
    public bool bShow = true;     // 是否展示翅膀
}

public class St_Virtue
{
    public int ID;                // 道德ID
    public int Level;             // 道德等级
    public VirtueType Type;       // 状态
    public bool bBless;           // 是否被拯救过
    public int GodPoint;          // 神分
    public string ViName = string.Empty;    // 道德可点击后的图片名称
    public string SpName = string.Empty;    // 图片名称
    public Vector3 Pos = Vector3.zero;       // 坐标
    public string nameColor = "ffffff";    // 文字颜色
}

/// <summary>
/// Only maps whose state is not UnActive are kept in WingManager's map list.
/// </summary>
public class St_WingMap
{
    public int MapId;                 // 地图id 对应表索引
    public string Name = string.Empty;  // 地图名称
    public WingMapType state;        // 状态
    public List<St_WingMapBatt> MapBattList = new List<St_WingMapBatt>();  // 关卡列表
}

public class St_WingMapBatt
{
    public int BattId;                // 关卡id 对应表格中的id
    public string Name;               // 关卡名称
    public int HellLevel;             // 地狱等级 对应表格中的id
    public bool bBoos;                // 是否是最后最后一关
    public string SpName;             // 图片资源名称
    public Vector3 Pos = Vector3.zero;        // 坐标
    public Vector3 Scale = Vector3.one;       // 比例
    /// <summary>
    /// Filled by splitting the table's comma list, so every entry must parse as an int.
    /// </summary>
    public List<int> PreBattList = new List<int>(); // 前置关卡
    public int SceneId;               // 战斗场景id
    public string Introduce;          // 物品随机爆一个
    /// <summary>
    /// Defaults to Open when the server sends no record for this stage.
    /// </summary>
    public WingMapBattState State;   // 状态
}

public class St_WingLight  // 神之光数据
{
    public bool bTreble = false; // 是否被重置过
    public int SelectTimes; // 可选次数
    public int BuyTimes;    // 购买次数
    public List<St_WingMapLight> WingLightList = new List<St_WingMapLight>();
}

public class St_WingMapLight  // 神之光 
{
    public int LightId;       // 对应表格索引    
    public int OpenHellLevel; // 地狱开启等级
    public Vector3 Pos = Vector3.zero;    // 坐标
    public WingMapLightState State; // 状态
    public WingMapLightType Type;   // 类型
}
