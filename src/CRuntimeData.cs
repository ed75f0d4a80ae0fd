/*
 * Resolves the column indices of game configuration sheets held by CDataMgr into static int
 * fields, so other code can read sheet rows by a named index instead of a column name. Each
 * class's static constructor runs once, on first access, fetches its WDBData sheet, and skips
 * every lookup when that sheet is null, leaving the indices at 0. Repeating column groups go into
 * arrays: the row picks the numbered group and the column picks the field, with column names built
 * from the loop counter. The sheets must be loaded in CDataMgr before any of these classes is
 * first touched, because a static constructor never runs a second time.
 */
using UnityEngine;
using System;

/// <summary>
/// Column indices for the quest sheet: the scalar fields map one column each, and the three arrays
/// hold the numbered reward, completion and acceptance column groups.
/// </summary>
public static class CQuestTableField
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 任务名称
    /// </summary>
    public static readonly int Name;
    /// <summary>
    /// 任务类型
    /// </summary>
    public static readonly int Type;
    /// <summary>
    /// 解锁任务 需要等级
    /// </summary>
    public static readonly int UnLockQuest;
    /// <summary>
    /// 任务开始场景ID
    /// </summary>
    public static readonly int Start;
    /// <summary>
    /// 任务结束场景ID
    /// </summary>
    public static readonly int End;
    /// <summary>
    /// 任务对话
    /// </summary>
    public static readonly int Dialog;
    /// <summary>
    /// 任务详细介绍
    /// </summary>
    public static readonly int Simple;
    /// <summary>
    /// 任务直接介绍
    /// </summary>
    public static readonly int Direct;
    /// <summary>
    /// 任务目标
    /// </summary>
    public static readonly int Target;
    /// <summary>
    /// Must stay declared above WinTypes, because static field initializers run in text order;
    /// moved below, it would still be 0 when the array is created, giving a 0 by 3 array and an
    /// out-of-range write in the constructor loop.
    /// </summary>
    public static readonly int MaxWinTypeCount = 3; // 任务奖励
    /// <summary>
    /// 任务内容类型
    /// </summary>
    public static readonly int[,] WinTypes = new int[MaxWinTypeCount, 3];
    /// <summary>
    /// Same ordering rule as MaxWinTypeCount. It sizes CompleteCons, where each row is one
    /// completion condition: column 0 is Complete_n and columns 1 to 3 are Com_n_1 to Com_n_3.
    /// </summary>
    public static readonly int MaxCompleteConditionCount = 3; 
    /// <summary>
    /// 交任务完成条件
    /// </summary>
    public static readonly int[,] CompleteCons = new int[MaxCompleteConditionCount, 4];
    /// <summary>
    /// Same ordering rule. It sizes AcceptCons, where each row is one acceptance condition: column
    /// 0 is Condition_n and columns 1 to 3 are Con_n_1 to Con_n_3.
    /// </summary>
    public static readonly int MaxAcceptConditionCount = 3;
    /// <summary>
    /// 任务接取条件
    /// </summary>
    public static readonly int[,] AcceptCons = new int[MaxAcceptConditionCount, 4];


    /// <summary>
    /// Runs once, before the first use of any member. By then the arrays already exist from their
    /// initializers. If the quest sheet is not loaded yet, the early return leaves every index at 0
    /// and nothing retries the lookup later.
    /// </summary>
    static CQuestTableField()
    {
        WDBData data = CDataMgr.Quest;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Name", out Name);
        data.GetFieldByName("Type", out Type);
		data.GetFieldByName("UnLockQuest", out UnLockQuest);
        data.GetFieldByName("Start", out Start);
        data.GetFieldByName("End", out End);
        data.GetFieldByName("Dialog", out Dialog);
        data.GetFieldByName("Simple", out Simple);
        data.GetFieldByName("Direct", out Direct);
        data.GetFieldByName("Target", out Target);
        // Row i holds reward group i + 1, so the column names are one-based. For i = 0 the lookups
        // are WinType_1 into WinTypes[0, 0], then Win_1_1 and Win_1_2 into columns 1 and 2.
        for (int i = 0; i < MaxWinTypeCount; ++i)
        {
            data.GetFieldByName("WinType_" + (i + 1), out WinTypes[i, 0]);
            // The d format prints the int as plain decimal, so i = 2 here yields the column name
            // Win_3_1 and the next line yields Win_3_2.
            data.GetFieldByName(string.Format("Win_{0:d}_{1:d}", i + 1, 1), out WinTypes[i, 1]);
            data.GetFieldByName(string.Format("Win_{0:d}_{1:d}", i + 1, 2), out WinTypes[i, 2]);
        }

        for (int i = 0; i < MaxCompleteConditionCount; ++i)
        {
            // Concatenation gives Complete_1 to Complete_3 for the type column of each completion
            // group. The three Com_n_m lines that follow fill the parameter columns, for example
            // Com_2_3 into CompleteCons[1, 3].
            data.GetFieldByName("Complete_" + (i + 1), out CompleteCons[i, 0]);
            data.GetFieldByName(string.Format("Com_{0:d}_{1:d}", i + 1, 1), out CompleteCons[i, 1]);
            data.GetFieldByName(string.Format("Com_{0:d}_{1:d}", i + 1, 2), out CompleteCons[i, 2]);
            data.GetFieldByName(string.Format("Com_{0:d}_{1:d}", i + 1, 3), out CompleteCons[i, 3]);
        }
        for (int i = 0; i < MaxAcceptConditionCount; ++i)
        {
            // Acceptance groups follow the same one-based pattern: Condition_n goes to column 0
            // and Con_n_1 to Con_n_3 go to columns 1 to 3.
            data.GetFieldByName("Condition_" + (i + 1), out AcceptCons[i, 0]);
            data.GetFieldByName(string.Format("Con_{0:d}_{1:d}", i + 1, 1), out AcceptCons[i, 1]);
            data.GetFieldByName(string.Format("Con_{0:d}_{1:d}", i + 1, 2), out AcceptCons[i, 2]);
            data.GetFieldByName(string.Format("Con_{0:d}_{1:d}", i + 1, 3), out AcceptCons[i, 3]);
        }
    }
}
/// <summary>
/// Column indices for the quick-buy sheet. SaleInfos holds five sale tiers of five columns each.
/// </summary>
public static class WDB_QuickBuy
{
    /// <summary>
    /// 标识ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 商品ID或者购买类型ID(金币---1000，钻石---1001) 
    /// </summary>
    public static readonly int BuyType;
    /// <summary>
    /// 物品ID 有时为空
    /// </summary>
    public static readonly int ItemId;
    /// <summary>
    /// 物品icon
    /// </summary>
    public static readonly int Icon;
    /// <summary>
    /// 物品描述
    /// </summary>
    public static readonly int Desc;  //购买文本
    public static readonly int Desc_1;  //购买文本
    /// <summary>
    /// 物品名称
    /// </summary>
    public static readonly int ItemName;
    /// <summary>
    /// 消耗类型 1,金币 2，钻石
    /// </summary>
    public static readonly int CostType;

