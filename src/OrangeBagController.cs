/*
 * Chooses which bag items to list for orange combining and which cell component shows them. The
 * static fields, set from outside, select the mode; the instance flag IsEatEquip takes precedence
 * over them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OrangeBagController : EquipBaseBagController 
{

    [HideInInspector]
    public static int NeedEquipId = 0;

    //true，表示合成装备，false，表示合成配方
    [HideInInspector]
    public static bool IsEquip = false;

    [HideInInspector]
    public static int EquipType = 0;
    
    [HideInInspector]
    public bool IsEatEquip = false;

    /// <summary>
    /// Checked in priority order: IsEatEquip gives SS equipment at the level for EquipType, then
    /// IsEquip gives equipment matching NeedEquipId, and otherwise formulas for EquipType are
    /// listed.
    /// </summary>
    protected override List<CItem> GetAllNeedItemFromBag()
    {
        List<CItem> allItems = new List<CItem>();

        OrangeCombineManager mgr = new OrangeCombineManager();
        if (IsEatEquip)
        {
            allItems = mgr.GetSSEquipFromBag(mgr.GetEquipLvByTypeId(OrangeBagController.EquipType));
        }
        else if (IsEquip)
        {
            allItems = mgr.GetFitEquipFromBag(NeedEquipId);
        }
        else
        {
            allItems = mgr.GetFitFormulaFromBag(OrangeBagController.EquipType);
        }
        return allItems;
    }

    /// <summary>
    /// Each call also closes the bag background before returning the cell type.
    /// </summary>
    protected override Type GetItemCellComponentType()
    {
        BagBackground back = base.GetComponent<BagBackground>();
        back.CloseBackGround();
        if (IsEatEquip)
        {
            return typeof(OrangeEatCell);
        }
        return typeof(OrangeItemCell);
    }


}
