/*
 * Looks up, once per class, the int that a WDBData table gives for each named column, so other
 * code can read rows by these numbers instead of by strings. Each class gets its table from
 * CDataMgr in a static constructor, which the runtime runs on first use of the class, so that
 * CDataMgr table must be loaded by then. When the table is null the fields stay at the default of
 * zero, and only the three Master classes log that case. Field names and lookup strings do not
 * always match, so the string decides which column is read, not the field name.
 */
using System.Text;
using UnityEngine;

public class WDB_ItemFunction
{
	/// <summary>
	/// These fields are static readonly with no initializer, so the static constructor is the only
	/// place that can set them, which it does by passing each one as an out argument.
	/// </summary>
	public static readonly int ID;
	public static readonly int Name;

	public static readonly int Bag;			//背包
	public static readonly int Equip;		//穿戴
	public static readonly int GodBag;		//神器背包
	public static readonly int GodEquip;	//神器穿戴
	public static readonly int Gem;			//宝石
	public static readonly int GemLayin;	//镶嵌
	public static readonly int Rune;		//铭文
	public static readonly int RuneEquip;	//铭文镶嵌
	public static readonly int luck;		//洗灰
	public static readonly int offshop;		//拍卖交易
	public static readonly int MapShop;		//商店
	public static readonly int Mystery;		//奥秘商店
	public static readonly int GemShop;		//宝石商店
	public static readonly int EquipShop;	//装备商店
	public static readonly int FariyFeed;	//培养仙族
	public static readonly int Usable;		//物品使用
	public static readonly int BookShop;	//图鉴商店
	public static readonly int GodWeapon;	//装载神器
	public static readonly int GodweaponUnload;	//下架神器
	public static readonly int MagicboxLayin;	//技能格装备宝石
	public static readonly int MagicboxUnload;	//技能格取下宝石
	public static readonly int RuneShop;		// 铭文商店
	public static readonly int PVSShop;	// PVS商店
	public static readonly int EnchantBag;	// 附魔卡背包
	public static readonly int Gain;//掉落
	public static readonly int GainIcon;
	public static readonly int SoulShop;
	public static readonly int GangGvG;
	public static readonly int Libra;
	/// <summary>
	/// Instances carry no state of their own, but constructing one still triggers the static
	/// constructor below if it has not run yet.
	/// </summary>
	public WDB_ItemFunction() { }

	/// <summary>
	/// This runs at most once per application domain. If CDataMgr.ItemFunction is null at that
	/// moment, every field here stays zero for the rest of the run, because readonly fields cannot
	/// be set again later.
	/// </summary>
	static WDB_ItemFunction()
	{
		WDBData	dataT = CDataMgr.ItemFunction;
		if (null != dataT)
		{
			dataT.GetFieldByName("ID", out ID);
			dataT.GetFieldByName("Name", out Name);
			dataT.GetFieldByName("Bag", out Bag);
			dataT.GetFieldByName("Equip", out Equip);
			dataT.GetFieldByName("GodBag", out GodBag);
			dataT.GetFieldByName("GodEquip", out GodEquip);
			dataT.GetFieldByName("Gem", out Gem);
			dataT.GetFieldByName("GemLayin", out GemLayin);
			dataT.GetFieldByName("Rune", out Rune);
			dataT.GetFieldByName("RuneEquip", out RuneEquip);
			dataT.GetFieldByName("luck", out luck);
			dataT.GetFieldByName("offshop", out offshop);
			dataT.GetFieldByName("MapShop", out MapShop);
			dataT.GetFieldByName("Mystery", out Mystery);
			dataT.GetFieldByName("GemShop", out GemShop);
			dataT.GetFieldByName("EquipShop", out EquipShop);
			dataT.GetFieldByName("FariyFeed", out FariyFeed);
			dataT.GetFieldByName("Usable", out Usable);
			dataT.GetFieldByName("BookShop", out BookShop);
			// The column is looked up as "Godweapon" with a lower-case w, while the field is named
			// GodWeapon, so renaming the field does not change which column is read.
			dataT.GetFieldByName("Godweapon", out GodWeapon);
			dataT.GetFieldByName("GodweaponUnload", out GodweaponUnload);
			dataT.GetFieldByName("MagicboxLayin", out MagicboxLayin);
			dataT.GetFieldByName("MagicboxUnload", out MagicboxUnload);
			dataT.GetFieldByName("RuneShop", out RuneShop);
			dataT.GetFieldByName("PVSShop", out PVSShop);
			dataT.GetFieldByName("EnchantBag", out EnchantBag);
			dataT.GetFieldByName("Gain", out Gain);
			dataT.GetFieldByName("GainIcon", out GainIcon);
			dataT.GetFieldByName("SoulShop", out SoulShop);
			dataT.GetFieldByName("GangGvG", out GangGvG);
            dataT.GetFieldByName("Libra", out Libra);
		}
	}
}

public class WDB_KakaoInvite
{
	public static readonly int ID;
	public static readonly int Num;
	public static readonly int AwardItemId;
	public static readonly int AwardItemNum;
	public static readonly int Desc;

	public WDB_KakaoInvite() { }

	static WDB_KakaoInvite()
	{
		// There is no else branch here, so a null KakaoInvite table leaves all five fields at zero
		// without any log.
		WDBData	dataT = CDataMgr.KakaoInvite;
		if (null != dataT)
		{
			dataT.GetFieldByName("ID", out ID);
			dataT.GetFieldByName("Num", out Num);
			dataT.GetFieldByName("AwardItemId", out AwardItemId);
			dataT.GetFieldByName("AwardItemNum", out AwardItemNum);
			dataT.GetFieldByName("Desc", out Desc);
		}
	}
}

