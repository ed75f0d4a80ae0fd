/*
 * Exchange main window built on the tab and page controller. It adds a badge with the number of
 * purchase-history entries. The badge is set in Start and again on every GetMyBuyHistory event
 * until destroyed, and hidden when the list is null or empty.
 */
using UnityEngine;
using net_protocol;

public class ExchangeMainUIController : CommonTabsAndPagesController 
{
    public GameObject BuyHistoryCount;

    void Start()
    {
        Client.ExchangeMgr.GetMyBuyHistory += SetBuyHistoryCount;
        SetBuyHistoryCount();
    }

    public override void OnRadioBtnClick(object obj)
    {
        base.OnRadioBtnClick(obj);
    }

    void OnDestroy()
    {
        Client.ExchangeMgr.GetMyBuyHistory -= SetBuyHistoryCount;
    }

    void SetBuyHistoryCount()
    {
        if (null == Client.ExchangeMgr.MyBuyHistory
            || Client.ExchangeMgr.MyBuyHistory.Count == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(BuyHistoryCount);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(BuyHistoryCount);
            BuyHistoryCount.GetComponentInChildren<UILabel>().text = Client.ExchangeMgr.MyBuyHistory.Count.ToString();
        }
    }
}
