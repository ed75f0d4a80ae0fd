/*
 * Remembers which crafted item and bag a cell stands for and, on click, opens the EquipCraft UI
 * with them. Enabling or disabling the cell resets them to null and bag 31.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class EquipDeCraftCellController : MonoBehaviour
{
    CItem m_CraftItem;
    int m_nBag;
    void Clear()
    {
        m_CraftItem = null;
        m_nBag = 31;
    }

    void OnEnable()
    {
        Clear();
    }
    void OnDisable()
    {
        Clear();
    }
    public void SetData(CItem craft, int bag)
    {
        m_CraftItem = craft;
        m_nBag = bag;
    }
    void OnClick()
    {
        Client.DoOpenUI(new OpenEquipCraftData(m_nBag, m_CraftItem), @"EquipCraft");
    }

}