    /// <summary>
    /// Declared before SaleInfos so the array gets 5 rows; static initializers run top to bottom,
    /// and the other order would create a 0 by 5 array.
    /// </summary>
    public static readonly int MaxSaleInfoCount = 5;

    public static readonly int[,] SaleInfos = new int[MaxSaleInfoCount, 5];

    /// <summary>
    /// Runs on first access. A null QuickBuy sheet makes it return before any lookup, leaving all
    /// scalar indices and every SaleInfos entry at 0.
    /// </summary>
    static WDB_QuickBuy()
    {
        WDBData data = CDataMgr.QuickBuy;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("BuyType", out BuyType);
        data.GetFieldByName("ItemId", out ItemId);
        data.GetFieldByName("Icon", out Icon);
        data.GetFieldByName("Desc", out Desc);
        data.GetFieldByName("Desc_1", out Desc_1);
        data.GetFieldByName("ItemName", out ItemName); 
        data.GetFieldByName("CostType", out CostType);
        // Sale tiers use zero-based suffixes, unlike the quest table. For i = 0 the columns are
        // Num0, Sale0, SaleDesc0, SalePrice0 and Num0_1, filling SaleInfos[0, 0] to SaleInfos[0,
        // 4].
        for (int i = 0; i < MaxSaleInfoCount; ++i)
        {
            data.GetFieldByName("Num" + i, out SaleInfos[i, 0]);
            data.GetFieldByName("Sale" + i, out SaleInfos[i, 1]);
            data.GetFieldByName("SaleDesc" + i, out SaleInfos[i, 2]);
            data.GetFieldByName("SalePrice" + i, out SaleInfos[i, 3]);
            // String concatenation runs left to right, so this builds Num, then the counter, then
            // _1, giving names such as Num4_1 for the last tier.
            data.GetFieldByName("Num" + i + "_1", out SaleInfos[i, 4]);
        }



    }
}

