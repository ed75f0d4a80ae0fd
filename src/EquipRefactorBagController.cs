using System.Collections.Generic;
using System;

/// <summary>
/// Lists the equipment that can be reforged: the equipment (quality 3 or over) worn, worn by the
/// current mercenaries and in the main bag whose quality and prefix level the reforge table has a
/// row for.
/// </summary>
public class EquipRefactorBagController : EquipBaseBagController
{
    public static List<CItem> GetCanRefactorItemsFromBag()
    {
        List<CItem> items = Client.Inventory.GetEquipBag().GetEquipByQuality(3);
        foreach (CContainer con in Client.Inventory.GetCurrentMercenaryBag())
        {
            items = ItemListCombine(items, con.GetEquipByQuality(3));
        }
        items = ItemListCombine(items, Client.Inventory.GetMainBag().GetEquipByQuality(3));

        WDBData data = CDataMgr.EquipRefactor;
        return items.FindAll(delegate(CItem item)
        {
            CEquipItem equip = item as CEquipItem;
            if (equip == null)
            {
                return false;
            }
            for (int i = 0; i < data.GetRecordCount(); ++i)
            {
                if ((int)data.GetDataByNumber(i, WDB_EquipRefactor.Quality) == equip.GetQuality()
                    && (int)data.GetDataByNumber(i, WDB_EquipRefactor.PrefixLevel) == equip.GetPrefixLevel())
                {
                    return true;
                }
            }
            return false;
        });
    }

    protected override List<CItem> GetAllNeedItemFromBag()
    {
        return GetCanRefactorItemsFromBag();
    }

    protected override Type GetItemCellComponentType()
    {
        return typeof(EquipRefactorItemCell);
    }
}
