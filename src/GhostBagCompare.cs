/*
 * Defines SoulLevel with two fixed seven-slot arrays, and a comparer that sorts CItem ghosts with
 * a descending key order. Equipped items come first, then a higher ConstGhost quality level,
 * QualityValue, Level, and finally a larger m_lItemID.
 */
using System.Collections;
using System.Collections.Generic;

public class SoulLevel
{
    /// <summary>
    /// Fixed at seven slots, the same length as AttrValue.
    /// </summary>
    public int[] AttrId = new int[7];

    public int[] AttrValue = new int[7];
}
    
public class GhostBagCompare : IComparer
{
	public GhostBagCompare()
    {

    }

    /// <summary>
    /// Explicit implementation, so it can be called only through an IComparer reference, such as
    /// one passed to a sort.
    /// </summary>
    int IComparer.Compare(object x, object y)
    {
        CItem itemX = x as CItem;
        CItem itemY = y as CItem;
        MutableGhostAttrib gostX = itemX.MutableGhost;
        MutableGhostAttrib gostY = itemY.MutableGhost;

        // 1. 装备的魂魄优先于非装备的魂魄
        if (gostX.Equip > gostY.Equip)
        {
            // A result of -1 places x earlier, so a larger Equip value (for example 1 against 0)
            // sorts first.
            return -1;
        }
        else if (gostX.Equip < gostY.Equip)
        {
            return 1;
        }
        // 2. 高阶魂优先于普通魂
        if (itemX.ConstGhost.GetQualityLevel() > itemY.ConstGhost.GetQualityLevel())
        {
            return -1;
        }
        else if (itemX.ConstGhost.GetQualityLevel() < itemY.ConstGhost.GetQualityLevel())
        {
            return 1;
        }
        // 3. 品阶高的魂魄优先排序
        if (gostX.QualityValue > gostY.QualityValue)
        {
            return -1;
        }
        else if (gostX.QualityValue < gostY.QualityValue)
        {
            return 1;
        }
        // 4. 等阶高的魂魄优先排序
        if (gostX.Level > gostY.Level)
        {
            return -1;
        }
        else if (gostX.Level < gostY.Level)
        {
            return 1;
        }
        // 5. 策划的id高的优先（最新添加的）
        if (itemX.m_lItemID > itemY.m_lItemID)
        {
            return -1;
        }
        else if (itemX.m_lItemID < itemY.m_lItemID)
        {
            return 1;
        }
        // Zero only when all five keys tie, so items with distinct m_lItemID always get a fixed
        // order.
        return 0;
    }
}
