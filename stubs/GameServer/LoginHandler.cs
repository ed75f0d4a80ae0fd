// A plain stand-in for the game's servers: the answers to the client's start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Session created on connect; then server time, device passport, auth, role summary, random
    /// name, create role, enter (the arena-info list first, then the enter data and, with a VIP
    /// level, that level and the charges), the role's skills, city enter, ping and the keep-alive
    /// and file reports of the loading, each read with the client's own message classes and
    /// answered from the request and the server's state. An account's roles are those made on this
    /// server of the list. Other requests are logged and left unanswered.
    /// </summary>
    public class LoginHandler
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorAuthFailed = -100101;
        public const int ErrorNotLoggedIn = -100102;
        public const int ErrorNoRole = -100103;
        public const int ErrorAccountNameTaken = -100104;
        public const int ErrorRoleNameTaken = -100105;

        private ServerSettings m_Settings;
        private ServerState m_State;
        private List<RequestArea> m_Areas;
        private Dictionary<int, Action<GameSession, MemoryStream>> m_Routes = new Dictionary<int, Action<GameSession, MemoryStream>>();
        //--- the session each logged-in account plays on
        private Dictionary<long, GameSession> m_Online = new Dictionary<long, GameSession>();
        private HashSet<GameSession> m_GmPopped = new HashSet<GameSession>();

        public LoginHandler(ServerSettings settings, ServerState state)
        {
            m_Settings = settings;
            m_State = state;
            m_Areas = RequestArea.MakeAll(settings, state);
            foreach (RequestArea area in m_Areas)
            {
                area.Register(m_Routes);
            }
        }

        public void OnConnected(GameSession session)
        {
            PBLong created = new PBLong();
            created.long_value = session.SessionId;
            session.Send(NetOpcodes_S2CEnum.S2C_SESSION_CREATED, created);
        }

        public void OnClosed(GameSession session)
        {
            lock (m_Online)
            {
                GameSession online;
                if (session.Account != null && m_Online.TryGetValue(session.Account.UserId, out online) && online == session)
                {
                    m_Online.Remove(session.Account.UserId);
                }
            }
            if (session.OfferedName != null)
            {
                m_State.ReleaseName(session.OfferedName);
                session.OfferedName = null;
            }
        }

        public void Handle(GameSession session, int msgID, MemoryStream body)
        {
            Console.WriteLine("game: session " + session.SessionId + ": " + OpcodeName(msgID) + " (" + body.Length + " bytes)");
            switch (msgID)
            {
                case NetOpcodes_C2SEnum.C2S_GET_SERVER_TIME:
                    GetServerTime(session, Serializer.Deserialize<PBLong>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_CREATE_DEVICE_PASSPORT:
                    CreateDevicePassport(session, Serializer.Deserialize<C2SCreateDevicePassport>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_AUTH:
                    Auth(session, Serializer.Deserialize<C2SAuth>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_ROLE_SUMMARY:
                    RoleSummary(session);
                    break;
                case NetOpcodes_C2SEnum.C2S_GET_RANDOM_ROLE:
                    RandomName(session);
                    break;
                case NetOpcodes_C2SEnum.C2S_CREATE_ROLE:
                    CreateRole(session, Serializer.Deserialize<C2SCreateRole>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_ENTER:
                    Enter(session, Serializer.Deserialize<C2SEnter>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_CITY_ENTER:
                    CityEnter(session, Serializer.Deserialize<PBInt>(body).int_value);
                    break;
                case NetOpcodes_C2SEnum.C2S_PING_TIME:
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_PING_TIME);
                    break;
                case NetOpcodes_C2SEnum.C2S_SKILL_GET:
                    Skills(session);
                    break;
                case NetOpcodes_C2SEnum.C2S_ARENA_INFO:
                    ArenaInfo(session, Serializer.Deserialize<C2SArenaInfo>(body));
                    break;
                case NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE:
                case NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME:
                    break;
                default:
                    if (msgID == NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SHOW && (m_Settings.GmPopUi != null || m_Settings.GmBulletin != null))
                    {
                        PopGmUi(session);
                    }
                    Action<GameSession, MemoryStream> route;
                    if (m_Routes.TryGetValue(msgID, out route))
                    {
                        route(session, body);
                    }
                    else
                    {
                        Console.WriteLine("game: session " + session.SessionId + ": not answered");
                    }
                    break;
            }
        }

        private static Dictionary<int, string> s_OpcodeNames;

        /// <summary>
        /// The name the client's opcode class gives the number, for the log.
        /// </summary>
        private static string OpcodeName(int msgID)
        {
            if (s_OpcodeNames == null)
            {
                Dictionary<int, string> names = new Dictionary<int, string>();
                foreach (FieldInfo field in typeof(NetOpcodes_C2SEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.IsLiteral && field.FieldType == typeof(int))
                    {
                        names[(int)field.GetRawConstantValue()] = field.Name;
                    }
                }
                s_OpcodeNames = names;
            }
            string name;
            return s_OpcodeNames.TryGetValue(msgID, out name) ? name : msgID.ToString();
        }

        private void GetServerTime(GameSession session, PBLong req)
        {
            S2CGetServerTimeResp resp = new S2CGetServerTimeResp();
            resp.server_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            resp.client_time = req.long_value;
            session.Send(NetOpcodes_S2CEnum.S2C_GET_SERVER_TIME_RESP, resp);
        }

        private void CreateDevicePassport(GameSession session, C2SCreateDevicePassport req)
        {
            Account account = m_State.CreateDeviceAccount(req.user_type);
            session.Send(NetOpcodes_S2CEnum.S2C_PASSPORT, Passport(account));
        }

        /// <summary>
        /// A build whose platformConfig.xml turns off the game's own accounts (IsDefaultAuth false)
        /// logs in through its channel's SDK: the name is the channel's user id, the password its
        /// token, which only the channel could check; the account is made on the first login.
        /// </summary>
        private void Auth(GameSession session, C2SAuth req)
        {
            Account account = ChannelAccounts() ? m_State.ChannelAccount(req.user_name, req.user_type) : m_State.Auth(req.user_name, req.password);
            if (account == null)
            {
                RequestArea.Error(session, ErrorAuthFailed);
                return;
            }
            session.Account = account;
            LogOutElsewhere(session);
            session.Send(NetOpcodes_S2CEnum.S2C_AUTH_SUCCESS, Passport(account));
        }

        private bool ChannelAccounts()
        {
            string config = Path.Combine(m_Settings.AssetsRoot, "StreamingAssets", "platformConfig.xml");
            XElement isDefaultAuth = File.Exists(config) ? XDocument.Load(config).Root.Element("IsDefaultAuth") : null;
            return isDefaultAuth != null && (isDefaultAuth.Value.Trim().ToLowerInvariant() == "false" || isDefaultAuth.Value.Trim() == "0");
        }

        /// <summary>
        /// An account plays on one connection: the one it played on before is told and closed.
        /// </summary>
        private void LogOutElsewhere(GameSession session)
        {
            GameSession before;
            lock (m_Online)
            {
                m_Online.TryGetValue(session.Account.UserId, out before);
                m_Online[session.Account.UserId] = session;
            }
            if (before != null && before != session)
            {
                before.SendEmpty(NetOpcodes_S2CEnum.S2C_LOGIN_IN_OTHER_PLACE);
                before.Close();
            }
        }

        private void RoleSummary(GameSession session)
        {
            if (!LoggedIn(session))
            {
                return;
            }
            S2CRoleSummary resp = new S2CRoleSummary();
            foreach (Role role in m_State.RolesOf(session.Account))
            {
                if (role.ServerId == m_Settings.ServerId)
                {
                    resp.roles.Add(Summary(role));
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROLE_SUMMARY, resp);
        }

        private void RandomName(GameSession session)
        {
            if (!LoggedIn(session))
            {
                return;
            }
            if (session.OfferedName != null)
            {
                m_State.ReleaseName(session.OfferedName);
            }
            session.OfferedName = m_State.ReserveRandomName();
            PBString resp = new PBString();
            resp.str_value = session.OfferedName;
            session.Send(NetOpcodes_S2CEnum.S2C_GET_RANDOM_NAME, resp);
        }

        /// <summary>
        /// The request holds no name: the role takes the name last offered on this connection,
        /// or a new random one. When another role took the offered name meanwhile, the client is
        /// told and asks again, and gets a new name. The role belongs to this server and starts with
        /// what the server gives a new role.
        /// </summary>
        private void CreateRole(GameSession session, C2SCreateRole req)
        {
            if (!LoggedIn(session))
            {
                return;
            }
            string name = session.OfferedName ?? m_State.ReserveRandomName();
            session.OfferedName = null;
            Role role = m_State.CreateRole(session.Account, name, req.occupation, (int)req.gatewayid_born, m_Settings.CityId, m_Settings.NewRolePassedScenes);
            if (role == null)
            {
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_CREATE_ROLE_NAME_EXIST);
                return;
            }
            role.ServerId = m_Settings.ServerId;
            m_State.StartNewRole(role);
            session.Send(NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP, Summary(role));
        }

        private void Enter(GameSession session, C2SEnter req)
        {
            if (!LoggedIn(session))
            {
                return;
            }
            Role role = m_State.FindRole(session.Account, req.role_id);
            if (role == null || role.ServerId != m_Settings.ServerId)
            {
                RequestArea.Error(session, ErrorNoRole);
                return;
            }
            session.Role = role;

            PBString arena = new PBString();
            arena.str_value = string.Join(",", m_Settings.ArenaFiles);
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_INFO, arena);

            S2CEnterResp resp = new S2CEnterResp();
            resp.data = EnterData.Make(role);
            foreach (RequestArea area in m_Areas)
            {
                area.FillEnter(role, resp.data);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_RESP, resp);
            BagArea.SendBalance(session);
            ChargeArea.SendOpenActivities(session);
            if (role.VipLevel > 0)
            {
                PBLong vip = new PBLong();
                vip.long_value = role.VipLevel;
                session.Send(NetOpcodes_S2CEnum.S2C_VIP_LEVEL_UPDATE, vip);
                PBInt total = new PBInt();
                total.int_value = role.TotalCharge;
                session.Send(NetOpcodes_S2CEnum.S2C_TOTAL_CHARGE, total);
            }

            if (role.WornTitles.Count > 0)
            {
                // the titles worn, which the client holds only as told them
                PlayerAttr worn = new PlayerAttr();
                worn.role_id = role.RoleId;
                worn.equip_title_list.AddRange(role.WornTitles.Values);
                session.Send(NetOpcodes_S2CEnum.S2C_TITLE_EQUIP_ON, worn);
            }

            CityEnter(session, role.CityId);
            if (m_Settings.ShutdownIn > 0)
            {
                ShutdownNotice(session, m_Settings.ShutdownIn);
            }
        }

        /// <summary>
        /// Counts down to the shutdown, telling the player each second how many are left, then
        /// puts him off.
        /// </summary>
        private void ShutdownNotice(GameSession session, int seconds)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    for (int left = seconds; left > 0; left--)
                    {
                        PBInt time = new PBInt();
                        time.int_value = left;
                        session.Send(NetOpcodes_S2CEnum.S2C_SERVER_WILL_SHUTDOWN, time);
                        System.Threading.Thread.Sleep(1000);
                    }
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_FORCE_DISCONNECT);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// The GM's push, once a session: "TYPE:TEXT" as S2CSendMail's type and body; and his bulletin.
        /// </summary>
        private void PopGmUi(GameSession session)
        {
            lock (m_GmPopped)
            {
                if (!m_GmPopped.Add(session))
                {
                    return;
                }
            }
            if (m_Settings.GmBulletin != null)
            {
                PBString bulletin = new PBString();
                bulletin.str_value = m_Settings.GmBulletin;
                session.Send(NetOpcodes_S2CEnum.S2C_BULLETIN, bulletin);
            }
            if (m_Settings.GmPopUi == null)
            {
                return;
            }
            string[] parts = m_Settings.GmPopUi.Split(new char[] { ':' }, 2);
            S2CSendMail mail = new S2CSendMail();
            mail.type = int.Parse(parts[0]);
            mail.body = parts.Length > 1 ? parts[1] : string.Empty;
            session.Send(NetOpcodes_S2CEnum.S2C_POP_GM_UI, mail);
        }

        private void CityEnter(GameSession session, int cityId)
        {
            if (session.Role == null)
            {
                return;
            }
            m_State.EnterCity(session.Role, cityId, session);
            S2CCityEnter resp = new S2CCityEnter();
            resp.city_id = cityId;
            resp.position = new PBVector3();
            session.Send(NetOpcodes_S2CEnum.S2C_CITY_ENTER, resp);
        }

        private void Skills(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CSkills resp = new S2CSkills();
            resp.skills.AddRange(session.Role.Skills);
            session.Send(NetOpcodes_S2CEnum.S2C_SKILLS, resp);
            RoleArea.SendSkillPoints(session);
        }

        /// <summary>
        /// The size or hash of a file that the enter named: the client expects no answer.
        /// </summary>
        private void ArenaInfo(GameSession session, C2SArenaInfo req)
        {
            Console.WriteLine("game: session " + session.SessionId + ": " + req.name + " type " + req.type + ": " + req.value);
        }

        internal static bool LoggedIn(GameSession session)
        {
            if (session.Account == null)
            {
                RequestArea.Error(session, ErrorNotLoggedIn);
                return false;
            }
            return true;
        }

        internal static S2CPassport Passport(Account account)
        {
            S2CPassport passport = new S2CPassport();
            passport.user_name = account.UserName;
            passport.password = account.Password;
            passport.user_type = account.UserType;
            passport.user_id = account.UserId;
            passport.bind = account.Bind;
            return passport;
        }

        internal static PBRoleSummary Summary(Role role)
        {
            PBRoleSummary summary = new PBRoleSummary();
            summary.role_id = role.RoleId;
            summary.role_name = role.Name;
            summary.occupation = role.Occupation;
            summary.level = role.Level;
            summary.create_time = role.CreateTime;
            summary.bind_name_flag = role.NameBound ? 1 : 0;
            return summary;
        }
    }
}
