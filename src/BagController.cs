/*
 * When enabled, prepares a bag. It adds ItemCell to every cell, deciding by cell 0 alone, and
 * attaches or updates a BagPageController on each page with its index and the bag.
 */
using UnityEngine;

public class BagController : MonoBehaviour {

	void OnEnable(){	
		UIBagBaseCollector bag = this.GetComponent<UIBagBaseCollector>();
		int cell_length = bag.GetMaxBagNumber();
        // Only cell 0 is checked, so the cells are assumed to gain ItemCell all together.
        if (bag.GetCellByIndex(0).GetComponent<ItemCell>() == null)
        {
            for (int i = 0; i < cell_length; i++)
            {
                bag.GetCellByIndex(i).AddComponent<ItemCell>();
            }
        }
		int pages = bag.Pages;
        for (int i = 0; i < pages; i++)
        {
            BagPageController bpc = GameObjectOperator.GetOrAddComponent<BagPageController>(bag.GetPageByIndex(i));
            bpc.Page = i;
            bpc.mBag = bag;
        }
	}
}
