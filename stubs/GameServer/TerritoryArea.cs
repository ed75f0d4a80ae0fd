// A plain stand-in for the game's servers: the gang territory war's cities, their bids and the members' support.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The cities are the GangTower rows, all in the one phase the server's TerritoryState sets
    /// (the client's GangCityState). While bidding, a gang leader bids at least the city's Money and
    /// more than his gang bid before; when ready for battle, a role supports one bidding gang a city.
    /// The roles on the territory screen hear every bid and support. In battle a city's two highest
    /// bidders meet on its field: every member of both gangs stands there (a player from when he
    /// enters), ReadySeconds before the fight (the leader may put a member off it), a countdown, the
    /// fight's FightSeconds; then the gang with more fighters on the field holds the city and each
    /// player there hears his side's result and award.
    /// </summary>
    public class TerritoryArea : RequestArea
    {
        public const int ErrorTerritoryPhase = -101020;
        public const int ErrorBidTooLow = -101021;
        public const int ErrorSupported = -101022;
        public const int ErrorSupportAward = -101023;
        public const int ErrorHolderAward = -101024;

        public const int StateBidding = 0;
        public const int StateReady = 1;
        public const int StateBattle = 2;
        public const int StateOccupied = 3;
        //--- a city battle's phases (the client's ENUM_BATTLE_STATE) and their seconds (the stand-in's choice)
        public const int BattleReady = 1;
        public const int BattleCountDown = 2;
        public const int BattleFight = 3;
        public const int BattleEnd = 4;
        public const int ReadySeconds = 120;
        public const int CountDownSeconds = 10;
        public const int FightSeconds = 300;
        //--- a fighter's lives, and the award item of a won and a lost battle (the client's S2CGangBattleAward types 1, 2)
        public const int Lives = 3;
        public const int AwardWon = 10001;
        public const int AwardLost = 10002;
        //--- the broadcast type of a walk on the field
        public const int FieldWalk = 9;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER] = (s, b) => Enter(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_QUIT] = (s, b) => { lock (State.GangLock) { State.TerritoryViewers.Remove(s.Role); } };
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID] = (s, b) => Bid(s, Serializer.Deserialize<PBGangBattleTerritoryBid>(b));
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT] = (s, b) => Support(s, Serializer.Deserialize<PBGangBattleTerritorySupport>(b));
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_ENTER] = (s, b) => BattleEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_QUIT] = (s, b) => { if (s.Role != null) State.TerritoryLeave(s.Role, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT); };
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIST] = (s, b) => PlayerList(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_KICKOFF_PLAYER] = (s, b) => KickOff(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PVP_START] = (s, b) => PvpStart(s, Serializer.Deserialize<C2SGangBattlePvpStart>(b).roles);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GET_TERRITORY_COUNTDOWN] = (s, b) => Countdown(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_HAVE_SUPPORT_AWARD] = (s, b) => HaveSupportAward(s);
            routes[NetOpcodes_C2SEnum.C2S_GANGTERRITORY_CHECK_SUPPORT_AWARD] = (s, b) => CheckSupportAward(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT_AWARD] = (s, b) => SupportAward(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD] = (s, b) => HolderAward(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_STATE] = (s, b) => { if (s.Role != null) State.TerritoryFighterState(s.Role, Serializer.Deserialize<PBInt>(b).int_value); };
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_DEAD] = (s, b) => { if (s.Role != null) State.TerritoryDuelEnd(s.Role, Serializer.Deserialize<PBLong>(b).long_value); };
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
                    list.territory.Add(City(State, id));
                }
                if (!State.TerritoryViewers.Contains(role))
                {
                    State.TerritoryViewers.Add(role);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_TERRITORY_ENTER, list);
            }
        }

        /// <summary>
        /// The seconds until the war's battle opens, once it has a time.
        /// </summary>
        void Countdown(GameSession session)
        {
            if (State.TerritoryBattleAt > 0)
            {
                PBInt left = new PBInt();
                left.int_value = (int)Math.Max(0, State.TerritoryBattleAt - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                session.Send(NetOpcodes_S2CEnum.S2C_GET_GANG_CITY_TIME_COUNT, left);
            }
        }

        /// <summary>
        /// The city whose battle is over whose award the role's support has not yet taken, or 0.
        /// </summary>
        int SupportedCity(Role role)
        {
            foreach (KeyValuePair<int, Gang> owner in State.TerritoryOwners)
            {
                if (Supports(owner.Key).ContainsKey(role) && !State.TerritorySupportsPaid.Contains(owner.Key + ":" + role.RoleId))
                {
                    return owner.Key;
                }
            }
            return 0;
        }

        void HaveSupportAward(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                int city = SupportedCity(role);
                if (city != 0 && State.TerritoryOwners[city] == Supports(city)[role])
                {
                    session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_HAVE_SUPPORT_AWARD, new PBInt());
                }
            }
        }

        /// <summary>
        /// The gang the role supported, and whether it won the city (then the award may be taken).
        /// </summary>
        void CheckSupportAward(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                int city = SupportedCity(role);
                if (city == 0)
                {
                    Error(session, ErrorSupportAward);
                    return;
                }
                S2CGangBattleSupportResult result = new S2CGangBattleSupportResult();
                result.support_gang_name = Supports(city)[role].Name;
                result.can_award = State.TerritoryOwners[city] == Supports(city)[role] ? 1 : 0;
                session.Send(NetOpcodes_S2CEnum.S2C_CHECK_GANG_SUPPORT_AWARD, result);
            }
        }

        /// <summary>
        /// A won support's award, once: the gold of the Support row of the role's level.
        /// </summary>
        void SupportAward(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                int city = SupportedCity(role);
                if (city == 0 || State.TerritoryOwners[city] != Supports(city)[role])
                {
                    Error(session, ErrorSupportAward);
                    return;
                }
                State.TerritorySupportsPaid.Add(city + ":" + role.RoleId);
                Tables support = Tables.Get("Support");
                foreach (int id in support.Ids)
                {
                    if (role.Level >= support.Int(id, "Levelup") && role.Level <= support.Int(id, "Leveldown"))
                    {
                        BagArea.SetMoney(session, role.Money + support.Int(id, "Win_1_1"));
                        break;
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_SUPPORT_AWARD, new PBInt());
            }
        }

        /// <summary>
        /// A held city's award, once a member of the gang that holds it: its WarDendfit rows of items
        /// (AwardType 1), each ItemID Win of them.
        /// </summary>
        void HolderAward(GameSession session, int city)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                Gang owner;
                if (!State.TerritoryOwners.TryGetValue(city, out owner) || owner != State.GangOf(role) || !State.TerritoryAwardsPaid.Add(city + ":" + role.RoleId))
                {
                    Error(session, ErrorHolderAward);
                    return;
                }
                Tables awards = Tables.Get("WarDendfit");
                foreach (int id in awards.Ids)
                {
                    if (awards.Int(id, "CityID") == city && awards.Int(id, "AwardType") == 1)
                    {
                        BagArea.GiveItem(session, awards.Int(id, "ItemID"), awards.Int(id, "Win"));
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_TERRITORY_GET_AWARD, new PBInt());
            }
        }

        /// <summary>
        /// A city as the territory screen shows it: its phase (held once its battle is over, by the
        /// gang that won it), its bids and each bidder's supporters.
        /// </summary>
        public static S2CGangBattleTerritory City(ServerState state, int id)
        {
            S2CGangBattleTerritory city = new S2CGangBattleTerritory();
            city.territory_id = id;
            Gang owner;
            city.territory_state = state.TerritoryOwners.TryGetValue(id, out owner) ? StateOccupied : state.TerritoryState;
            if (owner != null)
            {
                city.occupant_gang = GangArea.Message(owner);
            }
            city.gangBiddingList = new PBGangBiddingList();
            city.gangSupportList = new PBGangSupportList();
            foreach (KeyValuePair<Gang, int> bid in state.TerritoryBidsOf(id))
            {
                S2CGangBattleBidding row = new S2CGangBattleBidding();
                row.gang = GangArea.Message(bid.Key);
                row.bidding_price = bid.Value;
                city.gangBiddingList.gangBidding.Add(row);
                S2CGangBattleSupport backers = new S2CGangBattleSupport();
                backers.gang = row.gang;
                foreach (KeyValuePair<Role, Gang> s in state.TerritorySupportsOf(id))
                {
                    if (s.Value == bid.Key)
                    {
                        backers.supporter_role_id.Add(s.Key.RoleId);
                    }
                }
                backers.supportNum = backers.supporter_role_id.Count;
                city.gangSupportList.gangSupport.Add(backers);
            }
            return city;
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

        /// <summary>
        /// A member of one of the city's two highest bidders enters its field.
        /// </summary>
        void BattleEnter(GameSession session, int city)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                List<Gang> sides = new List<Gang>(Bids(city).Keys);
                sides.Sort((a, b) => Bids(city)[b].CompareTo(Bids(city)[a]));
                Gang gang = State.GangOf(role);
                if (State.TerritoryState != StateBattle || sides.Count < 2 || sides.IndexOf(gang) < 0 || sides.IndexOf(gang) > 1)
                {
                    Error(session, ErrorTerritoryPhase);
                    return;
                }
                TerritoryBattle battle;
                if (!State.TerritoryBattles.TryGetValue(city, out battle))
                {
                    battle = new TerritoryBattle();
                    battle.City = city;
                    battle.Sides = new[] { sides[0], sides[1] };
                    foreach (Gang side in battle.Sides)
                    {
                        foreach (GangMember member in side.Members)
                        {
                            if (State.SessionOf(member.Role) == null)
                            {
                                battle.Field[member.Role] = Lives;
                            }
                        }
                    }
                    battle.FightAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ReadySeconds;
                    State.TerritoryBattles[city] = battle;
                    battle.Clock = new Timer(o => State.TerritoryTick(battle), null, 1000, 1000);
                }
                if (!battle.Field.ContainsKey(role))
                {
                    battle.Field[role] = Lives;
                    S2CGangBattleEnterNotify notify = new S2CGangBattleEnterNotify();
                    notify.player = State.TerritoryFighter(battle, role);
                    notify.player_count = State.TerritoryCount(battle);
                    State.TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER_NOTIFY, notify, role);
                }
                S2CGangBattle resp = new S2CGangBattle();
                resp.state = battle.Phase;
                resp.fightCountDownTime = Math.Max(0, battle.FightAt - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                resp.fightTime = Math.Max(0, battle.FightAt + FightSeconds - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                S2CGangBattlePlayerCount count = State.TerritoryCount(battle);
                foreach (Gang side in battle.Sides)
                {
                    PBGangBattleParticipant participant = new PBGangBattleParticipant();
                    participant.gang = GangArea.Message(side);
                    foreach (Role fighter in battle.Field.Keys)
                    {
                        if (State.GangOf(fighter) == side)
                        {
                            participant.players.Add(State.TerritoryFighter(battle, fighter));
                        }
                    }
                    PBGangBattlePlayerCount sideCount = count.player_count.Find(c => c.gang_id == side.Id);
                    participant.leftCount = sideCount.left_count;
                    participant.totalCount = sideCount.total_count;
                    resp.participants.Add(participant);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_ENTER, resp);
            }
        }

        /// <summary>
        /// The members of the caller's gang on his field.
        /// </summary>
        void PlayerList(GameSession session)
        {
            lock (State.GangLock)
            {
                TerritoryBattle battle = session.Role == null ? null : State.TerritoryBattleOf(session.Role);
                if (battle == null)
                {
                    return;
                }
                Gang gang = State.GangOf(session.Role);
                S2CGangBattlePlayerList list = new S2CGangBattlePlayerList();
                foreach (Role fighter in battle.Field.Keys)
                {
                    if (State.GangOf(fighter) == gang)
                    {
                        list.player.Add(State.TerritoryFighter(battle, fighter).player);
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PLAYER_LIST, list);
            }
        }

        /// <summary>
        /// The gang's leader puts a member of his gang off the field before the fight.
        /// </summary>
        void KickOff(GameSession session, long roleId)
        {
            lock (State.GangLock)
            {
                TerritoryBattle battle = session.Role == null ? null : State.TerritoryBattleOf(session.Role);
                Gang gang = battle == null ? null : State.GangOf(session.Role);
                Role kicked = battle == null ? null : new List<Role>(battle.Field.Keys).Find(r => r.RoleId == roleId);
                if (kicked == null || kicked == session.Role || State.GangOf(kicked) != gang || gang.Find(session.Role.RoleId).Position != GangArea.PositionLeader || battle.Phase != BattleReady)
                {
                    Error(session, kicked == null || battle.Phase != BattleReady ? ErrorTerritoryPhase : GangArea.ErrorGangPosition);
                    return;
                }
                PBLong off = new PBLong();
                off.long_value = roleId;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_KILL_OFF_PLAYER, off);
                State.TerritoryLeave(kicked, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT);
            }
        }

        /// <summary>
        /// In the fight a fighter who comes near an enemy with lives left duels him (a PvP battle).
        /// </summary>
        void PvpStart(GameSession session, List<long> roles)
        {
            lock (State.GangLock)
            {
                Role role = session.Role;
                TerritoryBattle battle = role == null ? null : State.TerritoryBattleOf(role);
                Role enemy = battle == null || roles.Count == 0 ? null : new List<Role>(battle.Field.Keys).Find(r => r.RoleId == roles[0]);
                if (enemy == null || battle.Phase != BattleFight || State.GangOf(enemy) == State.GangOf(role) || battle.Field[role] <= 0 || battle.Field[enemy] <= 0
                    || battle.Duels.ContainsKey(role) || battle.Duels.ContainsKey(enemy))
                {
                    Error(session, ErrorTerritoryPhase);
                    return;
                }
                battle.Duels[role] = enemy;
                battle.Duels[enemy] = role;
                S2CRoomPlayers players = new S2CRoomPlayers();
                foreach (Role fighter in new[] { role, enemy })
                {
                    PBRoomPlayer player = new PBRoomPlayer();
                    player.player = State.TerritoryFighter(battle, fighter).player;
                    player.player.battle_group = fighter == role ? 1 : 2;
                    player.seat = fighter == role ? 0 : 1;
                    players.players.Add(player);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_START, players);
                State.SendTo(enemy, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_START, players);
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
            return State.TerritoryBidsOf(city);
        }

        Dictionary<Role, Gang> Supports(int city)
        {
            return State.TerritorySupportsOf(city);
        }
    }

    public class TerritoryBattle
    {
        public int City;
        public Gang[] Sides;
        //--- fighter -> lives left
        public Dictionary<Role, int> Field = new Dictionary<Role, int>();
        public int Phase = TerritoryArea.BattleReady;
        public long FightAt;
        public Timer Clock;
        //--- fighter -> the one he duels
        public Dictionary<Role, Role> Duels = new Dictionary<Role, Role>();
        public Dictionary<Role, int> Kills = new Dictionary<Role, int>();
        public Dictionary<Role, PBVector3> Positions = new Dictionary<Role, PBVector3>();
        //--- fighter -> the state his client reports (the client's ENUM_PLAYER_STATE)
        public Dictionary<Role, int> States = new Dictionary<Role, int>();
    }

    public partial class ServerState
    {
        public Dictionary<int, TerritoryBattle> TerritoryBattles = new Dictionary<int, TerritoryBattle>();

        public Dictionary<Gang, int> TerritoryBidsOf(int city)
        {
            Dictionary<Gang, int> bids;
            if (!TerritoryBids.TryGetValue(city, out bids))
            {
                TerritoryBids[city] = bids = new Dictionary<Gang, int>();
            }
            return bids;
        }

        public Dictionary<Role, Gang> TerritorySupportsOf(int city)
        {
            Dictionary<Role, Gang> supports;
            if (!TerritorySupports.TryGetValue(city, out supports))
            {
                TerritorySupports[city] = supports = new Dictionary<Role, Gang>();
            }
            return supports;
        }

        /// <summary>
        /// The war's battle opens: the roles on the territory screen see each city change.
        /// </summary>
        public void TerritoryOpenBattle()
        {
            TerritoryPhase(TerritoryArea.StateBattle);
        }

        /// <summary>
        /// The war goes on to the phase: the roles on the territory screen see each city change.
        /// </summary>
        public void TerritoryPhase(int phase)
        {
            lock (GangLock)
            {
                TerritoryState = phase;
                foreach (int city in Tables.Get("GangTower").Ids)
                {
                    foreach (Role viewer in TerritoryViewers.ToArray())
                    {
                        SendTo(viewer, NetOpcodes_S2CEnum.S2C_GANG_TERRITORY_CHANGE, TerritoryArea.City(this, city));
                    }
                }
            }
        }

        /// <summary>
        /// The other gangs bid each city's Money they may, and the war's battle opens after the seconds.
        /// </summary>
        public void TerritoryBattleIn(int seconds)
        {
            if (seconds <= 0)
            {
                return;
            }
            Tables towers = Tables.Get("GangTower");
            foreach (Gang gang in Gangs)
            {
                foreach (int city in towers.Ids)
                {
                    if (gang.Level >= towers.Int(city, "UnLockLevel"))
                    {
                        TerritoryBidsOf(city)[gang] = towers.Int(city, "Money");
                    }
                }
            }
            TerritoryBattleAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
            m_TerritoryClock = new Timer(o => TerritoryOpenBattle(), null, seconds * 1000, Timeout.Infinite);
        }

        private Timer m_TerritoryClock;

        /// <summary>
        /// The war's bidding closes after the seconds: it is ready for battle, when a role supports a bidding gang.
        /// </summary>
        public void TerritoryReadyIn(int seconds)
        {
            if (seconds > 0)
            {
                m_TerritoryReadyClock = new Timer(o => TerritoryPhase(TerritoryArea.StateReady), null, seconds * 1000, Timeout.Infinite);
            }
        }

        private Timer m_TerritoryReadyClock;

        public TerritoryBattle TerritoryBattleOf(Role role)
        {
            foreach (TerritoryBattle battle in TerritoryBattles.Values)
            {
                if (battle.Field.ContainsKey(role))
                {
                    return battle;
                }
            }
            return null;
        }

        public PBGangBattlePlayer TerritoryFighter(TerritoryBattle battle, Role role)
        {
            PBGangBattlePlayer fighter = new PBGangBattlePlayer();
            fighter.player = CityArea.Attr(role);
            fighter.player.battleAttr = new PlayerBattleAttr();
            fighter.player.gang_id = GangOf(role).Id;
            fighter.player.cityPosition = new PBVector3();
            fighter.left_count = battle.Field[role];
            fighter.total_count = TerritoryArea.Lives;
            //--- the life the field shows is the lives left
            fighter.life = battle.Field[role];
            int kills;
            battle.Kills.TryGetValue(role, out kills);
            fighter.kill_count = kills;
            int state;
            battle.States.TryGetValue(role, out state);
            fighter.player.state = state;
            PBVector3 position;
            if (battle.Positions.TryGetValue(role, out position))
            {
                fighter.player.cityPosition = position;
            }
            return fighter;
        }

        /// <summary>
        /// A walk on the field: the others see the fighter go there.
        /// </summary>
        public void TerritoryWalk(Role role, S2CGangBattleMoveNotify walk)
        {
            lock (GangLock)
            {
                TerritoryBattle battle = TerritoryBattleOf(role);
                if (battle != null)
                {
                    battle.Positions[role] = walk.position;
                    walk.role_id = role.RoleId;
                    TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_MOVE_NOTIFY, walk, role);
                }
            }
        }

        /// <summary>
        /// A fighter's state (a duel, its end, his protection over): the others see it.
        /// </summary>
        public void TerritoryFighterState(Role role, int state)
        {
            lock (GangLock)
            {
                TerritoryBattle battle = TerritoryBattleOf(role);
                if (battle != null)
                {
                    battle.States[role] = state;
                    TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_STATE, TerritoryFighter(battle, role).player, role);
                }
            }
        }

        /// <summary>
        /// A duel's scene is loaded: its fight begins.
        /// </summary>
        public void TerritoryDuelLoaded(Role role)
        {
            lock (GangLock)
            {
                TerritoryBattle battle = TerritoryBattleOf(role);
                if (battle != null && battle.Duels.ContainsKey(role))
                {
                    PBInt seconds = new PBInt();
                    seconds.int_value = PvpArea.FightSeconds;
                    SendTo(role, NetOpcodes_S2CEnum.S2C_PVP_GAME_LOADED, seconds);
                }
            }
        }

        /// <summary>
        /// The one who fell in a duel loses a life, the other counts a kill; both hear the duel's end.
        /// </summary>
        public void TerritoryDuelEnd(Role role, long deadId)
        {
            lock (GangLock)
            {
                TerritoryBattle battle = TerritoryBattleOf(role);
                Role other;
                if (battle == null || !battle.Duels.TryGetValue(role, out other) || (deadId != role.RoleId && deadId != other.RoleId))
                {
                    return;
                }
                Role dead = deadId == role.RoleId ? role : other;
                Role winner = dead == role ? other : role;
                battle.Duels.Remove(role);
                battle.Duels.Remove(other);
                battle.Field[dead] = Math.Max(0, battle.Field[dead] - 1);
                int kills;
                battle.Kills.TryGetValue(winner, out kills);
                battle.Kills[winner] = kills + 1;
                S2CGangBattlePvpEnd end = new S2CGangBattlePvpEnd();
                end.win_player.Add(TerritoryFighter(battle, winner));
                end.lose_player.Add(TerritoryFighter(battle, dead));
                end.player_count = TerritoryCount(battle);
                TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_PVP_END, end);
            }
        }

        public S2CGangBattlePlayerCount TerritoryCount(TerritoryBattle battle)
        {
            S2CGangBattlePlayerCount count = new S2CGangBattlePlayerCount();
            foreach (Gang side in battle.Sides)
            {
                PBGangBattlePlayerCount sideCount = new PBGangBattlePlayerCount();
                sideCount.gang_id = side.Id;
                foreach (KeyValuePair<Role, int> fighter in battle.Field)
                {
                    if (GangOf(fighter.Key) == side)
                    {
                        sideCount.total_count++;
                        sideCount.left_count += fighter.Value > 0 ? 1 : 0;
                    }
                }
                count.player_count.Add(sideCount);
            }
            return count;
        }

        public void TerritoryTell<T>(TerritoryBattle battle, int msgID, T msg, Role but = null)
        {
            foreach (Role fighter in new List<Role>(battle.Field.Keys))
            {
                if (fighter != but)
                {
                    SendTo(fighter, msgID, msg);
                }
            }
        }

        /// <summary>
        /// The fighter leaves the field (or its end): he hears the word (a quit, or the leader's putting
        /// off), the others see him go.
        /// </summary>
        public void TerritoryLeave(Role role, int word)
        {
            lock (GangLock)
            {
                TerritoryBattle battle = TerritoryBattleOf(role);
                SendTo(role, word, new PBInt());
                if (battle == null)
                {
                    return;
                }
                S2CGangBattleQuitNotify notify = new S2CGangBattleQuitNotify();
                notify.player = TerritoryFighter(battle, role).player;
                battle.Field.Remove(role);
                notify.player_count = TerritoryCount(battle);
                TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_QUIT_NOTIFY, notify);
            }
        }

        /// <summary>
        /// Each second: the countdown, the fight, and at its end the result.
        /// </summary>
        public void TerritoryTick(TerritoryBattle battle)
        {
            lock (GangLock)
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                PBInt left = new PBInt();
                if (battle.Phase == TerritoryArea.BattleReady && now >= battle.FightAt - TerritoryArea.CountDownSeconds)
                {
                    battle.Phase = TerritoryArea.BattleCountDown;
                    left.int_value = (int)Math.Max(0, battle.FightAt - now);
                    TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT_COUNT_DOWN, left);
                }
                else if (battle.Phase == TerritoryArea.BattleCountDown && now >= battle.FightAt)
                {
                    battle.Phase = TerritoryArea.BattleFight;
                    left.int_value = (int)Math.Max(0, battle.FightAt + TerritoryArea.FightSeconds - now);
                    TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_FIGHT, left);
                }
                else if (battle.Phase == TerritoryArea.BattleFight && now >= battle.FightAt + TerritoryArea.FightSeconds)
                {
                    TerritoryEnd(battle);
                }
            }
        }

        void TerritoryEnd(TerritoryBattle battle)
        {
            battle.Phase = TerritoryArea.BattleEnd;
            battle.Clock.Dispose();
            TerritoryBattles.Remove(battle.City);
            S2CGangBattlePlayerCount count = TerritoryCount(battle);
            Gang winner = count.player_count[1].left_count > count.player_count[0].left_count ? battle.Sides[1] : battle.Sides[0];
            TerritoryOwners[battle.City] = winner;
            TerritoryTell(battle, NetOpcodes_S2CEnum.S2C_GANG_BATTLE_END, new PBInt());
            foreach (Role fighter in new List<Role>(battle.Field.Keys))
            {
                bool won = GangOf(fighter) == winner;
                S2CGangBattleAward award = new S2CGangBattleAward();
                award.awardType = won ? 1 : 2;
                PBAward item = new PBAward();
                item.type = AwardArea.AwardItem;
                item.param1 = won ? TerritoryArea.AwardWon : TerritoryArea.AwardLost;
                item.param2 = 1;
                award.award.Add(item);
                GameSession session = SessionOf(fighter);
                if (session != null)
                {
                    BagArea.GiveItem(session, (int)item.param1, item.param2);
                    session.Send(NetOpcodes_S2CEnum.S2C_GANG_BATTLE_AWARD, award);
                }
            }
        }
        //--- the phase of every city (the client's GangCityState)
        public int TerritoryState = TerritoryArea.StateBidding;
        //--- when the war's battle opens (Unix seconds; 0: no time set)
        public long TerritoryBattleAt;
        public List<Role> TerritoryViewers = new List<Role>();
        //--- city -> gang -> its bid
        public Dictionary<int, Dictionary<Gang, int>> TerritoryBids = new Dictionary<int, Dictionary<Gang, int>>();
        //--- city -> supporter -> the gang supported
        public Dictionary<int, Dictionary<Role, Gang>> TerritorySupports = new Dictionary<int, Dictionary<Role, Gang>>();
        //--- city -> the gang that won its battle
        public Dictionary<int, Gang> TerritoryOwners = new Dictionary<int, Gang>();
        //--- "city:role id" of the supports whose award is taken
        public HashSet<string> TerritorySupportsPaid = new HashSet<string>();
        //--- "city:role id" of the holders whose city award is taken
        public HashSet<string> TerritoryAwardsPaid = new HashSet<string>();
    }
}
