// A plain stand-in for the game's servers: the gang territory war's cities, their bids and the members' support.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The cities are the GangTower rows, all in the one phase the server's TerritoryState sets
    /// (the client's GangCityState). While bidding, a gang leader bids at least the city's Money and
    /// more than his gang bid before; when ready for battle, a role supports one bidding gang a city.
    /// The roles on the territory screen hear every bid and support.
    /// </summary>
    public class TerritoryArea : RequestArea
    {
        public const int ErrorTerritoryPhase = -101020;
        public const int ErrorBidTooLow = -101021;
        public const int ErrorSupported = -101022;

        public const int StateBidding = 0;
        public const int StateReady = 1;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER] = (s, b) => Enter(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_QUIT] = (s, b) => { lock (State.GangLock) { State.TerritoryViewers.Remove(s.Role); } };
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID] = (s, b) => Bid(s, Serializer.Deserialize<PBGangBattleTerritoryBid>(b));
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT] = (s, b) => Support(s, Serializer.Deserialize<PBGangBattleTerritorySupport>(b));
        }

        void Enter(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                State.SetOnline(role, session);
                Gang gang = State.GangOf(role);
                S2CGangBattleTerritoryList list = new S2CGangBattleTerritoryList();
                if (gang != null)
                {
                    list.gang = GangArea.Message(gang);
                    list.gang_id = gang.Id;
                    list.isGangAdmin = gang.Find(role.RoleId).Position == GangArea.PositionLeader ? 1 : 0;
                }
                foreach (int id in Tables.Get("GangTower").Ids)
                {
                    S2CGangBattleTerritory city = new S2CGangBattleTerritory();
                    city.territory_id = id;
                    city.territory_state = State.TerritoryState;
                    city.gangBiddingList = new PBGangBiddingList();
                    city.gangSupportList = new PBGangSupportList();
                    foreach (KeyValuePair<Gang, int> bid in Bids(id))
                    {
                        S2CGangBattleBidding row = new S2CGangBattleBidding();
                        row.gang = GangArea.Message(bid.Key);
                        row.bidding_price = bid.Value;
                        city.gangBiddingList.gangBidding.Add(row);
                        S2CGangBattleSupport backers = new S2CGangBattleSupport();
                        backers.gang = row.gang;
                        foreach (KeyValuePair<Role, Gang> s in Supports(id))
                        {
                            if (s.Value == bid.Key)
                            {
                                backers.supporter_role_id.Add(s.Key.RoleId);
                            }
                        }
                        backers.supportNum = backers.supporter_role_id.Count;
                        city.gangSupportList.gangSupport.Add(backers);
                    }
                    list.territory.Add(city);
                }
                if (!State.TerritoryViewers.Contains(role))
                {
                    State.TerritoryViewers.Add(role);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_TERRITORY_ENTER, list);
            }
        }

        void Bid(GameSession session, PBGangBattleTerritoryBid req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                Gang gang = State.GangOf(role);
                Tables towers = Tables.Get("GangTower");
                int before;
                if (gang == null || gang.Find(role.RoleId).Position != GangArea.PositionLeader)
                {
                    Error(session, gang == null ? GangArea.ErrorNoGang : GangArea.ErrorGangPosition);
                }
                else if (State.TerritoryState != StateBidding || !towers.Has(req.territory_id) || gang.Level < towers.Int(req.territory_id, "UnLockLevel"))
                {
                    Error(session, ErrorTerritoryPhase);
                }
                else if (req.bidding_price < towers.Int(req.territory_id, "Money") || (Bids(req.territory_id).TryGetValue(gang, out before) && req.bidding_price <= before))
                {
                    Error(session, ErrorBidTooLow);
                }
                else
                {
                    Bids(req.territory_id)[gang] = req.bidding_price;
                    PBGangBattleTerritoryBid bid = new PBGangBattleTerritoryBid();
                    bid.territory_id = req.territory_id;
                    bid.bidding_price = req.bidding_price;
                    bid.gang_id = gang.Id;
                    bid.gang = GangArea.Message(gang);
                    Tell(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_BID, bid);
                }
            }
        }

        void Support(GameSession session, PBGangBattleTerritorySupport req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                Gang backed = State.FindGang(req.gang_id);
                if (State.TerritoryState != StateReady || backed == null || !Bids(req.territory_id).ContainsKey(backed))
                {
                    Error(session, ErrorTerritoryPhase);
                }
                else if (Supports(req.territory_id).ContainsKey(role))
                {
                    Error(session, ErrorSupported);
                }
                else
                {
                    Supports(req.territory_id)[role] = backed;
                    PBGangBattleTerritorySupport support = new PBGangBattleTerritorySupport();
                    support.territory_id = req.territory_id;
                    support.gang_id = backed.Id;
                    support.gang = GangArea.Message(backed);
                    support.supporter_role_id = role.RoleId;
                    Tell(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_SUPPORT, support);
                }
            }
        }

        void Tell<T>(int msgID, T msg)
        {
            foreach (Role viewer in State.TerritoryViewers.ToArray())
            {
                State.SendTo(viewer, msgID, msg);
            }
        }

        Dictionary<Gang, int> Bids(int city)
        {
            Dictionary<Gang, int> bids;
            if (!State.TerritoryBids.TryGetValue(city, out bids))
            {
                State.TerritoryBids[city] = bids = new Dictionary<Gang, int>();
            }
            return bids;
        }

        Dictionary<Role, Gang> Supports(int city)
        {
            Dictionary<Role, Gang> supports;
            if (!State.TerritorySupports.TryGetValue(city, out supports))
            {
                State.TerritorySupports[city] = supports = new Dictionary<Role, Gang>();
            }
            return supports;
        }
    }

    public partial class ServerState
    {
        //--- the phase of every city (the client's GangCityState)
        public int TerritoryState = TerritoryArea.StateBidding;
        public List<Role> TerritoryViewers = new List<Role>();
        //--- city -> gang -> its bid
        public Dictionary<int, Dictionary<Gang, int>> TerritoryBids = new Dictionary<int, Dictionary<Gang, int>>();
        //--- city -> supporter -> the gang supported
        public Dictionary<int, Dictionary<Role, Gang>> TerritorySupports = new Dictionary<int, Dictionary<Role, Gang>>();
    }
}
