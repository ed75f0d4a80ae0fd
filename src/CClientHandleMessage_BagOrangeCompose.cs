/*
 * Handles replies for the show scene, server notices, quick buy, bag tidying, gems and orange
 * equipment merging. Each handler deserializes its payload from the message, then updates shared
 * Client state or raises a Client event. The two luck handlers keep
 * Singleton<Client>.Instance.OrangeLuckMap in step with the server, one entry per merge type,
 * before firing DoOrangeCombineLuck so listeners read the updated map.
 */
using UnityEngine;
using net_protocol;

//物品后续 原先在另外一个文件上(后续物品相关消息处理移至该文件)

public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 展示场景角色
    void HandleShowSceneRoles(CNetRecvMsg msg)
    {
        // The player list is stored before the scene ID is set and the enter-scene request goes
        // out, so it is already in place when the show scene is entered.
        S2CPlayerAttrs s2CPlayerAttrs = msg.DeSerializeProtocol<S2CPlayerAttrs>();
        Client.PlayerList = s2CPlayerAttrs.player_attrs;
        Client.CurrentScene.ID = CPlayerConfig.ShowScene;
        CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
        // After the enter-scene request, SendCityHidden is sent with the value 1.
        CClientSendMessage.SendCityHidden(1);
    }
    #endregion

    #region 服务器公告
    void HandleServerNotice(CNetRecvMsg msg)
    {
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoOnServerNoticeEve(pbInt.int_value);
    }
    #endregion

    #region 快捷购买
    void HandleQuickBuy(CNetRecvMsg msg)
    {
        Client.DoTishiCentreSimple(EClientText.E_CT_3046, (int)EnumNetError.RequestSucc);
        Client.DoQuickBuySuccessEve();
    }
    #endregion

    #region 背包整理
    void HandleItemCombineAll(CNetRecvMsg msg)
    {
        Client.DoItemCombineOneKeyEve();
    }
    #endregion



    #region 宝石
    void HandleGemChange(CNetRecvMsg msg)
    {
        Client.DoTishiCentreSimple(40371, (int)EnumNetError.RequestSucc);
    }
    #endregion

    #region 橙装合成
    void HandleOrangeCompose(CNetRecvMsg msg)
    {
        S2CInventoryAddItem abpi = msg.DeSerializeProtocol<S2CInventoryAddItem>();
        CItem itemNew = null;

        // If the item id is not in the collector, itemNew stays null and the message is dropped
        // without an event.
        Client.ItemCollector.FindItem(abpi.item_id, out itemNew);

        if (itemNew != null)
        {
            // The existing item is reinitialized in place, and its slot is set afterwards, so
            // DoOrangeCombine sees the server's data and slot together.
            itemNew.Init(abpi.item_data, abpi.item_id);
            itemNew.m_nSlot = abpi.item_slot;

            Client.DoOrangeCombine(itemNew);
        }
    }
    #endregion

    #region 橙装合成幸运
    void HandleOrangeComposeLuck(CNetRecvMsg msg)
    {
        S2CEquipMergeLuck abpi = msg.DeSerializeProtocol<S2CEquipMergeLuck>();
        // Each merge type is updated or inserted. An empty list changes nothing but still fires
        // the event.
        for (int i = 0; i < abpi.equip_merge_lucks.Count; i++)
        {
            if (Singleton<Client>.Instance.OrangeLuckMap.ContainsKey(abpi.equip_merge_lucks[i].type))
            {
                Singleton<Client>.Instance.OrangeLuckMap[abpi.equip_merge_lucks[i].type] = abpi.equip_merge_lucks[i].luck_num;
            }
            else
            {
                Singleton<Client>.Instance.OrangeLuckMap.Add(abpi.equip_merge_lucks[i].type, abpi.equip_merge_lucks[i].luck_num);
            }
        }
        Client.DoOrangeCombineLuck();
    }
    #endregion



    #region 橙装合成吃幸运装备
    void HandleOrangeEatForLuck(CNetRecvMsg msg)
    {
        S2CEquipMergeLuck abpi = msg.DeSerializeProtocol<S2CEquipMergeLuck>();
        // luckAdd is overwritten for each entry, so the message shows the last entry's gain, and 0
        // when the list is empty.
        int luckAdd = 0;
        for (int i = 0; i < abpi.equip_merge_lucks.Count; i++)
        {
            if (Singleton<Client>.Instance.OrangeLuckMap.ContainsKey(abpi.equip_merge_lucks[i].type))
            {
                // The gain is taken before the stored value is overwritten. For example, stored 30
                // and received 45 gives 15. A type not yet in the map counts its full received
                // value as the gain.
                luckAdd = abpi.equip_merge_lucks[i].luck_num - Singleton<Client>.Instance.OrangeLuckMap[abpi.equip_merge_lucks[i].type];
                Singleton<Client>.Instance.OrangeLuckMap[abpi.equip_merge_lucks[i].type] = abpi.equip_merge_lucks[i].luck_num;
            }
            else
            {
                luckAdd = abpi.equip_merge_lucks[i].luck_num;
                Singleton<Client>.Instance.OrangeLuckMap.Add(abpi.equip_merge_lucks[i].type, abpi.equip_merge_lucks[i].luck_num);
            }
        }
        Client.DoOrangeCombineLuck();
        // Text 42007 is formatted with the gain and shown in the centre in green.
        Client.DoTishiCentre((int)MessageColorType.Name_MessageGreen,
                                string.Format(CDataMgr.GetText(42007), luckAdd), 
                                (int)MessageColorType.Name_MessageGreen);
    }

    #endregion

	
	
}
