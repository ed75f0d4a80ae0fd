/*
 * Groups the item-combine recipes into three categories (orange, ShengBing and SenLuo), each
 * holding several combine types and each type holding its recipe rows. The constructor calls
 * InitType first to collect the combine-type IDs for each category from the combine-type table. It
 * then loads the rows for every type and caches them in a two-level map. Rows are read from the
 * orange-combine table, or from the red-upgrade table when a type's kind is RedUpgrade. The other
 * methods filter these recipes by player level and gather candidate equipment, formulas and items
 * to consume from the equipped bag, the mercenary bags and the main bag.
 */
using System;
using System.Collections.Generic;

public class OrangeCombineManager
{
    /// <summary>
    /// Maps a category to the combine-type IDs that InitType read for it, in table order.
    /// </summary>
    private Dictionary<int, List<int>> m_ItemCombineType = new Dictionary<int, List<int>>();

    /// <summary>
    /// Maps a category to its combine-type IDs and each ID to its recipe rows; it is built once in
    /// the constructor and not refreshed afterwards.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<OrangeCombineData>>> m_OrangeCombineDataMap = new Dictionary<int, Dictionary<int, List<OrangeCombineData>>>();

    public OrangeCombineManager()
    {
        // InitType must run first, because the loop below enumerates the category map that it
        // fills.
        InitType();
        m_OrangeCombineDataMap.Clear();

        foreach (KeyValuePair<int, List<int>> kvp1 in m_ItemCombineType)
        {
            Dictionary<int,List<OrangeCombineData>> datasOfSameType = new Dictionary<int,List<OrangeCombineData>>();
            List<int> combineTypeList = kvp1.Value;
            foreach (int type in combineTypeList)
            {
                // Dictionary.Add throws if the same combine-type ID appears twice in one category,
                // since InitType adds one entry per table row without removing duplicates.
                datasOfSameType.Add(type,GetCombineDataById(type));
            }

            m_OrangeCombineDataMap.Add(kvp1.Key, datasOfSameType);
        }
    }

    public int SelectCombineId
    {
        get;
        set;
    }

    public List<OrangeCombineData> GetCombineDataById(int id)
    {
        // This rescans the table on every call, unlike GetItemListByType, which reads the cache
        // built in the constructor.
        List<OrangeCombineData> itemList = GetCombineDataListByType(id);
        return itemList;
    }

