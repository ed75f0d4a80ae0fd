/*
 * Shows one sale listing. SetExchangeItemCellData fills name, level, profession, price, count and
 * time left from a PBExchangeGoods. It also sets the button to buy, or to cancel one of the
 * player's own listings. Update counts the time label down from when the data was set and switches
 * to the red expired text once the count passes zero. Both button handlers send a request for the
 * stored exchange_id.
 */
using UnityEngine;
using System;
using net_protocol;

public class ExchangeItemCell : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Formatting strings ignores the s specifier, so nothing is zero-padded: 3725 seconds shows as
    /// 1:2:5.
    /// </summary>
    const string mTimeFormate = "{0:s}:{1:s}:{2:s}";
    public EquipBaseItemCell ItemCell;

    public UILabel ItemNameLbl;

    public UILabel UseLvlLbl;

    public UILabel OccupationLbl;

    public UILabel RedDiamondLbl;

    public UILabel TimeLeftLbl;

    public UILabel ItemCountLbl;

    public UIButtonMessage MsgBtn;

    private PBExchangeGoods mExchangeItem;

    /// <summary>
    /// Seconds left as reported when the data was set. Update subtracts elapsed time from this
    /// value rather than counting it down.
    /// </summary>
    int mSecondLeft = 0;

    float beginTime;

    public void SetExchangeItemCellData(PBExchangeGoods itemInfo, bool isMySelling)
    {
        mExchangeItem = itemInfo;
        CItem item = HeroExchangeManager.InitItem(itemInfo);
        ItemCell.SetItem(item);
        if (item is CEquipItem)
        {
            ItemNameLbl.text = (item as CEquipItem).GetColorNameWithPrefix();
        }
        else
        {
            ItemNameLbl.text = item.GetColorName();
        }
        UseLvlLbl.text = item.GetUseLevel().ToString();
        OccupationLbl.text = item.GetUseProfessionStr();
        RedDiamondLbl.text = itemInfo.price.ToString();
        // The count label stays empty for a single item.
        ItemCountLbl.text = itemInfo.quantity > 1 ? itemInfo.quantity.ToString() : string.Empty;
        // A left_time of zero or less shows the expired text at once, and Update then leaves the
        // label alone.
        TimeLeftLbl.text =itemInfo.left_time > 0 ? GetTimeSpaneLeftStr(itemInfo.left_time) : ColorOperation.MakeRedColor(CDataMgr.GetText(40316));
        beginTime = Time.time;
        mSecondLeft = itemInfo.left_time;
        SetBtnState(isMySelling);
    }

    private void SetBtnState(bool isMySelling)
    {
        if (null == base.gameObject || null == base.gameObject.transform)
        {
            return;
        }
        // Both lists use the same button; only the target method and its first label change.
        if (isMySelling)
        {
            MsgBtn.functionName = "OnCancleSellBtn";
            UILabel[] btnLabels = MsgBtn.GetComponentsInChildren<UILabel>(true);
            if (btnLabels != null && btnLabels.Length>0)
            {
                btnLabels[0].text = CDataMgr.GetText(15003);
            }
        }
        else
        {
            MsgBtn.functionName = "OnBuyBtn";
            UILabel[] btnLabels = MsgBtn.GetComponentsInChildren<UILabel>(true);
            if (btnLabels != null && btnLabels.Length > 0)
            {
                btnLabels[0].text = CDataMgr.GetText(15001);
            }
        }
    }

    string GetTimeSpaneLeftStr(int timeLeft)
    {
        TimeSpan ts = new TimeSpan(0, 0, timeLeft);
        // Days fold into hours, so 90000 seconds (1 day and 1 hour) shows as 25:0:0.
        return string.Format(mTimeFormate, (ts.Days*24+ts.Hours).ToString(), ts.Minutes.ToString(), ts.Seconds.ToString());
    }
    void Update()
    {
        // Starts after one full second and then rewrites the label every frame. With 10 seconds
        // left at time 100, time 103.5 truncates to 3 elapsed seconds and shows 0:0:7.
        if (mSecondLeft > 0 && (Time.time - beginTime) > 1.0f)
        {
            int leftTime = mSecondLeft - (int)(Time.time - beginTime);
            // Only a negative value expires, so 0:0:0 stays shown for about a second before the
            // red text appears.
            if (leftTime < 0)
            {
                mSecondLeft = 0;
                TimeLeftLbl.text = ColorOperation.MakeRedColor(CDataMgr.GetText(40316));
            }
            else
            {
                TimeLeftLbl.text = GetTimeSpaneLeftStr(leftTime);
            }
            
        }
    }

    private void OnBuyBtn()
    {
        if (mExchangeItem == null)
        {
            return;
        }

        string msg = string.Format(CDataMgr.GetText(40336), ItemNameLbl.text);

        // The buy request is not sent here; it sits in the callback handed to CheckRedDiamond
        // along with the price and message.
        ClientOperator.CheckRedDiamond(mExchangeItem.price, msg, () => 
        {
            CClientSendMessage.SendExchangeBuyItem(mExchangeItem.exchange_id);
        }, true);
    }

    private void OnCancleSellBtn()
    {
        if (mExchangeItem == null)
        {
            return;
        }
        CClientSendMessage.SendExchangeCancleSellItem(mExchangeItem.exchange_id);
    }
}
