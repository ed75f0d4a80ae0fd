// A plain stand-in for the game's servers: the games a started room plays (the team tower's floors, the
// server-run PvE rooms' scene, the castle defence rooms' castle).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A started tower room plays the tower's floors (the GameScene rows of its battle type, in
    /// table order) from the first. Once every connected player has loaded the floor, the master's
    /// client runs the monsters (the main AI) and the others follow what it sends to the room, which
    /// the server passes on. A passed floor gives each player the floor's money award; past the last
    /// floor the game ends. A started PvE room plays its scene the same way; its order (wave) after the
    /// first starts once every connected player has asked for it, and a player's end of the game gives
    /// him, when won, the scene's money award. The main AI's death hands the monsters to a living player.
    /// The group scenes' entries a day are the Castle Siege activity's Number and those bought (GameConfig
    /// 330 a day, for GameConfig 331 diamonds each); the stand-in's rooms take none. A started castle room
    /// plays its castle scene: its waves one by one as the master's client asks, won past the last, lost
    /// once as many monsters as the scene allows have passed; a won castle gives its scene's money award.
    /// </summary>
    public class RoomGameArea : RequestArea
    {
        //--- a game's result as the client reports it
        public const int SceneWin = 1;
        //--- the group scenes' activity, and the GameConfig rows of their buys a day and of a buy's price
        public const int GroupActivity = 201;
        public const int GroupBuysConfig = 330;
        public const int GroupBuyCostConfig = 331;
        //--- the castle defence activity
        public const int CastleActivity = 305;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST] = (s, b) => Broadcast(s, b);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED] = (s, b) => Loaded(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_PASSED] = (s, b) => Passed(s, Serializer.Deserialize<C2SRoomScenePass>(b));
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_QUIT_GAME] = (s, b) => QuitGame(s);
            routes[NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED] = (s, b) => Loaded(s);
            routes[NetOpcodes_C2SEnum.C2S_PVE_GAME_NEXT_ORDER] = (s, b) => NextOrder(s, Serializer.Deserialize<C2SPveNextOrder>(b));
            routes[NetOpcodes_C2SEnum.C2S_PVE_GAME_END] = (s, b) => End(s, Serializer.Deserialize<C2SPveGameEnd>(b));
            routes[NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE] = (s, b) => DeadOrRelive(s, Serializer.Deserialize<C2SPvePlayerDeadOrRelive>(b));
            routes[NetOpcodes_C2SEnum.C2S_PVE_GROUP_ADD_COUNT] = (s, b) => BuyGroupCount(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOOM_INFO_SYN] = (s, b) => CastleGroup(s);
            routes[NetOpcodes_C2SEnum.C2S_CASTLE_DEFENSE_UP_LOST_MONSTERS] = (s, b) => CastlePassed(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.PVE_GROUP, Tables.Get("Activity").Int(GroupActivity, "Number") + role.PveGroupBought);
            AddDayCount(data, DayCountEnum.PVE_GROUP_BUY, role.PveGroupBought);
            AddDayCount(data, DayCountEnum.PVE_CASTLE_DAY_COUNT, Tables.Get("Activity").Int(CastleActivity, "Number"));
        }

        void BuyGroupCount(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.PveGroupBought >= Tables.GameConfig.Int(GroupBuysConfig, "Param"))
            {
                Error(session, SceneArea.ErrorNoBuyLeft);
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(GroupBuyCostConfig, "Param")))
            {
                return;
            }
            role.PveGroupBought++;
            DayCount(session, DayCountEnum.PVE_GROUP, Tables.Get("Activity").Int(GroupActivity, "Number") + role.PveGroupBought);
            DayCount(session, DayCountEnum.PVE_GROUP_BUY, role.PveGroupBought);
        }

        /// <summary>
        /// The first floor of the tower (battle type) after the one given (0: from the start); 0 past the last.
        /// </summary>
        public static int NextFloor(int battle, int floor)
        {
            Tables scenes = Tables.Get("GameScene");
            bool after = floor == 0;
            foreach (int id in scenes.Ids)
            {
                if (after && scenes.Int(id, "BattleType") == battle)
                {
                    return id;
                }
                after = after || id == floor;
            }
            return 0;
        }

        /// <summary>
        /// The room's players go into the floor.
        /// </summary>
        public static void Play(ServerState state, Rooom room, int floor)
        {
            Begin(room, floor);
            PBInt resp = new PBInt();
            resp.int_value = floor;
            foreach (PvpRoomSeat player in room.Players.ToArray())
            {
                state.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVE_ENTER_SCENE, resp);
            }
        }

        public static void Begin(Rooom room, int scene)
        {
            room.Floor = scene;
            room.Loaded.Clear();
            room.Dead.Clear();
            room.Order = 0;
            room.Passed = 0;
            foreach (PvpRoomSeat player in room.Players)
            {
                player.Role.InScene = scene;
                player.Role.Relives = 0;
            }
        }

        /// <summary>
        /// The room's players go into its castle scene (CastleDef_Act's row of the scene).
        /// </summary>
        public static void Castle(ServerState state, Rooom room)
        {
            Begin(room, room.SceneId);
            PBInt resp = new PBInt();
            resp.int_value = room.SceneId;
            foreach (PvpRoomSeat player in room.Players.ToArray())
            {
                state.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_CASTLE_ENTER_SCENE, resp);
            }
        }

        static int CastleAct(Rooom room, string field)
        {
            Tables acts = Tables.Get("CastleDef_Act");
            return acts.Int(acts.Find("SceneID", room.Floor), field);
        }

        /// <summary>
        /// Each ask of the room's runner brings the castle's next wave; past its last (FinalGroup) the castle is held.
        /// </summary>
        void CastleGroup(GameSession session)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                room.Order++;
                bool held = room.Order > CastleAct(room, "FinalGroup");
                PBInt resp = new PBInt();
                resp.int_value = held ? SceneWin : room.Order;
                State.SendToRoom(room.Players, held ? NetOpcodes_S2CEnum.S2C_PVE_CASTLE_RESOULT : NetOpcodes_S2CEnum.S2C_PVE_CASTLE_GROUP, resp);
            }
        }

        /// <summary>
        /// A monster past the castle's line: all hear the count; FailMonsterNum of them lose the castle.
        /// </summary>
        void CastlePassed(GameSession session)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                room.Passed++;
                PBInt resp = new PBInt();
                resp.int_value = room.Passed;
                bool lost = room.Passed == CastleAct(room, "FailMonsterNum");
                foreach (PvpRoomSeat player in room.Players.ToArray())
                {
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVE_CASTLE_PASS_MONSTER_COUNT, resp);
                    if (lost)
                    {
                        State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVE_CASTLE_RESOULT, new PBInt());
                    }
                }
            }
        }

        Rooom Playing(GameSession session)
        {
            Rooom room = session.Role == null ? null : State.RooomOf(session.Role) ?? State.PveRoomOf(session.Role);
            return room != null && room.Floor != 0 ? room : null;
        }

        /// <summary>
        /// The next order starts once every connected player has asked for it.
        /// </summary>
        void NextOrder(GameSession session, C2SPveNextOrder req)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (req.order_id != room.Order)
                {
                    room.Order = req.order_id;
                    room.Loaded.Clear();
                }
                room.Loaded.Add(session.Role);
                if (room.Players.Exists(p => !room.Loaded.Contains(p.Role) && State.SessionOf(p.Role) != null))
                {
                    return;
                }
                S2CPveGameSceneOrderStart resp = new S2CPveGameSceneOrderStart();
                resp.scene_order = room.Order;
                State.SendToRoom(room.Players, NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_ORDER_START, resp);
            }
        }

        /// <summary>
        /// The player's game is over: won, the scene's money award; the room goes once the last has ended.
        /// </summary>
        void End(GameSession session, C2SPveGameEnd req)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                Error(session, RoomArea.ErrorNoRoom);
                return;
            }
            S2CScenePassed resp = new S2CScenePassed();
            PBAward award = req.result == SceneWin ? SceneArea.MoneyAward(room.Floor) : null;
            if (award != null)
            {
                resp.sceneAwards.Add(award);
                BagArea.SetMoney(session, session.Role.Money + award.param1);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_PASSED, resp);
            lock (State.PvpLock)
            {
                session.Role.InScene = 0;
                room.Players.RemoveAll(p => p.Role == session.Role);
                if (room.Players.Count == 0)
                {
                    State.PveRooms.Remove(room);
                }
            }
        }

        /// <summary>
        /// What a player sends the room reaches the others as the message it names.
        /// </summary>
        void Broadcast(GameSession session, MemoryStream body)
        {
            Rooom room = Playing(session);
            byte[] bytes = body.ToArray();
            if (room == null || bytes.Length < 4)
            {
                return;
            }
            int msgID = BitConverter.ToInt32(bytes, 0);
            byte[] data = new byte[bytes.Length - 4];
            Buffer.BlockCopy(bytes, 4, data, 0, data.Length);
            foreach (PvpRoomSeat player in room.Players.ToArray())
            {
                GameSession other = player.Role == session.Role ? null : State.SessionOf(player.Role);
                if (other != null)
                {
                    other.SendBytes(msgID, data);
                }
            }
        }

        void Loaded(GameSession session)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                room.Loaded.Add(session.Role);
                if (room.Players.Exists(p => !room.Loaded.Contains(p.Role) && State.SessionOf(p.Role) != null))
                {
                    return;
                }
                room.MainAi = room.Players[0].Role;
                foreach (PvpRoomSeat player in room.Players.ToArray())
                {
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_LOADED, new PBInt());
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_MAIN_AI, MainAi(room, player.Role));
                }
            }
        }

        static S2CPveGameSceneMainAi MainAi(Rooom room, Role role)
        {
            S2CPveGameSceneMainAi ai = new S2CPveGameSceneMainAi();
            ai.main_ai = role == room.MainAi ? 1 : 0;
            ai.curr_order = Math.Max(room.Order, 1);
            return ai;
        }

        /// <summary>
        /// A player dead (result 0) or relived (1); the main AI's death hands the monsters to the next
        /// living connected player.
        /// </summary>
        void DeadOrRelive(GameSession session, C2SPvePlayerDeadOrRelive req)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (req.result != 0)
                {
                    room.Dead.Remove(session.Role);
                    return;
                }
                room.Dead.Add(session.Role);
                PvpRoomSeat next = room.Players.Find(p => !room.Dead.Contains(p.Role) && State.SessionOf(p.Role) != null);
                if (room.MainAi == session.Role && next != null)
                {
                    room.MainAi = next.Role;
                    State.SendTo(next.Role, NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_MAIN_AI, MainAi(room, next.Role));
                }
            }
        }

        void Passed(GameSession session, C2SRoomScenePass req)
        {
            Rooom room = Playing(session);
            if (room == null || room.Floor != req.sceneId)
            {
                Error(session, RoomArea.ErrorNoRoom);
                return;
            }
            lock (State.PvpLock)
            {
                S2CRooomSceneAward resp = new S2CRooomSceneAward();
                PBAward award = room.RoomType == RoomArea.RoomTypeCastle && req.result != SceneWin ? null : SceneArea.MoneyAward(room.Floor);
                foreach (PvpRoomSeat player in room.Players)
                {
                    PBRooomAward mine = new PBRooomAward();
                    mine.player = PvpArea.Attr(player.Role);
                    if (award != null)
                    {
                        mine.awards.Add(award);
                        player.Role.Money += award.param1;
                    }
                    resp.room_award.Add(mine);
                }
                int next = NextFloor(room.Battle, room.Floor);
                resp.game_end = next == 0 ? 1 : 0;
                foreach (PvpRoomSeat player in room.Players.ToArray())
                {
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_TOWER_AWARD, resp);
                    PBLong money = new PBLong();
                    money.long_value = player.Role.Money;
                    State.SendTo(player.Role, NetOpcodes_S2CEnum.S2C_ROLE_MONEY, money);
                }
                room.Floor = next;
                foreach (PvpRoomSeat player in room.Players)
                {
                    player.Role.InScene = next;
                }
                if (next == 0)
                {
                    State.Roooms.Remove(room);
                }
            }
        }

        /// <summary>
        /// A player leaving the game leaves the room; the room is over once the game ends.
        /// </summary>
        void QuitGame(GameSession session)
        {
            Rooom room = Playing(session);
            if (room == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                room.Players.RemoveAll(p => p.Role == session.Role);
                session.Role.InScene = 0;
                if (room.Players.Count == 0)
                {
                    State.Roooms.Remove(room);
                }
            }
        }
    }

    public partial class Role
    {
        //--- the group scenes' entries bought today
        public int PveGroupBought;
    }
}
