/*
 * Shows one 16-cell page of the gem bag (bag index GemBagUIController.UIBagEnum) and keeps it
 * current from client item events while enabled. OnEnable finds the UIBagBaseCollector two levels
 * up, fills the page at once through OnItemLoaded and RefreshItem, then subscribes; OnDisable
 * unsubscribes. Handlers map a packed slot to a bag-local index with GetValidBagSlot, skip slots
 * off this page, and place items with getBagSlotPos, which flips row order, before indexing the
 * cells modulo perPageSize.
 */
using UnityEngine;

public class GemBagPageController : MonoBehaviour {

    public static readonly int perPageSize = 16;//每页16
    public int page = 0;
    private GemItemCell[] m_Items = null;
    public UIPageController pageMain;
    /// <summary>
    /// Stamped on gem items handled here, including created items on other pages.
    /// </summary>
    public ShopTypes m_ShopType = ShopTypes.ST_Diamond;
    /// <summary>
    /// Setting Page does not redraw the cells; only RefreshItem does.
    /// </summary>
    public int Page
    {
        get { return page; }
        set
        {
            if (page != value)
            {
                page = value;
            }
        }
    }

    public int GetStartID()
    {
        return page * perPageSize;
    }

    public int GetEndID()
    {
        return (page + 1) * perPageSize - 1;
    }
    private GemItemCell[] GetItemIconSells()
    {
        if (m_Items == null)
            m_Items = gameObject.transform.GetComponentsInChildren<GemItemCell>(true);
        return m_Items;
    }
    int itemCount = 0;
    private GameObject curPageObj = null;
    
	void OnEnable(){
        if (mBag == null)
            mBag = gameObject.transform.parent.parent.GetComponent<UIBagBaseCollector>();
        OnItemLoaded();
        Singleton<Client>.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.GemBagSizeChanged += new Client.OnGemBagSizeChanged(this.OnGemBagSizeChanged);
    }
    
    void OnDisable(){
        Singleton<Client>.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(this.OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.GemBagSizeChanged -= new Client.OnGemBagSizeChanged(this.OnGemBagSizeChanged);
	}
    /// <summary>
    /// Page 0 accepts gem-bag local slots 0 to 15; any other bag or page yields INVAILD_SLOT.
    /// </summary>
    int GetValidBagSlot(int slot){
        int iBag = InventoryFormula.GetBag(slot);
        if (iBag != GemBagUIController.UIBagEnum)
            return CContainer.INVAILD_SLOT;
        int iSlotInBag = InventoryFormula.GetBagSlot(slot);
        if (iSlotInBag < GetStartID() || iSlotInBag > GetEndID())
            return CContainer.INVAILD_SLOT;
        return iSlotInBag;
    }
    //施加变化
    void OnItemCreated(CItem item){
        // Stamped before the page check, so created items on other pages get it too.
        item.m_shopType = (int)m_ShopType;
        int slot = GetValidBagSlot(item.m_nSlot);
        if(slot == CContainer.INVAILD_SLOT)
            return;
        GemItemCell[] sells = GetItemIconSells();
        sells[getBagSlotPos(slot) % perPageSize].SetItem(item);
    }
    void OnItemDeleted(CItem item, int slot){
        int valid_slot = GetValidBagSlot(slot);
        if(valid_slot == CContainer.INVAILD_SLOT)
            return;
        GemItemCell[] sells = GetItemIconSells();
        sells[getBagSlotPos(valid_slot) % perPageSize].SetItem(null);
    }
    void OnItemQuantityChanged(CItem item, int change_quantity){
        item.m_shopType = (int)m_ShopType;
        int slot = GetValidBagSlot(item.m_nSlot);
        if (slot == CContainer.INVAILD_SLOT)
            return;
        ItemCellData[] sells = GetItemIconSells();
        sells[getBagSlotPos(slot) % perPageSize].SetItemCount();
    }
    void OnItemSet(CItem item, int src_slot){
        GemItemCell[] sells = GetItemIconSells();
        int valid_src_slot = GetValidBagSlot(src_slot);
        if(valid_src_slot != CContainer.INVAILD_SLOT)
        {
            GemItemCell cell = sells[getBagSlotPos(valid_src_slot) % perPageSize];
            // Only clears the source cell when it still shows the moved item.
            if(cell.GetItem() != null && cell.GetItem().m_lItemID == item.m_lItemID)
            {
                cell.SetItem(null);
            }
        }
        int valid_dest_slot = GetValidBagSlot(item.m_nSlot);
        if(valid_dest_slot != CContainer.INVAILD_SLOT)
        {
            GemItemCell cell = sells[getBagSlotPos(valid_dest_slot) % perPageSize];
            item.m_shopType = (int)m_ShopType;
            cell.SetItem(item);
        }
    }
    void OnItemLoaded()
    {
        // pageMain is read again from the parent on every enable, replacing any inspector value.
        pageMain = this.gameObject.transform.parent.GetComponent<UIPageController>();
        RefreshItem();
    }

    void OnGemBagSizeChanged(){
        // The second value from GetGemBagSpace, minus one, is the slot cleared below; a value of
        // 20 gives slot 19 on page 1.
        int iSize = 0, iDelete = 0;
        Client.Inventory.GetGemBagSpace(out iSize, out iDelete);
        int slot = iDelete - 1;
        //不在该页
        if (slot < GetStartID() || slot > GetEndID())
            return;
        GemItemCell[] sells = GetItemIconSells();
        // Only this cell is cleared; the page is not redrawn.
        sells[getBagSlotPos(slot) % perPageSize].SetItem(null);
    }
	void RefreshItem(){
        //首先清空
        GemItemCell[] sells = GetItemIconSells();
        foreach(ItemCellData cell in sells)
            cell.Clear();
        CContainer bag = Client.Inventory.GetGemBag();
        int id_min = GetStartID();
        int id_max = GetEndID();
        // With capacity 20 on page 1 only slots 16 to 19 get items; the rest stay cleared.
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
    /// Reverses row order within a page; with no collector it assumes 4 by 4, so slot 0 maps to
    /// cell 12 and slot 15 to cell 3. With a collector, Row * Column must equal perPageSize for
    /// each cell of a page to be used once.
    /// </summary>
    private int getBagSlotPos(int slot)
    {
        int BagStart = slot - slot % perPageSize;
        int BagID = slot % perPageSize;
        if (mBag == null)
            return (3 - BagID / 4) * 4 + BagID % 4 + BagStart;
        return (mBag.Row - 1 - BagID / mBag.Column) * mBag.Column + BagID % mBag.Column + BagStart;
    }
}
