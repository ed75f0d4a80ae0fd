/*
 * Forwards trading replies to Client.ExchangeMgr. List snapshots go to its Init methods. Single
 * results carry either a long listing key or a goods record, which the manager adds, removes or
 * marks as bought. The two histories are assigned straight to manager properties before their
 * event is raised.
 */
using UnityEngine;
using net_protocol;


/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 交易相关
    #region 获取出售中的列表
    //刷新出售列表
    void HandleGetExchangeSellingList(CNetRecvMsg msg)
    {
        S2CExchangeGoodsList msg_Proto = msg.DeSerializeProtocol<S2CExchangeGoodsList>();
        Client.ExchangeMgr.InitCacheSellingItems(msg_Proto);
    }
    #endregion
    #region 购买交易物品成功
    void HandleExchangeBuyItem(CNetRecvMsg msg)
    {
        PBLong listingKey = msg.DeSerializeProtocol<PBLong>();
        // The payload is only the listing key, so the manager must find the listing in its own
        // cache.
        Client.ExchangeMgr.BuySellingItemSuccess(listingKey.long_value);
    }
    #endregion
    #region 出售物品成功
    void HandleExchangeSellItem(CNetRecvMsg msg)
    {
        PBExchangeGoods goods = msg.DeSerializeProtocol<PBExchangeGoods>();
        // The full goods record is returned, so the manager can add the new listing without asking
        // for the list again.
        Client.ExchangeMgr.AddMySellingItem(goods);
    }
    #endregion
    #region 取消出售物品成功
    void HandleExchangeCancleSellItem(CNetRecvMsg msg)
    {
        PBLong listingKey = msg.DeSerializeProtocol<PBLong>();
        Client.ExchangeMgr.RemoveMySellingItem(listingKey.long_value);
    }
    #endregion
    #region 获取已上架物品列表
    void HandleExchangeGetMySellingItemList(CNetRecvMsg msg)
    {
        S2CExchangeSellList sellList = msg.DeSerializeProtocol<S2CExchangeSellList>();
        Client.ExchangeMgr.InitMySellingItems(sellList);
    }
    #endregion
    #region 已出售的历史记录
    void HandleExchangeGetMySellingHistory(CNetRecvMsg msg)
    {
        S2CExchangeSellHistory sellHistory = msg.DeSerializeProtocol<S2CExchangeSellHistory>();
        // The list is assigned before the event, so listeners read the new history.
        Client.ExchangeMgr.MySellingHistory = sellHistory.sell_history;
        Client.ExchangeMgr.DoGetMySellingHistoryEve();
    }
    #endregion
    #region 购买历史记录
    void HandleExchangeGetMyBuyHistory(CNetRecvMsg msg)
    {
        S2CExchangeBuyHistory buyHistory = msg.DeSerializeProtocol<S2CExchangeBuyHistory>();
        Client.ExchangeMgr.MyBuyHistory = buyHistory.buy_history;
        Client.ExchangeMgr.DoGetMyBuyHistoryEve();
    }
    #endregion
    #region 领取购买的物品
    void HandleExchangeDrawMyBuyItem(CNetRecvMsg msg)
    {
        PBLong pbLong = msg.DeSerializeProtocol<PBLong>();
        // Only the key of the claimed purchase arrives, and the manager handles the rest.
        Client.ExchangeMgr.DoDrawMyBuyItem(pbLong.long_value);
    }
    #endregion
    #endregion
}
