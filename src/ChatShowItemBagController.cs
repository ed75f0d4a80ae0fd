/*
 * Collects items flagged for consignment sale from the equip bag, the current mercenary's bags and
 * the main bag, and shows them with chat-show item cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatShowItemBagController : EquipBaseBagController
{
	protected override List<CItem> GetAllNeedItemFromBag()
	{
		List<CItem> itemListByFunction = Client.Inventory.GetEquipBag().GetItemListByFunction(CContainerItemFunction.ConsignalSale);
		
		List<CItem> list = new List<CItem>();
		// Mercenary containers are flattened into one list first, so a single combine call merges
		// them all.
		foreach (CContainer current in Client.Inventory.GetCurrentMercenaryBag())
		{
			foreach (CItem current2 in current.GetItemListByFunction(CContainerItemFunction.ConsignalSale))
			{
				list.Add(current2);
			}
		}

		// Merge order is equip items, then mercenary items, then main bag items.
		itemListByFunction = EquipBaseBagController.ItemListCombine(itemListByFunction, list);
		itemListByFunction = EquipBaseBagController.ItemListCombine(itemListByFunction, Client.Inventory.GetMainBag().GetItemListByFunction(CContainerItemFunction.ConsignalSale));
		
		return itemListByFunction;
	}

	protected override Type GetItemCellComponentType()
	{
        // Closing the background here is a side effect of every cell-type lookup.
        BagBackground m_bg = base.GetComponent<BagBackground>();
        m_bg.CloseBackGround();   
		
		return typeof(ChatShowBagItemCell);
	}
}
