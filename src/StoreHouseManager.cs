/*
 * Holds store house state for two treasure tiers, junior and senior, and isEasy picks the tier
 * that reads and writes go to. GetTreasureLine, RefreshLife, GetDiamondNumber and GetBoatStat each
 * branch on isEasy, so ChangeState must come first to reach the other tier.
 */
using UnityEngine;
using System.Timers;

public struct BoatStat {
	public int hp;//船舱的血
	public bool isBuff;//buff的状态
	public int room;//进入的房间
	
	public BoatStat(int lift, int buff, int position)
	{
		hp = lift;
		// Only a buff value of 1 counts as buffed; any other value gives false.
		isBuff = (buff == 1);
		room = position;
	}
}

public class StoreHouseManager  {
	public BoatStat juniorBoat; //初级宝箱记录
	public BoatStat seniorBoat;	//高级宝箱记录
	public bool isEasy = true;//宝箱选择，初级or 高级

	public WDBSheetLine GetTreasureLine(int index)
	{
		WDBSheetLine data = null;
		if(isEasy)
		{
			// The junior tier reads the Treasure table and the senior tier reads TreasureNew, by
			// the same index.
			data = CDataMgr.Treasure.GetData(index);
		}
		else
		{
			data = CDataMgr.TreasureNew.GetData(index);
		}

		return data;
	}
	
	
	/// <summary>
	/// 设置血量
	/// </summary>
	/// <param name="life">血量</param> 
	public void RefreshLife(int life)
	{
		if(!isEasy) 
		{
			seniorBoat.hp = life;
		}
		else 
		{
			juniorBoat.hp= life;
		}
	}
	/// <summary>
	/// 切换宝箱选择，初级or 高级
	/// </summary>
	public void ChangeState()
	{
		if(isEasy) isEasy = false;
		else isEasy = true;
	}
	/// <summary>
	/// 得到当前选择宝箱所需要的钻石数量
	/// </summary>
	public int GetDiamondNumber() 
	{
		int num = CPlayerConfig.DiamondForBuyBoatHp_senior ;
		if(isEasy) num =CPlayerConfig.DiamondForBuyBoatHp ;
		return num;

	}
	public BoatStat GetBoatStat()
	{
		// BoatStat is a struct, so this returns a copy: changes to it don't reach the stored
		// field, and RefreshLife is the way to update hp.
		if(isEasy) return juniorBoat;

		return seniorBoat;
	}
}
