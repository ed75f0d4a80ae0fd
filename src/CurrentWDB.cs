/*
 * Each class here maps a data table held by CDataMgr to a set of static readonly integer column
 * handles, and most add no other logic. Each handle is filled once, in the class's static
 * constructor, by passing the column's name string to GetFieldByName. Other code then passes these
 * handles to GetDataByNumber or GetData to read cells. The static constructor runs only once, on
 * first use of the class, so the CDataMgr table must already be loaded by then. If the table is
 * null at that moment, every handle stays 0 and is not looked up again. A few classes also add
 * helpers that scan rows or build column names at run time.
 */
using UnityEngine;

/// <summary>
/// Column handles for CDataMgr.FirstPay. The B columns come in five groups: a BType_n column
/// followed by B_n_1 and B_n_2. The third reward group's first column is named RewardType_3, while
/// the first two groups use Reward_1 and Reward_2.
/// </summary>
public class WDB_FirstPay
{
	public static readonly int Id;
	public static readonly int Picture;
	public static readonly int BType_1;
	public static readonly int B_1_1;
	public static readonly int B_1_2;
	public static readonly int BType_2;
	public static readonly int B_2_1;
	public static readonly int B_2_2;
	public static readonly int BType_3;
	public static readonly int B_3_1;
	public static readonly int B_3_2;
	public static readonly int BType_4;
	public static readonly int B_4_1;
	public static readonly int B_4_2;
	public static readonly int BType_5;
	public static readonly int B_5_1;
	public static readonly int B_5_2;
	public static readonly int Reward_1;
	public static readonly int Reward_1_1;
	public static readonly int Reward_1_2;
	public static readonly int Reward_2;
	public static readonly int Reward_2_1;
	public static readonly int Reward_2_2;
	public static readonly int RewardType_3;
	public static readonly int Reward_3_1;
	public static readonly int Reward_3_2;
	/// <summary>
	/// Runs before the first access to any field. A null table leaves all 25 handles at 0, and they
	/// are not looked up again later.
	/// </summary>
	static WDB_FirstPay()
	{
		WDBData wDBData = CDataMgr.FirstPay;
		if (wDBData != null)
		{
			// The string literal is what must match the table header. The field name (here Id for
			// column "ID") can differ freely.
			wDBData.GetFieldByName("ID", out WDB_FirstPay.Id);
			wDBData.GetFieldByName("Picture", out WDB_FirstPay.Picture);
			wDBData.GetFieldByName("BType_1", out WDB_FirstPay.BType_1);
			wDBData.GetFieldByName("B_1_1", out WDB_FirstPay.B_1_1);
			wDBData.GetFieldByName("B_1_2", out WDB_FirstPay.B_1_2);
			wDBData.GetFieldByName("BType_2", out WDB_FirstPay.BType_2);
			wDBData.GetFieldByName("B_2_1", out WDB_FirstPay.B_2_1);
			wDBData.GetFieldByName("B_2_2", out WDB_FirstPay.B_2_2);
			wDBData.GetFieldByName("BType_3", out WDB_FirstPay.BType_3);
			wDBData.GetFieldByName("B_3_1", out WDB_FirstPay.B_3_1);
			wDBData.GetFieldByName("B_3_2", out WDB_FirstPay.B_3_2);
			wDBData.GetFieldByName("BType_4", out WDB_FirstPay.BType_4);
			wDBData.GetFieldByName("B_4_1", out WDB_FirstPay.B_4_1);
			wDBData.GetFieldByName("B_4_2", out WDB_FirstPay.B_4_2);
			wDBData.GetFieldByName("BType_5", out WDB_FirstPay.BType_5);
			wDBData.GetFieldByName("B_5_1", out WDB_FirstPay.B_5_1);
			wDBData.GetFieldByName("B_5_2", out WDB_FirstPay.B_5_2);
			wDBData.GetFieldByName("Reward_1", out WDB_FirstPay.Reward_1);
			wDBData.GetFieldByName("Reward_1_1", out WDB_FirstPay.Reward_1_1);
			wDBData.GetFieldByName("Reward_1_2", out WDB_FirstPay.Reward_1_2);
			wDBData.GetFieldByName("Reward_2", out WDB_FirstPay.Reward_2);
			wDBData.GetFieldByName("Reward_2_1", out WDB_FirstPay.Reward_2_1);
			wDBData.GetFieldByName("Reward_2_2", out WDB_FirstPay.Reward_2_2);
			wDBData.GetFieldByName("RewardType_3", out WDB_FirstPay.RewardType_3);
			wDBData.GetFieldByName("Reward_3_1", out WDB_FirstPay.Reward_3_1);
			wDBData.GetFieldByName("Reward_3_2", out WDB_FirstPay.Reward_3_2);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.FlowerExp, plus a lookup that chooses one of two Escort columns by
/// flag.
/// </summary>
public class WDB_FlowerExp
{
	public static readonly int ID;
	public static readonly int Level;
	static WDB_FlowerExp()
	{
		WDBData wDBData = CDataMgr.FlowerExp;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_FlowerExp.ID);
			wDBData.GetFieldByName("Level", out WDB_FlowerExp.Level);
		}
	}

	/// <summary>
	/// Builds the column name at run time and reads the cell in the row addressed by level. For
	/// example, level 5, type 2 and bSelf false read column "Escort_2_2", while bSelf true reads
	/// "Escort_2_1". It does not use the ID or Level handles. It returns 0 when the table is not
	/// loaded.
	/// </summary>
	public static int GetFlowerExp(int level, int type, bool bSelf)
	{
		int result = 0;
		WDBData fieldByName = CDataMgr.FlowerExp;
		if (fieldByName != null)
		{
			if (bSelf)
			{
				result = fieldByName.GetData<int>(level, string.Format("Escort_{0}_1", type));
			}
			else
			{
				result = fieldByName.GetData<int>(level, string.Format("Escort_{0}_2", type));
			}
		}
		return result;
	}
}
/// <summary>
/// Column handles for CDataMgr.FlowerExpend, resolved once when the class is first used.
/// </summary>
public class WDB_FlowerExpend
{
	public static readonly int ID;
	public static readonly int Flower;
	public static readonly int MoneyType;
	public static readonly int Expend;
	public static readonly int Icon;
	static WDB_FlowerExpend()
	{
		WDBData wDBData = CDataMgr.FlowerExpend;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_FlowerExpend.ID);
			wDBData.GetFieldByName("Flower", out WDB_FlowerExpend.Flower);
			wDBData.GetFieldByName("MoneyType", out WDB_FlowerExpend.MoneyType);
			wDBData.GetFieldByName("Expend", out WDB_FlowerExpend.Expend);
			wDBData.GetFieldByName("Icon", out WDB_FlowerExpend.Icon);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.FlowerLevel.
/// </summary>
public class WDB_FlowerLevel
{
	public static readonly int ID;
	public static readonly int GrantNumber;
	public static readonly int FlowerLevel;
	static WDB_FlowerLevel()
	{
		WDBData wDBData = CDataMgr.FlowerLevel;
		if (wDBData != null)
		{
			// This table's key column is spelled "Id", unlike the "ID" read by most other tables
			// in this file, so the literal must stay as it is.
			wDBData.GetFieldByName("Id", out WDB_FlowerLevel.ID);
			wDBData.GetFieldByName("GrantNumber", out WDB_FlowerLevel.GrantNumber);
			wDBData.GetFieldByName("FlowerLevel", out WDB_FlowerLevel.FlowerLevel);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.FlowerNum, including two separate accept-count columns: AcceptNumber
/// and AcceptNumber1.
/// </summary>
public class WDB_FlowerNum
{
	public static readonly int ID;
	public static readonly int GrantNumber;
	public static readonly int AcceptNumber;
	public static readonly int AcceptNumber1;
	public static readonly int FlowerLevel;
	public static readonly int FlowerID;
	public static readonly int DailyFlower;
	static WDB_FlowerNum()
	{
		WDBData wDBData = CDataMgr.FlowerNum;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_FlowerNum.ID);
			wDBData.GetFieldByName("GrantNumber", out WDB_FlowerNum.GrantNumber);
			wDBData.GetFieldByName("AcceptNumber", out WDB_FlowerNum.AcceptNumber);
			wDBData.GetFieldByName("AcceptNumber1", out WDB_FlowerNum.AcceptNumber1);
			wDBData.GetFieldByName("FlowerLevel", out WDB_FlowerNum.FlowerLevel);
			wDBData.GetFieldByName("FlowerID", out WDB_FlowerNum.FlowerID);
			wDBData.GetFieldByName("DailyFlower", out WDB_FlowerNum.DailyFlower);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.FriendInvitation.
/// </summary>
public class WDB_FriendInvitation
{
	public static readonly int ID;
	public static readonly int FfiendNum;
	public static readonly int ItemId;
	static WDB_FriendInvitation()
	{
		WDBData wDBData = CDataMgr.FriendInvitation;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_FriendInvitation.ID);
			// The lookup uses the exact header text "FfiendNum". Changing the string breaks the
			// match, while renaming the field would not.
			wDBData.GetFieldByName("FfiendNum", out WDB_FriendInvitation.FfiendNum);
			wDBData.GetFieldByName("ItemId", out WDB_FriendInvitation.ItemId);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.FriendInviteAward. This table has no ID column handle.
/// </summary>
public class WDB_FriendInviteAward
{
	public static readonly int Desc;
	public static readonly int Type;
	public static readonly int TypeNum;
	public static readonly int Item;
	public static readonly int Num;
	static WDB_FriendInviteAward()
	{
		WDBData wDBData = CDataMgr.FriendInviteAward;
		// Returning early has the same effect as the if-block used by the other classes: all
		// handles stay 0 when the table is absent.
		if (wDBData == null)
		{
			return;
		}
		wDBData.GetFieldByName("Desc", out WDB_FriendInviteAward.Desc);
		wDBData.GetFieldByName("Type", out WDB_FriendInviteAward.Type);
		wDBData.GetFieldByName("TypeNum", out WDB_FriendInviteAward.TypeNum);
		wDBData.GetFieldByName("Item", out WDB_FriendInviteAward.Item);
		wDBData.GetFieldByName("Num", out WDB_FriendInviteAward.Num);
	}
}
/// <summary>
/// Column handles for CDataMgr.GameConfig, plus two enums of fixed integer values.
/// </summary>
public class WDB_GameConfig
{
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int Param;
	public static readonly int Param2;
	/// <summary>
	/// The values 407 to 409 here and 410 to 412 in eExpression form one contiguous run with no
	/// overlap between the two enums.
	/// </summary>
	public enum Key
	{
		EquipFurbishQuestId = 407,
		EquipResolveLevel = 408,
		ItemMergeLevel = 409,
	}
	public enum eExpression
	{
		SceneThroughExtend = 410,
		SceneThroughResetMinCost = 411,
		SceneThroughResetAddCost = 412,
	}
	/// <summary>
	/// Resolves the four GameConfig columns once. A null table leaves them at 0.
	/// </summary>
	static WDB_GameConfig()
	{
		WDBData wDBData = CDataMgr.GameConfig;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("Id", out WDB_GameConfig.Id);
			wDBData.GetFieldByName("Name", out WDB_GameConfig.Name);
			wDBData.GetFieldByName("Param", out WDB_GameConfig.Param);
			wDBData.GetFieldByName("Param2", out WDB_GameConfig.Param2);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GameScene. Repeated columns are gathered into arrays: three items,
/// three drop groups, and three win-type pairs.
/// </summary>
public class WDB_GameSceneField
{
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int UnLockLevel;
	public static readonly int Connect;
	public static readonly int lastness;
	public static readonly int Difficulty;
	public static readonly int BattleType;
	public static readonly int GateType;
	public static readonly int SceneType;
	public static readonly int TurnOn;
	public static readonly int Number;
	public static readonly int Relive;
	public static readonly int MaxItemNum;
	public static readonly int[] Items;
	public static readonly int SceneLevel;
	public static readonly int CostTili;
	public static readonly int BasicValueCarom;
	public static readonly int MaxWinType;
	/// <summary>
	/// Row k holds two handles: [k,0] for WinType_(k+1) and [k,1] for Win_(k+1)_1.
	/// </summary>
	public static readonly int[,] WinTypes;
	public static readonly int MaxGroupCount;
	public static readonly int[] DropGroups;
	public static readonly int IsSkill;
	public static readonly int FreeSkill;
	public static readonly int BuySkill;
	public static readonly int RecommendPower;
	public static readonly int MercenaryRelive;
	public static readonly int SweepPower;
	public static readonly int UnLockladder;
	/// <summary>
	/// The array sizes and allocations come before the null check, so Items, WinTypes and
	/// DropGroups always exist (filled with zeros) even when the GameScene table is not loaded.
	/// </summary>
	static WDB_GameSceneField()
	{
		WDB_GameSceneField.MaxItemNum = 3;
		WDB_GameSceneField.Items = new int[WDB_GameSceneField.MaxItemNum];
		WDB_GameSceneField.MaxWinType = 3;
		// The dimensions are the literals 3 and 2 rather than MaxWinType, so MaxWinType must not
		// exceed 3 or the WinType loop below would index past the array.
		WDB_GameSceneField.WinTypes = new int[3, 2];
		WDB_GameSceneField.MaxGroupCount = 3;
		WDB_GameSceneField.DropGroups = new int[WDB_GameSceneField.MaxGroupCount];
		WDBData wDBData = CDataMgr.GameScene;
		if (wDBData != null)
		{
			// Id and Name read the headers "SceneID" and "SceneName". The field names are not the
			// column names.
			wDBData.GetFieldByName("SceneID", out WDB_GameSceneField.Id);
			wDBData.GetFieldByName("SceneName", out WDB_GameSceneField.Name);
			wDBData.GetFieldByName("UnLockLevel", out WDB_GameSceneField.UnLockLevel);
			wDBData.GetFieldByName("Connect", out WDB_GameSceneField.Connect);
			wDBData.GetFieldByName("BattleType", out WDB_GameSceneField.BattleType);
			wDBData.GetFieldByName("GateType", out WDB_GameSceneField.GateType);
			wDBData.GetFieldByName("SceneType", out WDB_GameSceneField.SceneType);
			wDBData.GetFieldByName("TurnOn", out WDB_GameSceneField.TurnOn);
			wDBData.GetFieldByName("Number", out WDB_GameSceneField.Number);
			wDBData.GetFieldByName("Relive", out WDB_GameSceneField.Relive);
			wDBData.GetFieldByName("Difficulty", out WDB_GameSceneField.Difficulty);
			wDBData.GetFieldByName("SceneLevel", out WDB_GameSceneField.SceneLevel);
			wDBData.GetFieldByName("lastness", out WDB_GameSceneField.lastness);
			// Item columns are numbered from 1: Items[0] comes from "Item_1", through Items[2]
			// from "Item_3".
			for (int i = 0; i < WDB_GameSceneField.MaxItemNum; i++)
			{
				wDBData.GetFieldByName(string.Format("Item_{0}", i + 1), out WDB_GameSceneField.Items[i]);
			}
			for (int j = 0; j < WDB_GameSceneField.MaxGroupCount; j++)
			{
				// The first drop group's header has no suffix. So j = 0 reads "Group", j = 1 reads
				// "Group_2" and j = 2 reads "Group_3", and no "Group_1" is ever requested.
				if (j == 0)
				{
					wDBData.GetFieldByName("Group", out WDB_GameSceneField.DropGroups[j]);
				}
				else
				{
					wDBData.GetFieldByName(string.Format("Group_{0}", j + 1), out WDB_GameSceneField.DropGroups[j]);
				}
			}
			for (int k = 0; k < WDB_GameSceneField.MaxWinType; k++)
			{
				// For k = 0 this reads "WinType_1" into WinTypes[0,0] and "Win_1_1" into
				// WinTypes[0,1]. The second format argument is always 1, so only the first Win
				// column of each group gets a handle.
				wDBData.GetFieldByName("WinType_" + (k + 1), out WDB_GameSceneField.WinTypes[k, 0]);
				wDBData.GetFieldByName(string.Format("Win_{0:d}_{1:d}", k + 1, 1), out WDB_GameSceneField.WinTypes[k, 1]);
			}
			wDBData.GetFieldByName("CostTili", out WDB_GameSceneField.CostTili);
			wDBData.GetFieldByName("BasicValueCarom", out WDB_GameSceneField.BasicValueCarom);
			wDBData.GetFieldByName("IsSkill", out WDB_GameSceneField.IsSkill);
			wDBData.GetFieldByName("FreeSkill", out WDB_GameSceneField.FreeSkill);
			wDBData.GetFieldByName("BuySkill", out WDB_GameSceneField.BuySkill);
			wDBData.GetFieldByName("RecommendPower", out WDB_GameSceneField.RecommendPower);
			wDBData.GetFieldByName("MercenaryRelive", out WDB_GameSceneField.MercenaryRelive);
			wDBData.GetFieldByName("SweepPower", out WDB_GameSceneField.SweepPower);
			wDBData.GetFieldByName("UnLockladder", out WDB_GameSceneField.UnLockladder);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GameSceneShow: 18 pairs, each an item column and a profession
/// column.
/// </summary>
public class WDB_GameSceneShowField
{
	public static readonly int Id;
	public static readonly int MaxItemsCount;
	public static readonly int[,] Items;
	static WDB_GameSceneShowField()
	{
		// The size and the allocation happen before the null check. The literal 18 in the
		// allocation must stay equal to MaxItemsCount, or the loop would overrun the array.
		WDB_GameSceneShowField.MaxItemsCount = 18;
		WDB_GameSceneShowField.Items = new int[18, 2];
		WDBData wDBData = CDataMgr.GameSceneShow;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GameSceneShowField.Id);
			// The loop is 1-based with no underscore in the names. For i = 1 it reads "Item1" and
			// "Profession1" into row 0, and for i = 18 it reads "Item18" and "Profession18" into
			// row 17.
			for (int i = 1; i <= WDB_GameSceneShowField.MaxItemsCount; i++)
			{
				wDBData.GetFieldByName("Item" + i, out WDB_GameSceneShowField.Items[i - 1, 0]);
				wDBData.GetFieldByName("Profession" + i, out WDB_GameSceneShowField.Items[i - 1, 1]);
			}
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GameSceneCarom, holding a MinCarom and MaxCarom pair per occupation
/// and grade.
/// </summary>
public class WDB_GameScene_Carom
{
	public static readonly int Id;
	public static readonly int OccupationID;
	public static readonly int Grade;
	public static readonly int MinCarom;
	public static readonly int MaxCarom;
	static WDB_GameScene_Carom()
	{
		WDBData wDBData = CDataMgr.GameSceneCarom;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GameScene_Carom.Id);
			wDBData.GetFieldByName("OccupationID", out WDB_GameScene_Carom.OccupationID);
			wDBData.GetFieldByName("Grade", out WDB_GameScene_Carom.Grade);
			wDBData.GetFieldByName("MinCarom", out WDB_GameScene_Carom.MinCarom);
			wDBData.GetFieldByName("MaxCarom", out WDB_GameScene_Carom.MaxCarom);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GameStart.
/// </summary>
public class WDB_GameStart
{
	public static readonly int Id;
	public static readonly int Level;
	public static readonly int WeaponID;
	public static readonly int BodyID;
	static WDB_GameStart()
	{
		WDBData wDBData = CDataMgr.GameStart;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("Id", out WDB_GameStart.Id);
			wDBData.GetFieldByName("Level", out WDB_GameStart.Level);
			wDBData.GetFieldByName("WeaponID", out WDB_GameStart.WeaponID);
			wDBData.GetFieldByName("BodyID", out WDB_GameStart.BodyID);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GangContribute.
/// </summary>
public class WDB_GangContribute
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Num;
	public static readonly int Type;
	public static readonly int Cont;
	public static readonly int Times;
	public static readonly int Icon;
	static WDB_GangContribute()
	{
		WDBData wDBData = CDataMgr.GangContribute;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GangContribute.ID);
			wDBData.GetFieldByName("Name", out WDB_GangContribute.Name);
			wDBData.GetFieldByName("Num", out WDB_GangContribute.Num);
			wDBData.GetFieldByName("Type", out WDB_GangContribute.Type);
			wDBData.GetFieldByName("Cont", out WDB_GangContribute.Cont);
			wDBData.GetFieldByName("Times", out WDB_GangContribute.Times);
			wDBData.GetFieldByName("Icon", out WDB_GangContribute.Icon);
		}
	}
}
/// <summary>
/// Column handles resolved against CDataMgr.Support, which is a different table from the
/// GangContribute and GangTower sources.
/// </summary>
public class WDB_GangSupport
{
	public static readonly int Id;
	public static readonly int Levelup;
	public static readonly int Leveldown;
	public static readonly int ItemID;
	public static readonly int Win_1_1;
	static WDB_GangSupport()
	{
		WDBData wDBData = CDataMgr.Support;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("Id", out WDB_GangSupport.Id);
			wDBData.GetFieldByName("Levelup", out WDB_GangSupport.Levelup);
			wDBData.GetFieldByName("Leveldown", out WDB_GangSupport.Leveldown);
			wDBData.GetFieldByName("ItemID", out WDB_GangSupport.ItemID);
			wDBData.GetFieldByName("Win_1_1", out WDB_GangSupport.Win_1_1);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GangTower. All 33 are read in one block.
/// </summary>
public class WDB_GangTower
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int UnLockLevel;
	public static readonly int Icon_UnActive;
	public static readonly int Icon_Active;
	public static readonly int Icon_Widths;
	public static readonly int Icon_Heights;
	public static readonly int PosX;
	public static readonly int Posy;
	public static readonly int A_Pos_X;
	public static readonly int A_Pos_Y;
	public static readonly int A_Range;
	public static readonly int B_Pos_X;
	public static readonly int B_Pos_Y;
	public static readonly int B_Range;
	public static readonly int Real_Range;
	public static readonly int BattleTime;
	public static readonly int BattleTimeS;
	public static readonly int EnterSeconds;
	public static readonly int BackGround;
	public static readonly int SceneID;
	public static readonly int Level;
	public static readonly int MoneyTime;
	public static readonly int Money;
	public static readonly int Hour;
	public static readonly int Minute;
	public static readonly int ReadyTime;
	public static readonly int Money_1;
	public static readonly int CustomsID;
	public static readonly int Sequence;
	public static readonly int OpenTime;
	public static readonly int Dendfit;
	public static readonly int HoldTime;
	static WDB_GangTower()
	{
		WDBData wDBData = CDataMgr.GangTower;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GangTower.ID);
			wDBData.GetFieldByName("Name", out WDB_GangTower.Name);
			wDBData.GetFieldByName("UnLockLevel", out WDB_GangTower.UnLockLevel);
			wDBData.GetFieldByName("Icon_UnActive", out WDB_GangTower.Icon_UnActive);
			wDBData.GetFieldByName("Icon_Active", out WDB_GangTower.Icon_Active);
			wDBData.GetFieldByName("Icon_Widths", out WDB_GangTower.Icon_Widths);
			wDBData.GetFieldByName("Icon_Heights", out WDB_GangTower.Icon_Heights);
			wDBData.GetFieldByName("PosX", out WDB_GangTower.PosX);
			// The header is the mixed-case "Posy", unlike "PosX", and the lookup must use that
			// spelling.
			wDBData.GetFieldByName("Posy", out WDB_GangTower.Posy);
			wDBData.GetFieldByName("A_Pos_X", out WDB_GangTower.A_Pos_X);
			wDBData.GetFieldByName("A_Pos_Y", out WDB_GangTower.A_Pos_Y);
			wDBData.GetFieldByName("A_Range", out WDB_GangTower.A_Range);
			wDBData.GetFieldByName("B_Pos_X", out WDB_GangTower.B_Pos_X);
			wDBData.GetFieldByName("B_Pos_Y", out WDB_GangTower.B_Pos_Y);
			wDBData.GetFieldByName("B_Range", out WDB_GangTower.B_Range);
			wDBData.GetFieldByName("Real_Range", out WDB_GangTower.Real_Range);
			wDBData.GetFieldByName("BattleTime", out WDB_GangTower.BattleTime);
			wDBData.GetFieldByName("BattleTimeS", out WDB_GangTower.BattleTimeS);
			wDBData.GetFieldByName("EnterSeconds", out WDB_GangTower.EnterSeconds);
			wDBData.GetFieldByName("BackGround", out WDB_GangTower.BackGround);
			wDBData.GetFieldByName("SceneID", out WDB_GangTower.SceneID);
			wDBData.GetFieldByName("Level", out WDB_GangTower.Level);
			wDBData.GetFieldByName("MoneyTime", out WDB_GangTower.MoneyTime);
			wDBData.GetFieldByName("Money", out WDB_GangTower.Money);
			wDBData.GetFieldByName("Hour", out WDB_GangTower.Hour);
			wDBData.GetFieldByName("Minute", out WDB_GangTower.Minute);
			wDBData.GetFieldByName("ReadyTime", out WDB_GangTower.ReadyTime);
			wDBData.GetFieldByName("Money_1", out WDB_GangTower.Money_1);
			wDBData.GetFieldByName("CustomsID", out WDB_GangTower.CustomsID);
			wDBData.GetFieldByName("Sequence", out WDB_GangTower.Sequence);
			wDBData.GetFieldByName("OpenTime", out WDB_GangTower.OpenTime);
			wDBData.GetFieldByName("Dendfit", out WDB_GangTower.Dendfit);
			wDBData.GetFieldByName("HoldTime", out WDB_GangTower.HoldTime);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.Gem, including a 3-by-3 grid of effect parameter columns.
/// </summary>
public class CGemTableField
{
	public static readonly int MAX_EFFECT;
	public static readonly int MAX_EFFECT_PARAM_COUNT;
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int LvID;
	public static readonly int Level;
	public static readonly int[] Effect;
	public static readonly int[,] EffectParam;
	public static readonly int Type;
	public static readonly int Money0;
	static CGemTableField()
	{
		// The sizes are set before the arrays are allocated from them, and both come before the
		// null check, so the arrays exist even without the table.
		CGemTableField.MAX_EFFECT = 3;
		CGemTableField.MAX_EFFECT_PARAM_COUNT = 3;
		CGemTableField.Effect = new int[CGemTableField.MAX_EFFECT];
		CGemTableField.EffectParam = new int[CGemTableField.MAX_EFFECT, CGemTableField.MAX_EFFECT_PARAM_COUNT];
		WDBData wDBData = CDataMgr.Gem;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out CGemTableField.ID);
			wDBData.GetFieldByName("Name", out CGemTableField.Name);
			wDBData.GetFieldByName("LvID", out CGemTableField.LvID);
			// The Level field reads the header "LV".
			wDBData.GetFieldByName("LV", out CGemTableField.Level);
			wDBData.GetFieldByName("Type", out CGemTableField.Type);
			wDBData.GetFieldByName("Money0", out CGemTableField.Money0);
			// Effect[i] comes from "Effect_(i+1)", and EffectParam[i,j] comes from
			// "Eff_(i+1)_(j+1)". For example, i = 1 and j = 2 give "Effect_2" and "Eff_2_3".
			for (int i = 0; i < CGemTableField.MAX_EFFECT; i++)
			{
				wDBData.GetFieldByName(string.Format("Effect_{0:d}", i + 1), out CGemTableField.Effect[i]);
				for (int j = 0; j < CGemTableField.MAX_EFFECT_PARAM_COUNT; j++)
				{
					wDBData.GetFieldByName(string.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out CGemTableField.EffectParam[i, j]);
				}
			}
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GemOrder. As a static class it cannot be instantiated, only read
/// through its fields.
/// </summary>
public static class WDB_GemOrder
{
	public static readonly int Class;
	public static readonly int OrderID;
	public static readonly int EffectID;
	static WDB_GemOrder()
	{
		WDBData wDBData = CDataMgr.GemOrder;
		if (wDBData == null)
		{
			return;
		}
		wDBData.GetFieldByName("Class", out WDB_GemOrder.Class);
		wDBData.GetFieldByName("OrderID", out WDB_GemOrder.OrderID);
		wDBData.GetFieldByName("EffectID", out WDB_GemOrder.EffectID);
	}
}
/// <summary>
/// Column handles for CDataMgr.Gem_Open. All members shown are static, so the handles are read
/// without any component instance.
/// </summary>
public class WDB_Gem_Open : MonoBehaviour
{
	public static readonly int ID;
	public static readonly int Quality;
	public static readonly int _Dese;
	public static readonly int GemNum;
	public static readonly int CostItem;
	public static readonly int Num;
	static WDB_Gem_Open()
	{
		WDBData wDBData = CDataMgr.Gem_Open;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_Gem_Open.ID);
			wDBData.GetFieldByName("Quality", out WDB_Gem_Open.Quality);
			wDBData.GetFieldByName("_Dese", out WDB_Gem_Open._Dese);
			wDBData.GetFieldByName("GemNum", out WDB_Gem_Open.GemNum);
			wDBData.GetFieldByName("CostItem", out WDB_Gem_Open.CostItem);
			wDBData.GetFieldByName("Num", out WDB_Gem_Open.Num);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GemPhysics, with three effects of four parameters each.
/// </summary>
public class CEquipGem_Physics
{
	public static readonly int MAX_EFFECT;
	public static readonly int MAX_EFFECT_PARAM_COUNT;
	public static readonly int[] Effect;
	public static readonly int[,] EffectParam;
	public static readonly int ID;
	public static readonly int Lv;
	public static readonly int Desc;
	public static readonly int Force;
	static CEquipGem_Physics()
	{
		CEquipGem_Physics.MAX_EFFECT = 3;
		// With four parameters per effect, the inner loop reads "Eff_n_1" through "Eff_n_4". For
		// example, i = 2 and j = 3 read "Eff_3_4".
		CEquipGem_Physics.MAX_EFFECT_PARAM_COUNT = 4;
		CEquipGem_Physics.Effect = new int[CEquipGem_Physics.MAX_EFFECT];
		CEquipGem_Physics.EffectParam = new int[CEquipGem_Physics.MAX_EFFECT, CEquipGem_Physics.MAX_EFFECT_PARAM_COUNT];
		WDBData wDBData = CDataMgr.GemPhysics;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out CEquipGem_Physics.ID);
			wDBData.GetFieldByName("Lv", out CEquipGem_Physics.Lv);
			// The Desc field reads the header "NameEffect".
			wDBData.GetFieldByName("NameEffect", out CEquipGem_Physics.Desc);
			wDBData.GetFieldByName("Force", out CEquipGem_Physics.Force);
			for (int i = 0; i < CEquipGem_Physics.MAX_EFFECT; i++)
			{
				wDBData.GetFieldByName(string.Format("Effect_{0:d}", i + 1), out CEquipGem_Physics.Effect[i]);
				for (int j = 0; j < CEquipGem_Physics.MAX_EFFECT_PARAM_COUNT; j++)
				{
					wDBData.GetFieldByName(string.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out CEquipGem_Physics.EffectParam[i, j]);
				}
			}
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GhostAttaches, including MinLevel and MaxLevel bounds per row.
/// </summary>
public class WDB_GhostAttachesField
{
	public static readonly int ID;
	public static readonly int MinLevel;
	public static readonly int MaxLevel;
	public static readonly int AttachesID;
	public static readonly int Attaches;
	public static readonly int AttachesSence;
	static WDB_GhostAttachesField()
	{
		WDBData wDBData = CDataMgr.GhostAttaches;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GhostAttachesField.ID);
			wDBData.GetFieldByName("MinLevel", out WDB_GhostAttachesField.MinLevel);
			wDBData.GetFieldByName("MaxLevel", out WDB_GhostAttachesField.MaxLevel);
			wDBData.GetFieldByName("AttachesID", out WDB_GhostAttachesField.AttachesID);
			wDBData.GetFieldByName("Attaches", out WDB_GhostAttachesField.Attaches);
			wDBData.GetFieldByName("AttachesSence", out WDB_GhostAttachesField.AttachesSence);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GhostCard.
/// </summary>
public class WDB_GhostCard
{
	public static readonly int CardID;
	public static readonly int CardName;
	public static readonly int Icon;
	public static readonly int Image_Scale;
	public static readonly int Quality;
	public static readonly int SoulId;
	static WDB_GhostCard()
	{
		WDBData wDBData = CDataMgr.GhostCard;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("CardID", out WDB_GhostCard.CardID);
			wDBData.GetFieldByName("CardName", out WDB_GhostCard.CardName);
			wDBData.GetFieldByName("Icon", out WDB_GhostCard.Icon);
			wDBData.GetFieldByName("Image_Scale", out WDB_GhostCard.Image_Scale);
			wDBData.GetFieldByName("Quality", out WDB_GhostCard.Quality);
			wDBData.GetFieldByName("SoulId", out WDB_GhostCard.SoulId);
		}
	}
}
/// <summary>
/// Column handles for CDataMgr.GhostColor, plus helpers that scan its rows by the StarNum column.
/// </summary>
public class WDB_GhostColor
{
	public static readonly int ID;
	public static readonly int MinStar;
	public static readonly int MaxStar;
	public static readonly int Colour;
	public static readonly int ColourName;
	public static readonly int SkillName;
	public static readonly int StarNum;
	public static readonly int MinAddRate;
	public static readonly int MaxAddRate;
	/// <summary>
	/// The helpers below read these handles, so this constructor must have found the table for
	/// their lookups to hit the right columns.
	/// </summary>
	static WDB_GhostColor()
	{
		WDBData wDBData = CDataMgr.GhostColor;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GhostColor.ID);
			wDBData.GetFieldByName("MinStar", out WDB_GhostColor.MinStar);
			wDBData.GetFieldByName("MaxStar", out WDB_GhostColor.MaxStar);
			wDBData.GetFieldByName("Colour", out WDB_GhostColor.Colour);
			wDBData.GetFieldByName("ColourName", out WDB_GhostColor.ColourName);
			wDBData.GetFieldByName("SkillName", out WDB_GhostColor.SkillName);
			wDBData.GetFieldByName("StarNum", out WDB_GhostColor.StarNum);
			wDBData.GetFieldByName("MinAddRate", out WDB_GhostColor.MinAddRate);
			wDBData.GetFieldByName("MaxAddRate", out WDB_GhostColor.MaxAddRate);
		}
	}

	/// <summary>
	/// Scans the rows in stored order and returns SkillName from the first row whose StarNum equals
	/// StarLv. With no match it returns row 0's SkillName. For example, if the StarNum values are
	/// 1, 2 and 3 and StarLv is 5, it returns the first row's name. It reads CDataMgr.GhostColor
	/// without a null check and, on no match, needs at least one row.
	/// </summary>
	public static string GetSkillColorName(int StarLv)
	{
		int recordCount = CDataMgr.GhostColor.GetRecordCount();
		for (int i = 0; i < recordCount; i++)
		{
			int starNum = CDataMgr.GhostColor.GetDataByNumber<int>(i, WDB_GhostColor.StarNum);
			if (StarLv == starNum)
			{
				return CDataMgr.GhostColor.GetDataByNumber<string>(i, WDB_GhostColor.SkillName);
			}
		}
		return CDataMgr.GhostColor.GetDataByNumber<string>(0, WDB_GhostColor.SkillName);
	}

	/// <summary>
	/// Uses the same scan as GetSkillColorName but returns MinStar. A missing star level falls back
	/// to row 0's MinStar.
	/// </summary>
	public static int GetMinStar(int StarLv)
	{
		int recordCount = CDataMgr.GhostColor.GetRecordCount();
		for (int i = 0; i < recordCount; i++)
		{
			int starNum = CDataMgr.GhostColor.GetDataByNumber<int>(i, WDB_GhostColor.StarNum);
			if (StarLv == starNum)
			{
				return CDataMgr.GhostColor.GetDataByNumber<int>(i, WDB_GhostColor.MinStar);
			}
		}
		return CDataMgr.GhostColor.GetDataByNumber<int>(0, WDB_GhostColor.MinStar);
	}

	/// <summary>
	/// The literal is returned only when no non-null row is found. Row 0's Colour replaces it
	/// first, and a row whose StarNum matches overrides that and stops the loop. So with StarNum
	/// values 1, 2 and 3, a starNum of 2 gives row 1's colour and a starNum of 9 gives row 0's
	/// colour. The row count is fetched again on every iteration.
	/// </summary>
	public static string GetGhostTameColor(int starNum)
	{
		string result = "ffffff";
		for (int i = 0; i < CDataMgr.GhostColor.GetRecordCount(); i++)
		{
			WDBSheetLine line = CDataMgr.GhostColor.GetDataByNumber(i);
			if (line != null)
			{
				if (i == 0)
				{
					result = line.GetData<string>(WDB_GhostColor.Colour);
				}
				if (starNum == line.GetData<int>(WDB_GhostColor.StarNum))
				{
					result = line.GetData<string>(WDB_GhostColor.Colour);
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The value returned comes from the StarNum column of the matching row, so it equals starNum
	/// whenever a row matches. It is 0 when no row matches or the table has no rows.
	/// </summary>
	public static int GetGhostAccretaTotleTimes(int starNum)
	{
		int result = 0;
		for (int i = 0; i < CDataMgr.GhostColor.GetRecordCount(); i++)
		{
			WDBSheetLine line = CDataMgr.GhostColor.GetDataByNumber(i);
			if (line != null)
			{
				if (starNum == line.GetData<int>(WDB_GhostColor.StarNum))
				{
					result = line.GetData<int>(WDB_GhostColor.StarNum);
					break;
				}
			}
		}
		return result;
	}
}
/// <summary>
/// Column handles for CDataMgr.GhostLevel, plus a level calculation from accumulated experience.
/// </summary>
public class WDB_GhostLevelField
{
	public const int AttributePairCount = 7;
	public static readonly int ID;
	public static readonly int Level;
	public static readonly int Explvlup;
	public static readonly int Expfusion;
	public static readonly int GodCord;
	public static readonly int[] Effect;
	public static readonly int[] Num;
	public static readonly int GetMoney;
	static WDB_GhostLevelField()
	{
		// The arrays are sized with the literal 7, the same value as AttributePairCount.
		WDB_GhostLevelField.Effect = new int[7];
		WDB_GhostLevelField.Num = new int[7];
		WDBData wDBData = CDataMgr.GhostLevel;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GhostLevelField.ID);
			wDBData.GetFieldByName("Level", out WDB_GhostLevelField.Level);
			wDBData.GetFieldByName("Explvlup", out WDB_GhostLevelField.Explvlup);
			wDBData.GetFieldByName("Expfusion", out WDB_GhostLevelField.Expfusion);
			wDBData.GetFieldByName("GodCord", out WDB_GhostLevelField.GodCord);
			// These columns are numbered from 0, unlike the 1-based tables above. The loop reads
			// "Effect_0" to "Effect_6", and the next loop reads lowercase "num_0" to "num_6".
			for (int i = 0; i < WDB_GhostLevelField.Effect.Length; i++)
			{
				wDBData.GetFieldByName("Effect_" + i.ToString(), out WDB_GhostLevelField.Effect[i]);
			}
			for (int j = 0; j < WDB_GhostLevelField.Num.Length; j++)
			{
				wDBData.GetFieldByName("num_" + j.ToString(), out WDB_GhostLevelField.Num[j]);
			}
			wDBData.GetFieldByName("GetMoney", out WDB_GhostLevelField.GetMoney);
		}
	}

	/// <summary>
	/// Skips rows below curLv, then adds each row's Explvlup to a running total and stops at the
	/// first row where exp is less than the total, returning that row's Level minus curLv. For
	/// example, with levels 1, 2 and 3 costing 100, 200 and 300, curLv 2 and exp 250: the total
	/// reaches 200 and then 500, so it returns 3 - 2 = 1. The count is right only if rows are
	/// stored in ascending Level order. abilityID does not affect the result.
	/// </summary>
	public static int GetLevel(int exp, int abilityID, int curLv)
	{
		int totalExp = 0;
		int recordCount = CDataMgr.GhostLevel.GetRecordCount();
		for (int i = 0; i < recordCount; i++)
		{
			int level = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Level);
			if (level >= curLv)
			{
				int levelUpExp = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Explvlup);
				totalExp += levelUpExp;
				if (exp < totalExp)
				{
					return level - curLv;
				}
			}
		}
		// When exp covers every remaining row, the result is the last row's Level minus curLv.
		// This fallback reads index recordCount - 1, so the table needs at least one row.
		return CDataMgr.GhostLevel.GetDataByNumber<int>(recordCount - 1, WDB_GhostLevelField.Level) - curLv;
	}
}
/// <summary>
/// Column handles for CDataMgr.GhostMaster, with seven effect and value column pairs.
/// </summary>
public class WDB_GhostMasterField
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int GroupID;
	public static readonly int[] Effect;
	public static readonly int[] Num;
	static WDB_GhostMasterField()
	{
		WDB_GhostMasterField.Effect = new int[7];
		WDB_GhostMasterField.Num = new int[7];
		WDBData wDBData = CDataMgr.GhostMaster;
		if (wDBData != null)
		{
			wDBData.GetFieldByName("ID", out WDB_GhostMasterField.ID);
			wDBData.GetFieldByName("Name", out WDB_GhostMasterField.Name);
			wDBData.GetFieldByName("GroupID", out WDB_GhostMasterField.GroupID);
			// The loops use the same 0-based names as GhostLevel: "Effect_0" to "Effect_6" and
			// "num_0" to "num_6".
			for (int i = 0; i < WDB_GhostMasterField.Effect.Length; i++)
			{
				wDBData.GetFieldByName("Effect_" + i.ToString(), out WDB_GhostMasterField.Effect[i]);
			}
			for (int j = 0; j < WDB_GhostMasterField.Num.Length; j++)
			{
				wDBData.GetFieldByName("num_" + j.ToString(), out WDB_GhostMasterField.Num[j]);
			}
		}
	}
}
