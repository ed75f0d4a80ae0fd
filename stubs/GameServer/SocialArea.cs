// A plain stand-in for the game's servers: chat, friends, friend stamina gifts and the flowers (by the FlowerExpend, FlowerNumber and FlowerExp tables).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Friends are kept on both roles; an application waits on the role applied to until it
    /// passes or refuses it. A role is online while the session it last used is open; chat goes
    /// to the online roles. Stamina is sent once a friend and waits on the friend as a present
    /// until collected, which gives him PresentStaminaValue.
    /// </summary>
    public class SocialArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoSuchRole = -108001;
        public const int ErrorAlreadyFriend = -108002;
        public const int ErrorAlreadyApplied = -108003;
        public const int ErrorNoApplication = -108004;
        public const int ErrorNotFriend = -108005;
        public const int ErrorStaminaSent = -108006;
        public const int ErrorNoPresent = -108007;
        public const int ErrorNoFlower = -108008;
        public const int ErrorNotOnline = -108009;
        public const int ErrorVipFriend = -108010;

        public const int PresentStamina = 1;
        public const int PresentWaiting = 1;
        public const int PresentCollected = 2;
        public const int PresentShop = 14;
        //--- the stamina a friend's gift gives, up to SceneArea.MaxStamina
        public const int PresentStaminaValue = 5;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_LIST] = (s, b) => FriendList(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_SEARCH] = (s, b) => Search(s, Serializer.Deserialize<PBString>(b).str_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_APPLY] = (s, b) => Apply(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_LIST] = (s, b) => ApplyList(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_PASS] = (s, b) => Pass(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_REFUSE] = (s, b) => Refuse(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_REMOVE] = (s, b) => Remove(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_NEAR_PLAYER_LIST] = (s, b) => NearPlayers(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT] = (s, b) => QueryPresent(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_SEND_STAMINA] = (s, b) => SendStamina(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_GET_PRESENT] = (s, b) => GetPresent(s, Serializer.Deserialize<C2SFriendGetPresent>(b));
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_GET_PRESENT_QUICKLY] = (s, b) => GetPresentsQuickly(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_SEND_STAMINA_QUICKLY] = (s, b) => SendStaminaQuickly(s);
            routes[NetOpcodes_C2SEnum.C2S_FRIEND_SEND_BUY_ITEM] = (s, b) => SendBuyItem(s, Serializer.Deserialize<C2SFriendSendBuyItem>(b));
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_LIST] = (s, b) => FlowerList(s);
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_FORBID] = (s, b) => FlowerForbid(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_GET] = (s, b) => FlowerGet(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_GRANT_CHECK_ONLINE] = (s, b) => FlowerCheck(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_GRANT] = (s, b) => FlowerGrant(s, Serializer.Deserialize<C2SSendFlower>(b));
            routes[NetOpcodes_C2SEnum.C2S_FLOWER_GET_EXP_AWARD] = (s, b) => FlowerExpAward(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE] = (s, b) => WorldChat(s, Serializer.Deserialize<C2SWorldChatMessage>(b));
            routes[NetOpcodes_C2SEnum.C2S_PRIVATE_CHAT_MESSAGE] = (s, b) => PrivateChat(s, Serializer.Deserialize<C2SPrivateChatMessage>(b));
        }

        /// <summary>
        /// The role of the session, now known to be online there; null before enter.
        /// </summary>
        private Role Online(GameSession session)
        {
            if (session.Role != null)
            {
                State.SetOnline(session.Role, session);
            }
            return session.Role;
        }

        private void FriendList(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_LIST, State.FriendList(role, role.FriendIds));
        }

        private void Search(GameSession session, string name)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            Role found = State.FindRoleByName(name);
            if (found == null || found == role)
            {
                Error(session, ErrorNoSuchRole);
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_SEARCH_RESULT, State.Friend(role, found));
        }

        private void Apply(GameSession session, long roleId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            int error = State.Apply(role, roleId);
            if (error != 0)
            {
                Error(session, error);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = roleId;
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_APPLY_SEND_RESULT, resp);
            if (role.FriendIds.Contains(roleId))
            {
                session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_LIST, State.FriendList(role, role.FriendIds));
            }
        }

        private void ApplyList(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_APPLY_QUERY_RESULT, State.FriendList(role, role.ApplicantIds));
        }

        private void Pass(GameSession session, long roleId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            Role applicant;
            int error = State.PassApplication(role, roleId, out applicant);
            if (error != 0)
            {
                Error(session, error);
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_APPLY_PASS, State.Friend(role, applicant));
        }

        private void Refuse(GameSession session, long roleId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            if (!State.RefuseApplication(role, roleId))
            {
                Error(session, ErrorNoApplication);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = roleId;
            session.Send(NetOpcodes_S2CEnum.S2C_FRIEND_APPLY_REFUSE, resp);
        }

        private void Remove(GameSession session, long roleId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            if (!State.RemoveFriend(role, roleId))
            {
                Error(session, ErrorNotFriend);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = roleId;
            session.Send(NetOpcodes_S2CEnum.S2C_REMOVE_FRIEND, resp);
        }

        private void NearPlayers(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_NEAR_PLAYER_QUERY_RESULT, State.NearPlayers(role));
        }

        private void QueryPresent(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_QUERY_FRIEND_GIFT, State.Presents(role));
        }

        private void SendStamina(GameSession session, long friendId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            int error = State.SendStamina(role, friendId);
            if (error != 0)
            {
                Error(session, error);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = friendId;
            session.Send(NetOpcodes_S2CEnum.S2C_PRESENT_STAMINA, resp);
        }

        /// <summary>
        /// I03: a present shop's item (a Shop row of type 14) bought for its diamonds goes to a friend's bag.
        /// </summary>
        private void SendBuyItem(GameSession session, C2SFriendSendBuyItem req)
        {
            Role role = Online(session);
            Role to = State.FindRoleById(req.to_role_id);
            Tables shop = Tables.Get("Shop");
            if (role == null || to == null || !shop.Has(req.item_index) || shop.Int(req.item_index, "shopType") != PresentShop)
            {
                return;
            }
            if (!role.FriendIds.Contains(to.RoleId))
            {
                Error(session, ErrorNotFriend);
                return;
            }
            int slot = BagArea.FirstFreeSlot(to, BagArea.MainBag);
            if (slot == BagArea.InvalidSlot)
            {
                Error(session, BagArea.ErrorBagFull);
                return;
            }
            if (!BagArea.PayDiamond(session, shop.Int(req.item_index, "Expend")))
            {
                return;
            }
            GameSession his = State.SessionOf(to);
            if (his != null)
            {
                BagArea.GiveItem(his, req.item_index, 1);
            }
            else
            {
                to.Items.Add(BagArea.NewItem(to, req.item_index, 1, slot, string.Empty));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_PRESENT_GIFT, new PBInt());
        }

        private void GetPresent(GameSession session, C2SFriendGetPresent req)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            if (!State.CollectPresent(role, req.friend_Role_Id, req.present_Id))
            {
                Error(session, ErrorNoPresent);
                return;
            }
            PBLong resp = new PBLong();
            resp.long_value = req.present_Id;
            session.Send(NetOpcodes_S2CEnum.S2C_GET_GIFT, resp);
            GiveStamina(session, role);
        }

        private static void GiveStamina(GameSession session, Role role)
        {
            role.Stamina = Math.Min(SceneArea.MaxStamina, role.Stamina + PresentStaminaValue);
            SceneArea.SendStamina(session);
        }

        /// <summary>
        /// I03: with the Vip row's Friend privilege, every waiting present is collected at once.
        /// </summary>
        private void GetPresentsQuickly(GameSession session)
        {
            Role role = Online(session);
            if (role == null || !VipFriend(session, role))
            {
                return;
            }
            foreach (PBFriendPresent present in role.FriendPresents.ToArray())
            {
                if (State.CollectPresent(role, present.fromRoleId, present.presentId))
                {
                    PBLong collected = new PBLong();
                    collected.long_value = present.presentId;
                    session.Send(NetOpcodes_S2CEnum.S2C_GET_GIFT, collected);
                    GiveStamina(session, role);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GET_GIFT_QUICKLY, new PBInt());
        }

        /// <summary>
        /// I03: with the Vip row's Friend privilege, stamina goes at once to every friend not sent it yet.
        /// </summary>
        private void SendStaminaQuickly(GameSession session)
        {
            Role role = Online(session);
            if (role == null || !VipFriend(session, role))
            {
                return;
            }
            foreach (long friendId in role.FriendIds.ToArray())
            {
                if (State.SendStamina(role, friendId) == 0)
                {
                    PBLong sent = new PBLong();
                    sent.long_value = friendId;
                    session.Send(NetOpcodes_S2CEnum.S2C_PRESENT_STAMINA, sent);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_SEND_STAMINA_QUICKLY, new PBInt());
        }

        private bool VipFriend(GameSession session, Role role)
        {
            if (Tables.Get("Vip").Int(role.VipLevel, "Friend") == 0)
            {
                Error(session, ErrorVipFriend);
                return false;
            }
            return true;
        }

        private void FlowerList(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            S2CGrantFlowerList resp = new S2CGrantFlowerList();
            lock (role.FlowerRecords)
            {
                resp.forbid_flag = role.FlowerForbid;
                resp.item.AddRange(role.FlowerRecords);
                //--- each record's seconds since the gift
                resp.item.ForEach(r => r.log_time = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - role.FlowerTimes[r.id]));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FLOWER, resp);
        }

        private void FlowerForbid(GameSession session, int forbid)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            role.FlowerForbid = forbid;
            PBInt resp = new PBInt();
            resp.int_value = forbid;
            session.Send(NetOpcodes_S2CEnum.S2C_REFRESH_FLOWER_SEL, resp);
        }

        /// <summary>
        /// A received record not yet collected adds its flowers to the role's total.
        /// </summary>
        private void FlowerGet(GameSession session, long recordId)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            PBLong total = new PBLong();
            S2CGrantFlowerItem record;
            lock (role.FlowerRecords)
            {
                record = role.FlowerRecords.Find(r => r.id == recordId && !r.grant && !r.is_got);
                if (record == null)
                {
                    Error(session, ErrorNoFlower);
                    return;
                }
                record.is_got = true;
                role.Flowers += record.flower_count;
                total.long_value = role.Flowers;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FLOWER_GET, record);
            session.Send(NetOpcodes_S2CEnum.S2C_REFRESH_TOTLE_FLOWER, total);
        }

        /// <summary>
        /// I04: the FlowerExpend row's flowers (the FlowerNumber row's FlowerID item) go from the bag to
        /// the other player's records, for the row's price (MoneyType 2: diamonds); the giver gains the
        /// exp the client's box names, FlowerExp's Escort_TYPE_1 of his level.
        /// </summary>
        private void FlowerGrant(GameSession session, C2SSendFlower req)
        {
            Role role = Online(session);
            Role to = State.FindRoleById(req.role_id_to);
            Tables expend = Tables.Get("FlowerExpend");
            if (role == null || to == null || !expend.Has(req.type))
            {
                return;
            }
            int count = expend.Int(req.type, "Flower");
            int cost = expend.Int(req.type, "MoneyType") == 2 ? expend.Int(req.type, "Expend") : 0;
            if (!BagArea.TakeItems(session, Tables.Get("FlowerNumber").Int(1, "FlowerID"), count))
            {
                Error(session, ErrorNoFlower);
                return;
            }
            if (cost > 0 && !BagArea.PayDiamond(session, cost))
            {
                return;
            }
            State.GrantFlower(role, to, count, req.type);
            SceneArea.GiveExp(session, Tables.Get("FlowerExp").Int(role.Level, "Escort_" + req.type + "_1"));
            session.Send(NetOpcodes_S2CEnum.S2C_PRESSENT_FLOWER, new PBInt());
        }

        /// <summary>
        /// I04: the receiver's exp of the flowers he collected (each record's Escort_TYPE_2), once.
        /// </summary>
        private void FlowerExpAward(GameSession session)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            int exp = -role.FlowerExpTaken;
            lock (role.FlowerRecords)
            {
                foreach (S2CGrantFlowerItem record in role.FlowerRecords)
                {
                    exp += !record.grant && record.is_got ? record.exp : 0;
                }
                role.FlowerExpTaken += exp;
            }
            SceneArea.GiveExp(session, exp);
            session.Send(NetOpcodes_S2CEnum.S2C_OBTAIN_FLOWER_AWARD_SUCC, new PBInt());
        }

        /// <summary>
        /// I04: flowers go to a player who is online; the client then opens its flowers for him.
        /// </summary>
        private void FlowerCheck(GameSession session, long roleId)
        {
            Role role = Online(session);
            Role to = State.FindRoleById(roleId);
            if (role == null)
            {
                return;
            }
            if (to == null || State.SessionOf(to) == null)
            {
                Error(session, ErrorNotOnline);
                return;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FLOWER_CHECK, new PBInt());
        }

        private void WorldChat(GameSession session, C2SWorldChatMessage req)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            S2CChatMessage chat = Chat(role, S2CChatMessage.ChatMessageType.WORLD, req.message, req.chat_type, req.duration, req.item_id);
            chat.room_type = req.room_type;
            chat.room_id = req.room_id;
            chat.scene_id = req.scene_id;
            foreach (GameSession other in State.OnlineSessions())
            {
                Deliver(other, chat);
            }
        }

        /// <summary>
        /// Both the receiver and the sender get the line; a receiver that is not online is an error.
        /// </summary>
        private void PrivateChat(GameSession session, C2SPrivateChatMessage req)
        {
            Role role = Online(session);
            if (role == null)
            {
                return;
            }
            Role to = State.FindRoleById(req.receive_role_id);
            GameSession toSession = to == null ? null : State.SessionOf(to);
            if (toSession == null)
            {
                Error(session, ErrorNoSuchRole);
                return;
            }
            S2CChatMessage chat = Chat(role, S2CChatMessage.ChatMessageType.PRIVATE, req.message, req.chat_type, req.duration, req.item_id);
            chat.receive_role_name = to.Name;
            Deliver(toSession, chat);
            if (toSession != session)
            {
                Deliver(session, chat);
            }
        }

        private static S2CChatMessage Chat(Role from, S2CChatMessage.ChatMessageType type, string message, int chatType, int duration, long itemId)
        {
            S2CChatMessage chat = new S2CChatMessage();
            chat.message_type = type;
            chat.message = message;
            chat.chat_type = chatType;
            chat.duration = duration;
            chat.item_id = itemId;
            chat.send_role_id = from.RoleId;
            chat.send_role_name = from.Name;
            return chat;
        }

        private void Deliver(GameSession session, S2CChatMessage chat)
        {
            try
            {
                session.Send(NetOpcodes_S2CEnum.S2C_CHAT_MESSAGE, chat);
            }
            catch (Exception)
            {
                State.SetOffline(session);
            }
        }
    }

    public partial class Role
    {
        public List<long> FriendIds = new List<long>();
        //--- the roles that applied to this one and wait for its answer
        public List<long> ApplicantIds = new List<long>();
        //--- a role of the server's own (--other-roles), which takes a friend application at once and
        //--- sends its new friend stamina
        public bool TakesFriends;
        //--- the friends this role has sent stamina
        public List<long> StaminaSentTo = new List<long>();
        //--- when the role last came online (its gang's members list shows the time since)
        public int LastOnline;
        public List<PBFriendPresent> FriendPresents = new List<PBFriendPresent>();
        public int FlowerForbid;
        //--- the flowers sent and received, and the received ones collected
        public List<S2CGrantFlowerItem> FlowerRecords = new List<S2CGrantFlowerItem>();
        //--- when each record's flowers were given (by record id)
        public Dictionary<long, long> FlowerTimes = new Dictionary<long, long>();
        public int Flowers;
        public int FlowerExpTaken;
    }

    public partial class ServerState
    {
        private Dictionary<long, GameSession> m_OnlineSessions = new Dictionary<long, GameSession>();
        private long m_NextPresentId = 1;
        private long m_NextFlowerId = 1;

        /// <summary>
        /// A grant of flowers, recorded on the giver (sent) and on the receiver (to collect), each with
        /// the exp FlowerExp gives his side for a gift of that FlowerExpend row (type).
        /// </summary>
        public void GrantFlower(Role from, Role to, int count, int type = 0)
        {
            long id;
            lock (m_Lock)
            {
                id = m_NextFlowerId++;
            }
            lock (from.FlowerRecords)
            {
                from.FlowerRecords.Add(FlowerRecord(id, to, count, true, Tables.Get("FlowerExp").Int(from.Level, "Escort_" + type + "_1")));
                from.FlowerTimes[id] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            lock (to.FlowerRecords)
            {
                to.FlowerRecords.Add(FlowerRecord(id, from, count, false, Tables.Get("FlowerExp").Int(to.Level, "Escort_" + type + "_2")));
                to.FlowerTimes[id] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }

        static S2CGrantFlowerItem FlowerRecord(long id, Role friend, int count, bool grant, int exp)
        {
            S2CGrantFlowerItem record = new S2CGrantFlowerItem();
            record.id = id;
            record.role_friend_id = friend.RoleId;
            record.role_friend_name_ = friend.Name;
            record.flower_count = count;
            record.grant = grant;
            record.exp = exp;
            return record;
        }

        public void SetOnline(Role role, GameSession session)
        {
            lock (m_Lock)
            {
                m_OnlineSessions[role.RoleId] = session;
                role.LastOnline = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }

        public void SetOffline(GameSession session)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<long, GameSession> pair in new List<KeyValuePair<long, GameSession>>(m_OnlineSessions))
                {
                    if (pair.Value == session)
                    {
                        m_OnlineSessions.Remove(pair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// The session the role last sent a request on, while it still plays that role; else null.
        /// </summary>
        public GameSession SessionOf(Role role)
        {
            lock (m_Lock)
            {
                GameSession session;
                return m_OnlineSessions.TryGetValue(role.RoleId, out session) && session.Role == role ? session : null;
            }
        }

        public void SendTo<T>(Role role, int msgID, T msg)
        {
            GameSession session = SessionOf(role);
            if (session == null)
            {
                return;
            }
            try
            {
                session.Send(msgID, msg);
            }
            catch (Exception)
            {
                SetOffline(session);
            }
        }

        public List<GameSession> OnlineSessions()
        {
            lock (m_Lock)
            {
                return new List<GameSession>(m_OnlineSessions.Values);
            }
        }

        public Role FindRoleById(long roleId)
        {
            lock (m_Lock)
            {
                foreach (Account account in m_Accounts)
                {
                    Role role = account.Roles.Find(r => r.RoleId == roleId);
                    if (role != null)
                    {
                        return role;
                    }
                }
                return null;
            }
        }

        public Role FindRoleByName(string name)
        {
            lock (m_Lock)
            {
                foreach (Account account in m_Accounts)
                {
                    Role role = account.Roles.Find(r => r.Name == name);
                    if (role != null)
                    {
                        return role;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The other role as the viewer sees it: online, and whether the viewer may still send it
        /// stamina or flowers.
        /// </summary>
        public PBFriend Friend(Role viewer, Role other)
        {
            lock (m_Lock)
            {
                PBFriend friend = new PBFriend();
                friend.roleId = other.RoleId;
                friend.role_name = other.Name;
                friend.level = other.Level;
                friend.occupation = other.Occupation;
                friend.upgraded_occupation = -1;
                friend.is_online = SessionOf(other) != null ? 1 : 0;
                friend.is_send = viewer.StaminaSentTo.Contains(other.RoleId) ? 0 : 1;
                lock (viewer.FlowerRecords)
                {
                    friend.is_send_flower = viewer.FlowerRecords.Exists(r => r.grant && r.role_friend_id == other.RoleId);
                }
                return friend;
            }
        }

        public S2CFriendList FriendList(Role viewer, List<long> roleIds)
        {
            S2CFriendList list = new S2CFriendList();
            foreach (long roleId in roleIds.ToArray())
            {
                Role other = FindRoleById(roleId);
                if (other != null)
                {
                    list.friends.Add(Friend(viewer, other));
                }
            }
            return list;
        }

        /// <summary>
        /// The online roles that are neither the viewer nor its friends.
        /// </summary>
        public S2CFriendList NearPlayers(Role viewer)
        {
            List<long> near = new List<long>();
            lock (m_Lock)
            {
                foreach (long roleId in m_OnlineSessions.Keys)
                {
                    if (roleId != viewer.RoleId && !viewer.FriendIds.Contains(roleId))
                    {
                        near.Add(roleId);
                    }
                }
            }
            return FriendList(viewer, near);
        }

        /// <summary>
        /// 0, or the error code: no such role, already friends, already applied.
        /// </summary>
        public int Apply(Role applicant, long roleId)
        {
            Role target = FindRoleById(roleId);
            lock (m_Lock)
            {
                if (target == null || target == applicant)
                {
                    return SocialArea.ErrorNoSuchRole;
                }
                if (applicant.FriendIds.Contains(roleId))
                {
                    return SocialArea.ErrorAlreadyFriend;
                }
                if (target.ApplicantIds.Contains(applicant.RoleId))
                {
                    return SocialArea.ErrorAlreadyApplied;
                }
                target.ApplicantIds.Add(applicant.RoleId);
                if (target.TakesFriends)
                {
                    Role passed;
                    PassApplication(target, applicant.RoleId, out passed);
                    SendStamina(target, applicant.RoleId);
                }
                return 0;
            }
        }

        /// <summary>
        /// The two roles become friends; 0, or the error code when there is no such application.
        /// </summary>
        public int PassApplication(Role role, long applicantId, out Role applicant)
        {
            applicant = FindRoleById(applicantId);
            lock (m_Lock)
            {
                if (applicant == null || !role.ApplicantIds.Remove(applicantId))
                {
                    return SocialArea.ErrorNoApplication;
                }
                applicant.ApplicantIds.Remove(role.RoleId);
                if (!role.FriendIds.Contains(applicantId))
                {
                    role.FriendIds.Add(applicantId);
                    applicant.FriendIds.Add(role.RoleId);
                }
                return 0;
            }
        }

        public bool RefuseApplication(Role role, long applicantId)
        {
            lock (m_Lock)
            {
                return role.ApplicantIds.Remove(applicantId);
            }
        }

        public bool RemoveFriend(Role role, long friendId)
        {
            Role friend = FindRoleById(friendId);
            lock (m_Lock)
            {
                if (!role.FriendIds.Remove(friendId))
                {
                    return false;
                }
                if (friend != null)
                {
                    friend.FriendIds.Remove(role.RoleId);
                }
                return true;
            }
        }

        public S2CFriendQueryPresent Presents(Role role)
        {
            lock (m_Lock)
            {
                S2CFriendQueryPresent resp = new S2CFriendQueryPresent();
                resp.presents.AddRange(role.FriendPresents);
                return resp;
            }
        }

        /// <summary>
        /// 0, or the error code: not a friend, or stamina already sent to it.
        /// </summary>
        public int SendStamina(Role role, long friendId)
        {
            Role friend = FindRoleById(friendId);
            lock (m_Lock)
            {
                if (friend == null || !role.FriendIds.Contains(friendId))
                {
                    return SocialArea.ErrorNotFriend;
                }
                if (role.StaminaSentTo.Contains(friendId))
                {
                    return SocialArea.ErrorStaminaSent;
                }
                role.StaminaSentTo.Add(friendId);
                PBFriendPresent present = new PBFriendPresent();
                present.presentId = m_NextPresentId++;
                present.fromRoleId = role.RoleId;
                present.valueType = SocialArea.PresentStamina;
                present.status = SocialArea.PresentWaiting;
                friend.FriendPresents.Add(present);
                return 0;
            }
        }

        /// <summary>
        /// A waiting present from that friend is marked collected.
        /// </summary>
        public bool CollectPresent(Role role, long friendId, long presentId)
        {
            lock (m_Lock)
            {
                PBFriendPresent present = role.FriendPresents.Find(p => p.presentId == presentId && p.fromRoleId == friendId);
                if (present == null || present.status != SocialArea.PresentWaiting)
                {
                    return false;
                }
                present.status = SocialArea.PresentCollected;
                return true;
            }
        }
    }
}
