/*
 * Keeps the CrystalEquipItemCell children of an owner GameObject in step with one inventory
 * container, and mirrors each change to an IEquipPartOwner avatar. Enable gathers the cells, fills
 * them from the container, then subscribes to client item and crystal-embed events; Disable
 * removes those handlers, so the two calls must be paired. Moves and deletions touching the
 * tracked bag update the cell chosen by the item's PartID, while an embed redraws every slot.
 */
using UnityEngine;

public class CrystalPartEquipControl
{
    /// <summary>
    /// Indexed both by container slot and by PartID, so child order must match both numberings.
    /// </summary>
    private CrystalEquipItemCell[] Cells;
    private GameObject mOwer;
    private int m_nEquipBag;
    private IEquipPartOwner m_Owner;

    public CrystalPartEquipControl(GameObject ower, int bag, IEquipPartOwner owner)
    {
        mOwer = ower;
        m_nEquipBag = bag;
        m_Owner = owner;
    }

    public void Enable()
    {
        // Cells are gathered before subscribing because every handler indexes into Cells.
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.CrystalEmbed += new Client.OnCrystalEmbed(OnCrystalEmbed);
    }
    public void Disable()
    {
        // Removing a freshly built delegate works because delegate equality compares target and
        // method.
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.CrystalEmbed -= new Client.OnCrystalEmbed(OnCrystalEmbed);
    }

    public void RefreshEquips()
    {
        CContainer equipBag = Client.Inventory.GetContainerEx(m_nEquipBag);
        for (int i = 0; i < equipBag.GetCapability(); ++i)
        {
            RefreshOneEquip(i, equipBag.LookItem(i));
        }
    }

    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        // Slots outside the cell array are skipped; a container with capacity 10 and 8 cells
        // leaves slots 8 and 9 undrawn.
        if (bagslot >= 0 && bagslot < Cells.Length)
        {
            // An item without its table row (Const) is drawn as empty and clears that part on the
            // owner.
            if (equip != null && equip.Const != null)
            {
                Cells[bagslot].SetItemData(equip);
                m_Owner.SetEquipAvatar(equip);
            }
            else
            {
                Cells[bagslot].SetItemData(null);
                m_Owner.ClearEquipAvator(bagslot);
            }
        }
    }

    void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
    }

    void OnItemSet(CItem item, int src_slot)
    {
        if (item.Const != null)
        {
            int eqType = (int)item.Const.GetData(CEquipTableField.PartID);
            int srcBag = InventoryFormula.GetBag(src_slot);
            // A move out of the tracked bag empties the cell for the item's part and a move into
            // it fills that cell, so a move within the bag clears and then redraws.
            if (srcBag == m_nEquipBag)
            {
                SetItemData(null, eqType);
            }
            int dstBag = InventoryFormula.GetBag(item.m_nSlot);
            if (dstBag == m_nEquipBag)
            {
                // LayInType is set on the clone, leaving the item that was passed in untouched.
                CItem clone = item.Clone();
                clone.Mutable.LayInType = EquipEnumPos.EquipEnumPos_LAYINBOTTOM;

                SetItemData(clone, eqType);
            }

        }
    }

    void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {
            int srcBag = InventoryFormula.GetBag(slot);
            if (srcBag == m_nEquipBag)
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
        Cells = mOwer.GetComponentsInChildren<CrystalEquipItemCell>();

        RefreshEquips();
    }

    void OnCrystalEmbed(long eqipid, long itemid, int slot)
    {
        // Embed events redraw all slots whatever ids they carry.
        RefreshEquips();
    }
}
