/*
 * Gathers the Client singleton's event raisers. Each Do method checks that a Client.Instance event
 * has at least one handler, then invokes it, so callers signal UI and game code without knowing
 * who listens. Handlers run at once on the caller's thread, in the order they subscribed. The
 * first handler that throws stops the rest, and its exception reaches the caller. No event is
 * stored or replayed, so a handler added later misses earlier calls. A few raisers store state
 * first, convert the payload or raise two events; the rest forward their arguments unchanged.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public partial class Client : Singleton<Client>
{
    /// <summary>
    /// Room status values 0 to 3. Only the numbers are fixed here.
    /// </summary>
    public const int ROOM_STATUS_CHOOSE_SCENE = 0;
    public const int ROOM_STATUS_CREATE = 1;
    public const int ROOM_STATUS_READY = 2;
    public const int ROOM_STATUS_START = 3;

    /// <summary>
    /// The value is taken straight from ContainerDef.ContainerType, so a cast between the two keeps
    /// the number.
    /// </summary>
    public enum em_Shop_Type
    {
        em_gang_shop = ContainerDef.ContainerType.imoffshop,
    }

    public class Scene
    {
        /// <summary>
        /// Boss kinds as plain ints, 1 and 2, reached as Client.Scene.BOSS_TYPE_ENUM.
        /// </summary>
        public class BOSS_TYPE_ENUM
        {
            public const int GROUP_BOSS = 1;
            public const int WORLD_BOSS = 2;
        }
    }

    /// <summary>
    /// The first get creates one flag per AwardBtn value, all false. Later gets return that same
    /// array, so writes into its elements persist. Setting null makes the next get build a fresh
    /// all-false array.
    /// </summary>
    public static bool[] AwardBtnsVisiableStatus
    {
        get
        {
            if (Singleton<Client>.Instance.m_AwardBtnsVisiableStatus == null)
            {
                Singleton<Client>.Instance.m_AwardBtnsVisiableStatus = new bool[(int)AwardBtn.Count];
            }
            return Singleton<Client>.Instance.m_AwardBtnsVisiableStatus;
        }
        set { Singleton<Client>.Instance.m_AwardBtnsVisiableStatus = value; }
    }

    /// <summary>
    /// Sends print calls made in this class to the Unity console through Debug.Log.
    /// </summary>
    private static void print(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Sends data under the C2S_ROOM_BROADCAST opcode with s2cId as the message it should arrive
    /// as. Returns what NetWork.SendNetMessage reports, so false means it was not sent.
    /// </summary>
    public static bool BroadCastMessage(int s2cId, byte[] data)
    {
        return NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, s2cId, data);
    }

    /// <summary>
    /// Created on first access, then the same manager is returned for the life of the Client.
    /// </summary>
    public ActivityBossManager ActivityBossMgr
    {
        get
        {
            if (m_ActivityBossMgr == null)
                m_ActivityBossMgr = new ActivityBossManager();
            return m_ActivityBossMgr;
        }
    }

    /// <summary>
    /// Plain flag backed by m_AwardGuideRequest; nothing in this file resets it.
    /// </summary>
    public bool AwardGuideRequest
    {
        get { return m_AwardGuideRequest; }
        set { m_AwardGuideRequest = value; }
    }

    /// <summary>
    /// Returns the live dictionary, so callers can change its entries; ClearAwardGuide empties that
    /// same instance.
    /// </summary>
    public Dictionary<string, AwardCell> AwardGuideDic
    {
        get { return m_AwardGuideDic; }
    }

    public void ClearAwardGuide()
    {
        m_AwardGuideDic.Clear();
    }

    /// <summary>
    /// Any count of zero or more shows the grow-up award. Only a negative count, such as -1, hides
    /// it.
    /// </summary>
    public void InitGrowUpAward(int count)
    {
        isShowGrowUp = count >= 0;
    }

    /// <summary>
    /// Same rule as InitGrowUpAward: 0 shows the award and -1 hides it.
    /// </summary>
    public void InitOpenServerAward(int count)
    {
        isShowOpenServer = count >= 0;
    }

    public PBEquipView RedEquipView;

    public List<int> RedEquipOpenList;

    /// <summary>
    /// A null list and an empty one both read as closed.
    /// </summary>
    public bool IsOpenRedEquipChange
    {
        get { return RedEquipOpenList != null && RedEquipOpenList.Count > 0; }
    }

    public bool AutoResolve;

    /// <summary>
    /// Passes 1 as the third argument of the three-argument overload.
    /// </summary>
    public static void DoTishiCentre(int textid, string text)
    {
        DoTishiCentre(textid, text, 1);
    }

    /// <summary>
    /// Casts the EClientText value to its int id and forwards color, which is 0x1 unless given.
    /// </summary>
    public static void DoTishiCentreSimple(EClientText textId, int color = 0x1)
    {
        DoTishiCentreSimple((int)textId, color);
    }

    /// <summary>
    /// Passes true as the second argument and returns the GameObject that overload gives back.
    /// </summary>
    public static GameObject DoUINodeShow(string nodeName)
    {
        return DoUINodeShow(nodeName, true);
    }

    /// <summary>
    /// Passes 0 as the third argument.
    /// </summary>
    public static void DoLoginAwardToolTips(string content, Vector3 postion)
    {
        DoLoginAwardToolTips(content, postion, 0);
    }

    /// <summary>
    /// Instance raiser. It fires the event of the object it is called on, which is the same as
    /// Client.Instance only when called on the singleton.
    /// </summary>
    public void DoEquipImproveHint(CEquipItem equip)
    {
        if (EquipImproveHint != null)
        {
            EquipImproveHint(equip);
        }
    }

    /// <summary>
    /// Another instance raiser; time and intertime go to handlers unchanged.
    /// </summary>
    public void DoCheatCheck(long time, int intertime)
    {
        if (CheatCheck != null)
        {
            CheatCheck(time, intertime);
        }
    }

    /// <summary>
    /// Instance raiser with no payload.
    /// </summary>
    public void DoCheatCatch()
    {
        if (CheatCatch != null)
        {
            CheatCatch();
        }
    }

    /// <summary>
    /// Instance raiser with no payload; it only signals that the batch has ended.
    /// </summary>
    public void DoEnchantRefineBatchEnd()
    {
        if (EnchantRefineBatchEnd != null)
        {
            EnchantRefineBatchEnd();
        }
    }

    /// <summary>
    /// Instance raiser that passes both strings through without checking them for null or empty.
    /// </summary>
    public void DoChargeOrderID(string token, string orderid)
    {
        if (ChargeOrderID != null)
        {
            ChargeOrderID(token, orderid);
        }
    }

    /// <summary>
    /// Handlers share one status object, so changes an earlier handler makes are seen by later
    /// ones.
    /// </summary>
    public static void DoActivityBossCallSuccess(S2CBossStatus status, int type)
    {
        if (Client.Instance.ActivityBossCallSuccess != null)
        {
            Client.Instance.ActivityBossCallSuccess(status, type);
        }
    }

    /// <summary>
    /// The visibility is not stored here, so the icon state exists only in whatever the handlers
    /// record.
    /// </summary>
    public static void DoActivityIconShow(int btn_type, bool isShow)
    {
        if (Client.Instance.ActivityIconShow != null)
        {
            Client.Instance.ActivityIconShow(btn_type, isShow);
        }
    }

    /// <summary>
    /// No field of req is read here, so a null message is passed on as it is.
    /// </summary>
    public static void DoActivityLeftSecond(S2CActivityLeftSecond req)
    {
        if (Client.Instance.ActivityLeftSecond != null)
        {
            Client.Instance.ActivityLeftSecond(req);
        }
    }

    /// <summary>
    /// The sprite name goes to the AddEmotion handlers unchanged.
    /// </summary>
    public static void DoAddEmotion(string spriteName)
    {
        if (Client.Instance.AddEmotion != null)
        {
            Client.Instance.AddEmotion(spriteName);
        }
    }

    /// <summary>
    /// Passes the member record as given to ApproveGangMenber.
    /// </summary>
    public static void DoApproveGangMenber(PBGangMember req)
    {
        if (Client.Instance.ApproveGangMenber != null)
        {
            Client.Instance.ApproveGangMenber(req);
        }
    }

    /// <summary>
    /// Stamina amount, passed by value.
    /// </summary>
    public static void DoAwardDailyStamina(int stamina)
    {
        if (Client.Instance.AwardDailyStamina != null)
        {
            Client.Instance.AwardDailyStamina(stamina);
        }
    }

    /// <summary>
    /// Level, passed by value.
    /// </summary>
    public static void DoAwardGrowUpGain(int level)
    {
        if (Client.Instance.AwardGrowUpGain != null)
        {
            Client.Instance.AwardGrowUpGain(level);
        }
    }

    /// <summary>
    /// Handlers get the caller's own list; nothing is copied.
    /// </summary>
    public static void DoAwardGrowUpStatus(List<int> status)
    {
        if (Client.Instance.AwardGrowUpStatus != null)
        {
            Client.Instance.AwardGrowUpStatus(status);
        }
    }

    /// <summary>
    /// Carries no payload.
    /// </summary>
    public static void DoAwardGuideStatus()
    {
        if (Client.Instance.AwardGuideStatus != null)
        {
            Client.Instance.AwardGuideStatus();
        }
    }

    /// <summary>
    /// Passes the shop data object to BalanceShop handlers.
    /// </summary>
    public static void DoBalanceShop(NewShopData newData)
    {
        if (Client.Instance.BalanceShop != null)
        {
            Client.Instance.BalanceShop(newData);
        }
    }

    /// <summary>
    /// Passes the bought entry's id.
    /// </summary>
    public static void DoBalanceShopBuy(int id)
    {
        if (Client.Instance.BalanceShopBuy != null)
        {
            Client.Instance.BalanceShopBuy(id);
        }
    }

    /// <summary>
    /// No payload; its pair DoBalanceTowerEndMatch raises a separate event.
    /// </summary>
    public static void DoBalanceTowerBeginMatch()
    {
        if (Client.Instance.BalanceTowerBeginMatch != null)
        {
            Client.Instance.BalanceTowerBeginMatch();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoBalanceTowerEndMatch()
    {
        if (Client.Instance.BalanceTowerEndMatch != null)
        {
            Client.Instance.BalanceTowerEndMatch();
        }
    }

    /// <summary>
    /// Float time passed unchanged.
    /// </summary>
    public static void DoBalanceTowerTimeOver(float time)
    {
        if (Client.Instance.BalanceTowerTimeOver != null)
        {
            Client.Instance.BalanceTowerTimeOver(time);
        }
    }

    /// <summary>
    /// Writes the id to ClientRole before checking for handlers, so it is updated even when nobody
    /// listens. Handlers get no argument, so the new id is only available through
    /// ClientRole.fashion_battle_id.
    /// </summary>
    public static void DoBattleFashionUpdate(int fashionBattleId)
    {
        ClientRole.fashion_battle_id = fashionBattleId;
        if (Client.Instance.BattleFashionUpdate != null)
        {
            Client.Instance.BattleFashionUpdate();
        }
    }

    /// <summary>
    /// Positions, direction and award list go through unchanged; nothing here checks that they
    /// agree.
    /// </summary>
    public static void DoBeginRoulette(int posStart, int posEnd, int direction, List<PBAward> list)
    {
        if (Client.Instance.BeginRoulette != null)
        {
            Client.Instance.BeginRoulette(posStart, posEnd, direction, list);
        }
    }

    /// <summary>
    /// Handlers get the caller's ranking list.
    /// </summary>
    public static void DoBossDamageRank(List<PBBossDamage> rankList)
    {
        if (Client.Instance.BossDamageRank != null)
        {
            Client.Instance.BossDamageRank(rankList);
        }
    }

    /// <summary>
    /// The PBInt wrapper is passed as is, without being unwrapped like DoGangMenberLogin does.
    /// </summary>
    public static void DoBreakDiamond(PBInt num)
    {
        if (Client.Instance.BreakDiamond != null)
        {
            Client.Instance.BreakDiamond(num);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoBreakPower()
    {
        if (Client.Instance.BreakPower != null)
        {
            Client.Instance.BreakPower();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoCancleAddFriend()
    {
        if (Client.Instance.CancleAddFriend != null)
        {
            Client.Instance.CancleAddFriend();
        }
    }

    /// <summary>
    /// Each Cancle raiser takes the CItem being taken out and raises its own event.
    /// </summary>
    public static void DoCancleRefactorEquip(CItem equip)
    {
        if (Client.Instance.CancleRefactorEquip != null)
        {
            Client.Instance.CancleRefactorEquip(equip);
        }
    }

    /// <summary>
    /// Passes the equipment to CancleResolveEquip.
    /// </summary>
    public static void DoCancleResolveEquip(CItem equip)
    {
        if (Client.Instance.CancleResolveEquip != null)
        {
            Client.Instance.CancleResolveEquip(equip);
        }
    }

    /// <summary>
    /// Passes the equipment to CancleUpStarEquip.
    /// </summary>
    public static void DoCancleUpStarEquip(CItem equip)
    {
        if (Client.Instance.CancleUpStarEquip != null)
        {
            Client.Instance.CancleUpStarEquip(equip);
        }
    }

    /// <summary>
    /// Passes the equipment to CancleWashEquip.
    /// </summary>
    public static void DoCancleWashEquip(CItem equip)
    {
        if (Client.Instance.CancleWashEquip != null)
        {
            Client.Instance.CancleWashEquip(equip);
        }
    }

    /// <summary>
    /// Takes the same S2CChallenge type as DoChallengeRewards but raises a separate event.
    /// </summary>
    public static void DoChallengeBoxRewards(S2CChallenge data)
    {
        if (Client.Instance.ChallengeBoxRewards != null)
        {
            Client.Instance.ChallengeBoxRewards(data);
        }
    }

    /// <summary>
    /// Passes the S2CChallenge to ChallengeRewards.
    /// </summary>
    public static void DoChallengeRewards(S2CChallenge data)
    {
        if (Client.Instance.ChallengeRewards != null)
        {
            Client.Instance.ChallengeRewards(data);
        }
    }

    /// <summary>
    /// Float time passed unchanged.
    /// </summary>
    public static void DoChallengeTimeOver(float time)
    {
        if (Client.Instance.ChallengeTimeOver != null)
        {
            Client.Instance.ChallengeTimeOver(time);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoChangeAwardEffect()
    {
        if (Client.Instance.ChangeAwardEffect != null)
        {
            Client.Instance.ChangeAwardEffect();
        }
    }

    /// <summary>
    /// The content string is forwarded to the ChangeGangInpro event unchanged.
    /// </summary>
    public static void DoChangeGangInpro(string content)
    {
        if (Client.Instance.ChangeGangInpro != null)
        {
            Client.Instance.ChangeGangInpro(content);
        }
    }

    /// <summary>
    /// Passes both leader ids and the new leader's name, in the order declared.
    /// </summary>
    public static void DoChangeGangLeader(long curr_leader_id, string curr_leader_name, long ex_leader_id)
    {
        if (Client.Instance.ChangeGangLeader != null)
        {
            Client.Instance.ChangeGangLeader(curr_leader_id, curr_leader_name, ex_leader_id);
        }
    }

    /// <summary>
    /// An untyped object; handlers must cast it themselves.
    /// </summary>
    public static void DoChangeMasterItem(object user_data)
    {
        if (Client.Instance.ChangeMasterItem != null)
        {
            Client.Instance.ChangeMasterItem(user_data);
        }
    }

    /// <summary>
    /// Passes the charge item through.
    /// </summary>
    public static void DoChargeDoubleAmount(S2CChargeDoubleAmount item)
    {
        if (Client.Instance.ChargeDoubleAmount != null)
        {
            Client.Instance.ChargeDoubleAmount(item);
        }
    }

    /// <summary>
    /// Passes the charge info through.
    /// </summary>
    public static void DoChargeInfoRefresh(S2CActivityChargeInfo req)
    {
        if (Client.Instance.ChargeInfoRefresh != null)
        {
            Client.Instance.ChargeInfoRefresh(req);
        }
    }

    /// <summary>
    /// Passes the title, content and flag in that order.
    /// </summary>
    public static void DoChargeWxGiftContent(string title, string content, bool flag)
    {
        if (Client.Instance.ChargeWxGiftContent != null)
        {
            Client.Instance.ChargeWxGiftContent(title, content, flag);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoChargeWxUpInfoCallback()
    {
        if (Client.Instance.ChargeWxUpInfoCallback != null)
        {
            Client.Instance.ChargeWxUpInfoCallback();
        }
    }

    /// <summary>
    /// Passes the support result through.
    /// </summary>
    public static void DoCheckGangSupportAward(S2CGangBattleSupportResult data)
    {
        if (Client.Instance.CheckGangSupportAward != null)
        {
            Client.Instance.CheckGangSupportAward(data);
        }
    }

    /// <summary>
    /// Passes the player attributes through.
    /// </summary>
    public static void DoCityChangeWing(PlayerAttr data)
    {
        if (Client.Instance.CityChangeWing != null)
        {
            Client.Instance.CityChangeWing(data);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoCityStatueUpdate()
    {
        if (Client.Instance.CityStatueUpdate != null)
        {
            Client.Instance.CityStatueUpdate();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoCloseNPCDialog()
    {
        if (Client.Instance.CloseNPCDialog != null)
        {
            Client.Instance.CloseNPCDialog();
        }
    }

    /// <summary>
    /// Passes the confirmed name; whether it is taken is signalled separately by DoRoleNameExist.
    /// </summary>
    public static void DoConfirmRoleName(string name)
    {
        if (Client.Instance.ConfirmRoleName != null)
        {
            Client.Instance.ConfirmRoleName(name);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoConstellationGoIn()
    {
        if (Client.Instance.ConstellationGoIn != null)
        {
            Client.Instance.ConstellationGoIn();
        }
    }

    /// <summary>
    /// Passes the flag by value.
    /// </summary>
    public static void DoControlMovePeople(bool flag)
    {
        if (Client.Instance.ControlMovePeople != null)
        {
            Client.Instance.ControlMovePeople(flag);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoConvoyClickStart()
    {
        if (Client.Instance.ConvoyClickStart != null)
        {
            Client.Instance.ConvoyClickStart();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoConvoyDirectComplete()
    {
        if (Client.Instance.ConvoyDirectComplete != null)
        {
            Client.Instance.ConvoyDirectComplete();
        }
    }

    /// <summary>
    /// Handlers share the caller's log list.
    /// </summary>
    public static void DoConvoyLogs(List<PBConvoyLog> logs)
    {
        if (Client.Instance.ConvoyLogs != null)
        {
            Client.Instance.ConvoyLogs(logs);
        }
    }

    /// <summary>
    /// Passes the info through.
    /// </summary>
    public static void DoConvoyMainInfo(S2CConvoyInfo info)
    {
        if (Client.Instance.ConvoyMainInfo != null)
        {
            Client.Instance.ConvoyMainInfo(info);
        }
    }

    /// <summary>
    /// Handlers share the caller's player list.
    /// </summary>
    public static void DoConvoyRefreshMap(List<PBConvoyPlayer> players)
    {
        if (Client.Instance.ConvoyRefreshMap != null)
        {
            Client.Instance.ConvoyRefreshMap(players);
        }
    }

    /// <summary>
    /// Handlers share the caller's list of battle results.
    /// </summary>
    public static void DoConvoyRevengeData(List<PBBattleResult> battleResults)
    {
        if (Client.Instance.ConvoyRevengeData != null)
        {
            Client.Instance.ConvoyRevengeData(battleResults);
        }
    }

    /// <summary>
    /// The ConvoyRewards event takes the same S2CConvoyInfo type as ConvoyMainInfo and
    /// ConvoySneakedCount.
    /// </summary>
    public static void DoConvoyRewards(S2CConvoyInfo pack)
    {
        if (Client.Instance.ConvoyRewards != null)
        {
            Client.Instance.ConvoyRewards(pack);
        }
    }

    /// <summary>
    /// Passes the convoy info through.
    /// </summary>
    public static void DoConvoySneakedCount(S2CConvoyInfo info)
    {
        if (Client.Instance.ConvoySneakedCount != null)
        {
            Client.Instance.ConvoySneakedCount(info);
        }
    }

    /// <summary>
    /// Float time passed unchanged.
    /// </summary>
    public static void DoConvoyTimeOver(float time)
    {
        if (Client.Instance.ConvoyTimeOver != null)
        {
            Client.Instance.ConvoyTimeOver(time);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoConvoyWrest()
    {
        if (Client.Instance.ConvoyWrest != null)
        {
            Client.Instance.ConvoyWrest();
        }
    }

    /// <summary>
    /// Passes the new gang record through.
    /// </summary>
    public static void DoCreateGang(PBGang req)
    {
        if (Client.Instance.CreateGang != null)
        {
            Client.Instance.CreateGang(req);
        }
    }

    /// <summary>
    /// Passes the room data through.
    /// </summary>
    public static void DoCreatePveMoreRoom(PBRooom data)
    {
        if (Client.Instance.CreatePveMoreRoom != null)
        {
            Client.Instance.CreatePveMoreRoom(data);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoCurrentGradePlayer(List<PBLadderDisplay> items)
    {
        if (Client.Instance.CurrentGradePlayer != null)
        {
            Client.Instance.CurrentGradePlayer(items);
        }
    }

    /// <summary>
    /// Passes the lottery result through.
    /// </summary>
    public static void DoDiamondLotteryEnter(S2CTimeDiamond result)
    {
        if (Client.Instance.DiamondLotteryEnter != null)
        {
            Client.Instance.DiamondLotteryEnter(result);
        }
    }

    /// <summary>
    /// Count, passed by value.
    /// </summary>
    public static void DoDiamondLotteryGain(int count)
    {
        if (Client.Instance.DiamondLotteryGain != null)
        {
            Client.Instance.DiamondLotteryGain(count);
        }
    }

    /// <summary>
    /// Seconds, passed by value.
    /// </summary>
    public static void DoDiamondLotterySignUp(int seconds)
    {
        if (Client.Instance.DiamondLotterySignUp != null)
        {
            Client.Instance.DiamondLotterySignUp(seconds);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoDisbandGang()
    {
        if (Client.Instance.DisbandGang != null)
        {
            Client.Instance.DisbandGang();
        }
    }

    /// <summary>
    /// Passes the content string through.
    /// </summary>
    public static void DoDownPkgGiftContent(string content)
    {
        if (Client.Instance.DownPkgGiftContent != null)
        {
            Client.Instance.DownPkgGiftContent(content);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoDownPkgUpInfoCallback()
    {
        if (Client.Instance.DownPkgUpInfoCallback != null)
        {
            Client.Instance.DownPkgUpInfoCallback();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoDragonGetEve()
    {
        if (Client.Instance.DragonGetEve != null)
        {
            Client.Instance.DragonGetEve();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoDragonStoneChange()
    {
        if (Client.Instance.DragonStoneChange != null)
        {
            Client.Instance.DragonStoneChange();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEnableServerlistBtn()
    {
        if (Client.Instance.EnableServerlistBtn != null)
        {
            Client.Instance.EnableServerlistBtn();
        }
    }

    /// <summary>
    /// Raises GangEnterContriBute, whose name differs from this method's.
    /// </summary>
    public static void DoEnterContriBute()
    {
        if (Client.Instance.GangEnterContriBute != null)
        {
            Client.Instance.GangEnterContriBute();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEnterGangBuilding()
    {
        if (Client.Instance.EnterGangBuilding != null)
        {
            Client.Instance.EnterGangBuilding();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEnterGangMain()
    {
        if (Client.Instance.EnterGangMain != null)
        {
            Client.Instance.EnterGangMain();
        }
    }

    /// <summary>
    /// Raises EnterPray rather than an event named after the method.
    /// </summary>
    public static void DoEnterGangPray()
    {
        if (Client.Instance.EnterPray != null)
        {
            Client.Instance.EnterPray();
        }
    }

    /// <summary>
    /// Passes the ring info through.
    /// </summary>
    public static void DoEnterMagicRingPanel(S2CRingInfo data)
    {
        if (Client.Instance.EnterMagicRingPanel != null)
        {
            Client.Instance.EnterMagicRingPanel(data);
        }
    }

    /// <summary>
    /// Enemy id, passed by value.
    /// </summary>
    public static void DoEnterMercenaryTrial(int enemyID)
    {
        if (Client.Instance.EnterMercenaryTrial != null)
        {
            Client.Instance.EnterMercenaryTrial(enemyID);
        }
    }

    /// <summary>
    /// Passes the room player list through.
    /// </summary>
    public static void DoEnterPveMoreRoom(S2CRooomPlayers Players)
    {
        if (Client.Instance.EnterPveMoreRoom != null)
        {
            Client.Instance.EnterPveMoreRoom(Players);
        }
    }

    /// <summary>
    /// Passes the soul-collect info through.
    /// </summary>
    public static void DoEnterSoulCollect(S2CSoulCollectInfo info)
    {
        if (Client.Instance.EnterSoulCollect != null)
        {
            Client.Instance.EnterSoulCollect(info);
        }
    }

    /// <summary>
    /// Passes the ghost item's long id.
    /// </summary>
    public static void DoEquipGhostSelectChange(long ghostLongId)
    {
        if (Client.Instance.EquipGhostSelectChange != null)
        {
            Client.Instance.EquipGhostSelectChange(ghostLongId);
        }
    }

    /// <summary>
    /// Passes the role id and the new group id.
    /// </summary>
    public static void DoEquipGroupIdUpdateEve(long roleId, int equipGroupId)
    {
        if (Client.Instance.EquipGroupIdUpdateEve != null)
        {
            Client.Instance.EquipGroupIdUpdateEve(roleId, equipGroupId);
        }
    }

    /// <summary>
    /// Passes the position and level.
    /// </summary>
    public static void DoEquipMasterLevelUp(int pos, int level)
    {
        if (Client.Instance.EquipMasterLevelUp != null)
        {
            Client.Instance.EquipMasterLevelUp(pos, level);
        }
    }

    /// <summary>
    /// Passes the resonance level.
    /// </summary>
    public static void DoEquipMasterResonanceLevel(int resonanceLevel)
    {
        if (Client.Instance.EquipMasterResonanceLevel != null)
        {
            Client.Instance.EquipMasterResonanceLevel(resonanceLevel);
        }
    }

    /// <summary>
    /// The only raiser here that converts its payload. Handlers get a new list of MasterData, one
    /// per item, holding only pos and level, in the order of items.
    /// </summary>
    public static void DoEquipMasterShow(int resonanceLevel, List<S2CEquipMasterItem> items)
    {
        if (Client.Instance.EquipMasterShow != null)
        {
            // The list is built only when a handler exists, so items must be non-null only in that
            // case.
            List<MasterData> data = new List<MasterData>();
            foreach (S2CEquipMasterItem item in items)
            {
                MasterData master = new MasterData();
                master.Pos = item.pos;
                master.Level = item.level;
                data.Add(master);
            }
            Client.Instance.EquipMasterShow(resonanceLevel, data);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEquipPartStarUpdateEve()
    {
        if (Client.Instance.EquipPartStarUpdateEve != null)
        {
            Client.Instance.EquipPartStarUpdateEve();
        }
    }

    /// <summary>
    /// Raises EquipRefactorResultEve; EquipRefactorEve is raised by DoPutRefactorItem instead.
    /// </summary>
    public static void DoEquipRefactorEve(long itemId, int extraId)
    {
        if (Client.Instance.EquipRefactorResultEve != null)
        {
            Client.Instance.EquipRefactorResultEve(itemId, extraId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEquipRefactorSaveEve()
    {
        if (Client.Instance.EquipRefactorSaveEve != null)
        {
            Client.Instance.EquipRefactorSaveEve();
        }
    }

    /// <summary>
    /// Handlers share the caller's award list.
    /// </summary>
    public static void DoEquipResolveResult(List<PBAward> resultList)
    {
        if (Client.Instance.EquipResolveResult != null)
        {
            Client.Instance.EquipResolveResult(resultList);
        }
    }

    /// <summary>
    /// Passes the role id and star id.
    /// </summary>
    public static void DoEquipStarFairyEve(long roleId, int starId)
    {
        if (Client.Instance.EquipStarFairyEve != null)
        {
            Client.Instance.EquipStarFairyEve(roleId, starId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoEquipUIRefresh()
    {
        if (Client.Instance.EquipUIRefresh != null)
        {
            Client.Instance.EquipUIRefresh();
        }
    }

    /// <summary>
    /// Passes result, level and fail count by value, in that order.
    /// </summary>
    public static void DoEquipUpStarResult(int result, int level, int failCount)
    {
        if (Client.Instance.EquipUpStarResult != null)
        {
            Client.Instance.EquipUpStarResult(result, level, failCount);
        }
    }

    /// <summary>
    /// No payload; the attribute list comes through DoEquipWashResult.
    /// </summary>
    public static void DoEquipWashOperationResult()
    {
        if (Client.Instance.EquipWashOperationResult != null)
        {
            Client.Instance.EquipWashOperationResult();
        }
    }

    /// <summary>
    /// Passes the item id and its shared attribute list.
    /// </summary>
    public static void DoEquipWashResult(long itemId, List<PBEquipAttr> attrList)
    {
        if (Client.Instance.EquipWashResult != null)
        {
            Client.Instance.EquipWashResult(itemId, attrList);
        }
    }

    /// <summary>
    /// Passes the flag by value.
    /// </summary>
    public static void DoEverdayRedTips(bool isView)
    {
        if (Client.Instance.EverdayRedTips != null)
        {
            Client.Instance.EverdayRedTips(isView);
        }
    }

    /// <summary>
    /// Passes the task info through.
    /// </summary>
    public static void DoEverydayAward(PBTaskInfo info)
    {
        if (Client.Instance.EverydayAward != null)
        {
            Client.Instance.EverydayAward(info);
        }
    }

    /// <summary>
    /// Passes the task info message through.
    /// </summary>
    public static void DoEverydayInfo(S2CTaskInfo req)
    {
        if (Client.Instance.EverydayInfo != null)
        {
            Client.Instance.EverydayInfo(req);
        }
    }

    /// <summary>
    /// Passes both status objects in the order given.
    /// </summary>
    public static void DoEverydayLoginTips(PBAwardStatus status402, PBAwardStatus status403)
    {
        if (Client.Instance.EverydayLoginTips != null)
        {
            Client.Instance.EverydayLoginTips(status402, status403);
        }
    }

    /// <summary>
    /// Passes the item through.
    /// </summary>
    public static void DoExchangeEnterSellCount(CItem item)
    {
        if (Client.Instance.ExchangeEnterSellCount != null)
        {
            Client.Instance.ExchangeEnterSellCount(item);
        }
    }

    /// <summary>
    /// Raises ExchangePutSellItem, without the Eve suffix of this method's name.
    /// </summary>
    public static void DoExchangePutSellItemEve(CItem item)
    {
        if (Client.Instance.ExchangePutSellItem != null)
        {
            Client.Instance.ExchangePutSellItem(item);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoFairyCallSelectEve()
    {
        if (Client.Instance.FairyCallSelectEve != null)
        {
            Client.Instance.FairyCallSelectEve();
        }
    }

    /// <summary>
    /// The parameter is named fame but is raised on FairyCoinChangeEve as given.
    /// </summary>
    public static void DoFairyCoinChangeEve(long fame)
    {
        if (Client.Instance.FairyCoinChangeEve != null)
        {
            Client.Instance.FairyCoinChangeEve(fame);
        }
    }

    /// <summary>
    /// Passes the role id and display id.
    /// </summary>
    public static void DoFairyDisplayEve(long roleId, int fairyDisplayId)
    {
        if (Client.Instance.FairyDisplayEve != null)
        {
            Client.Instance.FairyDisplayEve(roleId, fairyDisplayId);
        }
    }

    /// <summary>
    /// Passes the equipment id.
    /// </summary>
    public static void DoFairyEquipCraftEve(int equipId)
    {
        if (Client.Instance.FairyEquipCraftEve != null)
        {
            Client.Instance.FairyEquipCraftEve(equipId);
        }
    }

    /// <summary>
    /// Raises FairyEquipLevelUpEve with the fairy record.
    /// </summary>
    public static void DoFairyEquipLevelUp(PBFairy fairy)
    {
        if (Client.Instance.FairyEquipLevelUpEve != null)
        {
            Client.Instance.FairyEquipLevelUpEve(fairy);
        }
    }

    /// <summary>
    /// Passes the put-on record through.
    /// </summary>
    public static void DoFairyEquipPutOnEve(PBFairyEquipPutOn equipPutOn)
    {
        if (Client.Instance.FairyEquipPutOnEve != null)
        {
            Client.Instance.FairyEquipPutOnEve(equipPutOn);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoFairyRank()
    {
        if (Client.Instance.FairyRank != null)
        {
            Client.Instance.FairyRank();
        }
    }

    /// <summary>
    /// Passes the skills message through.
    /// </summary>
    public static void DoFairySkillEquipEve(S2CSkills skills)
    {
        if (Client.Instance.FairySkillEquipEve != null)
        {
            Client.Instance.FairySkillEquipEve(skills);
        }
    }

    /// <summary>
    /// Passes the fairy record through.
    /// </summary>
    public static void DoFairyStarUpEve(PBFairy fairy)
    {
        if (Client.Instance.FairyStarUpEve != null)
        {
            Client.Instance.FairyStarUpEve(fairy);
        }
    }

    /// <summary>
    /// Passes the tree experience message through.
    /// </summary>
    public static void DoFairyTreeAddExpEve(S2CTreeExp treeExp)
    {
        if (Client.Instance.FairyTreeAddExpEve != null)
        {
            Client.Instance.FairyTreeAddExpEve(treeExp);
        }
    }

    /// <summary>
    /// Passes the role id and fashion id. Unlike DoBattleFashionUpdate, nothing is stored.
    /// </summary>
    public static void DoFashionUpdateEve(long roleId, int fashionId)
    {
        if (Client.Instance.FashionUpdateEve != null)
        {
            Client.Instance.FashionUpdateEve(roleId, fashionId);
        }
    }

    /// <summary>
    /// Passes the scene index and the shared award list.
    /// </summary>
    public static void DoFastSceneThroughResult(int curSceneIndex, List<S2CSceneThroughPassedAward> awardsList)
    {
        if (Client.Instance.FastSceneThroughResult != null)
        {
            Client.Instance.FastSceneThroughResult(curSceneIndex, awardsList);
        }
    }

    /// <summary>
    /// Passes the time by value.
    /// </summary>
    public static void DoFieldBossChangeLineCDChange(int time)
    {
        if (Client.Instance.FieldBossChangeLineCDChange != null)
        {
            Client.Instance.FieldBossChangeLineCDChange(time);
        }
    }

    /// <summary>
    /// Handlers share the caller's list; the player's own entry comes through
    /// DoFieldBossDamageSelf.
    /// </summary>
    public static void DoFieldBossDamageRank(List<PBDamageRank> rankList)
    {
        if (Client.Instance.FieldBossDamageRank != null)
        {
            Client.Instance.FieldBossDamageRank(rankList);
        }
    }

    /// <summary>
    /// Passes one damage entry.
    /// </summary>
    public static void DoFieldBossDamageSelf(PBDamageRank damage)
    {
        if (Client.Instance.FieldBossDamageSelf != null)
        {
            Client.Instance.FieldBossDamageSelf(damage);
        }
    }

    /// <summary>
    /// Passes the room list message through.
    /// </summary>
    public static void DoFieldBossRoomList(S2CFieldBossRoomList list)
    {
        if (Client.Instance.FieldBossRoomList != null)
        {
            Client.Instance.FieldBossRoomList(list);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoFlowerEffectDel()
    {
        if (Client.Instance.FlowerEffectDel != null)
        {
            Client.Instance.FlowerEffectDel();
        }
    }

    /// <summary>
    /// Passes the flower message through.
    /// </summary>
    public static void DoFlowerGet(S2CGrantFlowerItem msg)
    {
        if (Client.Instance.FlowerGet != null)
        {
            Client.Instance.FlowerGet(msg);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoFlowerPresentCheck()
    {
        if (Client.Instance.FlowerPresentCheck != null)
        {
            Client.Instance.FlowerPresentCheck();
        }
    }

    /// <summary>
    /// Passes the shared item list and the remaining time; DoGetHonorShopData raises a different
    /// event with the same shape.
    /// </summary>
    public static void DoFlushHonorShop(List<PBHonorShopItem> itemList, int remain_time)
    {
        if (Client.Instance.FlushHonorShop != null)
        {
            Client.Instance.FlushHonorShop(itemList, remain_time);
        }
    }

    /// <summary>
    /// Passes the scene id and the shared award list.
    /// </summary>
    public static void DoFreshSweepAwards(int sceneId, List<PBAward> awards)
    {
        if (Client.Instance.FreshSweepAwards != null)
        {
            Client.Instance.FreshSweepAwards(sceneId, awards);
        }
    }

    /// <summary>
    /// Passes the search result as given.
    /// </summary>
    public static void DoFriendSearchResult(PBFriend searchFriend)
    {
        if (Client.Instance.FriendSearchResult != null)
        {
            Client.Instance.FriendSearchResult(searchFriend);
        }
    }

    /// <summary>
    /// Passes the selected id.
    /// </summary>
    public static void DoFusionBagKindPower(int selectID)
    {
        if (Client.Instance.FusionBagKindPower != null)
        {
            Client.Instance.FusionBagKindPower(selectID);
        }
    }

    /// <summary>
    /// Passes four values in the order declared: bag index, fusion index, item and side flag.
    /// </summary>
    public static void DoFusionMoveRefreshBag(int bagIndex, int fusionIndex, CItem cItem, bool isLeft)
    {
        if (Client.Instance.FusionMoveRefreshBag != null)
        {
            Client.Instance.FusionMoveRefreshBag(bagIndex, fusionIndex, cItem, isLeft);
        }
    }

    /// <summary>
    /// Raises MonthCardDalyAward.
    /// </summary>
    public static void DoGainMonthCardAwardSuccess()
    {
        if (Client.Instance.MonthCardDalyAward != null)
        {
            Client.Instance.MonthCardDalyAward();
        }
    }

    /// <summary>
    /// Passes state and text id by value.
    /// </summary>
    public static void DoGameTishiFinish(int state, int nowText)
    {
        if (Client.Instance.GameTishiFinish != null)
        {
            Client.Instance.GameTishiFinish(state, nowText);
        }
    }

    /// <summary>
    /// Passes the list message through.
    /// </summary>
    public static void DoGangAppliedList(S2CAppliedGangDataList req)
    {
        if (Client.Instance.GangAppliedList != null)
        {
            Client.Instance.GangAppliedList(req);
        }
    }

    /// <summary>
    /// Passes the applying member through.
    /// </summary>
    public static void DoGangApplyJoin(PBGangMember menber)
    {
        if (Client.Instance.GangApplyJoin != null)
        {
            Client.Instance.GangApplyJoin(menber);
        }
    }

    /// <summary>
    /// Passes the list message through.
    /// </summary>
    public static void DoGangApplyList(S2CGangMemberList req)
    {
        if (Client.Instance.GangApplyList != null)
        {
            Client.Instance.GangApplyList(req);
        }
    }

    /// <summary>
    /// Passes the member id and the new position.
    /// </summary>
    public static void DoGangAppoint(long menber_role_id, int gang_position)
    {
        if (Client.Instance.GangAppoint != null)
        {
            Client.Instance.GangAppoint(menber_role_id, gang_position);
        }
    }

    /// <summary>
    /// Passes the level and power limits and the flag, in that order.
    /// </summary>
    public static void DoGangAutoApprove(int minLevel, int minPower, bool isAuto)
    {
        if (Client.Instance.GangAutoApprove != null)
        {
            Client.Instance.GangAutoApprove(minLevel, minPower, isAuto);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangBattleHaveSupportAward()
    {
        if (Client.Instance.GangBattleHaveSupportAward != null)
        {
            Client.Instance.GangBattleHaveSupportAward();
        }
    }

    /// <summary>
    /// Handlers share the caller's award list.
    /// </summary>
    public static void DoGangBossAwardGain(List<PBAward> awards)
    {
        if (Client.Instance.GangBossAwardGain != null)
        {
            Client.Instance.GangBossAwardGain(awards);
        }
    }

    /// <summary>
    /// Passes one award.
    /// </summary>
    public static void DoGangBossCallAward(PBAward award)
    {
        if (Client.Instance.GangBossCallAward != null)
        {
            Client.Instance.GangBossCallAward(award);
        }
    }

    /// <summary>
    /// Seven values in this order. The history list comes before the caller's name here, the
    /// reverse of DoWorldBossOpen.
    /// </summary>
    public static void DoGangBossOpen(int open, int Id, int fight_cd_time, int call_cd_time, List<PBAward> awards, List<PBBossHistory> bossHistory, string callRoleName)
    {
        if (Client.Instance.GangBossOpen != null)
        {
            Client.Instance.GangBossOpen(open, Id, fight_cd_time, call_cd_time, awards, bossHistory, callRoleName);
        }
    }

    /// <summary>
    /// Passes four values in the order declared.
    /// </summary>
    public static void DoGangContributeManager(int gang_exp, long role_id, int member_contribute, int member_contribute_aggregate)
    {
        if (Client.Instance.GangContributeManager != null)
        {
            Client.Instance.GangContributeManager(gang_exp, role_id, member_contribute, member_contribute_aggregate);
        }
    }

    /// <summary>
    /// Passes the gang record through.
    /// </summary>
    public static void DoGangDataChange(PBGang gang)
    {
        if (Client.Instance.GangDataChange != null)
        {
            Client.Instance.GangDataChange(gang);
        }
    }

    /// <summary>
    /// Passes the dismissed member's id.
    /// </summary>
    public static void DoGangDismissMenber(long val)
    {
        if (Client.Instance.GangDismissMenber != null)
        {
            Client.Instance.GangDismissMenber(val);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoGangDonateList(List<S2CDonateData> data)
    {
        if (Client.Instance.GangDonateList != null)
        {
            Client.Instance.GangDonateList(data);
        }
    }

    /// <summary>
    /// Passes the role id and contribution.
    /// </summary>
    public static void DoGangDonateSuccess(long roleId, int contribute)
    {
        if (Client.Instance.GangDonateSuccess != null)
        {
            Client.Instance.GangDonateSuccess(roleId, contribute);
        }
    }

    /// <summary>
    /// Raises EnterGangShop.
    /// </summary>
    public static void DoGangEnterShop()
    {
        if (Client.Instance.EnterGangShop != null)
        {
            Client.Instance.EnterGangShop();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangGvGBufferChange()
    {
        if (Client.Instance.GangGvGBufferChange != null)
        {
            Client.Instance.GangGvGBufferChange();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangGvGClose()
    {
        if (Client.Instance.GangGvGClose != null)
        {
            Client.Instance.GangGvGClose();
        }
    }

    /// <summary>
    /// Raises two events with the same result, GangGvGEnd first and then GangGvGAwardGet.
    /// </summary>
    public static void DoGangGvGEnd(S2CGvGAward ret)
    {
        if (Client.Instance.GangGvGEnd != null)
        {
            Client.Instance.GangGvGEnd(ret);
        }
        // Checked on its own, so this event fires even when GangGvGEnd has no handler.
        if (Client.Instance.GangGvGAwardGet != null)
        {
            Client.Instance.GangGvGAwardGet(ret);
        }
    }

    /// <summary>
    /// Passes the room message through.
    /// </summary>
    public static void DoGangGvGEnter(S2CGroupGameRoom req)
    {
        if (Client.Instance.GangGvGEnter != null)
        {
            Client.Instance.GangGvGEnter(req);
        }
    }

    /// <summary>
    /// Passes the open message; DoGangGvGReady uses the same type.
    /// </summary>
    public static void DoGangGvGOpen(S2CGvGGangOpen req)
    {
        if (Client.Instance.GangGvGOpen != null)
        {
            Client.Instance.GangGvGOpen(req);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangGvGPointChange()
    {
        if (Client.Instance.GangGvGPointChange != null)
        {
            Client.Instance.GangGvGPointChange();
        }
    }

    /// <summary>
    /// Passes the open message through.
    /// </summary>
    public static void DoGangGvGReady(S2CGvGGangOpen ret)
    {
        if (Client.Instance.GangGvGReady != null)
        {
            Client.Instance.GangGvGReady(ret);
        }
    }

    /// <summary>
    /// Passes the type by value.
    /// </summary>
    public static void DoGangGvGStart(PvPGangOrSevenType type)
    {
        if (Client.Instance.GangGvGStart != null)
        {
            Client.Instance.GangGvGStart(type);
        }
    }

    /// <summary>
    /// Passes the new level and experience.
    /// </summary>
    public static void DoGangLevelUp(int gang_level, int gang_exp)
    {
        if (Client.Instance.GangLevelUp != null)
        {
            Client.Instance.GangLevelUp(gang_level, gang_exp);
        }
    }

    /// <summary>
    /// No payload; the data arrives through DoGangListInit.
    /// </summary>
    public static void DoGangList()
    {
        if (Client.Instance.GangList != null)
        {
            Client.Instance.GangList();
        }
    }

    /// <summary>
    /// Handlers share the caller's gang list.
    /// </summary>
    public static void DoGangListInit(List<PBGang> gang)
    {
        if (Client.Instance.GangListInit != null)
        {
            Client.Instance.GangListInit(gang);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangMainBtnInfoRefresh()
    {
        if (Client.Instance.GangMainBtnInfoRefresh != null)
        {
            Client.Instance.GangMainBtnInfoRefresh();
        }
    }

    /// <summary>
    /// Passes the member id.
    /// </summary>
    public static void DoGangMemberReject(long val)
    {
        if (Client.Instance.GangMemberReject != null)
        {
            Client.Instance.GangMemberReject(val);
        }
    }

    /// <summary>
    /// Unwraps long_value, so handlers get a plain id. ret is only read when a handler exists, and
    /// must not be null then.
    /// </summary>
    public static void DoGangMenberLogin(PBLong ret)
    {
        if (Client.Instance.GangMenberLogin != null)
        {
            Client.Instance.GangMenberLogin(ret.long_value);
        }
    }

    /// <summary>
    /// Same unwrapping as DoGangMenberLogin.
    /// </summary>
    public static void DoGangMenberLogout(PBLong ret)
    {
        if (Client.Instance.GangMenberLogout != null)
        {
            Client.Instance.GangMenberLogout(ret.long_value);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangMessageList()
    {
        if (Client.Instance.GangMessageList != null)
        {
            Client.Instance.GangMessageList();
        }
    }

    /// <summary>
    /// Passes the role id and both contribution values.
    /// </summary>
    public static void DoGangMyContriChange(long role_id, int contribution, int contribution_aggregate)
    {
        if (Client.Instance.GangMyContriChange != null)
        {
            Client.Instance.GangMyContriChange(role_id, contribution, contribution_aggregate);
        }
    }

    /// <summary>
    /// Passes the pray data through.
    /// </summary>
    public static void DoGangPraySuccess(S2CPrayData data)
    {
        if (Client.Instance.GangPraySuccess != null)
        {
            Client.Instance.GangPraySuccess(data);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangRefreshBasicInfo()
    {
        if (Client.Instance.GangRefreshBasicInfo != null)
        {
            Client.Instance.GangRefreshBasicInfo();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangRefreshDonateList()
    {
        if (Client.Instance.GangRefreshDonateList != null)
        {
            Client.Instance.GangRefreshDonateList();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGangRefreshMemberList()
    {
        if (Client.Instance.GangRefreshMemberList != null)
        {
            Client.Instance.GangRefreshMemberList();
        }
    }

    /// <summary>
    /// Passes the countdown and total by value.
    /// </summary>
    public static void DoGetAccumulativePay(int countDown, int totalPay)
    {
        if (Client.Instance.GetAccumulativePay != null)
        {
            Client.Instance.GetAccumulativePay(countDown, totalPay);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGetAllFairyInfo()
    {
        if (Client.Instance.GetAllFairyInfo != null)
        {
            Client.Instance.GetAllFairyInfo();
        }
    }

    /// <summary>
    /// Raises BossFightCdTime.
    /// </summary>
    public static void DoGetBossFightCdTime(int fight_cd_time)
    {
        if (Client.Instance.BossFightCdTime != null)
        {
            Client.Instance.BossFightCdTime(fight_cd_time);
        }
    }

    /// <summary>
    /// Passes the gang record through.
    /// </summary>
    public static void DoGetCurrentGang(PBGang req)
    {
        if (Client.Instance.GetCurrentGang != null)
        {
            Client.Instance.GetCurrentGang(req);
        }
    }

    /// <summary>
    /// Passes the list message through.
    /// </summary>
    public static void DoGetFlowerPresent(S2CGrantFlowerList data)
    {
        if (Client.Instance.GetFlowerPresent != null)
        {
            Client.Instance.GetFlowerPresent(data);
        }
    }

    /// <summary>
    /// Passes the id and the attributes.
    /// </summary>
    public static void DoGetFriendDetail(long id, PlayerBattleAttr playerBattleAttr)
    {
        if (Client.Instance.GetFriendDetail != null)
        {
            Client.Instance.GetFriendDetail(id, playerBattleAttr);
        }
    }

    /// <summary>
    /// Passes the count by value.
    /// </summary>
    public static void DoGetGangCityTimeCountDown(int count)
    {
        if (Client.Instance.GetGangCityTimeCountDown != null)
        {
            Client.Instance.GetGangCityTimeCountDown(count);
        }
    }

    /// <summary>
    /// Passes the duration, both shared lists and the pray id, in that order.
    /// </summary>
    public static void DoGetGoddessPrice(int durtion, List<int> goddessIDs, List<int> prices, int prayID)
    {
        if (Client.Instance.GetGoddessPrice != null)
        {
            Client.Instance.GetGoddessPrice(durtion, goddessIDs, prices, prayID);
        }
    }

    /// <summary>
    /// Passes the shared list and the remaining time.
    /// </summary>
    public static void DoGetHonorShopData(List<PBHonorShopItem> itemList, int remain_time)
    {
        if (Client.Instance.GetHonorShopData != null)
        {
            Client.Instance.GetHonorShopData(itemList, remain_time);
        }
    }

    /// <summary>
    /// Passes the end time as a string, unparsed, and the count.
    /// </summary>
    public static void DoGetMonthCardData(string end_time, int award_count)
    {
        if (Client.Instance.GetMonthCardData != null)
        {
            Client.Instance.GetMonthCardData(end_time, award_count);
        }
    }

    /// <summary>
    /// Passes the player info through.
    /// </summary>
    public static void DoGetPlayerDetail(OtherPlayerInfo info)
    {
        if (Client.Instance.GetPlayerDetail != null)
        {
            Client.Instance.GetPlayerDetail(info);
        }
    }

    /// <summary>
    /// Passes the room list message through.
    /// </summary>
    public static void DoGetPveMoreRoomList(S2CRoooms data)
    {
        if (Client.Instance.GetPveMoreRoomList != null)
        {
            Client.Instance.GetPveMoreRoomList(data);
        }
    }

    /// <summary>
    /// Passes the choice message through.
    /// </summary>
    public static void DoGetRechargeIndianaReward(PBChargeChoice msg)
    {
        if (Client.Instance.GetRechargeIndianaReward != null)
        {
            Client.Instance.GetRechargeIndianaReward(msg);
        }
    }

    /// <summary>
    /// Passes the level by value.
    /// </summary>
    public static void DoGetRouletteAward(int level)
    {
        if (Client.Instance.GetRouletteAward != null)
        {
            Client.Instance.GetRouletteAward(level);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoGetRouletteLog(List<PBAward> awards)
    {
        if (Client.Instance.GetRouletteLog != null)
        {
            Client.Instance.GetRouletteLog(awards);
        }
    }

    /// <summary>
    /// Passes the shared list and the remaining time.
    /// </summary>
    public static void DoGetSoulFragmentShopData(List<PBShopItem> itemList, int remain_time)
    {
        if (Client.Instance.GetSoulFragmentShopData != null)
        {
            Client.Instance.GetSoulFragmentShopData(itemList, remain_time);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGetTitleData()
    {
        if (Client.Instance.GetTitleData != null)
        {
            Client.Instance.GetTitleData();
        }
    }

    /// <summary>
    /// Passes the title id and count.
    /// </summary>
    public static void DoGetTitleValue(int titleId, int count)
    {
        if (Client.Instance.GetTitleValue != null)
        {
            Client.Instance.GetTitleValue(titleId, count);
        }
    }

    /// <summary>
    /// Passes the content string through.
    /// </summary>
    public static void DoGetVipNotifyContent(string content)
    {
        if (Client.Instance.GetVipNotifyContent != null)
        {
            Client.Instance.GetVipNotifyContent(content);
        }
    }

    /// <summary>
    /// Passes the UI GameObject.
    /// </summary>
    public static void DoGhostBagChange(GameObject ghostUI)
    {
        if (Client.Instance.GhostBagChange != null)
        {
            Client.Instance.GhostBagChange(ghostUI);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGhostDelete()
    {
        if (Client.Instance.GhostDelete != null)
        {
            Client.Instance.GhostDelete();
        }
    }

    /// <summary>
    /// Handlers share the caller's power list.
    /// </summary>
    public static void DoGhostQueryPower(List<PBItemCombatPower> powerList)
    {
        if (Client.Instance.GhostQueryPower != null)
        {
            Client.Instance.GhostQueryPower(powerList);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGhostSelectHeritage()
    {
        if (Client.Instance.GhostSelectHeritage != null)
        {
            Client.Instance.GhostSelectHeritage();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGhostSelectMerge()
    {
        if (Client.Instance.GhostSelectMerge != null)
        {
            Client.Instance.GhostSelectMerge();
        }
    }

    /// <summary>
    /// Passes the tamed item.
    /// </summary>
    public static void DoGhostTameSuccess(CItem item)
    {
        if (Client.Instance.GhostTameSuccess != null)
        {
            Client.Instance.GhostTameSuccess(item);
        }
    }

    /// <summary>
    /// Raises GiftInfoContentReceive.
    /// </summary>
    public static void DoGiftInfoReceive(string content)
    {
        if (Client.Instance.GiftInfoContentReceive != null)
        {
            Client.Instance.GiftInfoContentReceive(content);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGoddessGetAwardSuccess()
    {
        if (Client.Instance.GoddessGetAwardSuccess != null)
        {
            Client.Instance.GoddessGetAwardSuccess();
        }
    }

    /// <summary>
    /// Passes the id by value.
    /// </summary>
    public static void DoGoddessPraySuccess(int gid)
    {
        if (Client.Instance.GoddessPraySuccess != null)
        {
            Client.Instance.GoddessPraySuccess(gid);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoGrowUpLevelChanged()
    {
        if (Client.Instance.GrowUpLevelChanged != null)
        {
            Client.Instance.GrowUpLevelChanged();
        }
    }

    /// <summary>
    /// Raises HeroBalanceMsg.
    /// </summary>
    public static void DoHeroBalanceMessage(PBHeroBalanceMsg msg)
    {
        if (Client.Instance.HeroBalanceMsg != null)
        {
            Client.Instance.HeroBalanceMsg(msg);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoHideShelter()
    {
        if (Client.Instance.HideShelter != null)
        {
            Client.Instance.HideShelter();
        }
    }

    /// <summary>
    /// Passes the position by value.
    /// </summary>
    public static void DoHonorShopCharge(int pos)
    {
        if (Client.Instance.HonorShopCharge != null)
        {
            Client.Instance.HonorShopCharge(pos);
        }
    }

    /// <summary>
    /// Passes the member list message.
    /// </summary>
    public static void DoInitGangMemberList(S2CGangMemberList members)
    {
        if (Client.Instance.InitGangMemberList != null)
        {
            Client.Instance.InitGangMemberList(members);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoInventoryChange()
    {
        if (Client.Instance.InventoryChange != null)
        {
            Client.Instance.InventoryChange();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoItemCombineOneKeyEve()
    {
        if (Client.Instance.ItemCombineOneKeyEve != null)
        {
            Client.Instance.ItemCombineOneKeyEve();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoItemComposeResult()
    {
        if (Client.Instance.ItemComposeResult != null)
        {
            Client.Instance.ItemComposeResult();
        }
    }

    /// <summary>
    /// The PBLong is passed as is, not unwrapped.
    /// </summary>
    public static void DoKickPveRoomPlayer(PBLong data)
    {
        if (Client.Instance.KickPveRoomPlayer != null)
        {
            Client.Instance.KickPveRoomPlayer(data);
        }
    }

    /// <summary>
    /// Passes the flag by value.
    /// </summary>
    public static void DoLevelGuideTips(bool show)
    {
        if (Client.Instance.LevelGuideTips != null)
        {
            Client.Instance.LevelGuideTips(show);
        }
    }

    /// <summary>
    /// Passes the day count.
    /// </summary>
    public static void DoLoginAwardGainSucc(int gainDays)
    {
        if (Client.Instance.LoginAwardGainSucc != null)
        {
            Client.Instance.LoginAwardGainSucc(gainDays);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoLoginAwardsUpdate(List<PBLoginDaysXml> items)
    {
        if (Client.Instance.LoginAwardsUpdate != null)
        {
            Client.Instance.LoginAwardsUpdate(items);
        }
    }

    /// <summary>
    /// Passes the award id.
    /// </summary>
    public static void DoLoginDaysAwardGain(int id)
    {
        if (Client.Instance.LoginDaysAwardGain != null)
        {
            Client.Instance.LoginDaysAwardGain(id);
        }
    }

    /// <summary>
    /// Passes the day count.
    /// </summary>
    public static void DoLoginDaysAwardStatus(int days)
    {
        if (Client.Instance.LoginDaysAwardStatus != null)
        {
            Client.Instance.LoginDaysAwardStatus(days);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoMagicRingOpen()
    {
        if (Client.Instance.MagicRingOpen != null)
        {
            Client.Instance.MagicRingOpen();
        }
    }

    /// <summary>
    /// Passes the update message through.
    /// </summary>
    public static void DoMagicRingUp(S2CRingUpdate req)
    {
        if (Client.Instance.MagicRingUp != null)
        {
            Client.Instance.MagicRingUp(req);
        }
    }

    /// <summary>
    /// Passes the member record through.
    /// </summary>
    public static void DoMemberDataChange(PBGangMember req)
    {
        if (Client.Instance.MemberDataChange != null)
        {
            Client.Instance.MemberDataChange(req);
        }
    }

    /// <summary>
    /// Passes the member id.
    /// </summary>
    public static void DoMemberLevelUp(long val)
    {
        if (Client.Instance.MemberLevelUp != null)
        {
            Client.Instance.MemberLevelUp(val);
        }
    }

    /// <summary>
    /// Passes the page button id.
    /// </summary>
    public static void DoMercenaryAvatar(int pageBtnID)
    {
        if (Client.Instance.MercenaryAvatar != null)
        {
            Client.Instance.MercenaryAvatar(pageBtnID);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoMercenaryGeniusPointChange()
    {
        if (Client.Instance.MercenaryGeniusPointChange != null)
        {
            Client.Instance.MercenaryGeniusPointChange();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoMercenaryMainSkillPointChange()
    {
        if (Client.Instance.MercenaryMainSkillPointChange != null)
        {
            Client.Instance.MercenaryMainSkillPointChange();
        }
    }

    /// <summary>
    /// Passes the attributes through.
    /// </summary>
    public static void DoMercenarySoulAttr(PlayerBattleAttr attr)
    {
        if (Client.Instance.MercenarySoulAttr != null)
        {
            Client.Instance.MercenarySoulAttr(attr);
        }
    }

    /// <summary>
    /// Passes the slot id.
    /// </summary>
    public static void DoMercenarySoulOpen(int slotId)
    {
        if (Client.Instance.MercenarySoulOpen != null)
        {
            Client.Instance.MercenarySoulOpen(slotId);
        }
    }

    /// <summary>
    /// Passes the GameObject through.
    /// </summary>
    public static void DoMercenaryToolTips(GameObject go)
    {
        if (Client.Instance.MercenaryToolTips != null)
        {
            Client.Instance.MercenaryToolTips(go);
        }
    }

    /// <summary>
    /// Passes the flag and the added experience.
    /// </summary>
    public static void DoMercenaryUpQuality(bool isCrt, long addExp)
    {
        if (Client.Instance.MercenaryUpQuality != null)
        {
            Client.Instance.MercenaryUpQuality(isCrt, addExp);
        }
    }

    /// <summary>
    /// Passes the slot and the star.
    /// </summary>
    public static void DoMercenaryUpStar(int slot, int star)
    {
        if (Client.Instance.MercenaryUpStar != null)
        {
            Client.Instance.MercenaryUpStar(slot, star);
        }
    }

    /// <summary>
    /// Passes the new book id.
    /// </summary>
    public static void DoMergeBook(int newBookId)
    {
        if (Client.Instance.MergeBook != null)
        {
            Client.Instance.MergeBook(newBookId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoMonthCardCharge()
    {
        if (Client.Instance.MonthCardCharge != null)
        {
            Client.Instance.MonthCardCharge();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoNearPlayerRefresh()
    {
        if (Client.Instance.NearPlayerRefresh != null)
        {
            Client.Instance.NearPlayerRefresh();
        }
    }

    /// <summary>
    /// Raises MonsterAwake.
    /// </summary>
    public static void DoNotifyMonsterAwake(ModelGameObject modelGo)
    {
        if (Client.Instance.MonsterAwake != null)
        {
            Client.Instance.MonsterAwake(modelGo);
        }
    }

    /// <summary>
    /// Because of params, callers can list scene types one by one; with none, handlers get an empty
    /// array, not null.
    /// </summary>
    public static void DoNotifySceneStart(params int[] sceneTypes)
    {
        if (Client.Instance.SceneStart != null)
        {
            Client.Instance.SceneStart(sceneTypes);
        }
    }

    /// <summary>
    /// Raises SkillPlaying with both objects.
    /// </summary>
    public static void DoNotifySkillPlaying(ModelGameObject skillPlayer, ModelSkill skill)
    {
        if (Client.Instance.SkillPlaying != null)
        {
            Client.Instance.SkillPlaying(skillPlayer, skill);
        }
    }

    /// <summary>
    /// Passes the message string through.
    /// </summary>
    public static void DoObtainConvoyAwardSuccess(string message)
    {
        if (Client.Instance.ObtainConvoyAwardSuccess != null)
        {
            Client.Instance.ObtainConvoyAwardSuccess(message);
        }
    }

    /// <summary>
    /// Passes the id and day.
    /// </summary>
    public static void DoObtainGoddessAwardSuccess(int gid, int day)
    {
        if (Client.Instance.ObtainGoddessAwardSuccess != null)
        {
            Client.Instance.ObtainGoddessAwardSuccess(gid, day);
        }
    }

    /// <summary>
    /// Raises BigGiftIconShow.
    /// </summary>
    public static void DoOnBigGiftIconShow()
    {
        if (Client.Instance.BigGiftIconShow != null)
        {
            Client.Instance.BigGiftIconShow();
        }
    }

    /// <summary>
    /// Raises ConstellationUp.
    /// </summary>
    public static void DoOnConstellationUp(PBConstellationLevel data)
    {
        if (Client.Instance.ConstellationUp != null)
        {
            Client.Instance.ConstellationUp(data);
        }
    }

    /// <summary>
    /// Raises LadderLeftTime.
    /// </summary>
    public static void DoOnLadderLeftTime(int leftTime)
    {
        if (Client.Instance.LadderLeftTime != null)
        {
            Client.Instance.LadderLeftTime(leftTime);
        }
    }

    /// <summary>
    /// Raises OnReceiverRecordEve.
    /// </summary>
    public static void DoOnReceiverRecored()
    {
        if (Client.Instance.OnReceiverRecordEve != null)
        {
            Client.Instance.OnReceiverRecordEve();
        }
    }

    /// <summary>
    /// Raises RevengeBuyCountEvent.
    /// </summary>
    public static void DoOnRevengeBuyCount()
    {
        if (Client.Instance.RevengeBuyCountEvent != null)
        {
            Client.Instance.RevengeBuyCountEvent();
        }
    }

    /// <summary>
    /// Raises ServerNoticeEve with the type.
    /// </summary>
    public static void DoOnServerNoticeEve(int type)
    {
        if (Client.Instance.ServerNoticeEve != null)
        {
            Client.Instance.ServerNoticeEve(type);
        }
    }

    /// <summary>
    /// Raises SoulRevengeEvent with the shared list.
    /// </summary>
    public static void DoOnSoulRevengeRecord(List<S2CSoulCollectBattleDefendResult> revengeList)
    {
        if (Client.Instance.SoulRevengeEvent != null)
        {
            Client.Instance.SoulRevengeEvent(revengeList);
        }
    }

    /// <summary>
    /// Raises SoulSneakEvent.
    /// </summary>
    public static void DoOnSoulSneak(S2CSoulCollectBattleMatch battleMatchList)
    {
        if (Client.Instance.SoulSneakEvent != null)
        {
            Client.Instance.SoulSneakEvent(battleMatchList);
        }
    }

    /// <summary>
    /// Raises TimeOverEvent; several other raisers in this file have their own time-over events.
    /// </summary>
    public static void DoOnTimeOver(float time)
    {
        if (Client.Instance.TimeOverEvent != null)
        {
            Client.Instance.TimeOverEvent(time);
        }
    }

    /// <summary>
    /// Passes the flag and duration.
    /// </summary>
    public static void DoOpenBigButton(bool inside, float duration)
    {
        if (Client.Instance.OpenBigButton != null)
        {
            Client.Instance.OpenBigButton(inside, duration);
        }
    }

    /// <summary>
    /// Passes the award show message through.
    /// </summary>
    public static void DoOpenCardGetAllAward(S2CCardAwardShow msg)
    {
        if (Client.Instance.OpenCardGetAllAward != null)
        {
            Client.Instance.OpenCardGetAllAward(msg);
        }
    }

    /// <summary>
    /// Passes one card award.
    /// </summary>
    public static void DoOpenCardGetAward(S2CCardAward cardAward)
    {
        if (Client.Instance.OpenCardGetAward != null)
        {
            Client.Instance.OpenCardGetAward(cardAward);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoOpenDiamondToMoney()
    {
        if (Client.Instance.OpenDiamondToMoney != null)
        {
            Client.Instance.OpenDiamondToMoney();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoOpenExchangeUI()
    {
        if (Client.Instance.OpenExchangeUI != null)
        {
            Client.Instance.OpenExchangeUI();
        }
    }

    /// <summary>
    /// Passes the button name string through.
    /// </summary>
    public static void DoOpenExtButton(string btnName)
    {
        if (Client.Instance.OpenExtButton != null)
        {
            Client.Instance.OpenExtButton(btnName);
        }
    }

    /// <summary>
    /// Uses button text id 0 and no OK callback.
    /// </summary>
    public static void DoOpenQuestionTextTips(int titleId, string content)
    {
        DoOpenQuestionTextTips(titleId, content, 0, null);
    }

    /// <summary>
    /// Casts the EClientText title to int; otherwise the same as the int overload above.
    /// </summary>
    public static void DoOpenQuestionTextTips(EClientText titleId, string content)
    {
        DoOpenQuestionTextTips((int)titleId, content, 0, null);
    }

    /// <summary>
    /// Raises the event named DoQuestionTextTips; okCallBack may be null.
    /// </summary>
    public static void DoOpenQuestionTextTips(int titleId, string content, int btnTextId, QuestionTips.OkCallBack okCallBack)
    {
        if (Client.Instance.DoQuestionTextTips != null)
        {
            Client.Instance.DoQuestionTextTips(titleId, content, btnTextId, okCallBack);
        }
    }

    /// <summary>
    /// Passes the title id and the shared id list.
    /// </summary>
    public static void DoOpenQuestionTips(int titleId, List<int> descIdList)
    {
        if (Client.Instance.OpenQuestionTips != null)
        {
            Client.Instance.OpenQuestionTips(titleId, descIdList);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoOpenSoulListPanel()
    {
        if (Client.Instance.OpenSoulListPanel != null)
        {
            Client.Instance.OpenSoulListPanel();
        }
    }

    /// <summary>
    /// Passes both shared lists and the hook object.
    /// </summary>
    public static void DoOpenTextTips(List<string> texts, List<TextTipButton> buttons, GameObject hook)
    {
        if (Client.Instance.OpenTextTips != null)
        {
            Client.Instance.OpenTextTips(texts, buttons, hook);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoOpenVipUI()
    {
        if (Client.Instance.OpenVipUI != null)
        {
            Client.Instance.OpenVipUI();
        }
    }

    /// <summary>
    /// Passes the item through.
    /// </summary>
    public static void DoOrangeCombine(CItem item)
    {
        if (Client.Instance.OrangeCombine != null)
        {
            Client.Instance.OrangeCombine(item);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoOrangeCombineLuck()
    {
        if (Client.Instance.OrangeCombineLuck != null)
        {
            Client.Instance.OrangeCombineLuck();
        }
    }

    /// <summary>
    /// Raises OnLadderCount with the count and its id.
    /// </summary>
    public static void DoPVPLadderAddCount(int count, int countId)
    {
        if (Client.Instance.OnLadderCount != null)
        {
            Client.Instance.OnLadderCount(count, countId);
        }
    }

    /// <summary>
    /// Instance raiser: it fires this object's Payment event.
    /// </summary>
    public void DoPayment()
    {
        if (Payment != null)
        {
            Payment();
        }
    }

    /// <summary>
    /// Passes the role id; title is a long here, while the title raisers below use int ids.
    /// </summary>
    public static void DoPlayerTitleChange(long roleId, long title)
    {
        if (Client.Instance.PlayerTitleChange != null)
        {
            Client.Instance.PlayerTitleChange(roleId, title);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoPopGmBtn()
    {
        if (Client.Instance.PopGmBtn != null)
        {
            Client.Instance.PopGmBtn();
        }
    }

    /// <summary>
    /// Queues the body before checking for handlers, so every body is kept even when nobody
    /// listens. PopGmMailBtn itself carries no text.
    /// </summary>
    public static void DoPopGmMailBtn(string body)
    {
        GmMailMsgQueue.Enqueue(body);
        if (Client.Instance.PopGmMailBtn != null)
        {
            Client.Instance.PopGmMailBtn();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoPresentFlower()
    {
        if (Client.Instance.PresentFlower != null)
        {
            Client.Instance.PresentFlower();
        }
    }

    /// <summary>
    /// Passes the gift item.
    /// </summary>
    public static void DoPresentGift(CItem item)
    {
        if (Client.Instance.PresentGift != null)
        {
            Client.Instance.PresentGift(item);
        }
    }

    /// <summary>
    /// Raises OnPushCount; its shape matches DoPVPLadderAddCount.
    /// </summary>
    public static void DoPushTowerAddCount(int count, int countId)
    {
        if (Client.Instance.OnPushCount != null)
        {
            Client.Instance.OnPushCount(count, countId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoPushTowerBeginMatch()
    {
        if (Client.Instance.PushTowerBeginMatch != null)
        {
            Client.Instance.PushTowerBeginMatch();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoPushTowerEndMatch()
    {
        if (Client.Instance.PushTowerEndMatch != null)
        {
            Client.Instance.PushTowerEndMatch();
        }
    }

    /// <summary>
    /// Passes the gem through.
    /// </summary>
    public static void DoPutChangeGemEve(CItem gem)
    {
        if (Client.Instance.PutChangeGemEve != null)
        {
            Client.Instance.PutChangeGemEve(gem);
        }
    }

    /// <summary>
    /// Passes the item data and the manager.
    /// </summary>
    public static void DoPutCombineItem(int itemData, ItemCombineManager combineMgr)
    {
        if (Client.Instance.PutCombineItem != null)
        {
            Client.Instance.PutCombineItem(itemData, combineMgr);
        }
    }

    /// <summary>
    /// Passes the gem through.
    /// </summary>
    public static void DoPutDistillGem(CItem gem)
    {
        if (Client.Instance.PutDistillGem != null)
        {
            Client.Instance.PutDistillGem(gem);
        }
    }

    /// <summary>
    /// Passes the gem through.
    /// </summary>
    public static void DoPutGemCombine(CItem gem)
    {
        if (Client.Instance.PutGemCombine != null)
        {
            Client.Instance.PutGemCombine(gem);
        }
    }

    /// <summary>
    /// Passes the item through.
    /// </summary>
    public static void DoPutOrangeCombineItem(CItem item)
    {
        if (Client.Instance.PutOrangeCombineItem != null)
        {
            Client.Instance.PutOrangeCombineItem(item);
        }
    }

    /// <summary>
    /// Passes the id and the manager.
    /// </summary>
    public static void DoPutOrangeCombineMaterial(int combineId, OrangeCombineManager orangeCombineMgr)
    {
        if (Client.Instance.PutOrangeCombineMaterial != null)
        {
            Client.Instance.PutOrangeCombineMaterial(combineId, orangeCombineMgr);
        }
    }

    /// <summary>
    /// Raises PutOrangeFormula.
    /// </summary>
    public static void DoPutOrangeFormulal(CItem item)
    {
        if (Client.Instance.PutOrangeFormula != null)
        {
            Client.Instance.PutOrangeFormula(item);
        }
    }

    /// <summary>
    /// Raises EquipRefactorEve, not an event named after the method.
    /// </summary>
    public static void DoPutRefactorItem(CItem equip)
    {
        if (Client.Instance.EquipRefactorEve != null)
        {
            Client.Instance.EquipRefactorEve(equip);
        }
    }

    /// <summary>
    /// Passes the equipment through.
    /// </summary>
    public static void DoPutResolveEquip(CItem equip)
    {
        if (Client.Instance.PutResolveEquip != null)
        {
            Client.Instance.PutResolveEquip(equip);
        }
    }

    /// <summary>
    /// Passes the equipment through.
    /// </summary>
    public static void DoPutUpStarEquip(CItem equip)
    {
        if (Client.Instance.PutUpStarEquip != null)
        {
            Client.Instance.PutUpStarEquip(equip);
        }
    }

    /// <summary>
    /// Passes the equipment through.
    /// </summary>
    public static void DoPutWashItem(CItem equip)
    {
        if (Client.Instance.PutWashItem != null)
        {
            Client.Instance.PutWashItem(equip);
        }
    }

    /// <summary>
    /// Raises OnFriendInfo.
    /// </summary>
    public static void DoPvsFriendInfo(OtherPlayerInfo info)
    {
        if (Client.Instance.OnFriendInfo != null)
        {
            Client.Instance.OnFriendInfo(info);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoQueryFriendGift()
    {
        if (Client.Instance.QueryFriendGift != null)
        {
            Client.Instance.QueryFriendGift();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoQuestChange()
    {
        if (Client.Instance.QuestChange != null)
        {
            Client.Instance.QuestChange();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoQuestComplete()
    {
        if (Client.Instance.QuestComplete != null)
        {
            Client.Instance.QuestComplete();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoQuickBuySuccessEve()
    {
        if (Client.Instance.QuickBuySuccessEve != null)
        {
            Client.Instance.QuickBuySuccessEve();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoQuickMercenaryTrial()
    {
        if (Client.Instance.QuickMercenaryTrial != null)
        {
            Client.Instance.QuickMercenaryTrial();
        }
    }

    /// <summary>
    /// Passes the id by value.
    /// </summary>
    public static void DoQuitGang(long val)
    {
        if (Client.Instance.QuitGang != null)
        {
            Client.Instance.QuitGang(val);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRedEquipChangeEve()
    {
        if (Client.Instance.RedEquipChangeEve != null)
        {
            Client.Instance.RedEquipChangeEve();
        }
    }

    /// <summary>
    /// Passes the skill through.
    /// </summary>
    public static void DoRefreshAttackTalent(Skill message)
    {
        if (Client.Instance.RefreshAttackTalent != null)
        {
            Client.Instance.RefreshAttackTalent(message);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoRefreshConvoyPlayer(List<PBConvoyPlayer> players)
    {
        if (Client.Instance.RefreshConvoyPlayer != null)
        {
            Client.Instance.RefreshConvoyPlayer(players);
        }
    }

    /// <summary>
    /// Passes the star count.
    /// </summary>
    public static void DoRefreshConvoyStar(int convoyStar)
    {
        if (Client.Instance.RefreshConvoyStar != null)
        {
            Client.Instance.RefreshConvoyStar(convoyStar);
        }
    }

    /// <summary>
    /// Passes the convoy info through.
    /// </summary>
    public static void DoRefreshConvoyStart(S2CConvoyInfo req)
    {
        if (Client.Instance.RefreshConvoyStart != null)
        {
            Client.Instance.RefreshConvoyStart(req);
        }
    }

    /// <summary>
    /// Passes the part id.
    /// </summary>
    public static void DoRefreshEquipInfo(int partId)
    {
        if (Client.Instance.RefreshEquipInfo != null)
        {
            Client.Instance.RefreshEquipInfo(partId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshEquipPartStar()
    {
        if (Client.Instance.RefreshEquipPartStar != null)
        {
            Client.Instance.RefreshEquipPartStar();
        }
    }

    /// <summary>
    /// Passes the state by value.
    /// </summary>
    public static void DoRefreshFlowerSel(int state)
    {
        if (Client.Instance.RefreshFlowerSel != null)
        {
            Client.Instance.RefreshFlowerSel(state);
        }
    }

    /// <summary>
    /// Raises FriendApplyList.
    /// </summary>
    public static void DoRefreshFriendApplyList()
    {
        if (Client.Instance.FriendApplyList != null)
        {
            Client.Instance.FriendApplyList();
        }
    }

    /// <summary>
    /// Passes the category by value.
    /// </summary>
    public static void DoRefreshGangBuilding(int cate)
    {
        if (Client.Instance.RefreshGangBuilding != null)
        {
            Client.Instance.RefreshGangBuilding(cate);
        }
    }

    /// <summary>
    /// Raises RefreshBuildingList.
    /// </summary>
    public static void DoRefreshGangBuildingList(S2CGangBuildingInitData buidingData)
    {
        if (Client.Instance.RefreshBuildingList != null)
        {
            Client.Instance.RefreshBuildingList(buidingData);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshGangList()
    {
        if (Client.Instance.RefreshGangList != null)
        {
            Client.Instance.RefreshGangList();
        }
    }

    /// <summary>
    /// Raises RefreshBaseUI.
    /// </summary>
    public static void DoRefreshGangMainBasicUI()
    {
        if (Client.Instance.RefreshBaseUI != null)
        {
            Client.Instance.RefreshBaseUI();
        }
    }

    /// <summary>
    /// Passes the skill id.
    /// </summary>
    public static void DoRefreshGangSkillCell(int skillID)
    {
        if (Client.Instance.RefreshGangSkillCell != null)
        {
            Client.Instance.RefreshGangSkillCell(skillID);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshGemEquipUI()
    {
        if (Client.Instance.RefreshGemEquipUI != null)
        {
            Client.Instance.RefreshGemEquipUI();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshMercenary()
    {
        if (Client.Instance.RefreshMercenary != null)
        {
            Client.Instance.RefreshMercenary();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshMercenaryBattleAttr()
    {
        if (Client.Instance.RefreshMercenaryBattleAttr != null)
        {
            Client.Instance.RefreshMercenaryBattleAttr();
        }
    }

    /// <summary>
    /// Passes the value object through.
    /// </summary>
    public static void DoRefreshMercenaryCheerUI(PBMercenaryEncourageValue value)
    {
        if (Client.Instance.RefreshMercenaryCheerUI != null)
        {
            Client.Instance.RefreshMercenaryCheerUI(value);
        }
    }

    /// <summary>
    /// Passes the skill id.
    /// </summary>
    public static void DoRefreshMercenaryCurSkill(int skillID)
    {
        if (Client.Instance.RefreshMercenaryCurSkill != null)
        {
            Client.Instance.RefreshMercenaryCurSkill(skillID);
        }
    }

    /// <summary>
    /// Passes the skill through.
    /// </summary>
    public static void DoRefreshMercenaryGeniusSkill(Skill message)
    {
        if (Client.Instance.RefreshMercenaryGeniusSkill != null)
        {
            Client.Instance.RefreshMercenaryGeniusSkill(message);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshMercenaryList()
    {
        if (Client.Instance.RefreshMercenaryList != null)
        {
            Client.Instance.RefreshMercenaryList();
        }
    }

    /// <summary>
    /// Passes the skill through.
    /// </summary>
    public static void DoRefreshMercenaryPassiveSkill(Skill skill)
    {
        if (Client.Instance.RefreshMercenaryPassiveSkill != null)
        {
            Client.Instance.RefreshMercenaryPassiveSkill(skill);
        }
    }

    /// <summary>
    /// Passes the skill and its place.
    /// </summary>
    public static void DoRefreshMercenaryPassiveSkillCell(Skill skill, int place)
    {
        if (Client.Instance.RefreshMercenaryPassiveSkillCell != null)
        {
            Client.Instance.RefreshMercenaryPassiveSkillCell(skill, place);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshMercenaryPotentialUI()
    {
        if (Client.Instance.RefreshMercenaryPotentialUI != null)
        {
            Client.Instance.RefreshMercenaryPotentialUI();
        }
    }

    /// <summary>
    /// Passes the skill through.
    /// </summary>
    public static void DoRefreshMercenarySkillCell(PBMercenarySkill skill)
    {
        if (Client.Instance.RefreshMercenarySkillCell != null)
        {
            Client.Instance.RefreshMercenarySkillCell(skill);
        }
    }

    /// <summary>
    /// Passes the item id.
    /// </summary>
    public static void DoRefreshMercenarySkillList(int itemID)
    {
        if (Client.Instance.RefreshMercenarySkillList != null)
        {
            Client.Instance.RefreshMercenarySkillList(itemID);
        }
    }

    /// <summary>
    /// Passes the player through.
    /// </summary>
    public static void DoRefreshMySelfConvoy(PBConvoyPlayer player)
    {
        if (Client.Instance.RefreshMySelfConvoy != null)
        {
            Client.Instance.RefreshMySelfConvoy(player);
        }
    }

    /// <summary>
    /// Passes the list message through.
    /// </summary>
    public static void DoRefreshPrayList(S2CGangPrayList data)
    {
        if (Client.Instance.RefreshPrayList != null)
        {
            Client.Instance.RefreshPrayList(data);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshPvsOpen()
    {
        if (Client.Instance.RefreshPvsOpen != null)
        {
            Client.Instance.RefreshPvsOpen();
        }
    }

    /// <summary>
    /// A null rank is dropped before anything changes. Otherwise the rank is stored first, even
    /// when nobody listens.
    /// </summary>
    public static void DoRefreshPvsScoreRankData(WorldS2CRank data)
    {
        if (data == null)
            return;
        // Handlers get no argument, so this field is where they find the new rank.
        PvStrideMgr.Pvs_IntegralBattleData.score_rank = data;
        if (Client.Instance.RefreshPvsScoreRankData != null)
        {
            Client.Instance.RefreshPvsScoreRankData();
        }
    }

    /// <summary>
    /// Same payload type as DoEnterPveMoreRoom, but a separate event.
    /// </summary>
    public static void DoRefreshRoomSeatState(S2CRooomPlayers Players)
    {
        if (Client.Instance.RefreshRoomSeatState != null)
        {
            Client.Instance.RefreshRoomSeatState(Players);
        }
    }

    /// <summary>
    /// Passes the height by value.
    /// </summary>
    public static void DoRefreshScrollHeight(float height)
    {
        if (Client.Instance.RefreshScrollHeight != null)
        {
            Client.Instance.RefreshScrollHeight(height);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRefreshSkillPoint()
    {
        if (Client.Instance.RefreshSkillPoint != null)
        {
            Client.Instance.RefreshSkillPoint();
        }
    }

    /// <summary>
    /// Passes the count by value.
    /// </summary>
    public static void DoRefreshTotleFlower(int count)
    {
        if (Client.Instance.RefreshTotleFlower != null)
        {
            Client.Instance.RefreshTotleFlower(count);
        }
    }

    /// <summary>
    /// Passes the type by value.
    /// </summary>
    public static void DoReleaseAwardGainItem(int minType)
    {
        if (Client.Instance.ReleaseAwardGainItem != null)
        {
            Client.Instance.ReleaseAwardGainItem(minType);
        }
    }

    /// <summary>
    /// Passes the id by value.
    /// </summary>
    public static void DoRemovePresentGift(long id)
    {
        if (Client.Instance.RemovePresentGift != null)
        {
            Client.Instance.RemovePresentGift(id);
        }
    }

    /// <summary>
    /// Passes the player through.
    /// </summary>
    public static void DoReplaceFirstPeople(PBConvoyPlayer player)
    {
        if (Client.Instance.ReplaceFirstPeople != null)
        {
            Client.Instance.ReplaceFirstPeople(player);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRequestServerlistAgain()
    {
        if (Client.Instance.RequestServerlistAgain != null)
        {
            Client.Instance.RequestServerlistAgain();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoResetMercenaryBtn()
    {
        if (Client.Instance.ResetMercenaryBtn != null)
        {
            Client.Instance.ResetMercenaryBtn();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoResetSkillPoint()
    {
        if (Client.Instance.ResetSkillPoint != null)
        {
            Client.Instance.ResetSkillPoint();
        }
    }

    /// <summary>
    /// Pairs with DoResourcesUpdateFinish; each raises its own event.
    /// </summary>
    public static void DoResourcesUpdateBegin()
    {
        if (Client.Instance.ResourcesUpdateBegin != null)
        {
            Client.Instance.ResourcesUpdateBegin();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoResourcesUpdateFinish()
    {
        if (Client.Instance.ResourcesUpdateFinish != null)
        {
            Client.Instance.ResourcesUpdateFinish();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRoleNameExist()
    {
        if (Client.Instance.RoleNameExist != null)
        {
            Client.Instance.RoleNameExist();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRoleSummary()
    {
        if (Client.Instance.RoleSummary != null)
        {
            Client.Instance.RoleSummary();
        }
    }

    /// <summary>
    /// Passes the tips string through.
    /// </summary>
    public static void DoRouletteAwardMessage(string tips)
    {
        if (Client.Instance.RouletteAwardMessage != null)
        {
            Client.Instance.RouletteAwardMessage(tips);
        }
    }

    /// <summary>
    /// Passes the grid id, direction and result text.
    /// </summary>
    public static void DoRouletteResult(int gridID, int direction, string result)
    {
        if (Client.Instance.RouletteResult != null)
        {
            Client.Instance.RouletteResult(gridID, direction, result);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRuneLock()
    {
        if (Client.Instance.RuneLock != null)
        {
            Client.Instance.RuneLock();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoRuneSwallow()
    {
        if (Client.Instance.RuneSwallow != null)
        {
            Client.Instance.RuneSwallow();
        }
    }

    /// <summary>
    /// Passes the time by value.
    /// </summary>
    public static void DoSceneThroughBuyTime(int time)
    {
        if (Client.Instance.SceneThroughBuyTime != null)
        {
            Client.Instance.SceneThroughBuyTime(time);
        }
    }

    /// <summary>
    /// Passes the int flag by value.
    /// </summary>
    public static void DoSceneThroughGetAward(int isAward)
    {
        if (Client.Instance.SceneThroughGetAward != null)
        {
            Client.Instance.SceneThroughGetAward(isAward);
        }
    }

    /// <summary>
    /// Passes the level and the flag.
    /// </summary>
    public static void DoSceneThroughGetRank(int level, int isAward)
    {
        if (Client.Instance.SceneThroughGetRank != null)
        {
            Client.Instance.SceneThroughGetRank(level, isAward);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSceneThroughReset()
    {
        if (Client.Instance.SceneThroughReset != null)
        {
            Client.Instance.SceneThroughReset();
        }
    }

    /// <summary>
    /// Passes the id by value.
    /// </summary>
    public static void DoSelectAngelForMerge(int gid)
    {
        if (Client.Instance.SelectAngelForMerge != null)
        {
            Client.Instance.SelectAngelForMerge(gid);
        }
    }

    /// <summary>
    /// Raises SelectHeroMapEve.
    /// </summary>
    public static void DoSelectHeroMap(bool state)
    {
        if (Client.Instance.SelectHeroMapEve != null)
        {
            Client.Instance.SelectHeroMapEve(state);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSelectSkill()
    {
        if (Client.Instance.SelectSkill != null)
        {
            Client.Instance.SelectSkill();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSelectSkillClass()
    {
        if (Client.Instance.SelectSkillClass != null)
        {
            Client.Instance.SelectSkillClass();
        }
    }

    /// <summary>
    /// Passes the role id.
    /// </summary>
    public static void DoSendFriendStamina(long roleID)
    {
        if (Client.Instance.SendFriendStamina != null)
        {
            Client.Instance.SendFriendStamina(roleID);
        }
    }

    /// <summary>
    /// Raises AutoPath.
    /// </summary>
    public static void DoShowAutoPath(bool isShow)
    {
        if (Client.Instance.AutoPath != null)
        {
            Client.Instance.AutoPath(isShow);
        }
    }

    /// <summary>
    /// Passes the function id and the amount.
    /// </summary>
    public static void DoShowFunctionGainHint(int functionId, int howMuchNeed)
    {
        if (Client.Instance.ShowFunctionGainHint != null)
        {
            Client.Instance.ShowFunctionGainHint(functionId, howMuchNeed);
        }
    }

    /// <summary>
    /// Passes the callback, which may be null.
    /// </summary>
    public static void DoShowItemGainHint(int itemId, int howMuchNeed, MessageBox.OnOK diamondGainCallBack)
    {
        if (Client.Instance.ShowItemGainHint != null)
        {
            Client.Instance.ShowItemGainHint(itemId, howMuchNeed, diamondGainCallBack);
        }
    }

    /// <summary>
    /// Passes five values in the order declared.
    /// </summary>
    public static void DoShowRouletteItem(int pos, int freeCount, int cost, int playCount, List<S2CRoulette> list)
    {
        if (Client.Instance.ShowRouletteItem != null)
        {
            Client.Instance.ShowRouletteItem(pos, freeCount, cost, playCount, list);
        }
    }

    /// <summary>
    /// Passes the text id.
    /// </summary>
    public static void DoSimpleTiShiCentre(int textId)
    {
        if (Client.Instance.SimpleTiShiCentre != null)
        {
            Client.Instance.SimpleTiShiCentre(textId);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSkillEquip()
    {
        if (Client.Instance.SkillEquip != null)
        {
            Client.Instance.SkillEquip();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSkillUpdate()
    {
        if (Client.Instance.SkillUpdate != null)
        {
            Client.Instance.SkillUpdate();
        }
    }

    /// <summary>
    /// The PBInt is passed as is.
    /// </summary>
    public static void DoSoulCollectHoleOpen(PBInt holeIndex)
    {
        if (Client.Instance.SoulCollectHoleOpen != null)
        {
            Client.Instance.SoulCollectHoleOpen(holeIndex);
        }
    }

    /// <summary>
    /// Passes the item and the flag.
    /// </summary>
    public static void DoSoulCollectPanelClick(CItem curItem, bool select)
    {
        if (Client.Instance.SoulCollectPanelClick != null)
        {
            Client.Instance.SoulCollectPanelClick(curItem, select);
        }
    }

    /// <summary>
    /// Passes the info through.
    /// </summary>
    public static void DoSoulCollectPickUp(S2CSoulCollectInfo info)
    {
        if (Client.Instance.SoulCollectPickUp != null)
        {
            Client.Instance.SoulCollectPickUp(info);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSoulCollectShowTips()
    {
        if (Client.Instance.SoulCollectShowTips != null)
        {
            Client.Instance.SoulCollectShowTips();
        }
    }

    /// <summary>
    /// The PBInt is passed as is.
    /// </summary>
    public static void DoSoulCollectTimeChange(PBInt currentTime)
    {
        if (Client.Instance.SoulCollectTimeChange != null)
        {
            Client.Instance.SoulCollectTimeChange(currentTime);
        }
    }

    /// <summary>
    /// Passes the info through.
    /// </summary>
    public static void DoSoulFragMentInfo(S2CSoulFagmentInfo soulFragInfo)
    {
        if (Client.Instance.SoulFragMentInfo != null)
        {
            Client.Instance.SoulFragMentInfo(soulFragInfo);
        }
    }

    /// <summary>
    /// Same shape as DoSoulMoneyChange, but a separate event.
    /// </summary>
    public static void DoSoulFragMentMoneyChange(int soulMoney)
    {
        if (Client.Instance.SoulFragMentMoneyChange != null)
        {
            Client.Instance.SoulFragMentMoneyChange(soulMoney);
        }
    }

    /// <summary>
    /// Passes the position by value.
    /// </summary>
    public static void DoSoulFragmentCharge(int pos)
    {
        if (Client.Instance.SoulFragmentCharge != null)
        {
            Client.Instance.SoulFragmentCharge(pos);
        }
    }

    /// <summary>
    /// Passes the fragment through.
    /// </summary>
    public static void DoSoulFragmentUpdate(PBSoulFagment req)
    {
        if (Client.Instance.SoulFragmentUpdate != null)
        {
            Client.Instance.SoulFragmentUpdate(req);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSoulMeltFinish()
    {
        if (Client.Instance.SoulMeltFinish != null)
        {
            Client.Instance.SoulMeltFinish();
        }
    }

    /// <summary>
    /// Passes the amount by value.
    /// </summary>
    public static void DoSoulMoneyChange(int soulMoney)
    {
        if (Client.Instance.SoulMoneyChange != null)
        {
            Client.Instance.SoulMoneyChange(soulMoney);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoSoulSellectFinish()
    {
        if (Client.Instance.SoulSellectFinish != null)
        {
            Client.Instance.SoulSellectFinish();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoStaminaBuySuccess()
    {
        if (Client.Instance.StaminaBuySuccess != null)
        {
            Client.Instance.StaminaBuySuccess();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoStartSendAuth()
    {
        if (Client.Instance.StartSendAuth != null)
        {
            Client.Instance.StartSendAuth();
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoStopDragSkillClass()
    {
        if (Client.Instance.StopDragSkillClass != null)
        {
            Client.Instance.StopDragSkillClass();
        }
    }

    /// <summary>
    /// Passes the title through.
    /// </summary>
    public static void DoTitleAdd(PBTitle title)
    {
        if (Client.Instance.TitleAdd != null)
        {
            Client.Instance.TitleAdd(title);
        }
    }

    /// <summary>
    /// Passes the role id and the shared list.
    /// </summary>
    public static void DoTitleEquipOff(long roleId, List<int> titleList)
    {
        if (Client.Instance.TitleEquipOff != null)
        {
            Client.Instance.TitleEquipOff(roleId, titleList);
        }
    }

    /// <summary>
    /// Passes the role id and the shared list.
    /// </summary>
    public static void DoTitleEquipOn(long roleId, List<int> titleList)
    {
        if (Client.Instance.TitleEquipOn != null)
        {
            Client.Instance.TitleEquipOn(roleId, titleList);
        }
    }

    /// <summary>
    /// Passes the title through.
    /// </summary>
    public static void DoTitleExpire(PBTitle title)
    {
        if (Client.Instance.TitleExpire != null)
        {
            Client.Instance.TitleExpire(title);
        }
    }

    /// <summary>
    /// Passes the count by value.
    /// </summary>
    public static void DoTransferAction(int freezeTimes)
    {
        if (Client.Instance.TransferAction != null)
        {
            Client.Instance.TransferAction(freezeTimes);
        }
    }

    /// <summary>
    /// Passes the occupation by value.
    /// </summary>
    public static void DoTransferActive(int occupation)
    {
        if (Client.Instance.TransferActive != null)
        {
            Client.Instance.TransferActive(occupation);
        }
    }

    /// <summary>
    /// Passes the shared list and the count.
    /// </summary>
    public static void DoTransferInfo(List<int> occupations, int freezeTimes)
    {
        if (Client.Instance.TransferInfo != null)
        {
            Client.Instance.TransferInfo(occupations, freezeTimes);
        }
    }

    /// <summary>
    /// Passes the shop message through.
    /// </summary>
    public static void DoTreasureHouseBuy(PBChargeShop req)
    {
        if (Client.Instance.TreasureHouseBuy != null)
        {
            Client.Instance.TreasureHouseBuy(req);
        }
    }

    /// <summary>
    /// Passes the role id, offset and name.
    /// </summary>
    public static void DoUpdateDonateList(long role_id, int offset, string role_name)
    {
        if (Client.Instance.UpdateDonateList != null)
        {
            Client.Instance.UpdateDonateList(role_id, offset, role_name);
        }
    }

    /// <summary>
    /// No payload.
    /// </summary>
    public static void DoUpdateRouletteScore()
    {
        if (Client.Instance.UpdateRouletteScore != null)
        {
            Client.Instance.UpdateRouletteScore();
        }
    }

    /// <summary>
    /// Passes the building and the experience.
    /// </summary>
    public static void DoUpgradeGangBuilding(S2CGangBuilding building, int gang_exp)
    {
        if (Client.Instance.UpgradeGangBuilding != null)
        {
            Client.Instance.UpgradeGangBuilding(building, gang_exp);
        }
    }

    /// <summary>
    /// Passes the skill through.
    /// </summary>
    public static void DoUpgradeGangSkill(Skill skill)
    {
        if (Client.Instance.UpgradeGangSkill != null)
        {
            Client.Instance.UpgradeGangSkill(skill);
        }
    }

    /// <summary>
    /// Passes the voice id and the length.
    /// </summary>
    public static void DoVoiceChatUploadFinish(string voiceId, int length)
    {
        if (Client.Instance.VoiceChatUploadFinish != null)
        {
            Client.Instance.VoiceChatUploadFinish(voiceId, length);
        }
    }

    /// <summary>
    /// Handlers share the caller's list.
    /// </summary>
    public static void DoWorldBossAwardGainSuccess(List<PBAward> awards)
    {
        if (Client.Instance.WorldBossAwardGainSuccess != null)
        {
            Client.Instance.WorldBossAwardGainSuccess(awards);
        }
    }

    /// <summary>
    /// Passes one award.
    /// </summary>
    public static void DoWorldBossCallAward(PBAward award)
    {
        if (Client.Instance.WorldBossCallAward != null)
        {
            Client.Instance.WorldBossCallAward(award);
        }
    }

    /// <summary>
    /// Raises BossDamageSelf with a single entry; the list form goes through DoBossDamageRank.
    /// </summary>
    public static void DoWorldBossDamageRank(PBBossDamage damage)
    {
        if (Client.Instance.BossDamageSelf != null)
        {
            Client.Instance.BossDamageSelf(damage);
        }
    }

    /// <summary>
    /// Raises ActivityBossDeadCD.
    /// </summary>
    public static void DoWorldBossDeadCD(int cd_time)
    {
        if (Client.Instance.ActivityBossDeadCD != null)
        {
            Client.Instance.ActivityBossDeadCD(cd_time);
        }
    }

    public static void DoWorldBossFightEnded()
    {
        if (Client.Instance.WorldBossFightEnded != null)
        {
            Client.Instance.WorldBossFightEnded();
        }
    }

    /// <summary>
    /// Seven values in this order; here the caller's name comes before the history list.
    /// </summary>
    public static void DoWorldBossOpen(int isOpen, int id, int retain_time, int call_cd_time, List<PBAward> awards, string call_role_name, List<PBBossHistory> history)
    {
        if (Client.Instance.WorldBossOpen != null)
        {
            Client.Instance.WorldBossOpen(isOpen, id, retain_time, call_cd_time, awards, call_role_name, history);
        }
    }
}
