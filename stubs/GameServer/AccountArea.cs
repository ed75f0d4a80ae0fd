// A plain stand-in for the game's servers: accounts (register, guest passport, bind, password) and the role list's changes.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Account
    {
        //--- the device a guest account of the quick login was made for
        public string DeviceId;
    }

    public partial class Role
    {
        //--- whether the player chose the name (the newbie scene's name panel)
        public bool NameBound;
    }

    /// <summary>
    /// Passwords are kept as the client sends them (the hash of the lower-cased name and the
    /// password for accounts of a name of the player's choice). A register or a guest login ends
    /// with the passport, with which the client logs in.
    /// </summary>
    public class AccountArea : RequestArea
    {
        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CREATE_USER] = (session, body) => CreateUser(session, Serializer.Deserialize<C2SCreateUser>(body));
            routes[NetOpcodes_C2SEnum.C2S_QUICK_LOGIN_IOS] = (session, body) => QuickLogin(session, Serializer.Deserialize<C2SQuickLogin>(body));
            routes[NetOpcodes_C2SEnum.C2S_BIND_DEVICE_PASSPORT] = (session, body) => Bind(session, Serializer.Deserialize<C2SBindDevicePassport>(body));
            routes[NetOpcodes_C2SEnum.C2S_CHANGE_PWD] = (session, body) => ChangePassword(session, Serializer.Deserialize<C2SChgPwd>(body));
            routes[NetOpcodes_C2SEnum.C2S_DELETE_ROLE] = (session, body) => DeleteRole(session, Serializer.Deserialize<PBLong>(body).long_value);
            routes[NetOpcodes_C2SEnum.C2S_ROLE_NAME_BIND] = (session, body) => BindRoleName(session, Serializer.Deserialize<PBString>(body).str_value);
            routes[NetOpcodes_C2SEnum.C2S_PLAYER_LOGOUT] = (session, body) => Logout(session);
        }

        private void CreateUser(GameSession session, C2SCreateUser req)
        {
            Account account = State.CreateUser(req.user_name, req.password, req.user_type);
            if (account == null)
            {
                Error(session, LoginHandler.ErrorAccountNameTaken);
                return;
            }
            // a name of the player's choice, not a guest passport: bound
            account.Bind = 1;
            S2CCreateUser created = new S2CCreateUser();
            created.user_name = account.UserName;
            session.Send(NetOpcodes_S2CEnum.S2C_CREATE_USER, created);
            session.Send(NetOpcodes_S2CEnum.S2C_PASSPORT, LoginHandler.Passport(account));
        }

        private void QuickLogin(GameSession session, C2SQuickLogin req)
        {
            session.Send(NetOpcodes_S2CEnum.S2C_PASSPORT, LoginHandler.Passport(State.GuestAccount(req.udid, req.user_type)));
        }

        /// <summary>
        /// The device account gets the name and password of the player's choice and counts as bound.
        /// </summary>
        private void Bind(GameSession session, C2SBindDevicePassport req)
        {
            Account account = State.Auth(req.old_name, req.old_pwd);
            if (account == null || account.UserId != req.user_id)
            {
                Error(session, LoginHandler.ErrorAuthFailed);
                return;
            }
            if (!State.BindAccount(account, req.passport_name, req.pwd))
            {
                Error(session, LoginHandler.ErrorAccountNameTaken);
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_BIND_DEVICE_PASSPORT, LoginHandler.Passport(account));
        }

        private void ChangePassword(GameSession session, C2SChgPwd req)
        {
            if (!LoginHandler.LoggedIn(session))
            {
                return;
            }
            if (session.Account.UserId != req.user_id || !State.ChangePassword(session.Account, req.old_pwd, req.new_pwd))
            {
                Error(session, LoginHandler.ErrorAuthFailed);
                return;
            }
            PBString resp = new PBString();
            resp.str_value = req.new_pwd;
            session.Send(NetOpcodes_S2CEnum.S2C_CHANGE_PWD, resp);
        }

        private void DeleteRole(GameSession session, long roleId)
        {
            if (!LoginHandler.LoggedIn(session))
            {
                return;
            }
            if (!State.DeleteRole(session.Account, roleId))
            {
                Error(session, LoginHandler.ErrorNoRole);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = roleId;
            session.Send(NetOpcodes_S2CEnum.S2C_DELETE_ROLE, resp);
        }

        private void BindRoleName(GameSession session, string name)
        {
            if (session.Role == null)
            {
                Error(session, LoginHandler.ErrorNoRole);
                return;
            }
            if (!State.RenameRole(session.Role, name))
            {
                Error(session, LoginHandler.ErrorRoleNameTaken);
                return;
            }
            session.Role.NameBound = true;
            PBString resp = new PBString();
            resp.str_value = name;
            session.Send(NetOpcodes_S2CEnum.S2C_CONFIRM_ROLE_NAME, resp);
        }

        /// <summary>
        /// The role leaves the game; the account stays logged in on the connection.
        /// </summary>
        private void Logout(GameSession session)
        {
            session.Role = null;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_LOGOUT);
        }
    }

    public partial class ServerState
    {
        /// <summary>
        /// Null when an account holds the name.
        /// </summary>
        public Account CreateUser(string userName, string password, int userType)
        {
            lock (m_Lock)
            {
                if (m_Accounts.Exists(a => a.UserName == userName))
                {
                    return null;
                }
                Account account = new Account();
                account.UserId = m_NextUserId++;
                account.UserName = userName;
                account.Password = password;
                account.UserType = userType;
                m_Accounts.Add(account);
                return account;
            }
        }

        /// <summary>
        /// The guest account of the device, made on its first quick login.
        /// </summary>
        public Account GuestAccount(string deviceId, int userType)
        {
            Account account;
            lock (m_Lock)
            {
                account = m_Accounts.Find(a => a.DeviceId == deviceId);
            }
            if (account == null)
            {
                account = CreateDeviceAccount(userType);
                account.DeviceId = deviceId;
            }
            return account;
        }

        /// <summary>
        /// The account of the channel's user id, made on its first login.
        /// </summary>
        public Account ChannelAccount(string channelUserId, int userType)
        {
            lock (m_Lock)
            {
                return m_Accounts.Find(a => a.UserName == channelUserId) ?? CreateUser(channelUserId, string.Empty, userType);
            }
        }

        public bool BindAccount(Account account, string userName, string password)
        {
            lock (m_Lock)
            {
                if (m_Accounts.Exists(a => a.UserName == userName && a != account))
                {
                    return false;
                }
                account.UserName = userName;
                account.Password = password;
                account.Bind = 1;
                return true;
            }
        }

        public bool ChangePassword(Account account, string oldPassword, string newPassword)
        {
            lock (m_Lock)
            {
                if (account.Password != oldPassword)
                {
                    return false;
                }
                account.Password = newPassword;
                return true;
            }
        }

        public bool DeleteRole(Account account, long roleId)
        {
            lock (m_Lock)
            {
                return account.Roles.RemoveAll(r => r.RoleId == roleId) > 0;
            }
        }

        /// <summary>
        /// False when another role holds the name. A name only offered to a session is not held
        /// yet: that session's create is then told the name exists.
        /// </summary>
        public bool RenameRole(Role role, string name)
        {
            lock (m_Lock)
            {
                if (string.IsNullOrEmpty(name) || (name != role.Name && NameTaken(name)))
                {
                    return false;
                }
                role.Name = name;
                return true;
            }
        }
    }
}
