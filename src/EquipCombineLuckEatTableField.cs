/*
 * Looks up, once, the int that GetFieldByName gives for each named column of the
 * CDataMgr.EquipCombineLuckEat table and keeps it in a static readonly field; if that table is
 * null when the static constructor runs, every field stays 0.
 */
using UnityEngine;

//装备强化转移幸运值表.
public class EquipCombineLuckEatTableField
{
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int EquiLv;
    public static readonly int PrefixLevel; //强化等级.
    public static readonly int AddLuckNum;  //增加幸运值.
    public static readonly int MaxEatEquiLv; //最大吞噬装备等级.
    public static readonly int ItemId; //消耗道具.


    static EquipCombineLuckEatTableField()
    {
        WDBData Tab = CDataMgr.EquipCombineLuckEat;
        if (Tab != null)
        {
            Tab.GetFieldByName("ID", out ID);
            Tab.GetFieldByName("Type", out Type);
            Tab.GetFieldByName("EquiLv", out EquiLv);
            Tab.GetFieldByName("PrefixLevel", out PrefixLevel);
            Tab.GetFieldByName("AddLuckNum", out AddLuckNum);
            Tab.GetFieldByName("MaxEatEquiLv", out MaxEatEquiLv);
            Tab.GetFieldByName("ItemId", out ItemId);
        }
    }
}
