/*
 * Runs the window where a daily quest is finished: the player picks one award cell and pays its
 * cost. SetQuestData must be called first. It fills every cell, arranges the buttons by quest
 * state, then clicks the first cell, whose OnSelectAward message sets mCurSelectIndex and the
 * award text. Finishing compares the cost with the two diamond balances and sends one of two
 * finish requests. The window destroys itself on cancel, on close, or on any quest change.
 */
using UnityEngine;

public class DailyQuestBuyController : MonoBehaviour
{
    private Quest m_Quest;

    public DailyQuestBuyAwardCell[] mAwardCells;

    public UILabel mDiamondCostLbl;

    public UILabel mAwardInfoLbl;

    public UILabel FinishInfoLbl;

    public Transform mDirectFinishiCostLbl;

    public GameObject mFinishBtn;

    public Vector3 mFinishBtnPos = Vector3.zero;

    public GameObject mCancleBtn;

    /// <summary>
    /// Holds -1 until the first selection. After that it holds the DailyQuestBuy ID of the chosen
    /// cell, which is the key for the Num and Cost lookups.
    /// </summary>
    private int mCurSelectIndex = -1;

    void OnEnable()
    {
        // Any quest change closes the window, so it never acts on a quest state that is out of
        // date.
        Client.Instance.QuestChange += OnCancleBtn;
    }

    void OnDisable()
    {
        Client.Instance.QuestChange -= OnCancleBtn;
    }

    public void SetQuestData(Quest quest)
    {
        m_Quest = quest;
        for (int i = 0; i < mAwardCells.Length; ++i)
        {
            // The ID column of row i becomes the key of cell i.
            mAwardCells[i].SetIndex(CDataMgr.DailyQuestBuy.GetDataByNumber<int>(i, WDB_DailyQuestBuy.ID), gameObject);
        }

        if (m_Quest.State == QuestState.QS_Finishable)
		{
			GameObjectOperator.SetGameObjectUnActive(mDirectFinishiCostLbl);
			GameObjectOperator.SetGameObjectActive(mFinishBtn);
			GameObjectOperator.SetGameObjectActive(FinishInfoLbl);
			mFinishBtn.transform.localPosition = mFinishBtnPos;
        }
        else
        {
			// When the quest is not yet finishable, finishing also costs FinishedDailyCoin. That
			// amount is shown here, and the cancel button is offered.
			GameObjectOperator.SetGameObjectActive(mDirectFinishiCostLbl);
			mDirectFinishiCostLbl.GetChild(0).GetComponent<UILabel>().text = string.Format(CDataMgr.GetText(41102), CPlayerConfig.FinishedDailyCoin);
			GameObjectOperator.SetGameObjectActive(mFinishBtn);
			GameObjectOperator.SetGameObjectActive(mCancleBtn);
        }

        // Selecting the first cell sends OnSelectAward, so the window never shows without a chosen
        // award.
        mAwardCells[0].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

    }

    void OnSelectAward(int index)
    {
        if (index != mCurSelectIndex)
        {
            mCurSelectIndex = index;
            RefreshUI();
        }
    }

    void OnClose()
    {
        GameObject.Destroy(gameObject);
    }

    private string PackAwardStr()
    {
        string splitstr = CDataMgr.GetText(7172);
        // Num is read relative to Client.TENTHOUSAND. The multiplier is 1 + value / TENTHOUSAND,
        // so a Num of 1.5 × TENTHOUSAND gives 1.5 times the daily exp or money, and a Num equal to
        // TENTHOUSAND gives exactly 1.
        int value = CDataMgr.DailyQuestBuy.GetData<int>(mCurSelectIndex, WDB_DailyQuestBuy.Num) - Client.TENTHOUSAND;
        if (Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(96)) // 配置了GameConfig第96位.
        {
            splitstr += CDataMgr.GetText(EClientText.E_CT_3003) + " : ";
            splitstr += ColorOperation.MakeWhiteColor(WDB_Daily.GetDailyExp(Client.ClientRole.level) * (1 + (float)value / (float)Client.TENTHOUSAND));
        }
        else
        {
            splitstr += CDataMgr.GetText(EClientText.E_CT_3004) + " : ";
            splitstr += ColorOperation.MakeWhiteColor(WDB_Daily.GetDailyMoney(Client.ClientRole.level) * (1 + (float)value / (float)Client.TENTHOUSAND));
        }
        return splitstr;
    }

    void OnFinishBtn()
    {
		// When the combined blue and red balance is too low, CheckBlueAndRedDiamond takes over,
		// and SendFinishMessage runs only through its callback.
		if (GetCost() > (Client.BlueDiamond + Client.RedDiamond))
		{
			ClientOperator.CheckBlueAndRedDiamond(GetCost(),
													CDataMgr.GetText(3008),
													delegate { SendFinishMessage(); },
													false);
		}
		else
		{
			SendFinishMessage();
		}
    }

    void SendFinishMessage()
    {
        if (m_Quest.State == QuestState.QS_Finishable)
        {
			CClientSendMessage.SendDailyQuestFinished(m_Quest.ID, mCurSelectIndex);
        }
        else
        {
            CClientSendMessage.SendDailyQuestDiamondFinished(m_Quest.ID, mCurSelectIndex);
        }
    }

    void OnCancleBtn()
    {
        GameObject.Destroy(gameObject);
    }

    private int GetCost()
    {
        int cost = CDataMgr.DailyQuestBuy.GetData<int>(mCurSelectIndex, WDB_DailyQuestBuy.Cost);
        // A negative table cost counts as 0. FinishedDailyCoin is added only when the quest is not
        // finishable, which matches the cost label set in SetQuestData.
        cost = cost < 0 ? 0 : cost;
        if (m_Quest.State != QuestState.QS_Finishable)
        {
            cost += CPlayerConfig.FinishedDailyCoin;
        }
        return cost;
    }

    private void RefreshUI()
    {
        mAwardInfoLbl.text = PackAwardStr();
    }


}
