/*
 * Keeps an owner's equipment cells, avatar and per-slot craft cells in step with one inventory bag
 * whose id is fixed at construction. Enable first rebuilds every slot from that bag and then
 * subscribes to the client's item-set, item-deleted, item-created and equip-group events. Disable
 * removes the same handlers, so the two calls must be paired or handlers stack up. Item events
 * update only the affected part. Set, delete and create events whose item has function 40 also
 * rebuild every craft cell.
 */
using UnityEngine;

public class EquipPartController
{
    private IEquipPartOwner m_Owner;
    int m_nEquipBag;

    private AudioClip equipOnSound;
    private AudioClip equipOffSound;

	public EquipPartController(IEquipPartOwner owner, int equipBag)
    {
        m_Owner = owner;
        m_nEquipBag = equipBag;
    }

    /// <summary>
    /// The slot index addresses the owner's craft cell array directly, and out-of-range slots are
    /// ignored. A cell is shown only when there is an item and a craft entry is found for its ID;
    /// otherwise it is hidden.
    /// </summary>
    private void RefreshOneCraft(int bagslot, CItem equip)
    {
        EquipDeCraftCellController[] cells = m_Owner.GetCraftCells();

        if (bagslot >= 0 && bagslot < cells.Length)
        {
            if (equip != null)
            {
                CItem craft = ItemOperator.EquipCraftOperator.FindEquipDeCraft(equip.GetID());
                if (craft != null)
                {
                    cells[bagslot].gameObject.SetActive(true);
                    cells[bagslot].SetData(craft,m_nEquipBag);
                }
                else
                {
                    cells[bagslot].gameObject.SetActive(false);
                }
            }
            else
            {
                cells[bagslot].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Walks every slot up to the bag's capacity, passing null for empty slots so that their craft
    /// cells are hidden.
    /// </summary>
    private void RefreshCraft()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);

        for (int i = 0; i < container.GetCapability(); i++)
        {
            RefreshOneCraft(i, container.LookItem(i));
        }
    }

    /// <summary>
    /// Only events for the local role matter, and the avatar is set from the role's stored group
    /// id, not from the event argument.
    /// </summary>
    private void RefreshEquipGroupId(long roleId, int equipGroupId)
    {
        if (roleId == Client.ClientRole.role_id)
            m_Owner.SetEquipGroupAvatar(Client.ClientRole.equipGroupId);
    }

    /// <summary>
    /// Both branches cast the cell to RoleEquipItemCell. An item without a Const entry is treated
    /// as empty: the cell is cleared and the avatar part for that slot is removed.
    /// </summary>
    private void RefreshOneEquip(int bagslot, CItem equip)
    {
        ItemCellData[] cells = m_Owner.GetItemCells();

        if (bagslot >= 0 && bagslot < cells.Length)
        {
            if (equip != null && equip.Const != null)
            {
                (cells[bagslot] as RoleEquipItemCell).SetItem(equip, bagslot);
                m_Owner.SetEquipAvatar(equip);
            }
            else
            {               
				(cells[bagslot] as RoleEquipItemCell).SetItem(null, bagslot);
                m_Owner.ClearEquipAvator(bagslot);
            }
        }
    }

    public void RefreshEquips()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nEquipBag);

        for (int i = 0; i < container.GetCapability(); i++)
        {
            RefreshOneEquip(i, container.LookItem(i));
        }
    }

    /// <summary>
    /// Runs for every set, delete and create event, but only items whose function is 40 trigger the
    /// full craft refresh.
    /// </summary>
    void OnItemDoCraft(CItem item)
    {
        if (item.GetFunction() == 40)
        {
            RefreshCraft();
        }
    }

    /// <summary>
    /// Refreshes before subscribing so the view starts from the bag's current contents.
    /// </summary>
    public void Enable()
    {
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.EquipGroupIdUpdateEve += RefreshEquipGroupId;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
    }

    public void SetSoundEffect(AudioClip on, AudioClip off)
    {
        equipOnSound = on;
        equipOffSound = off;
    }

    public void Disable()
    {
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.EquipGroupIdUpdateEve -= RefreshEquipGroupId;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
    }

    /// <summary>
    /// Part ids are used as slot indices here, which is the same index space RefreshEquips walks by
    /// slot number.
    /// </summary>
    void SetItemData(CItem equip, int part)
    {
        RefreshOneEquip(part, equip);
        RefreshOneCraft(part, equip);
    }

	/// <summary>
	/// src_slot is where the item was and item.m_nSlot is where it is now. Both checks run, so
	/// moving an item between slots of the equip bag first clears the part and then sets it again,
	/// playing both sounds.
	/// </summary>
	void OnItemSet(CItem item, int src_slot)
    {
        if (item.Const != null)
        {
            int partId = item.Const.GetData<int>(CEquipTableField.PartID);

            int srcBag = InventoryFormula.GetBag(src_slot);

            //取消装备
            if (srcBag == m_nEquipBag)
            {
                SetItemData(null, partId);//当前身体部位取下物品 将装备替换为”空”                 
                NGUITools.PlaySound(equipOffSound, Helper.GetMusicEffectVal());
				Client.DoRefreshEquipInfo(partId);
            }

            //穿上装备
            int destBag = InventoryFormula.GetBag(item.m_nSlot);
            if (destBag == m_nEquipBag)
            {
                SetItemData(item, partId);
                NGUITools.PlaySound(equipOnSound, Helper.GetMusicEffectVal());
				Client.DoRefreshEquipInfo(partId);
            }
                     
        }

        OnItemDoCraft(item);
    }

    void OnItemDeleted(CItem item, int slot)
    {
        if (item.Const != null)
        {
            int bag = InventoryFormula.GetBag(slot);

            if (bag == m_nEquipBag)
            {
                // A deletion clears the part only when the item was in the equip bag, and no sound
                // is played.
                SetItemData(null, item.Const.GetData<int>(CEquipTableField.PartID));
            }
        }

        OnItemDoCraft(item);
    }

    void OnItemCreated(CItem item)
    {
        OnItemDoCraft(item);
    }

    void OnItemLoaded()
    {
        RefreshEquips();
        RefreshCraft();
    }
}
