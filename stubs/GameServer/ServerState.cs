// A plain stand-in for the game's servers: the accounts and roles, kept in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// Every member may be called from any session's thread.
    /// </summary>
    public partial class ServerState
    {
        private static readonly string[] NameHeads = { "Ar", "Bel", "Cor", "Dal", "Ed", "Fen", "Gal", "Hal", "Ir", "Jor", "Kel", "Lor", "Mar", "Nel", "Or", "Per", "Ril", "Sel", "Tor", "Val" };
        private static readonly string[] NameTails = { "an", "dor", "en", "ia", "in", "is", "on", "or", "ra", "wen" };

        private object m_Lock = new object();
        private List<Account> m_Accounts = new List<Account>();
        private HashSet<string> m_ReservedNames = new HashSet<string>();
        private Random m_Random = new Random();
        private long m_NextSessionId = 1;
        private long m_NextUserId = 10001;
        private long m_NextRoleId = 1000001;
        //--- what a role made by a player starts with besides its bag and money (BagArea)
        public int NewRoleVip;
        public List<int> NewRoleQuests = new List<int>();

        public long NewSessionId()
        {
            lock (m_Lock)
            {
                return m_NextSessionId++;
            }
        }

        /// <summary>
        /// A new account for a device that has none: a name and password of the server's making.
        /// </summary>
        public Account CreateDeviceAccount(int userType)
        {
            lock (m_Lock)
            {
                Account account = new Account();
                account.UserId = m_NextUserId++;
                account.UserName = "device" + account.UserId;
                account.Password = m_Random.Next(0x10000000, int.MaxValue).ToString("x8");
                account.UserType = userType;
                m_Accounts.Add(account);
                return account;
            }
        }

        /// <summary>
        /// The account with this name and password, or null.
        /// </summary>
        public Account Auth(string userName, string password)
        {
            lock (m_Lock)
            {
                foreach (Account account in m_Accounts)
                {
                    if (account.UserName == userName)
                    {
                        return account.Password == password ? account : null;
                    }
                }
                return null;
            }
        }

        public List<Role> RolesOf(Account account)
        {
            lock (m_Lock)
            {
                return new List<Role>(account.Roles);
            }
        }

        /// <summary>
        /// A name no role holds and no other session has been offered; it stays reserved until
        /// released.
        /// </summary>
        public string ReserveRandomName()
        {
            lock (m_Lock)
            {
                while (true)
                {
                    string name = NameHeads[m_Random.Next(NameHeads.Length)] + NameTails[m_Random.Next(NameTails.Length)];
                    if (m_Random.Next(2) == 1)
                    {
                        name += m_Random.Next(10, 100);
                    }
                    if (!m_ReservedNames.Contains(name) && !NameTaken(name))
                    {
                        m_ReservedNames.Add(name);
                        return name;
                    }
                }
            }
        }

        public void ReleaseName(string name)
        {
            lock (m_Lock)
            {
                m_ReservedNames.Remove(name);
            }
        }

        /// <summary>
        /// Null when another role already holds the name.
        /// </summary>
        public Role CreateRole(Account account, string name, int occupation, int gatewayBorn, int cityId, IList<int> passedScenes)
        {
            lock (m_Lock)
            {
                if (NameTaken(name))
                {
                    return null;
                }
                m_ReservedNames.Remove(name);
                Role role = new Role();
                role.RoleId = m_NextRoleId++;
                role.UserId = account.UserId;
                role.Name = name;
                role.Occupation = occupation;
                role.GatewayBorn = gatewayBorn;
                role.CityId = cityId;
                role.CreateTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                role.PassedScenes.AddRange(passedScenes);
                account.Roles.Add(role);
                return role;
            }
        }

        /// <summary>
        /// A role made by a player gets the new role's level, VIP level (its charges that level's
        /// Cost, with the charge awards they reach), finished and taken quests; its bag and money come with its first enter.
        /// </summary>
        public void StartNewRole(Role role)
        {
            role.Level = Math.Max(role.Level, NewRoleLevel);
            role.VipLevel = NewRoleVip;
            role.TotalCharge = Tables.Get("Vip").Int(NewRoleVip, "Cost");
            ChargeArea.GiveChargeAwards(role);
            // scene 2 (the client's CPlayerConfig.DefaultScene) asks the name: a role past it has bound it
            role.NameBound = role.PassedScenes.Contains(2);
            lock (role.QuestStates)
            {
                foreach (int questId in NewRoleQuests)
                {
                    role.QuestStates[questId] = QuestArea.StateFinished;
                }
                foreach (int questId in NewRoleTakenQuests)
                {
                    role.QuestStates[questId] = QuestArea.StateAccepted;
                }
            }
        }

        /// <summary>
        /// Roles of other players, each on a device account of its own, of the professions in turn
        /// and of varied levels, standing in the city and ranked in the arena, as players who have
        /// played before, each with great star runes on sale on the player exchange.
        /// </summary>
        public void MakeOtherRoles(int count, int cityId, IList<int> passedScenes)
        {
            for (int i = 0; i < count; i++)
            {
                Role role = CreateRole(CreateDeviceAccount(0), ReserveRandomName(), i % 4, 0, cityId, passedScenes);
                role.Level = 30 - i * 7 % 29;
                role.StartItemsGiven = true;
                role.TakesFriends = true;
                EnterCity(role, cityId, null);
                // each has a stack of great star runes on the player exchange
                ExchangeList(role, 10004, 1 + i % 3, string.Empty, 20 + 5 * i);
                lock (PvpLock)
                {
                    ArenaRanking.Add(role);
                }
            }
        }

        public Role FindRole(Account account, long roleId)
        {
            lock (m_Lock)
            {
                return account.Roles.Find(r => r.RoleId == roleId);
            }
        }

        private bool NameTaken(string name)
        {
            foreach (Account account in m_Accounts)
            {
                foreach (Role role in account.Roles)
                {
                    if (role.Name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public partial class Role
    {
        //--- the server of the list the role was made on
        public int ServerId = 1;
    }
}
