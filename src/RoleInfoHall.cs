/*
 * Keeps the hall's top bar, with role name, icon, level, gold, red and blue diamonds, stamina, VIP
 * level and combat power, in step with Client state. Subscriptions are made in Awake and removed
 * in OnDestroy, so updates keep arriving while the bar is disabled, and OnEnable only redraws the
 * VIP level. OnEnterResp paints every widget once; after that each event handler redraws only the
 * widget it concerns. The bar also tracks today's stamina purchase count from the client's day
 * counters.
 */
using UnityEngine;


public class RoleInfoHall : MonoBehaviour
{
    #region public param
    public UISprite m_SprLVNum;

    public UISprite m_SprLVNum2;

    public UILabel m_LabelStamina;

    public static readonly string LVString = "LV{0:d}";
    /// <summary>
    /// Turns one digit into a sprite name; for example, 7 gives "vip_7". SetVIPLevel uses it for
    /// each digit.
    /// </summary>
    public static readonly string LVPNG_FOTMAT = "vip_{0:d}";

    /// <summary>
    /// Current stamina over the maximum read from game config.
    /// </summary>
    public static readonly string STAMINA_FOTMAT = "{0:d}/{1:d}";

    #endregion

    #region private param
    public string[] AvatarIconString;
    #endregion

    #region method
    void Awake()
    {
        Client.Instance.ExpLevelChanged += OnExpLevelChanged;
        Client.Instance.MoneyChanged += OnMoneyChange;
        Client.Instance.DiamondChanged += OnDiamondChanged;
        Client.Instance.StaminaUpdate += OnStaminaUpdate;
        Client.Instance.VIPLevelUpdate += OnVIPLevelUpdate;
        Client.Instance.BattleAttrChanged += OnBattleAttrChanged;
        Client.Instance.DayCountUpdate += TiliNumberUpdate;
        OnEnterResp();
    }

    public Gold m_MoneyWidget;
    public Gold m_DymondWidget;
    public Gold m_RedDymondWidget;
    public RoleInfo m_RoleInfoWidget;

    /// <summary>
    /// Today's stamina purchase count, read at entry and reread whenever the DC_STAMINA_BUY counter
    /// changes.
    /// </summary>
    int m_TiliBuyNumber = 0;
    void OnDestroy()
    {
        Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
        Client.Instance.MoneyChanged -= OnMoneyChange;
        Client.Instance.DiamondChanged -= OnDiamondChanged;
        Client.Instance.StaminaUpdate -= OnStaminaUpdate;
        Client.Instance.VIPLevelUpdate -= OnVIPLevelUpdate;
        Client.Instance.BattleAttrChanged -= OnBattleAttrChanged;
        Client.Instance.DayCountUpdate -= TiliNumberUpdate;
    }


    void OnMoneyChange()
    {
        SetMoney();
    }

    void OnDiamondChanged(int type)
    {
        // The raw int is cast to EDiamondTypes; values other than red and blue redraw nothing.
        switch ((EDiamondTypes)type)
        {
            case EDiamondTypes.E_DIAMOND_RED:
                SetRedCoin();
                break;
            case EDiamondTypes.E_DIAMOND_BLUE:
                SetBlueCoin();
                break;
        }
    }

    void OnEnable()
    {
        SetVIPLevel(Client.VipMgr.Vip.Level);
    }

    void OnEnterResp()
    {
        // Passing true just reuses the level refresh; the flag is not read by that handler.
        OnExpLevelChanged(true);
        SetRoleName();
        SetRoleAvatarIcon();
        SetMoney();
        SetRedCoin();
        SetBlueCoin();
        SetStamina();
        SetVIPLevel(Client.VipMgr.Vip.Level);
        SetRoleLevel();
        SetRolePower();
        m_TiliBuyNumber = Client.QueryDayCountByType(DayCountEnum.DC_STAMINA_BUY);
    }

    void OnExpLevelChanged(bool levelup)
    {
        if (Client.ClientRole != null)
        {
            SetRoleLevel();
        }
    }

    void OnStaminaUpdate(long st)
    {
        SetStamina();
    }

