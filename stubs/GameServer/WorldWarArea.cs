// A plain stand-in for the game's servers: the cross-server world war's screen, its score-match sign-up and the players' info.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The world war stays in the one phase the server's WorldWarPhase sets (the client's
    /// PVS_State: 0 not open, 1 score matches). A role signs up for a score match only in phase 1
    /// and is matched at once with the copy of another player (an AI), else waits in the room until
    /// it cancels. The score ranks the roles with a score, highest first.
    /// </summary>
    public class WorldWarArea : RequestArea
    {
        public const int ErrorWorldWarPhase = -102020;
        public const int ErrorNoScoreGameBuys = -102021;
        public const int ErrorNoScoreGames = -102022;

        //--- score fights a day
        public const int ScoreGames = 10;

        public const int PhaseClosed = 0;
        public const int PhaseScore = 1;
        //--- the score match's kind (the client's PvS_Type), its fight's room type, a won fight, the
        //--- score a win adds and its award kind (the client's AT_WORLDWAR_SCORE)
        public const int OneOnOne = 1;
        public const int FightOneOnOne = 2;
        public const int Won = 1;
        public const int ScoreAWin = 10;
        public const int AwardScore = 24;
        //--- the rows of the score's top ten
        public const int TopRows = 10;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_RUNNING] = (s, b) => s.Send(NetOpcodes_S2CEnum.S2C_PVS_OPEN, new PBBool() { bool_value = State.WorldWarPhase != PhaseClosed });
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_ENTER] = (s, b) => Enter(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_SCOREGAME_MATCH] = (s, b) => Match(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_PLAYER_INFO] = (s, b) => PlayerInfo(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_SCOREGAME_MATCH_CANCEL] = (s, b) => Cancel(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_QUIT] = (s, b) => Quit(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_INCREASE_SCOREGAME_MAX] = (s, b) => Buy(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_PVI_END] = (s, b) => FightEnd(s, Serializer.Deserialize<PBInt>(b).int_value);
            //--- the role's place among the score's top ten, 0 for none
            routes[NetOpcodes_C2SEnum.C2S_WORLDWAR_SCORERANK_AWARD_RANK] = (s, b) => AwardRank(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.WORLDWAR_SCOREGAME_MAX, ScoreGames + role.WorldWarBought);
            AddDayCount(data, DayCountEnum.WORLDWAR_SCOREGAME_BUY, role.WorldWarBought);
            AddDayCount(data, DayCountEnum.WORLDWAR_SCOREGAME_NUM, role.WorldWarFought);
        }

        /// <summary>
        /// A score fight more, as many a day as the role's Vip row's PVPTime, at the client's price
        /// (the PV_buytime row of the buy's number, else 180).
        /// </summary>
        void Buy(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.WorldWarBought >= Tables.Get("Vip").Int(role.VipLevel, "PVPTime"))
            {
                Error(session, ErrorNoScoreGameBuys);
                return;
            }
            Tables prices = Tables.Get("PV_buytime");
            if (!BagArea.PayDiamond(session, prices.Has(role.WorldWarBought + 1) ? prices.Int(role.WorldWarBought + 1, "Cost") : 180))
            {
                return;
            }
            role.WorldWarBought++;
            DayCount(session, DayCountEnum.WORLDWAR_SCOREGAME_BUY, role.WorldWarBought);
            DayCount(session, DayCountEnum.WORLDWAR_SCOREGAME_MAX, ScoreGames + role.WorldWarBought);
        }

        void Enter(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (State.WorldWarPhase != PhaseScore)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_ENTER_PV_STRIDE_NO_BATTLE, new WorldS2CLockUIData());
                return;
            }
            WorldS2CScoreUIData data = new WorldS2CScoreUIData();
            data.worldwar_attr = new WorldS2CWarAttr();
            data.worldwar_attr.playerAttr = CityArea.Attr(role);
            data.worldwar_attr.score = role.WorldWarScore;
            data.worldwar_attr.score_game_winner_streak = role.WorldWarStreak;
            data.score_rank = ScoreRank(role);
            data.fight_history.AddRange(role.WorldWarHistory);
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_PV_STRIDE_INTEGRAL, data);
        }

        void AwardRank(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            int place = ScoreRank(session.Role).self_index;
            session.Send(NetOpcodes_S2CEnum.S2C_GET_WORLD_WAR_SCORE_RANK, new PBInt() { int_value = place <= TopRows ? place : 0 });
        }

        /// <summary>
        /// The score's ranking as the role sees it: its place (0 for none) and score, the top ten
        /// and the rows around its place.
        /// </summary>
        WorldS2CRank ScoreRank(Role role)
        {
            List<Role> ranked = State.Roles().FindAll(r => r.WorldWarScore > 0);
            ranked.Sort((a, b) => a.WorldWarScore != b.WorldWarScore ? b.WorldWarScore - a.WorldWarScore : a.RoleId.CompareTo(b.RoleId));
            WorldS2CRank rank = new WorldS2CRank();
            rank.self_index = ranked.IndexOf(role) + 1;
            rank.self_value = role.WorldWarScore;
            for (int i = 0; i < ranked.Count; i++)
            {
                WorldS2CRankRow row = new WorldS2CRankRow() { rank_index = i + 1, rank_value = ranked[i].WorldWarScore, obj_id = ranked[i].RoleId, obj_name = ranked[i].Name };
                if (i < TopRows)
                {
                    rank.rank_top10.Add(row);
                }
                if (rank.self_index > 0 && Math.Abs(i + 1 - rank.self_index) <= TopRows / 2)
                {
                    rank.rank_self.Add(row);
                }
            }
            return rank;
        }

        void Match(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            if (State.WorldWarPhase != PhaseScore)
            {
                Error(session, ErrorWorldWarPhase);
                return;
            }
            Role role = session.Role;
            if (role.WorldWarFought >= ScoreGames + role.WorldWarBought)
            {
                Error(session, ErrorNoScoreGames);
                return;
            }
            role.WorldWarMatching = true;
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_PVS_INTERGRAL_ROOM, new PBInt() { int_value = OneOnOne });
            Role other = State.Roles().Find(r => r != role);
            if (other == null)
            {
                return;
            }
            role.WorldWarMatching = false;
            role.WorldWarOpponent = other;
            WORLDS2CEnterPvpRoom fight = new WORLDS2CEnterPvpRoom();
            fight.roleid = role.RoleId;
            fight.scene = PvpArea.RoomSceneId;
            fight.roomType = FightOneOnOne;
            fight.players = new S2CRoomPlayers();
            fight.players.players.Add(new PBRoomPlayer() { player = PvpArea.Attr(role), seat = 0 });
            fight.players.players.Add(new PBRoomPlayer() { player = PvpArea.Attr(other), seat = 1 });
            session.Send(NetOpcodes_S2CEnum.S2C_WORLD_WAR_ENTER_PV_P, fight);
        }

        /// <summary>
        /// The fight's end spends a score fight; a win adds ScoreAWin to the score and the streak,
        /// a loss ends the streak. The history tells of it, newest first.
        /// </summary>
        void FightEnd(GameSession session, int result)
        {
            Role role = session.Role;
            Role other = role == null ? null : role.WorldWarOpponent;
            if (other == null)
            {
                return;
            }
            role.WorldWarOpponent = null;
            role.WorldWarFought++;
            bool won = result == Won;
            WorldS2CFightResult line = new WorldS2CFightResult();
            line.kind = OneOnOne;
            line.right1_id = other.RoleId;
            line.right1Name = other.Name;
            line.right1Server = Settings.ListedName;
            line.result = won ? Won : 0;
            line.score_offset = won ? ScoreAWin : 0;
            role.WorldWarScore += line.score_offset;
            role.WorldWarStreak = won ? role.WorldWarStreak + 1 : 0;
            role.WorldWarHistory.Insert(0, line);
            S2CWorldWarPviEnd end = new S2CWorldWarPviEnd();
            end.result = line.result;
            end.awards.Add(new PBAward() { type = AwardScore, param1 = line.score_offset });
            session.Send(NetOpcodes_S2CEnum.S2C_WORLD_WAR_PVI_END, end);
            DayCount(session, DayCountEnum.WORLDWAR_SCOREGAME_NUM, role.WorldWarFought);
        }

        void Cancel(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            if (!session.Role.WorldWarMatching)
            {
                Error(session, PvpArea.ErrorNotInQueue);
                return;
            }
            session.Role.WorldWarMatching = false;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_QUIT_PVS_INTEGRAL_ROOM);
        }

        void Quit(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            session.Role.WorldWarMatching = false;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_QUIT_PV_STRIDE);
        }

        void PlayerInfo(GameSession session, long roleId)
        {
            Role other = State.FindRoleById(roleId);
            if (other == null)
            {
                return;
            }
            WorldS2CStatues info = new WorldS2CStatues();
            info.playerAttr = CityArea.Attr(other);
            info.playerAttr.battleAttr = new PlayerBattleAttr();
            info.playerAttr.battleAttr.level = other.Level;
            session.Send(NetOpcodes_S2CEnum.S2C_PVS_FRIEND_INFO, info);
        }
    }

    public partial class Role
    {
        //--- waiting in the world war's score-match room
        public bool WorldWarMatching;
        public int WorldWarBought;
        public int WorldWarFought;
        public int WorldWarScore;
        public int WorldWarStreak;
        public Role WorldWarOpponent;
        public List<WorldS2CFightResult> WorldWarHistory = new List<WorldS2CFightResult>();
    }

    public partial class ServerState
    {
        //--- the world war's phase (the client's PVS_State)
        public int WorldWarPhase = WorldWarArea.PhaseScore;
    }
}
