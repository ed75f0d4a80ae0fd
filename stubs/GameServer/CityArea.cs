// A plain stand-in for the game's servers: the city (who is in it, their walks, hiding the others, another player's details).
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

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_BROADCAST] = (s, b) => Broadcast(s, Serializer.Deserialize<C2SBroadcast>(b));
            routes[NetOpcodes_C2SEnum.C2S_CITY_HIDDEN] = (s, b) => Hidden(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_PLAYER_INFO] = (s, b) => PlayerInfo(s, Serializer.Deserialize<PBLong>(b).long_value);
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
            resp.battleAttr = new PlayerBattleAttr();
            resp.battleAttr.level = other.Level;
            resp.items.AddRange(other.Items.FindAll(i => BagArea.BagOf(i.item_slot) == BagArea.EquipBag));
            session.Send(NetOpcodes_S2CEnum.S2C_PLAYER_INFO, resp);
        }

        void Broadcast(GameSession session, C2SBroadcast req)
        {
            if (session.Role != null && req.broadcast_type == CityWalk)
            {
                State.CityWalk(session.Role, Serializer.Deserialize<S2CCityMoveNotify>(new MemoryStream(req.data)).position);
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
            attr.fashion_id = -1;
            return attr;
        }
    }

    public partial class ServerState
    {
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
            List<Role> roles = new List<Role>();
            lock (m_Lock)
            {
                foreach (Account account in m_Accounts)
                {
                    roles.AddRange(account.Roles.FindAll(r => r != role && r.InCity && r.CityId == role.CityId));
                }
            }
            return roles;
        }

        private void ToCity<T>(Role role, int msgID, T msg)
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
