/*
 * Non-generic comparer for sorting mercenaries: the mercenary in the current slot comes first,
 * then higher Quality from Mercenary_Rorm, then higher combat power.
 */
using System.Collections;

public class MercenaryCompare : IComparer
{
    public MercenaryCompare()
    { 
    }

    int System.Collections.IComparer.Compare(object x, object y)
    {
        Mercenary p1 = x as Mercenary;
        Mercenary p2 = y as Mercenary;
        int rank1 = 0;
        int rank2 = 0;
        rank1 = CDataMgr.Mercenary_Rorm.GetData<int>(p1.MercenaryID, WDB_Mercenary_Rorm.Quality);
        rank2 = CDataMgr.Mercenary_Rorm.GetData<int>(p2.MercenaryID, WDB_Mercenary_Rorm.Quality);
        // The current slot wins only when the slots differ; e.g. p1 in current slot 3 and p2 in
        // slot 5 gives -1, so p1 sorts first.
        if (p1.SlotID == Client.MercenaryMgr.CurMercenarySlotId && p1.SlotID != p2.SlotID)
        {
            return -1;
        }
        else if (p2.SlotID == Client.MercenaryMgr.CurMercenarySlotId && p1.SlotID != p2.SlotID)
        {
            return 1;
        }
        // A negative result puts x earlier, so ranks sort descending; equal quality and equal
        // combat power return 0.
        if (rank1 > rank2)
        {
            return -1;
        }
        else if (rank1 < rank2)
        {
            return 1;
        }
        else if (p1.MercenaryAttr.combat_power > p2.MercenaryAttr.combat_power)
        {
            return -1;
        }
        else if (p1.MercenaryAttr.combat_power < p2.MercenaryAttr.combat_power)
        {
            return 1;
        }
        return 0;
    }
}
