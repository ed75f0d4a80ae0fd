/// <summary>
/// Column indexes for the pre-battle map table, with one index per column. The existing summaries
/// give each column's meaning.
/// </summary>
public class WDB_PerBattle
{
	/// <summary>
	/// 场景ID
	/// </summary>
	public static readonly int SceneID;
	/// <summary>
	/// 关卡编号
	/// </summary>
	public static readonly int CustomsNum;
	
	/// <summary>
	/// 关卡名称
	/// </summary>
	public static readonly int CustomsName;
	
	/// <summary>
	/// 关卡类型
	/// </summary>
	public static readonly int CustomsType;
	
	/// <summary>
	/// 区域
	/// </summary>
	public static readonly int UiPosition;
	
	/// <summary>
	/// 艺术字位置
	/// </summary>
	public static readonly int PrintPosition;
    
	/// <summary>
	/// 艺术字Ui大小
	/// </summary>
	public static readonly int PrintScale;

	/// <summary>
	/// 艺术字路径
	/// </summary>
	public static readonly int PrintPath;
	
	/// <summary>
	/// 文本路径
	/// </summary>
	public static readonly int HeadPath;
	
	/// <summary>
	/// 文本位置
	/// </summary>
	public static readonly int HeadPosition;
	
	/// <summary>
	/// 文本ui大小
	/// </summary>
	public static readonly int UIScale;
	
	/// <summary>
	/// 箭头位置
	/// </summary>
	public static readonly int ArrowPosition;
	
	/// <summary>
	/// 方向
	/// </summary>
	public static readonly int ArrowDirection;
	
	/// <summary>
	/// 箭头大小
	/// </summary>
	public static readonly int ArrowScale;
	
	static WDB_PerBattle()
	{
		WDBData data = CDataMgr.PerBattleMap;
		// When CDataMgr.PerBattleMap is null, every index stays 0.
		if( data != null )
		{
			// Each name must match the table header exactly, including case, as in "UiPosition"
			// versus "UIScale".
			data.GetFieldByName("SceneID", out SceneID);
			data.GetFieldByName("CustomsNum", out CustomsNum);
			data.GetFieldByName("CustomsName", out CustomsName);
			data.GetFieldByName("CustomsType", out CustomsType);
			data.GetFieldByName("UiPosition", out UiPosition);
			data.GetFieldByName("PrintPosition", out PrintPosition);
			data.GetFieldByName("PrintScale", out PrintScale);
			data.GetFieldByName("PrintPath", out PrintPath);
			data.GetFieldByName("HeadPath", out HeadPath);
			data.GetFieldByName("HeadPosition", out HeadPosition);
			data.GetFieldByName("UIScale", out UIScale);
			data.GetFieldByName("ArrowPosition", out ArrowPosition);
			data.GetFieldByName("ArrowDirection", out ArrowDirection);
			data.GetFieldByName("ArrowScale", out ArrowScale);
		}
	}
}
