// A plain stand-in for the game's servers: the team dungeon rooms (Rooom) and the server-run PvE rooms.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A team room (Rooom) of a battle type (the dest it is made for, or that scene's BattleType
    /// in GameScene) seats RoomSize players, the master (the
    /// creator, then the next in the room) first. Everyone in the room hears each change with the
    /// whole room; the master kicks and starts, once all the others are ready. A PvE room (of
    /// the server-run group scenes) is made for a GameScene row the role's level unlocks and
    /// listed under that row's BattleType; its seats are sent one by one as they change.
    /// </summary>
    public class RoomArea : RequestArea
    {
        public const int ErrorInRoom = -105021;
        public const int ErrorNoRoom = -105022;
        public const int ErrorRoomFull = -105023;
        public const int ErrorNotMaster = -105024;
        public const int ErrorNotReady = -105025;
        public const int ErrorSceneLocked = -105026;

        public const int RoomSize = 4;
        //--- a team tower's room, made for the tower (its floors' battle type)
        public const int RoomTypeTower = 3;
        //--- a castle defence room (PveMoreType 4), made for its castle scene
        public const int RoomTypeCastle = 4;
        //--- the castle hall's battle (PVEMore), whose group scenes its rooms are made for
        public const int CastleBattle = 500;
        //--- seat states as the room screens read them
        public const int SeatUnready = 0;
        public const int SeatReady = 1;
        public const int SeatOpen = 4;
        //--- a closed seat as the room's seat_state and the master's seat request name it
        public const int SeatClosed = 1;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_LIST] = (s, b) => List(s, Serializer.Deserialize<C2SRooomList>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_CREATE] = (s, b) => Create(s, Serializer.Deserialize<C2SRooomCreate>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_ENTER] = (s, b) => Enter(s, Serializer.Deserialize<C2SRooomEnter>(b), false);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_FAST_ENTER] = (s, b) => Enter(s, Serializer.Deserialize<C2SRooomEnter>(b), true);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_QUIT] = (s, b) => Quit(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_KICK_PLAYER] = (s, b) => Kick(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_READY] = (s, b) => Ready(s, SeatReady, NetOpcodes_S2CEnum.S2C_PLAYER_READY);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_UNREADY] = (s, b) => Ready(s, SeatUnready, NetOpcodes_S2CEnum.S2C_PLAYER_UN_READY);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME] = (s, b) => Start(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_OPERATE_SEAT] = (s, b) => OperateSeat(s, Serializer.Deserialize<C2SRooomOperateSeat>(b));
            routes[NetOpcodes_C2SEnum.C2S_PVE_GET_ROOM_LIST] = (s, b) => PveList(s, Serializer.Deserialize<C2SPveRoomList>(b).id);
            routes[NetOpcodes_C2SEnum.C2S_PVE_CREATE_ROOM] = (s, b) => PveCreate(s, Serializer.Deserialize<C2SPveCreateRoom>(b).scene_id);
            routes[NetOpcodes_C2SEnum.C2S_PVE_ENTER_ROOM] = (s, b) => PveEnter(s, Serializer.Deserialize<C2SPveEnterRoom>(b).room_id);
            routes[NetOpcodes_C2SEnum.C2S_PVE_LEAVE_ROOM] = (s, b) => PveLeave(s);
            routes[NetOpcodes_C2SEnum.C2S_PVE_OPERATE_ROOM_SEAT] = (s, b) => PveSeat(s, Serializer.Deserialize<C2SPveOperateRoomSeat>(b));
            routes[NetOpcodes_C2SEnum.C2S_PVE_ROOM_START] = (s, b) => PveStart(s);
        }

        static PlayerAttr Attr(Role role)
        {
            PlayerAttr attr = PvpArea.Attr(role);
            attr.battleAttr = new PlayerBattleAttr();
            return attr;
        }

        void List(GameSession session, C2SRooomList req)
        {
            S2CRoooms resp = new S2CRoooms();
            lock (State.PvpLock)
            {
                foreach (Rooom room in State.Roooms.FindAll(r => r.Battle == req.dest_id))
                {
                    resp.rooms.Add(room.Message());
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROOOM_LIST, resp);
        }

        void Create(GameSession session, C2SRooomCreate req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                if (State.RooomOf(role) != null)
                {
                    Error(session, ErrorInRoom);
                    return;
                }
                Rooom room = new Rooom();
                room.Id = ++State.LastRoomId;
                room.Name = req.room_name ?? string.Empty;
                room.SceneId = req.dest_id;
                room.Battle = req.room_type != RoomTypeTower && Tables.Get("GameScene").Has(req.dest_id) ? Tables.Get("GameScene").Int(req.dest_id, "BattleType") : req.dest_id;
                room.RoomType = req.room_type;
                room.Players.Add(new PvpRoomSeat(role, 0));
                State.Roooms.Add(room);
                session.Send(NetOpcodes_S2CEnum.S2C_CREATE_ROOM, room.Message());
            }
        }

        /// <summary>
        /// Into the room asked for, or on a fast enter (room_id: the battle type) into the first
        /// of the battle with a free seat.
        /// </summary>
        void Enter(GameSession session, C2SRooomEnter req, bool fast)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                Rooom room = fast ? State.Roooms.Find(r => r.Battle == req.room_id && r.Players.Count + r.Closed.Count < RoomSize) : State.Roooms.Find(r => r.Id == req.room_id);
                if (room == null)
                {
                    Error(session, ErrorNoRoom);
                    return;
                }
                if (State.RooomOf(role) != null)
                {
                    Error(session, ErrorInRoom);
                    return;
                }
                int seat = 0;
                while (room.Players.Exists(p => p.Seat == seat) || room.Closed.Contains(seat))
                {
                    seat++;
                }
                if (seat >= RoomSize)
                {
                    Error(session, ErrorRoomFull);
                    return;
                }
                room.Players.Add(new PvpRoomSeat(role, seat));
                SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_ENTER);
            }
        }

        void Quit(GameSession session)
        {
            Rooom room = RoomOf(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                Leave(room, session.Role, NetOpcodes_S2CEnum.S2C_ROOM_QUIT);
            }
        }

        void Leave(Rooom room, Role role, int answer)
        {
            room.Players.RemoveAll(p => p.Role == role);
            if (room.Players.Count == 0)
            {
                State.Roooms.Remove(room);
            }
            else
            {
                SendRoom(room, answer);
            }
        }

        void Kick(GameSession session, long roleId)
        {
            Rooom room = RoomOf(session);
            if (room == null || !Master(session, room))
            {
                return;
            }
            lock (State.PvpLock)
            {
                PvpRoomSeat kicked = room.Players.Find(p => p.Role.RoleId == roleId && p != room.Players[0]);
                if (kicked == null)
                {
                    Error(session, ErrorNoRoom);
                    return;
                }
                PBLong resp = new PBLong();
                resp.long_value = roleId;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_KICK_PLAYER, resp);
                room.Players.Remove(kicked);
            }
        }

        void Ready(GameSession session, int state, int answer)
        {
            Rooom room = RoomOf(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                room.Players.Find(p => p.Role == session.Role).Ready = state == SeatReady;
                SendRoom(room, answer);
            }
        }

        /// <summary>
        /// The room's players, for the fight that follows; a room of a tower goes into its first floor.
        /// </summary>
        void Start(GameSession session)
        {
            Rooom room = RoomOf(session);
            if (room == null || !Master(session, room))
            {
                return;
            }
            if (room.Players.Exists(p => p != room.Players[0] && !p.Ready))
            {
                Error(session, ErrorNotReady);
                return;
            }
            S2CRooomPlayerAttr resp = new S2CRooomPlayerAttr();
            lock (State.PvpLock)
            {
                foreach (PvpRoomSeat player in room.Players)
                {
                    resp.players.Add(Attr(player.Role));
                }
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_ROOM_PLAYER_ATTR, resp);
                int floor = RoomGameArea.NextFloor(room.Battle, 0);
                if (room.RoomType == RoomTypeCastle)
                {
                    RoomGameArea.Castle(State, room);
                }
                else if (floor != 0)
                {
                    RoomGameArea.Play(State, room, floor);
                }
            }
        }

        /// <summary>
        /// The master closes an empty seat (state 1), so no one is seated there, or opens it again (0).
        /// </summary>
        void OperateSeat(GameSession session, C2SRooomOperateSeat req)
        {
            Rooom room = RoomOf(session);
            if (room == null || !Master(session, room))
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (req.seat_id < 0 || req.seat_id >= RoomSize || room.Players.Exists(p => p.Seat == req.seat_id))
                {
                    Error(session, ErrorRoomFull);
                    return;
                }
                if (req.state == SeatClosed)
                {
                    room.Closed.Add(req.seat_id);
                }
                else
                {
                    room.Closed.Remove(req.seat_id);
                }
                SendRoom(room, NetOpcodes_S2CEnum.S2C_ROOM_ENTER);
            }
        }

        Rooom RoomOf(GameSession session)
        {
            Rooom room = session.Role == null ? null : State.RooomOf(session.Role);
            if (room == null)
            {
                Error(session, ErrorNoRoom);
            }
            return room;
        }

        static bool Master(GameSession session, Rooom room)
        {
            if (room.Players[0].Role != session.Role)
            {
                Error(session, ErrorNotMaster);
                return false;
            }
            return true;
        }

        void SendRoom(Rooom room, int answer)
        {
            S2CRooomPlayers resp = new S2CRooomPlayers();
            resp.room = room.Message();
            foreach (PvpRoomSeat player in room.Players)
            {
                PBRooomPlayer msg = new PBRooomPlayer();
                msg.player = Attr(player.Role);
                msg.seat = player.Seat;
                msg.isMaster = player == room.Players[0] ? 1 : 0;
                msg.state = player.Ready ? SeatReady : SeatUnready;
                resp.players.Add(msg);
            }
            State.SendToRoom(room.Players, answer, resp);
        }

        //--- D09: the server-run PvE rooms

        void PveList(GameSession session, int battle)
        {
            S2CPveRoomList resp = new S2CPveRoomList();
            lock (State.PvpLock)
            {
                foreach (Rooom room in State.PveRooms.FindAll(r => r.Battle == battle))
                {
                    resp.rooms.Add(room.Message());
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_PVE_ROOM_LIST, resp);
        }

        void PveCreate(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            Tables scenes = Tables.Get("GameScene");
            if (!scenes.Has(sceneId) || role.Level < scenes.Int(sceneId, "UnLockLevel"))
            {
                Error(session, ErrorSceneLocked);
                return;
            }
            lock (State.PvpLock)
            {
                if (State.PveRoomOf(role) != null || State.RooomOf(role) != null)
                {
                    Error(session, ErrorInRoom);
                    return;
                }
                Rooom room = new Rooom();
                room.Id = ++State.LastRoomId;
                room.Name = role.Name;
                room.SceneId = sceneId;
                room.Battle = scenes.Int(sceneId, "BattleType");
                room.Players.Add(new PvpRoomSeat(role, 0));
                State.PveRooms.Add(room);
                S2CPveCreateRoom resp = new S2CPveCreateRoom();
                resp.room_id = room.Id;
                resp.room_name = room.Name;
                resp.scene_id = sceneId;
                session.Send(NetOpcodes_S2CEnum.S2C_PVE_CREATE_ROOM, resp);
            }
        }

        static PBPveRoomSeat PveSeatOf(Rooom room, PvpRoomSeat player)
        {
            PBPveRoomSeat seat = new PBPveRoomSeat();
            seat.order = player.Seat;
            seat.player = Attr(player.Role);
            seat.isMaster = player == room.Players[0] ? 1 : 0;
            seat.status = player.Ready ? SeatReady : SeatUnready;
            return seat;
        }

        /// <summary>
        /// The one who enters gets every seat in order; the others get his seat.
        /// </summary>
        void PveEnter(GameSession session, int roomId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            lock (State.PvpLock)
            {
                Rooom room = State.PveRooms.Find(r => r.Id == roomId);
                if (room == null)
                {
                    Error(session, ErrorNoRoom);
                    return;
                }
                if (State.PveRoomOf(role) != null || State.RooomOf(role) != null)
                {
                    Error(session, ErrorInRoom);
                    return;
                }
                int seat = 0;
                while (room.Players.Exists(p => p.Seat == seat))
                {
                    seat++;
                }
                if (seat >= RoomSize)
                {
                    Error(session, ErrorRoomFull);
                    return;
                }
                PvpRoomSeat entered = new PvpRoomSeat(role, seat);
                room.Players.Add(entered);
                S2CPveEnterRoom resp = new S2CPveEnterRoom();
                resp.room_id = room.Id;
                for (int i = 0; i < RoomSize; i++)
                {
                    PvpRoomSeat player = room.Players.Find(p => p.Seat == i);
                    resp.room_seats.Add(player == null ? new PBPveRoomSeat() : PveSeatOf(room, player));
                }
                session.Send(NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM, resp);
                S2CPveEnterRoomSeat others = new S2CPveEnterRoomSeat();
                others.room_seat = PveSeatOf(room, entered);
                SendOthers(room, role, NetOpcodes_S2CEnum.S2C_PVE_ENTER_ROOM_SEAT, others);
            }
        }

        void SendOthers<T>(Rooom room, Role role, int msgID, T msg)
        {
            foreach (PvpRoomSeat player in room.Players.ToArray())
            {
                if (player.Role != role)
                {
                    State.SendTo(player.Role, msgID, msg);
                }
            }
        }

        void SendSeat(Rooom room, Role role, int seat, int state)
        {
            S2CPveOperateRoomSeat resp = new S2CPveOperateRoomSeat();
            resp.seat_id = seat;
            resp.state = state;
            SendOthers(room, role, NetOpcodes_S2CEnum.S2C_PVE_OPERATE_ROOM_SEAT, resp);
        }

        Rooom PveRoomOf(GameSession session)
        {
            Rooom room = session.Role == null ? null : State.PveRoomOf(session.Role);
            if (room == null)
            {
                Error(session, ErrorNoRoom);
            }
            return room;
        }

        /// <summary>
        /// The others see the seat open again; the next in the room is master.
        /// </summary>
        void PveLeave(GameSession session)
        {
            Rooom room = PveRoomOf(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                PvpRoomSeat left = room.Players.Find(p => p.Role == session.Role);
                room.Players.Remove(left);
                if (room.Players.Count == 0)
                {
                    State.PveRooms.Remove(room);
                    return;
                }
                SendSeat(room, session.Role, left.Seat, SeatOpen);
            }
        }

        /// <summary>
        /// A member readies or unreadies his own seat.
        /// </summary>
        void PveSeat(GameSession session, C2SPveOperateRoomSeat req)
        {
            Rooom room = PveRoomOf(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                PvpRoomSeat me = room.Players.Find(p => p.Role == session.Role);
                if (me.Seat != req.seat_id || (req.state != SeatReady && req.state != SeatUnready))
                {
                    Error(session, ErrorNotMaster);
                    return;
                }
                me.Ready = req.state == SeatReady;
                SendSeat(room, session.Role, me.Seat, req.state);
            }
        }

        void PveStart(GameSession session)
        {
            Rooom room = PveRoomOf(session);
            if (room == null || !Master(session, room))
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (room.Players.Exists(p => p != room.Players[0] && !p.Ready))
                {
                    Error(session, ErrorNotReady);
                    return;
                }
                S2CPveRoomStart resp = new S2CPveRoomStart();
                resp.room_id = room.Id;
                resp.scene_id = room.SceneId;
                foreach (PvpRoomSeat player in room.Players)
                {
                    resp.player_attrs.Add(Attr(player.Role));
                }
                RoomGameArea.Begin(room, room.SceneId);
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVE_ROOM_START, resp);
            }
        }
    }

    public class Rooom
    {
        public int Id;
        public string Name;
        public int SceneId;
        public int Battle;
        public int RoomType;
        //--- the floor (scene) the started room plays (0: not playing), the order last asked for (0: none), and who
        //--- has loaded the floor (asked for the order)
        public int Floor;
        public int Order;
        public HashSet<Role> Loaded = new HashSet<Role>();
        //--- whose client runs the monsters, and who is dead
        public Role MainAi;
        public HashSet<Role> Dead = new HashSet<Role>();
        //--- a castle's monsters passed
        public int Passed;
        //--- the master first
        public List<PvpRoomSeat> Players = new List<PvpRoomSeat>();
        //--- the seats the master closed
        public HashSet<int> Closed = new HashSet<int>();

        public PBRooom Message()
        {
            PBRooom msg = new PBRooom();
            msg.id = Id;
            msg.name = Name;
            msg.secen_id = SceneId;
            msg.room_type = RoomType;
            msg.size = RoomArea.RoomSize;
            msg.playerCount = Players.Count;
            for (int i = 0; Closed.Count > 0 && i < RoomArea.RoomSize; i++)
            {
                msg.seat_state.Add(Closed.Contains(i) ? RoomArea.SeatClosed : 0);
            }
            return msg;
        }
    }

    public partial class ServerState
    {
        public List<Rooom> Roooms = new List<Rooom>();
        public List<Rooom> PveRooms = new List<Rooom>();

        /// <summary>
        /// The first count of the other roles hold an open room each, its master alone, in turn a
        /// team room of the first tower (the tower table's first row) and a castle room of the
        /// first scene of the castle hall's battle (GameScene BattleType 500, PVEMoreControl's).
        /// </summary>
        public void MakeOtherRooms(int count)
        {
            Tables towers = Tables.Get("tower"), scenes = Tables.Get("GameScene");
            for (int i = 0; i < ArenaRanking.Count && i < count; i++)
            {
                Rooom room = new Rooom();
                room.Id = ++LastRoomId;
                room.Name = ArenaRanking[i].Name;
                room.Players.Add(new PvpRoomSeat(ArenaRanking[i], 0));
                if (i % 2 == 0)
                {
                    room.RoomType = RoomArea.RoomTypeTower;
                    room.SceneId = towers.Ids[0];
                    room.Battle = towers.Ids[0];
                    Roooms.Add(room);
                }
                else
                {
                    room.SceneId = scenes.Ids.Find(id => scenes.Int(id, "BattleType") == RoomArea.CastleBattle);
                    room.Battle = RoomArea.CastleBattle;
                    PveRooms.Add(room);
                }
            }
        }

        public Rooom PveRoomOf(Role role)
        {
            lock (PvpLock)
            {
                return PveRooms.Find(r => r.Players.Exists(p => p.Role == role));
            }
        }

        public Rooom RooomOf(Role role)
        {
            lock (PvpLock)
            {
                return Roooms.Find(r => r.Players.Exists(p => p.Role == role));
            }
        }
    }
}
