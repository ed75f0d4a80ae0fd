/*
 * Draws one equipment cell in the mercenary panel, with the current item kept in wk. Clicking an
 * empty cell asks the parent to open a bag. Clicking a filled cell shows a tooltip whose buttons
 * come from DoAddCustomToolTipsBtn. Upgrade and wash open EquipUI with an operator, and take-off
 * sends a request to the server.
 */
using System.Collections.Generic;
using UnityEngine;

//装备穿戴的逻辑
public class MercenaryEquipItem:ItemCell
{
    public MercenaryEquipItem()
    {

    }

    void OnEnable()
    {
        // Redraws from wk each time the cell is re-enabled, so it shows the last item that was
        // set.
        if (wk == null)
        {
            SetImageData(null);
        }
        else
            SetItem(wk as CItem);
    }

    /// <summary>
    /// Left empty so these cells draw no use mask.
    /// </summary>
    public override void SetUseMask(CItemData item)
    {
    }

    public void SetItemCountStr(string text)
    {
        UILabel label = GetItemCountLable();
        if (label == null)
        {
            return;
        }
        label.text = text;
    }

    protected void OnClick()
    {
        if (wk == null)
        {
            // DontRequireReceiver prevents an error when the parent has no OnOpenBag handler.
            gameObject.transform.parent.gameObject.SendMessage("OnOpenBag", SendMessageOptions.DontRequireReceiver);
        }
        else
            CustomToolTips(DoAddCustomToolTipsBtn());
    }
    void EquipUpstar(CItemProto item)
    {
        if (item == null)
            return;

        Client.DoOpenUI(new EquipOperator(EquipOperatorType.Upgrade, item as CItem), "EquipUI");
    }
    void WashEquip(CItemProto item)
    {
        if (item == null)
            return;

        Client.DoOpenUI(new EquipOperator(EquipOperatorType.Wash, item as CItem), "EquipUI");
    }
    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> result = new List<ToolTipButton>();
        // Adds at most one of upgrade or wash. Upgrade is offered while the strength level is
        // below the maximum, and wash only after that, if it is open.
        if (Client.GuideMgr.ButtonOpened("EquipBtn") || Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(86))
        {
            CEquipItem equipItem = wk as CEquipItem;
            if (equipItem.Const.GetMaxStrLevel() > equipItem.Mutable.StrLevel)
            {
                AddTipsCustomBtn(ref result, 300, EquipUpstar);
            }
            else if (EquipMainUIController.CheckWashBtnOpen())
            {
                AddTipsCustomBtn(ref result, 216, WashEquip);
            }
        }
        // The take-off button is added in every case.
        AddTipsCustomBtn(ref result, 205, EquipOff);
        return result;
    }
    void EquipOff(CItemProto item)
    {
        if (item == null)
            return;

        CClientSendMessage.SendEquipOffItem((wk as CItem).m_lItemID, CContainer.INVAILD_SLOT);
    }
}