/// <summary>
/// 宝石表.
/// </summary>
public class WDB_Ring_Gem
{
    /// <summary>
    /// 宝石ID,  
    /// </summary>
    public static readonly int	ItemID;

    /// <summary>
    /// 显示的宝石名称
    /// </summary>
    public static readonly int Name;

    /// <summary>
    /// Prop_Base表的Other属性 1
    /// </summary>
    public static readonly int Anima;
   
    /// <summary>
    /// Resolves only the three gem-sheet columns. When the Ring_Gem sheet is null, ItemID, Name and
    /// Anima stay 0.
    /// </summary>
    static WDB_Ring_Gem()
    {
        WDBData data = CDataMgr.Ring_Gem;

        if (data != null)
        {
			data.GetFieldByName("ItemID", out ItemID);
			data.GetFieldByName("Name", out Name);
			data.GetFieldByName("Anima", out Anima);
		}
    }
}

/// <summary>
/// Column indices for the rune effect sheet. PercentParam holds up to ten numbered parameter groups
/// of four columns each.
/// </summary>
public class CRuneEffectTableField
{
    /// <summary>
    /// ID,索引
    /// </summary>
    public static readonly int ID;

    /// <summary>
    /// 效果
    /// </summary>
    public static readonly int Effect;
    /// <summary>
    /// 效果名称
    /// </summary>
    public static readonly int Name;
    /// <summary>
    /// 符文品质
    /// </summary>
    public static readonly int Quality;
    /// <summary>
    /// 效果的最大数量
    /// </summary>
    public static readonly int MAX_PARAM_COUNT;
    /// <summary>
    /// 百分比参数
    /// </summary>
    public static readonly int[,] PercentParam;
    static CRuneEffectTableField()
    {
        // Must be assigned before the allocation on the next line. The field has no initializer,
        // so swapping the two lines would allocate a 0 by 4 array and the loop would not run. The
        // size is set even when the sheet is null.
        MAX_PARAM_COUNT = 10;
        PercentParam = new int[MAX_PARAM_COUNT , 4];
        WDBData data = CDataMgr.RuneEffect;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Effect", out Effect);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Quality", out Quality);
            // Suffixes are zero-based. Group 0 reads Rise_Min0, Rise_Max0, Colour0 and Percent0
            // into PercentParam[0, 0] to PercentParam[0, 3], and group 9 ends with Percent9.
            for (int i = 0; i < MAX_PARAM_COUNT; ++i)
            {
                data.GetFieldByName(string.Format("Rise_Min{0:d}", i), out PercentParam[i, 0]);
                data.GetFieldByName(string.Format("Rise_Max{0:d}", i), out PercentParam[i, 1]);
                data.GetFieldByName(string.Format("Colour{0:d}", i), out PercentParam[i, 2]);
                data.GetFieldByName(string.Format("Percent{0:d}", i), out PercentParam[i, 3]);
            }
        }
    }

}





