/*
 * Two classes hold static int fields filled by name lookups on two tables from CDataMgr, one for
 * gang GvG assist items and one for ghosts. Each static constructor fetches its table and passes
 * every field by name to GetFieldByName through an out parameter. The constructor runs once, on
 * first use of the class, so the table must be loaded before then. If the table is null at that
 * moment, every field stays zero for the rest of the run.
 */
using UnityEngine;

public class WDB_GangGvGAssistItem
{
 	/// <summary>
 	/// Each field below keeps the value that GetFieldByName wrote for the matching name string.
 	/// </summary>
 	public static readonly int Id; // 编号 
	public static readonly int BuffWares_ID; // BuffWareID 
	public static readonly int BuffWares_Name; // 名字 
	public static readonly int Describe; // 描述 
	public static readonly int UseProfession; // 子职业 
	public static readonly int BuffType_1; // 属性1 
	public static readonly int Param_1_1; // 属性1参数1 
	public static readonly int BuffType_2; // 属性2 
	public static readonly int Param_2_1; // 属性2参数1 
	public static readonly int Money; // 金钱 
	public static readonly int Contribution; // 帮贡 
	public static readonly int Effect_Time; // 效果持续时间 
	public static readonly int Icon; // 图标 
	
	// 静态构造
	static WDB_GangGvGAssistItem()
	{
		// The table is read once, so a table loaded after first use of this class is never seen
		// here.
		WDBData wdbData = CDataMgr.GangGvGAssistItem;
		// Without this check a missing table would throw inside the static constructor, which
		// would make the class unusable.
		if(wdbData != null) {
			// C# lets a static readonly field be passed as out only inside the static constructor,
			// so these lookups cannot move to another method. Each name string must match the
			// table's column name exactly, because a renamed column only changes the string, not
			// the field.
			wdbData.GetFieldByName("Id", out Id);	// 编号
			wdbData.GetFieldByName("BuffWares_ID", out BuffWares_ID);	// BuffWareID
			wdbData.GetFieldByName("BuffWares_Name", out BuffWares_Name);	// 名字
			wdbData.GetFieldByName("Describe", out Describe);	// 描述
			wdbData.GetFieldByName("UseProfession", out UseProfession);	// 子职业
			wdbData.GetFieldByName("BuffType_1", out BuffType_1);	// 属性1
			wdbData.GetFieldByName("Param_1_1", out Param_1_1);	// 属性1参数1
			wdbData.GetFieldByName("BuffType_2", out BuffType_2);	// 属性2
			wdbData.GetFieldByName("Param_2_1", out Param_2_1);	// 属性2参数1
			wdbData.GetFieldByName("Money", out Money);	// 金钱
			wdbData.GetFieldByName("Contribution", out Contribution);	// 帮贡
			wdbData.GetFieldByName("Effect_Time", out Effect_Time);	// 效果持续时间
			wdbData.GetFieldByName("Icon", out Icon);	// 图标
		}
	}
}

public class WDB_GhostField
{
 	/// <summary>
 	/// These fields follow the same rules as the class above, but they read the ghost table.
 	/// </summary>
 	public static readonly int ID; // 编号 
	public static readonly int Name; // 名字 
	public static readonly int CardID; // 图鉴编号 
	public static readonly int ChangeOK; // 图鉴变身技能 
	public static readonly int Quality; // 品格 
	public static readonly int QualityID; // 品格技能 
	public static readonly int Star; // 星级 
	public static readonly int MonsterID; // 精灵编号
	public static readonly int MaxStar; // 最大星级 
	public static readonly int Skill; // 技能 
	public static readonly int GroupID; // 羁绊 
	public static readonly int AbilityID; // 初始能力 
	public static readonly int Zoom; // 缩放 
	public static readonly int Show; // 是否上架 
	public static readonly int Show_Detail; // 详细上架 
	public static readonly int Height; // 上架高度修正 
	public static readonly int OtherMonster; // 魔化2 
	public static readonly int StarID; // 升星效果 
	public static readonly int Combat; // 基础战力 
	public static readonly int ActivateNum; // 最大可激活技能数 
	public static readonly int OmPatchID; // 可觉醒基础属性【零件表】 
	public static readonly int OmPatchNum; // 可觉醒的属性数量 
	
	// 静态构造
	static WDB_GhostField()
	{
		// As above, a null table leaves all twenty-two fields at zero.
		WDBData wdbData = CDataMgr.Ghost;
		if(wdbData != null) {
			// The string "ID" is upper case here, while the first table uses "Id". Each lookup
			// must use the exact case of its own table.
			wdbData.GetFieldByName("ID", out ID);	// 编号
			wdbData.GetFieldByName("Name", out Name);	// 名字
			wdbData.GetFieldByName("CardID", out CardID);	// 图鉴编号
			wdbData.GetFieldByName("ChangeOK", out ChangeOK);	// 图鉴变身技能
			wdbData.GetFieldByName("Quality", out Quality);	// 品格
			wdbData.GetFieldByName("QualityID", out QualityID);	// 品格技能
			wdbData.GetFieldByName("Star", out Star);	// 星级
			wdbData.GetFieldByName("MonsterID", out MonsterID);	// 精灵编号
			wdbData.GetFieldByName("MaxStar", out MaxStar);	// 最大星级
			wdbData.GetFieldByName("Skill", out Skill);	// 技能
			wdbData.GetFieldByName("GroupID", out GroupID);	// 羁绊
			wdbData.GetFieldByName("AbilityID", out AbilityID);	// 初始能力
			wdbData.GetFieldByName("Zoom", out Zoom);	// 缩放
			wdbData.GetFieldByName("Show", out Show);	// 是否上架
			wdbData.GetFieldByName("Show_Detail", out Show_Detail);	// 详细上架
			wdbData.GetFieldByName("Height", out Height);	// 上架高度修正
			wdbData.GetFieldByName("OtherMonster", out OtherMonster);	// 魔化2
			wdbData.GetFieldByName("StarID", out StarID);	// 升星效果
			wdbData.GetFieldByName("Combat", out Combat);	// 基础战力
			wdbData.GetFieldByName("ActivateNum", out ActivateNum);	// 最大可激活技能数
			wdbData.GetFieldByName("OmPatchID", out OmPatchID);	// 可觉醒基础属性【零件表】
			wdbData.GetFieldByName("OmPatchNum", out OmPatchNum);	// 可觉醒的属性数量
		}
	}
}
