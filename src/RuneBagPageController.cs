/*
 * Keeps one page of rune bag cells in step with the client's inventory. Page p covers bag slots
 * p*perPageSize to (p+1)*perPageSize-1, and each slot maps to cell slot % perPageSize. On enable
 * it rebuilds every cell from the rune bag: at once if a BundleManagerObj exists, otherwise after
 * 0.1 s. It also subscribes to the client's item and bag-size events, which OnDisable removes.
 * Each handler converts the global slot to a bag slot and updates only a cell on this page.
 */
using UnityEngine;
using System.Collections;

public class RuneBagPageController : MonoBehaviour
{
	public int page;
	public RuneItemCell[] ItemCells;
	public UIPageController pageMain;

	public int perPageSize = 9;
	/// <summary>
	/// With perPageSize 9, page 2 starts at slot 18 and GetEndID gives 26.
	/// </summary>
	public int GetStartID()
	{
		return page*perPageSize;
	}
	
	public int GetEndID()
	{
		return (page+1)*perPageSize-1;
	}

	IEnumerator LateRefreshItem()
	{
		yield return new WaitForSeconds(0.1f);
		RefreshItem();
	}
	
	void OnEnable()
	{
		GameObject obj = GameObject.Find("BundleManagerObj");
		if (null != obj)
		{
			RefreshItem();
		}
		else
		{
			StartCoroutine(LateRefreshItem());
		}

		Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
		Singleton<Client>.Instance.ItemSet += OnItemSet;
		Singleton<Client>.Instance.ItemCreated += OnItemCreated;
		Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
		Singleton<Client>.Instance.RuneBagSizeChanged += OnRuneBagSizeChanged;
		Singleton<Client>.Instance.ItemChanged += OnItemChanged;
		Singleton<Client>.Instance.RuneLock += RefreshItem;
	}

	void OnDisable()
	{
		Singleton<Client>.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
		Singleton<Client>.Instance.ItemSet -= OnItemSet;
		Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
		Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
		Singleton<Client>.Instance.RuneBagSizeChanged -= OnRuneBagSizeChanged;
		Singleton<Client>.Instance.ItemChanged -= OnItemChanged;
		Singleton<Client>.Instance.RuneLock -= RefreshItem;
	}
	
	void Start()
	{		
		OnItemLoaded();
	}

	/// <summary>
	/// Returns the in-bag slot only when the slot is in bag UIBagEnum and on this page, otherwise
	/// INVAILD_SLOT. For example, bag slot 20 on page 2 passes and maps to cell 2.
	/// </summary>
	int GetValidBagSlot(int slot)
	{
		int bag = InventoryFormula.GetBag(slot);
		if(bag == RuneBagUIController.UIBagEnum)
		{
			var bagslot = InventoryFormula.GetBagSlot(slot);
			if(bagslot>=GetStartID() && bagslot<=GetEndID())
				return bagslot;
		}
		return CContainer.INVAILD_SLOT;
	}
	
	void OnItemCreated(CItem item)
	{
		var bagslot = GetValidBagSlot (item.m_nSlot);
		if(bagslot != CContainer.INVAILD_SLOT) 
		{
			ItemCells[bagslot%perPageSize].SetItem(item);
		}
	}

	void OnItemDeleted(CItem item, int slot)
	{		
		var bagslot = GetValidBagSlot (slot);
		if(bagslot != CContainer.INVAILD_SLOT) 
		{
			ItemCells[bagslot%perPageSize].SetItem(null);
		}
	}

	void OnItemQuantityChanged( CItem item, int change_quantity )
	{		
		var bagslot = GetValidBagSlot (item.m_nSlot);
		if(bagslot != CContainer.INVAILD_SLOT) 
		{
			ItemCells[bagslot%perPageSize].SetItemCount();
		}
	}
	
	/// <summary>
	/// When an item moves from src_slot, the source cell is cleared only if it still shows this
	/// same item ID, so a different item now occupying it stays. The destination cell then gets the
	/// item.
	/// </summary>
	void OnItemSet( CItem item, int src_slot )
	{
		var items = ItemCells;
		var bagslot = GetValidBagSlot (src_slot);
		if(bagslot != CContainer.INVAILD_SLOT) 
		{
			var cell = items[bagslot%perPageSize];
			if(cell.GetItem() != null && cell.GetItem().m_lItemID == item.m_lItemID)
				cell.SetItem(null);
		}
		var dstbagslot = GetValidBagSlot (item.m_nSlot);
		if(dstbagslot != CContainer.INVAILD_SLOT) 
		{
			var cell = items[dstbagslot%perPageSize];
			cell.SetItem(item);
		}
	}

	void OnItemLoaded()
	{
		RefreshItem();
	}
	
	void OnRuneBagSizeChanged()
	{
		// This is the last slot of the resized bag, so size 20 gives slot 19. When it lies on this
		// page, its cell is cleared and the page is turned to itself to redraw.
		int endSlot = Client.ClientRole.rune_bag_size-1;
		if(endSlot>=GetStartID() && endSlot<=GetEndID())
		{
			ItemCells[endSlot%perPageSize].SetItem(null);
			if(pageMain != null)
			{
				pageMain.SimulatorOnClickTurnPage(page);
			}
		}
	}

	/// <summary>
	/// Clears every cell first so cells past the bag's capacity stay empty.
	/// </summary>
	void RefreshItem()
	{
		var items = ItemCells;
		foreach (ItemCellData itemCell in items)
		{
			itemCell.Clear();
		}

		var bag = Client.Inventory.GetRuneBag();
		int startSlot = GetStartID();
		int endSlot = GetEndID();
		endSlot = Mathf.Min(endSlot, bag.GetCapability()-1);	//确保bag里真实拥有的格子数上线，占位符当作空气，不然会有以前bug中留下的非法数据
		for (int i = startSlot; i <= endSlot; ++i)
		{
			var item = bag.LookItem(i);
			items[i%perPageSize].SetItem(item);
		}
	}
	/// <summary>
	/// Matches by item ID across all cells rather than by slot, updating any cell that shows the
	/// item.
	/// </summary>
	void OnItemChanged(CItem item)
	{
		for(int i = 0; i<ItemCells.Length; i++)
		{
			var citem = ItemCells[i].GetItem();
			if(citem != null && item != null && citem.m_lItemID == item.m_lItemID)
			{
				ItemCells[i].SetItem(item);
			}
		}
	}
}
