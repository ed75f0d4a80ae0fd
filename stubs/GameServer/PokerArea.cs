// A plain stand-in for the game's servers: the poker cards combined from their relics and upgraded, by the shipped Poker_Combining and Poker_Rorm tables; relics seized from the other roles holding them.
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
        //--- the role whose relic is being seized, and the seizures the role made or suffered
        public Role PokerRobTarget;
        public List<PBRelicsSeizeMessage> PokerRobLog = new List<PBRelicsSeizeMessage>();
    }

    /// <summary>
    /// A card is combined from the relics its Poker_Combining row names (NeedItemID0/Num0 and on,
    /// up to the first empty pair). UpCostNum cards of a Poker_Rorm row make one of its PokerUpId.
    /// Every role starts with the relics a new role holds; a won seizure takes one of the relic
    /// from the role fought, a lost one takes none.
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
            routes[NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_QUERY] = (s, b) => SeizeQuery(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_ENTER] = (s, b) => SeizeEnter(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE] = (s, b) => Seize(s, Serializer.Deserialize<C2SPokerRelicsSeize>(b));
            routes[NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_MESSAGE] = (s, b) => SeizeMessage(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                StartRelics(role);
            }
        }

        private void StartRelics(Role role)
        {
            if (role.PokerRelics == null)
            {
                role.PokerRelics = new Dictionary<int, int>();
                State.NewRolePokerRelics.ForEach(r => role.PokerRelics[r[0]] = r[1]);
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

        /// <summary>
        /// The other roles holding the relic, each a sure seizure (rate 100).
        /// </summary>
        private void SeizeQuery(GameSession session, int relicId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CPokerRelicSeizeQuery resp = new S2CPokerRelicSeizeQuery();
            foreach (Role other in State.Roles().FindAll(r => r != role))
            {
                lock (other)
                {
                    StartRelics(other);
                    if (Relic(other, relicId).pokerNum > 0)
                    {
                        PBSeizeRoleInfo info = new PBSeizeRoleInfo();
                        info.roleId = other.RoleId;
                        info.roleName = other.Name;
                        info.roleLevel = other.Level;
                        info.occupation = other.Occupation;
                        info.rate = 100;
                        resp.seizeRoleInfo.Add(info);
                    }
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_RELIC_ROB_QUERY_RESULT, resp);
        }

        private void SeizeEnter(GameSession session, long roleId)
        {
            Role role = session.Role;
            Role target = State.Roles().Find(r => r.RoleId == roleId);
            if (role == null || target == null || target == role)
            {
                return;
            }
            role.PokerRobTarget = target;
            S2CPlayerAttrs resp = new S2CPlayerAttrs();
            resp.player_attrs.Add(PvpArea.Attr(target));
            session.Send(NetOpcodes_S2CEnum.S2C_POKER_ROB_START, resp);
        }

        private void Seize(GameSession session, C2SPokerRelicsSeize seize)
        {
            Role role = session.Role;
            if (role == null || role.PokerRobTarget == null || role.PokerRobTarget.RoleId != seize.seizeRoleId)
            {
                return;
            }
            Role target = role.PokerRobTarget;
            role.PokerRobTarget = null;
            bool taken = false;
            lock (target)
            {
                StartRelics(target);
                if (seize.result == 1 && Relic(target, seize.pokerRelicId).pokerNum > 0)
                {
                    target.PokerRelics[seize.pokerRelicId]--;
                    taken = true;
                }
                target.PokerRobLog.Add(Log(role, seize.pokerRelicId, 0, seize.result != 1 ? 1 : taken ? 2 : 4));
            }
            lock (role)
            {
                role.PokerRobLog.Add(Log(target, seize.pokerRelicId, 1, seize.result != 1 ? 2 : taken ? 1 : 3));
                if (taken)
                {
                    role.PokerRelics[seize.pokerRelicId] = Relic(role, seize.pokerRelicId).pokerNum + 1;
                    session.Send(NetOpcodes_S2CEnum.S2C_POKER_RELIC_CHANGE, Relic(role, seize.pokerRelicId));
                }
            }
            S2CPokerRelicsSeize resp = new S2CPokerRelicsSeize();
            resp.result = taken ? 1 : 2;
            resp.awards.Add(new PBAward() { type = AwardArea.AwardItem, param1 = seize.pokerRelicId, param2 = taken ? 1 : 0 });
            session.Send(NetOpcodes_S2CEnum.S2C_ROB_RESULT, resp);
        }

        private static PBRelicsSeizeMessage Log(Role other, int relicId, int isAttack, int type)
        {
            PBRelicsSeizeMessage log = new PBRelicsSeizeMessage();
            log.seizeRoleName = other.Name;
            log.seizeRoleLevel = other.Level;
            log.relicId = relicId;
            log.isAttack = isAttack;
            log.type = type;
            log.logTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return log;
        }

        private void SeizeMessage(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CRoleRelicsSeizeMessage resp = new S2CRoleRelicsSeizeMessage();
            lock (role)
            {
                resp.relicsSeizeMessage.AddRange(role.PokerRobLog);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROB_INFO_QUERY_RESULT, resp);
        }
    }
}
