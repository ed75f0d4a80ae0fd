/*
 * Holds the client-side state for soul (ghost) screens and computes soul stats from the data
 * tables. Equipped souls are read from the ghost bag and cached as a sorted list of item IDs in
 * m_CurEquipItemsID. That cache is rebuilt by Init and GetAndAddEquipGhostFromBag, and it is
 * refilled on demand when it is empty. Attribute and skill values come from the GhostMaster,
 * GhostLevel and SkillPassives rows. They are then scaled by break bonuses: OtherGhostAddRate sums
 * the bonuses of all equipped souls, and GhostBreakManager supplies the soul's own bonus. A lazily
 * built handbook groups every soul card by quality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
using System.Linq;

//GhostManager.cs

public class GhostManager
{
	public List<PBItemCombatPower> EquipGhostPowerList = new List<PBItemCombatPower>();

	/// <summary>
	/// A value of -1 or any other non-positive value means no soul is shown; GetShowSoulItem only
	/// looks the item up when this is above zero.
	/// </summary>
	public long ShowSoulId = -1;
	public List<int> SelectIDList = new List<int>();
	
	public List<long> LongIDList = new List<long>();
	public int mCurDoorIndex;
	
	public Dictionary<int, List<CItem>> SoulPointDic = new Dictionary<int, List<CItem>>();
	public List<int> SoulSelectList = new List<int>();
	
	public List<long> SoulItemIdList = new List<long>();

	public int mCurCanSelectNum;
    public int mCurHasSelectNum;
	public int mTotalGuardSoulNum;
	public List<long> CurSelectItemIdList = new List<long>();
	public CollectState mSoulCollectState;
	
	/// <summary>
	/// Rebuilt by every OtherGhostAddRate call on Client.GhostMar: all ghost-bag items, sorted with
	/// GhostBagCompare.
	/// </summary>
	public ArrayList SortedGhostBagItems = new ArrayList();
	
	public bool ShowHandleBookTips = false;

	/// <summary>
	/// Non-positive means nothing is being viewed; GetViewGhostItem returns null in that case.
	/// </summary>
	private long m_ViewItemID;
	public GS_Type m_selectType;

    /// <summary>
    /// Cache of equipped soul item IDs in GhostBagCompare order. An empty list is treated as "not
    /// loaded", so readers refill it from the bag.
    /// </summary>
    private List<long> m_CurEquipItemsID = new List<long>();
	public List<long> CurEquipItemsID
    {
        get
        {
            return m_CurEquipItemsID;
        }
        set
        {
            m_CurEquipItemsID = value;
        }
    }
    bool showHarvestRedTips = false;
    public bool ShowHarvestRedTips
    {
        get { return showHarvestRedTips; }
    }
    /// <summary>
    /// The flag is set when the remaining harvest time is zero or less, so the harvest red dot
    /// appears once the timer has run out.
    /// </summary>
    public void SetRedTips(PBInt currentTime)
    {
        if(currentTime.int_value <= 0)
        {
            this.showHarvestRedTips = true;
        }
        else
        {
            this.showHarvestRedTips = false;
        }
    }

	public int OtherGhostAddRate (int quality, int breakLevel)
	{
		// Clears and refills the shared sorted bag list, so any caller that holds
		// SortedGhostBagItems sees the new contents after this call.
		Client.GhostMar.SortedGhostBagItems.Clear();
		CContainer backContainer = Client.Inventory.GetGhostBag ();
		int capacity = backContainer.GetCapability ();
		ArrayList equipList = new ArrayList();
		for (int i = 0; i < capacity; i++) {
			CItem item = backContainer.LookItem(i);
			if(item != null){
				if(item.MutableGhost.Equip == 1){
					equipList.Add(item);	
				}
				Client.GhostMar.SortedGhostBagItems.Add(item);
			}
		}
		GhostBagCompare ghostBagCompare = new GhostBagCompare();
		Client.GhostMar.SortedGhostBagItems.Sort(ghostBagCompare);
		// Sums the break bonus of every equipped item whose BreakLevel is zero or more. Rates are
		// in ten-thousandths, so 1500 means +15%.
		int addRate = 0;
		for (int i = 0 ; i < Client.GhostMar.SortedGhostBagItems.Count; i++) {
			CItem item = Client.GhostMar.SortedGhostBagItems[i] as CItem;
			if (item.MutableGhost.Equip != 1)
				continue;
			if (item.MutableGhost.BreakLevel < 0)
				continue;
			addRate += GetQualityAndLevelAddRate(item.ConstGhost.GetQualityLevel(),item.MutableGhost.BreakLevel);
		}
		return addRate;
	}
	/// <summary>
	/// Adds EffectNum_2 from every SoulBreak row that has the same quality, a Level at or below the
	/// given level and a positive value. The bonus is therefore cumulative: rows for levels 1, 2
	/// and 3 worth 100, 200 and 300 give 300 at level 2.
	/// </summary>
	int GetQualityAndLevelAddRate (int quality ,int level)
	{
		int addRate = 0;
		int SoulBreakCount = CDataMgr.SoulBreak.GetRecordCount ();
        for (int i = 0; i < SoulBreakCount; i++)
        {
             int qual = CDataMgr.SoulBreak.GetDataByNumber<int>(i, WDB_SoulBreak.Quality);
             if (qual != quality)
	             continue;
             int levelExp = CDataMgr.SoulBreak.GetDataByNumber<int>(i, WDB_SoulBreak.Level);
             if (levelExp > level)
	             continue;
             int addRateExp = CDataMgr.SoulBreak.GetDataByNumber<int>(i, WDB_SoulBreak.EffectNum_2);
	         if (addRateExp <= 0)
		         continue;
             addRate += addRateExp;
	    }
    	return addRate;
        
 }

	public long ViewItemID {
				get {
						return m_ViewItemID;
				}
				set {
						m_ViewItemID = value;
				}
		}

        /// <summary>
        /// Rebuilds the equipped-ID cache straight away, so later IsThisSoulEquip and
        /// GetEquipGhostItem calls read the current bag.
        /// </summary>
        public void Init(long showSoulLongId)
        {
		    ShowSoulId = showSoulLongId;
            GetAndAddEquipGhostFromBag();
        }



		//排序过的SoulHandBook
		Dictionary<int,List<CItem>> GetSoulHandBook()
        {
			// Built once on first use and reused afterwards. Table changes after that point are
			// not picked up.
			if(mSoulHandBook == null){
				mSoulHandBook = new Dictionary<int, List<CItem>>();
				List<int> qualityLevelList = new List<int>();
	            int iGhostSoulCount = CDataMgr.GhostCard.GetRecordCount();
	            //把所有品质写道qualityLevelList里
	            for (int i = 0; i < iGhostSoulCount; i++)
	            {
	                int qualityLevel = (int)CDataMgr.GhostCard.GetDataByNumber(i, WDB_GhostCard.Quality);
	                // Qualities of zero or less are skipped. Keys keep the order in which each
	                // quality first appears in the table.
	                if (!qualityLevelList.Contains(qualityLevel)&&qualityLevel>0)
	                {
	                    qualityLevelList.Add(qualityLevel);
	                }
	            }
	            //按照不同的品质依次制作不同的列表
	            for (int i = 0; i < qualityLevelList.Count;i++ )
	            {
	                List<CItem> qualityGhostItemList = new List<CItem>();
	                //遍历整个数据库，找到所有品质为qualityLevelList[i]的魂魄，并添加到qualityGhostItemList里面
	                for (int j = 0; j < iGhostSoulCount; j++)
	                {
	                    int qualityLevel = (int)CDataMgr.GhostCard.GetDataByNumber(j, WDB_GhostCard.Quality);
	                    int GhostID = (int)CDataMgr.GhostCard.GetDataByNumber(j, WDB_GhostCard.SoulId);
	                    if (qualityLevelList[i] == qualityLevel)
	                    {
	                        // Handbook entries are template items built from the SoulId with a
	                        // zero item ID, not real bag items.
	                        qualityGhostItemList.Add (new CItem(GhostID, 0));
	                    }
	                }
					mSoulHandBook.Add(qualityLevelList[i],qualityGhostItemList);
	            }
				return mSoulHandBook;
            }
            return mSoulHandBook;
        }
	
	private Dictionary<int,List<CItem>> mSoulHandBook;
	
	//魂炼使用
	public int mCurCanRefinery = 0;
	public GhostOperateType curOperateType;
	
	//获取魂魄可以精炼获得的碎片数量
	public int GetSoulRefineryFrageNum(int soulID)
	{
		return CDataMgr.Ghost.GetData<int>( soulID, WDB_GhostField.OmPatchNum ) ;
	}
	
	public int GetSoulRefineryFrageID(int soulID)
	{
		return CDataMgr.Ghost.GetData<int>( soulID, WDB_GhostField.OmPatchID ) ;
	}
	
	public int GetSoulFrageNumInBag()
	{
        CContainer bag = Client.Inventory.GetMainBag();
        return bag.GetItemCountByItemId(240000);
	}
	
	/// <summary>
	/// Sums the fragments that each selected soul would yield and stores the total in
	/// mCurCanRefinery for the refine UI.
	/// </summary>
	public int GetCurCanRefineryNum()
    {
        int number = 0;
        for (int i = 0; i < SelectIDList.Count;i++ )
        {
            number += GetSoulRefineryFrageNum(SelectIDList[i]);
        }
		mCurCanRefinery = number;
        return number;
    }
	
	public List<CItem> GetSoulsByQuality(int quality)
    {
		Dictionary<int,List<CItem>> mc = GetSoulHandBook();
		List<CItem> list = new List<CItem>();
		// TryGetValue sets list to null when the quality has no entry, so callers get null for an
		// unknown quality rather than an empty list.
		mc.TryGetValue(quality, out list);
        return list;
    }
	
	public List<int> GetSoulQualityList()
	{
		List<int> mc = new List<int>();
		Dictionary<int,List<CItem>> list = GetSoulHandBook();
		foreach( int qulaity in list.Keys)
			mc.Add(qulaity);
		return mc;
	}

	public bool IsThisSoulEquip(long id)
	{
		// A non-empty cache is trusted as is. Otherwise the bag is scanned without sorting and the
		// result is stored, so an empty bag is rescanned on every call.
		if(m_CurEquipItemsID.Count > 0)
        {
            for (int i = 0; i < m_CurEquipItemsID.Count; ++i)
            {
                if (m_CurEquipItemsID[i] == id)
                    return true;
            }
            return false;
		}
		else
		{
			m_CurEquipItemsID = GetEquipSoulListFromBagDirectly();
			for (int i = 0; i < m_CurEquipItemsID.Count; ++i)
            {
                if (m_CurEquipItemsID[i] == id)
                    return true;
            }
            return false;
		}
	}

	 public List<CItem> GetEquipGhostItem()
    {
        List<CItem> equipList = new List<CItem>();
        if(m_CurEquipItemsID.Count > 0)
        {
            for (int i = 0; i < m_CurEquipItemsID.Count; ++i)
            {
                CItem item = null;
                // The result of FindItem is added whatever it returns, which keeps this list in
                // step with the cached ID order.
                Client.ItemCollector.FindItem(m_CurEquipItemsID[i], out item);
                equipList.Add(item);
            }
            return equipList;
        }
        else
        {
            return GetAndAddEquipGhostFromBag();
        }       
    }
    /// <summary>
    /// Scans the ghost bag for items with Equip == 1 and sorts them with GhostBagCompare. It then
    /// clears Client.GhostMar.CurEquipItemsID and refills it in that order, so the returned items
    /// line up with the cached IDs.
    /// </summary>
    List<CItem> GetAndAddEquipGhostFromBag()
    {
        List<CItem> equipList = new List<CItem>();
        CContainer backContainer = Client.Inventory.GetGhostBag();
        int capacity = backContainer.GetCapability();
        ArrayList sortedToalList = new ArrayList(); 

        for (int i = 0; i < capacity; i++)
        {
            CItem item = backContainer.LookItem(i);
            if (item != null)
            {
                if (item.MutableGhost.Equip == 1)
                {
                    sortedToalList.Add(item);
                }
            }
        }
        GhostBagCompare ghostBagCompare = new GhostBagCompare();
        sortedToalList.Sort(ghostBagCompare);
        Client.GhostMar.CurEquipItemsID.Clear();
        for (int i = 0; i < sortedToalList.Count; ++i )
        {
            CItem item = sortedToalList[i] as CItem;
            if (item != null)
            {
                Client.GhostMar.CurEquipItemsID.Add(item.m_lItemID);
                equipList.Add(item);
            }
        }
        return equipList;
    }
    /// <summary>
    /// Returns the IDs in bag slot order, unsorted, and does not touch the cache itself.
    /// </summary>
    public List<long> GetEquipSoulListFromBagDirectly()
    {
        CContainer backContainer = Client.Inventory.GetGhostBag();
        int capacity = backContainer.GetCapability();    
        List<long> toReturnList = new List<long>();
        for (int i = 0; i < capacity; i++)
        {
            CItem item = backContainer.LookItem(i);
            if (item != null)
            {
                if (item.MutableGhost.Equip == 1)
                {
                    toReturnList.Add(item.m_lItemID);
                }
            }
        }
        return toReturnList;
    }

    public CItem GetShowSoulItem()
    {
        if (ShowSoulId > 0)
        {
            CItem item = null;
            Client.ItemCollector.FindItem(ShowSoulId, out item);
            return item;
        }
        return null;
    }
	public CItem GetViewGhostItem()
	{
		if(m_ViewItemID>0)
		{
			CItem item = null;
            Client.ItemCollector.FindItem(m_ViewItemID, out item);
            return item;
		}
		return null;
	}

	//根据魔物ID获取ModelPlayer
	public ModelPlayer GetMonsterModel(int id)
    {
        if(id <= 0 || CDataMgr.Monsters == null)
            return null;
        
        // The model is configured in two passes. The Monsters row comes first, then, when TypeCode
        // is not -1, the matching MonsterValue row is loaded on top of it.
        WDBSheetLine monster = CDataMgr.Monsters.GetData(id);        
        if(monster == null)
            return null;
           
        ModelPlayer model = new ModelPlayer();
        model.LoadConfig(CDataMgr.Monsters, monster);
        
        if(model.TypeCode != -1)
        {
            WDBSheetLine monsterValue = CDataMgr.MonsterValue.GetData(model.TypeCode);
            if(monsterValue != null)
                model.LoadConfig(CDataMgr.MonsterValue, monsterValue);
        }
        
        return model;
    }

    //通过actorID查待机动作Clip
    public string GetActorClipByID(int actorID)
    {
        if(actorID <= 0)
            return null;
        int field_index = 0;
        WDBSheetLine line = CDataMgr.Actor.GetData(actorID);
        // Returns the row's "Stand" column. The result is null for a non-positive ID, a missing
        // row or a missing column.
        if(line != null && CDataMgr.Actor.GetFieldByName("Stand", out field_index))
        {
            return line.GetData<string>(field_index);
        }
        return null;        
    }
	
	public List<EffectAndNum> GetBaseEffects(int groupID, int ghostLevel, int quality, int breakLevel, bool preview = false)
    {
        SoulLevel  soulLevel = Client.GhostMar.GetSoulLevel(groupID, ghostLevel, quality, breakLevel);
        List<EffectAndNum> listBase = new List<EffectAndNum>();
        if (soulLevel != null)
        {
            // Always produces seven entries when a level row exists, including slots whose ID or
            // value is zero; it produces none otherwise.
            for(int i = 0; i < 7; ++i)
            {
                listBase.Add(new EffectAndNum(soulLevel.AttrId[i], soulLevel.AttrValue[i]));
            }
        }
        return listBase;
    }


    public SoulLevel GetSoulLevel(int groupID, int ghostLevel, int quality, int breakLevel, bool preview = false)
    {
		//先取魔神属性基
		int[] masterLevel = new int[7];

		// Base values come from the first GhostMaster row whose GroupID matches. They stay zero
		// when no row matches.
		int ghostMasterCount = CDataMgr.GhostMaster.GetRecordCount ();
        for (int i = 0; i < ghostMasterCount; i ++) {
            int groupId = CDataMgr.GhostMaster.GetDataByNumber<int>(i, WDB_GhostMasterField.GroupID);
            if (groupId == groupID) {
                for (int j = 0; j < 7; ++j)
                {
                    masterLevel[j] = CDataMgr.GhostMaster.GetDataByNumber<int>(i, WDB_GhostMasterField.Num[j]);
                }
                break;
            }
        }
        //再进行等级增量计算
		int ghostLevelCount = CDataMgr.GhostLevel.GetRecordCount ();
        // Only the first GhostLevel row with the requested level is used. Null is returned when
        // there is none.
        for (int i = 0; i < ghostLevelCount; i ++) {
            int level = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Level);
            if (level == ghostLevel) {
				SoulLevel levelItem = new SoulLevel();
				// This recomputes the equipped souls' total bonus, and with it the shared sorted
				// bag list, each time a level row matches.
				int otherAddRate = OtherGhostAddRate(quality,breakLevel);
				int selfAddRate = GhostBreakManager.GetSelfBreakAddRate(quality,breakLevel,preview);
                for (int j = 0; j < 7; ++j)
                {
					levelItem.AttrId[j] = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Effect[j]);
					levelItem.AttrValue[j] = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Num[j]);
					if(IsAttrAdvanced(j,groupID))
					{
						// A boosted attribute is scaled by the master base in ten-thousandths,
						// with integer truncation. For example, base 5000 and level value 200 give
						// 200*5000/10000 = 100.
						levelItem.AttrValue[j] = masterLevel[j] * levelItem.AttrValue[j] / 10000;
					}
					// The combined break rate is applied next and the result is truncated. With
					// otherAddRate 1500 and selfAddRate 500, the value 100 becomes (int)(100*1.2)
					// = 120.
					levelItem.AttrValue[j] = (int)(levelItem.AttrValue[j]*(1+(otherAddRate+selfAddRate)/10000f));
				}
                return levelItem;
            }
        }
        return null;
    }
	
	/// <summary>
    /// 某属性是否提升
    /// </summary>
    public bool IsAttrAdvanced(int index,int abilityId)
    {
        // Only the seven attribute slots are valid. An index of 7 or more, or a group with no
        // GhostMaster row, counts as not boosted.
        if (index >= 7)
            return false;
        int ghostMasterCount = CDataMgr.GhostMaster.GetRecordCount();
        for (int i = 0; i < ghostMasterCount; i++)
        {
            int groupId = CDataMgr.GhostMaster.GetDataByNumber<int>(i, WDB_GhostMasterField.GroupID);
            if (groupId == abilityId)
            {
                int isAdvanced = CDataMgr.GhostMaster.GetDataByNumber<int>(i, WDB_GhostMasterField.Effect[index]);
                return isAdvanced == 1;
            }
        }
        return false;
    }
    public int GetExpLevelUp(int groupID, int ghostLevel)
    {
        return GetFieldValue(ghostLevel, WDB_GhostLevelField.Explvlup);
    }
    public int GetGhostCost(int groupID, int ghostLevel)
    {
        return GetFieldValue(ghostLevel, WDB_GhostLevelField.GodCord);
    }
    public int GetGhostMergeExp(int groupID, int ghostLevel)
    {
        return GetFieldValue(ghostLevel, WDB_GhostLevelField.Expfusion);
    }
    public int EarnMoney(int groupID, int ghostLevel)
    {
        return GetFieldValue(ghostLevel, WDB_GhostLevelField.GetMoney);
    }
    /// <summary>
    /// Reads the given column from the first GhostLevel row whose Level matches. The result is 0
    /// when no row has that level.
    /// </summary>
    private int GetFieldValue(int ghostLevel, int FieldIndex)
    {
        int ghostLevelCount = CDataMgr.GhostLevel.GetRecordCount();
        for (int i = 0; i < ghostLevelCount; i++)
        {
            int level = CDataMgr.GhostLevel.GetDataByNumber<int>(i, WDB_GhostLevelField.Level);
            if (level == ghostLevel)
            {
                return CDataMgr.GhostLevel.GetDataByNumber<int>(i, FieldIndex);
            }
        }
        return 0;
    }

    //格式化品质
    public static string FormatQuality(int qualityValue)
    {
        //最大仅显示1位小数，没小数点则无需显示小数位上的零
        if (qualityValue % 10 == 0)
        {
            return string.Format("{0:d}", qualityValue / 10);
        }
        else
        {
            return string.Format("{0:f1}", qualityValue / 10f);
        }
    }

    public static string FormatColorQuality(int qualityValue)
    {
        //最大仅显示1位小数，没小数点则无需显示小数位上的零
        if (qualityValue % 10 == 0)
        {
            return (qualityValue / 10).ToString();
        }
        else
        {
            // Uses the default float ToString, so the number of digits and the decimal separator
            // follow that conversion rather than a fixed one-decimal format.
            return (qualityValue / 10f).ToString();
        }
    }
    public static string FormatColorQuality(string color, int qualityValue)
    {
        //最大仅显示1位小数，没小数点则无需显示小数位上的零
        if (qualityValue % 10 == 0)
        {
            // Wraps the number in a "[color]...[-]" colour tag, for example "[ff0000]3.5[-]".
            return string.Format("[{0}]{1:d}[-]", color, qualityValue / 10);
        }
        else
        {
            return string.Format("[{0}]{1:f1}[-]", color, qualityValue / 10f);
        }
    }
	public string GetDelGhostConfirm(CItem ghostItem)
	{
		// The message shows the money returned for this soul's level, the tame-item count and the
		// tame item's coloured name, all inserted into text 3104.
		int number = Client.GhostMar.EarnMoney(ghostItem.ConstGhost.GetAbilityID(), ghostItem.MutableGhost.Level );
		int tameID = WDB_GhostStarField.GetGhostTameItemID( ghostItem.MutableGhost.QualityValue );
		CItem itemConfig = new CItem();
		itemConfig.Init( tameID, 0,0, string.Empty );
		
		int minCount = WDB_GhostStarField.GetQaMin(ghostItem.MutableGhost.QualityValue);
		int maxCount = WDB_GhostStarField.GetQaMax(ghostItem.MutableGhost.QualityValue);    
		string countStr = string.Empty;
		// Equal bounds are shown as a single number; otherwise a range such as "2~5" is shown.
		if (minCount == maxCount)
        {
            countStr = maxCount.ToString();
        }
        else
        {
            countStr = string.Format("{0}~{1}", minCount, maxCount);
        }
		string msg = string.Format(Client.GetText(3104), number, countStr , itemConfig.GetColorName());
		return msg;
	}
	
	// Get skill effect strings by soul id 
	public List<string> GetSkillEffectList(int soulId, bool OnlyEffectName = false)
	{
		List<EffectAndNum> effectList = new List<EffectAndNum>();
		int skillID = CDataMgr.Ghost.GetData<int>(soulId, WDB_GhostField.Skill);
		WDBSheetLine skillConfig = CDataMgr.SkillPassives.GetData( skillID );
		// Buffer[i] and Param[i] are read as pairs. A pair is kept only when both the effect type
		// and the value are positive.
		for (int i = 0; i < WDB_SkillPassivesTableField.Buffer.Length; ++ i )
		{
			int effectType = skillConfig.GetData<int>( WDB_SkillPassivesTableField.Buffer[i] );
			if ( effectType <= 0 )
				continue;
			int secondShow = skillConfig.GetData<int>( WDB_SkillPassivesTableField.Param[i] );
			if (secondShow <= 0)
				continue;
			effectList.Add( new EffectAndNum( effectType , secondShow) );
		}
		List<string> strList = new List<string>();
		for (int i = 0; i < effectList.Count; i ++)
		{
			// OnlyEffectName chooses between the bare effect name and the full effect string that
			// includes the number.
			if(OnlyEffectName)
			{
				strList.Add(CDataMgr.GetPublicEffectString(effectList[i].EffectId));
			}
			else
			{
				strList.Add(effectList[i].PackEffectString());
			}
		}
		return strList;
	}

    public List<EffectAndNum> GetSkillEffects(int soulId,int quality, int breakLevel, bool preview = false)
    {
        List<EffectAndNum> effectList = new List<EffectAndNum>();
        int skillID = CDataMgr.Ghost.GetData<int>(soulId, WDB_GhostField.Skill);
        WDBSheetLine skillConfig = CDataMgr.SkillPassives.GetData(skillID);
        int otherAddRate = OtherGhostAddRate(quality, breakLevel);
        int selfAddRate = GhostBreakManager.GetSelfBreakAddRate(quality, breakLevel, preview);
        for (int i = 0; i < WDB_SkillPassivesTableField.Buffer.Length; ++i)
        {
            int effectType = skillConfig.GetData<int>(WDB_SkillPassivesTableField.Buffer[i]);
            if (effectType <= 0)
                continue;
            int addNum = skillConfig.GetData<int>(WDB_SkillPassivesTableField.Param[i]);
            if (addNum <= 0)
                continue;
            // Applies the same ten-thousandths break scaling as GetSoulLevel, truncated. For
            // example, 50 with a total rate of 2000 gives (int)(50*1.2) = 60.
            addNum = (int)(addNum*(1+(otherAddRate+selfAddRate)/10000f));

            effectList.Add(new EffectAndNum(effectType, addNum));
        }
        return effectList;
    }

    public int GetSoulPowerNum(int soulId, int soulLevel)
    {
        int fight = 0;
        return fight;
    }
}