/// <summary>
/// Column indices for the rune suit sheet, one array set for each of the one-, two- and three-piece
/// bonuses. Each bonus has three effect columns, and each effect has three parameter columns.
/// </summary>
public class CRuneSuitTableField
{
    /// <summary>
    /// Both sizes are assigned in the static constructor before the six arrays are allocated there.
    /// They are 3 regardless of whether the sheet is loaded.
    /// </summary>
    public static readonly int MAX_EFFECT;
    public static readonly int MAX_EFFECT_PARAM_COUNT;
    /// <summary>
    /// ID,索引
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 名称
    /// </summary>
    public static readonly int Name;
    /// <summary>
    /// 一件效果 ，CRuneEffect ID
    /// </summary>
    public static readonly int[] OneEffect;
    /// <summary>
    /// 一件数值,数值格式见 CRuneEffect表
    /// </summary>
    public static readonly int[,] OneEffectParam;
    /// <summary>
    /// 二件效果
    /// </summary>
    public static readonly int[] TwoEffect;
    /// <summary>
    /// 二件数值,数值格式见 CRuneEffect表
    /// </summary>
    public static readonly int[,] TwoEffectParam;
    /// <summary>
    /// 三件效果
    /// </summary>
    public static readonly int[] ThreeEffect;
    /// <summary>
    /// 三件数值
    /// </summary>
    public static readonly int[,] ThreeEffectParam;
    static CRuneSuitTableField()
    {
        // These two assignments must precede the allocations below; otherwise every array would be
        // sized from the default 0.
        MAX_EFFECT = 3;
        MAX_EFFECT_PARAM_COUNT = 3;
        OneEffect = new int[MAX_EFFECT];
        OneEffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];
        TwoEffect = new int[MAX_EFFECT];
        TwoEffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];
        ThreeEffect = new int[MAX_EFFECT];
        ThreeEffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];
        WDBData data = CDataMgr.RuneSuit;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Name", out Name);
            // One-piece bonus, one-based names: effect i + 1 reads SuitOne_Effect_n, and its
            // parameters read SuitOne_Eff_n_1 to SuitOne_Eff_n_3. So OneEffectParam[1, 2] gets the
            // index of SuitOne_Eff_2_3.
            for (int i = 0; i < MAX_EFFECT; ++i )
            {
                data.GetFieldByName(string.Format("SuitOne_Effect_{0:d}", i+1), out OneEffect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    data.GetFieldByName(string.Format("SuitOne_Eff_{0:d}_{1:d}", i + 1, j+1), out OneEffectParam[i, j]);
                }
            }
            // Same layout for the two-piece bonus, using the SuitTwo_ prefix, into TwoEffect and
            // TwoEffectParam.
            for (int i = 0; i < MAX_EFFECT; ++i)
            {
                data.GetFieldByName(string.Format("SuitTwo_Effect_{0:d}", i + 1), out TwoEffect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    data.GetFieldByName(string.Format("SuitTwo_Eff_{0:d}_{1:d}", i + 1, j + 1), out TwoEffectParam[i, j]);
                }
            }
            // Same layout for the three-piece bonus, using the SuitThree_ prefix, into ThreeEffect
            // and ThreeEffectParam.
            for (int i = 0; i < MAX_EFFECT; ++i)
            {
                data.GetFieldByName(string.Format("SuitThree_Effect_{0:d}", i + 1), out ThreeEffect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    data.GetFieldByName(string.Format("SuitThree_Eff_{0:d}_{1:d}", i + 1, j + 1), out ThreeEffectParam[i, j]);
                }
            }
        }
    }

}


/// <summary>
/// Column indices for the Runecord sheet. Each field is looked up under a column name spelled
/// exactly like the field.
/// </summary>
public class CRunecordTableField
{
    /// <summary>
    /// 精魄id
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 精魄icon
    /// </summary>
    public static readonly int RuneCord1;
    /// <summary>
    /// 精魄品质
    /// </summary>
    public static readonly int Quality;
    /// <summary>
    /// 精魄开炉的需求
    /// </summary>
    public static readonly int LockNum;

    public static readonly int Rune;
    public static readonly int Diamond;
    public static readonly int Money;

