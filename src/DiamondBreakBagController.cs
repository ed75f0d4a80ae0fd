/*
 * Bag view for the gem-break screen that lists only gems whose type is marked as breakable in the
 * Ring_Change table. The base bag controller obtains its items through GetAllNeedItemFromBag and
 * builds cells of type DiamondBreakItemCell.
 */
using net_protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiamondBreakBagController : EquipBaseBagController
{
    protected override Type GetItemCellComponentType()
    {
        return typeof(DiamondBreakItemCell);
    }

    private List<CItem> GetGemList()
    {
        // The allowed types are read from the table again on every call.
        List<int> gemTypes = GetGemTypesCanChange();
        List<CItem> onlyCanChanableItems = new List<CItem>();
        CContainer gemBag = Client.Inventory.GetGemBag();
        for (int i = 0; i < gemBag.Items.Count; i++)
        {
            // Empty bag slots are skipped.
            if (gemBag.Items[i] == null) continue;
            CItem el = gemBag.Items[i] as CItem;
            // The gem's type is looked up in the Gem table by the item's id.
            int gemType = CDataMgr.Gem.GetData<int>(el.GetID(), CGemTableField.Type);
            if (gemTypes.Contains(gemType))
            {
                onlyCanChanableItems.Add(el);
            }
        }
        return onlyCanChanableItems;
    }

    /// <summary>
    /// 获取钻石里可以放入精华的钻石类型
    /// 常量表Ring_Change.Change为1的都可以放入
    /// </summary>
    /// <returns></returns>
    public List<int> GetGemTypesCanChange()
    {
        List<int> tIds = new List<int>();
        // Only rows whose Change column is exactly 1 contribute their ID. Rows returned as null
        // are skipped.
        int cnt = CDataMgr.Ring_Change.GetRecordCount();
        for (int i = 0; i < cnt; i++)
        {
            WDBSheetLine data = CDataMgr.Ring_Change.GetDataByNumber(i);
            if (data != null)
            {
                int isChange = data.GetData<int>(WDB_Ring_Change.Change);
                if (isChange == 1)
                {
                    tIds.Add(data.GetData<int>(WDB_Ring_Change.ID));
                }
            }
        }
        // Duplicate IDs in the table would appear twice. That is harmless, because callers only
        // use Contains.
        return tIds;
    }

    protected override List<CItem> GetAllNeedItemFromBag()
    {
        return GetGemList();
    }
}
