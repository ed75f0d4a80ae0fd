// A plain stand-in for the game's servers: the city (who is in it, their walks, hiding the others, another player's details, the leaderboards, the champions' statues).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- whether the role is shown in its city, where it last walked to, and whether it hides the others
        public bool InCity;
        public PBVector3 CityPosition = new PBVector3();
        public bool HidesOthers;
        //--- bit i: the role is shown on board i + 1 (the client's PveRankController)
        public int RankState = AllBoards;
        public const int AllBoards = (1 << 19) - 1;
        //--- the stamina purchases of the day
        public int StaminaBuys;
    }

    /// <summary>
    /// The roles in one city see each other: one that enters is shown to the others, a walk is passed
    /// on to them, and a role that hides the others hears nothing of them until it shows them again,
    /// when it gets the city's list.
    /// </summary>
    public class CityArea : RequestArea
    {
        //--- the broadcast kind of the city walk (CClientSendMessage.SendCityWalk)
        const int CityWalk = 5;
        const int LevelBoard = 1;
        const int ThroughBoard = 11;
        const int FlowerBoard = 14;
        //--- what a board ranks the roles by, for the boards whose value the stand-in keeps (the others are empty)
        static readonly Dictionary<int, Func<Role, int>> BoardValues = new Dictionary<int, Func<Role, int>>
        {
            { LevelBoard, r => r.Level },
            { ThroughBoard, r => (int)r.ThroughPoints },
            { FlowerBoard, FlowersGot },
        };
        //--- what one purchase of stamina gives (the client names no number)
        public const int StaminaBought = 50;
        public const int ErrorStaminaNotForSale = -104006;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_BROADCAST] = (s, b) => Broadcast(s, Serializer.Deserialize<C2SBroadcast>(b));
            routes[NetOpcodes_C2SEnum.C2S_CITY_HIDDEN] = (s, b) => Hidden(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_PLAYER_INFO] = (s, b) => PlayerInfo(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_RANK_LIST] = (s, b) => RankList(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_RANK_SET_STATE] = (s, b) => RankState(s, Serializer.Deserialize<C2SRankSetState>(b));
            routes[NetOpcodes_C2SEnum.C2S_STAMINA_BUY] = (s, b) => BuyStamina(s);
            routes[NetOpcodes_C2SEnum.C2S_CITY_STATUE] = (s, b) => Statues(s);
        }

        /// <summary>
        /// The statues of the cross-server seasons' champions (a PBStatue each): the stand-in plays
        /// no season, so only the champions the start made (--statues N) stand, as the first
        /// season's of the areas (PV_Part rows) in turn.
        /// </summary>
        void Statues(GameSession session)
        {
            S2CStatueList list = new S2CStatueList();
            List<int> areas = Tables.Get("PV_Part").Ids;
            for (int i = 0; i < State.Champions.Count && i < areas.Count; i++)
            {
                Role champion = State.Champions[i];
                PBStatue statue = new PBStatue();
                statue.season = 1;
                statue.date = State.ChampionsDate;
                statue.area = areas[i];
                statue.gateway_name = Settings.ForServer(champion.ServerId).ListedName;
                statue.role_name = champion.Name;
                statue.occupation = champion.Occupation;
                list.statue_list.Add(statue);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_CITY_STATUE, list);
        }

        /// <summary>
        /// The role's leaderboard state, and the stamina it bought today.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.rank_state = role.RankState;
            AddDayCount(data, DayCountEnum.DC_STAMINA_BUY, role.StaminaBuys);
        }

        /// <summary>
        /// As many buys a day as the role's Vip row's Sinew, at the client's prices (the n-th buy
        /// of the day: 1-4 cost 20 diamonds, 5-8 40, 9-20 80, then 200), up to the client's cap.
        /// </summary>
        void BuyStamina(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            int n = role.StaminaBuys + 1;
            int cost = n <= 4 ? 20 : n <= 8 ? 40 : n <= 20 ? 80 : 200;
            if (n > Tables.Get("Vip").Int(role.VipLevel, "Sinew") || role.Stamina >= SceneArea.MaxStamina)
            {
                Error(session, ErrorStaminaNotForSale);
                return;
            }
            if (role.Diamond < cost)
            {
                Error(session, BagArea.ErrorNoDiamond);
                return;
            }
            role.Diamond -= cost;
            role.StaminaBuys = n;
            role.Stamina = Math.Min(SceneArea.MaxStamina, role.Stamina + StaminaBought);
            BagArea.SendBalance(session);
            DayCount(session, DayCountEnum.DC_STAMINA_BUY, n);
            SceneArea.SendStamina(session);
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_STAMINA_BUY_SUCCESS);
        }

        /// <summary>
        /// The level board (1) ranks the roles shown on it by level, the trial tower's (11) the roles
        /// with tower points by them, the flower board (14) the roles given flowers by those; the
        /// stand-in keeps no values for the other boards, which are empty. The top ten, and the five
        /// around the role.
        /// </summary>
        void RankList(GameSession session, int board)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Func<Role, int> value;
            if (!BoardValues.TryGetValue(board, out value))
            {
                value = r => 0;
            }
            List<Role> ranked = State.Roles().FindAll(r => (r.RankState & (1 << (board - 1))) != 0 && value(r) > 0);
            ranked.Sort((a, b) => value(b) - value(a));
            S2CRankListWithRoleData resp = new S2CRankListWithRoleData();
            resp.rank_data = new S2CRankData();
            resp.rank_data.rank_type = board;
            resp.rank_data.update_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            resp.rank_data.rank_list = Rows(ranked, 0, 10, value);
            resp.role_rank_index = ranked.IndexOf(role) + 1;
            resp.role_rank_value = value(role);
            resp.rank_data_extra = Rows(ranked, Math.Max(0, ranked.IndexOf(role) - 2), 5, value);
            session.Send(NetOpcodes_S2CEnum.S2C_PVE_RANK_LIST, resp);
        }

        /// <summary>
        /// The flowers given to the role: its received records, collected or not.
        /// </summary>
        static int FlowersGot(Role role)
        {
            int count = 0;
            lock (role.FlowerRecords)
            {
                role.FlowerRecords.FindAll(f => !f.grant).ForEach(f => count += f.flower_count);
            }
            return count;
        }

        static S2CRankRowList Rows(List<Role> ranked, int from, int count, Func<Role, int> value)
        {
            S2CRankRowList rows = new S2CRankRowList();
            for (int i = from; i < ranked.Count && i < from + count; i++)
            {
                S2CRankRowData row = new S2CRankRowData();
                row.rank_index = i + 1;
                row.rank_value = value(ranked[i]);
                row.obj_id = ranked[i].RoleId;
                row.obj_name = ranked[i].Name;
                rows.rank_rows.Add(row);
            }
            return rows;
        }

        void RankState(GameSession session, C2SRankSetState req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            int bit = 1 << (req.rank_type - 1);
            role.RankState = req.state == 1 ? role.RankState | bit : role.RankState & ~bit;
            PBInt resp = new PBInt();
            resp.int_value = role.RankState;
            session.Send(NetOpcodes_S2CEnum.S2C_RANK_STATE, resp);
        }

        /// <summary>
        /// Another role's name, class, level and the items it wears.
        /// </summary>
        void PlayerInfo(GameSession session, long roleId)
        {
            Role other = State.FindRoleById(roleId);
            if (other == null)
            {
                Error(session, SocialArea.ErrorNoSuchRole);
                return;
            }
            S2CPlayerInfo resp = new S2CPlayerInfo();
            resp.role_id = other.RoleId;
            resp.role_name = other.Name;
            resp.occupation = other.Occupation;
            resp.battleAttr = SceneArea.Attr(other);
            resp.items.AddRange(other.Items.FindAll(i => BagArea.BagOf(i.item_slot) == BagArea.EquipBag));
            session.Send(NetOpcodes_S2CEnum.S2C_PLAYER_INFO, resp);
        }

        void Broadcast(GameSession session, C2SBroadcast req)
        {
            if (session.Role != null && req.broadcast_type == CityWalk)
            {
                State.CityWalk(session.Role, Serializer.Deserialize<S2CCityMoveNotify>(new MemoryStream(req.data)).position);
            }
            else if (session.Role != null && req.broadcast_type == TerritoryArea.FieldWalk)
            {
                State.TerritoryWalk(session.Role, Serializer.Deserialize<S2CGangBattleMoveNotify>(new MemoryStream(req.data)));
            }
        }

        void Hidden(GameSession session, int hide)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            role.HidesOthers = hide == 1;
            if (role.HidesOthers)
            {
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_HIDDEN_NET_PLAYER);
                return;
            }
            S2CCityEnter resp = new S2CCityEnter();
            resp.city_id = role.CityId;
            foreach (Role other in State.CityRoles(role))
            {
                resp.players.Add(Attr(other));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_DISPLAY_NET_PLAYER, resp);
        }

        public static PlayerAttr Attr(Role role)
        {
            PlayerAttr attr = new PlayerAttr();
            attr.role_id = role.RoleId;
            attr.name = role.Name;
            attr.level = role.Level;
            attr.occupation = role.Occupation;
            attr.cityPosition = role.CityPosition;
            attr.fashion_id = role.FashionId;
            return attr;
        }
    }

    public partial class ServerState
    {
        //--- the first season's champions (--statues N), and the day it ended
        public List<Role> Champions = new List<Role>();
        public string ChampionsDate;

        /// <summary>
        /// The first count of the other roles stand as the champions of the first season, which
        /// ended the day the server started.
        /// </summary>
        public void MakeChampions(int count)
        {
            Champions.AddRange(ArenaRanking.GetRange(0, Math.Min(count, ArenaRanking.Count)));
            ChampionsDate = DateTime.Today.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// The role (played on the session, or none) is shown in the city: the others there are told.
        /// </summary>
        public void EnterCity(Role role, int cityId, GameSession session)
        {
            if (session != null)
            {
                SetOnline(role, session);
            }
            role.CityId = cityId;
            role.InCity = true;
            S2CCityEnterNotify notify = new S2CCityEnterNotify();
            notify.player_attr = CityArea.Attr(role);
            ToCity(role, NetOpcodes_S2CEnum.S2C_ENTER_NOTIFY, notify);
        }

        public void CityWalk(Role role, PBVector3 position)
        {
            role.CityPosition = position;
            S2CCityMoveNotify notify = new S2CCityMoveNotify();
            notify.role_id = role.RoleId;
            notify.position = position;
            ToCity(role, NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY, notify);
        }

        /// <summary>
        /// The other roles shown in the role's city.
        /// </summary>
        public List<Role> CityRoles(Role role)
        {
            return Roles().FindAll(r => r != role && r.InCity && r.CityId == role.CityId);
        }

        public List<Role> Roles()
        {
            List<Role> roles = new List<Role>();
            lock (m_Lock)
            {
                foreach (Account account in m_Accounts)
                {
                    roles.AddRange(account.Roles);
                }
            }
            return roles;
        }

        public void ToCity<T>(Role role, int msgID, T msg)
        {
            foreach (Role other in CityRoles(role))
            {
                GameSession session = SessionOf(other);
                if (session != null && session.Role == other && !other.HidesOthers)
                {
                    session.Send(msgID, msg);
                }
            }
        }
    }
}
