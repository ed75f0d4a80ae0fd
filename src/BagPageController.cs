/*
 * Shows one 16-cell page of the main bag (bag index BagUIController.UIBagEnum) and keeps it in
 * step with client inventory events while enabled. OnEnable finds the UIBagBaseCollector two
 * levels up and subscribes to item and bag-size events and the guide's BagGuide hook. One frame
 * later it fills the page through OnItemLoaded and RefreshItem. Each handler turns a packed slot
 * into a bag-local index with GetValidBagSlot, drops it if it is off this page, and maps it to a
 * cell with getBagSlotPos.
 */
using UnityEngine;
using System.Collections;

public class BagPageController : MonoBehaviour {
    /// <summary>
    /// Cells per page; GetStartID, GetEndID and every cell index depend on it.
    /// </summary>
    public static readonly int perPageSize = 16;//每页16
    public int page = 0;
    /// <summary>
    /// Filled on the first GetItemIconSells call, including inactive children; cells added later
    /// are not picked up.
    /// </summary>
    private ItemCell[] m_Items = null;
    public UIPageController pageMain;
    public ShopTypes m_ShopType;
    public int Page
    {
        get { return page; }
        set
        {
            if(page != value)
            {
                page = value;
            }
        }
    }

    /// <summary>
    /// First bag-local slot on the page; page 2 gives 32, and GetEndID then gives 47.
    /// </summary>
    public int GetStartID()
    {
        return page * perPageSize;
    }

    public int GetEndID()
    {
        return (page + 1) * perPageSize - 1;
    }
    private ItemCell[] GetItemIconSells()
    {
        if (m_Items == null)
        {
            m_Items = gameObject.transform.GetComponentsInChildren<ItemCell>(true);
        }
        return m_Items;
    }
    int itemCount = 0;
    
	void OnEnable(){
        if (mBag == null)
            mBag = gameObject.transform.parent.parent.GetComponent<UIBagBaseCollector>();
        Singleton<Client>.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.BagSizeChanged += new Client.OnBagSizeChanged(this.OnBagSizeChanged);
        Client.GuideMgr.BagGuide += getItemCell;
        StartCoroutine(WaitToLoad());
	}
    IEnumerator WaitToLoad()
    {
        //延迟一帧显示
        yield return 0;
        OnItemLoaded();
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.BagSizeChanged -= new Client.OnBagSizeChanged(this.OnBagSizeChanged);
        Client.GuideMgr.BagGuide -= getItemCell;
    }
    /// <summary>
    /// Returns the bag-local slot when the packed slot belongs to the main bag and falls on this
    /// page, else INVAILD_SLOT; on page 1 only bag slots 16 to 31 pass.
    /// </summary>
    int GetValidBagSlot(int slot){
        int iBag = InventoryFormula.GetBag(slot);
        if(iBag != BagUIController.UIBagEnum)
            return CContainer.INVAILD_SLOT;
        int iSlotInBag = InventoryFormula.GetBagSlot(slot);
        if( iSlotInBag < GetStartID() || iSlotInBag > GetEndID())
            return CContainer.INVAILD_SLOT;
        return iSlotInBag;
    }
    //施加变化
    void OnItemCreated(CItem item){
        item.m_shopType = (int)m_ShopType;
        int slot = GetValidBagSlot(item.m_nSlot);
        if(slot == CContainer.INVAILD_SLOT)
            return;
        ItemCell[] sells = GetItemIconSells();
        sells[getBagSlotPos(slot) % perPageSize].SetItem(item);
    }
    void OnItemDeleted(CItem item, int slot){
        int valid_slot = GetValidBagSlot(slot);
        if(valid_slot == CContainer.INVAILD_SLOT)
            return;
        ItemCell[] sells = GetItemIconSells();
        sells[getBagSlotPos(valid_slot) % perPageSize].SetItem(null);
    }
    void OnItemQuantityChanged(CItem item, int change_quantity){
        item.m_shopType = (int)m_ShopType;
        int slot = GetValidBagSlot(item.m_nSlot);
        if(slot == CContainer.INVAILD_SLOT)
            return;
        ItemCellData[] sells = GetItemIconSells();
        sells[getBagSlotPos(slot) % perPageSize].SetItemCount();
    }
    void OnItemSet(CItem item, int src_slot){
        //to avoid "the object bag is placed in destroyed"
        if(this == null || gameObject == null) 
        {
            return;
        }

        ItemCell[] sells = GetItemIconSells();
        int valid_src_slot = GetValidBagSlot(src_slot);
        if(valid_src_slot != CContainer.INVAILD_SLOT)
        {
            ItemCell cell = sells[getBagSlotPos(valid_src_slot) % perPageSize];
            // Only clears the source cell if it still shows this item, so a cell already showing a
            // different item is left alone.
            if(cell.GetItem() != null && cell.GetItem().m_lItemID == item.m_lItemID)
            {
                cell.SetItem(null);
            }
        }
        int valid_dest_slot = GetValidBagSlot(item.m_nSlot);
        if(valid_dest_slot != CContainer.INVAILD_SLOT)
        {
            ItemCell cell = sells[getBagSlotPos(valid_dest_slot) % perPageSize];
            item.m_shopType = (int)m_ShopType;
            cell.SetItem(item);
        }
    }
    void OnItemLoaded()
    {
        pageMain = this.gameObject.transform.parent.GetComponent<UIPageController>();
        RefreshItem();
    }

