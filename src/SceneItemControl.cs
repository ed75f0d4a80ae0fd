/*
 * Shows one scene entry with its name, unlock level, reward icons and a used/total daily attempt
 * count. Callers fill it with DisplayItem, which stores a CreateControl, or with SetData, which
 * stores a click callback. OnClick takes the CreateControl path when m_cCreate is set and the
 * callback path otherwise. Awake subscribes to Client.Instance.BuySceneCount and OnDestroy
 * unsubscribes, so the count refreshes while the entry is active.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class SceneItemControl : MonoBehaviour
{
    /// <summary>
    /// Receives the entry's SceneId when the callback path of OnClick accepts the click.
    /// </summary>
    public delegate void OnClickHandle(int scene);
    public UISprite XingShi;
    public UISprite Rongyu;
    public UISprite Exp;
    public UISprite Money;
    public UILabel UIName;
    public UILabel UILevel;
    public UILabel UICount;
    public int SceneId;
    /// <summary>
    /// -10 marks the total as not yet computed; DisplayCount recomputes it on every refresh.
    /// </summary>
    int m_iTotalCount = -10;

    /// <summary>
    /// A value above zero shows that reward's icon; zero or less hides it.
    /// </summary>
    public int m_iXingShi;
    public int m_iMoney;
    public int m_iExp;
    public int m_iRongyu;

    /// <summary>
    /// Set only by DisplayItem. When it is null, OnClick uses mHandle and the unlock level check
    /// instead.
    /// </summary>
    private CreateControl m_cCreate;
    private int mUnLock;
    private OnClickHandle mHandle;

    /// <summary>
    /// Visible reward icons in display order, rebuilt by DisplayAward and positioned by
    /// RefreshAward.
    /// </summary>
    List<Transform> m_trans = new List<Transform>();
    
    void Awake()
    {
        Client.Instance.BuySceneCount += RefreshSceneCount;
    }

    void OnDestroy()
    {
        Client.Instance.BuySceneCount -= RefreshSceneCount;

        m_cCreate = null;
    }

    void RefreshSceneCount()
    {
        // Hidden entries skip the refresh and pick up the new count on their next DisplayItem or
        // SetData call.
        if (gameObject.activeSelf)
        {
            DisplayCount();
        }
    }

    public void DisplayItem(CreateControl cCreate, int sceneId, string sceneName,int unLockLevel, int xinshi, int exp, int money, int rongyu)
    {
        m_cCreate = cCreate;
        // For a sceneId of zero or less, only m_cCreate changes and the entry keeps its previous
        // contents.
        if (sceneId > 0)
        {
            Visible = true;

            SceneId = sceneId;
            DisplayAward(xinshi, exp, money, rongyu);
            UIName.text = sceneName;
            UILevel.text = "( " + string.Format(CDataMgr.GetText(EClientText.E_CT_1005), unLockLevel) + " )";
            DisplayCount();
        }
    }


    public void SetData(int sceneId, string sceneName, int unLockLevel, int xinshi, int exp, int money, int rongyu,OnClickHandle handle)
    {
        if (sceneId > 0)
        {
            // SetData leaves m_cCreate untouched, so a control stored earlier by DisplayItem still
            // takes priority in OnClick.
            mHandle = handle;
            SceneId = sceneId;
            DisplayAward(xinshi, exp, money, rongyu);
            UIName.text = sceneName;
            mUnLock = unLockLevel;
            UILevel.text = "( " + string.Format(CDataMgr.GetText(EClientText.E_CT_1005), unLockLevel) + " )";
            DisplayCount();
        }
    }

    public void DisplayCount()
    {
        // The total is recomputed for the current SceneId so bought attempts are included.
        m_iTotalCount = GetSceneTotalCount(SceneId);
        if (UICount != null)
        {
            UICount.text = "(" + GetSceneCount(SceneId) + "/" + m_iTotalCount + ")";
            // A total of -1 hides the count label, and nothing in this class shows it again.
            if (m_iTotalCount == -1)
            {
                UICount.gameObject.SetActive(false);
            }
        }
    }

    int GetSceneCount(int sceneId)
    {
        // With no matching PBCount, the used count falls back to the total. For a total of 3 the
        // label then reads "(3/3)".
        int count = m_iTotalCount;

        if (sceneId > 0 && null != Client.Instance.m_HeroDayCountList)
        {
            foreach (PBCount pb in Client.Instance.m_HeroDayCountList)
            {
                if (pb != null && pb.id == sceneId)
                {
                    count = pb.count;
                    break;
                }
            }
        }

        return count;
    }

    int GetSceneTotalCount(int sceneId)
    {
        int count = 0;

        // Like GetSceneCount, the list and its entries may be null before the data arrives.
        if (null != Client.Instance.m_HeroDayCountList)
        {
            foreach (PBCount pb in Client.Instance.m_HeroDayCountList)
            {
                if (pb != null && pb.id == sceneId)
                {
                    // The count2 of the matching entry is added to the table value below.
                    count = pb.count2;
                    break;
                }
            }
        }

        int totalcount = 0;
        // If the scene row or the "Number" field is missing, the total is 0 and count2 is ignored.
        // With Number 5 and count2 2, the total is 7.
        if (sceneId > 0 && CDataMgr.GameScene != null)
        {
            int ifieldNumber = 0;
            WDBSheetLine sheetLine = CDataMgr.GameScene.GetData(sceneId);
            if (sheetLine != null && CDataMgr.GameScene.GetFieldByName("Number", out ifieldNumber))
            {
                // int.Parse throws if the cell is not an integer.
                totalcount = int.Parse(sheetLine.GetData(ifieldNumber).ToString());
                totalcount += count;
            }
        }

        return totalcount;
    }

    public void DisplayAward(int xinshi,int exp,int money,int rongyu)
    {
        m_iXingShi = xinshi;
        m_iExp = exp;
        m_iMoney = money;
        m_iRongyu = rongyu;

        m_trans.Clear();

        DisplayAward();
    }

    public void DisplayAward()
    {        
        // Hides all four icons, then re-adds the positive ones in a fixed order: XingShi, Exp,
        // Money, Rongyu.
        m_trans.Clear();
        XingShi.gameObject.SetActive(false);
        Exp.gameObject.SetActive(false);
        Money.gameObject.SetActive(false);
        Rongyu.gameObject.SetActive(false);

        if (m_iXingShi > 0)
        {
            XingShi.gameObject.SetActive(true);
            m_trans.Add(XingShi.transform);
        }
        if (m_iExp > 0)
        {
            Exp.gameObject.SetActive(true);
            m_trans.Add(Exp.transform);
        }
        if (m_iMoney > 0)
        {
            Money.gameObject.SetActive(true);
            m_trans.Add(Money.transform);
        }
        if (m_iRongyu > 0)
        {
            Rongyu.gameObject.SetActive(true);
            m_trans.Add(Rongyu.transform);
        }

        RefreshAward();
    }

    void RefreshAward()
    {
        float startPosX = 0.0f;

        for (int i = 0; i < m_trans.Count; ++i)
        {
            // Uses localScale.x as the icon width.
            float scaleX = m_trans[i].localScale.x;
            float followScaleX = 0.0f;
            if (i != m_trans.Count - 1)
            {
                followScaleX = m_trans[i + 1].localScale.x;
            }

            Vector3 vec = m_trans[i].localPosition;
            vec.x = startPosX;

            // Each next icon starts half this width, plus half the next width, plus a gap of 10
            // further on. For widths 20 and 30, the icons sit at x = 0 and x = 35.
            startPosX += scaleX/2.0f + followScaleX/2.0f + 10;

            m_trans[i].localPosition = vec;
        }
    }

    void OnClick()
    {
        if (null != m_cCreate)
        {
            // The CreateControl path checks only the PVE_GROUP daily count and applies no level
            // check.
            int sceneCount = Client.QueryDayCountByType(DayCountEnum.PVE_GROUP);           
            if (sceneCount > 0)
            {
                m_cCreate.OnClickSceneHandler(this);
                m_cCreate.OnCreate();
            }
            else
            {
                MessageBox mb = new MessageBox();
                mb.ShowSingleBtn(CDataMgr.GetText(10414), UIRoot.mSelf.mCamera.gameObject);
            }
        }
        else
        {
            int sceneCount = Client.QueryDayCountByType(DayCountEnum.PVE_GROUP);
            // Castle battles use their own daily counter instead of PVE_GROUP.
            if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE)
            {
                sceneCount = Client.QueryDayCountByType(DayCountEnum.PVE_CASTLE_DAY_COUNT);
            }
            if (sceneCount > 0)
            {
                // A role below the unlock level gets a notice and the callback is not called.
                if (Client.ClientRole.level < mUnLock)
                {
                    Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), mUnLock), 1);
                    return;
                }
                if (mHandle != null)
                {
                    mHandle(SceneId);
                }
            }
            else
            {
                MessageBox mb = new MessageBox();
                mb.ShowSingleBtn(CDataMgr.GetText(10414), UIRoot.mSelf.mCamera.gameObject);
            }
        }
    }

    public bool Visible
    {
        set
        {
            gameObject.SetActive(value);
        }

        get { return gameObject.activeSelf; }
    }
}
