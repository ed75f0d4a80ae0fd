/*
 * Table row for one sold item. It shows the price received and a hint built from the colored name
 * of the item at item_index. Null data is ignored.
 */
using UnityEngine;
using net_protocol;

public class ExchangeSellHistoryCell : BaseTableViewCell 
{
    public UILabel mHintLbl;

    public UILabel mGetDiamondLbl;
    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }

        PBExchangeHistory history = cellData as PBExchangeHistory;

        mGetDiamondLbl.text = history.price.ToString();

        mHintLbl.text = string.Format(CDataMgr.GetText(15028), new CItem(history.item_index,0).GetColorName());
    }

}
