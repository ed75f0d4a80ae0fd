/*
 * Sale-history tab. Each enable requests the player's sell history. The GetMySellingHistory event,
 * subscribed from Awake until destruction, loads MySellingHistory into the table.
 */
using UnityEngine;
using net_protocol;

public class ExchangeSellHistoryUIController : UnityEngine.MonoBehaviour
{
    public TableViewController TableView;

    void Awake()
    {
        Client.ExchangeMgr.GetMySellingHistory += GetMySellingHistory;
    }

    void OnDestroy()
    {
        Client.ExchangeMgr.GetMySellingHistory -= GetMySellingHistory;
    }

    void OnEnable()
    {
        CClientSendMessage.SendExchangeGetMySellHistory();
    }

    void GetMySellingHistory()
    {
        TableView.SetDataSources<PBExchangeHistory>(Client.ExchangeMgr.MySellingHistory);
    }
}
