// A plain stand-in for the game's servers: the arena against copies of other players, the PvP rooms, and the queue of the matched PvP mode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The arena keeps one ranking: a role takes the last place when it first opens the arena and
    /// is shown the roles ranked just above it as opponents. The matched mode keeps a queue a role
    /// waits in once at most.
    /// </summary>
    public class PvpArea : RequestArea
    {
        public const int ErrorInQueue = -102001;
        public const int ErrorNotInQueue = -102002;
        public const int ErrorInRoom = -102003;
        public const int ErrorRoomFull = -102004;
        public const int ErrorNoRoom = -102005;
        public const int ErrorNoHonor = -102006;
        public const int ErrorSoldOut = -102007;
        public const int ErrorNoArenaFights = -102008;
        public const int ErrorNotAbove = -102009;
        public const int ErrorNoArenaBuys = -102010;
        public const int ErrorNoSevenEntries = -102011;
        public const int ErrorNoQuickAward = -102012;
        public const int ErrorNoSevenBuys = -102013;

        //--- seconds a stock of the honor shop lasts
        public const int HonorShopSeconds = 2 * 3600;
        public const int FlushByTime = 1;

        //--- rooms a page of the room list
        public const int RoomsAPage = 8;

        //--- opponents shown above the role's place
        public const int Opponents = 3;
        //--- 7v7 entries free a day
        public const int SevenFreeEntries = 3;
        //--- a quick battle's state (the client's SEVENVSSEVEN_MATCHER) and the award kind its rows give
        public const int QuickFighting = 1;
        public const int QuickAward = 2;
        public const int AwardHonour = 4;
        //--- the GameScene row of the rooms' fights
        public const int RoomSceneId = 9002;
        //--- seconds of a room's fight
        public const int FightSeconds = 180;
        //--- arena fights a day
        public const int ArenaFights = 5;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ARENA_OPEN] = (s, b) => ArenaOpen(s);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_RECORD] = (s, b) => ArenaRecord(s);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_GET_RANK] = (s, b) => ArenaRank(s);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_START] = (s, b) => ArenaStart(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_END] = (s, b) => ArenaEnd(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_ADD_DAYCOUNT] = (s, b) => ArenaBuy(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_LIST] = (s, b) => RoomList(s, Serializer.Deserialize<C2SRoomList>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM] = (s, b) => OpenRoom(s, Serializer.Deserialize<C2SPvpOpenRoom>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM] = (s, b) => EnterRoom(s, Serializer.Deserialize<C2SEnterRoom>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOM_FAST_ENTER_ROOM] = (s, b) => FastEnter(s, Serializer.Deserialize<C2SRoomFastEnter>(b).room_type);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY] = (s, b) => Ready(s, true, NetOpcodes_S2CEnum.S2C_PVP_PLAYER_READYED);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_UNREADY] = (s, b) => Ready(s, false, NetOpcodes_S2CEnum.S2C_PVP_PLAYER_UNREADYED);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_OUT_ROOM] = (s, b) => OutRoom(s);
            //--- a ready player (and one leaving a room's fight) quits
            routes[NetOpcodes_C2SEnum.C2S_ROOM_QUIT] = (s, b) => OutRoom(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_KICK_ROLE] = (s, b) => Kick(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_START_GAME] = (s, b) => StartGame(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_MOVE_SEAT] = (s, b) => MoveSeat(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD] = (s, b) => GameLoad(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_TIMEUP_SUMMARY] = (s, b) => TimeUpSummary(s, Serializer.Deserialize<C2SBattleInfo>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH] = (s, b) => EnterQueue(s, PvpQueue.Zszz, NetOpcodes_S2CEnum.S2C_ENTER_PVP_ZSZZ);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_QUIT_MATCH] = (s, b) => QuitQueue(s, PvpQueue.Zszz, NetOpcodes_S2CEnum.S2C_QUIT_PVP_ZSZZ);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_ENTER] = (s, b) => EnterQueue(s, PvpQueue.Seven, NetOpcodes_S2CEnum.S2C_PVP_SEVEN_PK_ENTER);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUIT] = (s, b) => QuitQueue(s, PvpQueue.Seven, NetOpcodes_S2CEnum.S2C_PVP_SEVEN_PK_QUIT);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUICK_MATCHER_QUERY] = (s, b) => SevenQuick(s, NetOpcodes_S2CEnum.S2C_PVP_SEVEN_QUICK_ENTER);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUICK_START] = (s, b) => SevenQuickStart(s);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_TAKE_AWARD] = (s, b) => SevenQuickAward(s);
            routes[NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_ADD_DAYCOUNT] = (s, b) => SevenBuy(s);
            //--- a fighter's damage record goes to the other fighter it names, whose client shows it
            routes[NetOpcodes_C2SEnum.C2S_DAMAGE_RECORD] = (s, b) => DamageRecord(Serializer.Deserialize<PBDamageRecord>(b));
            routes[NetOpcodes_C2SEnum.C2S_HONOR_SHOP_DATA_GET] = (s, b) => HonorShop(s);
            routes[NetOpcodes_C2SEnum.C2S_HONOR_SHOP_FLUSH] = (s, b) => HonorShopFlush(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_HONOR_SHOP_CHARGE] = (s, b) => HonorShopBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (State.PvpLock)
            {
                if (role.Honor < 0)
                {
                    role.Honor = State.NewRoleHonor;
                }
                data.role_attr.honor = role.Honor;
            }
            data.arena_count = ArenaFights - role.ArenaFought;
            AddDayCount(data, DayCountEnum.DC_ARENA, ArenaFights - role.ArenaFought);
            AddDayCount(data, DayCountEnum.DC_ARENA_COUNT_BUY, role.ArenaBought);
            //--- 7v7: the stand-in starts no battle, so only a quick battle spends a free entry
            AddDayCount(data, DayCountEnum.SEVEN_VS_SEVEN, SevenFreeEntries - role.SevenSpent);
            AddDayCount(data, DayCountEnum.BUY_TIME_7VS7, role.SevenBought);
            data.dataFor7vs7 = new PB7vs7Data();
        }

        public static PlayerAttr Attr(Role role)
        {
            PlayerAttr attr = new PlayerAttr();
            attr.role_id = role.RoleId;
            attr.name = role.Name;
            attr.level = role.Level;
            attr.occupation = role.Occupation;
            attr.pvp_win = role.PvpInfo.win_count;
            attr.pvp_lose = role.PvpInfo.lose_count;
            attr.battleAttr = new PlayerBattleAttr() { level = role.Level };
            return attr;
        }

        /// <summary>
        /// The role's place (from 1) and the roles just above it, the role itself among them.
        /// </summary>
        void ArenaOpen(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CArenaOpened resp = new S2CArenaOpened();
            lock (State.PvpLock)
            {
                if (!State.ArenaRanking.Contains(role))
                {
                    State.ArenaRanking.Add(role);
                }
                int place = State.ArenaRanking.IndexOf(role);
                for (int i = Math.Max(0, place - Opponents); i <= place; i++)
                {
                    PBArenaPlayer player = new PBArenaPlayer();
                    player.order = i + 1;
                    player.player = Attr(State.ArenaRanking[i]);
                    resp.adversarys.Add(player);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_OPENED, resp);
        }

        void ArenaRecord(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CArenaRecord resp = new S2CArenaRecord();
            lock (State.PvpLock)
            {
                resp.arenaRecords.AddRange(role.ArenaRecords);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_RECORD, resp);
        }

        /// <summary>
        /// The role's place in the arena (from 1), taking the last place the first time.
        /// </summary>
        void ArenaRank(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            PBInt place = new PBInt();
            lock (State.PvpLock)
            {
                if (!State.ArenaRanking.Contains(role))
                {
                    State.ArenaRanking.Add(role);
                }
                place.int_value = State.ArenaRanking.IndexOf(role) + 1;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GET_PVAI_RANK, place);
        }

        /// <summary>
        /// A fight against the copy of a role ranked above, while the day's fights last.
        /// </summary>
        void ArenaStart(GameSession session, long opponentId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CPlayerAttrs resp = new S2CPlayerAttrs();
            lock (State.PvpLock)
            {
                int place = State.ArenaRanking.IndexOf(role);
                int above = State.ArenaRanking.FindIndex(r => r.RoleId == opponentId);
                if (role.ArenaFought >= ArenaFights)
                {
                    Error(session, ErrorNoArenaFights);
                    return;
                }
                if (above < 0 || place < 0 || above >= place)
                {
                    Error(session, ErrorNotAbove);
                    return;
                }
                role.ArenaOpponent = State.ArenaRanking[above];
                resp.player_attrs.Add(Attr(role.ArenaOpponent));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_STARTED, resp);
        }

        /// <summary>
        /// The fight's end spends a fight; a win takes the opponent's place, who moves one down.
        /// </summary>
        void ArenaEnd(GameSession session, int result)
        {
            Role role = session.Role;
            if (role == null || role.ArenaOpponent == null)
            {
                return;
            }
            S2CArenaEnded resp = new S2CArenaEnded();
            lock (State.PvpLock)
            {
                Role opponent = role.ArenaOpponent;
                role.ArenaOpponent = null;
                role.ArenaFought++;
                resp.adversary = opponent.Name;
                resp.before_order = State.ArenaRanking.IndexOf(role) + 1;
                resp.result = result == 1 ? 1 : 2;
                if (result == 1)
                {
                    State.ArenaRanking.Remove(role);
                    State.ArenaRanking.Insert(State.ArenaRanking.IndexOf(opponent), role);
                }
                resp.order = State.ArenaRanking.IndexOf(role) + 1;
                PBArenaRecord record = new PBArenaRecord();
                record.adversary = resp.adversary;
                record.before_order = resp.before_order;
                record.order = resp.order;
                record.type = resp.result;
                role.ArenaRecords.Add(record);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_ENDED, resp);
            PBInt left = new PBInt();
            left.int_value = ArenaFights - role.ArenaFought;
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_COUNT, left);
            DayCount(session, DayCountEnum.DC_ARENA, left.int_value);
            // the fights fought, the daily award's condition
            session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, new PBCount() { id = AwardArea.CountArenaFights, count = role.ArenaFought });
        }

        /// <summary>
        /// A fight more, as many a day as the role's Vip row's Pvp, at the client's price (GameConfig
        /// 76, 77 more each three buys, at most 129).
        /// </summary>
        void ArenaBuy(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            int cost = SteppedPrice(76, role.ArenaBought, 3, 77, 129);
            if (role.ArenaBought >= Tables.Get("Vip").Int(role.VipLevel, "Pvp"))
            {
                Error(session, ErrorNoArenaBuys);
                return;
            }
            if (role.Diamond < cost)
            {
                Error(session, BagArea.ErrorNoDiamond);
                return;
            }
            role.Diamond -= cost;
            role.ArenaBought++;
            role.ArenaFought--;
            BagArea.SendBalance(session);
            DayCount(session, DayCountEnum.DC_ARENA_COUNT_BUY, role.ArenaBought);
            PBInt left = new PBInt();
            left.int_value = ArenaFights - role.ArenaFought;
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_COUNT, left);
            DayCount(session, DayCountEnum.DC_ARENA, left.int_value);
        }

        //--- K02: the rooms

        /// <summary>
        /// A page (from 0) of the open rooms of that kind, newest first.
        /// </summary>
        void RoomList(GameSession session, C2SRoomList req)
        {
            S2CRoomList resp = new S2CRoomList();
            resp.index = req.index;
            resp.room_type = req.room_type;
            lock (State.PvpLock)
            {
                List<PvpRoom> rooms = State.Rooms.FindAll(r => r.RoomType == req.room_type);
                rooms.Reverse();
                for (int i = req.index * RoomsAPage; i >= 0 && i < rooms.Count && i < (req.index + 1) * RoomsAPage; i++)
                {
                    resp.rooms.Add(rooms[i].Message());
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_PVP_ROOM_LIST, resp);
        }

        /// <summary>
        /// The opener is the room's master in seat 0; a room of pvp_type N seats N a side.
        /// </summary>
        void OpenRoom(GameSession session, C2SPvpOpenRoom req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                if (State.RoomOf(role) != null)
                {
                    GangArea.Error(session, ErrorInRoom);
                    return;
                }
                PvpRoom room = new PvpRoom();
                room.Id = ++State.LastRoomId;
                room.Name = req.room_name ?? string.Empty;
                room.Level = req.level;
                room.RoomType = req.room_type;
                room.Size = Math.Max(1, req.pvp_type) * 2;
                room.Players.Add(new PvpRoomSeat(role, 0));
                State.Rooms.Add(room);
                PBInt created = new PBInt();
                created.int_value = room.Id;
                session.Send(NetOpcodes_S2CEnum.S2C_PVP_ROOM_OPENED, created);
                // another player not playing now (one of the other roles) takes the next seat, ready
                Role waiting = State.Roles().Find(r => r != role && State.SessionOf(r) == null && State.RoomOf(r) == null);
                if (waiting != null && room.Size > 1)
                {
                    room.Players.Add(new PvpRoomSeat(waiting, 1) { Ready = true });
                }
                SendPlayers(room);
            }
        }

        /// <summary>
        /// The first room of the type with a free seat, in the first free seat.
        /// </summary>
        void FastEnter(GameSession session, int roomType)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                if (State.RoomOf(role) != null)
                {
                    GangArea.Error(session, ErrorInRoom);
                    return;
                }
                PvpRoom room = State.Rooms.Find(r => r.RoomType == roomType && r.Players.Count < r.Size);
                if (room == null)
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                int seat = 0;
                while (room.Players.Exists(p => p.Seat == seat))
                {
                    seat++;
                }
                room.Players.Add(new PvpRoomSeat(role, seat));
                S2CRoomFastEntered resp = new S2CRoomFastEntered();
                resp.room = room.Message();
                resp.players.AddRange(Seats(room));
                session.Send(NetOpcodes_S2CEnum.S2C_PVP_ROOM_FAST_ENTERED, resp);
                SendPlayers(room);
            }
        }

        void EnterRoom(GameSession session, C2SEnterRoom req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                PvpRoom room = State.Rooms.Find(r => r.Id == req.room_id);
                if (room == null)
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                if (State.RoomOf(role) != null)
                {
                    GangArea.Error(session, ErrorInRoom);
                    return;
                }
                int seat = 0;
                while (room.Players.Exists(p => p.Seat == seat))
                {
                    seat++;
                }
                if (seat >= room.Size)
                {
                    GangArea.Error(session, ErrorRoomFull);
                    return;
                }
                room.Players.Add(new PvpRoomSeat(role, seat));
                SendPlayers(room);
            }
        }

        void Ready(GameSession session, bool ready, int answer)
        {
            Role role = session.Role;
            PvpRoom room;
            lock (State.PvpLock)
            {
                room = role == null ? null : State.RoomOf(role);
                if (room == null)
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                room.Players.Find(p => p.Role == role).Ready = ready;
                PBLong resp = new PBLong();
                resp.long_value = role.RoleId;
                State.SendToRoom(room.Players, answer, resp);
            }
        }

        /// <summary>
        /// The one who leaves and those who stay hear who left and who is master now (the next in
        /// the room); an empty room closes.
        /// </summary>
        void OutRoom(GameSession session)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null)
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                room.Players.RemoveAll(p => p.Role == role);
                if (room.Players.Count == 0)
                {
                    State.Rooms.Remove(room);
                }
                S2CRoomOuted resp = new S2CRoomOuted();
                resp.role_id = role.RoleId;
                resp.master_id = room.Players.Count == 0 ? 0 : room.Players[0].Role.RoleId;
                session.Send(NetOpcodes_S2CEnum.S2C_PVP_ROOM_OUTED, resp);
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_ROOM_OUTED, resp);
            }
        }

        /// <summary>
        /// The master puts another player out of the room; all of them hear it.
        /// </summary>
        void Kick(GameSession session, long roleId)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null || room.Players[0].Role != role || roleId == role.RoleId || !room.Players.Exists(p => p.Role.RoleId == roleId))
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                PBLong resp = new PBLong();
                resp.long_value = roleId;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_ROOM_KICK_ROLE, resp);
                room.Players.RemoveAll(p => p.Role.RoleId == roleId);
            }
        }

        /// <summary>
        /// A player moves to a free seat of the room; all of them hear it.
        /// </summary>
        void MoveSeat(GameSession session, int seat)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null || seat < 0 || seat >= room.Size || room.Players.Exists(p => p.Seat == seat))
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                room.Players.Find(p => p.Role == role).Seat = seat;
                S2CSeatMoved resp = new S2CSeatMoved();
                resp.player = role.RoleId;
                resp.seat = seat;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_ROOM_SEAT_MOVED, resp);
            }
        }

        /// <summary>
        /// The master starts a full room whose others are ready: each player loads the PvP map; a
        /// player with no client (one of the other roles) counts as loaded.
        /// </summary>
        void StartGame(GameSession session)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null || room.Players[0].Role != role || room.Players.Count < room.Size
                    || room.Players.Exists(p => p.Role != role && !p.Ready))
                {
                    GangArea.Error(session, ErrorNoRoom);
                    return;
                }
                room.Loading = new List<Role>(room.Players.ConvertAll(p => p.Role).FindAll(r => State.SessionOf(r) != null));
                PBInt scene = new PBInt();
                scene.int_value = RoomSceneId;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_PRACTICE_STARTED, scene);
            }
        }

        /// <summary>
        /// Once all the room's clients have loaded the map, the fight begins for its seconds.
        /// </summary>
        void GameLoad(GameSession session)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null || room.Loading == null)
                {
                    //--- else a gang battle's scene, or a territory duel's
                    if (role != null)
                    {
                        State.GvgLoaded(role);
                        State.TerritoryDuelLoaded(role);
                    }
                    return;
                }
                room.Loading.Remove(role);
                if (room.Loading.Count > 0)
                {
                    return;
                }
                room.Loading = null;
                PBInt seconds = new PBInt();
                seconds.int_value = State.RoomFightSeconds;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_GAME_LOADED, seconds);
                room.Clock = new Timer(o => TimeUp(room), null, State.RoomFightSeconds * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// The fight's time is up: each client sends what life its fighters have left.
        /// </summary>
        void TimeUp(PvpRoom room)
        {
            lock (State.PvpLock)
            {
                room.TimeUp = true;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_TIME_END, new PBInt());
            }
        }

        /// <summary>
        /// The first summary after the time is up ends the fight: the side (the seats' even or odd,
        /// as the client lines them up) with more life left wins; even, neither does. Each player's
        /// room fights won and lost count it.
        /// </summary>
        void TimeUpSummary(GameSession session, C2SBattleInfo req)
        {
            Role role = session.Role;
            lock (State.PvpLock)
            {
                PvpRoom room = role == null ? null : State.RoomOf(role);
                if (room == null || !room.TimeUp)
                {
                    return;
                }
                room.TimeUp = false;
                long[] life = new long[2];
                foreach (PBBattleInfo info in req.battleInfo)
                {
                    PvpRoomSeat fighter = room.Players.Find(p => p.Role.RoleId == info.role_id);
                    if (fighter != null)
                    {
                        life[fighter.Seat % 2] += info.damage;
                    }
                }
                foreach (PvpRoomSeat player in room.Players.ToArray())
                {
                    S2CRoomPvpGameEnded resp = new S2CRoomPvpGameEnded();
                    resp.win = life[player.Seat % 2] > life[1 - player.Seat % 2] ? 1 : 0;
                    player.Role.PvpInfo.win_count += resp.win;
                    player.Role.PvpInfo.lose_count += 1 - resp.win;
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVP_INFO, player.Role.PvpInfo);
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVP_GAME_ENDED, resp);
                }
            }
        }

        static List<PBRoomPlayer> Seats(PvpRoom room)
        {
            List<PBRoomPlayer> seats = new List<PBRoomPlayer>();
            foreach (PvpRoomSeat player in room.Players)
            {
                PBRoomPlayer msg = new PBRoomPlayer();
                msg.player = Attr(player.Role);
                msg.seat = player.Seat;
                msg.isMaster = player == room.Players[0] ? 1 : 0;
                //--- the master starts the room, so counts as ready
                msg.isReday = player.Ready || msg.isMaster == 1 ? 1 : 0;
                seats.Add(msg);
            }
            return seats;
        }

        void SendPlayers(PvpRoom room)
        {
            S2CRoomPlayers resp = new S2CRoomPlayers();
            resp.players.AddRange(Seats(room));
            State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVP_ROOM_PLAYERS, resp);
        }

        void EnterQueue(GameSession session, PvpQueue queue, int answer)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (role.Queue != PvpQueue.None)
                {
                    GangArea.Error(session, ErrorInQueue);
                    return;
                }
                role.Queue = queue;
            }
            session.SendEmpty(answer);
        }

        void QuitQueue(GameSession session, PvpQueue queue, int answer)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (role.Queue != queue)
                {
                    GangArea.Error(session, ErrorNotInQueue);
                    return;
                }
                role.Queue = PvpQueue.None;
            }
            session.SendEmpty(answer);
        }

        void DamageRecord(PBDamageRecord record)
        {
            Role other = State.FindRoleById(record.role_id);
            if (other != null)
            {
                State.SendTo(other, NetOpcodes_S2CEnum.S2C_DAMAGE_RECORD, record);
            }
        }

        //--- K05: the 7v7's quick battle, fought by the server for its seconds

        void SevenQuick(GameSession session, int answer)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CSevenVSSevenQuickMatcher resp = new S2CSevenVSSevenQuickMatcher();
            if (role.SevenQuickEnd != null)
            {
                resp.time = Math.Max(0, (int)Math.Ceiling((role.SevenQuickEnd.Value - DateTime.UtcNow).TotalSeconds));
                resp.status = resp.time > 0 ? QuickFighting : QuickAward;
            }
            session.Send(answer, resp);
        }

        /// <summary>
        /// A quick battle spends a free entry of the day.
        /// </summary>
        void SevenQuickStart(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.SevenQuickEnd != null || role.SevenSpent >= SevenFreeEntries)
            {
                Error(session, ErrorNoSevenEntries);
                return;
            }
            role.SevenSpent++;
            role.SevenQuickEnd = DateTime.UtcNow.AddSeconds(State.SevenQuickSeconds);
            DayCount(session, DayCountEnum.SEVEN_VS_SEVEN, SevenFreeEntries - role.SevenSpent);
            SevenQuick(session, NetOpcodes_S2CEnum.S2C_PVP_SEVEN_QUICK_START);
        }

        /// <summary>
        /// A quick battle over gives the win award of the role's level's SevenKill_Reward row
        /// (its shipped rows give honor).
        /// </summary>
        void SevenQuickAward(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.SevenQuickEnd == null || role.SevenQuickEnd.Value > DateTime.UtcNow)
            {
                Error(session, ErrorNoQuickAward);
                return;
            }
            role.SevenQuickEnd = null;
            Tables rewards = Tables.Get("SevenKill_Reward");
            int row = rewards.Ids.Find(id => rewards.Int(id, "MinLevel") <= role.Level && role.Level <= rewards.Int(id, "MaxLevel"));
            if (row != 0 && rewards.Int(row, "Win_1") == AwardHonour)
            {
                lock (State.PvpLock)
                {
                    role.Honor += rewards.Int(row, "Win_Num_1");
                    session.Send(NetOpcodes_S2CEnum.S2C_ROLE_HONOR, new PBLong() { long_value = role.Honor });
                }
            }
            SevenQuick(session, NetOpcodes_S2CEnum.S2C_PVP_SEVEN_QUICK_END);
        }

        /// <summary>
        /// An entry more, as many a day as the role's Vip row's 7V7Time, at the client's price
        /// (GameConfig 251, 10 more each one bought).
        /// </summary>
        void SevenBuy(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.SevenBought >= Tables.Get("Vip").Int(role.VipLevel, "7V7Time"))
            {
                Error(session, ErrorNoSevenBuys);
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(251, "Param") + role.SevenBought * 10))
            {
                return;
            }
            role.SevenBought++;
            role.SevenSpent--;
            DayCount(session, DayCountEnum.BUY_TIME_7VS7, role.SevenBought);
            DayCount(session, DayCountEnum.SEVEN_VS_SEVEN, SevenFreeEntries - role.SevenSpent);
        }

        //--- K07: the honor shop

        /// <summary>
        /// A role's own stock: one of each item the item table prices (Expend_1, its honor icon), in
        /// slots from 0, lasting HonorShopSeconds.
        /// </summary>
        static void Restock(Role role)
        {
            role.HonorShop.Clear();
            foreach (int id in Tables.Item.Ids)
            {
                if (Tables.Item.Int(id, "Expend_1") > 0)
                {
                    PBHonorShopItem item = new PBHonorShopItem();
                    item.pos = role.HonorShop.Count;
                    item.item_id = id;
                    item.item_num = 1;
                    item.price = Tables.Item.Int(id, "Expend_1");
                    role.HonorShop.Add(item);
                }
            }
            role.HonorShopUntil = DateTime.UtcNow.AddSeconds(HonorShopSeconds);
        }

        static S2CHonorShopItemList HonorShopList(Role role)
        {
            S2CHonorShopItemList resp = new S2CHonorShopItemList();
            resp.item.AddRange(role.HonorShop);
            resp.remain_time = (int)Math.Ceiling((role.HonorShopUntil - DateTime.UtcNow).TotalSeconds);
            return resp;
        }

        void HonorShop(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (role.HonorShop.Count == 0)
                {
                    Restock(role);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GET_HONOR_SHOP_DATA, HonorShopList(role));
            }
        }

        /// <summary>
        /// A stock whose time is up is renewed free; one asked for early costs the proof item of
        /// GameConfig 98 when held, else that item's Expend_2 in diamonds.
        /// </summary>
        void HonorShopFlush(GameSession session, int type)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (type != FlushByTime || DateTime.UtcNow < role.HonorShopUntil)
                {
                    int proof = Tables.GameConfig.Int(98, "Param");
                    if (!BagArea.TakeItems(session, proof, 1) && !BagArea.PayDiamond(session, Tables.Item.Int(proof, "Expend_2")))
                    {
                        return;
                    }
                }
                Restock(role);
                session.Send(NetOpcodes_S2CEnum.S2C_FLUSH_HONOR_SHOP, HonorShopList(role));
            }
        }

        void HonorShopBuy(GameSession session, int pos)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                PBHonorShopItem item = role.HonorShop.Find(i => i.pos == pos && i.chargeTime == 0);
                if (item == null)
                {
                    Error(session, ErrorSoldOut);
                    return;
                }
                if (role.Honor < item.price)
                {
                    Error(session, ErrorNoHonor);
                    return;
                }
                if (!BagArea.GiveItem(session, item.item_id, item.item_num))
                {
                    return;
                }
                role.Honor -= item.price;
                item.chargeTime = 1;
                PBLong honor = new PBLong();
                honor.long_value = role.Honor;
                session.Send(NetOpcodes_S2CEnum.S2C_ROLE_HONOR, honor);
                PBInt resp = new PBInt();
                resp.int_value = pos;
                session.Send(NetOpcodes_S2CEnum.S2C_HONOR_SHOP_CHARGE, resp);
            }
        }
    }

    public class PvpRoom
    {
        public int Id;
        public string Name;
        public int Level;
        public int RoomType;
        public int Size;
        //--- the master first
        public List<PvpRoomSeat> Players = new List<PvpRoomSeat>();
        //--- the clients yet to load the map of a started game
        public List<Role> Loading;
        //--- the fight's time, and whether it is up with no summary yet
        public Timer Clock;
        public bool TimeUp;

        public PBPvpRoom Message()
        {
            PBPvpRoom msg = new PBPvpRoom();
            msg.id = Id;
            msg.name = Name;
            msg.level = Level;
            msg.playerCount = Players.Count;
            msg.size = Size;
            return msg;
        }
    }

    public class PvpRoomSeat
    {
        public Role Role;
        public int Seat;
        public bool Ready;

        public PvpRoomSeat(Role role, int seat)
        {
            Role = role;
            Seat = seat;
        }
    }

    public enum PvpQueue
    {
        None,
        Zszz,
        Seven,
    }

    public partial class Role
    {
        public int ArenaFought;
        public int ArenaBought;
        //--- the room fights won and lost
        public PBPvpInfo PvpInfo = new PBPvpInfo();
        public Role ArenaOpponent;
        public List<PBArenaRecord> ArenaRecords = new List<PBArenaRecord>();
        public PvpQueue Queue;
        public int SevenSpent;
        public int SevenBought;
        //--- when the quick battle begun is over; null for none
        public DateTime? SevenQuickEnd;
        public int Honor = -1;
        public List<PBHonorShopItem> HonorShop = new List<PBHonorShopItem>();
        public DateTime HonorShopUntil;
    }

    public partial class ServerState
    {
        public readonly object PvpLock = new object();
        public int NewRoleHonor;
        //--- first place first
        public List<Role> ArenaRanking = new List<Role>();
        public List<PvpRoom> Rooms = new List<PvpRoom>();
        public int LastRoomId;
        //--- seconds of a room's fight, and of a 7v7 quick battle
        public int RoomFightSeconds = PvpArea.FightSeconds;
        public int SevenQuickSeconds = 300;

        /// <summary>
        /// Tells every player of a room (a PvP room's or a Rooom's seats).
        /// </summary>
        public void SendToRoom<T>(List<PvpRoomSeat> players, int msgID, T msg)
        {
            foreach (PvpRoomSeat player in players.ToArray())
            {
                SendTo(player.Role, msgID, msg);
            }
        }

        public PvpRoom RoomOf(Role role)
        {
            lock (PvpLock)
            {
                return Rooms.Find(r => r.Players.Exists(p => p.Role == role));
            }
        }
    }
}
