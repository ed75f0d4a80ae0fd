/*
 * Owns 31 CContainer bags indexed by bag number and converts global slot numbers into a bag and an
 * in-bag index through InventoryFormula. The constructor creates every bag empty, then gives the
 * bag at ContainerTypes.TYPE_EQUIPS and bags 24 through 29 EquipSlot.MAX slots. Other bags get
 * their capacity later through the Set...MagSize calls. SetItem keeps each item's m_nSlot in step
 * with where it is stored and empties the old position when an item moves. Lookups by bag number
 * go through GetContainerEx, which returns null for a bad number, and the counting and
 * single-argument search helpers work on bag 0.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class CInventory
{
    /// <summary>
    /// The constructor adds 31 containers. Each entry's index is its bag number.
    /// </summary>
    private ArrayList m_Bags = new ArrayList(31);

    public CInventory()
    {
        for (int i = 0; i < 31; ++i)
        {
            CContainer container = new CContainer();
            this.m_Bags.Add(container);
        }

        ((CContainer)this.m_Bags[ContainerTypes.TYPE_EQUIPS]).IncreaseCapability(EquipSlot.MAX);

        // Bags 24 through 29 are the ones the mercenary lookups read as 24 + SlotID.
        for (int i = 24; i <= 29; ++i)
        {
            ((CContainer)this.m_Bags[i]).IncreaseCapability(EquipSlot.MAX);   
        }
    }

    public CContainer GetMainBag()
    {
        return (CContainer)this.m_Bags[0];
    }

    public CContainer GetBank()
    {
        return (CContainer)this.m_Bags[1];
    }

    public CContainer GetEquipBag()
    {
        return (CContainer)this.m_Bags[ContainerTypes.TYPE_EQUIPS];
    }

    public CContainer GetFairyBag()
    {
        return (CContainer)this.m_Bags[9];
    }
    public List<CContainer> GetCurrentMercenaryBag()
    {
        List<CContainer> container = new List<CContainer>();
        // With no battle mercenary list, the result holds bag 24 alone. Otherwise it holds one bag
        // per mercenary at index 24 + SlotID, so SlotID 2 maps to bag 26. An empty mercenary list
        // gives an empty result, not bag 24.
        if (Client.MercenaryMgr.CurBattleMercenary == null)
        {
            container.Add((CContainer)this.m_Bags[24]);
            return container;
        }
        foreach (Mercenary m in Client.MercenaryMgr.CurBattleMercenary)
        {
            container.Add((CContainer)this.m_Bags[24 + m.SlotID]);
        }
        return container;
    }
    public CContainer GetCurrentMercenaryBag(int slot)
    {
        CContainer container = null;
        if (Client.MercenaryMgr.CurBattleMercenary == null)
        {
            container = (CContainer)this.m_Bags[24];
            return container;
        }
        // Falls back to bag 24 both when there is no mercenary list and when no mercenary has the
        // requested SlotID.
        Mercenary m = Client.MercenaryMgr.CurBattleMercenary.Find(delegate(Mercenary obj)
        {
            if (obj.SlotID == slot)
                return true;
            return false;
        });
        if (m == null)
        {
            container = (CContainer)this.m_Bags[24];
        }
        else
        {
            container = (CContainer)this.m_Bags[24 + m.SlotID];
        }
        return container;
    }

    public CContainer GetAngleBag()
    {
        return (CContainer)this.m_Bags[InventoryFormula.BAG_GODPOWER];
    }

    public CContainer GetGemBag()
    {
        return (CContainer)this.m_Bags[2];
    }

    public CContainer GetCrystalBag()
    {
        return (CContainer)this.m_Bags[6];
    }

    public CContainer GetRuneBag()
    {
        return (CContainer)this.m_Bags[3];
    }

    public CContainer GetGhostBag()
    {
        return (CContainer)this.m_Bags[5];
    }

    /// <summary>
    /// Converts a global slot number to its bag with InventoryFormula.GetBag. A negative slot, or a
    /// bag number at or past the bag count, gives null.
    /// </summary>
    private CContainer GetContainer(int slot)
    {
        if (slot < 0)
        {
            return null;
        }

        int bag = InventoryFormula.GetBag(slot);

        if (bag >= this.m_Bags.Count)
        {
            return null;
        }

        return (CContainer)this.m_Bags[bag];
    }

    public CContainer GetContainerEx(int bag)
    {
        if (bag >= 0 && bag < this.m_Bags.Count)
        {
            return (CContainer)this.m_Bags[bag];
        }

        return null;
    }

    /// <summary>
    /// Collects, in slot order, the items in the given bag whose GetData(type) field, cast to int,
    /// equals val. An invalid bag yields an empty list, not null.
    /// </summary>
    private ArrayList FindItemInternal(int bag, int type, int val)
    {
        ArrayList a = new ArrayList();

        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            for (int i = 0; i < container.GetCapability(); ++i)
            {
                CItem item = container.LookItem(i);

                if (item != null)
                {
                    int n = (int)item.GetData(type);

                    if (n == val)
                    {
                        a.Add(item);
                    }
                }
            }
        }

        return a;
    }

    /// <summary>
    /// Returns the bag's live ArrayList, nulls included, or null for a bad bag number.
    /// </summary>
    public ArrayList GetItems(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            return container.Items;
        }

        return null;
    }

    public int GetBagSize(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            return container.GetCapability();
        }

        return 0;
    }

    public int GetBagItemCount(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            return container.ItemCount;
        }

        return 0;
    }

    public int GetBagFreeCount(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            return container.GetFreeCount();
        }

        return 0;
    }

    /// <summary>
    /// These size setters only grow a bag through IncreaseCapability. A smaller size leaves the bag
    /// unchanged.
    /// </summary>
    public void SetMainMagSize(int size)
    {
        this.GetMainBag().IncreaseCapability(size);
    }

    public void SetMainBankMagSize(int size)
    {
        this.GetBank().IncreaseCapability(size);
    }

    public void SetAngleMagSize(int size)
    {
        this.GetAngleBag().IncreaseCapability(size);
    }

    public void SetGemBagMagSize(int size)
    {
        this.GetGemBag().IncreaseCapability(size);
    }

    public void SetRuneBagMagSize(int size)
    {
        this.GetRuneBag().IncreaseCapability(size);
    }

    public void SetGhostBagMagSize(int size)
    {
        this.GetGhostBag().IncreaseCapability(size);
    }
    public void SetStoneBagMagSize(int size)
    {
        this.GetCrystalBag().IncreaseCapability(size);
    }
    public void SetFairyBagMagSize(int size)
    {
        this.GetFairyBag().IncreaseCapability(size);
    }

    public CItem GetItemBySlot(int slot)
    {
        CContainer container = this.GetContainer(slot);

        if (container != null)
        {
            int bagSlot = InventoryFormula.GetBagSlot(slot);
            return container.LookItem(bagSlot);
        }

        return null;
    }

    /// <summary>
    /// Counts only in bag 0. It sums m_nQuantity over items whose ItemID field equals itemIndex,
    /// while CountInBagSlot returns the number of matching stacks instead.
    /// </summary>
    public int CountInBagItem(int itemIndex)
    {
        int itemCount = 0;

        ArrayList arry = this.FindItemInternal(0, CItemTableField.ItemID, itemIndex);

        foreach (CItem item in arry)
        {
            itemCount += item.m_nQuantity;
        }

        return itemCount;
    }

    public int CountInBagSlot(int itemIndex)
    {
        ArrayList array = this.FindItemInternal(0, CItemTableField.ItemID, itemIndex);

        return array.Count;
    }

    public bool Sufficient(int[] itemIndex, int[] eachCount)
    {
        // Arrays of different lengths return false. Otherwise every ID needs at least its count in
        // bag 0, and empty arrays return true.
        if (itemIndex.Length == eachCount.Length)
        {
            for (int i = 0; i < itemIndex.Length; ++i)
            {
                int bagCount = CountInBagItem(itemIndex[i]);
                if (bagCount < eachCount[i])
                    return false;
            }

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Places an item at a global slot and grows the target bag if needed. It returns false only
    /// when the slot maps to no bag.
    /// </summary>
    public bool SetItem(int slot, CItem item)
    {
        CContainer container = this.GetContainer(slot);

        if (container != null)
        {
            int bagSlot = InventoryFormula.GetBagSlot(slot);

            if (bagSlot >= container.GetCapability())
            {
                // Grows the bag just enough to cover bagSlot.
                container.IncreaseCapability(bagSlot + 1);
            }

            // The item being replaced is marked slotless and removed from the bag. It is not moved
            // anywhere else.
            CItem itemPrev = container.LookItem(bagSlot);

            if (itemPrev != null)
            {
                itemPrev.m_nSlot = CContainer.INVAILD_SLOT;
            }

            if (item != null)
            {
                // If the incoming item already occupies a slot, that slot is emptied first through
                // CContainer.SetItem, so its bag's count drops. The target write then adds one
                // back, which means a move into an empty slot leaves the total count unchanged.
                if (item.m_nSlot != CContainer.INVAILD_SLOT)
                {
                    this.GetContainer(item.m_nSlot).SetItem(InventoryFormula.GetBagSlot(item.m_nSlot), null);
                }

                item.m_nSlot = slot;
            }

            container.SetItem(bagSlot, item);

            return true;
        }

        return false;
    }

    public bool IsBagEmpty(int bag)
    {
        return this.GetBagItemCount(bag) == 0;
    }

    public bool IsBagFull(int bag)
    {
        return this.GetBagFreeCount(bag) == 0;
    }

    /// <summary>
    /// Returns the global slot number, built by InventoryFormula.MakeSlot, of the lowest empty
    /// index. It returns INVAILD_SLOT when the bag is full or does not exist.
    /// </summary>
    public int GetBagFirstUnusedSlot(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            for (int i = 0; i < container.GetCapability(); ++i)
            {
                if (container.LookItem(i) == null)
                {
                    return InventoryFormula.MakeSlot(bag, i);
                }
            }
        }

        return CContainer.INVAILD_SLOT;
    }

    public ArrayList FindItem(int itemIndex)
    {
        return this.FindItem(0, itemIndex);
    }

    public ArrayList FindItem(int bag, int itemIndex)
    {
        return this.FindItemInternal(bag, CItemTableField.ItemID, itemIndex);
    }

    public ArrayList FindItemFunction(int function)
    {
        return this.FindItemFunction(0, function);
    }

    public ArrayList FindItemFunction(int bag, int function)
    {
        return this.FindItemInternal(bag, CItemTableField.Function, function);
    }

    /// <summary>
    /// A bad bag number reports 0 used out of 0 total.
    /// </summary>
    public void GetSpace(int bag, out int used, out int total)
    {
        int u = 0;
        int t = 0;

        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            u = container.ItemCount;
            t = container.GetCapability();
        }

        used = u;
        total = t;
    }

    public void GetMainBagSpace(out int used, out int total)
    {
        this.GetSpace(0, out used, out total);
    }

    public void GetGemBagSpace(out int used, out int total)
    {
        this.GetSpace(2, out used, out total);
    }

    /// <summary>
    /// Searches bag 2 through the shared Client.Inventory instance, not through this one, and
    /// returns the first matching stack in slot order.
    /// </summary>
    public CItem FindGem(int gemID)
    {
        ArrayList gems = Client.Inventory.FindItem(2, gemID);

        if (gems != null && gems.Count > 0)
        {
            return (CItem)gems[0];
        }

        return null;
    }


    public void GetBankSpace(out int used, out int total)
    {
        this.GetSpace(1, out used, out total);
    }

    /// <summary>
    /// Builds one line per occupied slot with the name, global slot and quantity, then a used/total
    /// summary. A bad bag gives an empty string.
    /// </summary>
    public String GetBagInfoTest(int bag)
    {
        String txt = String.Empty;

        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            for (int i = 0; i < container.GetCapability(); ++i)
            {
                CItem item = container.LookItem(i);

                if (item != null)
                {
                    txt += item.GetName() + " " + item.m_nSlot + "--" + item.m_nQuantity + "\n";
                }
            }

            txt += "Now:" + container.ItemCount + " Total:" + container.GetCapability();
        }

        return txt;
    }

    /// <summary>
    /// Checks the equip bag first and returns any ID match found there. Otherwise only the first
    /// match in bag 0 is considered, and it is returned only if its function is 20 or 21.
    /// </summary>
    public CItem FindEquip(int equipID)
    {
        ArrayList equips = this.FindItem(ContainerTypes.TYPE_EQUIPS, equipID);

        if (equips != null && equips.Count > 0)
        {
            return (CItem)equips[0];
        }

        equips = this.FindItem(equipID);

        if (equips != null && equips.Count > 0)
        {
            CItem item = (CItem)equips[0];

            if (item.GetFunction() == 20 || item.GetFunction() == 21)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true when the occupied slots are not packed at the front or their IDs are not in
    /// non-decreasing order. For example, IDs [5, null, 3] with ItemCount 2 fail the empty-slot
    /// check at index 1, and [5, 3] fail the order check. Because preItemId starts at 0, a negative
    /// ID also counts as out of order.
    /// </summary>
    public bool NeedRearrange(int bag)
    {
        CContainer container = this.GetContainerEx(bag);

        if (container != null)
        {
            int preItemId = 0;

            for (int i = 0; i < container.GetCapability(); ++i)
            {
                CItem item = container.LookItem(i);

                if (item != null)
                {
                    int itemId = item.GetID();

                    if (itemId < preItemId)
                    {
                        return true;
                    }
                    else
                    {
                        preItemId = itemId;
                    }
                }
                else
                {
                    // An empty slot at an index below ItemCount means some item lies further back
                    // than a packed layout allows.
                    if (i < container.ItemCount)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
