/*
 * Shows one 16-cell page of the crystal bag (bag index CrystalBagUIController.UIBagEnum) and
 * updates it from client item events while enabled. OnEnable fills the page at once, starts
 * ItemLoad to fill it again a second later, then subscribes; OnDisable unsubscribes. Handlers turn
 * packed slots into bag-local indexes with GetValidBagSlot, ignore slots off this page, and index
 * the cells directly with slot % perPageSize, so cell order follows slot order with no row flip.
 */
using UnityEngine;
using System.Collections;

public class CrystalBagPageController : MonoBehaviour {

    public static readonly int perPageSize = 16;//每页16
    public int page = 0;
    /// <summary>
    /// Filled on first use from active children only, so cells inactive at that moment are never
    /// cached.
    /// </summary>
    private CrystalItemCell[] m_Items = null;
    public UIPageController pageMain;
    public ShopTypes m_ShopType;

    /// <summary>
    /// Page 1 spans bag-local slots 16 to 31.
    /// </summary>
    public int GetStartID()
    {
        return page * perPageSize;
    }

    public int GetEndID()
    {
        return (page + 1) * perPageSize - 1;
    }
    private CrystalItemCell[] GetItemIconSells()
    {
        if (m_Items == null)
            m_Items = gameObject.transform.GetComponentsInChildren<CrystalItemCell>();
        return m_Items;
    }

    void Awake()
    {
    }
    /// <summary>
    /// Fills the page again once the cells' own OnEnable has unlocked them, so the cells past the
    /// bag's size lock.
    /// </summary>
    System.Collections.IEnumerator ItemLoad()
    {
        yield return new WaitForSeconds(1.0f);
        OnItemLoaded();
    }

	void OnEnable(){
        OnItemLoaded();
        StartCoroutine(ItemLoad());
        Singleton<Client>.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(this.OnItemSet);
		Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated( this.OnItemCreated );
		Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted( this.OnItemDeleted );
        Singleton<Client>.Instance.CrystalBagSizeChanged += new Client.OnCrystalBagSizeChanged(this.OnCrystalBagSizeChanged);
        Singleton<Client>.Instance.ItemChanged += new Client.OnItemChanged(OnItemChanged);
	}
    void OnDisable()
    {
        Singleton<Client>.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.CrystalBagSizeChanged -= new Client.OnCrystalBagSizeChanged(this.OnCrystalBagSizeChanged);
        Singleton<Client>.Instance.ItemChanged -= new Client.OnItemChanged(OnItemChanged);
    }
    /// <summary>
    /// Returns the crystal-bag local slot on this page, else INVAILD_SLOT; a slot from another bag
    /// or another page fails.
    /// </summary>
    int GetValidBagSlot(int slot)
    {
        int iBag = InventoryFormula.GetBag(slot);
        if (iBag != CrystalBagUIController.UIBagEnum)
            return CContainer.INVAILD_SLOT;
        int iSlotInBag = InventoryFormula.GetBagSlot(slot);
        if (iSlotInBag < GetStartID() || iSlotInBag > GetEndID())
            return CContainer.INVAILD_SLOT;
        return iSlotInBag;
    }
    //施加变化
    void OnItemCreated(CItem item)
    {
        int slot = GetValidBagSlot(item.m_nSlot);
        if (slot == CContainer.INVAILD_SLOT)
            return;
        CrystalItemCell[] sells = GetItemIconSells();
        // Slot 18 on page 1 lands in cell 2.
        sells[slot % perPageSize].SetItem(item);
    }
    void OnItemDeleted(CItem item, int slot)
    {
        int valid_slot = GetValidBagSlot(slot);
        if (valid_slot == CContainer.INVAILD_SLOT)
            return;
        CrystalItemCell[] sells = GetItemIconSells();
        sells[valid_slot % perPageSize].SetItem(null);
    }
    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        int slot = GetValidBagSlot(item.m_nSlot);
        if (slot == CContainer.INVAILD_SLOT)
            return;
        // Quantity changes only refresh the count on the existing cell.
        ItemCellData[] sells = GetItemIconSells();
        sells[slot % perPageSize].SetItemCount();
    }
    void OnItemSet(CItem item, int src_slot)
    {
        CrystalItemCell[] sells = GetItemIconSells();
        int valid_src_slot = GetValidBagSlot(src_slot);
        if (valid_src_slot != CContainer.INVAILD_SLOT)
        {
            CrystalItemCell cell = sells[valid_src_slot % perPageSize];
            // Clears the source cell only if it still shows this item, so a cell already holding
            // another item stays.
            if (cell.GetItem() != null && cell.GetItem().m_lItemID == item.m_lItemID)
            {
                cell.SetItem(null);
            }
        }
        int valid_dest_slot = GetValidBagSlot(item.m_nSlot);
        if (valid_dest_slot != CContainer.INVAILD_SLOT)
        {
            CrystalItemCell cell = sells[valid_dest_slot % perPageSize];
            cell.SetItem(item);
        }
    }
    void OnItemLoaded()
    {
        RefreshItem();
    }
    void OnCrystalBagSizeChanged()
    {
        // Takes stone_bag_size - 1 as the changed slot; a size of 17 gives slot 16, the first cell
        // of page 1.
        int slot = Client.ClientRole.stone_bag_size - 1;
        //不在该页
        if (slot < GetStartID() || slot > GetEndID())
            return;
        CrystalItemCell[] sells = GetItemIconSells();
        sells[slot % perPageSize].SetItem(null);
        if (null != pageMain)
        {
            // Turning to the current page again makes the page controller redraw it.
            pageMain.SimulatorOnClickTurnPage(page);
        }
    }
    void RefreshItem()
    {
        //首先清空
        CrystalItemCell[] sells = GetItemIconSells();
        foreach (ItemCellData cell in sells)
            cell.Clear();
        CContainer bag = Client.Inventory.GetCrystalBag();
        int id_min = GetStartID();
        int id_max = GetEndID();
        // Slots past capacity keep their cleared cells; capacity 20 on page 1 fills only slots 16
        // to 19.
        int id_limit = Mathf.Min(id_max, bag.GetCapability() - 1);
        for (int i = id_min; i <= id_limit; ++i)
        {
            CItem item = bag.LookItem(i);
            if (null != item)
            {
                // Crystal items get the shop type only here, not in the per-item event handlers.
                item.m_shopType = (int)m_ShopType;
            }
            sells[i % perPageSize].SetItem(item);
        }
    }

    void OnItemChanged(CItem item)
    {
    }
}
