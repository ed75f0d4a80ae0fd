/*
 * Keeps the red-diamond Coin widget in step with the client's red-diamond count. It subscribes to
 * the client's DiamondChanged event in Awake, fills the widget once right away, and unsubscribes
 * in OnDestroy.
 */
using UnityEngine;

public class RoleCoinAndMoney : MonoBehaviour
{
    public Coin m_RedDymondWidget;

    void Awake()
    {
        Singleton<Client>.Instance.DiamondChanged += new Client.OnDiamondChanged(OnDiamondChanged);
        SetRedCoin();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DiamondChanged -= new Client.OnDiamondChanged(OnDiamondChanged);
    }

    private void SetRedCoin()
    {
        // With no role loaded, the widget keeps its previous value.
        if(Client.ClientRole != null)
        {
            m_RedDymondWidget.Money = Client.RedDiamond;
        }
    }

    private void OnDiamondChanged(int type)
    {
        // The event passes an int that is cast to the diamond enum. Blue changes and unknown
        // values do nothing.
        switch ((EDiamondTypes)type)
        { 
            case EDiamondTypes.E_DIAMOND_RED:
                SetRedCoin();
                break;
            case EDiamondTypes.E_DIAMOND_BLUE:
                break;
        }
    }
}
