/*
 * Table row for one purchase-history entry. SetCellData keeps the PBExchangeGoods, shows its item
 * and builds a hint from the item's colored name. OnDrawBtn requests the bought item by its
 * exchange_id.
 */
using UnityEngine;
using net_protocol;

public class ExchangeBuyHistoryCell : BaseTableViewCell
{
    public UILabel BuyHintLbl;

    public EquipBaseItemCell ItemCell;

    PBExchangeGoods mExchangeGood;

    public override void SetCellData(object cellData)
    {
        // On null, the previous data and labels stay as they were.
        if (cellData == null)
        {
            return;
        }
        mExchangeGood = cellData as PBExchangeGoods;
        ItemCell.SetItem(HeroExchangeManager.InitItem(mExchangeGood));
        BuyHintLbl.text = string.Format(CDataMgr.GetText(40325), new CItem(mExchangeGood.goods_attr.item_date.item_index, 0).GetColorName());
    }

    private void OnDrawBtn()
    {
        if (mExchangeGood == null)
        {
            return;
        }
        CClientSendMessage.SendExchangeGetMyBuyItem(mExchangeGood.exchange_id);
    }
}