    /// <summary>
    /// A null Runecord sheet skips all seven lookups, so every index here stays 0.
    /// </summary>
    static CRunecordTableField()
    {
        WDBData data = CDataMgr.Runecord;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("RuneCord1", out RuneCord1);
            data.GetFieldByName("Quality", out Quality);
            data.GetFieldByName("LockNum", out LockNum);
            data.GetFieldByName("Rune", out Rune);
            data.GetFieldByName("Diamond", out Diamond);
            data.GetFieldByName("Money", out Money);

        }
    }

}
/// <summary>
/// 关卡表
/// </summary>
public class WDB_SceneThrough
{
    /// <summary>
    /// ID:唯一标识符
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 关联的SceneID: 场景表唯一标识符
    /// </summary>
    public static readonly int SceneID;
    /// <summary>
    /// 关卡类型 1.普通 2.铜钱 3.经验 4.精英
    /// </summary>
    public static readonly int Type;
    /// <summary>
    /// 进入关卡需求  记录了前置关卡ID以及该关卡的需求通关星数[0]前置关卡ID,[1]需求通关星数
    /// </summary>
    public static readonly int OpenGate;
    /// <summary>
    /// 场景特征 1.小怪 2.血少怪 3.血多怪 4.闪避怪 5.加速怪 6.减速怪 7.远程怪 8.月夜怪 9.怒火怪 10.狂躁怪  有的话写数字,没有就空着 [11.普通  12.精英]
    /// </summary>
    public static readonly int LevelCharacteristics;
    /// <summary>
    /// 挑战需求剑气 判断是否是够资格挑战关卡
    /// </summary>
    public static readonly int NeedSword;
    /// <summary>
    /// 基础积分 记录了一个上限地图积分
    /// </summary>
    public static readonly int BasicsIntegral;
    /// <summary>
    /// Tip文本 专用于奇遇关
    /// </summary>
    public static readonly int TipText;
    /// <summary>
    /// 默认图片 默认后面带的图片
    /// </summary>
    public static readonly int OldImage;
    /// <summary>
    /// 挑战图片 该关卡是今日挑战显示图片 - 预留
    /// </summary>
    public static readonly int NewImage;
    /// <summary>
    /// 通关时间(秒) 用于计算奖励 - 预留
    /// </summary>
    public static readonly int ClearanceTime;
    /// <summary>
    /// 附加积分 根据关卡的通关时间计算的奖励积分
    /// </summary>
    public static readonly int AdditionIntegral;
    /// <summary>
    /// 已经通关后 记录了重新通关后的奖励铜钱数量
    /// </summary>
    public static readonly int PassMoney;
    /// <summary>
    /// 首次奖励1【钻石那些】 记录了3个不同的奖励类型 [0]是需求条件 如：钻石 |或者 需求10颗钻石  [1]是否随机 1：随机 2：可N选1 [2]需求钻石
    /// </summary>
    public static readonly int FirstPass_0;
    /// <summary>
    /// 首次奖励1 需求的数量
    /// </summary>
    public static readonly int Num_0;
    /// <summary>
    /// 首次奖励2 第二个不同的奖励类型[0]是需求条件 如：钻石 |或者 需求10颗钻石  [1]是否随机 1：随机 2：可N选1 [2]需求钻石
    /// </summary>
    public static readonly int FirstPass_1;
    /// <summary>
    /// 首次奖励2 需求的数量
    /// </summary>
    public static readonly int Num_1;
    /// <summary>
    /// 首次奖励3 第三个不同的奖励类型[0]是需求条件 如：钻石 |或者 需求10颗钻石  [1]是否随机 1：随机 2：可N选1 [2]需求钻石
    /// </summary>
    public static readonly int FirstPass_2;
    /// <summary>
    /// 首次奖励3 需求的数量
    /// </summary>
    public static readonly int Num_2;
    
    /// <summary>
    /// Resolves every stage-sheet column under its own field name, including the three FirstPass_n
    /// and Num_n pairs with zero-based suffixes. A null sheet leaves them all at 0.
    /// </summary>
    static WDB_SceneThrough()
    {
        WDBData data = CDataMgr.SceneThrough;

        if (data != null)
        {
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("SceneID", out SceneID);
			data.GetFieldByName("Type", out Type);
			data.GetFieldByName("OpenGate", out OpenGate);
			data.GetFieldByName("LevelCharacteristics", out LevelCharacteristics);
			data.GetFieldByName("NeedSword", out NeedSword);
			data.GetFieldByName("BasicsIntegral", out BasicsIntegral);
			data.GetFieldByName("TipText", out TipText);
			data.GetFieldByName("OldImage", out OldImage);
			data.GetFieldByName("NewImage", out NewImage);
			data.GetFieldByName("ClearanceTime", out ClearanceTime);
			data.GetFieldByName("AdditionIntegral", out AdditionIntegral);
			data.GetFieldByName("PassMoney", out PassMoney);
			data.GetFieldByName("FirstPass_0", out FirstPass_0);
			data.GetFieldByName("Num_0", out Num_0);
			data.GetFieldByName("FirstPass_1", out FirstPass_1);
			data.GetFieldByName("Num_1", out Num_1);
			data.GetFieldByName("FirstPass_2", out FirstPass_2);
			data.GetFieldByName("Num_2", out Num_2);
		}
    }
}

