/*
 * Answers static questions about the shared Client.Inventory. Two methods compare function-20
 * items in the main bag that pass FitRole against equipped items by CombatPower to report whether
 * an upgrade exists. The others collect special-effect IDs. One source is function-20 items in a
 * given bag, mapped through the EquipSpecialEffect table; the other is every EquipGroup record
 * whose IsDone() is true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class InventoryHelper
{
    /// <summary>
    /// Uses the bag item's GetPartId as the index into the equip bag. It returns true at the first
    /// item whose part slot is empty or whose CombatPower is strictly higher than the equipped one.
    /// </summary>
    public static bool CheckIfThereIsEquipImprove()
    {
        CContainer BagItem = Client.Inventory.GetMainBag();
        for (int i = 0; i < BagItem.Items.Count; i++)
        {
            if (BagItem.Items[i] == null)
                continue;
            CItem t_Item = BagItem.Items[i] as CItem;
            if (t_Item.GetFunction() != 20 || t_Item.FitRole() == false)
                continue;
            CEquipItem t_EquipItem = t_Item as CEquipItem;
            CItem t_BodyItem = Client.Inventory.GetEquipBag().LookItem(t_EquipItem.GetPartId());

            if (t_BodyItem == null)
                return true;
            else if ((t_BodyItem as CEquipItem).CombatPower < t_EquipItem.CombatPower)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same comparison, but only to items whose part ID equals part, and against
    /// equipSet instead of the equip bag. If equipSet is null, any fitting item at that part counts
    /// as an improvement.
    /// </summary>
    public static bool CheckIfThereIsEquipImproveAtThisPart(CItem equipSet, int part)
    {
        CContainer BagItem = Client.Inventory.GetMainBag();
        CItem t_BodyItem = equipSet;
        for (int i = 0; i < BagItem.Items.Count; i++)
        {
            if (BagItem.Items[i] == null)
                continue;

            CItem t_Item = BagItem.Items[i] as CItem;
            if (t_Item.GetFunction() != 20 || t_Item.FitRole() == false || (t_Item as CEquipItem).GetPartId() != part)
            {
                continue;
            }
            CEquipItem t_EquipItem = t_Item as CEquipItem;

            if (t_BodyItem == null)
                return true;
            else if ((t_BodyItem as CEquipItem).CombatPower < t_EquipItem.CombatPower)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Starts from the equip bag's effect IDs, which may contain duplicates, and appends only the
    /// group effects not already in the list.
    /// </summary>
    public static List<int> GetRoleEquipSpecialIds()
    {
        List<int> specials = GetEquipSpecialIdsInBag(Client.Inventory.GetEquipBag());
        List<int> effects = GetEquipGroupSpecialEffects();
        for (int i = 0; i < effects.Count; i++)
        {
            if (!specials.Contains(effects[i]))
            {
                specials.Add(effects[i]);
            }
        }
        return specials;
    }
    /// <summary>
    /// Joins the effect IDs of every bag returned by GetCurrentMercenaryBag without removing
    /// duplicates.
    /// </summary>
    public static List<int> GetCurrentMercenaryEquipSpecialIds()
    {
        List<int> specials = new List<int>();

        List<CContainer> container = Client.Inventory.GetCurrentMercenaryBag();
        foreach (CContainer c in container)
        {
            if (GetEquipSpecialIdsInBag(c) != null)
            {
                for (int i = 0; i < GetEquipSpecialIdsInBag(c).Count; i++)
                {
                    specials.Add(GetEquipSpecialIdsInBag(c)[i]);
                }
            }
        }
        return specials;
    }
    /// <summary>
    /// Each entry in an item's SpecialEffects is a record key into CDataMgr.EquipSpecialEffect. The
    /// value collected is that record's SpecialEffectId column.
    /// </summary>
    private static List<int> GetEquipSpecialIdsInBag(CContainer bag)
    {
        List<int> specials = new List<int>();
        List<CItem> equips = bag.GetItemListByFunction(20);
        for (int i = 0; i < equips.Count; i++)
        {
            List<int> list = (equips[i] as CEquipItem).SpecialEffects;
            if (list == null || list.Count == 0)
                continue;
            for (int j = 0; j < list.Count; j++)
            {
                int id = CDataMgr.EquipSpecialEffect.GetData<int>(list[j],WDB_EquipSpecialEffect.SpecialEffectId);
                specials.Add(id);
            }
        }
        return specials;
    }
    /// <summary>
    /// Walks every EquipGroup record by position and keeps each distinct SpecialEffect from groups
    /// whose IsDone() is true.
    /// </summary>
    public static List<int> GetEquipGroupSpecialEffects()
    {
        List<int> specials = new List<int>();
        WDBData datas = CDataMgr.EquipGroup;
        int count = datas.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            EquipGroupData groupData = new EquipGroupData(datas.GetDataByNumber(i));
            if (groupData.IsDone() && !specials.Contains(groupData.SpecialEffect))
            {
                specials.Add(groupData.SpecialEffect);
            }
        }
        return specials;
    }
}
