/*
 * Builds two lookup tables from the item-combine config sheets when constructed. InitType groups
 * the row IDs of the combine-type sheet by their category value, keeping only categories that fit
 * the current gem and orange UI flags. InitCombineData then walks those IDs and stores, for each
 * ID, the combine rows whose Type column equals it. InitCombineData reads the first table, so it
 * must run after InitType. The getters read the stored tables and return null for keys that are
 * absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemCombineManager
{
    /// <summary>
    /// Maps a category value from the type sheet to the sheet row IDs in that category, in sheet
    /// order.
    /// </summary>
    private Dictionary<int, List<int>> m_ItemCombineTypeMap = new Dictionary<int, List<int>>();

    /// <summary>
    /// Keyed by type-sheet row ID, not by category; each value is the filtered recipe list built by
    /// GetCombineDataListByType.
    /// </summary>
    private Dictionary<int, List<ItemCombineData>> m_ItemCombineDataMap = new Dictionary<int, List<ItemCombineData>>();

    public ItemCombineManager()
    {
        // The type table must be filled first, since InitCombineData iterates over its values.
        this.InitType(false);
        this.InitCombineData();
    }

    public void InitCombineData()
    {
        m_ItemCombineDataMap.Clear();
        foreach(List<int> ids in m_ItemCombineTypeMap.Values)
        {
            for(int i = 0; i < ids.Count; i++)
            {
                List<ItemCombineData> list = GetCombineDataListByType(ids[i]);
                // Each ID must be unique across all categories, because Add throws on a repeated
                // key; the Clear above lets the method be rerun without that clash.
                m_ItemCombineDataMap.Add(ids[i], list);
            }
        }
    }

    private List<ItemCombineData> GetCombineDataListByType(int type)
    {
        List<ItemCombineData> datas = new List<ItemCombineData>();
        WDBData itemComineData = CDataMgr.ItemCombine;
        int count = itemComineData.GetRecordCount();
        bool hasItemData = false;
        for(int i = 0; i < count; i++)
        {
            int getType = itemComineData.GetDataByNumber<int>(i, CItemCombineTableField.Type);
            if(type == getType)
            {
                int downId = itemComineData.GetDataByNumber<int>(i, CItemCombineTableField.DownItemId);
                // Rows without a positive DownItemId are skipped entirely.
                if(downId > 0)
                {
                    ItemCombineData data = new ItemCombineData(itemComineData.GetDataByNumber(i));
                    int itemCount = data.GetItemCount();
                    // Non-gem rows are kept whatever their count; a gem row is kept here only when
                    // its count is positive.
                    if(itemCount > 0 || !data.IsGem)
                    {
                        datas.Add(data);
                        hasItemData = true;
                    }
                    else
                    {
                        // A zero-count gem row is kept only as the first entry, so a type whose
                        // gem rows are all empty still yields a one-row list.
                        if(datas.Count == 0)
                        {
                            datas.Add(data);
                        }
                    }
                }
            }
        }
        // A zero-count gem placeholder in the first entry is dropped when a stocked row follows it. For example, a gem row with
        // count 0, then a row with count 3, leaves only the second row. A list holding only a
        // zero-count gem row is returned as it is.
        if(hasItemData)
        {
            ItemCombineData testData = datas[0];
            int itemCount = testData.GetItemCount();
            if(testData.IsGem && itemCount == 0 && datas.Count > 1)
            {
                datas.RemoveAt(0);
            }
        }
        return datas;
    }

    private void InitType(bool isGem = false)
    {
        m_ItemCombineTypeMap.Clear();
        WDBData itemCombineTypeData = CDataMgr.ItemCombineType;
        int count = itemCombineTypeData.GetRecordCount();
        for(int i = 0; i < count; i++)
        {
            int type = itemCombineTypeData.GetDataByNumber<int>(i, CItemCombineTypeField.Type);
            // Gem UI keeps only category 1 and other UIs drop it; orange UI keeps only 3 to 5 and
            // other UIs drop them. With neither flag set, categories such as 2 or 6 pass; with
            // both set nothing passes, since 1 lies outside 3 to 5.
            if(EquipCombineUIController.IsInGemUI && (type != 1))
            {
                continue;
            }
            if(!EquipCombineUIController.IsInGemUI && (type == 1))
            {
                continue;
            }
            if(EquipCombineUIController.IsInOrangeUI && (type < 3 || type > 5))
            {
                continue;
            }
            if(!EquipCombineUIController.IsInOrangeUI && (type >= 3 && type <= 5))
            {
                continue;
            }
            int id = itemCombineTypeData.GetDataByNumber<int>(i, CItemCombineTypeField.ID);
            List<int> list = null;
            // Rows that share a category append to one list, which keeps sheet order.
            if(m_ItemCombineTypeMap.TryGetValue(type, out list))
            {
                list.Add(id);
            }
            else
            {
                list = new List<int>();
                list.Add(id);
                m_ItemCombineTypeMap.Add(type, list);
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself, or null when the ID was never built; changes made to the
    /// returned list change the table.
    /// </summary>
    public List<ItemCombineData> GetItemListByType(int type)
    {
        List<ItemCombineData> datas;
        m_ItemCombineDataMap.TryGetValue(type, out datas);
        return datas;
    }

    public List<int> GetCombineTypeList(int type)
    {
        List<int> datas;
        m_ItemCombineTypeMap.TryGetValue(type, out datas);
        return datas;
    }

    /// <summary>
    /// Returns a fresh list of the categories present, in dictionary enumeration order; changing it
    /// leaves the table untouched.
    /// </summary>
    public List<int> GetItemTypeList()
    {
        List<int> list = new List<int>();
        foreach(int type in m_ItemCombineTypeMap.Keys)
        {
            list.Add(type);
        }
        return list;
    }

    public string GetCombineTypeName(int type)
    {
        List<int> datas;
        if(!m_ItemCombineTypeMap.TryGetValue(type, out datas))
        {
            return null;
        }
        // Returns the first non-empty TypeExplain among the category's IDs in sheet order, or null
        // when none has one or the category is unknown.
        for(int i = 0; i < datas.Count; i++)
        {
            string name = CDataMgr.ItemCombineType.GetData<string>(datas[i], CItemCombineTypeField.TypeExplain);
            if(!string.IsNullOrEmpty(name))
            {
                return name;
            }
        }
        return null;
    }
}
