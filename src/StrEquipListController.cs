/*
 * Shows the equipment slots of the chosen inventory bag and selects the first non-empty slot.
 * Choosing a bag or enabling refreshes the slots and reselects. An item change in the current bag
 * updates only the affected slot.
 */
using UnityEngine;

public class StrEquipListController : MonoBehaviour {

    public StrEquipSlotController[] Items;
    /// <summary>
    /// Stays -1 until OnChoosedBag sets a bag.
    /// </summary>
    int m_nCurrentBag = -1;

    void OnEnable()
    {
        OnEnterResp();
        Client.Instance.ItemDataChanged += OnItemDataChanged;
    }

    void OnDisable()
    {
        Client.Instance.ItemDataChanged -= OnItemDataChanged;
    }

    public void OnChoosedBag(int user_data)
    {
        m_nCurrentBag = user_data;
        OnEnterResp();
    }

    void OnEnterResp()
    {
        RefreshItems();
        AutoSelect();
    }

    void AutoSelect()
    {
        foreach (StrEquipSlotController it in Items)
        {
            if (it.GetItem() != null)
            {
                it.gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
                return;
            }
        }

        // When every slot is empty, each slot is reset instead.
        foreach (StrEquipSlotController it in Items)
        {
            it.gameObject.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        }
    }

    void RefreshItems()
    {
        CContainer container = Client.Inventory.GetContainerEx(m_nCurrentBag);
        // Slots are filled only when the container's capacity equals the slot count; otherwise
        // they keep their old items.
        if (container != null && container.GetCapability() == Items.Length)
        {
            for (int i = 0; i < container.GetCapability(); i++)
            {
                Items[i].SetItem(container.LookItem(i));
            }
        }
    }

    void OnItemDataChanged(CItem item)
    {
        int bag = InventoryFormula.GetBag(item.m_nSlot);
        if (bag == m_nCurrentBag)
        {
            // The item's m_nSlot encodes both the bag and the position in it, and that position
            // indexes Items directly.
            int slot_in_bag = InventoryFormula.GetBagSlot(item.m_nSlot);
            StrEquipSlotController it = Items[slot_in_bag];
            it.SetItem(item);
        }
    }
}
