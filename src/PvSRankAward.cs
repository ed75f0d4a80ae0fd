/*
 * Drives a rank-award panel from three events raised by the Client singleton. The step-info event
 * rebuilds the rank list, the player's own reward row, the title and a countdown from the award
 * tables in Client.PvPStrideRankMgr. The point-state event updates the ratio and diamond labels,
 * and the award-success event shows a tip and disables the matching button. For the final section
 * the panel also looks for a soul item among the rewards and plays its model in a separate
 * GhostAvatar node. The flags awardFlag and pointFlag, set by the two refresh handlers, decide
 * which award buttons are enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class PvSRankAward : MonoBehaviour {

    public UILabel m_TitleLabel;
    public UILabel m_TimeLabel;
    public UILabel m_OrderLabel;
    public UILabel m_PointLabel;
    public UILabel m_ChangePointLabel;
    public UILabel m_ChangeDiamondLabel;
    public UILabel m_LastOrderPoint;
    public GameObject m_ItemPrefab;
    public GameObject m_CellPrefab;
    public GameObject m_CellParent;
    public GameObject m_MyAwardParent;
    public UIImageButton m_GetAwardBtn;


    /// <summary>
    /// True while the countdown runs: RefreshUI sets it when time remains, and updateTimes clears
    /// it once seconds reaches zero.
    /// </summary>
    private bool m_updateTimeFlag;
    /// <summary>
    /// Accumulates frame time so that Update calls updateTimes roughly once per second.
    /// </summary>
    private float mDelta;
    /// <summary>
    /// Remaining countdown seconds, seeded from the hastime argument and decremented once per tick.
    /// </summary>
    private int seconds;
    /// <summary>
    /// Last step received by RefreshUI; the click handlers compare it with 3, and
    /// RefreshPointStatus passes it to CheckGetAwardBtn.
    /// </summary>
    private int m_step;
    public GameObject m_MsgBox;
    public UIImageButton m_AwardBtn;
    public UIImageButton m_PointBtn;
    public UILabel m_GhostName;
    /// <summary>
    /// True when the last btnStatus was 0; pointFlag is true when the last point status was 0. Both
    /// start false.
    /// </summary>
    private bool awardFlag;
    private bool pointFlag;
    /// <summary>
    /// Set only when FindGhostIDFromWinner finds a match; otherwise it keeps its previous value,
    /// which starts at 0.
    /// </summary>
    private int m_SoulID;

    /// <summary>
    /// Latest values from RefreshPointStatus; until that event arrives, RefreshMyRatio shows 0 for
    /// both.
    /// </summary>
    private float myRatio = 0.0f;
    private float myDiamond = 0.0f;
    private GhostAvatar avatar;

    public GameObject m_soulInfo;

    /// <summary>
    /// The panel owns these spawned children so that each rebuild can destroy the previous set
    /// first.
    /// </summary>
    private List<GameObject> m_RankCells = new List<GameObject>();
    private List<GameObject> m_MyAwardItems = new List<GameObject>();


	void Awake () 
    {
        // Subscribed in Awake and removed in OnDestroy, so the handlers run even while the object
        // is inactive.
        Singleton<Client>.Instance.ConsumeStepInfo += RefreshUI;
        Singleton<Client>.Instance.ChangePointState += RefreshPointStatus;
        Singleton<Client>.Instance.GetAwardSuccess += AwardSuccess;
	}
	
	void OnDestroy () {
        Singleton<Client>.Instance.ConsumeStepInfo -= RefreshUI;
        Singleton<Client>.Instance.ChangePointState -= RefreshPointStatus;
        Singleton<Client>.Instance.GetAwardSuccess -= AwardSuccess;
	}

    void OnEnable()
    {
        // Hides the soul info panel each time this panel is shown, so it never reopens left over
        // from an earlier view.
        if (m_soulInfo != null)
        {
            m_soulInfo.SetActive(false);
        }
    }

    /// <summary>
    /// A btnStatus of 0 means the award can be claimed. A positive rankIndex is shown as a rank;
    /// otherwise a no-rank text is shown together with lastPoint.
    /// </summary>
    void RefreshUI(int step, int rankIndex, int hastime, int btnStatus, int lastPoint)
    {
        awardFlag = btnStatus == 0;
        m_GetAwardBtn.enable = awardFlag;

        if (rankIndex > 0)
        {
            m_OrderLabel.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_7029), rankIndex);
            m_LastOrderPoint.text = string.Empty;
        }
        else
        {
            m_OrderLabel.text = CDataMgr.GetText(EClientText.E_CT_3178);

            m_LastOrderPoint.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3187), lastPoint);
        }

        m_PointLabel.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_7207), Client.PvPStrideRankMgr.MyPoint);

        seconds = hastime;
        m_ChangePointLabel.text = string.Empty;
        m_TitleLabel.text = string.Empty;

        m_step = step;

        // The first and second sections show their award table without point data. The final
        // section also passes rankPoint, fills the ratio labels and shows the soul model. Any
        // other step only updates the labels and the countdown.
        switch ((Sections)step)
        {
            case Sections.FirstAwardSection:
                RefreshRankList(Client.PvPStrideRankMgr.rankAward1, null);
                RefreshMyAwardList(rankIndex, Client.PvPStrideRankMgr.rankAward1);
                m_TitleLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3166), Client.PvPStrideRankMgr.BtnText1);
                break;
            case Sections.SecondAwardSection:
                RefreshRankList(Client.PvPStrideRankMgr.rankAward2, null);
                RefreshMyAwardList(rankIndex, Client.PvPStrideRankMgr.rankAward2);
                m_TitleLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3166), Client.PvPStrideRankMgr.BtnText2);
                break;
            case Sections.FinalAwardSection:
                m_MsgBox.SetActive(false);
                // The final section disables the button whatever btnStatus was. CheckGetAwardBtn
                // can enable it again later, when it receives step 3 or 4 and either flag is true.
                m_GetAwardBtn.enable = false;
                RefreshRankList(Client.PvPStrideRankMgr.rankAward3, Client.PvPStrideRankMgr.rankPoint);
                RefreshMyAwardList(rankIndex, Client.PvPStrideRankMgr.rankAward3);
                RefreshMyRatio(Client.PvPStrideRankMgr.rankPoint);
                FindGhostIDFromWinner(Client.PvPStrideRankMgr.rankAward3);
                DisplayGhost();

                m_TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_7164);
                break;
            default:
                break;
        }

        // When time remains and MyRank is positive, the rank text written above is replaced with
        // MyRank. updateTimes runs at once so the label does not wait a second for its first
        // value.
        if (seconds > 0)
        {
            if(Client.PvPStrideRankMgr.MyRank >0)
            {
                m_OrderLabel.text = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_7029), Client.PvPStrideRankMgr.MyRank);
            }
            updateTimes();
            m_updateTimeFlag = true;
        }
        else
        {
            m_TimeLabel.text = CDataMgr.GetText(EClientText.E_CT_3171);
        }

    }

    void RefreshRankList(List<net_protocol.PBWorldRankAward> awards, List<net_protocol.PBWorldRankPointParam> points)
    {
        // One cell per award range is stacked downward, with y = 108 - 116 * index, giving 108, -8
        // and -124 for the first three. The drag target is the parent, so dragging any cell moves
        // the whole list.
        GameObjectOperator.DestroyAll(m_RankCells);
        int index = 0;
        Vector3 position = Vector3.zero;
        foreach (var award in awards)
        {
            GameObject cell = NGUITools.AddChild(m_CellParent, m_CellPrefab);
            m_RankCells.Add(cell);
            PvPstrideAwardCell pvp = cell.GetComponent<PvPstrideAwardCell>();
            pvp.SetData(award.ceil, award.floor, award.awards, points);
            UIDragObject uiDragObj = cell.GetComponent<UIDragObject>();
            uiDragObj.target = m_CellParent.transform;
            position.y = 108 - 116 * index;
            cell.transform.localPosition = position;
            index++;
        }
    }

    void RefreshMyAwardList(int rank, List<net_protocol.PBWorldRankAward> awards)
    {
        // Old items are cleared first, so the row stays empty when the rank is 0 or below or no
        // range matches.
        GameObjectOperator.DestroyAll(m_MyAwardItems);
        if (rank > 0)
        {
            foreach (var award in awards)
            {
                // Takes the first range with floor <= rank <= ceil; for example, rank 5 matches
                // floor 4, ceil 10.
                if (award.floor <= rank && rank <= award.ceil)
                {
                    ShowAwardItem(award.awards);
                    break;
                }
            }
        }
    }

    void RefreshMyRatio(List<net_protocol.PBWorldRankPointParam> points)
    {
        // Both labels come from fields set by RefreshPointStatus; a ratio of 12.5 is shown as
        // "12.5%".
        m_ChangePointLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3168), string.Format("{0}%",myRatio));
        m_ChangeDiamondLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3184), myDiamond);
    }

    void FindGhostIDFromWinner(List<net_protocol.PBWorldRankAward> awards)
    {
        // Scans ranges and their rewards in order and stops at the first type-3 item whose
        // Function field in the item table is 800.
        foreach (var award in awards)
        {
            foreach (var item in award.awards)
            {
                if (item.type == 3)
                {
                    int function = CDataMgr.Item.GetData<int>((int)item.param1, CItemTableField.Function);
                    if (function == 800)
                    {
                        m_SoulID = (int)item.param1;
                        return;
                    }
                }
            }
        }
    }



    void ShowAwardItem(List<net_protocol.PBAward> awards)
    {
        // Only type-3 rewards with a positive id are shown, at x = -80 + 82 * index, so -80, 2,
        // 84. Because index counts only the shown items, skipped rewards leave no gaps.
        Vector3 pos = Vector3.zero;
        int index = 0;
        foreach (var item in awards)
        {
            if (item.type == 3)
            {
                int itemid = Convert.ToInt32(item.param1);
                if (itemid > 0)
                {
                    GameObject obj = NGUITools.AddChild(m_MyAwardParent, m_ItemPrefab);
                    m_MyAwardItems.Add(obj);
                    pos.x = -80 + index * 82;
                    obj.transform.localPosition = pos;
                    ItemCellProto cell = obj.GetComponent<ItemCellProto>();
                    cell.SetItemProto(itemid);
                    BoxCollider collider = cell.collider as BoxCollider;
                    Vector3 size = collider.size;
                    size.z = -13;
                    collider.size = size;
                    // The count is shown only when param2 is positive.
                    if (item.param2 > 0)
                    {
                        cell.SetItemCountAdColor_ab(item.param2);
                    }
                    index++;
                }
            }

        }
    }

    void DisplayGhost()
    {
        // A CItem built from m_SoulID supplies the quality colour and the name; the name is
        // wrapped in NGUI colour tags as [colour]name[-].
        CItem item = new CItem();
        item.Init(m_SoulID, 0, 0, string.Empty, null);
        string color = ColorOperation.GetNameColorStrByQuality(item.ConstGhost.GetQualityLevel());
        m_GhostName.text = string.Format("[{0}]{1}[-]", color, item.ConstGhost.GetName(item.MutableGhost.BreakLevel));

        ModelPlayer model = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
        if (model != null)
        {
            // The GhostAvatar node is shown before the lookup, because GameObject.Find only
            // returns active objects. The avatar is stored so that OnCloseClick can clear its
            // animation.
            Client.DoUINodeShow("GhostAvatar", true);
            string clipName = Client.GhostMar.GetActorClipByID(model.Actor);
            //显示这个鬼的模型
            GameObject parent = GameObject.Find("GhostAvatar");
            if (parent != null)
            {
                avatar = parent.GetComponentInChildren<GhostAvatar>();
                if (avatar != null)
                {
                    avatar.PlayAnimation(item.ConstGhost.GetID(),clipName, model.Before, model.After, 0.8f);
                }
            }
        }
    }

    void OnGetAwardClick()
    {
        // The message box opens only at step 3, with each button enabled according to its flag.
        if (m_step == 3)
        {
            m_MsgBox.SetActive(true);
            m_AwardBtn.enable = awardFlag;
            m_PointBtn.enable = pointFlag;
        }
    }

    void OnCloseClick()
    {
        // At step 3 this clears the avatar and hides both the ghost and the final panel; at any
        // other step it hides the award panel. Both paths reopen PvPStrideRankUI.
        if (m_step == 3)
        {
            if (avatar != null)
            {
                avatar.ClearAnimation();
            }
            Client.DoUINodeShow("GhostAvatar", false);
            Client.DoUINodeShow("PvPstrideRankFinalAward", false);
        }
        else
        {
            Client.DoUINodeShow("PvPstrideRankAward", false);
        }
        Client.DoUINodeShow("PvPStrideRankUI", true);
    }

    void Update()
    {
        if (m_updateTimeFlag)
        {
            mDelta += Time.smoothDeltaTime;
            if (mDelta >= 1f)
            {
                updateTimes();
                // mDelta is reset to zero rather than reduced by one, so the time beyond one
                // second is dropped and ticks run slightly later than real seconds.
                mDelta = 0f;
            }
        }
    }

    void updateTimes()
    {
        //显示倒计时
        if (seconds > 0)
        {
            // For example, 3725 seconds shows 01:02:05. Hours are taken modulo 60, so 61 hours
            // shows as 01.
            int h = (seconds / 3600) % 60;
            int m = (seconds / 60) % 60;
            int s = (seconds) % 60;
            string time = string.Format("{0:d2}:{1:d2}:{2:d2}", h, m, s);
            m_TimeLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3167), time);
            // The value is shown before the decrement; when seconds reaches 0, the next tick shows
            // the finished text and stops the ticking.
            seconds--;
        }
        else
        {
            m_updateTimeFlag = false;
            m_TimeLabel.text = CDataMgr.GetText(EClientText.E_CT_3171);
        }

    }

    void RefreshPointStatus(int status, float ratio, int diamond)
    {
        // A status of 0 means the point award can be claimed.
        pointFlag = status == 0;
        myDiamond = diamond;
        myRatio = ratio;
        RefreshMyRatio(Client.PvPStrideRankMgr.rankPoint);
        CheckGetAwardBtn(m_step);

    }

    void OnAwardClick()
    {

    }

    void OnPointClick()
    {

    }

    void OnCloseBoxClick()
    {
        m_MsgBox.SetActive(false);
    }

    void AwardSuccess(int step, int score)
    {
        // Claim tips are shown for the first and second sections, which disable the get-award
        // button. The final and point sections disable their message-box button and then re-check
        // the get-award button using the existing flags, which this handler does not change.
        switch ((Sections)step)
        {
            case Sections.FirstAwardSection:
                TextTip.Add("Prefab/UI/TextTip", m_GetAwardBtn.gameObject, CDataMgr.GetText(EClientText.E_CT_7087), Color.green, Vector3.zero);
                m_GetAwardBtn.enable = false;
                break;
            case Sections.SecondAwardSection:
                TextTip.Add("Prefab/UI/TextTip", m_GetAwardBtn.gameObject, CDataMgr.GetText(EClientText.E_CT_7087), Color.green, Vector3.zero);
                m_GetAwardBtn.enable = false;
                break;
            case Sections.FinalAwardSection:
                TextTip.Add("Prefab/UI/TextTip", m_AwardBtn.gameObject, CDataMgr.GetText(EClientText.E_CT_7087), Color.green, Vector3.zero);
                m_AwardBtn.enable = false;
                CheckGetAwardBtn(step);
                break;
            case Sections.PointAwardSection:
                TextTip.Add("Prefab/UI/TextTip", m_PointBtn.gameObject, CDataMgr.GetText(EClientText.E_CT_3174)+score.ToString(), Color.green, Vector3.zero);
                m_PointBtn.enable = false;
                CheckGetAwardBtn(step);
                break;
            default:
                break;
        }        
    }

    void CheckGetAwardBtn(int step)
    {
        // Only steps 3 and 4 are handled: the button is enabled while either flag is true. Any
        // other step leaves the button as it is.
        if (step == 3 || step == 4)
        {
            if (!awardFlag && !pointFlag)
            {
                m_GetAwardBtn.enable = false;
            }
            else
            {
                m_GetAwardBtn.enable = true;
            }
        }
    }

    void OnGhostClick()
    {
        if (m_soulInfo != null)
        {
            // Soul info opens only after a soul id has been found.
            if (m_SoulID > 0)
            {
                SoulInfoPanel pl = m_soulInfo.GetComponent<SoulInfoPanel>();
                pl.SetMonsterInfo(m_SoulID, -1, true);
                m_soulInfo.SetActive(true);
            }
        }
    }
}