// 商城自定义配置表
public class WDB_ShopField
{
	/// <summary>
	/// ID through BuyTypeName are filled in the static constructor and read by
	/// GetIconNameByCostType as column indices into shop rows.
	/// </summary>
	public static readonly int ID;              // 显示顺序
	public static readonly int Name;               // 物品名称
	public static readonly int ShopType;           // 限购商品
	public static readonly int VipLv;            // vip等级
	public static readonly int RoleLv;           // 玩家等级
	public static readonly int CostType;              // 价格标识 1:钻石、3:声望等
	public static readonly int ItemID;            //物品ID
	public static readonly int Expend;            // 消耗货币
	public static readonly int Icon;    // 物品图标
    public static readonly int BuyType;     // 根据购买类型显示购买对应的界面
    public static readonly int BuyTypeNum;      // 购买该商品所获取的物品数量
    public static readonly int BuyTypeName;     // 购买该商品所获取的物品名称

	/// <summary>
	/// Runs before GetIconNameByCostType executes, because calling a static method triggers the
	/// static constructor first; so CostType and Icon are resolved when that method scans the rows.
	/// </summary>
	static WDB_ShopField()
	{
		WDBData data = CDataMgr.Shop;

		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Name", out Name);
			// The sheet's column names here are shopType and vipLv in lower camel case, unlike the
			// field names; the lookup uses the sheet's spelling.
			data.GetFieldByName("shopType", out ShopType);
			data.GetFieldByName("vipLv", out VipLv);
			data.GetFieldByName("RoleLv", out RoleLv);
			data.GetFieldByName("CostType", out CostType);
			data.GetFieldByName("ItemID", out ItemID);
			data.GetFieldByName("Expend", out Expend);
			data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("BuyType", out BuyType);
            data.GetFieldByName("BuyTypeNum", out BuyTypeNum);
            data.GetFieldByName("BuyTypeName", out BuyTypeName);
		}
	}

	// 根据价格类型显示对应的icon图标
	public static string GetIconNameByCostType(int costType)
	{
		// Scans rows from index 0 up to the record count. The first row whose CostType column
		// equals costType decides the icon, so when several rows share a cost type, the earliest
		// row wins.
		for (int i = 0; i < CDataMgr.Shop.GetRecordCount(); i++)
		{
			// A null row is skipped and the search moves on to the next row instead of ending.
			WDBSheetLine data = CDataMgr.Shop.GetDataByNumber(i);
			if (data != null && data.GetData<int>(CostType) == costType)
			{
				return data.GetData<string>(Icon);
			}
		}

		// If no row matches, the result is a single space, not null or an empty string, so callers
		// always get a non-null icon name.
		return " ";
	}
}



