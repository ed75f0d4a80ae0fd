/*
 * Purchase-history tab. Each enable sends a history request. The GetMyBuyHistory event, subscribed
 * from Awake until destruction, loads the manager's MyBuyHistory into the table.
 */
using UnityEngine;
using net_protocol;

public class ExchangeBuyHistoryUIController : UnityEngine.MonoBehaviour
{
    public TableViewController TableView;

    void Awake()
    {
        Client.ExchangeMgr.GetMyBuyHistory += GetMyBuyHistory;
    }

    void OnDestroy()
    {
        Client.ExchangeMgr.GetMyBuyHistory -= GetMyBuyHistory;
    }
	
	void OnEnable () 
    {
        CClientSendMessage.SendExchangeGetMyBuyHistory();
	}

    void GetMyBuyHistory()
    {
        TableView.SetDataSources<PBExchangeGoods>(Client.ExchangeMgr.MyBuyHistory);
    }
}
