/*
 * Bag controller for the gem change screen. Its cells are GemChangeItemCell, and its items are the
 * non-empty gem bag entries whose Gem table Type is among the types GemChangeManager reports as
 * changeable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GemChangeBagController : EquipBaseBagController
{
    protected override Type GetItemCellComponentType()
    {
        return typeof(GemChangeItemCell);
    }

    private List<CItem> GetGemList()
    {
        List<int> gemTypes = GemChangeManager.GetGemTypesCanChange();
        List<CItem> gemList = new List<CItem>();
        CContainer container = Client.Inventory.GetGemBag();
        for (int i = 0; i < container.Items.Count; i++)
        {
            // Empty slots are skipped before their id is looked up.
            if (container.Items[i] == null)
                continue;
            CItem item = container.Items[i] as CItem;
            int gemType = CDataMgr.Gem.GetData<int>(item.GetID(), CGemTableField.Type);
            if (gemTypes.Contains(gemType))
                gemList.Add(item);
        }
        return gemList;
    }

    protected override List<CItem> GetAllNeedItemFromBag()
    {
        return GetGemList();
    }
}
