/*
 * Recharge-activity panel built from an S2CActivityChargeInfo. Normal activities take tab indices
 * 0 to n-1. Up to three optional special pages (single recharge, recharge award, treasure house)
 * get the following indices in that order, or -1 when absent. SetUIOpenData assigns these indices,
 * builds the tabs, clicks the first tab one frame later and starts a once-per-second countdown.
 * Choosing a tab destroys the old award cells and builds new ones for that page. Client events can
 * replace the cached data or patch one treasure-house slot.
 */
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class UIBigGiftController : MonoBehaviour
{
    public UILineFlowLayout mTopTabLayout;
    public GameObject mTabPrefab;
    public UILineFlowLayout mAwardParent;
    /// <summary>
    /// Captured on open so ClearCellGo can put the scrolled award list back where it started.
    /// </summary>
    private Vector3 mAwardParentOrgPos;
    public GameObject mAwardCellPrefab;
    public UILabel mTimeCountLbl;
    public UILabel mTypeDescLbl;
    /// <summary>
    /// Seconds shown in the countdown label, clamped at zero.
    /// </summary>
    private int mCurLeftSecond;
    private PBActivityChargeInfo mCurSelectInfo;

    #region 充值仓库需要的数据
    private S2CActivityChargeInfo mChargeInfo;
    #endregion
    #region 充值专用
    private S2CChargePerOrder mSingleRechargeInfo;
    public GameObject mSingleRechargeCellPrefab;
    #endregion
    #region 充值奖励
    private S2CChargeChoice mChargeAwardInfo;
    public GameObject mRechargeCellPrefab;
    #endregion
    #region 宝物阁
    private S2CChargeShop mTreasureHouseInfo;
    public GameObject mTreasureHouseCellPrefab;

    #endregion

    /// <summary>
    /// Tab index of each special page, or -1 when the page is absent.
    /// </summary>
    private int SingleRecharge;//充值专用值
    private int RechargeAward;//充值奖励值
    private int TransureHouse;//宝物阁值
    /// <summary>
    /// Index of the selected tab. It is read by the countdown to choose which timer to show.
    /// </summary>
    private int part;
    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so updates arrive while the object is
        // inactive.
        Singleton<Client>.Instance.TreasureHouseBuy += TreasureHouseBuyOperate;
        Singleton<Client>.Instance.ChargeInfoRefresh += ChargeInfoRefresh;
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.TreasureHouseBuy -= TreasureHouseBuyOperate;
        Singleton<Client>.Instance.ChargeInfoRefresh -= ChargeInfoRefresh;
    }

    private void TreasureHouseBuyOperate(PBChargeShop req)
    {
        // Swaps the shop entry at the slot index recorded by RechargeMgr. The shown cells are not
        // rebuilt here.
        mTreasureHouseInfo.shop_item[Client.RechargeMgr.curSelSlotIndex] = req;
    }

    private void ChargeInfoRefresh(S2CActivityChargeInfo req)
    {
        // Replaces the cached data without recomputing tab indices or rebuilding tabs. The
        // countdown reads the new objects on its next tick.
        this.mChargeInfo = req;
        this.mSingleRechargeInfo = req.charge_per_order;
        this.mChargeAwardInfo = req.charge_choice;
        this.mTreasureHouseInfo = req.charge_shop;
    }

    void SetUIOpenData(object para)
    {
        if (para == null) return;
        // Recorded before any cells are built, while the list is at its starting position.
        mAwardParentOrgPos = mAwardParent.transform.localPosition;

        this.mChargeInfo = (S2CActivityChargeInfo)para;

        mSingleRechargeInfo = mChargeInfo.charge_per_order;
        mChargeAwardInfo = mChargeInfo.charge_choice;
        mTreasureHouseInfo = mChargeInfo.charge_shop;

        SingleRecharge = TransureHouse = RechargeAward = -1;
        // Example: 3 normal activities with single recharge and treasure house present gives
        // SingleRecharge 3, RechargeAward -1 and TransureHouse 4.
        int index = mChargeInfo.charge_info.Count;
        if (mSingleRechargeInfo != null)
        {
            SingleRecharge = index;
            index++;
        }
        if (mChargeAwardInfo != null)
        {
            RechargeAward = index;
            index++;
        }
        if (mTreasureHouseInfo != null)
        {
            TransureHouse = index;
        }

        RefreshTab();
        // A new countdown coroutine is started on each call.
        StartCoroutine(NewCoroutineToDecreaseTime());
    }

    IEnumerator NewCoroutineToDecreaseTime()
    {
        while (true)
        {
            // Normal tabs are matched first by index range. Special tabs are matched by their
            // stored index.
            if ((mChargeInfo.charge_info != null) && (part < mChargeInfo.charge_info.Count))
            {
                mCurLeftSecond = mChargeInfo.charge_info[part].left_second;
            }
            else if (part == RechargeAward)
            {
                mCurLeftSecond = mChargeAwardInfo.left_second;
            }
            else if (part == SingleRecharge)
            {
                mCurLeftSecond = mSingleRechargeInfo.left_second;
            }
            else if (part == TransureHouse)
            {
                mCurLeftSecond = mTreasureHouseInfo.left_second;
            }

            // Negative server values are shown as zero.
            mCurLeftSecond = (mCurLeftSecond < 0) ? 0 : mCurLeftSecond;
            RefreshLeftSecond();

            // The first value is shown immediately. After each one-second wait, every page's timer
            // counts down, not only the selected one, so switching tabs shows an up-to-date time.
            yield return new WaitForSeconds(1);

            for (int i = 0; i < mChargeInfo.charge_info.Count; i++)
            {
                mChargeInfo.charge_info[i].left_second--;
            }
            if (mChargeAwardInfo != null)
            {
                mChargeAwardInfo.left_second--;
            }
            if (mSingleRechargeInfo != null)
            {
                mSingleRechargeInfo.left_second--;
            }
            if (mTreasureHouseInfo != null)
            {
                mTreasureHouseInfo.left_second--;
            }
        }
    }

    void RefreshLeftSecond()
    {
        // The seconds are split into days, hours, minutes and seconds. Example: 90061 shows 1 day,
        // 1 hour, 1 minute and 1 second.
        System.TimeSpan tmpTs = new System.TimeSpan(0, 0, mCurLeftSecond);
        mTimeCountLbl.text = string.Format(CDataMgr.GetText(41703), tmpTs.Days, tmpTs.Hours, tmpTs.Minutes, tmpTs.Seconds);
    }
    void OnQuestionTip()
    {
        if (mChargeInfo != null)
        {
            // The help tip opens only when the server sent non-empty help text.
            if (!string.IsNullOrEmpty(mChargeInfo.help))
            {
                Client.DoOpenQuestionTextTips(47304, mChargeInfo.help);
            }
        }
    }

    private void RefreshTab()
    {
        if (mChargeInfo == null) return;
        mTopTabLayout.childrens.Clear();
        for (int i = 0; i < mChargeInfo.charge_info.Count; i++)
        {
            var newClone = NGUITools.AddChildNotLoseScale(mTopTabLayout.gameObject, mTabPrefab, null);
            mTopTabLayout.AddChild(newClone);
            GameObjectOperator.SetGameObjectActive(newClone);
            UIRadioButton button = newClone.GetComponent<UIRadioButton>();
            // Each tab sends its user_data, the tab index, to this object's OnChooseTopTabs when
            // chosen.
            button.user_data_recvs = new GameObject[] { this.gameObject };
            button.user_data = i;
            button.GetComponentInChildren<UILabel>().text = mChargeInfo.charge_info[i].title;
            button.user_data_send_name = "OnChooseTopTabs";
        }
        if (mSingleRechargeInfo != null)
        {
            var newClone = NGUITools.AddChildNotLoseScale(mTopTabLayout.gameObject, mTabPrefab, null);
            mTopTabLayout.AddChild(newClone);
            GameObjectOperator.SetGameObjectActive(newClone);
            UIRadioButton button = newClone.GetComponent<UIRadioButton>();
            button.user_data_recvs = new GameObject[] { this.gameObject };
            // Special tabs carry the indices computed in SetUIOpenData, so OnChooseTopTabs can
            // route them past the normal range.
            button.user_data = SingleRecharge;
            button.GetComponentInChildren<UILabel>().text = mSingleRechargeInfo.title;
            button.user_data_send_name = "OnChooseTopTabs";
        }
        if (mChargeAwardInfo != null)
        {
            var newClone = NGUITools.AddChildNotLoseScale(mTopTabLayout.gameObject, mTabPrefab, null);
            mTopTabLayout.AddChild(newClone);
            GameObjectOperator.SetGameObjectActive(newClone);
            UIRadioButton button = newClone.GetComponent<UIRadioButton>();
            button.user_data_recvs = new GameObject[] { this.gameObject };
            button.user_data = RechargeAward;
            button.GetComponentInChildren<UILabel>().text = mChargeAwardInfo.title;
            button.user_data_send_name = "OnChooseTopTabs";

        }

        if (mTreasureHouseInfo != null)
        {
            var newClone = NGUITools.AddChildNotLoseScale(mTopTabLayout.gameObject, mTabPrefab, null);
            mTopTabLayout.AddChild(newClone);
            GameObjectOperator.SetGameObjectActive(newClone);
            UIRadioButton button = newClone.GetComponent<UIRadioButton>();
            button.user_data_recvs = new GameObject[] { this.gameObject };
            button.user_data = TransureHouse;
            button.GetComponentInChildren<UILabel>().text = mTreasureHouseInfo.title;
            button.user_data_send_name = "OnChooseTopTabs";

        }
        mTopTabLayout.mRefreshCount++;

        StartCoroutine(WaitSelectFirstTab());
    }

    IEnumerator WaitSelectFirstTab()
    {
        // Waits one frame after the tabs are added before clicking one.
        yield return 0;
        // Unity's overloaded comparison treats a destroyed component as null, so nothing is
        // clicked after the panel is gone.
        if (this == null || gameObject == null) yield break;
        //如果有标签，选中第一个
        if (mTopTabLayout.childrens.Count > 0)
        {
            // Simulates a click on the first tab, which reaches OnChooseTopTabs with index 0.
            mTopTabLayout.childrens[0].tran.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnChooseTopTabs(object obj)
    {
        // part is stored before the sign check, so the countdown follows even a negative
        // selection, although no cells change then.
        this.part = (int)obj;
        if (part < 0) return;
        ClearCellGo();
        // Indices below the normal-activity count select a normal activity. Higher indices select
        // a special page.
        if (part < mChargeInfo.charge_info.Count)
            ChooseNomalAct(part);
        else
            ChooseSpecialAct(part);
        mAwardParent.mRefreshCount++;
    }

    void ClearCellGo()
    {

        for (int i = 0; i < mAwardParent.childrens.Count; i++)
        {
            // Unity destroys these objects at the end of the frame. The list is cleared below, so
            // new cells start in an empty list.
            Object.Destroy(mAwardParent.childrens[i].tran.gameObject);
        }
        // Any running tween is stopped and the position reset, so the new cells start at the
        // original place.
        TweenPosition tp = mAwardParent.GetComponent<TweenPosition>();
        if (tp != null) tp.enabled = false;
        mAwardParent.transform.localPosition = this.mAwardParentOrgPos;
        mAwardParent.childrens.Clear();
    }


    //选择大类中普通的页签
    private void ChooseNomalAct(int part)
    {
        mCurSelectInfo = mChargeInfo.charge_info[part];
        // The countdown is clamped at zero here as well as in the coroutine.
        mCurLeftSecond = mCurSelectInfo.left_second;
        mCurLeftSecond = (mCurLeftSecond < 0) ? 0 : mCurLeftSecond;
        mTypeDescLbl.text = mCurSelectInfo.description;
        for (int i = 0; i < mCurSelectInfo.conditions.Count; i++)
        {

            var newClone = NGUITools.AddChild(mAwardParent.gameObject, mAwardCellPrefab);
            GameObjectOperator.SetGameObjectActive(newClone);
            // One cell is made per condition, and each cell also receives the whole activity
            // record.
            newClone.GetComponent<GiftPkgCell>().SetDate(mCurSelectInfo, mCurSelectInfo.conditions[i]);
            mAwardParent.AddChild(newClone);
        }
    }

    /// <summary>
    /// 充值返利
    /// </summary>
    private void ChooseRechargeAward()
    {
        for (int i = 0; i < mChargeAwardInfo.conditions.Count; i++)
        {
            var newClone = NGUITools.AddChild(mAwardParent.gameObject, mRechargeCellPrefab);
            GameObjectOperator.SetGameObjectActive(newClone);
            // Each reward cell gets its condition together with the page's total amount and
            // description.
            newClone.GetComponent<RechargeAwardCell>().SetDate(mChargeAwardInfo.conditions[i], mChargeAwardInfo.total_amount, mChargeAwardInfo.description);
            mAwardParent.AddChild(newClone);
        }
    }

    private void ChooseSingleRecharge()
    {
        for (int i = 0; i < mSingleRechargeInfo.item.Count; i++)
        {
            var newClone = NGUITools.AddChild(mAwardParent.gameObject, mSingleRechargeCellPrefab);
            GameObjectOperator.SetGameObjectActive(newClone);
            newClone.GetComponent<SingleRechargeCell>().SetDate(mSingleRechargeInfo.item[i], mSingleRechargeInfo.description);
            mAwardParent.AddChild(newClone);
        }
    }

    private void ChooseTreasureHouse()
    {
        for (int i = 0; i < mTreasureHouseInfo.shop_item.Count; i++)
        {
            var newClone = NGUITools.AddChild(mAwardParent.gameObject, mTreasureHouseCellPrefab);
            GameObjectOperator.SetGameObjectActive(newClone);
            // Each shop cell also receives its position in shop_item.
            newClone.GetComponent<TreasureHouseCell>().SetDate(mTreasureHouseInfo.shop_item[i], mTreasureHouseInfo.description, i);
            mAwardParent.AddChild(newClone);
        }
    }

    //选择大活动类型的活动
    private void ChooseSpecialAct(int part)
    {
        #region 充值返利
        // The extra -1 checks stop an absent page's -1 index from selecting that page.
        if (part == RechargeAward && RechargeAward != -1)
        {
            mTypeDescLbl.text = mChargeAwardInfo.description;
            ChooseRechargeAward();
        }
        #endregion
        #region 单倍返利
        else if (part == SingleRecharge && SingleRecharge != -1)
        {
            mTypeDescLbl.text = mSingleRechargeInfo.description;
            ChooseSingleRecharge();
        }
        #endregion
        #region 宝物阁
        else if (part == TransureHouse && TransureHouse != -1)
        {
            mTypeDescLbl.text = mTreasureHouseInfo.description;
            ChooseTreasureHouse();
        }
        #endregion
    }

}
