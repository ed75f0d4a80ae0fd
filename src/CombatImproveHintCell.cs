/*
 * Shows one combat improvement hint row in a table view, keyed by the row id passed in as cell
 * data. SetCellData stores the id and calls RefreshUI, which fills the icon, name and button text
 * and picks a locked or unlocked description. OnGoBtn uses the same stored id to find the linked
 * item gain entry and run its action.
 */
using System;

using UnityEngine;

public class CombatImproveHintCell : BaseTableViewCell
{
    public UISprite m_IconSprite;
    public UILabel m_Name;
    public UILabel m_NameLbl;
    public UILabel m_DescLbl;
    public UIImageButton m_GoBtn;

    int mCellIndex = -1;

    public override void SetCellData(object cellData)
    {
        // Skips the refresh when the same boxed int id is set again; since mCellIndex starts at
        // -1, the first assignment always refreshes.
        if (mCellIndex != -1 && mCellIndex.Equals(cellData))
        {
            return;
        }
        mCellIndex = (int)cellData;
        RefreshUI();
    }

    void OnGoBtn()
    {
        if (mCellIndex == -1)
        {
            return;
        }
        // The ConnectID column is the key into the ItemGain table; if no row matches, the click
        // does nothing.
        int id = CDataMgr.CombatImpoveHint.GetData<int>(mCellIndex, WDB_CombateImproveHint.ConnectID);
        WDBSheetLine itemGainLine = CDataMgr.ItemGain.GetData(id);
        if (itemGainLine != null)
        {
            ItemGetHintCell.DoItemGetHintAction(itemGainLine, null);
        }
    }

    void RefreshUI()
    {
        WDBSheetLine line = CDataMgr.CombatImpoveHint.GetData(mCellIndex);
        if (line == null)
        {
            return;
        }
        this.m_IconSprite.spriteName = line.GetData<string>(WDB_CombateImproveHint.Icon); 
        this.m_Name.text = line.GetData<string>(WDB_CombateImproveHint.Name);
        this.m_NameLbl.text = line.GetData<string>(WDB_CombateImproveHint.Desc); 

        int lv = line.GetData<int>(WDB_CombateImproveHint.Lv);
        m_GoBtn.GetComponentInChildren<UILabel>().text = line.GetData<string>(WDB_CombateImproveHint.ButtonText); 

        int m_Mission = line.GetData<int>(WDB_CombateImproveHint.mission);
        // Locked when the role is below the required level or a required quest is unfinished; -1
        // means no quest is required. For example, Lv 30 with role level 28 disables the button
        // and shows Desc_01 in red.
        if (Client.ClientRole.level < lv||(m_Mission != -1 && !Client.QuestMgr.FinishedQuests.Contains(m_Mission)))
        {
            this.m_GoBtn.enable = false;
            this.m_DescLbl.text = ColorOperation.MakeRedColor(line.GetData<string>(WDB_CombateImproveHint.Desc_01));
        }
        else
        {
            this.m_GoBtn.enable = true;
            this.m_DescLbl.text = line.GetData<string>(WDB_CombateImproveHint.Desc_02);
        }
    }
}
