/*
 * Rebuilds the skill-book cell list from the main bag each time it is enabled. OnEnable first
 * destroys every MercenaryLearnSkillCell under m_MercenaryList except the template.
 * OnMercenaryLoaded then keeps the bag items whose function code is one of four values, one per
 * item id, and clones a cell for each. The first item's id is broadcast as the default selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//该ListController用于显示出玩家身上的技能书，供玩家拖动技能书进入技能槽
public class MercenarySkillListController : MonoBehaviour {
	
	public GameObject m_ItemCell;
	public GameObject m_MercenaryList;
	
	private ArrayList items = new ArrayList();

	void OnEnable()
	{
		foreach (MercenaryLearnSkillCell cell in m_MercenaryList.GetComponentsInChildren<MercenaryLearnSkillCell>(true))
		{
			// The template is kept because each new cell is cloned from it below.
			if (cell.gameObject != m_ItemCell)
				GameObject.DestroyImmediate(cell.gameObject);
		}
		OnMercenaryLoaded();
	}
	
	void OnMercenaryLoaded()
	{
		// Only the data list is cleared; cells already under m_MercenaryList are removed by
		// OnEnable before this runs.
		items.Clear();
		
		List<CItem> tempItems = new List<CItem>();
		
		CContainer container = Client.Inventory.GetMainBag();
		for(int i = 0; i < container.GetCapability(); i++ ) 
		{
			CItem item = container.LookItem(i);
			if( null == item )
				continue;
			
			if( item.GetFunction() == 2000 || item.GetFunction() == 2100 ||
				item.GetFunction() == 2200 || item.GetFunction() == 2300 )
			{
				// Duplicates are found by a linear search on item id, so two bag entries with the
				// same id yield one cell.
				bool bAdd = true;
				foreach(CItem oneTempItem in tempItems)
				{
					if(oneTempItem.GetID() == item.GetID())
					{
						//已经加过了
						bAdd = false;
						break;
					}
				}
				
				if(bAdd)
				{
					tempItems.Add(item);
				}
			}
		}
		
		foreach(CItem oneTempItem in tempItems)
		{
			items.Add(oneTempItem);
		}
		
		for( int i = 0; i < items.Count; i++ ) {
			GameObject obj = NGUITools.AddChild(m_MercenaryList,  m_ItemCell);
			MercenaryLearnSkillCell item = obj.GetComponent<MercenaryLearnSkillCell>();
			item.SetItem( items[i] as CItem);
			
			UIDragObject[] objs = obj.GetComponentsInChildren<UIDragObject>();
			foreach( UIDragObject ui in objs ) {
				// Dragging any part of a cell moves the whole list.
				ui.target = m_MercenaryList.transform;
			}
		}
		m_MercenaryList.GetComponent<UIGrid>().repositionNow = true;
		
		//  默认选中第一个。
        if (items.Count > 0)
        {
            Client.DoRefreshMercenarySkillList((items[0] as CItem).GetID());
        }
	}
	
	private void RefreshMercenaryList()
	{
		MercenaryCell[] cells = gameObject.GetComponentsInChildren<MercenaryCell>();

        int cellCount = cells.Length;
        for (int i = 0; i < cellCount; i++)
        {
            GameObject.DestroyImmediate(cells[i].gameObject);
        }

        OnMercenaryLoaded();
	}
}
