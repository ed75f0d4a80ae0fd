/*
 * Item cell that adds a tooltip button for feeding an equipment to raise the combine luck of the
 * type held in mType.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrangeEatCell : EquipBaseItemCell
{
    [HideInInspector]
    public int mType = -1;

    /// <summary>
    /// Scans the whole EquipCombineLuckEat table, and the last row matching type, use level and
    /// prefix level gives the luck gain. With no match the confirm message shows 0.
    /// </summary>
    private void EatItem(CItemProto item)
    {
        int luck = 0;
        CEquipItem equip = item as CEquipItem;
        WDBSheetLine sheet = null;
        int count = CDataMgr.EquipCombineLuckEat.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            sheet = CDataMgr.EquipCombineLuckEat.GetDataByNumber(i);
            int equipLvl = (int)sheet.GetData(EquipCombineLuckEatTableField.EquiLv);
            int prefixLvl = (int)sheet.GetData(EquipCombineLuckEatTableField.PrefixLevel);
            int combineType = (int)sheet.GetData(EquipCombineLuckEatTableField.Type);
            if (combineType == mType && equipLvl == equip.GetUseLevel() && equip.GetPrefixLevel() == prefixLvl)
            {
                luck = (int)sheet.GetData(EquipCombineLuckEatTableField.AddLuckNum);
            }
        }

        MessageBox mb = new MessageBox();
        // On confirm, a type already at luck 100 shows prompt 42008 instead of sending. Otherwise
        // the request sends flag 0 and the equipment's unique item id.
        mb.Show(string.Format(CDataMgr.GetText(42006), luck), null, delegate
        {
            int beforeLuck = 0;
            Client.Instance.OrangeLuckMap.TryGetValue(mType, out beforeLuck);
            if (beforeLuck == 100)
            {
                Client.DoTishiCentreSimple(42008);
            }
            else
            {
                CClientSendMessage.SendOrangeEatForLuck(mType, 0, equip.m_lItemID);
            }
        });
    }
    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> btnList = new List<ToolTipButton>();
        AddTipsCustomBtn(ref btnList, 42005, this.EatItem);
        return btnList;
    }
}
