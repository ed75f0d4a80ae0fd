/*
 * Orders CItem ghosts ascending, with the lowest QualityValue first and the lowest Level breaking
 * ties.
 */
using System.Collections;
using System.Collections.Generic;

public class GhostMergeCompare : IComparer
{
	public GhostMergeCompare()
    {

    }

    int IComparer.Compare(object x, object y)
    {
        MutableGhostAttrib gostX = (x as CItem).MutableGhost;
        MutableGhostAttrib gostY = (y as CItem).MutableGhost;
        // 1. 品阶低的魂魄优先排序
        if (gostX.QualityValue > gostY.QualityValue)
        {
            return 1;
        }
        else if (gostX.QualityValue < gostY.QualityValue)
        {
            return -1;
        }
        // 2. 等阶低的魂魄优先排序
        if (gostX.Level > gostY.Level)
        {
            return 1;
        }
        else if (gostX.Level < gostY.Level)
        {
            return -1;
        }
        // Equal quality and level tie, so an unstable sort may leave such items in any order.
        return 0;
    }
}
