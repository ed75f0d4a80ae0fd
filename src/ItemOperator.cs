/*
 * Static helpers that turn an item click or menu choice into client actions: opening a UI, showing
 * confirmation boxes, or sending requests through CClientSendMessage. UseOrder and
 * CommonClickOperate dispatch on an operation code, and several branches go through UseItem, which
 * branches again on the item's Function field before sending a use request. FitItemOperCodeSp
 * filters which codes apply to an item, and DeleteItem checks the desert flag first. Confirmation
 * flows capture the item in closures, so the request is sent later and only when the player
 * confirms. EquipCraftOperator.EquipCraftDetail gathers a craft recipe, the base equipment and
 * material counts, and must be initialised with Init before CanCraft or Refresh(bag) do anything.
 */
using System;
using System.Collections;
using UnityEngine;
using net_protocol;

public class ItemOperator
{
    public ItemOperator()
    {

    }

    private static MessageBox.OnOK nk;

    /// <summary>
    /// Same as the three-argument form with showError false, so a failed usability check returns
    /// false without any message.
    /// </summary>
    public static bool UseItem(CItem item, bool tips)
    {
        return ItemOperator.UseItem(item, tips, false);
    }

    public static bool UseItem(CItem item, bool tips, bool showError)
    {
        // Function 2900 is handled before the usability check, so its confirmation appears even
        // when CanUseItem would fail. Confirming sends a skill-point reset and opens SkillupUI,
        // and the method returns true at once.
        int function = (int)item.GetData(CItemTableField.Function);
        if (function == 2900)
        {
            // Game config index 105 is used as an item id; that item's coloured name fills text
            // 40311, followed by text 11000.
            int gold_balanc = CDataMgr.GetGameConfigByIndex(105);
            string text = string.Format(CDataMgr.GetText(40311), 1, new CItem(gold_balanc, 0).GetColorName()) + CDataMgr.GetText(11000);
            MessageBox.JustShow(text, () =>
            {
                CClientSendMessage.SendSkillPointsReset();
                Client.DoOpenUI(null, "SkillupUI");
            }, null);
            return true;
        }
        // When the item can't be used and showError is set, one message is shown for the first
        // failing check, in the order role level, role type, field. If none of the three fails, or
        // showError is false, it returns false silently.
        if (!item.CanUseItem())
        {
            if (showError)
            {
                if (!item.CheckRoleLevel())
                {
                    Client.ShowSystemText(EClientText.E_CT_1100);
                    return false;
                }
                if (!item.CheckRoleType())
                {
                    Client.ShowSystemText(EClientText.E_CT_1103);
                    return false;
                }
                if (!item.IsFieldEnable())
                {
                    Client.ShowSystemText(EClientText.E_CT_1105);
                    return false;
                }
            }
            return false;
        }

        // Every use request sent from this method passes -1 as the target extra.
        long taget_extra = -1L;

        // Function 40 opens EquipCraft with the item instead of sending a use request.
        if (function == 40)
        {
            Client.DoOpenUI(new OpenEquipCraftData(0, item), "EquipCraft");
            return true;
        }
        else if (function == 506)
        {
            // For function 506, item ids 40027 to 40050 inclusive open TianfuUI with the item's
            // Para1. Every function 506 item, in that range or not, then falls through to the
            // generic use request at the end.
            int itemId = item.GetData<int>(CItemTableField.ItemID);
            if (itemId >= 40027 && itemId <= 40050)
            {
                int wingId = item.GetData<int>(CItemTableField.Para1);
                Client.DoOpenUI(wingId, "TianfuUI");
            }
        }
        else if (function == 1003)
        {
            // Stores the item's id on the client singleton and shows ChangeNameUI; no use request
            // is sent here.
            Singleton<Client>.Instance.m_renameItemID = item.m_lItemID;
            Client.DoUINodeShow("ChangeNameUI", true);
            return true;
        }
        else if (function == 500)
        {
            // Ids 91036 and 91037 send the use request only after their confirmation, and other
            // function 500 items send it at once. All three paths return true, even before the
            // player answers.
            if (item.GetID() == 91036)
            {
                string text = string.Format(CDataMgr.GetText(47636));
                MessageBox.JustShow(text, () =>
                {
                    CClientSendMessage.SendUseItem(item.m_lItemID, taget_extra);
                }, null);
                return true;
            }
            else if (item.GetID() == 91037)
            {
                string text = string.Format(CDataMgr.GetText(47637));
                MessageBox.JustShow(text, () =>
                {
                    CClientSendMessage.SendUseItem(item.m_lItemID, taget_extra);
                }, null);
            }
            else 
            {
                CClientSendMessage.SendUseItem(item.m_lItemID, taget_extra);
            }
            return true;
        }

        // Every other usable function sends a plain use request and reports true without waiting
        // for the server.
        CClientSendMessage.SendUseItem(item.m_lItemID, taget_extra);
        return true;
    }