    public OrangeCombineData GetOrangeDataByEquipID(int type, int combineEquipId)
    {
        // Returns the first recipe of the type whose output equipment ID matches, or null when
        // there is none.
        List<OrangeCombineData> list = GetItemListByType(type);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComebineEquipId() == combineEquipId)
            {
                return list[i];
            }
        }

        return null;
    }
    /// <summary>
    /// 通过Id获取合成列表的装备
    /// </summary>
    /// <param name="combineId"></param>
    /// <returns></returns>
    public static List<int> GetEquips(int combineId)
    {
        List<int> equipList = new List<int>();
        // 开始搜索
        WDBData combineData  = CDataMgr.OrangeCombine;
        // RedUpgrade types read the red-upgrade table, but with the same orange-combine column
        // fields, so both tables must share that column layout.
        if (GetCombineTypeById(combineId) == CombineType.RedUpgrade)
        {
            combineData = CDataMgr.RedEquipUpgrade;
        }
        int allCount = combineData.GetRecordCount();
        // This is a linear scan over every record; the IDs come back in table order and duplicates
        // are kept.
        for (int i = 0; i < allCount; ++i)
        {
            int type= combineData.GetDataByNumber<int>(i, COrangeCombineTableField.Type);
            if (type != combineId)
            {
                continue;
            }
            int eId = combineData.GetDataByNumber<int>(i, COrangeCombineTableField.NeedEquipId);
            equipList.Add(eId);
		}
        return equipList;
    }
    public static List<CItem> GetAllEquipCanBeUseById(int CombineId)
    {
        List<int> equipList = new List<int>();
        // 开始搜索
        WDBData combineData = CDataMgr.OrangeCombine;
        if (GetCombineTypeById(CombineId) == CombineType.RedUpgrade)
        {
            combineData = CDataMgr.RedEquipUpgrade;
        }
        int allCount = combineData.GetRecordCount();
        for (int i = 0; i < allCount; ++i)
        {
            int type= combineData.GetDataByNumber<int>(i, COrangeCombineTableField.Type);
            if (type != CombineId)
            {
                continue;
            }
            int eId = combineData.GetDataByNumber<int>(i, COrangeCombineTableField.NeedEquipId);
            equipList.Add(eId);
        }
        List<CItem> allequips = new List<CItem>();
        // For each needed equipment ID, items with that ID are gathered from the equipped bag,
        // from every current mercenary bag, and from the main bag.
        for (int i = 0; i < equipList.Count;++i)
        {
            int id = equipList[i];
            {
                EquipBaseBagController.ItemListCombine(allequips, Client.Inventory.GetEquipBag().GetItemListByItemId(id));
            }
            {
                List<CItem> allItems = new List<CItem>();
                // All mercenary bags are first flattened into one list so they are merged in a
                // single call.
                List<CContainer> bags = Client.Inventory.GetCurrentMercenaryBag();
                foreach (CContainer bag in bags)
                {
                    foreach (CItem item in bag.GetItemListByItemId(id))
                    {
                        allItems.Add(item);
                    }
                }
                allequips = EquipBaseBagController.ItemListCombine(allequips,allItems);
            }
            {
                allequips = EquipBaseBagController.ItemListCombine(allequips, Client.Inventory.GetMainBag().GetItemListByItemId(id));
            }
        }
        return allequips;
    }

    public List<OrangeCombineData> GetItemListByType(int type)
    {
        // The first category that contains the type wins; if no category contains it, the method
        // returns null.
        foreach (KeyValuePair<int, Dictionary<int, List<OrangeCombineData>>> kvp in m_OrangeCombineDataMap)
        {
            if (kvp.Value.ContainsKey(type))
            {
                return kvp.Value[type];
            }
        }
        return null;
    }

    static public CombineType GetCombineTypeById(int id)
    {
        // The combine-type table's Type column is read as an int and cast directly to the
        // CombineType enum.
        return (CombineType)CDataMgr.ItemCombineType.GetData<int>(id, CItemCombineTypeField.Type);
    }

    public List<int> GetItemTypeList()
    {
        List<int> itemTypeList = new List<int>();

        // These are the same three categories that InitType accepts, listed in a fixed order.
        itemTypeList.Add(OrangeData.OrangeEquip);
        itemTypeList.Add(OrangeData.ShengBingEquip);
        itemTypeList.Add(OrangeData.SenLuoEquip);
        
        return itemTypeList;
    }

    public List<int> GetCombineTypeList(int type)
    {
        List<int> allTypeList = new List<int>();
        // The indexer throws KeyNotFoundException for a category that had no rows when InitType
        // ran.
        List<int> list = m_ItemCombineType[type];
        foreach (int i in list)
        {
            int minLevel = CDataMgr.ItemCombineType.GetData<int>(i, CItemCombineTypeField.LevelMin);
            int maxLevel = CDataMgr.ItemCombineType.GetData<int>(i, CItemCombineTypeField.LevelMax);
            // Both bounds are inclusive; for example, with min 40 and max 59, level 59 is listed
            // and level 60 is not.
            if (Client.ClientRole.level >= minLevel && Client.ClientRole.level <= maxLevel) 
            {
                allTypeList.Add(i);
            }
        }
        return allTypeList;
    }

    public string GetCombineTypeName(int type)
    {
        // Looks up the combine-type row whose Type column equals the given value and returns its
        // explanation text.
        WDBSheetLine sheetLine = CDataMgr.GetRightMatchLine(CDataMgr.ItemCombineType,
                                                            CItemCombineTypeField.Type,
                                                            type);
        return sheetLine.GetData<string>(CItemCombineTypeField.TypeExplain);
    }

    public List<int> GetFormulaIdListByType(int type)
    {
        List<int> idList = new List<int>();
        List<OrangeCombineData> dataList = GetCombineDataListByType(type);
        for (int i = 0; i < dataList.Count; ++i)
        {
            int id = dataList[i].GetFormulaID();
            // Keeps each formula ID once, in the order it is first seen across the recipe rows.
            if (!idList.Contains(id))
            {
                idList.Add(id);
            }
        }

        return idList;
    }

    public List<CItem> GetFitEquipFromBag(int needEquipId)
    {
        List<CItem> allItems = new List<CItem>();

        // 得到身上的装备
        List<CItem> equipList = Client.Inventory.GetEquipBag().GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior);
        List<CItem> mercenaryItems = new List<CItem>();
        foreach (CContainer bag in Client.Inventory.GetCurrentMercenaryBag())
        {
            foreach (CItem item in bag.GetEquipByQuality(CItem.EquipQuality.Blue))
            {
                mercenaryItems.Add(item);
            }
        }
        equipList = EquipBaseBagController.ItemListCombine(equipList,mercenaryItems);
        equipList = EquipBaseBagController.ItemListCombine(equipList, Client.Inventory.GetMainBag().GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior));

        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].GetID() == needEquipId)
            {
                allItems.Add(equipList[i] );
            }
        }  

        return allItems;
    }

    public List<CItem> GetFitFormulaFromBag(int equipType)
    {
        List<CItem> formulaList = new List<CItem>();

        List<CItem> bagItems = Client.Inventory.GetMainBag().GetItemListByFunction(EquipFunctionType.ItemSecondLvTypeOrangeFormula);

        // Collects the distinct formula IDs that the type's recipes use, then keeps the main-bag
        // formula items whose item ID is among them.
        List<int> needFormulaList = new List<int>(GetFormulaIdListByType(equipType));

        for (int i = 0; i < bagItems.Count; i++)
        {
            if (needFormulaList.Contains(bagItems[i].GetID()))
            {
                formulaList.Add(bagItems[i]);
            }
        }

        return formulaList;
    }

    public List<CItem> GetSwallowFromBag()
    {
        // 得到背包内可以吞噬的物品
        List<CItem> items = Client.Inventory.GetMainBag().GetItemListByEquipCombineEat(GetEquipCombineEatByTable());
        return items;
    }

    public List<CItem> GetSSEquipFromBag(int EquipMaxLv)
    {
        List<CItem> equipList = new List<CItem>();

        List<CItem> bagItems = Client.Inventory.GetMainBag().GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior);

        for (int i = 0; i < bagItems.Count; i++)
        {
            CEquipItem e =  bagItems[i] as CEquipItem;

            // An item qualifies when its prefix level is 2 or less, its quality equals 6, and its
            // use level is at most EquipMaxLv.
            if (e.GetPrefixLevel() <= 2 && e.GetQuality() == 6
                && e.GetUseLevel() <= EquipMaxLv)
            {
                equipList.Add(bagItems[i]);
            }
        }

        return equipList;
    }

    private List<int> GetEquipCombineEatByTable()
    {
        List<int> equipCombineEatType = new List<int>();
        int itemId;
        for (int i = 0; i < CDataMgr.EquipCombineLuckEat.GetRecordCount(); i++)
        {
            itemId = CDataMgr.EquipCombineLuckEat.GetDataByNumber<int>(i, EquipCombineLuckEatTableField.ItemId);
            // Zero IDs are skipped and each ID is added only once.
            if (itemId != 0 && !equipCombineEatType.Contains(itemId))
            {
                equipCombineEatType.Add(itemId);
            }
        }
        return equipCombineEatType;
    }

    public int GetEquipLvByTypeId(int type)
    {
        List<OrangeCombineData> dataList = GetItemListByType(type);
        // The level is taken from the first cached row only; when the type has no rows, the result
        // is 0.
        if (dataList.Count > 0)
        {
            return dataList[0].GetEquipLv();
        }
        return 0;
    }

    private List<OrangeCombineData> GetCombineDataListByType(int type)
    {
        List<OrangeCombineData> itemList = new List<OrangeCombineData>();
        WDBData data = CDataMgr.OrangeCombine;
        // The same table switch as in GetEquips: RedUpgrade types are read from the red-upgrade
        // table.
        if (GetCombineTypeById(type) == CombineType.RedUpgrade)
        {
            data = CDataMgr.RedEquipUpgrade;
        }
        int allCount = data.GetRecordCount();
        for (int i = 0; i < allCount; ++i)
        {
            int dataType = data.GetDataByNumber<int>(i, COrangeCombineTableField.Type);
            if (dataType == type)
            {
                // Each matching record is wrapped whole as an OrangeCombineData.
                OrangeCombineData set = new OrangeCombineData(data.GetDataByNumber(i));
                itemList.Add(set);
            }
        }

        return itemList;
    }

    private void InitType()
    {
        WDBData data = CDataMgr.ItemCombineType;

        int allCount = data.GetRecordCount();

        for (int i = 0; i < allCount; ++i)
        {
            int dataType = data.GetDataByNumber<int>(i, CItemCombineTypeField.Type);
            // Rows whose Type is not one of the three categories are ignored, so only those three
            // keys ever exist in the category map.
            if (dataType == OrangeData.OrangeEquip || dataType == OrangeData.ShengBingEquip 
                || dataType == OrangeData.SenLuoEquip)
            {
                int id = data.GetDataByNumber<int>(i, CItemCombineTableField.ID);

                List<int> itemDataList = null;
                // Creates the category list the first time the category is seen; later rows append
                // to the same list.
                if (!this.m_ItemCombineType.TryGetValue(dataType, out itemDataList))
                {
                    itemDataList = new List<int>();
                    this.m_ItemCombineType.Add(dataType, itemDataList);
                }

                itemDataList.Add(id);

            }
        }
    }
            
} 
