/*
 * Shows one of three currencies in a shared label and icon, choosing a behavior object by
 * UIMoneyType. Each behavior sets the icon, writes the current amount with its upper limit and
 * subscribes to the client's change event. ChangeMoneyType and OnDestroy unsubscribe the old
 * behavior before it is replaced or dropped. The plus button is forwarded to the active behavior.
 */
using UnityEngine;

public class MoneyShowController : MonoBehaviour {
	public UIMoneyType UIMoneyTypeEnum;

    public Gold Money;

    public UISprite MoneySprite;

    private MoneyBehavior mMoneyBehavior;
	// Use this for initialization
	void Start () 
    {
        ChangeMoneyType(UIMoneyTypeEnum);
	}

    /// <summary>
    /// mMoneyBehavior is still null if OnDestroy runs before Start.
    /// </summary>
    void OnDestroy()
    {
        if (mMoneyBehavior != null)
        {
            mMoneyBehavior.OnDestroy();
        }      
    }
	
    void OnPlusBtn()
    {
        mMoneyBehavior.OnPlusBtn();
    }


    public void ChangeMoneyType(UIMoneyType moneyType)
    {
        UIMoneyTypeEnum = moneyType;

        // Unsubscribing first keeps the old behavior from updating the label after the switch.
        if (mMoneyBehavior != null)
        {
            mMoneyBehavior.OnDestroy();
        }
        switch (UIMoneyTypeEnum)
        {
            case UIMoneyType.Gold:
                mMoneyBehavior = new GoldMoney();
                break;
            case UIMoneyType.BlueDiamond:
                mMoneyBehavior = new BlueDiamond();
                break;
            case UIMoneyType.RedDiamond:
                mMoneyBehavior = new RedDiamond();
                break;
        }
        mMoneyBehavior.Start(Money, MoneySprite);
    }
}

public abstract class MoneyBehavior
{
    public Gold mMoneyLbl;
    public abstract void Start(Gold moneyLbl, UISprite moneySprite);

    public abstract void OnDestroy();

    public abstract  void OnPlusBtn();

    /// <summary>
    /// Assigns the limit before the amount, so the label already holds this currency's limit when
    /// Money is set.
    /// </summary>
    public void ChangeMoneyNum( long moneyNum, int limite)
    {
        mMoneyLbl.m_UpperLimitToCut = limite;
        mMoneyLbl.Money = moneyNum;
    }
}

public class GoldMoney : MoneyBehavior
{
    public override void Start(Gold moneyLbl, UISprite moneySprite)
    {
        mMoneyLbl = moneyLbl;
        moneySprite.spriteName = "goldmoney";
        moneySprite.transform.localScale = moneySprite.GetSpriteSize();
        
        // Gold uses a limit of 10000; both diamond kinds use 9999999.
        ChangeMoneyNum(Client.ClientRole.money, 10000);
        
        // Every change re-reads the role's money rather than taking a value from the event.
        Client.Instance.MoneyChanged += OnMoneyChange;
    }

    public override void OnDestroy()
    {
        Client.Instance.MoneyChanged -= OnMoneyChange;
    }

    public override void OnPlusBtn()
    {
        Client.DoOpenDiamondToMoney();
    }

    public void OnMoneyChange()
    {
        ChangeMoneyNum(Client.ClientRole.money, 10000);
    }
}

public class BlueDiamond : MoneyBehavior
{
    public override void Start(Gold moneyLbl, UISprite moneySprite)
    {
        mMoneyLbl = moneyLbl;
        moneySprite.spriteName = "diamond";
        moneySprite.transform.localScale = moneySprite.GetSpriteSize();
        ChangeMoneyNum(Client.BlueDiamond, 9999999);

        Client.Instance.DiamondChanged += OnDiamondChanged;
    }
    public override void OnDestroy()
    {
        Client.Instance.DiamondChanged -= OnDiamondChanged;
    }

    public override void OnPlusBtn()
    {
        Client.DoOpenVipUI();
    }

    void OnDiamondChanged(int type)
    {
        // DiamondChanged fires for both diamond kinds, so each handler acts only on its own type.
        if (type == (int)EDiamondTypes.E_DIAMOND_BLUE)
        {
            ChangeMoneyNum(Client.BlueDiamond, 9999999);
        }
    }
}

public class RedDiamond : MoneyBehavior
{
    public override void Start(Gold moneyLbl, UISprite moneySprite)
    {
        mMoneyLbl = moneyLbl;
        moneySprite.spriteName = "diamond_red";
        moneySprite.transform.localScale = moneySprite.GetSpriteSize();
        ChangeMoneyNum(Client.RedDiamond, 9999999);
        Client.Instance.DiamondChanged += OnDiamondChanged;
    }
    public override void OnDestroy()
    {
        Client.Instance.DiamondChanged -= OnDiamondChanged;
    }
    public override void OnPlusBtn()
    {
        // Both diamond kinds open the VIP UI from the plus button, while gold opens the
        // diamond-to-money screen.
        Client.DoOpenVipUI();
    }
    void OnDiamondChanged(int type)
    {
        if (type == (int)EDiamondTypes.E_DIAMOND_RED)
        {
            ChangeMoneyNum(Client.RedDiamond, 9999999);
        }
    }
}