public class WDB_LaddersCost
{
    public static readonly int CostType;
    public static readonly int Cost;
    public static readonly int Numbers;

    public WDB_LaddersCost() { }

    /// <summary>
    /// The order of these calls does not matter, since each call writes only its own field.
    /// </summary>
    static WDB_LaddersCost()
    {
        WDBData dataT = CDataMgr.LadderCost;

        if (null != dataT)
        {
            dataT.GetFieldByName("Cost", out Cost);
            dataT.GetFieldByName("CostType", out CostType);
            dataT.GetFieldByName("Numbers", out Numbers);
        }
    }
}

public class WDB_MasterCostField
{
	public static readonly int MasterLV;
	public static readonly int PlayerLV;
	public static readonly int MoneyType;
	public static readonly int Num;
	public WDB_MasterCostField() { }

	static WDB_MasterCostField()
	{
		WDBData dataT = CDataMgr.EquipMasterCost;

		if (null != dataT)
		{
			// The field names differ from the column strings: MasterLV reads "MasterLv" and
			// PlayerLV reads "PlayLv".
			dataT.GetFieldByName("MasterLv", out MasterLV);
			dataT.GetFieldByName("PlayLv", out PlayerLV);
			dataT.GetFieldByName("MoneyType", out MoneyType);
			dataT.GetFieldByName("Num", out Num);
		}
		else
		{
			// This logs instead of throwing, so a missing table leaves all four fields at zero and
			// the class still loads.
			Debug.Log("EquipMasterCost is null");
		}
	}
}

public class WDB_MasterEffectField
{
	public static readonly int ID;
	public static readonly int PartLv;		
	public static readonly int PartID;
	public static readonly int Effect0;		//加成 0 属性
	public static readonly int Num0;		//加成 0 数字
	public static readonly int Effect1;
	public static readonly int Num1;
	public static readonly int Effect2;
	public static readonly int Num2;

	public WDB_MasterEffectField() { }

	static WDB_MasterEffectField()
	{
		WDBData dataT = CDataMgr.EquipMasterEffect;

		if (null != dataT)
		{
			dataT.GetFieldByName("ID", out ID);
			dataT.GetFieldByName("PartLv", out PartLv);
			dataT.GetFieldByName("PartID", out PartID);
			// The columns use an underscore and a lower-case num, so Effect0 maps to "Effect_0"
			// and Num0 maps to "num_0". The pairs for 1 and 2 follow the same pattern.
			dataT.GetFieldByName("Effect_0", out Effect0);
			dataT.GetFieldByName("num_0", out Num0);
			dataT.GetFieldByName("Effect_1", out Effect1);
			dataT.GetFieldByName("num_1", out Num1);
			dataT.GetFieldByName("Effect_2", out Effect2);
			dataT.GetFieldByName("num_2", out Num2);
		}
		else
		{
			Debug.Log("EquipMasterEffect is null");
		}
	}
}

public class WDB_MasterExtraField
{
	public static readonly int LvID;
	public static readonly int ResonanceLevel;
	public static readonly int Effect0;		//加成 0 效果 
	public static readonly int Num0;		//加成 0 数字
	public static readonly int Effect1;
	public static readonly int Num1;
	public static readonly int Effect2;
	public static readonly int Num2;

	public WDB_MasterExtraField() { }

	static WDB_MasterExtraField()
	{
		WDBData dataT = CDataMgr.EquipMasterExtra;

		if (null != dataT)
		{
			dataT.GetFieldByName("LvID", out LvID);
			// ResonanceLevel is filled from the column named "AllMaterLv", so searching for the
			// field name will not find its column string.
			dataT.GetFieldByName("AllMaterLv", out ResonanceLevel);
			dataT.GetFieldByName("Effect_0", out Effect0);
			dataT.GetFieldByName("num_0", out Num0);
			dataT.GetFieldByName("Effect_1", out Effect1);
			dataT.GetFieldByName("num_1", out Num1);
			dataT.GetFieldByName("Effect_2", out Effect2);
			dataT.GetFieldByName("num_2", out Num2);
		}
		else
		{
			Debug.Log("EquipMasterExtra is null");
		}
	}
}

public class WDB_MercenaryTalent
{
	public static readonly int Id;
	public static readonly int TalentID;
	public static readonly int MercenaryName;
	public static readonly int Buffer_1;
	public static readonly int Param_1_1;
	public static readonly int Param_1_2;
	public static readonly int Buffer_2;
	public static readonly int Param_2_1;
	public static readonly int Param_2_2;

	public WDB_MercenaryTalent() { }

	static WDB_MercenaryTalent()
	{
		WDBData dataT = CDataMgr.MercenaryTalent;

		if (null != dataT)
		{
			// Unlike ItemFunction, KakaoInvite and the master effect table, this key column is
			// spelled "Id" rather than "ID".
			dataT.GetFieldByName("Id", out Id);
			dataT.GetFieldByName("TalentID", out TalentID);
			dataT.GetFieldByName("MercenaryName", out MercenaryName);
			dataT.GetFieldByName("Buffer_1", out Buffer_1);
			dataT.GetFieldByName("Param_1_1", out Param_1_1);
			dataT.GetFieldByName("Param_1_2", out Param_1_2);
			dataT.GetFieldByName("Buffer_2", out Buffer_2);	
			dataT.GetFieldByName("Param_2_1", out Param_2_1);
			dataT.GetFieldByName("Param_2_2", out Param_2_2);
		}
	}
}