// 技能表
public class WDB_SkillTableField
{
	/// <summary>
	/// Column indices for the skill sheet. Every field is looked up under its own name except
	/// SkillTip.
	/// </summary>
	public static readonly int Id;
	public static readonly int Skill_Name;
	public static readonly int Desc;
	public static readonly int Desc1;
	public static readonly int SkillClass;
	public static readonly int LvupSpCost;
	public static readonly int StudySpCost;
	public static readonly int NeedSkill;
	public static readonly int NeedSkillLv;
	public static readonly int UnLock;
	public static readonly int Quest;
	public static readonly int UseProfession;
	public static readonly int Level_V;
	public static readonly int Skill_V;
	public static readonly int Skill_Type;
	public static readonly int Honor;
	public static readonly int Money;
	public static readonly int Contribution;
	public static readonly int Wait_Time;
	public static readonly int Contact;
	public static readonly int Icon;
    public static readonly int Skill_Quality;
    public static readonly int Skill_QualityDesc;
	public static readonly int SkillTypeDec;
	public static readonly int SkillTip;
    /// <summary>
    /// A null Skills sheet leaves all 25 indices at 0.
    /// </summary>
    static WDB_SkillTableField()
    {
		WDBData data = CDataMgr.Skills;
        if (data != null)
        {
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("Skill_Name", out Skill_Name);
			data.GetFieldByName("Desc", out Desc);
			data.GetFieldByName("Desc1", out Desc1);
			data.GetFieldByName("SkillClass", out SkillClass);
			data.GetFieldByName("LvupSpCost", out LvupSpCost);
			data.GetFieldByName("StudySpCost", out StudySpCost);
			data.GetFieldByName("NeedSkill", out NeedSkill);
			data.GetFieldByName("NeedSkillLv", out NeedSkillLv);
			data.GetFieldByName("UnLock", out UnLock);
			data.GetFieldByName("Quest", out Quest);
			data.GetFieldByName("UseProfession", out UseProfession);
			data.GetFieldByName("Level_V", out Level_V);
			data.GetFieldByName("Skill_V", out Skill_V);
			data.GetFieldByName("Skill_Type", out Skill_Type);
			data.GetFieldByName("Honor", out Honor);
			data.GetFieldByName("Money", out Money);
			data.GetFieldByName("Contribution", out Contribution);
			data.GetFieldByName("Wait_Time", out Wait_Time);
			data.GetFieldByName("Contact", out Contact);
			data.GetFieldByName("Icon", out Icon);
			data.GetFieldByName("Skill_Quality", out Skill_Quality);
			data.GetFieldByName("Skill_QualityDesc", out Skill_QualityDesc);
			data.GetFieldByName("SkillTypeDec", out SkillTypeDec);
			// SkillTip is resolved from the column named Tip, so the field name and the sheet
			// column name differ here.
			data.GetFieldByName("Tip", out SkillTip);
		}
    }
}


/// <summary>
/// Column indices for the skill link sheet. Skill holds four numbered skill columns.
/// </summary>
public class WDB_SkillLink
{
	// 唯一标识ID
	public static readonly int Id;
	// 场景ID
	public static readonly int SceneID;
	// 所属职业
	public static readonly int Profession;
	// 技能ID串
	public static readonly int[] Skill = new int[4];
	// 技能展示时间
	public static readonly int ShowTime;
    static WDB_SkillLink()
    {
        WDBData data = CDataMgr.SkillLink;
        if (data != null)
        {
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("SceneID", out SceneID);
			data.GetFieldByName("Profession", out Profession);
			data.GetFieldByName("ShowTime", out ShowTime);
			// The bound is the array length, 4, so this reads Skill0 to Skill3 into Skill[0] to
			// Skill[3]. The array comes from its field initializer, which runs before this
			// constructor body, so it is never null at this point.
			for (int i = 0; i < Skill.Length; i++)
			{
				data.GetFieldByName("Skill" + i, out Skill[i]);
			}
        }
    }
}



/// <summary>
/// Column indices for the skill show sheet. Every field is looked up under a column name identical
/// to the field name.
/// </summary>
public static class WDB_SkillShow
{
	// ID
	public static readonly int Id;
	public static readonly int Class;
	public static readonly int SkillClass;
	public static readonly int SkillID;
	//蓄力时间
	public static readonly int ReadyTime;
	//蓄力动作链路
	public static readonly int ActorPaths;
	//蓄力动作深度
	public static readonly int ActorDeep;
	//蓄力动作位移_X
	public static readonly int ShowPosX;
	//蓄力动作位移_Y
	public static readonly int ShowPosY;
	//位移前等待时间
	public static readonly int BeforeWaitTime;
	//位移后等待时间
	public static readonly int AfterWaitTime;
	//蓄力动作碰撞类型
	public static readonly int MoveType;
	//蓄力动作速度
	public static readonly int MoveSpeed;
	//渲染模式
	public static readonly int RenderMode;

