/*
 * Shows the player's VIP level, the charge progress toward the next level and a paged list of VIP
 * levels, and starts payment. Start registers the instance in m_Self and subscribes RefreshCost to
 * the client's TotalCharge event. It then calls RefreshCost once before building the pages;
 * OnDestroy undoes the registration and the subscription. Because of the inited flag, that first
 * RefreshCost leaves the page alone, while each later charge moves the pager to the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipUI : MonoBehaviour
{
    public static VipUI m_Self = null;
    public PageViewController m_PageViewController;
    public GameObject m_VipPagePrefab;
    public GameObject m_VipText;
    public UISlider m_expBar;
    public UILabel m_ExpLabel;
    public UILabel m_VipLevel; //玩家的Vip等级
    public UILabel m_NextVipLevel;
    public UILabel m_CrashDiamond;
    public UILineFlowLayout m_LineFlow;

    private int page = 0;

    private bool inited = false;
    void OnDestroy()
    {
        m_Self = null;

        Client client = Singleton<Client>.Instance;
        client.TotalCharge -= this.RefreshCost;
    }

    void Start()
    {
        if (m_Self == null)
        {
            m_Self = this;
        }

        Client client = Singleton<Client>.Instance;
        client.TotalCharge += this.RefreshCost;

        this.RefreshCost();
        int vipcount = CDataMgr.Vip.GetRecordCount();
        // Start page is level minus one but at least 2: level 1 opens page 2, and level 5 opens
        // page 4.
        page = Client.VipMgr.Vip.Level - 1;
        if (page < 2)
        {
            page = 2;
        }

        List<int> list = new List<int>();
        // Items run from 1 to record count minus 1; with 10 records the list holds 1..9.
        for (int i = 1; i < vipcount; i++)
        {
            list.Add(i);
        }

        m_PageViewController.SetDataSources<int>(list, page);
    }

    public static bool CheckFlag(int i, int status)
    {
        // Tests bit i-1 of status: i = 3 gives mask 4, and status 5 (binary 101) gives 4 & 5 = 4,
        // so true.
        int value = 1 << (i - 1);
        int result = value & status;
        return result > 0;
    }

    void OnCashBtn()
    {

        // For an unbound account with quick login on and binding required, OK opens AccountUI and
        // payment is skipped.
        if (Singleton<CClientConfig>.Instance.UserBind != 1 && PlatformSDKConfig.lkQuickLogin && Client.IsMustBindToCharge)
        {
            MessageBox newBox = new MessageBox();
            newBox.Show(CDataMgr.GetText((int)EClientText.E_CT_3131), gameObject, new MessageBox.OnOK(() =>
            {
                Client.DoUINodeShow("AccountUI", true);
            }), null);

            return;
        }

        Client client = Singleton<Client>.Instance;
        client.DoPayment();
    }

    void RefreshCost()
    {
        int nextLevel = Client.VipMgr.Vip.Level + 1;

        if (nextLevel < 3)
        {
            nextLevel = 3;
        }

        // A target equal to the record count counts as past the top: full bar, 0/0 and no
        // next-level text.
        if (nextLevel == CDataMgr.Vip.GetRecordCount())
        {
            m_CrashDiamond.text = string.Empty;
            m_ExpLabel.text = "0/0";
            m_expBar.ShowBar();
            m_expBar.sliderValue = 1;
            m_VipText.SetActive(false);
        }
        else
        {
            if (!m_VipText.activeSelf)
            {
                m_VipText.SetActive(true);
            }
            m_NextVipLevel.text = string.Format(CDataMgr.GetText((int)EClientText.E_CT_30135), nextLevel);
            // Remaining charge is the target cost minus CurCost: cost 1000 and CurCost 400 show
            // 600, the label 400/1000 and a bar at 0.4. With CurCost 0 the bar is hidden.
            m_CrashDiamond.text = String.Format(CDataMgr.GetText(30136), Client.VipMgr.GetVipByLevel(nextLevel).Cost - Client.VipMgr.CurCost);
            m_LineFlow.RefreshNow(false);
            m_ExpLabel.text = string.Format("{0:d}/{1:d}", Client.VipMgr.CurCost, Client.VipMgr.GetVipByLevel(nextLevel).Cost);
            if (Client.VipMgr.CurCost > 0)
            {
                m_expBar.ShowBar();
                m_expBar.sliderValue = Client.VipMgr.CurCost * 1.0f / Client.VipMgr.GetVipByLevel(nextLevel).Cost;
            }
            else
            {
                m_expBar.HideBar();
            }
        }
        m_VipLevel.text = string.Format(CDataMgr.GetText((int)EClientText.E_CT_30135), Client.VipMgr.Vip.Level);

        if (inited == true)
        {
            // Unlike Start, no minimum of 2 applies to this page.
            page = Client.VipMgr.Vip.Level - 1;
            m_PageViewController.MoveToPage(page, false);
        }
        else
        {
            inited = true;
        }
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
