/*
 * Shows one fragment item in the card combine screen. SetItem toggles the count marker and passes
 * the item to the ItemCellData base, and the count label shows m_nQuantity. A click or the custom
 * tooltip button runs RelicRob, which turns away items the player already holds. It then builds a
 * PokerModel from the item's Para1 and sends a rob query only when GetRelicNum on it is positive.
 */
using UnityEngine;
using table = net_protocol;
using System.Collections.Generic;

public class PokerCombineItemCell : ItemCellData
{
    public GameObject CountHave;

    //得到Item，设置本格子属性
    public virtual void SetItem(CItem item)
    {
        if (item != null)
        {
            GameObjectOperator.SetGameObjectActive(CountHave);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(CountHave);
        }
        SetItemData(item);
    }

    public override void SetItemCount()
    {
        UILabel lbl = GetItemCountLable();
        CItemData itemData = GetItemData();
        if (lbl != null && itemData != null)
        {
            lbl.text = itemData.m_nQuantity.ToString();
        }
    }

    protected virtual void OnClick()
    {
        if (wk == null)
        {
            return;
        }
        RelicRob(wk);
    }

    private void RelicRob(CItemProto item)
    {
        if (item == null)
        {
            return;
        }
        int itemId = item.GetID();
        int selfItemNum = Client.PokerMgr.GetRelicNum(itemId);
        // Any held amount of this item stops the query and shows prompt -200027.
        if (selfItemNum > 0)
        {
            Client.DoTishiCentreSimple(-200027, 1);
            return;
        }
        PokerModel pokerModel = new PokerModel(item.GetPara1());
        int pokerRelicNum = pokerModel.GetRelicNum();
        if (pokerRelicNum > 0)
        {
            // The item id is stored on the manager before the query is sent.
            Client.PokerMgr.PokerRelicNowRob = itemId;
            CClientSendMessage.SendRelicRobQuery(itemId);
        }
        else
        {
            Client.DoTishiCentreSimple(-200026, 1);
        }
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> listBtn = new List<ToolTipButton>();
        // Tooltip button 30030 runs the same RelicRob path as a click.
        AddTipsCustomBtn(ref listBtn, 30030, RelicRob, string.Empty);
        return listBtn;
    }
}
