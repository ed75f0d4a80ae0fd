/*
 * Gives the base bag controller the mercenary items and cell type it shows. Both overrides read
 * static fields that must be set before this component is added, as MercenaryBagUIController does.
 */
using System;
using System.Collections.Generic;

public class MercenaryBagController : EquipBaseBagController
{
    public static List<int> functionList;
    public static int bagID;
    protected override List<CItem> GetAllNeedItemFromBag()
    {
        // Needs at least one function ID; the items of each further ID are merged in with
        // ItemListCombine.
        List<CItem> list = Client.Inventory.GetMainBag().GetItemListByFunction(functionList[0]);
        if (functionList.Count > 1)
        {
            for (int i = 1; i < functionList.Count; i++)
            {
                list = EquipBaseBagController.ItemListCombine(list, Client.Inventory.GetMainBag().GetItemListByFunction(functionList[i]));
            }
        }
        return list;
    }
    protected override Type GetItemCellComponentType()
    {
        // The hire list shows mercenary cells; every other bag ID gets skill cells.
        if (bagID == (int)EquipTable.EBagTypeNew.HireList)
        {
            return typeof(MercenaryItemCell);
        }
        return typeof(MercenarySkillItemCell);
    }
}
