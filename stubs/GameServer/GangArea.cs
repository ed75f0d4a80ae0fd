// A plain stand-in for the game's servers: the gangs (list, create, apply, members and their ranks, donations, prayers, buildings and skills, shop, boss).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Answers the gang screens from the gangs kept in ServerState, by the rules the client's gang
    /// code and its tables imply: positions 9 (leader) and 8 (assistant) manage, the Union table
    /// gives each level's experience and member cap, Build_Cont the donations, Build the buildings'
    /// costs, GameConfig 57 what a prayer adds. Online members hear what changes their gang.
    /// </summary>
    public class GangArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorGangNameTaken = -101001;
        public const int ErrorInGang = -101002;
        public const int ErrorNoGang = -101003;
        public const int ErrorGangPosition = -101004;
        public const int ErrorGangExp = -101005;
        public const int ErrorContribution = -101006;
        public const int ErrorGangFull = -101007;
        public const int ErrorDonateTimes = -101009;
        public const int ErrorPrayed = -101010;
        public const int ErrorBuildingLevel = -101011;
        public const int ErrorSoldOut = -101012;
        public const int ErrorGvgReady = -101013;
        public const int ErrorNoBoss = -101014;
        public const int ErrorNoGvgAward = -101015;

        public const int PositionMember = 0;
        //--- a gang battle lobby member's status (the client's MemberState)
        public const int GvgJoining = 1;
        public const int GvgFighting = 2;
        public const int PositionAssistant = 8;
        public const int PositionLeader = 9;
        public const int PageSize = 10;
        //--- diamonds a refresh of the gang shop costs (the client's CPlayerConfig.GemBusinessRefreshNum)
        public const int ShopRefreshDiamonds = 10;
        //--- the gang battle's Activity row
        public const int GvgActivity = 503;
        //--- the GameConfig row of the minutes from a boss's call to the next call
        public const int ConfigBossCallMinutes = 100;
        const string NameTail = "$@concat@$";
        //--- the broadcast (S2C_SPLURGE) of a gang founded, to every role online (Texts 6201: the founder, the gang)
        public const int SplurgeGangFounded = 1;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GANG_ENTER] = (s, b) => Enter(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_LIST] = (s, b) => List(s, Serializer.Deserialize<PBInt>(b).int_value, string.Empty);
            routes[NetOpcodes_C2SEnum.C2S_GANG_SEARCH] = (s, b) => { S2CGangSearch req = Serializer.Deserialize<S2CGangSearch>(b); List(s, req.page, req.name ?? string.Empty); };
            routes[NetOpcodes_C2SEnum.C2S_GANG_CREATE] = (s, b) => Create(s, Serializer.Deserialize<PBString>(b).str_value ?? string.Empty);
            routes[NetOpcodes_C2SEnum.C2S_GANG_APPLY] = (s, b) => Apply(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GET_MEMBER_DATA] = (s, b) => Members(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_APPLY_LIST] = (s, b) => ApplyList(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_APPROVE] = (s, b) => Approve(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_REJECT] = (s, b) => Reject(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_APPOINT] = (s, b) => Appoint(s, Serializer.Deserialize<C2SGangAppoint>(b));
            routes[NetOpcodes_C2SEnum.C2S_GANG_DISMISS] = (s, b) => Dismiss(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_CHANGE_LEADER] = (s, b) => ChangeLeader(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_INTRO_MODIFY] = (s, b) => Intro(s, Serializer.Deserialize<PBString>(b).str_value ?? string.Empty);
            routes[NetOpcodes_C2SEnum.C2S_GANG_LEVELUP] = (s, b) => LevelUp(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_DISBAND] = (s, b) => Disband(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_QUIT] = (s, b) => Quit(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_AUTO_APPROVE] = (s, b) => AutoApprove(s, Serializer.Deserialize<PBGangAutoApprove>(b));
            routes[NetOpcodes_C2SEnum.C2S_GANG_DONATE] = (s, b) => Donate(s, Serializer.Deserialize<PBGangDonate>(b).id);
            routes[NetOpcodes_C2SEnum.C2S_GANG_DONATE_LIST] = (s, b) => DonateList(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_PRAY] = (s, b) => Pray(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_PRAY_LIST] = (s, b) => PrayList(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BUILD_GET_BASE_DATA] = (s, b) => Buildings(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_BUILDING] = (s, b) => UpgradeBuilding(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_SKILL] = (s, b) => UpgradeSkill(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_OPEN] = (s, b) => BossOpen(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_CALL] = (s, b) => BossCall(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_SCENE_ENTER] = (s, b) => BossEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GANG_SHOP_DATA_GET] = (s, b) => Shop(s, false);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GVG_OPEN] = (s, b) => GvgLobby(s, false);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GVG_READY] = (s, b) => GvgLobby(s, true);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GVG_CLOSE] = (s, b) => GvgClose(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_SHOP_DIAMOND_FLUSH] = (s, b) => Shop(s, true);
            routes[NetOpcodes_C2SEnum.C2S_GANG_SHOP_CHARGE] = (s, b) => ShopBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (State.GangLock)
            {
                Gang gang = State.GangOf(role);
                data.role_attr.gang_id = gang == null ? 0 : gang.Id;
                AddDayCount(data, DayCountEnum.DAY_PRAY_COUNT, role.PrayedToday ? 1 : 0);
                foreach (int row in Tables.Get("Build_Cont").Ids)
                {
                    int type = Tables.Get("Build_Cont").Int(row, "Type");
                    AddDayCount(data, DonateTimesType(type), DonatesLeft(role, type));
                }
            }
        }

        /// <summary>
        /// The client's day counter of each donation kind (GangContributeCell's G_MoneyType).
        /// </summary>
        static DayCountEnum DonateTimesType(int type)
        {
            return type == 2 ? DayCountEnum.GANG_DONATE_BLUE_TIMES : type == 3 ? DayCountEnum.GANG_DONATE_RED_TIMES : DayCountEnum.GANG_DONATE_MONEY_TIMES;
        }

        static int DonatesLeft(Role role, int type)
        {
            int done;
            role.GangDonates.TryGetValue(type, out done);
            Tables table = Tables.Get("Build_Cont");
            return Math.Max(0, table.Int(table.Find("Type", type), "Times") - done);
        }

        //--- the gang's state as the client's messages carry it

        public static PBGang Message(Gang gang)
        {
            PBGang msg = new PBGang();
            msg.gang_id = gang.Id;
            msg.gang_name = gang.Name;
            GangMember leader = gang.Members.Find(m => m.Position == PositionLeader);
            msg.leader_id = leader == null ? 0 : leader.Role.RoleId;
            msg.leader_name = leader == null ? string.Empty : leader.Role.Name;
            msg.gang_exp = gang.Exp;
            msg.gang_level = gang.Level;
            msg.add_time = gang.AddTime;
            msg.member_num = gang.Members.Count;
            msg.member_total = MemberCap(gang.Level);
            msg.intro = gang.Intro;
            msg.min_level = gang.MinLevel;
            msg.min_combat_power = gang.MinPower;
            msg.auto_approve = gang.AutoApprove;
            return msg;
        }

        public static PBGangMember Message(ServerState state, Gang gang, GangMember member)
        {
            PBGangMember msg = new PBGangMember();
            msg.gang_id = gang == null ? 0 : gang.Id;
            msg.gang_position = member.Position;
            msg.gang_contribution = member.Contribution;
            msg.gang_contribution_aggregate = member.ContributionAggregate;
            msg.member_role_id = member.Role.RoleId;
            msg.member_role_name = member.Role.Name;
            msg.member_level = member.Role.Level;
            msg.online = state.SessionOf(member.Role) != null ? 1 : 0;
            msg.member_last_logout_time = Math.Max(member.Role.LastOnline, member.Role.CreateTime);
            return msg;
        }

        public static PBGangMember Applicant(ServerState state, Gang gang, Role role)
        {
            return Message(state, gang, new GangMember(role, PositionMember));
        }

        public static int MemberCap(int level)
        {
            return Tables.Get("Union").Int(level, "Member");
        }

        void DayCount(Role role, DayCountEnum type, int count)
        {
            State.SendTo(role, NetOpcodes_S2CEnum.S2C_DAY_COUNT_UPDATE, DayCountOf(type, count));
        }

        /// <summary>
        /// The requesting role with its gang and its member record (both null without a gang), or
        /// false when no role has entered on this connection.
        /// </summary>
        bool Caller(GameSession session, out Role role, out Gang gang, out GangMember me)
        {
            role = session.Role;
            gang = null;
            me = null;
            if (role == null)
            {
                return false;
            }
            State.SetOnline(role, session);
            gang = State.GangOf(role);
            me = gang == null ? null : gang.Find(role.RoleId);
            return true;
        }

        /// <summary>
        /// The caller's gang and record when the caller holds at least this position; else an
        /// error is sent and false returned.
        /// </summary>
        bool Manager(GameSession session, int position, out Role role, out Gang gang, out GangMember me)
        {
            if (!Caller(session, out role, out gang, out me))
            {
                return false;
            }
            if (gang == null)
            {
                Error(session, ErrorNoGang);
                return false;
            }
            if (me.Position < position)
            {
                Error(session, ErrorGangPosition);
                return false;
            }
            return true;
        }

        //--- J01: enter, list, search, create, apply

        void Enter(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang != null)
                {
                    session.Send(NetOpcodes_S2CEnum.S2C_GET_CURRENT_GANG, Message(gang));
                    GvgRunning(session);
                    return;
                }
                S2CAppliedGangDataList applied = new S2CAppliedGangDataList();
                foreach (Gang other in State.Gangs)
                {
                    if (other.Applicants.Contains(role))
                    {
                        S2CAppliedGangDataRow row = new S2CAppliedGangDataRow();
                        row.gang_id = other.Id;
                        applied.gangData.Add(row);
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_APPLIED_LIST, applied);
                List(session, 1, string.Empty);
            }
        }

        /// <summary>
        /// The gang battle runs all day (its Activity row): a member hears it on the way into his gang.
        /// </summary>
        static void GvgRunning(GameSession session)
        {
            PBActivity battle = new PBActivity();
            battle.activity_id = GvgActivity;
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_START, battle);
        }

        /// <summary>
        /// One page (from 1) of the gangs whose name holds the text, highest level first, with the
        /// city each holds.
        /// </summary>
        void List(GameSession session, int page, string name)
        {
            lock (State.GangLock)
            {
                List<Gang> gangs = State.Gangs.FindAll(g => g.Name.Contains(name));
                gangs.Sort((a, b) => a.Level != b.Level ? b.Level.CompareTo(a.Level) : a.Id.CompareTo(b.Id));
                S2CGangList resp = new S2CGangList();
                for (int i = Math.Max(0, page - 1) * PageSize; i < gangs.Count && i < Math.Max(1, page) * PageSize; i++)
                {
                    PBGang msg = Message(gangs[i]);
                    foreach (KeyValuePair<int, Gang> owner in State.TerritoryOwners)
                    {
                        if (owner.Value == gangs[i])
                        {
                            msg.territory_name = Tables.Get("GangTower").Str(owner.Key, "Name");
                        }
                    }
                    resp.gang.Add(msg);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_LIST, resp);
            }
        }

        /// <summary>
        /// The client sends the name with a marker and its own texts after it: the name is what
        /// stands before the marker.
        /// </summary>
        void Create(GameSession session, string text)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                int tail = text.IndexOf(NameTail);
                string name = (tail < 0 ? text : text.Substring(0, tail)).Trim();
                if (gang != null)
                {
                    Error(session, ErrorInGang);
                    return;
                }
                if (name.Length == 0 || State.Gangs.Exists(g => g.Name == name))
                {
                    Error(session, ErrorGangNameTaken);
                    return;
                }
                gang = State.CreateGang(role, name);
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_CREATE, Message(gang));
                S2CSplurge splurge = new S2CSplurge();
                splurge.role_name = role.Name;
                splurge.type = SplurgeGangFounded;
                splurge.param1 = name;
                foreach (GameSession other in State.OnlineSessions().FindAll(o => o.Role != null))
                {
                    State.SendTo(other.Role, NetOpcodes_S2CEnum.S2C_SPLURGE, splurge);
                }
                GvgRunning(session);
                foreach (Role seeker in State.GangSeekers)
                {
                    if (State.GangOf(seeker) == null)
                    {
                        State.GangApply(gang, seeker);
                    }
                }
            }
        }

        /// <summary>
        /// The applicant hears that it applied; the gang's online managers hear of the applicant.
        /// A gang that approves on its own takes an applicant who meets its level at once.
        /// </summary>
        void Apply(GameSession session, long gangId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang != null)
                {
                    Error(session, ErrorInGang);
                    return;
                }
                Gang target = State.FindGang(gangId);
                if (target == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                State.GangApply(target, role);
            }
        }

        //--- J02: members, applicants, ranks, intro, level, disband, quit

        void Members(GameSession session, long gangId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                Gang target = State.FindGang(gangId);
                S2CGangMemberList resp = new S2CGangMemberList();
                if (target != null)
                {
                    foreach (GangMember member in target.Members)
                    {
                        resp.member.Add(Message(State, target, member));
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_MEMBER_LIST, resp);
            }
        }

        void ApplyList(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                S2CGangMemberList resp = new S2CGangMemberList();
                foreach (Role applicant in gang.Applicants)
                {
                    resp.member.Add(Applicant(State, gang, applicant));
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_APPLY_LIST, resp);
            }
        }

        void Approve(GameSession session, long roleId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                Role applicant = gang.Applicants.Find(r => r.RoleId == roleId);
                if (applicant == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                if (gang.Members.Count >= MemberCap(gang.Level))
                {
                    Error(session, ErrorGangFull);
                    return;
                }
                if (State.GangOf(applicant) != null)
                {
                    gang.Applicants.Remove(applicant);
                    Error(session, ErrorInGang);
                    return;
                }
                State.GangJoin(gang, applicant);
            }
        }

        void Reject(GameSession session, long roleId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                gang.Applicants.RemoveAll(r => r.RoleId == roleId);
                PBLong resp = new PBLong();
                resp.long_value = roleId;
                foreach (GangMember member in gang.Members.ToArray())
                {
                    if (member.Position >= PositionAssistant)
                    {
                        State.SendTo(member.Role, NetOpcodes_S2CEnum.S2C_GANG_REJECT, resp);
                    }
                }
            }
        }

        /// <summary>
        /// The leader makes a member assistant (8) or member (0); the leader's own post passes only
        /// through a change of leader.
        /// </summary>
        void Appoint(GameSession session, C2SGangAppoint req)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                GangMember target = gang.Find(req.role_id);
                if (target == null || target == me || req.position >= PositionLeader || req.position < PositionMember)
                {
                    Error(session, ErrorGangPosition);
                    return;
                }
                target.Position = req.position;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_APPOINT, Message(State, gang, target));
            }
        }

        /// <summary>
        /// A manager puts out a member of a lower position.
        /// </summary>
        void Dismiss(GameSession session, long roleId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                GangMember target = gang.Find(roleId);
                if (target == null || target.Position >= me.Position)
                {
                    Error(session, ErrorGangPosition);
                    return;
                }
                PBLong resp = new PBLong();
                resp.long_value = roleId;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_DISMISS, resp);
                gang.Members.Remove(target);
            }
        }

        void ChangeLeader(GameSession session, long roleId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                GangMember target = gang.Find(roleId);
                if (target == null || target == me)
                {
                    Error(session, ErrorGangPosition);
                    return;
                }
                target.Position = PositionLeader;
                me.Position = PositionMember;
                S2CGangMakeOver resp = new S2CGangMakeOver();
                resp.curr_leader_id = target.Role.RoleId;
                resp.curr_leader_name = target.Role.Name;
                resp.ex_leader_id = role.RoleId;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_CHANGE_GANG_LEADER_SUCCESS, resp);
            }
        }

        void Intro(GameSession session, string intro)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                gang.Intro = intro;
                PBString resp = new PBString();
                resp.str_value = intro;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_CHANGE_INTRO, resp);
            }
        }

        /// <summary>
        /// The Union row of the gang's level names the experience the next level takes (-1 at the
        /// top); it is spent.
        /// </summary>
        void LevelUp(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                Tables union = Tables.Get("Union");
                int need = union.Has(gang.Level) ? union.Int(gang.Level, "Exp") : -1;
                if (need < 0 || !union.Has(gang.Level + 1))
                {
                    Error(session, ErrorBuildingLevel);
                    return;
                }
                if (gang.Exp < need)
                {
                    Error(session, ErrorGangExp);
                    return;
                }
                gang.Exp -= need;
                gang.Level++;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_LEVEL_UP, Message(gang));
            }
        }

        void Disband(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                State.Gangs.Remove(gang);
                foreach (GangMember member in gang.Members)
                {
                    State.SendTo(member.Role, NetOpcodes_S2CEnum.S2C_GANG_DISBAND, new PBInt());
                }
            }
        }

        /// <summary>
        /// A leader disbands rather than quits.
        /// </summary>
        void Quit(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                if (me.Position == PositionLeader)
                {
                    Error(session, ErrorGangPosition);
                    return;
                }
                PBLong resp = new PBLong();
                resp.long_value = role.RoleId;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_QUIT, resp);
                gang.Members.Remove(me);
            }
        }

        void AutoApprove(GameSession session, PBGangAutoApprove req)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                gang.AutoApprove = req.isAuto;
                gang.MinLevel = req.min_level;
                gang.MinPower = req.min_combat_power;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_AUTO_APPROVE, req);
            }
        }

        //--- J03: donations

        /// <summary>
        /// The Build_Cont row of that type: Num of its money (1 money, 2 and 3 diamonds) for Cont
        /// contribution and gang experience, Times a day.
        /// </summary>
        void Donate(GameSession session, int type)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                Tables table = Tables.Get("Build_Cont");
                int row = table.Find("Type", type);
                if (gang == null || row < 0)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                if (DonatesLeft(role, type) <= 0)
                {
                    Error(session, ErrorDonateTimes);
                    return;
                }
                int cost = table.Int(row, "Num");
                if (!(type == 1 ? BagArea.PayMoney(session, cost) : BagArea.PayDiamond(session, cost)))
                {
                    return;
                }
                int done;
                role.GangDonates.TryGetValue(type, out done);
                role.GangDonates[type] = done + 1;
                DayCount(role, DonateTimesType(type), DonatesLeft(role, type));

                int cont = table.Int(row, "Cont");
                me.Contribution += cont;
                me.ContributionAggregate += cont;
                gang.Exp += cont;
                S2CDonateData log = new S2CDonateData();
                log.role_id = role.RoleId;
                log.role_name = role.Name;
                log.gang_id = gang.Id;
                log.add_exp = cont;
                log.addTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                gang.DonateLog.Insert(0, log);

                S2CGangMemberDonateData resp = new S2CGangMemberDonateData();
                resp.role_id = role.RoleId;
                resp.role_name = role.Name;
                resp.offset = cont;
                resp.gang_exp = gang.Exp;
                resp.member_contribute = me.Contribution;
                resp.member_contribute_aggregate = me.ContributionAggregate;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_DONATE, resp);
            }
        }

        void DonateList(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                S2CGangDonateList resp = new S2CGangDonateList();
                if (gang != null)
                {
                    resp.data.AddRange(gang.DonateLog);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_DONATE_LIST, resp);
            }
        }

        //--- J04: prayers

        /// <summary>
        /// Once a day; adds GameConfig 57 to the member's contribution and the gang's experience,
        /// as the client adds it on its side.
        /// </summary>
        void Pray(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                if (role.PrayedToday)
                {
                    Error(session, ErrorPrayed);
                    return;
                }
                role.PrayedToday = true;
                DayCount(role, DayCountEnum.DAY_PRAY_COUNT, 1);
                int add = Tables.GameConfig.Int(57, "Param");
                me.Contribution += add;
                me.ContributionAggregate += add;
                gang.Exp += add;
                S2CPrayData pray = new S2CPrayData();
                pray.role_id = role.RoleId;
                pray.role_name = role.Name;
                pray.gang_id = gang.Id;
                pray.addTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                gang.PrayLog.Insert(0, pray);
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_PRAY, pray);
            }
        }

        void PrayList(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                S2CGangPrayList resp = new S2CGangPrayList();
                if (gang != null)
                {
                    resp.data.AddRange(gang.PrayLog);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_PRAY_LIST, resp);
            }
        }

        //--- J05: buildings and skills

        void Buildings(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                S2CGangBuildingInitData resp = new S2CGangBuildingInitData();
                if (gang != null)
                {
                    foreach (int row in Tables.Get("BuildDesc").Ids)
                    {
                        resp.building.Add(Building(gang, row));
                    }
                    foreach (KeyValuePair<int, int> skill in role.GangSkills)
                    {
                        Skill msg = new Skill();
                        msg.skill_id = skill.Key;
                        msg.level = skill.Value;
                        resp.skills.Add(msg);
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BUILDING_LIST, resp);
            }
        }

        static S2CGangBuilding Building(Gang gang, int category)
        {
            int level;
            gang.Buildings.TryGetValue(category, out level);
            S2CGangBuilding msg = new S2CGangBuilding();
            msg.gang_id = gang.Id;
            msg.building_category = category;
            msg.building_level = level;
            return msg;
        }

        /// <summary>
        /// The leader builds up to the gang's level, paying the next level's Build money out of the
        /// gang's experience.
        /// </summary>
        void UpgradeBuilding(GameSession session, int category)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionLeader, out role, out gang, out me))
                {
                    return;
                }
                int level;
                gang.Buildings.TryGetValue(category, out level);
                if (!Tables.Get("BuildDesc").Has(category) || !Tables.Get("Build").Has(level + 1) || level >= gang.Level)
                {
                    Error(session, ErrorBuildingLevel);
                    return;
                }
                int cost = Tables.Get("Build").Int(level + 1, "money");
                if (gang.Exp < cost)
                {
                    Error(session, ErrorGangExp);
                    return;
                }
                gang.Exp -= cost;
                gang.Buildings[category] = level + 1;
                S2CGangBuildingUpgrade resp = new S2CGangBuildingUpgrade();
                resp.building = Building(gang, category);
                resp.gang_exp = gang.Exp;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_BUILDING_UPGRADE, resp);
            }
        }

        /// <summary>
        /// A skill of a building (BuildDesc's Skill columns) rises to ten levels a building level,
        /// for the Cost table's Contribution_N of the next level out of the member's contribution.
        /// </summary>
        void UpgradeSkill(GameSession session, int skillId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                int category = 0;
                Tables desc = Tables.Get("BuildDesc");
                foreach (int row in desc.Ids)
                {
                    foreach (string field in desc.Fields)
                    {
                        if (field.StartsWith("Skill") && desc.Str(row, field) == skillId.ToString())
                        {
                            category = row;
                        }
                    }
                }
                int buildingLevel;
                gang.Buildings.TryGetValue(category, out buildingLevel);
                int level;
                role.GangSkills.TryGetValue(skillId, out level);
                Tables skills = Tables.Get("Skills");
                Tables costs = Tables.Get("Cost");
                if (category == 0 || !skills.Has(skillId) || !costs.Has(level + 1) || level >= buildingLevel * 10)
                {
                    Error(session, ErrorBuildingLevel);
                    return;
                }
                int need = costs.Int(level + 1, "Contribution_" + skills.Int(skillId, "Contribution"));
                if (me.Contribution < need)
                {
                    Error(session, ErrorContribution);
                    return;
                }
                me.Contribution -= need;
                role.GangSkills[skillId] = level + 1;
                S2CGangMemberAttr attr = new S2CGangMemberAttr();
                attr.role_id = role.RoleId;
                attr.contribution = me.Contribution;
                attr.contribution_aggregate = me.ContributionAggregate;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_CON_LOSE, attr);
                Skill resp = new Skill();
                resp.skill_id = skillId;
                resp.level = level + 1;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_SKILL_UPGRADE, resp);
            }
        }

        //--- J06: the gang shop

        /// <summary>
        /// A member's own stock: one of each item the item table prices in contribution (Expend_1),
        /// in slots from 1; a diamond refresh restocks what was bought.
        /// </summary>
        void Shop(GameSession session, bool refresh)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                if (refresh && !BagArea.PayDiamond(session, ShopRefreshDiamonds))
                {
                    return;
                }
                if (refresh || role.GangShop.Count == 0)
                {
                    role.GangShop.Clear();
                    foreach (int id in Tables.Item.Ids)
                    {
                        if (Tables.Item.Int(id, "Expend_1") > 0)
                        {
                            PBGangShopItem item = new PBGangShopItem();
                            item.shop_pos = role.GangShop.Count + 1;
                            item.item_id = id;
                            item.amount = 1;
                            role.GangShop.Add(item);
                        }
                    }
                }
                S2CGangShopItemList resp = new S2CGangShopItemList();
                resp.item.AddRange(role.GangShop);
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_SHOP_DATA_GET, resp);
            }
        }

        /// <summary>
        /// The request names the item (the tooltip's buy button sends its id); the answer names
        /// its slot.
        /// </summary>
        void ShopBuy(GameSession session, int itemId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                PBGangShopItem item = role.GangShop.Find(i => i.item_id == itemId && i.chargeTime == 0);
                if (item == null)
                {
                    Error(session, ErrorSoldOut);
                    return;
                }
                int cost = Tables.Item.Int(itemId, "Expend_1");
                if (me.Contribution < cost)
                {
                    Error(session, ErrorContribution);
                    return;
                }
                if (!BagArea.GiveItem(session, itemId, item.amount))
                {
                    return;
                }
                me.Contribution -= cost;
                item.chargeTime = 1;
                S2CGangMemberAttr attr = new S2CGangMemberAttr();
                attr.role_id = role.RoleId;
                attr.contribution = me.Contribution;
                attr.contribution_aggregate = me.ContributionAggregate;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_CON_LOSE, attr);
                PBInt resp = new PBInt();
                resp.int_value = item.shop_pos;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_SHOP_CHARGE, resp);
            }
        }

        //--- J08: the gang battle's lobby (a join pairs the gang with another: GvgArea)

        public static S2CGvGGangOpen GvgOpen(ServerState state, Gang gang, Role role)
        {
            S2CGvGGangOpen open = new S2CGvGGangOpen();
            open.on = true;
            open.room_close = state.GvgBattles.Exists(b => Array.IndexOf(b.Sides, gang) >= 0);
            open.award = role.GvgResults.Count > 0;
            foreach (KeyValuePair<Role, int> entry in gang.GvgLobby)
            {
                S2CGvGMember member = new S2CGvGMember();
                member.role_id = entry.Key.RoleId;
                member.role_name = entry.Key.Name;
                member.status = entry.Value;
                member.kill_count = entry.Key.GvgKills;
                open.item.Add(member);
            }
            return open;
        }

        /// <summary>
        /// A member who opens the lobby is listed in it; one who joins is listed as joining, once,
        /// and the lobby hears of it.
        /// </summary>
        void GvgLobby(GameSession session, bool join)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                int status;
                gang.GvgLobby.TryGetValue(role, out status);
                if (join && status == GvgJoining)
                {
                    Error(session, ErrorGvgReady);
                    return;
                }
                gang.GvgLobby[role] = join ? GvgJoining : status;
                if (!join)
                {
                    session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_OPEN, GvgOpen(State, gang, role));
                    return;
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_READY, GvgOpen(State, gang, role));
                foreach (Role other in new List<Role>(gang.GvgLobby.Keys))
                {
                    State.SendTo(other, NetOpcodes_S2CEnum.S2C_GANG_GV_G_OPEN, GvgOpen(State, gang, other));
                }
                State.GvgMatch(gang);
            }
        }

        void GvgClose(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me) || gang == null)
                {
                    return;
                }
                gang.GvgLobby.Remove(role);
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_GANG_GV_G_CLOSE);
            }
        }

        //--- J07: the gang boss

        /// <summary>
        /// The boss panel: the Build_Boss row now called (none until one is), and the times each
        /// boss scene was called.
        /// </summary>
        void BossOpen(GameSession session)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Caller(session, out role, out gang, out me))
                {
                    return;
                }
                if (gang == null)
                {
                    Error(session, ErrorNoGang);
                    return;
                }
                S2CBossStatus status = BossStatus(gang);
                status.awards.AddRange(BossArea.GangBossAwards(State, gang, role));
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_BOSS_OPEN, status);
            }
        }

        S2CBossStatus BossStatus(Gang gang)
        {
            S2CBossStatus msg = new S2CBossStatus();
            //--- the fight's seconds left, then the seconds until the next call (GameConfig 100's minutes from the call)
            int since = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - gang.BossCallTime);
            int fight = gang.BossId == 0 ? 0 : Tables.Get("Build_Boss").Int(gang.BossId, "FightTime") * 60 - since;
            msg.open = fight > 0 ? 1 : 0;
            msg.fight_cd_time = Math.Max(fight, 0);
            msg.call_cd_time = gang.BossId == 0 ? 0 : Math.Max(Tables.GameConfig.Int(ConfigBossCallMinutes, "Param") * 60 - since, 0);
            msg.ndb_id = gang.BossId;
            msg.call_role_name = gang.BossCaller ?? string.Empty;
            foreach (KeyValuePair<int, int> called in gang.BossCalls)
            {
                PBBossHistory history = new PBBossHistory();
                history.sence_id = called.Key;
                history.times = called.Value;
                msg.history.Add(history);
            }
            return msg;
        }

        /// <summary>
        /// A manager calls the Build_Boss row of that scene, up to its Times a day; the members
        /// online hear of it, and the caller gets the row's ItemId, ItemNum.
        /// </summary>
        void BossCall(GameSession session, int sceneId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionAssistant, out role, out gang, out me))
                {
                    return;
                }
                Tables bosses = Tables.Get("Build_Boss");
                int boss = bosses.Find("SenceId", sceneId);
                int times;
                gang.BossCalls.TryGetValue(sceneId, out times);
                if (boss < 0 || times >= bosses.Int(boss, "Times"))
                {
                    Error(session, ErrorBuildingLevel);
                    return;
                }
                gang.BossId = boss;
                gang.BossCaller = role.Name;
                gang.BossCallTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                gang.BossCalls[sceneId] = times + 1;
                State.SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_BOSS_OPEN, BossStatus(gang));
                session.Send(NetOpcodes_S2CEnum.S2C_BOSS_CALL_AWARD, AwardArea.GiveItemAward(session, bosses, boss));
            }
        }

        /// <summary>
        /// A member enters the scene of the boss the gang called, as a stage is entered.
        /// </summary>
        void BossEnter(GameSession session, int sceneId)
        {
            lock (State.GangLock)
            {
                Role role; Gang gang; GangMember me;
                if (!Manager(session, PositionMember, out role, out gang, out me))
                {
                    return;
                }
                Tables bosses = Tables.Get("Build_Boss");
                if (gang.BossId == 0 || bosses.Int(gang.BossId, "SenceId") != sceneId)
                {
                    Error(session, ErrorNoBoss);
                    return;
                }
                role.InScene = sceneId;
                role.Relives = 0;
                S2CBossEnter resp = new S2CBossEnter();
                resp.scene_id = sceneId;
                resp.current_unique_skill_times = SceneArea.UniqueSkillUsed(role, sceneId);
                resp.left_cd = (int)Math.Max(0, role.ReliveTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                resp.players.AddRange(gang.Members.ConvertAll(m => m.Role).FindAll(r => r == role || r.BossFight == BossArea.FightGang).ConvertAll(BossArea.Fighter));
                session.Send(NetOpcodes_S2CEnum.S2C_ENTER_GANG_BOSS_SCENE, resp);
            }
        }
    }

    public class Gang
    {
        public long Id;
        public string Name;
        public int Level = 1;
        public int Exp;
        public int AddTime;
        public string Intro = string.Empty;
        public bool AutoApprove;
        public int MinLevel;
        public int MinPower;
        public List<GangMember> Members = new List<GangMember>();
        public List<Role> Applicants = new List<Role>();
        public List<S2CDonateData> DonateLog = new List<S2CDonateData>();
        public List<S2CPrayData> PrayLog = new List<S2CPrayData>();
        //--- building category -> level
        public Dictionary<int, int> Buildings = new Dictionary<int, int>();
        public int BossId;
        public string BossCaller;
        public long BossCallTime;
        //--- boss scene -> times called
        public Dictionary<int, int> BossCalls = new Dictionary<int, int>();
        //--- the roles in the gang battle's lobby, with their status
        public Dictionary<Role, int> GvgLobby = new Dictionary<Role, int>();

        public GangMember Find(long roleId)
        {
            return Members.Find(m => m.Role.RoleId == roleId);
        }
    }

    public class GangMember
    {
        public Role Role;
        public int Position;
        public int Contribution;
        public int ContributionAggregate;

        public GangMember(Role role, int position)
        {
            Role = role;
            Position = position;
        }
    }

    public partial class Role
    {
        public bool PrayedToday;
        //--- donation type -> times today
        public Dictionary<int, int> GangDonates = new Dictionary<int, int>();
        //--- gang skill -> level
        public Dictionary<int, int> GangSkills = new Dictionary<int, int>();
        public List<PBGangShopItem> GangShop = new List<PBGangShopItem>();
    }

    public partial class ServerState
    {
        public readonly object GangLock = new object();
        public List<Gang> Gangs = new List<Gang>();
        //--- other roles with no gang of their own, who apply to the gangs players found
        public List<Role> GangSeekers = new List<Role>();
        private long m_NextGangId = 1;

        public Gang FindGang(long gangId)
        {
            lock (GangLock)
            {
                return Gangs.Find(g => g.Id == gangId);
            }
        }

        public void SendToGang<T>(Gang gang, int msgID, T msg)
        {
            foreach (GangMember member in gang.Members.ToArray())
            {
                SendTo(member.Role, msgID, msg);
            }
        }

        public Gang GangOf(Role role)
        {
            lock (GangLock)
            {
                return Gangs.Find(g => g.Find(role.RoleId) != null);
            }
        }

        public Gang CreateGang(Role leader, string name)
        {
            lock (GangLock)
            {
                Gang gang = new Gang();
                gang.Id = m_NextGangId++;
                gang.Name = name;
                gang.AddTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                gang.Members.Add(new GangMember(leader, GangArea.PositionLeader));
                foreach (Gang other in Gangs)
                {
                    other.Applicants.Remove(leader);
                }
                Gangs.Add(gang);
                return gang;
            }
        }

        /// <summary>
        /// The applicant hears that it applied; the gang's online managers hear of the applicant.
        /// A gang that approves on its own takes an applicant who meets its level at once.
        /// </summary>
        public void GangApply(Gang gang, Role role)
        {
            lock (GangLock)
            {
                if (!gang.Applicants.Contains(role))
                {
                    gang.Applicants.Add(role);
                }
                PBGangMember applicant = GangArea.Applicant(this, gang, role);
                SendTo(role, NetOpcodes_S2CEnum.S2C_GANG_APPLY, applicant);
                if (gang.AutoApprove && role.Level >= gang.MinLevel && gang.Members.Count < GangArea.MemberCap(gang.Level))
                {
                    GangJoin(gang, role);
                    return;
                }
                foreach (GangMember member in gang.Members.ToArray())
                {
                    if (member.Position >= GangArea.PositionAssistant)
                    {
                        SendTo(member.Role, NetOpcodes_S2CEnum.S2C_GANG_APPLY, applicant);
                    }
                }
            }
        }

        /// <summary>
        /// The role leaves every other gang's applicants and joins; it and the members hear of it.
        /// </summary>
        public void GangJoin(Gang gang, Role role)
        {
            lock (GangLock)
            {
                foreach (Gang other in Gangs)
                {
                    other.Applicants.Remove(role);
                }
                GangMember member = new GangMember(role, GangArea.PositionMember);
                gang.Members.Add(member);
                SendToGang(gang, NetOpcodes_S2CEnum.S2C_GANG_APPROVE, GangArea.Message(this, gang, member));
            }
        }

        /// <summary>
        /// Of the other roles (at the start the only ones in the arena's ranking), the first count
        /// lead a gang each, named after its leader, which takes applicants on its own; the rest
        /// apply to each gang a player founds.
        /// </summary>
        public void MakeOtherGangs(int count)
        {
            for (int i = 0; i < ArenaRanking.Count && count > 0; i++)
            {
                if (i < count)
                {
                    CreateGang(ArenaRanking[i], ArenaRanking[i].Name).AutoApprove = true;
                }
                else
                {
                    GangSeekers.Add(ArenaRanking[i]);
                }
            }
        }

        /// <summary>
        /// A role of the server's own that no one plays: another player for a gang.
        /// </summary>
        public Role CreateOtherRole(string name, int level)
        {
            lock (m_Lock)
            {
                Role role = new Role();
                role.RoleId = m_NextRoleId++;
                role.Name = name;
                role.Level = level;
                return role;
            }
        }
    }
}
