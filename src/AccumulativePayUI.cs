/*
 * Shows the cumulative-payment reward panel. On enable it subscribes to the client's payment reply
 * and sends the request. The reply fills the reward items, the paid total and a countdown that
 * ticks once per second. A second coroutine resends the request once, after three seconds, if the
 * countdown label still holds the text captured at enable, meaning no reply has rewritten it yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class AccumulativePayUI : BaseTableViewCell
{
    public GameObject[] items;

    public UITexture Background;

    public UILabel CountDown;

    public UILabel PaySum;

    public GameObject RealPanel;

    private WDBSheetLine mCellData;

    private AwardItem m_AwardItem;

    private string backGirlName;

    private string defaultString;

    private void OnEnable()
    {
        Singleton<Client>.Instance.GetAccumulativePay += new Client.OnGetAccumulativePay(this.SetActivityInfo);
        CClientSendMessage.SendAccumulativePay();
       this.defaultString = this.CountDown.text;
         base.StartCoroutine("IsLabelShow");
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.GetAccumulativePay -= new Client.OnGetAccumulativePay(this.SetActivityInfo);
        this.Background.ReleaseSyncLoadMaterial();
        // The countdown was started by name in SetActivityInfo, which is what lets it be stopped
        // by name here.
        base.StopCoroutine("CountDownToEndActivity");
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }
        this.mCellData = (cellData as WDBSheetLine);
        this.backGirlName = "FirstPay/moneygirl_1.png";
        this.Background.material = Singleton<TextureMgr>.Instance.GetOtherMaterial(this.backGirlName, this.Background, TextureMgr.TextureResizeType.NotResize);
        this.Background.depth = 3;
        this.SetItemData(this.mCellData);
    }

    public void SetItemData(WDBSheetLine line)
    {
        // m_AwardItem is only created in SetActivityInfo, so SetItemData and SetCellData need that
        // reply to have arrived first.
        this.m_AwardItem.AddItem(line, this.items, 5, 7);
    }

    private void SetActivityInfo(int countDown, int totalPay)
    {
        this.RealPanel.SetActive(true);
        this.m_AwardItem = new AwardItem();
        this.SetCellData(CDataMgr.AccumulateExpense.GetData(1));
        // Integer division drops the remainder, so a totalPay of 1234 is shown as 123.
        this.PaySum.text = string.Format(CDataMgr.GetText(41704), totalPay / 10);
        base.StartCoroutine("CountDownToEndActivity", countDown);
    }

    private IEnumerator CountDownToEndActivity(int countDown)
    {
        bool isFinish = false;
        while (!isFinish)
        {
            // The seconds are split into days, hours, minutes and seconds, so 90061 is shown as 1,
            // 1, 1, 1.
            TimeSpan ts = new TimeSpan(0, 0, countDown);
            this.CountDown.text = string.Format(CDataMgr.GetText(41703), new object[]
            {
                ts.Days,
                ts.Hours,
                ts.Minutes,
                ts.Seconds
            });
            yield return new WaitForSeconds(1f);
            // The label is written before each one-second wait, and the loop ends once the
            // decremented value reaches zero. The last value shown is therefore 1, and a start of
            // 0 is still shown once.
            countDown--;
            if (countDown <= 0)
            {
                isFinish = true;
            }
        }
        yield break;
    }

    private IEnumerator IsLabelShow()
    {
        yield return new WaitForSeconds(3f);
        if (CountDown.text.Equals(defaultString))
        {
            CClientSendMessage.SendAccumulativePay();
        }
    }

    private void OnPayBtn()
    {
        Client.DoOpenVipUI();
    }
}
