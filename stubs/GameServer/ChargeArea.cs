// A plain stand-in for the game's servers: charge orders, the billing service's notice of a paid one, month cards, VIP levels and gifts, the charge activities (cumulative charge, big gift packs) and the download and WeChat gifts' phone numbers, by the shipped Pay, Vip, VipAward, MonthCard, FirstPay and AccumulateExpense tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        //--- the orders not yet paid, by id, with the session that asked for them
        public Dictionary<string, GameSession> Orders = new Dictionary<string, GameSession>();
        //--- the orders among them that buy a month card
        public HashSet<string> MonthCardOrders = new HashSet<string>();
        private int m_NextOrder;
        //--- the days of month card a new role has left, today one
        public int NewRoleMonthCard;

        /// <summary>
        /// The billing service's notice that an order was paid: its role gets the diamonds, and
        /// they count toward its VIP level (the highest Vip row whose Cost the charges reach).
        /// False for an order the server never gave or one already paid.
        /// </summary>
        public bool ChargePaid(string orderId, int diamonds)
        {
            GameSession session;
            lock (Orders)
            {
                if (!Orders.TryGetValue(orderId, out session))
                {
                    return false;
                }
                Orders.Remove(orderId);
            }
            Role role = session.Role;
            lock (role)
            {
                if (MonthCardOrders.Remove(orderId))
                {
                    DateTime from = role.MonthCardEnd > DateTime.Today ? role.MonthCardEnd : DateTime.Today.AddDays(-1);
                    role.MonthCardEnd = from.AddDays(Tables.Get("MonthCard").Int(1, "Days"));
                }
                else
                {
                    role.Diamond += diamonds;
                    Tables pay = Tables.Get("Pay");
                    int pack = pay.Find("Number", diamonds);
                    if (pack != -1 && pay.Int(pack, "IsDouble") == 1 && role.DoubledCharges.Add(diamonds))
                    {
                        role.Diamond += pay.Int(pack, "IsDoubleNum");
                    }
                }
                role.TotalCharge += diamonds;
                ChargeArea.GiveChargeAwards(role);
                BagArea.SendBalance(session);
                Tables vip = Tables.Get("Vip");
                int level = role.VipLevel;
                foreach (int id in vip.Ids)
                {
                    if (vip.Int(id, "Cost") <= role.TotalCharge && id > level)
                    {
                        level = id;
                    }
                }
                if (level != role.VipLevel)
                {
                    role.VipLevel = level;
                    PBLong update = new PBLong();
                    update.long_value = level;
                    session.Send(NetOpcodes_S2CEnum.S2C_VIP_LEVEL_UPDATE, update);
                    session.Send(NetOpcodes_S2CEnum.S2C_MARKET_BTN_SHOW, new PBInt() { int_value = ChargeArea.MarketVipNotify });
                }
                PBInt total = new PBInt();
                total.int_value = role.TotalCharge;
                session.Send(NetOpcodes_S2CEnum.S2C_TOTAL_CHARGE, total);
            }
            return true;
        }

        public string NewOrderId(GameSession session)
        {
            lock (Orders)
            {
                string id = session.Role.RoleId + "-" + ++m_NextOrder;
                Orders[id] = session;
                if (session.Role.MonthCardAsked)
                {
                    session.Role.MonthCardAsked = false;
                    MonthCardOrders.Add(id);
                }
                return id;
            }
        }
    }

    public partial class Role
    {
        public int TotalCharge;
        //--- the packs whose first charge was doubled (by their diamonds)
        public HashSet<int> DoubledCharges = new HashSet<int>();
        //--- bit level-1 set for each VIP gift claimed
        public int VipAwards;
        //--- the month card: asked for (its order comes next), its last day, the day last claimed
        public bool MonthCardAsked;
        public DateTime MonthCardEnd;
        public bool MonthCardGiven;
        public DateTime MonthCardClaimed;
        //--- the phone number left for the download gift, and the one for the charge's WeChat gift
        public string DownPkgPhone;
        public string WxGiftPhone;
        //--- the charge awards given (their ids), each once
        public HashSet<long> ChargeAwardsGiven = new HashSet<long>();
    }

    /// <summary>
    /// An order id for each charge; the diamonds come only with the billing service's notice
    /// (ServerState.ChargePaid). An order asked for as a month card buys the MonthCard row's Days
    /// instead, each day's DayDiamond claimed once that day. A VIP gift (the VipAward row of that
    /// level: Type1, Param1, Param2 triples; type 3 items as "id,count;...") is claimed once, at
    /// that VIP level or above. A Pay pack with IsDouble gives IsDoubleNum more diamonds at its
    /// first paid charge.
    /// </summary>
    public class ChargeArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorVipTooLow = -110002;
        public const int ErrorGiftClaimed = -110003;
        public const int ErrorNoMonthCardAward = -110005;

        public const int AwardItem = 3;
        //--- MarketTypes.MARKET_BIGGIFT, the hall icon S2C_MARKET_BTN_SHOW shows
        public const int MarketBigGift = 5;
        //--- MarketTypes.VIPNOTIFY, the VIP channel's hall icon
        public const int MarketVipNotify = 14;
        //--- the charge awards' ids: 1202 (the compensate table's notice 2, which the charge page names), then the row
        public const long FirstPayAward = 12020000;
        public const long AccumulateAward = 12020100;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CHARGE_ORDERID] = (s, b) => Order(s);
            routes[NetOpcodes_C2SEnum.C2S_MONTHCARD_CHARGE] = (s, b) => MonthCardCharge(s);
            routes[NetOpcodes_C2SEnum.C2S_CHARGE_DOUBLE_AMOUNT] = (s, b) => DoubleAmount(s);
            routes[NetOpcodes_C2SEnum.C2S_MONTHCARD_DATA] = (s, b) => MonthCardData(s);
            routes[NetOpcodes_C2SEnum.C2S_MONTHCARD_DAILY_AWARD] = (s, b) => MonthCardAward(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_VIP_GAIN] = (s, b) => VipGift(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_VIP_CHANNEL_CONTENT] = (s, b) => VipChannel(s);
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_TOTAL_CHARGE_INFO] = (s, b) => TotalChargeInfo(s);
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_NEW_CHARGE_INFO] = (s, b) => GiftPacks(s);
            routes[NetOpcodes_C2SEnum.C2S_DOWN_PKG_GET_CARD_CONTENT] = (s, b) => DownPkgContent(s);
            routes[NetOpcodes_C2SEnum.C2S_DOWN_PKG_GET_CARD_UP_INFO] = (s, b) => DownPkgPhone(s, Serializer.Deserialize<PBString>(b).str_value);
            routes[NetOpcodes_C2SEnum.C2S_CHARGE_GET_WX_GIFT_CONTENT] = (s, b) => WxGiftContent(s);
            routes[NetOpcodes_C2SEnum.C2S_CHARGE_GET_WX_GIFT_UP_INFO] = (s, b) => WxGiftPhone(s, Serializer.Deserialize<PBString>(b).str_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.vip_award_status = role.VipAwards;
            if (!role.MonthCardGiven)
            {
                role.MonthCardGiven = true;
                role.MonthCardEnd = State.NewRoleMonthCard > 0 ? DateTime.Today.AddDays(State.NewRoleMonthCard - 1) : role.MonthCardEnd;
            }
            data.monthcard = role.MonthCardEnd >= DateTime.Today ? 1 : 0;
        }

        /// <summary>
        /// The charge awards the role's charges reach, each once, to claim on the award centre's
        /// charge page: the FirstPay row the client shows (row 1, the stand-in sending no game id;
        /// BType_1, B_1_1) once it has charged, an AccumulateExpense row (Type_1, Param_1_1) once its
        /// charges reach ExpenseNum; a row's item awards ("id,count;...") a gift each.
        /// </summary>
        public static void GiveChargeAwards(Role role)
        {
            Tables first = Tables.Get("FirstPay"), tiers = Tables.Get("AccumulateExpense");
            if (role.TotalCharge > 0)
            {
                GiveChargeAward(role, FirstPayAward + 1, first.Int(1, "BType_1"), first.Str(1, "B_1_1"));
            }
            foreach (int id in tiers.Ids)
            {
                if (role.TotalCharge >= tiers.Int(id, "ExpenseNum"))
                {
                    GiveChargeAward(role, AccumulateAward + id, tiers.Int(id, "Type_1"), tiers.Str(id, "Param_1_1"));
                }
            }
        }

        private static void GiveChargeAward(Role role, long id, int type, string items)
        {
            if (type != AwardItem || !role.ChargeAwardsGiven.Add(id))
            {
                return;
            }
            foreach (string pair in items.Split(';'))
            {
                string[] item = pair.Split(',');
                role.ChargeAwards.Add(new S2CActivityItemQueryResult() { activity_id = id, item_code = "i-" + AwardItem + "-" + item[0], item_num = int.Parse(item[1]) });
            }
        }

        private void Order(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CChargeOrderId order = new S2CChargeOrderId();
            order.orderId = State.NewOrderId(session);
            order.token = string.Empty;
            session.Send(NetOpcodes_S2CEnum.S2C_CHARGE_ORDER_ID, order);
        }

        /// <summary>
        /// The packs whose first charge is doubled (IsDouble, with the IsDoubleNum more), less
        /// those the role has charged already.
        /// </summary>
        private void DoubleAmount(GameSession session)
        {
            Role role = session.Role;
            Tables pay = Tables.Get("Pay");
            if (role == null)
            {
                return;
            }
            S2CChargeDoubleAmount answer = new S2CChargeDoubleAmount();
            foreach (int id in pay.Ids)
            {
                if (pay.Int(id, "IsDouble") == 1)
                {
                    answer.open = true;
                    answer.award_amount.Add(new PBDoubleAmount() { charge_amount = pay.Int(id, "Number"), award_amount = pay.Int(id, "IsDoubleNum") });
                }
            }
            answer.charge_amount.AddRange(role.DoubledCharges);
            session.Send(NetOpcodes_S2CEnum.S2C_CHARGE_DOUBLE_AMOUNT, answer);
        }

        private void MonthCardCharge(GameSession session)
        {
            if (session.Role != null)
            {
                session.Role.MonthCardAsked = true;
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_MONTH_CARD_CHARGE);
            }
        }

        /// <summary>
        /// The card's last day (none when it has run out) and the days left to claim, today's
        /// counting until it is claimed.
        /// </summary>
        private static int MonthCardDays(Role role)
        {
            int days = (role.MonthCardEnd - DateTime.Today).Days + 1 - (role.MonthCardClaimed == DateTime.Today ? 1 : 0);
            return Math.Max(days, 0);
        }

        private void MonthCardData(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CMonthcardData data = new S2CMonthcardData();
            data.end_time = role.MonthCardEnd >= DateTime.Today ? role.MonthCardEnd.ToString("yyyy-M-d") : string.Empty;
            data.award_count = MonthCardDays(role);
            session.Send(NetOpcodes_S2CEnum.S2C_GET_MONDTH_CARD_DATA, data);
        }

        private void MonthCardAward(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (role.MonthCardEnd < DateTime.Today || role.MonthCardClaimed == DateTime.Today)
                {
                    Error(session, ErrorNoMonthCardAward);
                    return;
                }
                role.MonthCardClaimed = DateTime.Today;
                role.Diamond += Tables.Get("MonthCard").Int(1, "DayDiamond");
                BagArea.SendBalance(session);
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_MONTH_CARD_GAIN_SUCCESS);
            }
        }

        private void VipGift(GameSession session, int level)
        {
            Role role = session.Role;
            Tables gifts = Tables.Get("VipAward");
            if (role == null || level < 1 || !gifts.Has(level))
            {
                return;
            }
            lock (role)
            {
                int bit = 1 << (level - 1);
                if (level > role.VipLevel)
                {
                    Error(session, ErrorVipTooLow);
                    return;
                }
                if ((role.VipAwards & bit) != 0)
                {
                    Error(session, ErrorGiftClaimed);
                    return;
                }
                for (int n = 1; gifts.Str(level, "Type" + n) != string.Empty; n++)
                {
                    foreach (string pair in gifts.Int(level, "Type" + n) == AwardItem ? gifts.Str(level, "Param" + n).Split(';') : new string[0])
                    {
                        string[] item = pair.Split(',');
                        if (!BagArea.GiveItem(session, int.Parse(item[0]), int.Parse(item[1])))
                        {
                            return;
                        }
                    }
                }
                role.VipAwards |= bit;
                PBInt status = new PBInt();
                status.int_value = role.VipAwards;
                session.Send(NetOpcodes_S2CEnum.S2C_VIP_AWARD_STAT_CHANGE, status);
                PBInt gained = new PBInt();
                gained.int_value = level;
                session.Send(NetOpcodes_S2CEnum.S2C_AWARD_VIP_GAIN, gained);
            }
        }

        //--- the cumulative charge: the role's charges in the week's activity, and the seconds left of it

        private void TotalChargeInfo(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CActivityTotalChargeInfo info = new S2CActivityTotalChargeInfo();
            info.amount = role.TotalCharge;
            info.left_time = WeekSecondsLeft();
            session.Send(NetOpcodes_S2CEnum.S2C_GET_ACCUMULATIVE_PAY, info);
        }

        private static int WeekSecondsLeft()
        {
            DateTime end = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
            return (int)(end - DateTime.Now).TotalSeconds;
        }

        /// <summary>
        /// After the enter: the big gift packs' activity is open while the AccumulateExpense table
        /// has tiers (its hall icon shows); the VIP channel to a role of a VIP level.
        /// </summary>
        public static void SendOpenActivities(GameSession session)
        {
            if (Tables.Get("AccumulateExpense").Ids.Count > 0)
            {
                PBInt open = new PBInt();
                open.int_value = MarketBigGift;
                session.Send(NetOpcodes_S2CEnum.S2C_MARKET_BTN_SHOW, open);
            }
            if (session.Role.VipLevel > 0)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_MARKET_BTN_SHOW, new PBInt() { int_value = MarketVipNotify });
            }
        }

        /// <summary>
        /// The VIP channel's notice: the role's VIP level, its charges and the next level's Cost.
        /// </summary>
        private void VipChannel(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.VipLevel <= 0)
            {
                return;
            }
            Tables vip = Tables.Get("Vip");
            PBString notice = new PBString();
            notice.str_value = "VIP " + role.VipLevel + ": " + role.TotalCharge + " diamonds charged.";
            if (vip.Has(role.VipLevel + 1))
            {
                notice.str_value += " VIP " + (role.VipLevel + 1) + " at " + vip.Int(role.VipLevel + 1, "Cost") + ".";
            }
            session.Send(NetOpcodes_S2CEnum.S2C_VIP_NOTIFY_CONTENT, notice);
        }

        /// <summary>
        /// The big gift packs: one activity of the week's charges, a condition for each
        /// AccumulateExpense row (ExpenseNum diamonds; its Type_1 items "id,count;..." the awards);
        /// its single charge and charge awards sections hold the same tiers.
        /// </summary>
        private void GiftPacks(GameSession session)
        {
            Role role = session.Role;
            Tables tiers = Tables.Get("AccumulateExpense");
            if (role == null)
            {
                return;
            }
            PBActivityChargeInfo act = new PBActivityChargeInfo();
            act.title = "Charge gifts";
            act.description = "Gifts for the week's charges";
            act.total_amount = role.TotalCharge;
            act.left_second = WeekSecondsLeft();
            foreach (int id in tiers.Ids)
            {
                PBActivityChargeCondition condition = new PBActivityChargeCondition();
                condition.condition_value = tiers.Int(id, "ExpenseNum");
                condition.description = tiers.Str(id, "Desc");
                // reached and not yet drawn: its award still held on the charge page
                condition.isAward = role.ChargeAwards.Exists(a => a.activity_id == AccumulateAward + id);
                foreach (string pair in tiers.Int(id, "Type_1") == AwardItem ? tiers.Str(id, "Param_1_1").Split(';') : new string[0])
                {
                    PBAward award = new PBAward();
                    award.type = AwardItem;
                    award.param1 = int.Parse(pair.Split(',')[0]);
                    award.param2 = int.Parse(pair.Split(',')[1]);
                    condition.awards.Add(award);
                }
                act.conditions.Add(condition);
            }
            S2CActivityChargeInfo info = new S2CActivityChargeInfo();
            info.charge_info.Add(act);
            // the same tiers as a single charge's awards and as the awards of all the charges
            info.charge_per_order = new S2CChargePerOrder();
            info.charge_per_order.title = "Single charge";
            info.charge_per_order.description = "Gifts for one charge of the amount";
            info.charge_per_order.left_second = act.left_second;
            info.charge_choice = new S2CChargeChoice();
            info.charge_choice.title = "Charge awards";
            info.charge_choice.description = "Awards for all the charges";
            info.charge_choice.left_second = act.left_second;
            info.charge_choice.total_amount = role.TotalCharge;
            foreach (PBActivityChargeCondition condition in act.conditions)
            {
                PBActivityChargeCondition single = new PBActivityChargeCondition();
                single.condition_value = condition.condition_value;
                single.description = "Charge " + condition.condition_value + " diamonds at once";
                single.awards.AddRange(condition.awards);
                info.charge_per_order.item.Add(single);
                info.charge_choice.conditions.Add(condition);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_RECEIVE_GIFT_PKG, info);
        }

        //--- the download gift and the charge's WeChat gift: a phone number is left once; the
        //--- WeChat gift only for a role that has charged

        private void DownPkgContent(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            PBString text = new PBString();
            text.str_value = role.DownPkgPhone == null ? "Leave a phone number for the download gift's card." : "The card goes to " + role.DownPkgPhone + ".";
            session.Send(NetOpcodes_S2CEnum.S2C_DOWN_PKG_CONTENT, text);
        }

        private void DownPkgPhone(GameSession session, string phone)
        {
            Role role = session.Role;
            if (role == null || role.DownPkgPhone != null)
            {
                return;
            }
            role.DownPkgPhone = phone;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_DOWN_PKG_UP_INFO_CALLBACK);
        }

        private void WxGiftContent(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2ChargeGetWXGiftContent content = new S2ChargeGetWXGiftContent();
            content.got = role.TotalCharge > 0 && role.WxGiftPhone == null;
            content.title = "Charged: " + role.TotalCharge + " diamonds";
            content.content = role.WxGiftPhone != null ? "The gift goes to " + role.WxGiftPhone + "." : content.got ? "Leave a phone number for the gift." : "Charge once for the WeChat gift.";
            session.Send(NetOpcodes_S2CEnum.S2C_CHARGE_WX_CONTENT, content);
        }

        private void WxGiftPhone(GameSession session, string phone)
        {
            Role role = session.Role;
            if (role == null || role.TotalCharge <= 0 || role.WxGiftPhone != null)
            {
                return;
            }
            role.WxGiftPhone = phone;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_CHARGE_WX_UP_INFO_CALLBACK);
        }
    }
}