	/// <summary>
	/// Resolves all fourteen columns in one pass when the SkillShow sheet exists, and leaves them
	/// at 0 otherwise.
	/// </summary>
	static WDB_SkillShow()
	{
		WDBData data = CDataMgr.SkillShow;
		if (data != null)
		{
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("Class", out Class);
			data.GetFieldByName("SkillClass", out SkillClass);
			data.GetFieldByName("SkillID", out SkillID);
			data.GetFieldByName("ReadyTime", out ReadyTime);
			data.GetFieldByName("ActorPaths", out ActorPaths);
			data.GetFieldByName("ActorDeep", out ActorDeep);
			data.GetFieldByName("ShowPosX", out ShowPosX);
			data.GetFieldByName("ShowPosY", out ShowPosY);
			data.GetFieldByName("BeforeWaitTime", out BeforeWaitTime);
			data.GetFieldByName("AfterWaitTime", out AfterWaitTime);
			data.GetFieldByName("MoveType", out MoveType);
			data.GetFieldByName("MoveSpeed", out MoveSpeed);
			data.GetFieldByName("RenderMode", out RenderMode);
		}
	}
}

/// <summary>
/// Column indices for the skill tree sheet.
/// </summary>
public class WDB_SkillTree
{
	// ID
	public static readonly int Id;
	public static readonly int Class;
	public static readonly int SkillClass;
	//技能类别名
	public static readonly int SkillClassName;
	//类别图标
	public static readonly int SkillIcon;
	//解锁需求等级
	public static readonly int UnlockLv;
	//解锁需求技能点
	public static readonly int NeedIntegral;
	/// <summary>
	/// Reads the seven skill tree columns under their field names. A null SkillTree sheet leaves
	/// each index at 0.
	/// </summary>
	static WDB_SkillTree()
    {
        WDBData data = CDataMgr.SkillTree;
        if (data != null)
        {
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("Class", out Class);
			data.GetFieldByName("SkillClass", out SkillClass);
			data.GetFieldByName("SkillClassName", out SkillClassName);
			data.GetFieldByName("SkillIcon", out SkillIcon);
			data.GetFieldByName("UnlockLv", out UnlockLv);
			data.GetFieldByName("NeedIntegral", out NeedIntegral);
        }
    }
}


/// <summary>
/// Column indices for the skill special effect sheet. It has three fixed type and parameter column
/// pairs, named with suffixes 1 to 3.
/// </summary>
public class WDB_Skill_SpecialEffectID
{

	public static readonly int	EffectId;
	public static readonly int	SkillTreeID;
	public static readonly int	TypeID1;
	public static readonly int	Param1;
	public static readonly int	TypeID2;
	public static readonly int	Param2;
	public static readonly int	TypeID3;
	public static readonly int	Param3;

	/// <summary>
	/// Each TypeIDn and Paramn pair is resolved in the same order it is declared. A null sheet
	/// leaves all eight indices at 0.
	/// </summary>
	static WDB_Skill_SpecialEffectID()
	{
		WDBData data = CDataMgr.SkillSpecialEffectID;

		if (data != null)
		{
			data.GetFieldByName("EffectId", out EffectId);
			data.GetFieldByName("SkillTreeID", out SkillTreeID);
			data.GetFieldByName("TypeID1", out TypeID1);
			data.GetFieldByName("Param1", out Param1);
			data.GetFieldByName("TypeID2", out TypeID2);
			data.GetFieldByName("Param2", out Param2);
			data.GetFieldByName("TypeID3", out TypeID3);
			data.GetFieldByName("Param3", out Param3);
		}
	}

}

/// <summary>
/// Column indices for the special effect type sheet.
/// </summary>
public class WDB_Skill_SpecialEffectType
{
	public static readonly int TypeId ;
	public static readonly int LabelType ;
	public static readonly int ParamName ;
	public static readonly int ParamCode ;

	/// <summary>
	/// Resolves the four columns by name when the SkillSpecialEffectType sheet is loaded, and
	/// leaves them at 0 otherwise.
	/// </summary>
	static WDB_Skill_SpecialEffectType()
	{
		WDBData data = CDataMgr.SkillSpecialEffectType;

		if (data != null)
		{
			data.GetFieldByName("TypeId", out TypeId);
			data.GetFieldByName("LabelType", out LabelType);
			data.GetFieldByName("ParamName", out ParamName);
			data.GetFieldByName("ParamCode", out ParamCode);
		}
	}
}
