// A plain stand-in for the game's servers: the poker cards combined from their relics and upgraded, by the shipped Poker_Combining and Poker_Rorm tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        //--- the relics a new role holds: { relic id, count }
        public List<int[]> NewRolePokerRelics = new List<int[]>();
    }

    public partial class Role
    {
        public Dictionary<int, int> Pokers = new Dictionary<int, int>();
        public Dictionary<int, int> PokerRelics;
    }

    /// <summary>
    /// A card is combined from the relics its Poker_Combining row names (NeedItemID0/Num0 and on,
    /// up to the first empty pair). UpCostNum cards of a Poker_Rorm row make one of its PokerUpId.
    /// </summary>
    public class PokerArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoRelics = -107701;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_POKER_ENTER] = (s, b) => Enter(s);
            routes[NetOpcodes_C2SEnum.C2S_POKER_COMPOSE] = (s, b) => Compose(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POKER_UP_LEVEL] = (s, b) => UpLevel(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.PokerRelics == null)
                {
                    role.PokerRelics = new Dictionary<int, int>();
                    State.NewRolePokerRelics.ForEach(r => role.PokerRelics[r[0]] = r[1]);
                }
            }
        }

        private static PBPokerRelic Relic(Role role, int id)
        {
            PBPokerRelic relic = new PBPokerRelic();
            relic.pokerRelicId = id;
            relic.pokerNum = role.PokerRelics.ContainsKey(id) ? role.PokerRelics[id] : 0;
            return relic;
        }

        private static PBPoker Poker(Role role, int id)
        {
            PBPoker poker = new PBPoker();
            poker.pokerId = id;
            poker.pokerNum = role.Pokers.ContainsKey(id) ? role.Pokers[id] : 0;
            return poker;
        }

        private void Enter(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CPokersEnter msg = new S2CPokersEnter();
                msg.pokers = new S2CPokers();
                foreach (int id in role.Pokers.Keys)
                {
                    msg.pokers.poker.Add(Poker(role, id));
                }
                msg.PokerRelics = new S2CPokerRelics();
                foreach (int id in role.PokerRelics.Keys)
                {
                    msg.PokerRelics.pokerRelic.Add(Relic(role, id));
                }
                session.Send(NetOpcodes_S2CEnum.S2C_POKER_ENTER_DATA, msg);
            }
        }

        private void Compose(GameSession session, int pokerId)
        {
            Role role = session.Role;
            Tables combine = Tables.Get("Poker_Combining");
            if (role == null || !combine.Has(pokerId))
            {
                return;
            }
            lock (role)
            {
                List<int[]> cost = new List<int[]>();
                for (int i = 0; combine.Int(pokerId, "NeedItemID" + i) > 0 && combine.Int(pokerId, "Num" + i) > 0; i++)
                {
                    cost.Add(new int[] { combine.Int(pokerId, "NeedItemID" + i), combine.Int(pokerId, "Num" + i) });
                }
                if (cost.Exists(c => Relic(role, c[0]).pokerNum < c[1]))
                {
                    Error(session, ErrorNoRelics);
                    return;
                }
                foreach (int[] c in cost)
                {
                    role.PokerRelics[c[0]] -= c[1];
                    session.Send(NetOpcodes_S2CEnum.S2C_POKER_RELIC_CHANGE, Relic(role, c[0]));
                }
                role.Pokers[pokerId] = Poker(role, pokerId).pokerNum + 1;
                session.Send(NetOpcodes_S2CEnum.S2C_POKER_CHANGE, Poker(role, pokerId));
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_POKER_COMBINE_RESULT);
            }
        }

        private void UpLevel(GameSession session, int pokerId)
        {
            Role role = session.Role;
            Tables cards = Tables.Get("Poker_Rorm");
            if (role == null || !cards.Has(pokerId) || !cards.Has(cards.Int(pokerId, "PokerUpId")))
            {
                return;
            }
            lock (role)
            {
                int cost = cards.Int(pokerId, "UpCostNum");
                if (Poker(role, pokerId).pokerNum < cost)
                {
                    return;
                }
                int up = cards.Int(pokerId, "PokerUpId");
                role.Pokers[pokerId] -= cost;
                role.Pokers[up] = Poker(role, up).pokerNum + 1;
                session.Send(NetOpcodes_S2CEnum.S2C_POKER_CHANGE, Poker(role, pokerId));
                session.Send(NetOpcodes_S2CEnum.S2C_POKER_CHANGE, Poker(role, up));
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_POKER_UPGRADE_RESULT);
            }
        }
    }
}
