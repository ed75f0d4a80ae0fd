/// <summary>
/// 职业自身装备部件。主要负责装备的刷新,根据部位设置装备外观。
/// </summary>
public class AngelBelssEquipPart
{
    /// <summary>
    /// Receives the avatar set and clear calls; m_nEquipBag is the bag id whose slots are mirrored
    /// onto the avatar.
    /// </summary>
    private IAngelBlessEquipPartOwner m_Owner;
    private int m_nEquipBag;

    public AngelBelssEquipPart(IAngelBlessEquipPartOwner owner, int equipBag)
    {
        m_Owner = owner;
        m_nEquipBag = equipBag;
    }

    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        // Negative slots or parts are ignored, so nothing is set or cleared for them.
        if (bagslot < 0)
            return;

        // An item without Const data is treated like an empty slot and clears that part.
        if (equip != null && equip.Const != null)
        {
            m_Owner.SetEquipAvatar(equip);
        }
        else
        {
            m_Owner.ClearEquipAvator(bagslot);
        }
    }

    private void RefreshEquips()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);

        // Visits every slot from 0 to capacity minus one, so empty slots also clear their part.
        for (int i = 0; i < container.GetCapability(); i++)
        {
            RefreshOneEquip(i, container.LookItem(i));
        }
    }

    public void Enable()
    {
        // The full refresh runs before subscribing so the avatar starts in sync; Disable must
        // remove the same three handlers.
        RefreshEquips();
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
    }

    public void Disable()
    {
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
    }

    private void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        if (item.Const != null)
        {
            int nPartID = (int)item.Const.GetData(CEquipTableField.PartID);
            int nContainer = InventoryFormula.GetBag(src_slot);

            // Clear first, then set: a move within the equip bag ends with the item shown, a move
            // out only clears, and a move in only sets, all keyed by PartID.
            if (nContainer == m_nEquipBag)
            {
                SetItemData(null, nPartID);
            }

            nContainer = InventoryFormula.GetBag(item.m_nSlot);

            if (nContainer == m_nEquipBag)
            {
                SetItemData(item, nPartID);
            }
        }
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {
            // Only a deletion from the equip bag clears the part, keyed by the item's PartID
            // rather than the slot.
            int nContainer = InventoryFormula.GetBag(slot);

            if (nContainer == m_nEquipBag)
            {
                SetItemData(null, (int)item.Const.GetData(CEquipTableField.PartID));
            }
        }
    }

    void OnItemCreated(CItem item)
    {
    }

    void OnItemLoaded()
    {
        RefreshEquips();
    }
}