    void OnBagSizeChanged(){
        // Treats the last slot of the new size as the changed one; a size of 20 gives slot 19,
        // which is on page 1.
        int slot = Client.ClientRole.inventory_bag_size - 1;
        //不在该页
        if(slot < GetStartID() || slot > GetEndID())
            return;
        ItemCell[] sells = GetItemIconSells();
        sells[getBagSlotPos(slot)% perPageSize].SetItem(null);
        if(null != pageMain)
        {
            // Turns to the same page again so the page controller redraws it.
            pageMain.SimulatorOnClickTurnPage(page);
        }
    }
	void RefreshItem(){
        //首先清空
        ItemCell[] sells = GetItemIconSells();
        foreach(ItemCellData cell in sells)
            cell.Clear();
        CContainer bag = Client.Inventory.GetMainBag();
        int id_min = GetStartID();
        int id_max = GetEndID();
        // Cells past the bag's capacity stay cleared; with capacity 20 on page 1 the loop fills
        // slots 16 to 19 only, and when capacity is at most the start ID nothing is filled.
        int id_limit = Mathf.Min(id_max, bag.GetCapability() - 1);
        for(int i = id_min; i <= id_limit; ++ i)
        {
            CItem item= bag.LookItem(i);
            if (null != item)
            {
                item.m_shopType = (int)m_ShopType;
            }
            sells[getBagSlotPos(i)  % perPageSize].SetItem(item);
        }
    }

    [HideInInspector]
    public UIBagBaseCollector mBag;
    /// <summary>
    /// Maps a bag-local slot to a cell index by reversing row order within its 16-slot page,
    /// assuming four rows of four when there is no collector. Slot 5 (row 1, column 1) gives (3 -
    /// 1) * 4 + 1 = 9; slot 21 adds BagStart 16 for 25, which callers reduce back to 9 with %
    /// perPageSize. With a collector, Row * Column must equal perPageSize for each cell to be used
    /// once.
    /// </summary>
    private int getBagSlotPos(int slot)
    {
        int BagStart = slot - slot % perPageSize;
        int BagID = slot % perPageSize;
        if (mBag == null)
            return (3 - BagID / 4) * 4 + BagID % 4 + BagStart;
        return (mBag.Row - 1 - BagID / mBag.Column) * mBag.Column + BagID % mBag.Column + BagStart;
    }

    private GameObject curPageObj = null;
    public void getItemCell(long itemID)
    {
        ItemCell[] sells = GetItemIconSells();
        foreach (ItemCell cell in sells)
        {
            CItem item = cell.GetItem();
            if (item != null && item.m_lItemID == itemID)
            {
                // Simulates a tap by sending OnClick to the first cell whose item has this ID;
                // nothing happens when no cell matches.
                cell.gameObject.SendMessage("OnClick", cell.gameObject);
                break;
            }
        }
    }
}
