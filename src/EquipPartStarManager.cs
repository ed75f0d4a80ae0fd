/*
 * Tracks star levels for equipment parts and works out the upgrade cost and description for the
 * selected part. It keeps one server-sent star list for the role and one for mercenaries, and
 * equipStarType picks which list and which bag is read. Cost, currency and requirement lookups
 * index the EquipPartStar table by the selected part's current star level. UpdateEquipPartStar
 * patches one entry in place and then raises the client's update event.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

// 装备部位升星管理器
public class EquipPartStarManager
{
	/// <summary>
	/// Selection state for the left-hand cell list; this class only stores it.
	/// </summary>
	public SelectedLeftCellInfo selectedInfo = new SelectedLeftCellInfo();
	/// <summary>
	/// Part id used by every cost, description and requirement getter below, so it must be set
	/// before they are called.
	/// </summary>
	public int CurPartSelect;

    public S2CEquipStarList mStartList;

    public S2CEquipStarList mMerStartList;

	/// <summary>
	/// Switches every list, bag and cost lookup between role and mercenary data.
	/// </summary>
	public GemEquipType equipStarType = GemEquipType.Role;	
	
	public void SetEquipStarList(S2CEquipStarList starList)
    {
        mStartList = starList;
    }

    public void SetMerEquipStarList(S2CEquipStarList starList)
    {
        mMerStartList = starList;
    }
	
	/// <summary>
	/// Reads the equip type from the manager held by the client singleton, not from this instance's
	/// field. Mercenary items come from the bag of the mercenary being viewed.
	/// </summary>
	public CItem GetEquipByPartId(int partId)
	{
		if (Singleton<Client>.Instance.EquipPartStarMgr.equipStarType == GemEquipType.Mercenary)
		{
			return Client.Inventory.GetCurrentMercenaryBag(Client.MercenaryMgr.ViewMercenarySlotId).LookItem(partId);
		}
		return Client.Inventory.GetEquipBag().LookItem(partId);
	}
	
	public List<PBEquipStar> GetMerEquipStarList()
	{
		return mMerStartList.equip_star_list;
	}
	
	/// <summary>
	/// Looks up the EquipPartConfig row for the item's quality and returns its Desc text. It
	/// returns empty when the part is bare or no row matches.
	/// </summary>
	public string GetCurPartAddDesc()
	{
		CItem item = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipByPartId(CurPartSelect);
		if (item == null)
		{
			return string.Empty;
		}
		int quality = item.GetQuality();
		WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.EquipPartConfig, WDB_EquipConfig.Quality, quality);
		if (line != null)
		{
			return line.GetData<string>(WDB_EquipConfig.Desc);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Returns 0 when the part holds no item.
	/// </summary>
	public int GetEquipQuality(int partId)
	{
		CItem item = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipByPartId(partId);
		if (item == null)
		{
			return 0;
		}
		int quality = item.GetQuality();
		return quality;
	}
	
	/// <summary>
	/// Same quality lookup as GetCurPartAddDesc, but returns the Desc_1 column.
	/// </summary>
	public string GetCurPartAddLimite()
	{
		CItem item = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipByPartId(CurPartSelect);
		if (item == null)
		{
			return string.Empty;
		}
		int quality = item.GetQuality();
		WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.EquipPartConfig, WDB_EquipConfig.Quality, quality);
		if (line != null)
		{
			return line.GetData<string>(WDB_EquipConfig.Desc_1);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The star table is keyed by current star level, so a part at 0 stars reads row 0.
	/// </summary>
	public int GetGoldCost()
	{
		int curLevel = GetEquipPartStarLevel(CurPartSelect);
		return CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.Money);
	}
	
	/// <summary>
	/// A Need value of 1 selects the item-paid path. Any other value selects the currency-paid
	/// path; IsUpgradeEnough branches on the same value.
	/// </summary>
	public string GetCostSpriteName()
	{
		int curLevel = GetEquipPartStarLevel(CurPartSelect);
		int flow = CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.Need);
		if (flow == 1)
		{
			return "dragonsoul";
		}
		return "longjing";
	}
	
	public int GetDragonCostCount()
	{
		int curLevel = GetEquipPartStarLevel(CurPartSelect);
		return CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.Num);
	}
	
	/// <summary>
	/// On a shortfall this opens a quick-buy entry and a centre tip, then returns false. Need 1
	/// checks the count of item 170000 in the main bag. Any other value checks the role's
	/// dragon_stone.
	/// </summary>
	public bool IsUpgradeEnough()
	{
		int curLevel = GetEquipPartStarLevel(CurPartSelect);
		int flow = CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.Need);
		
		int needCount = GetDragonCostCount();
		if (flow == 1)
		{
			int count = Client.Inventory.GetMainBag().GetItemCountByItemId(170000);
			if (count < needCount)
			{
				ClientOperator.DoCheckQuickBuyOpenByIndex(1);
				Client.DoTishiCentreSimple(-201104, 1);
				return false;
			}
			return true;
		}
		if (Client.ClientRole.dragon_stone < needCount)
		{
			ClientOperator.DoCheckQuickBuyOpenByIndex(2);
			Client.DoTishiCentreSimple(-201107, 1);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Only the first entry whose part_id matches is updated. The update event fires even when no
	/// entry matches, but not when the selected list is null.
	/// </summary>
	public void UpdateEquipPartStar(PBEquipStar equipStar)
	{
		S2CEquipStarList starList;
		if (equipStarType == GemEquipType.Role)
		{
			starList = mStartList;
		}
		else
		{
			starList = mMerStartList;
		}
		
		if (starList == null || starList.equip_star_list == null)
		{
			return;
		}
		for (int i = 0; i < starList.equip_star_list.Count; i++)
		{
			if (starList.equip_star_list[i].part_id == equipStar.part_id)
			{
				starList.equip_star_list[i].part_star = equipStar.part_star;
				break;
			}
		}
		Client.DoEquipPartStarUpdateEve();
	}
	
	/// <summary>
	/// Returns 0 when the chosen list is null or the part has no entry.
	/// </summary>
	public int GetEquipPartStarLevel(int partId)
	{
		S2CEquipStarList starList;
		if (equipStarType == GemEquipType.Role)
		{
			starList = mStartList;
		}
		else
		{
			starList = mMerStartList;
		}
		
		if (starList == null)
		{
			return 0;
		}
		
		for (int i = 0; i < starList.equip_star_list.Count; i++)
		{
			if (starList.equip_star_list[i].part_id == partId)
			{
				return starList.equip_star_list[i].part_star;
			}
		}
		return 0;
	}
	
	public static bool IsSystemOpen()
	{
		// Compares the role level with game config entry 235.
		return (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(235));
	}	
	
	public class SelectedLeftCellInfo
	{
		int selectedPartId;
		int selectedSlotId;
		GemEquipType selectedType = GemEquipType.Role;

		public int SelectedPartId
		{
			get
			{
				return selectedPartId;
			}
			set
			{
				selectedPartId = value;
			}
		}
		
		public GemEquipType SelectedType
		{
			get
			{
				return selectedType;
			}
			set
			{
				selectedType = value;
			}
		}
		
		public int SelectedSlotId
		{
			get
			{
				return selectedSlotId;
			}
			set
			{
				selectedSlotId = value;
			}
		}
	}
}
