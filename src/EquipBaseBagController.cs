/*
 * Builds a static list of quality-3 equipment, equip-bag items first and then main-bag items,
 * records the item cell type, and asks the client to redraw the equipment UI. This runs on Awake
 * and again on each inventory change while the component is enabled, so readers of Equips and
 * CellType always see the latest refresh.
 */
using System.Collections.Generic;
using System;

public class EquipBaseBagController : BaseBag
{
    public static List<CItem> Equips = null;
    public static Type CellType;
    protected override Type GetRowCellComponentType()
    {
        return typeof(EquipBaseRowCell);
    }
    protected virtual Type GetItemCellComponentType()
    {
        return typeof(EquipBaseItemCell);
    }
    protected virtual List<CItem> GetAllNeedItemFromBag()
    {
        List<CItem> ItemList_1 = Client.Inventory.GetEquipBag().GetEquipByQuality(3);
        List<CItem> ItemList_2 = Client.Inventory.GetMainBag().GetEquipByQuality(3);
        for (int i = 0; i < ItemList_2.Count; ++i)
            ItemList_1.Add(ItemList_2[i]);

        return ItemList_1;
    }

    void Awake()
    {
        BagBackground ThisUI = this.GetComponent<BagBackground>();
        ThisUI.OpenBackGround();

        RefreshEquips();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += RefreshEquips;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshEquips;
    }

    private void RefreshEquips()
    {
        Equips = GetAllNeedItemFromBag();
        CellType = GetItemCellComponentType();

        Client.DoEquipUIRefresh();
    }

    /// <summary>
    /// Appends src to dir in place and returns dir. A null dir becomes a new list, and a null src
    /// leaves dir unchanged.
    /// </summary>
    public static List<CItem> ItemListCombine(List<CItem> dir, List<CItem> src)
    {
        if(dir == null)
            dir = new List<CItem>();
        if (src == null)
            return dir;
        for (int i = 0; i < src.Count; ++i)
        {
            dir.Add(src[i]);
        }
        return dir;
    }
}