    public static bool FitItemOperCodeSp(CItem item, int code)
    {
        // Extra per-code filter. Desert follows CanDelete; Sale needs a sellable item plus either
        // unlimited money or function 200; PowerSell needs a sellable item plus unlimited money.
        // Every other code is allowed.
        switch ((ItemOperCode)code)
        {
            case ItemOperCode.E_IOC_Desert:
                return item.CanDelete();

            case ItemOperCode.E_IOC_Sale:
                if (item.IsSold() && Singleton<Client>.Instance.IsMoneyNotLimited())
                {
                    return true;
                }
                else if (item.IsSold() && item.GetFunction() == 200)
                {
                    return true;
                }
                return false;
            case ItemOperCode.E_IOC_PowerSell:
                if (item.IsSold() && Singleton<Client>.Instance.IsMoneyNotLimited())
                {
                    return true;
                }
                return false;
        }
        return true;
    }

    public static bool DeleteItem(CItem item)
    {
        // A non-zero IsDesert blocks deletion with system text E_CT_105; otherwise the result of
        // the delete request is returned.
        if ((int)item.GetData(CItemTableField.IsDesert) != 0)
        {
            Client.ShowSystemText(EClientText.E_CT_105);
            return false;
        }
        return CClientSendMessage.SendDeleteItem(item.m_lItemID);
    }