    void OnVIPLevelUpdate(long lv)
    {
        SetVIPLevel(lv);
    }
    public void OnBuyStaminaClick()
    {
        ClientOperator.BuyStamina(false, false);
    }
    void SetRoleName()
    {
        if (Client.ClientRole != null)
        {
            m_RoleInfoWidget.RoleName = Client.ClientRole.name;
        }

    }
    void SetRoleAvatarIcon()
    {
        if (Client.ClientRole != null)
        {
            m_RoleInfoWidget.SetRoleIcon(Client.ClientRole.occupation);
        }
    }
    void SetMoney()
    {
        if (Client.ClientRole != null)
        {
            // The cut limit is written before Money each time: 10000 for gold here, 100000000 for
            // both diamond widgets.
            m_MoneyWidget.m_UpperLimitToCut = 10000;
            m_MoneyWidget.Money = Client.ClientRole.money;
        }
    }
    void SetRedCoin()
    {
        if (Client.ClientRole != null)
        {
            m_RedDymondWidget.m_UpperLimitToCut = 100000000;
            m_RedDymondWidget.Money = Client.RedDiamond;
        }
    }
    void SetBlueCoin()
    {
        if (Client.ClientRole != null)
        {
            m_DymondWidget.m_UpperLimitToCut = 100000000;
            m_DymondWidget.Money = Client.BlueDiamond;
        }
    }

    public UILineFlowLayout m_StaminaLineFlowLayout;
    void SetStamina()
    {
        if (Client.ClientRole != null)
        {
            // The maximum comes from the Param field of game config entry 124.
            m_LabelStamina.text = string.Format(STAMINA_FOTMAT, Client.ClientRole.stamina, CDataMgr.GameConfig.GetData(124, WDB_GameConfig.Param));
            if (m_StaminaLineFlowLayout != null)
            {
                // The layout's refresh counter is bumped after every text change, and only when a
                // layout is assigned.
                m_StaminaLineFlowLayout.mRefreshCount++;
            }
        }
    }
    void SetVIPLevel(long lv)
    {

        // Both digit sprites are hidden first so that a level dropping below 10 does not leave a
        // stale tens digit.
        m_SprLVNum.gameObject.SetActive(false);
        m_SprLVNum2.gameObject.SetActive(false);
        if (lv < 10)
        {
            m_SprLVNum2.gameObject.SetActive(true);
            m_SprLVNum2.spriteName = string.Format(LVPNG_FOTMAT, (lv));
            m_SprLVNum2.MakePixelPerfect();
        }
        else
        {

            m_SprLVNum.gameObject.SetActive(true);
            m_SprLVNum2.gameObject.SetActive(true);
            // Two-digit levels are split into tens and units. For example, 12 shows vip_1 and
            // vip_2, while 7 shows only the second sprite, as vip_7.
            m_SprLVNum.spriteName = string.Format(LVPNG_FOTMAT, (lv / 10));
            m_SprLVNum.MakePixelPerfect();


            m_SprLVNum2.spriteName = string.Format(LVPNG_FOTMAT, (lv % 10));
            m_SprLVNum2.MakePixelPerfect();
        }

    }
    /// <summary>
    /// 前4次是20，5-8是40，9-20是80，21次开始200
    /// </summary>
    int getCountFromcClient()
    {
        int buycount = 0;
        // Prices the next purchase, one past those already bought. For example, after 4 buys the
        // count is 5, giving 40, and after 20 buys it is 21, giving 200. A count of zero or below
        // returns 0.
        int count = m_TiliBuyNumber + 1;
        if (count > 0 && count <= 4)
        {
            buycount = 20;
        }
        else if (count >= 5 && count <= 8)
        {
            buycount = 40;
        }
        else if (count >= 9 && count <= 20)
        {
            buycount = 80;
        }
        else if (count > 20)
        {
            buycount = 200;
        }
        return buycount;

    }

    void TiliNumberUpdate(DayCountEnum type)
    {

        // Other day counters are ignored; only the stamina purchase counter is reread.
        if (type == DayCountEnum.DC_STAMINA_BUY)
        {
            m_TiliBuyNumber = Client.QueryDayCountByType(DayCountEnum.DC_STAMINA_BUY);
        }

    }
    #endregion

    void SetRoleLevel()
    {
        if (Client.ClientRole != null)
        {
            m_RoleInfoWidget.RoleLevel = Client.ClientRole.level;
        }
    }

    void SetRolePower()
    {
        // Power is read fresh from the client's current battle attributes on entry and on every
        // attribute change.
        net_protocol.PlayerBattleAttr bttr = Client.CurPlayerBattleAttr;
        m_RoleInfoWidget.Power = bttr.combat_power;
    }

	void OnBattleAttrChanged()
    {
        SetRolePower();
    }
}
