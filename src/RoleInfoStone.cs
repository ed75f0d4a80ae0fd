/*
 * Shows the role's currencies in four Gold widgets: money, blue diamond, red diamond and star
 * stone. Awake subscribes to diamond and money change events and fills all four widgets at once;
 * OnDestroy removes the handlers. A diamond event redraws only the widget matching its type, and
 * each setter does nothing while no client role exists.
 */
using UnityEngine;

public class RoleInfoStone : MonoBehaviour
{
    public Gold m_MoneyWidget;//金币
    public Gold m_DymondWidget;//蓝钻石
    public Gold m_RedDymondWidget;//红宝石
    public Gold m_StarStone;//属魂石
    void Awake()
    {
        Singleton<Client>.Instance.DiamondChanged += new Client.OnDiamondChanged(OnDiamondChanged);
        Singleton<Client>.Instance.MoneyChanged += new Client.OnMoneyChanged(OnMoneyChange);
        OnEnterResp();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.MoneyChanged -= new Client.OnMoneyChanged(OnMoneyChange);
        Singleton<Client>.Instance.DiamondChanged -= new Client.OnDiamondChanged(OnDiamondChanged);
    }
    void Start()
    {

    }

    void Update()
    {

    }

    private void SetMoney()
    {
        if (Client.ClientRole != null)
        {
            m_MoneyWidget.m_UpperLimitToCut = 10000;
            m_MoneyWidget.Money = Client.ClientRole.money;
        }
    }


    private void SetStarStone()
    {
        if (Client.ClientRole != null)
        {
            m_StarStone.m_UpperLimitToCut = 10000;
            m_StarStone.Money = Client.ClientRole.dragon_stone;
        }
    }
    /// <summary>
    /// 蓝钻石
    /// </summary>
    private void SetBlueCoin()
    {
        if (Client.ClientRole != null)
        {
            // The diamond widgets use a limit of 100000000 against 10000 for money and star stone;
            // the blue amount is read from Client, not the role, yet still waits for a role.
            m_DymondWidget.m_UpperLimitToCut = 100000000;
            m_DymondWidget.Money = Client.BlueDiamond;
        }

    }

    /// <summary>
    /// 红钻石
    /// </summary>
    private void SetRedCoin()
    {
        if (Client.ClientRole != null)
        {
            m_RedDymondWidget.m_UpperLimitToCut = 100000000;
            m_RedDymondWidget.Money = Client.RedDiamond;
        }
    }

    void OnDiamondChanged(int type)
    {
        // Type codes other than red or blue match no case and change nothing.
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

    void OnMoneyChange()
    {
        SetMoney();
    }
    void OnStarStoneChange()
    {
        SetStarStone();
    }

    void OnEnterResp()
    {
        SetMoney();
        SetRedCoin();
        SetBlueCoin();
        SetStarStone();
    }

};
