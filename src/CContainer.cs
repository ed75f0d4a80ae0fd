/*
 * Holds a list of item slots in an ArrayList, where a null entry is an empty slot, and keeps a
 * separate count of occupied slots. Capacity only grows: IncreaseCapability appends null slots up
 * to a target size, and nothing here removes slots. SetItem is the only path that changes the
 * occupied count, so writes must go through it rather than through the Items list, which hands out
 * the live ArrayList. The query methods scan the slots in order and skip nulls, returning a total,
 * the last match, or a new list of matches.
 */
using System.Collections;
using System.Collections.Generic;

public class CContainer
{
    /// <summary>
    /// Number of non-null slots. SetItem adjusts it only when a slot changes from empty to filled
    /// or from filled to empty.
    /// </summary>
    private int m_nItemCount;
    private ArrayList m_Container = new ArrayList();
    /// <summary>
    /// Sentinel slot value (-1). CInventory stores it in an item's m_nSlot when the item sits in no
    /// slot, and returns it when no free slot is found.
    /// </summary>
    static public readonly int INVAILD_SLOT = -1;

    public enum Index
    {
        NORMAL = 0,
        GEM = 2,
    }

    public CContainer()
    {

    }

    #region Container

    /// <summary>
    /// Grows the list to `capability` slots by appending nulls. A target at or below the current
    /// size does nothing: with capacity 10, a request for 8 leaves 10 slots, and a request for 14
    /// adds 4 empty slots.
    /// </summary>
    public void IncreaseCapability(int capability)
    {
        int count = capability - this.GetCapability();

        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                this.m_Container.Add(null);
            }
        }
    }

    public int GetCapability()
    {
        return this.m_Container.Count;
    }

    public int GetFreeCount()
    {
        // The result is correct only while m_nItemCount matches the non-null slots, which holds as
        // long as every write goes through SetItem.
        return this.GetCapability() - this.ItemCount;
    }

    /// <summary>
    /// An out-of-range slot, including a negative one, returns null just like an empty slot, so
    /// callers cannot tell the two apart.
    /// </summary>
    public CItem LookItem(int slot)
    {
        if (slot >= 0 && slot < GetCapability())
        {
            return (CItem)this.m_Container[slot];
        }

        return null;
    }

    public void SetItem(int slot, CItem item)
    {
        if (slot >= 0 && slot < this.GetCapability())
        {
            // The counter moves only when a slot changes between null and an item. Replacing one
            // item with another keeps the count, and a slot outside the range is ignored.
            if (this.m_Container[slot] == null && item != null)
            {
                ++m_nItemCount;
            }
            else if (this.m_Container[slot] != null && item == null)
            {
                --m_nItemCount;
            }

            this.m_Container[slot] = item;
        }
    }

    public ArrayList Items
    {
        // Returns the live backing list, not a copy. Assigning through it bypasses the
        // occupied-slot counter.
        get { return this.m_Container; }
    }

    public int ItemCount
    {
        get { return this.m_nItemCount; }
    }

    /// <summary>
    /// Sums m_nQuantity over every slot whose item ID matches. Stacks of 5 and 3 give 8, and no
    /// match gives 0.
    /// </summary>
    public int GetItemCountByItemId(int id)
    {
        int n = 0;

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = (CItem)m_Container[i];

                if (item.GetID() == id)
                {
                    n += item.m_nQuantity;
                }
            }
        }

        return n;
    }

    public CItem GetLastItemByItemId(int id)
    {
        // Scans from the highest slot down, so the match nearest the end of the bag wins.
        for (int i = m_Container.Count - 1; i >= 0; i--)
        {
            if (m_Container[i] != null)
            {
                CItem item = (CItem)m_Container[i];

                if (item.GetID() == id)
                {
                    return item;
                }
            }
        }
        return null;
    }
    public CItem GetLastItemByItemLongId(long id)
    {
        for (int i = m_Container.Count - 1; i >= 0; i--)
        {
            if (m_Container[i] != null)
            {
                CItem item = (CItem)m_Container[i];

                if (item.m_lItemID == id)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same filter as GetItemListByFunction but adds the results of item.Clone(), so the
    /// returned list does not share the stored items.
    /// </summary>
    public List<CItem> GetCloneItemListByFunction(int function)
    {
        List<CItem> preItemList = new List<CItem>();

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;

                if (item.GetFunction() == function)
                {
                    preItemList.Add(item.Clone());
                }
            }
        }

        return preItemList;
    }

    public List<CItem> GetItemListByFunction(int function)
    {
        List<CItem> preItemList = new List<CItem>();

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;

                if (item.GetFunction() == function)
                {
                    preItemList.Add(item);
                }
            }
        }

        return preItemList;
    }

    public List<CItem> GetItemListByEquipCombineEat(List<int> itemId)
    {
        List<CItem> preItemList = new List<CItem>();

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;
                // An item is added once for each matching entry in itemId. A duplicated ID in the
                // list therefore adds the same item twice.
                foreach (int id in itemId)
                {
                    if (item.GetID() == id)
                    {
                        preItemList.Add(item);
                    }
                }
            }
        }

        return preItemList;
    }

    public List<CItem> GetItemListByItemId(int itemId)
    {
        List<CItem> preItemList = new List<CItem>();

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;

                if (item.GetID() == itemId)
                {
                    preItemList.Add(item);
                }
            }
        }

        return preItemList;
    }

    public List<CItem> GetEquipByQuality(int qualityLevel)
    {
        List<CItem> preItemList = new List<CItem>();
        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;
                // Keeps items whose function is 20 and whose quality is at least qualityLevel
                // (inclusive).
                if (item.GetFunction() == 20 && item.GetQuality() >= qualityLevel)
                {
                    preItemList.Add(item);
                }
            }
        }
        return preItemList;
    }
    public List<CItem> GetGetUnBindItem()
    {
        List<CItem> preItemList = new List<CItem>();

        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;

                if(!item.m_bBind)
                {
                    preItemList.Add(item);
                }
            }
        }

        return preItemList;
    }
    public List<CItem> GetWashEquipListByQuality(int qualityLevel)
    {
        List<CItem> preItemList = new List<CItem>();
        for (int i = 0; i < m_Container.Count; ++i)
        {
            if (m_Container[i] != null)
            {
                CItem item = m_Container[i] as CItem;
                // Adds a further requirement: the item must have a non-empty RandomAttrs list. The
                // checks run left to right, so RandomAttrs is read only when EquipRandom is not
                // null.
                if (item.GetFunction() == 20 && item.GetQuality() >= qualityLevel && item.EquipRandom != null && item.EquipRandom.RandomAttrs != null && item.EquipRandom.RandomAttrs.Count > 0 )
                {
                    preItemList.Add(item);
                }
            }
        }
        return preItemList;
    }

    #endregion
}
