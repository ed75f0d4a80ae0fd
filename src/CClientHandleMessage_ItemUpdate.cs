/*
 * Applies server data to an item already held in Client.ItemCollector and raises DoItemDataChange.
 * Unknown item ids are ignored.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{

    #region 新增或者升级物品
    void HandleUpDataItem(CNetRecvMsg msg)
    {
        S2CInventoryAddItem addItem = msg.DeSerializeProtocol<S2CInventoryAddItem>();
        CItem item = null;
        Client.ItemCollector.FindItem(addItem.item_id, out item);
        if (item != null)
        {
            item.UpdateData(addItem.item_data);
            Client.DoItemDataChange(item);
        }
    }
    #endregion


}
