// A plain stand-in for the game's servers: charge orders, the billing service's notice of a paid one, VIP levels and gifts, by the shipped Vip and VipAward tables.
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
        private int m_NextOrder;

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
                role.Diamond += diamonds;
                role.TotalCharge += diamonds;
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
                return id;
            }
        }
    }

    public partial class Role
    {
        public int TotalCharge;
        //--- bit level-1 set for each VIP gift claimed
        public int VipAwards;
    }

    /// <summary>
    /// An order id for each charge; the diamonds come only with the billing service's notice
    /// (ServerState.ChargePaid). A VIP gift (the VipAward row of that level: Type1, Param1, Param2
    /// triples; type 3 items as "id,count;...") is claimed once, at that VIP level or above.
    /// </summary>
    public class ChargeArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorVipTooLow = -110002;
        public const int ErrorGiftClaimed = -110003;

        public const int AwardItem = 3;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CHARGE_ORDERID] = (s, b) => Order(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_VIP_GAIN] = (s, b) => VipGift(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.vip_award_status = role.VipAwards;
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
    }
}
