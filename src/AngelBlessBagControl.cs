/*
 * Shows one page of the god-power (angel) bag in a fixed set of cells and keeps it in step with
 * inventory events from Client.Instance. Each cell maps to one bag slot of the current page, where
 * `page * perPageSize` is the first slot, so an incoming slot becomes a cell with `slot %
 * perPageSize`. OnEnable draws the page first and then subscribes to the events, and OnDisable
 * removes the same handlers. There are two ways to draw the page: RefreshItem shows the bag slots
 * in order, while OnChangeKindPower lists only the items that match the selected fusion recipe.
 * Before any item is shown, the code copies IsInBag onto the item's mutable data, because the cell
 * reads that flag when it shows it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class AngelBlessBagControl : MonoBehaviour {
	/// <summary>
	/// Number of cells on one page. The cell array is indexed with `% perPageSize`, so it is
	/// expected to hold this many cells.
	/// </summary>
	public static readonly int perPageSize = 16;
    public static readonly int UIBagEnum = InventoryFormula.BAG_GODPOWER;       // 天使赐福特一派.

	/// <summary>
	/// Zero-based page number. GetStartID and GetEndID are derived from it, and so is every range
	/// check in this class.
	/// </summary>
	public int page = 0;
	/// <summary>
	/// Cells of the page in slot order. Cell k shows bag slot GetStartID()+k.
	/// </summary>
	public AngelBlessItemCell[] m_Items;
	/// <summary>
	/// Copied into GodGold_Mutable.InBag of every item this control shows.
	/// AngelBlessItemCell.SetItem needs it to decide the red tip.
	/// </summary>
	public bool IsInBag = false;

   
	/// <summary>
	/// Cells are initialised here rather than waiting for their own Awake, so their lock and label
	/// state is set before the first refresh.
	/// </summary>
	void Awake()
    {    
		foreach (AngelBlessItemCell item in m_Items)
			item.Awake();         
    }


    /// <summary>
    /// 取首位索引.
    /// </summary>
    /// <returns></returns>
    public int GetStartID()
    {
        // For example, page 1 starts at slot 16.
        return page * perPageSize;
    }

    /// <summary>
    /// 取末位索引.
    /// </summary>
    /// <returns></returns>
    public int GetEndID()
    {
        // Inclusive upper bound. On page 1 this is 31, so a page covers 16 slots.
        return (page + 1) * perPageSize - 1; 
    }


    private AngelBlessItemCell[] GetItemIconSells()
    {
        return m_Items;
    }

    #region 事件处理.
    void OnEnable()
    {
        OnItemLoaded();
        Client.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Client.Instance.ItemSet += new Client.OnItemSet(OnItemSet);
        Client.Instance.ItemCreated += new Client.OnItemCreated(OnItemCreated);
        Client.Instance.ItemDeleted += new Client.OnItemDeleted(OnItemDeleted);
        Client.Instance.AngelBagSizeChanged += new Client.OnAngelBagSizeChanged(OnAngelBagSizeChanged);	// 天使背包开启扩张.
		Client.Instance.ItemDataChanged += new Client.OnItemDataChanged(OnItemDataChanged);		        // 天使数据改变.
        Client.Instance.FusionMoveRefreshBag += OnBagRefresh;
        Client.Instance.FusionBagKindPower += OnChangeKindPower;
	}

    void OnDisable()
    {
        Client.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Client.Instance.ItemSet -= new Client.OnItemSet(OnItemSet);
        Client.Instance.ItemCreated -= new Client.OnItemCreated(OnItemCreated);
        Client.Instance.ItemDeleted -= new Client.OnItemDeleted(OnItemDeleted);
        Client.Instance.AngelBagSizeChanged -= new Client.OnAngelBagSizeChanged(OnAngelBagSizeChanged);	// 天使背包开启扩张.
        Client.Instance.ItemDataChanged -= new Client.OnItemDataChanged(OnItemDataChanged);		        // 天使数据改变.
        Client.Instance.FusionMoveRefreshBag -= OnBagRefresh;
        Client.Instance.FusionBagKindPower -= OnChangeKindPower;
    }

	/// <summary>
	/// 背包变化处理.
	/// </summary>
	private void OnBagRefresh( int bagIndex, int fusionIndex, CItem cItem, bool isLeft)
    {
		foreach( AngelBlessItemCell cell in this.m_Items)
        {
            
			// With isLeft set, only the cell whose Index equals fusionIndex gets the item.
			// Otherwise the cell at bagIndex is emptied and the cell at fusionIndex is filled.
			// Cells are matched by their Index value, not by their position in the array.
			if( true == isLeft)
            {
				if( cell.Index == fusionIndex)
                {
					cell.SetItem( cItem);
				} // if.
			} else
            {
                if (cell.Index == bagIndex)
                {
                    cell.Clear();
                } // if.
                if (cell.Index == fusionIndex)
                {
                    cell.SetItem(cItem);
                } // if.
			} // else.
		} // foreach.
	} // OnBagRefresh.

    /// <summary>
    /// 格子索引
    /// 因为天使格子是两页，所以要计算下当前的格子位置和配置的背包格子位置
    /// </summary>
    /// <returns></returns>
    int GetGodPowerItemBagSlot(int slot)
    {
        // Splits an encoded inventory slot into its bag and its slot inside that bag. The function
        // returns the in-bag slot only when it belongs to the god-power bag and lies on the
        // current page; otherwise it returns INVAILD_SLOT. Example: on page 1, in-bag slot 20 is
        // returned and the caller maps it to cell 20 % 16 = 4.
        int bag = InventoryFormula.GetBag(slot);        // 取包ID.        
        if (bag == UIBagEnum)
        {
            int bagslot = InventoryFormula.GetBagSlot(slot);
            if (bagslot >= GetStartID() && bagslot <= GetEndID())
            {
                return bagslot;
            }
        }
        return CContainer.INVAILD_SLOT;
    }
    void OnItemCreated(CItem item)
    {
        int slot = GetGodPowerItemBagSlot(item.m_nSlot);
        if (slot != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell[] cells = GetItemIconSells();
            if (null != item.GodGold_Mutable)
            {
                // InBag must be set before SetItem, because SetItem reads it for the red tip.
                item.GodGold_Mutable.InBag = IsInBag;
            }
            cells[slot % perPageSize].SetItem(item);
        }
    }


    void OnItemDeleted(CItem item, int slot)
    {
        int pos = GetGodPowerItemBagSlot(slot);
        if (pos != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell[] cells = GetItemIconSells();
            cells[pos % perPageSize].SetItem(null);
        }
    }

    /// <summary>
    /// 物品数值变化
    /// </summary>
    /// <param name="item"></param>
    void OnItemDataChanged(CItem item)
    {
		CItem need_item = null;
		// The incoming item carries only the new data. The stored copy with the same item ID is
		// updated, and that copy is the one displayed.
		Client.ItemCollector.FindItem( item.m_lItemID, out need_item);
		need_item.UpdateData( item.m_sData);
        int slot = GetGodPowerItemBagSlot(item.m_nSlot);
        if (slot != CContainer.INVAILD_SLOT)
        {
            if (need_item.GodGold_Mutable != null)
            {
                need_item.GodGold_Mutable.InBag = IsInBag;
            }
            AngelBlessItemCell[] cells = GetItemIconSells();
            cells[slot % perPageSize].SetItem(need_item);
        }
    }

    /// <summary>
    /// 处理道具数量更新.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="change_quantity"></param>
    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
    } // OnItemQuantityChanged

    /// <summary>
    /// 道具重置处理.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="src_slot"></param>
    void OnItemSet(CItem item, int src_slot)
    {
        // 取道具栏位引用.
        AngelBlessItemCell[] cells = GetItemIconSells();

        // 清除源位置.
        int slot = GetGodPowerItemBagSlot(src_slot);
        // The source cell is cleared only if it still holds this item's ID, so a cell that already
        // shows a different item is left as it is.
        if (slot != CContainer.INVAILD_SLOT)
        {
            AngelBlessItemCell cell = cells[slot % perPageSize];
            if (cell.GetItem() != null && cell.GetItem().m_lItemID == item.m_lItemID)
            {
                cell.SetItem(null);
            } // if.            
        } // if.

        // 更新目的位置.
        int dest_slot = GetGodPowerItemBagSlot(item.m_nSlot);
        if (dest_slot != CContainer.INVAILD_SLOT)
        {
            if( item.GodGold_Mutable != null)
            {
                item.GodGold_Mutable.InBag = IsInBag;
            }
            AngelBlessItemCell cell = cells[dest_slot % perPageSize];
            cell.SetItem(item);
        } // if.
    } // OnItemSet

    /// <summary>
    /// 道具载入.
    /// </summary>
    void OnItemLoaded()
    {
        if (Client.AngelMgr != null)
        {
            // In fusion mode the page shows the filtered recipe list for the selected fusion ID
            // instead of the plain bag contents.
            if (Client.AngelMgr.AngelType == AngelType.FusionEnum)
            {
                this.OnChangeKindPower(Client.AngelMgr.SelectFusionID);
                return;
            }
        }
        RefreshItem();
    } // OnItemLoaded

    /// <summary>
    /// 处理背包数量.
    /// </summary>
    void OnAngelBagSizeChanged()
    {   
        // The newest opened slot is the last index of the enlarged bag. Example: with a size of
        // 17, index 16 falls on page 1, cell 0. SetItem(null) unlocks that cell as an empty slot.
        int index = Client.ClientRole.godpower_bag_size - 1;
        if (index >= GetStartID() && index <= GetEndID())
        {
            AngelBlessItemCell[] cells = GetItemIconSells();
            cells[index % perPageSize].SetItem(null);
        }
    }
    #endregion

    #region 显示列表.
    // 刷新道具列表.
    void RefreshItem()
    {
        // 更新道具数据.
        if (Client.Inventory == null)
            return;

        // 清除临时区.
        AngelBlessItemCell[] cells = GetItemIconSells();
        // Every cell is first locked and given its encoded slot. Cells past the bag capacity stay
        // locked, because the fill loop below stops at capacity-1.
        int index = 0;
        foreach (AngelBlessItemCell cell in cells)
        {
            cell.Lock();
            cell.SetSlot(InventoryFormula.MakeSlot(InventoryFormula.BAG_GODPOWER,GetStartID()+index));            
            index++;
        }

        CContainer angle_bag = Client.Inventory.GetAngleBag();
        if (angle_bag == null)
            return;

        // 取出页数据.
        int s = GetStartID();
        int e = GetEndID();
        // The loop stops at whichever comes first, the end of the page or the last slot of the
        // bag. Example: with capacity 20 on page 1, slots 16–19 are filled and cells 4–15 stay
        // locked. An empty slot inside the capacity gets SetItem(null), which shows it as open.
        for (int i = s, item_count = Math.Min(e, angle_bag.GetCapability() - 1 ); i <= item_count; i++)
        {
			CItem item = angle_bag.LookItem( i);
            if( null != item && null != item.GodGold_Mutable)
            {
                item.GodGold_Mutable.InBag = IsInBag;
            }
            cells[i % perPageSize].SetItem(item);
        }
    }
    #endregion

    // 天使列表.
    private void OnChangeKindPower(int selectID)
    {
        // The recipe table gives two further item IDs for the selected fusion ID. Bag items with
        // any of these three IDs make up the fusion list.
        int frontID = CDataMgr.GodCraft.GetData<int>(selectID, WDB_GodCraft.Eff_1_1);
        int behindID = CDataMgr.GodCraft.GetData<int>(selectID, WDB_GodCraft.Eff_1_2);

        int iStart = page * perPageSize;

        // 更新道具数据.
        if (Client.Inventory == null)
        {
            return;
        }

        AngelBlessItemCell[] cells = GetItemIconSells();
        int index = 0;
        foreach (AngelBlessItemCell cell in cells)
        {
            cell.Lock();
            cell.SetSlot(InventoryFormula.MakeSlot(InventoryFormula.BAG_GODPOWER, GetStartID() + index));
            index++;
        }

        CContainer angle_bag = Client.Inventory.GetAngleBag();
        if (angle_bag == null)
            return;

        if (Client.AngelMgr != null)
        {
            // The list is rebuilt from scratch on each call, in the order the items appear in
            // angle_bag.Items.
            Client.AngelMgr.ItemLists = new System.Collections.Generic.List<CItem>();
        }

        if (angle_bag.Items != null)
        {
            for (int h = 0; h < angle_bag.Items.Count; h++)
            {
                CItem item = angle_bag.Items[h] as CItem;
                if (item == null)
                {
                    continue;
                }

                if (item.GetID() == frontID || item.GetID() == behindID || item.GetID() == selectID)
                {
                    Client.AngelMgr.ItemLists.Add(item);
                }
            }
        }

        int s = GetStartID();
        int e = GetEndID();

        int itemEnd = Math.Min(e, angle_bag.GetCapability() - 1);
        for (int i = s, item_count = itemEnd; i <= item_count; i++)
        {
            CItem item = angle_bag.LookItem(i);
            if (item != null && null != item.GodGold_Mutable)
            {
                item.GodGold_Mutable.InBag = IsInBag;
            }

            // iStart starts at s and rises together with i, so in either branch every cell of the
            // page range ends up empty here. ViewFusionPower then fills cells from the list.
            if (Client.AngelMgr.ItemLists.Count == 0)
            {
                cells[i % perPageSize].SetItem(null);
            }
            else
            {
                cells[iStart % perPageSize].SetItem(item);
                iStart++;
                cells[i % perPageSize].SetItem(null);
            }
        }

        ViewFusionPower(s, itemEnd, Client.AngelMgr.ItemLists, cells);

    }

    private void ViewFusionPower(int start, int itemEnd, List<CItem> itemLists, AngelBlessItemCell[] datas)
    {
        // The list is drawn only when it holds more than `start` entries and no more than itemEnd.
        // Entry start+i goes to cell i. Items whose server IDs are recorded as the current front
        // or behind fusion material leave their cell empty. Example: on page 0 with 3 list
        // entries, cells 0–2 are drawn.
        if (start == page * perPageSize && itemLists.Count <= itemEnd && itemLists.Count > start)
        {
            for (int i = 0; i < (itemLists.Count - page * perPageSize); i++)
            {
                if (Client.AngelMgr != null)
                {
                    if (Client.AngelMgr.FusionBehindServerID == itemLists[start + i].m_lItemID)
                    {
                        datas[i % perPageSize].SetItem(null);
                        continue;
                    }

                    if (Client.AngelMgr.FusionFrontServerID == itemLists[start + i].m_lItemID)
                    {
                        datas[i % perPageSize].SetItem(null);
                        continue;
                    }

                    datas[i % perPageSize].SetItem(itemLists[start + i]);
                }
            }
        }
    }
} // class AngelBlessBagControl
