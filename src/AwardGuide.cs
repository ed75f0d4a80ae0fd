/*
 * Drives the left-side award guide panel: it shows or hides award cells, slides the button lists
 * in and out, and toggles the lottery indicator, all in response to client events. OnEnable and
 * OnDisable subscribe and unsubscribe the same six handlers. RefreshUI is the central refresh; the
 * gain, extension-button and status events all funnel into it, and it ends by updating the lottery
 * flag. Start captures the lists' resting position that later slide tweens return to.
 */
using UnityEngine;
using net_protocol;

public class AwardGuide : MonoBehaviour {

    public GameObject movelist;
    public GameObject movelistH;
    public GameObject awardNode;
    public GameObject awardBtn;
    public GameObject m_MoveEffect;         //左侧奖励按钮移动特效
    private GameObject mTarget;
    public GameObject m_AwdBtn;          //左侧奖励主按钮
    private GameObject m_Effect;         //左侧奖励按钮移动特效
    
    public AwardGuideCell[] m_Items;
    //ext
    public SimpleButtonObject[] extBtn;

    private Vector3 m_Pos;

    void OnEnable(){
        Client.Instance.AwardGuideStatus += RefreshUI;
        Client.Instance.OpenExtButton += OpenExtBtn;
        Client.Instance.OpenBigButton += OpenBigButton;
        Client.Instance.ReleaseAwardGainItem += ReleaseGain;
        Client.Instance.DiamondLotteryEnter += RefreshLottery;
        Client.Instance.ActivityIconShow += ShowIcon;
    }
    void Start()
    {
        if (Client.Instance.AwardGuideRequest)
        {
            RefreshUI();
        }
        
        // m_Pos is the resting position for both lists; it stays Vector3.zero until Start runs.
        m_Pos = movelist.transform.localPosition;

        RefreshLottery(null);
    }

    public GameObject m_LotteryFlag;
    public GameObject LotteryParticle;
    void RefreshLottery(S2CTimeDiamond result)
    {
        // The flag and particle are shown only while the main award button is active and the
        // client reports a drawable award; otherwise both are hidden.
        if (m_AwdBtn.activeSelf && Client.Instance.IsThereAwardCanBeDraw())
        {
            m_LotteryFlag.SetActive(true);
            LotteryParticle.SetActive(true);
        }
        else
        {
            m_LotteryFlag.SetActive(false);
            LotteryParticle.SetActive(false);
        }
    }

    void OnDisable(){
        Client.Instance.AwardGuideStatus -= RefreshUI;
        Client.Instance.OpenExtButton -= OpenExtBtn;
        Client.Instance.OpenBigButton -= OpenBigButton;
        Client.Instance.ReleaseAwardGainItem -= ReleaseGain;
        Client.Instance.DiamondLotteryEnter -= RefreshLottery;
        Client.Instance.ActivityIconShow -= ShowIcon;
    }

    void ShowIcon(int btn_type, bool isShow)
    {
        UIEasyLineFlowLayout line = this.gameObject.GetComponentInChildren<UIEasyLineFlowLayout>();
        if (line != null && line.Children != null && line.Children.Count > 0)
        {
            foreach (var child in line.Children)
            {
                // Children more than three offsets away vertically are moved to x 100 and shifted
                // up by three offsets. For example, with Offset 80 a child at y -300 exceeds 240
                // and moves to y -60.
                if (Mathf.Abs(child.transform.localPosition.y) > 3 * line.Offset)
                {
                    child.transform.localPosition = new Vector3(100, child.transform.localPosition.y + 3 * line.Offset, child.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// 奖励发放后，刷新界面
    /// </summary>
    /// <param name="minType">奖励MinType</param>
    void ReleaseGain(int minType)
    {
        // Only the first cell whose minType matches is decremented, then the loop stops. If none
        // match, nothing changes, but the UI and effect still refresh.
        foreach (var key in Client.Instance.AwardGuideDic.Keys)
        {
            AwardCell cell;
            Client.Instance.AwardGuideDic.TryGetValue(key, out cell);

            if (cell.minType == minType)
            {
                cell.count--;
                break;
            }
        }

        RefreshUI();

        Client.DoChangeAwardEffect();
    }

    /// <summary>
    /// 遮罩开关，奖励按钮移动开关
    /// </summary>
    void OpenBigButton(bool inside, float duration)
    {
        TweenMoveList(this.movelist, inside, duration);

        TweenMoveList(this.movelistH, inside, duration);
    }

    void TweenMoveList(GameObject movelist, bool inside, float duration)
    {
        if (movelist != null)
        {
            // Inside returns the list to m_Pos; otherwise it slides 400 units left. For example,
            // m_Pos.x of -500 gives -900.
            if (inside)
            {
                TweenPosition Tp = TweenPosition.Begin(movelist, duration, m_Pos);
                Tp.method = UITweener.Method.Linear;
            }
            else
            {
                TweenPosition Tp = TweenPosition.Begin(movelist, duration, new Vector3(m_Pos.x - 400, m_Pos.y, m_Pos.z));
                Tp.method = UITweener.Method.Linear;
            }
        }
    }

    void OpenExtBtn(string btnName)
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            bool show = false;
            AwardGuideCell item = m_Items[i];
            // Each cell is activated before SetDataWithID runs and is hidden afterwards only if it
            // should not show.
            item.gameObject.SetActive(true);
            show = item.SetDataWithID(this.awardNode, item.ID);
            if (item.ID != -1)
            {
                int minType = CDataMgr.DB_Award.GetData<int>(item.ID, WDB_AwardTableField.MinRewardType);
                // Growth and open-server awards ignore SetDataWithID's result and use the client's
                // show flags. The last growth cell becomes the effect target.
                if (minType == (int)AwardMinType.Award_Type_Growup)
                {
                    mTarget = item.gameObject;
                    show = Client.Instance.isShowGrowUp;
                }
                if (minType == (int)AwardMinType.Award_Type_OpenServer)
                {
                    show = Client.Instance.isShowOpenServer;
                }
            }
            if (!show)
            {
                item.gameObject.SetActive(false);
            }
        }

        RefreshLottery(null);
    }
    /// <summary>
    /// 增加一个服用试验品经验，奖励过去的特效
    /// </summary>
    private void CreateEffectForAward()
    {
        // Spawns the move effect under the award button at z -10 and tweens it over one second in
        // world space to the target's x and y. NGUI then calls Finish by name on this object.
        if (this.m_AwdBtn.activeSelf && mTarget != null)
        {
            m_Effect = NGUITools.AddChild(this.m_AwdBtn, m_MoveEffect);
            UIParticle particle = m_Effect.GetComponent<UIParticle>();
            particle.depth = 50;

            m_Effect.name = "AwardGuideEffect";
            m_Effect.layer = this.gameObject.layer;
            m_Effect.transform.localScale = new Vector3(50, 50, 1);
            m_Effect.transform.position = this.m_AwdBtn.transform.position;
            m_Effect.transform.localPosition = new Vector3(m_Effect.transform.localPosition.x, m_Effect.transform.localPosition.y, -10);

            Vector3 target = new Vector3(mTarget.transform.position.x, mTarget.transform.position.y, m_Effect.transform.position.z);
            TweenWorldPosition Tp = TweenWorldPosition.Begin(m_Effect, 1, target, false);

            Tp.callWhenFinished = "Finish";
            Tp.eventReceiver = this.gameObject;
        }
    }

    void Finish()
    {
        // Clearing the reference after destroying lets a later effect be spawned and tracked on
        // its own.
        GameObject.Destroy(m_Effect);
        m_Effect = null;
    }
}