    public static bool CommonClickOperate(CItemProto item_proto, ItemOperateAbstract operate)
    {
        // The as-cast is read by every case except cancel, so item_proto must be a CItem for those
        // cases.
        CItem item = item_proto as CItem;
        switch (operate)
        {
            case ItemOperateAbstract.E_ITEM_CANCLE:
                return true;

            case ItemOperateAbstract.E_ITEM_USE:
                return CClientSendMessage.SendUseItem(item.m_lItemID, -1L);

            case ItemOperateAbstract.E_ITEM_SELL:
                {
                    // IsAffirmSold sets how many confirmations are needed: 1 asks once, 2 asks
                    // again with text 45003 and button labels 5 and 4, and any other value sells
                    // at once. The confirmed paths return true before the sale is sent.
                    int isAffirm = (int)item.GetData(CItemTableField.IsAffirmSold);
                    if (isAffirm == 1)
                    {
                        MessageBox.JustShow(CDataMgr.GetText(41401), delegate()
                        {
                            CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                        }, null);
                        return true;
                    }
                    else if (isAffirm == 2)
                    {
                        MessageBox.JustShow(CDataMgr.GetText(41401), delegate()
                        {
                            MessageBox msg = new MessageBox();
                            msg.Show(CDataMgr.GetText(45003), null, null, delegate()
                            {
                                CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                            }, CDataMgr.GetText(5), CDataMgr.GetText(4), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
                        }, null);
                        return true;
                    }

                    return CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                }
            case ItemOperateAbstract.E_ITEM_BUY:
                {
                    // Buys a single unit by the item's table id.
                    return CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                }
            default:
                return false;
        }
    }

    //点击时触发
    public static bool UseOrder(CItemProto item_proto, int order)
    {
        // Main click dispatcher: maps an ItemOperCode to one action and returns that action's
        // result or a fixed flag. A proto that is not a CItem, or any code without a case, returns
        // false.
        CItem item = item_proto as CItem;
        if (item != null)
        {
            switch ((ItemOperCode)order)
            {
                case ItemOperCode.E_IOC_Desert:
                    return CClientSendMessage.SendDeleteItem(item.m_lItemID);

                case ItemOperCode.E_IOC_Sale:
                    {
                        // Handles IsAffirmSold exactly as the sell case of CommonClickOperate
                        // does, identifying the item by id and slot.
                        int isAffirm = (int)item.GetData(CItemTableField.IsAffirmSold);
                        if (isAffirm == 1)
                        {
                            MessageBox.JustShow(CDataMgr.GetText(41401), delegate()
                            {
                                CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                            }, null);
                            return true;
                        }
                        else if (isAffirm == 2)
                        {
                            MessageBox.JustShow(CDataMgr.GetText(41401), delegate()
                            {
                                MessageBox msg = new MessageBox();
                                msg.Show(CDataMgr.GetText(45003), null, null, delegate()
                                {
                                    CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                                }, CDataMgr.GetText(5), CDataMgr.GetText(4), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
                            }, null);
                            return true;
                        }

                        return CClientSendMessage.SendSoldItem(item.m_lItemID, item.m_nSlot);
                    }
                case ItemOperCode.E_IOC_UnEquip:
                    return CClientSendMessage.SendEquipOffItem(item.m_lItemID, CContainer.INVAILD_SLOT);

                case ItemOperCode.E_IOC_Equip:
                    {
                        // Function 20 opens Role and any other function opens FairyUI; both then
                        // go through UseItem with error messages shown, and its result is
                        // returned.
                        int function = item_proto.GetFunction();
                        if (function == 20)
                        {
                            Client.DoOpenUI(function, "Role");
                        }
                        else
                        {
                            Client.DoOpenUI(function, "FairyUI");
                        }
                    }

                    return ItemOperator.UseItem(item, false, true);

                case ItemOperCode.E_IOC_Open:
                    return ItemOperator.UseItem(item, false, true);

                case ItemOperCode.E_IOC_PowerSell:
                    {
                        // Only IsAffirmSold 2 asks for confirmation here; value 1 sells without a
                        // prompt, unlike the sale case. The request identifies the item by bag
                        // slot only.
                        int isAffirm = (int)item.GetData(CItemTableField.IsAffirmSold);
                        if (isAffirm == 2)
                        {
                            MessageBox msg = new MessageBox();
                            msg.Show(CDataMgr.GetText(45003), null, null, delegate()
                            {
                                CClientSendMessage.SendRequestPowerSellInBag(item.m_nSlot);
                            }, CDataMgr.GetText(5), CDataMgr.GetText(4), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
                            return true;
                        }

                        CClientSendMessage.SendRequestPowerSellInBag(item.m_nSlot);
                        return true;
                    }
                case ItemOperCode.E_IOC_PowerEquip:
                    {
                        // A group value of -2 blocks equipping and shows prompt 47648 instead;
                        // both paths return true.
                        int group = Client.AngelMgr.GetGroup();
                        if (-2 != group)
                        {
                            CClientSendMessage.SendRequestPowerEquip(group, item.m_nSlot);
                        }
                        else
                        {
                            Client.DoTishiCentreSimple(47648, 1);
                        }

                        return true;
                    }
                case ItemOperCode.E_IOC_PowerUnLoad:
                    {
                        // Unloading uses the equipped position stored in GodGold_Mutable rather
                        // than the bag slot.
                        CClientSendMessage.SendRequestOffLoad(Client.AngelMgr.GetGroup(), item.GodGold_Mutable.Pos);
                        return true;
                    }
                case ItemOperCode.E_IOC_PowerBreak:
               {
                        // powerNum and costNum are captured when the box is built, so the callback
                        // compares these values even if the role's piece count changes before the
                        // player confirms. A costNum of -1 is only logged, and the message is
                        // still formatted with it.
                        int powerNum = Client.ClientRole.godpower_piece;                 
                        int costNum = CDataMgr.GodPower.GetData<int>(item.GetID(), CGodPowerTableField.TopExpNum);
                        string text = string.Empty;
                        if (costNum == -1)
                        {
                            UnityEngine.Debug.Log("costNum == error");
                        }
                        text = string.Format(CDataMgr.GetText(47638), costNum);

                        MessageBox msg = new MessageBox();
                        GameObject objTemp =  msg.Show(text, null, delegate()
                                      {
                                          // Too few pieces shows prompt -25001 instead of sending
                                          // the break request.
                                          if (powerNum < costNum)
                                          {
                                              Client.DoTishiCentreSimple(-25001, 1);
                                          }
                                          else
                                          {
                                              // Equipped items are identified by their equipped
                                              // position and bag items by their slot; both
                                              // requests carry the group.
                                              if (item.GodGold_Mutable.IsEqip)
                                              {
                                                  CClientSendMessage.SendRequestPowerBreak(true, item.GodGold_Mutable.Pos, item.GodGold_Mutable.Group);
                                              }
                                              else
                                              {
                                                  CClientSendMessage.SendRequestPowerBreak(false, item.m_nSlot, item.GodGold_Mutable.Group);
                                              }
                                          }
                                      }, null);

                        // When the box has a UIMessageBoxController, its label is left-aligned and
                        // moved to (-200, 30), keeping the box's own z.
                        if (objTemp.GetComponent<UIMessageBoxController>() != null)
                        {
                            objTemp.GetComponent<UIMessageBoxController>().m_LabelMessage.pivot = UIWidget.Pivot.Left;
                            objTemp.GetComponent<UIMessageBoxController>().m_LabelMessage.transform.localPosition = new UnityEngine.Vector3(-200f, 30f, objTemp.transform.localPosition.z);
                        }

                        return true;                      
                }
                case ItemOperCode.E_IOC_BalanceShop:
                    {
                        CClientSendMessage.SendBalanceShopBuy(item.GetID());
                        return true;
                    }
                case ItemOperCode.E_IOC_GemLayIn:
                    Client.GemStoneMgr.GemLayIn(item);
                    return true;
                case ItemOperCode.E_IOC_GemCompose:
                    return true;

                case ItemOperCode.E_IOC_GemUnLoad:
                    // The unload request takes the selected slot, part and index from GemStoneMgr
                    // rather than from the clicked item.
                    CClientSendMessage.SendGemUnLoad(Client.GemStoneMgr.CurSelectMerSlot, Client.GemStoneMgr.CurGemSelect.part, Client.GemStoneMgr.LayinIndex);

                    return true;

                case ItemOperCode.E_IOC_EquipLayIn:
                    Client.GemStoneMgr.GemLayInWeapon(item);
                    Client.DoSelectGemEquip(item);
                    return true;
                case ItemOperCode.E_IOC_RuneEquipLayIn:
                    {
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneUnLoad:
                    {
                        // Only the first rune slot is unloaded, and an item with no rune slots
                        // does nothing but still returns true.
                        if (item.Rune_slots.Count > 0)
                        {
                            CClientSendMessage.SendRuneUnLoad(Client.RuneMgr.CurSelectCons, item.Rune_slots[0].slot, -1);
                        }

                        return true;
                    }
                case ItemOperCode.E_IOC_RuneXilian_Eqip:
                    {
                        Client.DoXiLian(item, Enum_XiLianType.Enum_XiLian_Equip);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneXilian_Bag:
                    {
                        Client.DoXiLian(item, Enum_XiLianType.Enum_XiLian_Bag);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneHeritage:
                    {
                        Client.DoHeritage(item);
                        return true;
                    }
                case ItemOperCode.E_IOC_GEMBUY:
                    {
                        // Compares the role's coin with the shop Expend. With enough coin it buys
                        // directly, otherwise the diamond check runs the same purchase from its
                        // callback; this case returns false either way.
                        WDBSheetLine contentLine = CDataMgr.Shop.GetData(item.GetID());
                        int costCoin = contentLine.GetData<int>(WDB_ShopField.Expend);
                        if (Client.ClientRole.coin >= costCoin)
                        {
                            CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                        }
                        else
                        {
                            ClientOperator.CheckBlueAndRedDiamond(costCoin, string.Empty, delegate()
                            {
                                CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                            }, false);
                        }

                        return false;
                    }
                case ItemOperCode.E_IOC_EQUIPBUY:
                    {
                        CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                        return true;
                    }
                case ItemOperCode.E_IOC_MapChange:
                    {
                        CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                        return true;
                    }
                case ItemOperCode.E_IOC_RuneShopBuy:
                    {
                        CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
   
                        return false;
                    }
                case ItemOperCode.E_IOC_CONTRIBUTEBUY:
                    {
                        CClientSendMessage.SendGangShopChange(item.GetID());
                        return true;
                    }
                case ItemOperCode.E_IOC_SkillShopBuy:
                    {
                        CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                        return true;
                    }
                case ItemOperCode.E_IOC_PVSShopBuy:
                    {
                        CClientSendMessage.SendShopBuyItem(item.GetID(), 1);
                        return false;
                    }
                case ItemOperCode.E_IOC_CANCEL:
                    {
                        return true;
                    }
                case ItemOperCode.E_IOC_SKILLCOMPOSE:
                    return ItemOperator.UseItem(item, false, true);

                case ItemOperCode.E_IOC_Use:
                    return ItemOperator.UseItem(item, false, true);

                case ItemOperCode.E_IOC_LimitMarket:
                    // Sends the item id wrapped in PBInt straight through the network layer
                    // instead of a CClientSendMessage helper, and returns false.
                    PBInt pb = new PBInt();
                    pb.int_value = item.GetID();
                    Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_OFFSHOP_BUY, pb);
                    return false;
                case ItemOperCode.E_IOC_GodSoulEquip:
                    CClientSendMessage.SendGodWeaponEmbed(item);
                    return true;
                case ItemOperCode.E_IOC_GodSoulUnload:
                    CClientSendMessage.SendGodWeaponOffLoad(item.MutableGodGhost.Pos);
                    return true;
                case ItemOperCode.E_IOC_MagicBoxLayin:
                    // A false result from the drag request shows text E_CT_7197, but the case
                    // still returns true.
                    if (!CClientSendMessage.SendMagicBoxDragItem(item.m_lItemID))
                    {
                        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7197), 1);
                    }
                    return true;
                case ItemOperCode.E_IOC_MagicBoxUnload:
                    CClientSendMessage.SendMagicBoxDragToBag();
                    return true;
                case ItemOperCode.E_IOC_StoneEnchant:
                    CItem choosingItem = null;    //当前选中的装备
                    // The chosen equipment is the target only in the ENCHANT state. Otherwise, or
                    // when no item is found in the equip bag, 0 is sent as the target id.
                    if (Client.CryStalMgr.StateID == CryStalState.ENCHANT)
                    {
                        choosingItem = Client.Inventory.GetEquipBag().LookItem(Singleton<Client>.Instance.choosedEquip);
                    }
                    if (choosingItem != null)
                    {
                        CClientSendMessage.SendStoneEmbed(item.m_lItemID, choosingItem.m_lItemID);
                    }
                    else
                    {
                        CClientSendMessage.SendStoneEmbed(item.m_lItemID, 0);
                    }
                    return true;
                case ItemOperCode.E_IOC_StoneDeCompose:
                    CClientSendMessage.SendCrystalDeCompose(item.m_lItemID);
                    return true;
                case ItemOperCode.E_IOC_FLOWER:
                    {
                        Client.DoUINodeShow("Friends", true);
                    }
                    return true;

                case ItemOperCode.E_IOC_OrangeCombine:
                    {
                        // Opens EquipUI in orange mode only when the role's level is at least game
                        // config value 114; a lower level shows prompt 41303.
                        if (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(114))
                        {
                            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Orange, item), "EquipUI");
                        }
                        else
                        {
                            Client.DoTishiCentreSimple(41303, 1);
                        }
                    }
                    return true;
            }
        }
        return false;
    }

    //契约突破阶段所需契约个数
    private static int GetPowerBreakNum(int qua)
    {
        // Parses Param2 of game config row 336 as "quality,count" pairs separated by semicolons.
        // For example, "1,5;2,8" returns 8 for quality 2, and the first matching pair wins. An
        // empty string, or no pair for the quality, returns -1.
        string str = CDataMgr.GameConfig.GetData<string>(336, WDB_GameConfig.Param2);
        if (str.Equals(string.Empty))
        {
            return -1;
        }

        string[] breaks = str.Split(';');
        for (int i = 0; i < breaks.Length; i++)
        {
            string[] tem = breaks[i].Split(',');
            if (int.Parse(tem[0]) == qua)
            {
                return int.Parse(tem[1]);
            }
        }

        return -1;
    }

    public class EquipCraftOperator
    {
        public EquipCraftOperator()
        {

        }

        public static CItem FindEquipDeCraft(int equip_index)
        {
            int decraft = 0;
            // Only the first item found for the mapped id is checked. Null comes back when there
            // is no mapping, no such item, or that first item fails CanUseItem.
            if (CDataMgr.EquipDeCraftFinder.GetEquipDeCraft(equip_index, out decraft))
            {
                ArrayList item_list = Client.Inventory.FindItem(decraft);
                if (item_list != null && item_list.Count > 0)
                {
                    CItem item = (CItem)item_list[0];
                    if (item.CanUseItem())
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public class EquipCraftDetail
        {
            /// <summary>
            /// Non-null only after a successful Init; Usable and Refresh(bag) depend on it.
            /// </summary>
            public DBProtoBase m_DB;
            /// <summary>
            /// Either the base equipment found in m_nBag or a data-only item built from the table
            /// when none is held.
            /// </summary>
            public CItemData m_EquipItem;
            public CItemData m_MakeEquip;
            public int m_nCraftID;
            public int m_nBag;
            /// <summary>
            /// Held counts and item protos per material slot, indexed in step with
            /// CEquipCraftTableField.MaterialCount and MaterialIndex.
            /// </summary>
            public int[] m_nMaterialCounts = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
            public CItemProto[] m_Materials = new CItemProto[CEquipCraftTableConst.MAX_MATERIAL_COUNT];

            public EquipCraftDetail()
            {

            }

            public void Clear()
            {
                m_nCraftID = 0;
                m_DB = null;
                m_EquipItem = null;
                for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
                {
                    m_nMaterialCounts[i] = 0;
                    m_Materials[i] = null;
                }
                // After Clear, m_MakeEquip is a fresh CEquipItem, never null, and Refresh
                // initialises that object.
                m_MakeEquip = new CEquipItem();
                m_nBag = 0;
            }

            public bool Init(int craftID, int bag)
            {
                // Clear runs first, so a failed Init leaves m_DB null and Usable false even if an
                // earlier craft had been loaded.
                Clear();
                m_nCraftID = craftID;
                DBProtoBase craft_db = new DBProtoBase();
                if (craft_db.InitDB(m_nCraftID, CDataMgr.EquipCraft))
                {
                    if (Refresh(craft_db, bag))
                    {
                        // m_DB is assigned only after Refresh succeeds, so a half-read recipe is
                        // never marked usable.
                        m_DB = craft_db;
                        return true;
                    }
                }
                return false;
            }

            public bool CanCraft()
            {
                if (Usable())
                {
                    // "缺少原始装备"
                    if (m_EquipItem.m_nQuantity < 1)
                    {
                        return false;
                    }

                    // Slots with no material proto are skipped. Every loaded slot needs a held
                    // count at least equal to its table MaterialCount, for example 4 held against
                    // 5 required fails.
                    for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
                    {
                        CItemProto item = m_Materials[i];
                        if (item != null)
                        {
                            if (m_nMaterialCounts[i] <
                                (int)m_DB.GetData(CEquipCraftTableField.MaterialCount[i]))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
                return false;
            }

            private bool Refresh(DBProtoBase db, int bag)
            {
                // An EquipItem value of 0 or less fails the whole refresh before anything is read
                // from the inventory.
                int equip_index = (int)db.GetData(CEquipCraftTableField.EquipItem);
                if (equip_index > 0)
                {
                    m_nBag = bag;
                    ArrayList equip_list = Client.Inventory.FindItem(m_nBag, equip_index);
                    // The first matching item in the chosen bag becomes the base equipment;
                    // otherwise a CItemData is built from the table index, and a failed Init there
                    // fails the refresh.
                    if ((equip_list != null) && (equip_list.Count > 0))
                    {
                        m_EquipItem = (CItem)equip_list[0];
                    }
                    else
                    {
                        m_EquipItem = new CItemData();
                        if (!m_EquipItem.Init(equip_index, 0, 0, string.Empty, null))
                        {
                            return false;
                        }
                    }
                    // The base equipment needs mutable attributes, because the crafted result is
                    // derived from them below.
                    if (m_EquipItem.Mutable == null)
                    {
                        return false;
                    }

                    for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; i++)
                    {
                        int material_index = (int)db.GetData(CEquipCraftTableField.MaterialIndex[i]);
                        if (material_index > 0)
                        {
                            // Material counts are re-read from CountInBagItem on every refresh,
                            // while protos are created once and reused on later refreshes.
                            m_nMaterialCounts[i] = Client.Inventory.CountInBagItem(material_index);
                            CItemProto material = m_Materials[i];
                            if (material == null)
                            {
                                material = new CItemProto();
                                if (!material.Init(material_index))
                                {
                                    return false;
                                }
                                m_Materials[i] = material;
                            }
                        }
                    }

                    // The result copies the base equipment's mutable attributes with the
                    // strengthen level lowered by CPlayerConfig.EquipCraftStrDown and floored at
                    // 0. For example, level 7 with a drop of 3 becomes 4, and level 2 becomes 0.
                    // m_MakeEquip is then initialised as the Success item with quantity 1.
                    MutableEquipAttrib mut = m_EquipItem.Mutable.Copy();
                    mut.SetStrLevel(Math.Max(m_EquipItem.Mutable.StrLevel - CPlayerConfig.EquipCraftStrDown, 0));
                    if (!m_MakeEquip.Init((int)db.GetData(CEquipCraftTableField.Success), 1, 0, mut.PackString(), null))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }

            public bool Usable()
            {
                return (m_DB != null);
            }

            public void Refresh(int bag)
            {
                // Re-reads the inventory for a new bag only after a successful Init; the private
                // Refresh's result is discarded here.
                if (m_DB != null)
                {
                    Refresh(m_DB, bag);
                }
            }
        }
    }
}
