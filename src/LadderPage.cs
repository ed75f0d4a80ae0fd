/*
 * Page cell that hands one ladder entry to both its privilege controller and its display
 * controller.
 */
using UnityEngine;

public class LadderPage : BasePageViewCell
{

    public LadderPrivilegeController pageTip;
    public LadderDisplayController pageDisplay;
    private LadderLineData mLadderLineData;
    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // Skips the refresh when the same entry is set again. An argument that is not a
        // LadderLineData is stored as null.
        if (mLadderLineData != null && cellData.Equals(mLadderLineData))
            return;
        mLadderLineData = cellData as LadderLineData;
        RefreshUI();
    }

    public void RefreshUI()
    {
        pageTip.RefreshUI(mLadderLineData);
        pageDisplay.RefreshUI(mLadderLineData);
    }

    public void SetShowAvatar(EquipGroupAvatarShowController avatar)
    {
        pageDisplay.SetShowAvatar(avatar);
    }
}
