/*
 * Bag cell in the sell picker, whose tooltip offers sell and cancel. Selling a stack larger than
 * one opens a quantity entry, while a single item goes straight to the put-for-sale step; both
 * pass wk as a CItem.
 */
using System.Collections.Generic;

    public class ExchangeMySellBagCell : EquipBaseItemCell
    {
        private void SellItem(CItemProto item)
        {
            if (item.GetStackSum() > 1)
            {
                Client.DoExchangeEnterSellCount(wk as CItem);
            }
            else
            {
                Client.DoExchangePutSellItemEve(wk as CItem);
            }
        }

        protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
        {
            List<ToolTipButton> buttonArray = new List<ToolTipButton>();
            AddTipsCustomBtn(ref buttonArray, 15002, new ToolTipButtonCallback(SellItem), string.Empty);
            AddTipsCancleBtn(ref buttonArray);
            return buttonArray;
        }
    }
