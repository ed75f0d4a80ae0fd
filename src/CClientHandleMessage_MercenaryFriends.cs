/*
 * Handles server replies for equipment, mercenaries, magic cards (poker), friends, award
 * activities, the dragon lair and a few in-scene events, as part of the client's message-dispatch
 * class. Most handlers deserialize a typed body with DeSerializeProtocol, write the result into a
 * manager on Client (MercenaryMgr, PokerMgr, FriendMgr, DragonMgr, BattleMgr, ClientRole), then
 * fire a Client.Do... callback so views can redraw. A few in-scene handlers instead read a
 * fixed-layout struct straight from the raw buffer, and return early when SceneControl.mSelf is
 * null. Mercenaries are found by slot id through MercenaryMgr, and several handlers act on
 * whichever slot ViewMercenarySlotId currently names. The friend handlers request the application,
 * gift or flower lists while those are still null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;



public partial class CClientHandleMessage : ILogicHandleMessage
{


    #region 装备斩灵

    private void HandleEquipResolveResult(CNetRecvMsg msg)
    {
        // Only the awards list of the resolve reply is passed on; no other field is read.
        S2CEquipResolve message = msg.DeSerializeProtocol<S2CEquipResolve>();
        Client.DoEquipResolveResult(message.awards);
    }

    #endregion


    #region 装备合成

    /// <summary>
    /// The body is never deserialized; the reply's arrival alone is reported to
    /// Client.DoItemComposeResult.
    /// </summary>
    private void HandleItemComposeResult(CNetRecvMsg msg)
    {
        Client.DoItemComposeResult();
    }
    private void HandleEquipUpStarResult(CNetRecvMsg msg)
    {
        S2CEquipUpStar message = msg.DeSerializeProtocol<S2CEquipUpStar>();

        // result, upNum and failNum are forwarded unchanged; interpreting them is left to the
        // callback.
        Client.DoEquipUpStarResult(message.result ,message.upNum, message.failNum);
    }
    #endregion


    #region 装备洗练

    private void HandleEquipWashResult(CNetRecvMsg msg)
    {
        S2CEquipWash message = msg.DeSerializeProtocol<S2CEquipWash>();

        // The item id is carried in a long wrapper, so long_value is unwrapped before it is passed
        // on with the new random attributes.
        Client.DoEquipWashResult(message.itemId.long_value, message.equipRandomAttr);
    }

    private void HandleEquipWashOpeartionResult(CNetRecvMsg msg)
    {
        // As with item compose, the body is ignored and only the notification is sent.
        Client.DoEquipWashOperationResult();
    }

    #endregion

    #region 佣兵
    private void HandleMercenaryRecruit(CNetRecvMsg msg)
    {
        S2CMercenary message = msg.DeSerializeProtocol<S2CMercenary>();
        // A Mercenary is built from the reply, appended at the end of MercenaryList, and only then
        // is the refresh fired, so the view already sees the new entry.
        Mercenary mer = new Mercenary();
        mer.SetMercenary(message);
        Client.MercenaryMgr.MercenaryList.Add(mer);
        Client.DoRefreshMercenary();
    }
    private void HandleMercenaryGet(CNetRecvMsg msg)
    {
        S2CMercenarys message = msg.DeSerializeProtocol<S2CMercenarys>();
        // Every mercenary in the bulk reply is appended to MercenaryList. The list is not cleared
        // first, and no refresh callback fires, unlike the single-recruit handler above.
        for (int i = 0, cnt = message.item.Count; i < cnt; i++)
        {
            Mercenary mer = new Mercenary();
            mer.SetMercenary(message.item[i]);
            Client.MercenaryMgr.MercenaryList.Add(mer);
        }
    }
    private void HandleMercenaryUpQuality(CNetRecvMsg msg)
    {
        S2CUpQuality message = msg.DeSerializeProtocol<S2CUpQuality>();
        bool isCrt = message.crt;
        // The mercenary is located by slot alone. If no mercenary holds that slot, nothing is
        // updated and neither callback fires.
        var mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        if (mer != null)
        {
            // The mercenary id can differ after a quality change, so it is overwritten with the
            // server's value when the two differ.
            if (mer.MercenaryID != message.mercenary_id)
            {
                mer.MercenaryID = message.mercenary_id;
            }
			// Star experience is replaced with the server's total, not added to.
			mer.StarExp = message.experience;
            // crt and addExp go to the quality callback, while slot and star go to the star
            // callback, in that order.
            Client.DoMercenaryUpQuality(isCrt, message.addExp);
            Client.DoMercenaryUpStar(message.slot, message.star);
        }

    }
    private void HandleMercenaryEncourage(CNetRecvMsg msg)
    {
        PBMercenaryEncourageValue message = msg.DeSerializeProtocol<PBMercenaryEncourageValue>();
        // The encourage values are handed to the cheer UI without being stored on any mercenary.
        // The save handler below is what stores them.
        Client.DoRefreshMercenaryCheerUI(message);
    }
    private void HandleMercenaryEncourageSave(CNetRecvMsg msg)
    {
        PBMercenaryEncourageValue message = msg.DeSerializeProtocol<PBMercenaryEncourageValue>();
        // The save reply carries no slot, so the values are attached to whichever mercenary
        // ViewMercenarySlotId names.
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        mer.EncourageValue = message;
        // null is passed here, where the preview handler above passes the message itself.
        Client.DoRefreshMercenaryCheerUI(null);
    }
    private void HandleMercenaryBattleAttr(CNetRecvMsg msg)
    {
        PBMercenaryBattleAttr message = msg.DeSerializeProtocol<PBMercenaryBattleAttr>();
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        if (mer != null)
        {
            // Attributes are stored only when the slot matches an owned mercenary.
            mer.MercenaryAttr = message.attr;
        }
        // Both the attribute view and the list view refresh even when no mercenary matched the
        // slot.
        Client.DoRefreshMercenaryBattleAttr();
        Client.DoRefreshMercenaryList();

    }
    private void HandleMercenaryTrialStart(CNetRecvMsg msg)
    {
        S2CMercenaryBattleStart message = msg.DeSerializeProtocol<S2CMercenaryBattleStart>();
        // Both sides' trial attributes are stored before the mode is checked, so either path can
        // read them from MercenaryMgr.
        Client.MercenaryMgr.MyTrialMercenaryAttr = message.self;
        Client.MercenaryMgr.EnemyTrialMercenaryAttr = message.adversary;
        // In quick mode no fight is entered. The outcome is decided locally from combat power and
        // reported to the server at once.
        if (Client.MercenaryMgr.IsQuickVS)
        {
            // Only a strictly lower own combat power counts as a loss. For example, 4999 against
            // 5000 sends false, while 5000 against 5000 sends true.
            if (message.self.battleAttr.combat_power < message.adversary.battleAttr.combat_power)
            {
                CClientSendMessage.SendMercenaryTrialEnd(false);
            }
            else
            {
                CClientSendMessage.SendMercenaryTrialEnd(true);
            }
            Client.DoQuickMercenaryTrial();
        }
        else
        {
            // Otherwise only the adversary's mercenary id is passed on, to enter the trial.
            Client.DoEnterMercenaryTrial(message.adversary.mercenary_id);
        }
    }
    private void HandleMercenaryTrialEnd(CNetRecvMsg msg)
    {

        S2CMercenaryBattleEnd message = msg.DeSerializeProtocol<S2CMercenaryBattleEnd>();
        // The Pvp end handler runs while both trial attribute fields are still set; they are
        // cleared only after it returns.
        Client.Pvp.DoMercenaryTrialEnd(message);
        Client.MercenaryMgr.MyTrialMercenaryAttr = null;
        Client.MercenaryMgr.EnemyTrialMercenaryAttr = null;
    }
    private void HandleMercenaryPotentialUp(CNetRecvMsg msg)
    {
        S2CMercenaryPotentialUp message = msg.DeSerializeProtocol<S2CMercenaryPotentialUp>();
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        if (mer != null)
        {

            // The type arrives as an int and is compared with PotentialType values. An unknown
            // type changes no field, but the potential UI still refreshes.
            switch (message.type)
            {
                case (int)PotentialType.E_PT_LIFE:
                    mer.PotentialLife = message.potential;
                    break;
                case (int)PotentialType.E_PT_PHYSICS_ATTACK:
                    mer.PotentialPhysicsAttack = message.potential;
                    break;
                case (int)PotentialType.E_PT_MAGIC_ATTACK:
                    mer.PotentialMagicAttack = message.potential;
                    break;
                case (int)PotentialType.E_PT_PHYSICS_DEFENCE:
                    mer.PotentialPhysicsDefence = message.potential;
                    break;
                case (int)PotentialType.E_PT_MAGIC_DEFENCE:
                    mer.PotentialMagicDefence = message.potential;
                    break;
                default:
                    break;
            }
        }
        Client.DoRefreshMercenaryPotentialUI();
    }

    private void HandleMercenaryPotentialPointsCount(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // The server sends a long, which is narrowed to int here; a value outside int range would
        // wrap.
        Client.ClientRole.potential_points = (int)message.long_value;

        Client.DoMercenaryMainSkillPointChange();
    }

    private void HandleMercenaryGeniusPointsCount(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // This is the same long-to-int narrowing, applied to the genius point count.
        Client.ClientRole.mercenary_point = (int)message.long_value;

        Client.DoMercenaryGeniusPointChange();
    }

    private void HandleMercenaryFreeRelive(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The mercenary is looked up in the scene's SessionSlotDic by the slot number, not in
        // MercenaryMgr, and revived through the player model's CUnderAttack component.
        var mer = SceneControl.mSelf.MercenaryBattleMgr.SessionSlotDic[message.int_value];
        SceneControl.mSelf.RoleModelGo.CUnderAttack.ReliveMyMercenary(mer);
    }

    private void HandleMercenarySkillStudy(CNetRecvMsg msg)
    {
        S2CMercenarySkillsStudy message = msg.DeSerializeProtocol<S2CMercenarySkillsStudy>();
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        if (mer != null)
        {
            // The skill list is replaced wholesale by skillIds rather than patched, so its
            // contents and order mirror the reply.
            mer.Skill.Clear();
            for (int i = 0, cnt = message.skillIds.Count; i < cnt; i++)
            {
                mer.Skill.Add(message.skillIds[i]);
            }
            // skill_id names the skill just learned. It drives both this refresh and the tip text
            // built below.
            Client.DoRefreshMercenaryCurSkill(message.skill_id);

            // Two table lookups supply the text arguments: the mercenary's name by MercenaryID,
            // then the skill's name by skill_id. They fill E_CT_12098 in that order.
            WDBSheetLine line = CDataMgr.Mercenary_Rorm.GetData(mer.MercenaryID);
            string mercenaryName = line.GetData<string>(WDB_Mercenary_Rorm.MercenaryName);

            line = CDataMgr.Skills.GetData(message.skill_id);
            string skillName = line.GetData<string>(WDB_SkillTableField.Skill_Name);

            string str = string.Format(CDataMgr.GetText(EClientText.E_CT_12098), mercenaryName, skillName);
            Client.DoTishiCentre(0, str);
        }
    }

    //佣兵技能使用overbuff 技能道具功能
    private void HandleMercenarySkillUseItem(CNetRecvMsg msg)
    {
        // This reuses the skill-study body type and the same wholesale list replacement, but shows
        // no centre tip.
        S2CMercenarySkillsStudy message = msg.DeSerializeProtocol<S2CMercenarySkillsStudy>();

        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        if (mer != null)
        {
            mer.Skill.Clear();
            for (int i = 0, cnt = message.skillIds.Count; i < cnt; i++)
            {
                mer.Skill.Add(message.skillIds[i]);
            }
            Client.DoRefreshMercenaryCurSkill(message.skill_id);
        }
    }
    private void HandleMercenaryExpNotice(CNetRecvMsg msg)
    {
        S2CMercenaryExpNotice message = msg.DeSerializeProtocol<S2CMercenaryExpNotice>();

        // One tip is shown per item whose slot matches an owned mercenary. Items with unknown
        // slots are skipped without notice.
        foreach (var mess in message.items)
        {
            var mercenary = Client.MercenaryMgr.GetMercenaryBySlotID(mess.slot);
            if (null != mercenary)
            {

                string mercenaryName = CDataMgr.Mercenary_Rorm.GetData<string>(mercenary.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
                // The experience value is formatted by Helper.TransferNum before it is inserted
                // into text E_CT_14009.
                string exp = Helper.TransferNum(mess.exp);
                string str = string.Format(CDataMgr.GetText(EClientText.E_CT_14009), mercenaryName, exp);
                Client.DoTishiCentre(0, str);
            }
        }
    }
    //解雇佣兵
    private void HandleMercenaryDismiss(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        List<Mercenary> mercenaryList = Client.MercenaryMgr.MercenaryList;
        // The count is cached before the loop, so the break after RemoveAt both limits removal to
        // the first match and keeps the loop from indexing past the shortened list.
        int cnt = mercenaryList.Count;
        for (int i = 0; i < cnt; i++)
        {
            if (message.int_value == mercenaryList[i].SlotID)
            {
                mercenaryList.RemoveAt(i);
                // The viewed slot is reset to -1 whenever a mercenary is dismissed, whichever
                // mercenary was being viewed.
                Client.MercenaryMgr.ViewMercenarySlotId = -1;
                break;
            }
        }

        // The list refreshes even when no mercenary had the dismissed slot.
        Client.DoRefreshMercenaryList();
    }
    private void HandleMercenarySelect(CNetRecvMsg msg)
    {
        S2CSelect message = msg.DeSerializeProtocol<S2CSelect>();
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        mer.Selected = message.select;
        // select is treated as a count-like flag. Any positive value makes this slot the current
        // one; zero or a negative value sets CurMercenarySlotId to -1.
        if(message.select>0)
        {
            Client.MercenaryMgr.CurMercenarySlotId = mer.SlotID;
        }
        else
        {
            Client.MercenaryMgr.CurMercenarySlotId = -1;
        }
        Client.DoRefreshMercenaryList();
    }

    private void HandleMercenaryAttrRefreshInBattle(CNetRecvMsg msg)
    {
        PBMercenaryAttrList message = msg.DeSerializeProtocol<PBMercenaryAttrList>();

        // The message is ignored outside a scene, or when it carries no items.
        if (SceneControl.mSelf != null && message.items != null && message.items.Count > 0)
        {
            for (int j = 0; j < message.items.Count;j++ )
            {
                // Each item first updates the live scene, then is upserted into
                // MerAttrListInBattle keyed by slot.
                SceneControl.mSelf.RefreshRoleMercenaryBattleAttr(message.items[j]);

                // The inner scan does not stop at the first match, so every entry with that slot
                // is replaced, and the item is appended only if none matched. For example, with
                // stored slots [1,2], an incoming slot 2 overwrites index 1, while slot 3 is
                // appended.
                if (Client.MercenaryMgr.MerAttrListInBattle.Count > 0)
                {
                    bool yes = false;
                    for (int i = 0; i < Client.MercenaryMgr.MerAttrListInBattle.Count; i++)
                    {
                        if (Client.MercenaryMgr.MerAttrListInBattle[i].slot == message.items[j].slot)
                        {
                            Client.MercenaryMgr.MerAttrListInBattle[i] = message.items[j];
                            yes = true;
                        }

                    }

                    if (!yes)
                    {
                        Client.MercenaryMgr.MerAttrListInBattle.Add(message.items[j]);
                    }
                }
                else
                {
                    // An empty list goes straight to append, which is the same outcome the scan
                    // would reach.
                    Client.MercenaryMgr.MerAttrListInBattle.Add(message.items[j]);
                }
            }



        }
    }
    #endregion

    #region 魔卡
    private void HandlePokerEnterData(CNetRecvMsg msg)
    {
        S2CPokersEnter message = msg.DeSerializeProtocol<S2CPokersEnter>();

        // The whole enter payload goes to PokerMgr.InitData, which builds the card state from it.
        Client.PokerMgr.InitData(message);
    }
    private void HandlePokerChange(CNetRecvMsg msg)
    {
        PBPoker message = msg.DeSerializeProtocol<PBPoker>();

        // A single changed card is forwarded to PokerMgr to merge into its state.
        Client.PokerMgr.DoPokerChange(message);
    }
    private void HandlePokerRelicChange(CNetRecvMsg msg)
    {
        PBPokerRelic message = msg.DeSerializeProtocol<PBPokerRelic>();

        // A single changed relic is forwarded the same way.
        Client.PokerMgr.DoPokerRelicChange(message);
    }
    #endregion

    #region 洗练技能锁定 替换
    private void HandleMercenarySkillLockStatus(CNetRecvMsg msg)
    {
        S2CMercenarySkillLockStatus message = msg.DeSerializeProtocol<S2CMercenarySkillLockStatus>();

        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        // Every skill entry whose id matches gets the new lock flag and a cell refresh. @lock is
        // escaped because lock is a C# keyword.
        for (int i = 0, cnt = mer.Skill.Count; i < cnt; i++)
        {
            if (mer.Skill[i].skill_id == message.skill_id)
            {
                mer.Skill[i].@lock = message.@lock;
                Client.DoRefreshMercenarySkillCell(mer.Skill[i]);   
            }
        }
    }

    #endregion

    private void HandleRelicRobQueryResult(CNetRecvMsg msg)
    {
        S2CPokerRelicSeizeQuery message = msg.DeSerializeProtocol<S2CPokerRelicSeizeQuery>();

        // The seize query reply is passed to PokerMgr without being inspected here.
        Client.PokerMgr.DoRelicRobQueryResult(message);
    }

    #region 技能槽管理
    private void HandleMercenarySkillSlot(CNetRecvMsg msg)
    {
        S2CMercenarySkillSlot message = msg.DeSerializeProtocol<S2CMercenarySkillSlot>();
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
        // The mercenary's skill slot value is replaced wholesale by the server's.
        mer.SkillSlot = message.skill_slot;
    }
    #endregion

    #region 经验相关
    private void HandleMercenaryExpAdd(CNetRecvMsg msg)
    {
      S2CMercenaryExp  message = msg.DeSerializeProtocol<S2CMercenaryExp>();
      // Experience and level are both overwritten from the reply. The refresh fires only when the
      // slot is found; otherwise a debug line is logged.
      var mercenary = Client.MercenaryMgr.GetMercenaryBySlotID(message.slot);
      if (mercenary != null)
      {
          mercenary.MercenaryExp = message.exp;

          mercenary.Level = message.level;

          Client.DoRefreshMercenary();
      }
      else
      {
          Debug.Log("no Mercenary");
      }
    }
    #endregion

    private void HandlePokerRobStart(CNetRecvMsg msg)
    {
        // This starts a relic-rob fight. It stores the opponents' player attributes, points the
        // current scene at the async PvP scene, and begins loading PvPScene in state
        // E_CS_PVPAsync.
        S2CPlayerAttrs message = msg.DeSerializeProtocol<S2CPlayerAttrs>();
        Client.PlayerList = message.player_attrs;

        Client.CurrentScene.ID = Client.Instance.GetPVPAsyncScene();
        Client.CurrentScene.Type = (int)net_protocol.GameSceneType.ST_PVP_ASYNC;
        Client.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);


        // These two writes run after AsyncLoadLevel has been called. They clear any stored async
        // awards and mark PokerMgr as being in a rob.
        Client.Pvp.AsyncAwards = null;
        Client.PokerMgr.IsInPokerRob = true;
    }

    private void HandlRobInfoQueryResult(CNetRecvMsg msg)
    {
        S2CRoleRelicsSeizeMessage message = msg.DeSerializeProtocol<S2CRoleRelicsSeizeMessage>();
        Client.PokerMgr.DoRobInfoQueryResult(message);
    }

    private void HandleRobResult(CNetRecvMsg msg)
    {
        S2CPokerRelicsSeize message = msg.DeSerializeProtocol<S2CPokerRelicsSeize>();
        // Only the first entry of awards is forwarded, together with the result.
        Client.PokerMgr.DoRobResult(message.result, message.awards[0]);
    }

    #region 魔卡-合成
    private void HandlePokerCombineResult(CNetRecvMsg msg)
    {
        // The body is ignored; the reply's arrival alone is reported as a completed combine.
        Client.PokerMgr.DoPokerCombineResult();
    }
    #endregion

    #region 魔卡 -升级魔卡
    public void HanelPokerUpgradeResult(CNetRecvMsg msg)
    {
        // The body is ignored here as well; only the upgrade completion is reported.
        Client.PokerMgr.DoPokerUpgradeResult();
    }
    #endregion

    private void HandlePlayerBattleAttrRefreshDone(CNetRecvMsg msg)
    {
        PlayerBattleAttr message = msg.DeSerializeProtocol<PlayerBattleAttr>();

        // The refreshed attributes are applied only while the scene has not begun (CanBegined
        // false). Once the scene starts, the message is dropped.
        if (GetSceneControl() != null && !GetSceneControl().CanBegined)
        {
            GetSceneControl().RefreshPlayerBattleAttrDone(message);
        }
       
    }

    #region 好友
    private void HandleFriendSearchResult(CNetRecvMsg msg)
    {
        PBFriend message = msg.DeSerializeProtocol<PBFriend>();
        // The search result is passed straight to the UI callback and is not stored in FriendMgr.
        Client.DoFriendSearchResult(message);
    }

    private void HandleFriendApplySendResult(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();

        // The long value is a role id. That player is removed from the nearby list, the nearby
        // view is redrawn, then tip E_CT_8426 is shown.
        Client.FriendMgr.RemoveNearPlayer(message.long_value);
        Client.DoNearPlayerRefresh();

        Client.DoTishiCentreSimple(EClientText.E_CT_8426, (int)ETipBoxType.ET_OK);
    }

    private void HandleFriendApplyQueryResult(CNetRecvMsg msg)
    {
        S2CFriendList message = msg.DeSerializeProtocol<S2CFriendList>();

        // The whole application list is replaced. The gift list is then requested only if it has
        // never arrived. Because the gift handler asks for applications only while they are null,
        // the two requests do not keep triggering each other.
        Client.FriendMgr.FriendApplyList = message.friends;
        if (Client.FriendMgr.GiftList == null)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);
        }

        Client.DoRefreshFriendApplyList();
    }

    private void HandleNearPlayerQueryResult(CNetRecvMsg msg)
    {
        S2CFriendList message = msg.DeSerializeProtocol<S2CFriendList>();
        // The nearby-player list is replaced wholesale, then redrawn.
        Client.FriendMgr.NearFriendList = message.friends;
        Client.DoNearPlayerRefresh();
    }

    private void HandleFriendApplyPass(CNetRecvMsg msg)
    {
        PBFriend message = msg.DeSerializeProtocol<PBFriend>();

        // The accepted friend is added, the matching application is dropped by roleId, tip
        // E_CT_3048 is shown, and the application list redraws.
        Client.FriendMgr.Addfriend(message);
        Client.FriendMgr.RemoveApply(message.roleId);
        Client.DoTishiCentreSimple(EClientText.E_CT_3048, (int)ETipBoxType.ET_OK);
        Client.DoRefreshFriendApplyList();
    }

    private void HandleFriendApplyRefuse(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();

        // The refused application is removed by its long id before the list redraws.
        Client.FriendMgr.RemoveApply(message.long_value);
        Client.DoRefreshFriendApplyList();
    }

    private void HandleFriendList(CNetRecvMsg msg)
    {
        S2CFriendList message = msg.DeSerializeProtocol<S2CFriendList>();
        // After the friend list is initialised, each dependent list that is still null is
        // requested: applications, gifts and flowers. The refresh callback is called last.
        Client.FriendMgr.InitFriendList(message);
        if (Client.FriendMgr.FriendApplyList == null)
        {
            CClientSendMessage.SendGetFriendApplyList();
        }
        if (Client.FriendMgr.GiftList == null)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);
        }
        if (Client.FriendMgr.FlowerMgr.FlowerList == null)
        {
            // The flower list request carries a PBInt whose int_value is 1.
            PBInt tab = new PBInt();
            tab.int_value = 1;
            Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_FLOWER_LIST, tab);
        }
        Client.DoRefreshFriendData();
    }

    private void HandleRemoveFriend(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // The whole PBLong message is handed to RemoveFriend, not just its long_value.
        Client.FriendMgr.RemoveFriend(message);
        Client.DoRefreshFriendData();
    }

    private void HandlePresentGift(CNetRecvMsg msg)
    {
        Client.DoTishiCentreSimple(EClientText.E_CT_7325, (int)ETipBoxType.ET_OK);
    }

    public void HandlePresentStamina(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // The friend is marked as unable to receive more stamina, then the UI is notified with the
        // same id.
        Client.FriendMgr.SetFriendCanNotSend(message.long_value);
        Client.DoSendFriendStamina(message.long_value);
    }

    public void HandleStaminaBuySuccess(CNetRecvMsg msg)
    {
        Client.DoTishiCentreSimple(EClientText.E_CT_41712, (int)ETipBoxType.ET_OK);
        // BuyStamina(false) is called after the success tip and before the success callback; what
        // false selects is decided inside ClientOperator.
        ClientOperator.BuyStamina(false);
        Client.DoStaminaBuySuccess();
    }
    public void HandleActivityTiliCost(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // Only the stamina cost is stored; no UI callback fires.
        Client.BattleMgr.CostTili = message.int_value;
    }

    public void HandleBuyRewardResult(CNetRecvMsg msg)
    {
    }

    public void HanldeQueryFriendGift(CNetRecvMsg msg)
    {
        S2CFriendQueryPresent message = msg.DeSerializeProtocol<S2CFriendQueryPresent>();
        // The gift list is stored first, so the friend-list and apply-list handlers stop
        // requesting it once it is non-null.
        Client.FriendMgr.GiftList = message.presents;
        if (Client.FriendMgr.FriendApplyList == null)
        {
            CClientSendMessage.SendGetFriendApplyList();
        }
        //是否领取过
        int got = 0;
        // The first day-count entry of type E_Friend supplies the count. If no such entry exists,
        // got stays 0.
        foreach (PBDayCount dayCount in Client.Instance.m_DayCountList)
        {
            if ((int)EDayCountType.E_Friend == dayCount.type)
            {
                got = dayCount.count;
                break;
            }
        }

        // A count of 0 sets CanGetGiftToday to false, and any other count, for example 3, sets it
        // to true.
        if (got == 0)
        {
            Client.FriendMgr.CanGetGiftToday = false;
        }
        else
        {
            Client.FriendMgr.CanGetGiftToday = true;
        }

        Client.DoQueryFriendGift();
    }

    public void HanldeGetGift(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // One present is removed by id from FriendMgr, and the UI is told the same id.
        Client.FriendMgr.RemoveFriendPresent(message.long_value);
        Client.DoRemovePresentGift(message.long_value);
    }

    public void HanldeGetGiftQuickly(CNetRecvMsg msg)
    {
        // Only the tip is shown; no friend or gift state is changed here.
        Client.DoTishiCentreSimple(EClientText.E_CT_41508, (int)ETipBoxType.ET_OK);
    }
    public void HanldeSendStaminaQuickly(CNetRecvMsg msg)
    {
        // Likewise, only the tip is shown.
        Client.DoTishiCentreSimple(EClientText.E_CT_41507, (int)ETipBoxType.ET_OK);
    }
    #endregion

    #region 登录七天奖励
    public void HandleAwardGrowUpStatus(CNetRecvMsg msg)
    {
        S2CAwardGrowupStatus message = msg.DeSerializeProtocol<S2CAwardGrowupStatus>();
        // Only the list of levels is passed on to the grow-up status callback.
        Client.DoAwardGrowUpStatus(message.levels);
    }

    public void HandleAwardGrowUpGain(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DoAwardGrowUpGain(message.int_value);
        // After the gain callback, the award release hook receives activity type E_AT_LOGIN_7DAYS.
        Client.DoReleaseAwardGainItem((int)EActivityType.E_AT_LOGIN_7DAYS);
    }
    #endregion

    #region 冒险奖励
    public void HandleAwardBattleStatus(CNetRecvMsg msg)
    {
        PBIntList message = msg.DeSerializeProtocol<PBIntList>();
        // The claimed adventure-award ids are stored on BattleMgr, and the same list is shown
        // through the grow-up status callback.
        Client.BattleMgr.HaveGetedBattleAwardList = message.item;
        Client.DoAwardGrowUpStatus(message.item);
    }

    public void HandleAwardBattleGain(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The new id is appended to the list set by the status handler above. The seven-day gain
        // callbacks are then reused, including the E_AT_LOGIN_7DAYS release type.
        Client.BattleMgr.HaveGetedBattleAwardList.Add(message.int_value);
        Client.DoAwardGrowUpGain(message.int_value);
        Client.DoReleaseAwardGainItem((int)EActivityType.E_AT_LOGIN_7DAYS);
    }
    #endregion

    #region 龙穴
    public void HandleDragonOpen(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The dragon handlers below only unwrap the value and delegate to DragonMgr, except the
        // stone count, which is written to ClientRole.
        Client.DragonMgr.DoDragonOpen(message.int_value);
    }

    public void HandleDragonEffectChange(CNetRecvMsg msg)
    {
        S2CDragonEffect message = msg.DeSerializeProtocol<S2CDragonEffect>();
        Client.DragonMgr.DoDragonEffectChange(message);
    }

    public void HandleDragonExpChange(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DragonMgr.DoDragonExpChange(message.int_value);
    }

    public void HandleDragonAdvanceProability(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DragonMgr.DoDragonAdvanceProability(message.int_value);
    }

    public void HandleDragonStoneChange(CNetRecvMsg msg)
    {
        PBLong message = msg.DeSerializeProtocol<PBLong>();
        // The long stone count is narrowed to int before it is stored.
        Client.ClientRole.dragon_stone = (int)message.long_value;
        Client.DoDragonStoneChange();
    }

    public void HandleDragonEnter(CNetRecvMsg msg)
    {
        S2CDragonData message = msg.DeSerializeProtocol<S2CDragonData>();
        Client.DragonMgr.DoDragonEnterResp(message);
    }
    public void HandleDragonUpgradeSuccess(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DragonMgr.DoDragonUpgradeSuccess(message.int_value);
    }

    public void HandleMercenarySkillInitiativesAdd(CNetRecvMsg msg)
    {
        Skill message = msg.DeSerializeProtocol<Skill>();
        // The reply carries no slot, so the passive skill is added to the mercenary at
        // ViewMercenarySlotId. The tip then names the skill through text E_CT_12114.
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        mer.PassiveSkill.Add(message);
        string str = string.Format(CDataMgr.GetText(EClientText.E_CT_12114), CDataMgr.Skills.GetData<string>(message.skill_id, WDB_SkillTableField.Skill_Name));
        Client.DoTishiCentre(0, str);
    }

    public void HandleMercenarySkillInitiativesLevelUp(CNetRecvMsg msg)
    {
        Skill message = msg.DeSerializeProtocol<Skill>();
        // A level-up only refreshes the passive skill view; no stored skill list is changed here.
        Client.DoRefreshMercenaryPassiveSkill(message);
    }

    private void HandleMercenaryTalentAdd(CNetRecvMsg msg)
    {
        Skill message = msg.DeSerializeProtocol<Skill>();
        // The talent is added to the viewed mercenary. The two refresh callbacks fire only when
        // its skill id equals game config entry 347.
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        mer.GeniusSkill.Add(message);
        if (message.skill_id == CDataMgr.GetGameConfig(347))
        {
            Client.DoRefreshMercenaryGeniusSkill(message);
            Client.DoRefreshAttackTalent(message);
        }
    }

    public void HandleMercenarySkillTalentLevelUp(CNetRecvMsg msg)
    {
        Skill message = msg.DeSerializeProtocol<Skill>();
        // A talent level-up likewise only refreshes the view, with the skill as received.
        Client.DoRefreshMercenaryGeniusSkill(message);
    }
    #endregion

    #region 成长奖励7天奖励
    private void HandleLoginDaysAward(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The status value is passed through unchanged.
        Client.DoLoginDaysAwardStatus(message.int_value);
    }

    private void HandleLoginDaysGain(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DoLoginDaysAwardGain(message.int_value);
        // The gain is reported with release type E_AT_OPEN_SERVICE rather than the seven-day type
        // used above.
        Client.DoReleaseAwardGainItem((int)EActivityType.E_AT_OPEN_SERVICE);
    }

    private void HandleLoginDaysCount(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The login day count is stored with no callback.
        Client.Instance.LoginDaysCount = message.int_value;
    }
    #endregion

    private void HandleAwardGuideStatus(CNetRecvMsg msg)
    {
        bool hasLoginSevenDayAward = false;
        PBAwardStatus everyDayAward = null;
        PBAwardStatus newbieWelfare = null;
        S2CAwardStatus message = msg.DeSerializeProtocol<S2CAwardStatus>();
        // Each award status is classified by its MinRewardType from the award table. Seven-day and
        // open-server types also initialise their counters from the status count.
        for (int i = 0; i < message.item.Count; i++)
        {
            PBAwardStatus sta = message.item[i];
            int minType = CDataMgr.DB_Award.GetData<int>(sta.id, WDB_AwardTableField.MinRewardType);
            if (minType == (int)EActivityType.E_AT_LOGIN_7DAYS)
            {
                hasLoginSevenDayAward = true;
                Client.Instance.InitGrowUpAward(sta.count);
            }
            if (minType == (int)EActivityType.E_AT_OPEN_SERVICE)
            {
                Client.Instance.InitOpenServerAward(sta.count);
            }
            // AwardGuideDic is keyed by the id's string form. For a known key, TryGetValue's out
            // parameter replaces the freshly created cell with the stored one before count is set.
            if (Client.Instance.AwardGuideDic.ContainsKey((sta.id).ToString()))
            {
                AwardCell awardCell = new AwardCell();
                Client.Instance.AwardGuideDic.TryGetValue((sta.id).ToString(), out awardCell);
                awardCell.count = sta.count;
            }
            else
            {
                // An unknown id gets a new cell recording id, count and MinRewardType.
                AwardCell aCell = new AwardCell();
                aCell.ID = sta.id;
                aCell.count = sta.count;
                aCell.minType = CDataMgr.DB_Award.GetData<int>(sta.id, WDB_AwardTableField.MinRewardType);
                Client.Instance.AwardGuideDic.Add(sta.id.ToString(), aCell);
            }
            // The everyday-login and newbie-welfare statuses are picked out by award id. If either
            // appears more than once, the last occurrence wins.
            if (sta.id == (int)EAwardIDType.E_AT_EVERYDAY_LOGIN_AWARD)
            {
                everyDayAward = sta;
            }
            if (sta.id == (int)EAwardIDType.E_AT_NEWBIE_WELFARE)
            {
                newbieWelfare = sta;
            }
        }

        // The everyday-login tip shows only when both statuses were present in this message.
        if (everyDayAward != null && newbieWelfare != null)
        {
            Client.DoEverydayLoginTips(everyDayAward, newbieWelfare);
        }
        Client.DoAwardGuideStatus();
        // DoGrowUpLevelChanged runs after the general status callback, and only if a seven-day
        // login award was present.
        if (hasLoginSevenDayAward)
        {
            Client.DoGrowUpLevelChanged();
        }
    }



    //擂台竞技场
    void HandlePveCastleEnd(CNetRecvMsg msg)
    {
        // The message is dropped when there is no scene controller. Otherwise the body is read as
        // a fixed-layout struct from the raw buffer, not through DeSerializeProtocol.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        UsPveCastleEnd st = (UsPveCastleEnd)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveCastleEnd));
        // result, death, group and pass are passed on in that order.
        Client.PveCastle.PveCastleEndMsg(st.resoult, st.death, st.group, st.pass);
    }

    void HandlePveCastleBrushGroup(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        // Pass, death and total counts are forwarded along with the monster group to spawn.
        UsPveCastleBrushGroup st = (UsPveCastleBrushGroup)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveCastleBrushGroup));
        Client.PveCastle.BrushMonsterGroupMsg(st.passCount, st.deathCount, st.totleCount, st.brushGroup);
    }


    void HandleCreateRoleNameExist(CNetRecvMsg msg)
    {
        // The body is ignored; only the name-taken notification is sent.
        Client.DoRoleNameExist();
    }

    void HandleConfirmRoleName(CNetRecvMsg msg)
    {
        PBString message = msg.DeSerializeProtocol<PBString>();
        // The string value of the reply is forwarded as the confirmed name.
        Client.DoConfirmRoleName(message.str_value);
    }

    #region 钻石转盘活动
    void HandleDiamondLotterySignUp(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        // The diamond lottery handlers only unwrap their payload and delegate to Client.
        Client.DoDiamondLotterySignUp(message.int_value);
    }

    void HandleDiamondLotteryGain(CNetRecvMsg msg)
    {
        PBInt message = msg.DeSerializeProtocol<PBInt>();
        Client.DoDiamondLotteryGain(message.int_value);
    }

    void HandleDiamondLotteryEnter(CNetRecvMsg msg)
    {
        S2CTimeDiamond message = msg.DeSerializeProtocol<S2CTimeDiamond>();
        Client.DoDiamondLotteryEnter(message);
    }
    #endregion

    void HandleActivityLeftSecond(CNetRecvMsg msg)
    {
        S2CActivityLeftSecond message = msg.DeSerializeProtocol<S2CActivityLeftSecond>();
        // The whole left-seconds message is forwarded without being unpacked.
        Client.DoActivityLeftSecond(message);
    }

    void HandleShowSkillMSg(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        // session and modelSkillId are read from the raw struct and forwarded to the scene's
        // skill-attack handler.
        UsSkillAttackMsg st = (UsSkillAttackMsg)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsSkillAttackMsg));
        SceneControl.mSelf.SendSkillAttackMsg(st.session, st.modelSkillId);
    }

    void HandleRefreshMonsterAi(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        // session, modelId and enforceCount are read the same way and forwarded to the scene's AI
        // handler.
        UsRefreshMonsterAICount st = (UsRefreshMonsterAICount)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsRefreshMonsterAICount));
        SceneControl.mSelf.HandleAiEnforceCountMsg(st.session, st.modelId, st.enforceCount);
    }

    void HandleChargeOrderID(CNetRecvMsg msg)
    {
        S2CChargeOrderId message = msg.DeSerializeProtocol<S2CChargeOrderId>();
        // token and orderId are forwarded, in that order, to Client.Instance.
        Client.Instance.DoChargeOrderID(message.token, message.orderId);
    }



}
