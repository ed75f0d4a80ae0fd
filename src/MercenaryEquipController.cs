/*
 * Keeps the equipment cells under an owner GameObject in step with one inventory container, and
 * mirrors each change onto the owner's avatar. Enable collects the child cells and does a full
 * refresh. After that, OnItemSet and OnItemDeleted update single cells by the item's part ID
 * whenever the source or destination bag is this equip bag. Enable must run before any refresh or
 * handler, since Cells starts as null.
 */
using UnityEngine;

//装备穿戴的逻辑
public class MercenaryEquipController
{
    private MercenaryEquipItem[] Cells = null;
    private GameObject mOwer;
    private int m_nEquipBag;
    private IEquipPartOwner m_Owner;
    private AudioClip equipOnSound;
    private AudioClip equipOffSound;
    public MercenaryEquipController(GameObject ower, int bag, IEquipPartOwner owner, AudioClip onSound, AudioClip offSound)
    {
        mOwer = ower;
        m_nEquipBag = bag;
        m_Owner = owner; //当前队友
        equipOnSound = onSound;
        equipOffSound = offSound;
    }

    public void Enable()
    {
        OnItemLoaded();
    }

    public void RefreshEquips()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);
        // Blanks eight cells first, so any cell whose container slot is now empty stays blank
        // after the refill.
        for (int idx = 0; idx < 8; idx++)
        {
            Cells[idx].SetItemData(null);
        }
        // The container slot index is used as the cell index, and RefreshOneEquip ignores slots
        // beyond Cells.Length.
        for (int i = 0; i < container.GetCapability(); i++)
        {
            RefreshOneEquip(i, container.LookItem(i));
        }
    }

    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        if (bagslot >= 0 && bagslot < Cells.Length)
        {
            // An item without table data counts as empty, which clears both the cell and that
            // avatar part.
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

    private void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
    }

    public void OnItemSet(CItem item, int src_slot)
    {
        if (item.Const != null)
        {
            // The cell is chosen by the equip table's part ID, not by the slot.
            int part = (int)item.Const.GetData(CEquipTableField.PartID);

            int bagSlotSrc = InventoryFormula.GetBag(src_slot);
            // Clearing runs before setting, so a move within the equip bag clears the part and
            // then shows the item again, with both sounds playing.
            if (bagSlotSrc == m_nEquipBag)
            {
                SetItemData(null, part);
                NGUITools.PlaySound(equipOffSound, Helper.GetMusicEffectVal());
            }
            int bagSlotDes = InventoryFormula.GetBag(item.m_nSlot);
            if (bagSlotDes == m_nEquipBag)
            {

                item.Mutable.LayInType = EquipEnumPos.EquipEnumPos_LAYINBOTTOM;// 新装备都要下放
                SetItemData(item, part);
                NGUITools.PlaySound(equipOnSound, Helper.GetMusicEffectVal());
            }
        }
    }

    public void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {
            int bagSlotSrc = InventoryFormula.GetBag(slot);
            if (bagSlotSrc == m_nEquipBag)
            {
                // Deletion also picks the cell by part ID, not by the deleted slot.
                SetItemData(null, (int)item.Const.GetData(CEquipTableField.PartID));
            }
        }
    }

    public void OnItemCreated(CItem item)
    {
    }

    private void OnItemLoaded()
    {
        // Cells come back in hierarchy order, and that order must match the container's slot
        // order.
        Cells = mOwer.GetComponentsInChildren<MercenaryEquipItem>();
        RefreshEquips();
    }
}
