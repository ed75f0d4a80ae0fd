/*
 * Runs the gang GvG lobby panel. On Awake it subscribes to three client events, asks the server
 * for the panel data and the buffer list, and sets placeholder labels. Each GangGvGOpen reply goes
 * to OnPanelOpen, which restarts the countdown, sets the join/award button and redraws two
 * three-column tables (members and kill ranking) from the same item list, which is sorted in
 * place. While isActivityOn is true, Update resends the open request about every two seconds, so
 * the tables and countdown keep refreshing. OnDestroy must remove the same three handlers and stop
 * the countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using net_protocol;
using S2CMsg = net_protocol;
using C2SMsg = net_protocol;

public class GangGvGConroller : MonoBehaviour
{
    /// <summary>
    /// Each table row spans three labels, one in each column layout, so row r uses list indices
    /// r*3, r*3+1 and r*3+2.
    /// </summary>
    private const int mTitleNum = 3;
    private const int mVsMatchPanelShowLeftTime = 10;
    public GameObject mCloneHost;
    public GameObject mCloneHostLeftPivot;
    public UILineFlowLayout[] mOnlineMember;
    public UILineFlowLayout[] mDamageRankList;
    public GameObject[] mPage;
    public UIRadioButton[] mTab;
    public UIImageButton mJoinOrTakePrizeBtn;
    public UILabel mJoinOrTakePrizeBtnLbl;
    /// <summary>
    /// Flat list of member-table labels in the row layout given by mTitleNum; it only grows, and
    /// surplus rows are hidden for reuse.
    /// </summary>
    private List<UILabel> mMemberList;
    private List<UILabel> mRankList;
    public UILabel mFirstStartTimeLbl;
    public UILabel mSecondStartTimeLbl;
    public UILabel mMatchLeftTimeLbl;
    public UILabel mVsGangLbl;
    public UILabel mTitleLbl;
    /// <summary>
    /// Set from the server's on flag in RefreshBtnState and by OnActivityStart; while true, Update
    /// keeps polling.
    /// </summary>
    private bool isActivityOn = false;
    private float mTiming;
    private float curTime;
    private string mRemainTimeType = string.Empty;
    private S2CMsg.S2CGvGGangOpen curReq;
    private BtnState mBtnState;
    private MemberState mRoleState;
    /// <summary>
    /// Seconds left on the countdown; RunRemainTime lowers it by one per tick.
    /// </summary>
    private int timeLast;

    void Awake()
    {
        mTiming = 0;
        curTime = 0;
        isActivityOn = false;
        // Config entry 260 is read again in OnEnable, so re-showing the panel resets the scene id.
        Client.PvpMgr.CurSceneId = CDataMgr.GameConfig.GetData<int>(260, WDB_GameConfig.Param);

        Singleton<Client>.Instance.GangGvGOpen += OnPanelOpen;
        Singleton<Client>.Instance.GangGvGEnter += EnterScene;
        Singleton<Client>.Instance.ActivityStart += OnActivityStart;
        CClientSendMessage.SendGangGvGWinOpen();
        CClientSendMessage.SendGetBufferList(Client.PvpMgr.CurSceneId);

        mJoinOrTakePrizeBtnLbl.text = CDataMgr.GetText(10804);
        mFirstStartTimeLbl.text = CDataMgr.GetText(47341);
        mSecondStartTimeLbl.text = CDataMgr.GetText(47342);
        mMatchLeftTimeLbl.text = CDataMgr.GetText(47315) + ":--";
    }

    void OnEnable()
    {
        // Simulates a click on the first tab each time the panel is shown; DontRequireReceiver
        // means no error if nothing handles OnClick.
        mTab[0].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Client.PvpMgr.CurSceneId = CDataMgr.GameConfig.GetData<int>(260, WDB_GameConfig.Param);
    }

    void Update()
    {
        if (isActivityOn)
        {
            mTiming += Time.deltaTime;
            // The cast truncates, and the timer resets to zero rather than subtracting 2, so any
            // frame overshoot is dropped and each interval runs slightly over two seconds.
            if ((int)mTiming >= 2)
            {
                CClientSendMessage.SendGangGvGWinOpen();
                mTiming = 0;
            }
        }
    }

    void SetTitle()
    {
        if (Client.GangCityMgr.Gang == null || Client.GangCityMgr.Gang.CurGang == null)
        {
            mTitleLbl.text = "----";
            return;
        }
        mTitleLbl.text = Client.GangCityMgr.Gang.CurGang.gang_name;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangGvGOpen -= OnPanelOpen;
        Singleton<Client>.Instance.GangGvGEnter -= EnterScene;
        Singleton<Client>.Instance.ActivityStart -= OnActivityStart;

        if (null != mMemberList && mMemberList.Count > 0)
        {
            mMemberList.Clear();
            mMemberList = null;
        }

        for (int i = 0; i < mOnlineMember.Length; ++i)
        {
            mOnlineMember[i].childrens.Clear();
        }

        for (int i = 0; i < mDamageRankList.Length; ++i)
        {
            mDamageRankList[i].childrens.Clear();
        }

        CancelInvoke("RunRemainTime");
    }

    void OnClose()
    {
        Client.CurrentScene.PvpType = 0;
        CClientSendMessage.SendGangGvGClose();
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        this.gameObject.SetActive(false);
    }

    void OnOpenExChangeShop()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop(17);
    }

    /// <summary>
    /// The comparers take B.CompareTo(A), so larger values come first: powers 500 and 300 compare
    /// as -1 and 500 sorts ahead.
    /// </summary>
    static Comparison<S2CMsg.S2CGvGMember> sortByPower = delegate(S2CMsg.S2CGvGMember displayA, S2CMsg.S2CGvGMember displayB)
    {
        return displayB.combat_power.CompareTo(displayA.combat_power);
    };

    static Comparison<S2CMsg.S2CGvGMember> sortByKillCount = delegate(S2CMsg.S2CGvGMember displayA, S2CMsg.S2CGvGMember displayB)
    {
        return displayB.kill_count.CompareTo(displayA.kill_count);
    };

    static Comparison<S2CMsg.S2CGvGMember> sortByStatus = delegate(S2CMsg.S2CGvGMember displayA, S2CMsg.S2CGvGMember displayB)
    {
        return displayB.status.CompareTo(displayA.status);
    };

    /// <summary>
    /// Order matters: the member table sorts req.item and reads it before RefreshRankList re-sorts
    /// the same list by kill count.
    /// </summary>
    void OnPanelOpen(S2CMsg.S2CGvGGangOpen req)
    {
        curReq = req;
        SetRemainTime(req.on, req.room_close, req.ready_left_second);
        RefreshMemberList(req);
        RefreshRankList(req);
    }

    void RefreshBtnState(S2CMsg.S2CGvGGangOpen req)
    {
        isActivityOn = req.on;

        if(req.room_close)
        {
            mMatchLeftTimeLbl.text = CDataMgr.GetText(47315) + ":--";
        }

        mJoinOrTakePrizeBtnLbl.text =  req.award? CDataMgr.GetText(69) : CDataMgr.GetText(10804);
        mBtnState = req.award ? BtnState.AwardState : BtnState.JoingState;
    }

    void RefreshMemberList(S2CMsg.S2CGvGGangOpen req)
    {
        GameObject mItem = null;
        UILabel lbl = null;
        if (null == mMemberList)
        {
            mMemberList = new List<UILabel>();
        }
        // The status sort runs last, so status decides the final order.
        req.item.Sort(sortByPower);
        req.item.Sort(sortByStatus);
        // Runs before the loop so the death text set for the player's own row overrides the
        // join/award label.
        RefreshBtnState(req);

        int i = 0;

        for (; i < req.item.Count; ++i)
        {
            // A row is missing once i reaches the built row count. Example: 12 labels make 4 rows,
            // so the fifth member (i = 4) clones one label into each column, adding indices 12 to
            // 14.
            if (i >= mMemberList.Count / mTitleNum)
            {
                mItem = NGUITools.AddChildNotLoseScale(mOnlineMember[0].gameObject, mCloneHost);
                lbl = mItem.GetComponent<UILabel>();
                mMemberList.Add(lbl);
                mOnlineMember[0].AddChild(mItem);

                mItem = NGUITools.AddChildNotLoseScale(mOnlineMember[1].gameObject, mCloneHost); 
                lbl = mItem.GetComponent<UILabel>();
                mMemberList.Add(lbl);
                mOnlineMember[1].AddChild(mItem);

                mItem = NGUITools.AddChildNotLoseScale(mOnlineMember[2].gameObject, mCloneHost);
                lbl = mItem.GetComponent<UILabel>();
                mMemberList.Add(lbl);
                mOnlineMember[2].AddChild(mItem);
            }

            S2CGvGMember member = req.item[i];

            // For the local player's own row, a dead status disables the button and replaces its
            // label.
            if (member.role_id == Client.ClientRole.role_id)
            {
                mJoinOrTakePrizeBtn.enable = (member.status == (int)MemberState.Death) ? false : true;
                mRoleState = (MemberState)member.status;

                if (member.status == (int)MemberState.Death)
                {
                    mJoinOrTakePrizeBtnLbl.text = CDataMgr.GetText(47323);
                }
            }

            string name = member.role_name;
            // Names longer than five characters keep their first five plus "..": "Alexander"
            // becomes "Alexa..".
            if (name.Length > 5)
            {
                name = name.Substring(0, 5);
                name += "..";
            }

            GameObjectOperator.SetGameObjectActive(mMemberList[i * mTitleNum]);
            mMemberList[i * mTitleNum].text = name;

            int power = member.combat_power;
            // Powers of 100000 or more are shown in units of ten thousand through format text
            // 5208: 123456 passes 12, while 99999 prints as is.
            string pStr = power / 100000 > 0 ? string.Format(CDataMgr.GetText(5208), (power / 10000)) : power.ToString();

            GameObjectOperator.SetGameObjectActive(mMemberList[i * mTitleNum + 1]);
            mMemberList[i * mTitleNum + 1].text = pStr;
            GameObjectOperator.SetGameObjectActive(mMemberList[i * mTitleNum + 2]);

            // Default and Death each have their own text; any other status shows text 47322.
            mMemberList[i * mTitleNum + 2].text = member.status == (int)MemberState.Default ? CDataMgr.GetText(47320) :
                             member.status == (int)MemberState.Death ? CDataMgr.GetText(47321) : CDataMgr.GetText(47322);
        }

        // Rows past the current count are hidden, not destroyed: with 6 rows built and 4 members,
        // rows 4 and 5 are hidden.
        for (int count = i; count < mMemberList.Count / mTitleNum; ++count)
        {
            SetGameObject(mMemberList, count, false);
        }
        RefreshLayOut(mOnlineMember);
    }

    void RefreshRankList(S2CMsg.S2CGvGGangOpen req)
    {
        GameObject mItem = null;
        UILabel lbl = null;
        if (null == mRankList)
        {
            mRankList = new List<UILabel>();
        }

        // Sorts the shared list in place, so curReq.item is left in kill-count order.
        req.item.Sort(sortByKillCount);

        int i = 0;
        for (; i < req.item.Count; ++i)
        {
            if (i >= mRankList.Count / mTitleNum)
            {
               mItem = NGUITools.AddChildNotLoseScale(mDamageRankList[0].gameObject, mCloneHost);
               lbl = mItem.GetComponent<UILabel>();
               mRankList.Add(lbl);
               mDamageRankList[0].AddChild(mItem);

               mItem = NGUITools.AddChildNotLoseScale(mDamageRankList[1].gameObject, mCloneHost);
               lbl = mItem.GetComponent<UILabel>();
               mRankList.Add(lbl);
               mDamageRankList[1].AddChild(mItem);

               mItem = NGUITools.AddChildNotLoseScale(mDamageRankList[2].gameObject, mCloneHost);
               lbl = mItem.GetComponent<UILabel>();
               mRankList.Add(lbl);
               mDamageRankList[2].AddChild(mItem);
            }

            string name = req.item[i].role_name;
            if (name.Length > 5)
            {
                name = name.Substring(0, 5);
                name += "..";
            }

            GameObjectOperator.SetGameObjectActive(mRankList[i * mTitleNum]);
            mRankList[i * mTitleNum].text = name;

            int power = req.item[i].combat_power;
            string pStr = power / 100000 > 0 ? string.Format(CDataMgr.GetText(5208), (power / 10000)) : power.ToString();

            GameObjectOperator.SetGameObjectActive(mRankList[i * mTitleNum + 1]);
            mRankList[i * mTitleNum + 1].text = pStr;
            GameObjectOperator.SetGameObjectActive(mRankList[i * mTitleNum + 2]);
            // The rank table differs from the member table only in its third column, which shows
            // kill count instead of status.
            mRankList[i * mTitleNum + 2].text = req.item[i].kill_count.ToString();
        }

        for (int count = i; count < mRankList.Count / mTitleNum; ++count)
        {
            SetGameObject(mRankList, count, false);
        }
        RefreshLayOut(mDamageRankList);
    }

    void SetPage1()
    {
        mPage[0].SetActive(true);
        mPage[1].SetActive(false);
    }

    void SetPage2()
    {
        mPage[0].SetActive(false);
        mPage[1].SetActive(true);
    }

    /// <summary>
    /// Cancelling first means each poll restarts the countdown from the server's value. Activity
    /// off, or closed with a negative time, shows "--". Open but not closed shows text 47380.
    /// Closed with time of zero or more starts the countdown at once, ticking every second.
    /// </summary>
    void SetRemainTime(bool on, bool roomClose, int leftTime)
    {
        mRemainTimeType = CDataMgr.GetText(47315);
        timeLast = leftTime;
        CancelInvoke("RunRemainTime");
        if (on)
        {
            if (roomClose)
            {
                if (timeLast >= 0)
                {

                    CancelInvoke("RunRemainTime");
                    InvokeRepeating("RunRemainTime", 0, 1);
                }
                else
                {
                    mMatchLeftTimeLbl.text = mRemainTimeType + "--";
                }
            }
            else
            {
                mMatchLeftTimeLbl.text = mRemainTimeType + CDataMgr.GetText(47380);
            }
        }
        else
        {
            mMatchLeftTimeLbl.text = mRemainTimeType + "--";
        }
    }

    /// <summary>
    /// The label shows the value before it is lowered. Starting from 2 it reads 00:00:02, then
    /// 00:00:01, and at 0 the formatted text is replaced by text 47380 and the repeat stops.
    /// </summary>
    void RunRemainTime()
    {
        mMatchLeftTimeLbl.text = mRemainTimeType + ChangeTimeStyle(timeLast);
        if (timeLast <= 0)
        {
            mMatchLeftTimeLbl.text = mRemainTimeType + CDataMgr.GetText(47380);
            CancelInvoke("RunRemainTime");
        }
        timeLast--;
    }

    void OnQuestionTip()
    {
        int titleTxtId = 47410;
        List<int> list = new List<int>();
        list.Add(47399);
        list.Add(47400);
        list.Add(47401);
        list.Add(47402);
        Client.DoOpenQuestionTips(titleTxtId, list);
    }

    /// <summary>
    /// Shows or hides the three labels that make up one row.
    /// </summary>
    void SetGameObject(List<UILabel> list, int index, bool active)
    {
        for (int i = 0; i < mTitleNum;++i )
        {
            list[index * mTitleNum + i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Raises each column layout's refresh counter by 2.
    /// </summary>
    void RefreshLayOut(UILineFlowLayout[] lineLay)
    {
        for (int i = 0; i < lineLay.Length; ++i)
        {
            lineLay[i].mRefreshCount += 2;
        }
    }

    /// <summary>
    /// Splits seconds into zero-padded h:m:s. Example: 3725 gives h = 1, then 125 left, m = 2, s =
    /// 5, so "01:02:05". Hours above 99 print in full.
    /// </summary>
    string ChangeTimeStyle(int timeSec)
    {
        int h = timeSec / 3600;
        timeSec -= h * 3600;
        int m = timeSec / 60;
        timeSec -= m * 60;
        int s = timeSec;
        string rutStr = string.Empty;
        rutStr += h > 9 ? h + ":" : h > 0 ? "0" + h + ":" : "00:";
        rutStr += m > 9 ? m + ":" : m > 0 ? "0" + m + ":" : "00:";
        rutStr += s > 9 ? s.ToString() : s > 0 ? "0" + s : "00";
        return rutStr;
    }

    void OnOpenRewardGetPanel()
    {
        string rewardUIPath = "NewUI/NewUIPrefabs/GangGvG15/RewardGetUI";
        GameObject gvgWinPanelPrefab = (GameObject)Resources.Load(rewardUIPath, typeof(GameObject));
        // The reward panel is added under this panel's parent, as a sibling, and placed at z =
        // -55.
        GameObject rewardPanel = NGUITools.AddChild(this.gameObject.transform.parent.gameObject, gvgWinPanelPrefab);
        rewardPanel.transform.localPosition = new Vector3(0, 0, -55f);
    }

    void AwardOrJoinBtnClick()
    {
        // Cleared before either branch, so it is reset even when only the reward panel opens.
        Client.CurrentScene.IsPveMoreServer = false;
        if (mBtnState == BtnState.AwardState)
        {
            OnOpenRewardGetPanel();
        }
        else
        {
            // With the network limit on, the ready request is sent only on a local-area
            // connection; otherwise tip 47134 shows and nothing is sent.
            if (GameDefine.IsLimitNetwork && Application.internetReachability !=  NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                Client.DoTishiCentreSimple(47134, 1);
                return;
            }

            CClientSendMessage.SendGangGvGReady();
        }
    }

    void EnterScene(S2CGroupGameRoom req)
    {
        // The room message is not read; any enter event loads the PvP scene.
        Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVP);
    }

    void OnActivityStart(int curAcId)
    {
        // Only a match with the activity id in config entry 267 turns polling on; turning it off
        // comes only from RefreshBtnState.
        if (curAcId == CDataMgr.GameConfig.GetData<int>(267, WDB_GameConfig.Param))
        {
            isActivityOn = true;
        }
    }
}
