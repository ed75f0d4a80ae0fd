/*
 * Handles honor shop and soul fragment shop replies. Item lists arrive with a remaining time and
 * are passed to Client events; a purchase returns an int for DoHonorShopCharge.
 */
using UnityEngine;
using net_protocol;


/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 荣誉商店相关
    #region 初始化荣誉商店信息
    void HandleGetHonorShopData(CNetRecvMsg msg)
    {
        S2CHonorShopItemList pbShopitem = msg.DeSerializeProtocol<S2CHonorShopItemList>();
        if (pbShopitem != null) Client.DoGetHonorShopData(pbShopitem.item, pbShopitem.remain_time);
    }
    #endregion
    #region 初始化魂片商店信息
    void HandleGetSoulFragmentShopData(CNetRecvMsg msg)
    {
        S2CShopItemList pbShopitem = msg.DeSerializeProtocol<S2CShopItemList>();
        if (pbShopitem != null) Client.DoGetSoulFragmentShopData(pbShopitem.item, pbShopitem.remain_time);
    }
    #endregion
    #region 购买物品成功
    void HandleHonorShopCharge(CNetRecvMsg msg)
    {
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoHonorShopCharge(pbInt.int_value);
    }
    #endregion
    #region 刷新成功
    void HandleFlushHonorShop(CNetRecvMsg msg)
    {
        S2CHonorShopItemList pbShopitem = msg.DeSerializeProtocol<S2CHonorShopItemList>();
        // A refresh uses the same payload type as the initial load but raises a separate event.
        if (pbShopitem != null) Client.DoFlushHonorShop(pbShopitem.item, pbShopitem.remain_time);
    }
    #endregion
    #endregion
}
