// A plain stand-in for the game's servers: the hero and balance towers' queue and fight, the boss challenge's fight, box and rank rewards, the soul field.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The hero and balance towers: a role queues with an attempt left (one a day and those bought,
    /// the hero tower's for the balance tower's GameConfig 342 diamonds); the opponent is another
    /// role not playing (--other-roles), the two sides (with their battle attributes) battle groups 1 and 2 in the tower's
    /// scene, whose fight begins once the role has loaded it;
    /// with none the role stays queued until it leaves the queue. A role that leaves the fight loses
    /// it (the balance tower's player is told it quit). The boss challenge: one fight a day; its end keeps the role's best score and the fight's
    /// time, and ranks it among the roles that fought by score. After a fight the clearance box
    /// opens once, with the ChallengeScore row of the role's rank; the rank rewards tell the
    /// role's standing. The soul field has three doors of three holes, all locked at first; a hole
    /// opens for GameConfig 275 diamonds; a collecting runs in the open holes for SoulCollectSeconds
    /// (its time left told at its start, end and harvest), then its harvest gives SoulPerHole soul-fragment
    /// money a hole. A start takes into each open hole the soul of the role's item the client names
    /// for it, which stays there until the next start; a hole with a soul yields SoulPerHole times
    /// (2 + its Soul row's Quality). A sneak finds another role not playing, whose field and
    /// fighting souls the ghost fight then meets; its end moves nothing.
    /// </summary>
    public class TowerArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoChallengeLeft = -105032;
        public const int ErrorNoChallengeBox = -105033;
        public const int ErrorNoTowerLeft = -105034;
        public const int ErrorNoOpenHole = -105035;
        public const int ErrorNotHarvest = -105036;
        public const int ErrorNoSoulFoe = -105037;

        public const int SoulHoles = 9;
        public const int SoulCollectSeconds = 3;
        public const int SoulPerHole = 10;
        //--- the sneak's souls fight at their whole power (in ten-thousandths), in the client's ghost fight scene
        public const int SoulPowerFull = 10000;
        public const int SoulSneakScene = 9002;

        public const int TowerFights = 1;
        public const int PushTowerScene = 802;
        public const int BalanceTowerScene = 803;

        private List<Role> m_Challengers = new List<Role>();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_HERO_TOWER_ENTER] = (s, b) => TowerQueue(s, false);
            routes[NetOpcodes_C2SEnum.C2S_HERO_BALANCE_TOWER_ENTER] = (s, b) => TowerQueue(s, true);
            routes[NetOpcodes_C2SEnum.C2S_HERO_TOWER_QUIT] = (s, b) => TowerUnqueue(s);
            routes[NetOpcodes_C2SEnum.C2S_HERO_BALANCE_TOWER_QUIT] = (s, b) => TowerUnqueue(s);
            routes[NetOpcodes_C2SEnum.C2S_HERO_ADD_DAYCOUNT] = (s, b) => TowerBuy(s);
            // the towers the fight's client made: the client waits for no answer, and no tower is hit (README D10)
            routes[NetOpcodes_C2SEnum.C2S_HERO_TOWER_INFO] = (s, b) => { };
            Action<GameSession, MemoryStream> quit;
            routes.TryGetValue(NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE, out quit);
            routes[NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE] = (s, b) => { TowerLeave(s); if (quit != null) quit(s, b); };
            Action<GameSession, MemoryStream> loaded;
            routes.TryGetValue(NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, out loaded);
            routes[NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED] = (s, b) => { if (!TowerLoaded(s) && loaded != null) loaded(s, b); };
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_ENTER] = (s, b) => SoulEnter(s, NetOpcodes_S2CEnum.S2C_ENTER_SOUL_COLLECT, 0);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_HOLE_OPEN] = (s, b) => SoulHoleOpen(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_ACTION] = (s, b) => SoulStart(s, Serializer.Deserialize<C2SSoulCollectAction>(b));
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_PICK_UP] = (s, b) => SoulHarvest(s);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_MATCH] = (s, b) => SoulMatch(s);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_BEGIN] = (s, b) => SoulSneak(s, Serializer.Deserialize<C2SSoulCollectBattleBegin>(b).other_id);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_END] = (s, b) => SoulSneakEnd(s);
            Action<GameSession, MemoryStream> roomLoaded;
            routes.TryGetValue(NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD, out roomLoaded);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD] = (s, b) => { if (!SoulSneakLoaded(s) && roomLoaded != null) roomLoaded(s, b); };
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_BEGIN] = (s, b) => ChallengeBegin(s);
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_END] = (s, b) => ChallengeEnd(s, Serializer.Deserialize<C2SChallengeEnd>(b));
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_CLEARANCE_AWARD] = (s, b) => ChallengeBox(s);
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_RANK_AWARD] = (s, b) => ChallengeRank(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.PushTowerDayCount, TowersLeft(role, false));
            AddDayCount(data, DayCountEnum.BalanceTowerDayCount, TowersLeft(role, true));
        }

        /// <summary>
        /// The tower fights left today: one a day and those bought, less those fought.
        /// </summary>
        static int TowersLeft(Role role, bool balance)
        {
            return balance ? TowerFights + role.BalanceBought - role.BalanceFought : TowerFights + role.PushBought - role.PushFought;
        }

        //--- D10: the hero and balance towers

        void TowerQueue(GameSession session, bool balance)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (TowersLeft(role, balance) <= 0)
            {
                Error(session, ErrorNoTowerLeft);
                return;
            }
            session.Send(balance ? NetOpcodes_S2CEnum.S2C_BALANCE_TOWER_BEGIN_MATCH : NetOpcodes_S2CEnum.S2C_PUSH_TOWER_BEGIN_MATCH, new PBBool());
            Role other = State.Roles().Find(r => r != role && State.SessionOf(r) == null && !r.InTower);
            if (other == null)
            {
                role.TowerQueued = true;
                role.InBalance = balance;
                return;
            }
            role.InTower = other.InTower = true;
            role.InBalance = balance;
            if (balance)
            {
                role.BalanceFought++;
            }
            else
            {
                role.PushFought++;
            }
            DayCount(session, balance ? DayCountEnum.BalanceTowerDayCount : DayCountEnum.PushTowerDayCount, TowersLeft(role, balance));
            S2CPveRoomStart resp = new S2CPveRoomStart();
            resp.scene_id = balance ? BalanceTowerScene : PushTowerScene;
            resp.tower_index = 1;
            resp.player_attrs.Add(BossArea.Fighter(role));
            resp.player_attrs.Add(BossArea.Fighter(other));
            resp.player_attrs[0].battle_group = 1;
            resp.player_attrs[1].battle_group = 2;
            role.TowerFoe = other;
            role.InScene = resp.scene_id;
            session.Send(balance ? NetOpcodes_S2CEnum.S2C_BALANCE_TOWER_END_MATCH : NetOpcodes_S2CEnum.S2C_PUSH_TOWER_END_MATCH, new PBBool());
            session.Send(balance ? NetOpcodes_S2CEnum.S2C_BALANCE_TOWER_BEGIN_BATTLE : NetOpcodes_S2CEnum.S2C_PUSH_TOWER_BEGIN_BATTLE, resp);
        }

        void TowerUnqueue(GameSession session)
        {
            Role role = session.Role;
            if (role != null && role.TowerQueued)
            {
                role.TowerQueued = false;
                session.Send(role.InBalance ? NetOpcodes_S2CEnum.S2C_BALANCE_TOWER_END_MATCH : NetOpcodes_S2CEnum.S2C_PUSH_TOWER_END_MATCH, new PBBool());
            }
        }

        /// <summary>
        /// Answers the hero tower's attempts bought today.
        /// </summary>
        void TowerBuy(GameSession session)
        {
            Role role = session.Role;
            if (role == null || !BagArea.PayDiamond(session, Tables.GameConfig.Int(342, "Param")))
            {
                return;
            }
            role.PushBought++;
            PBInt resp = new PBInt();
            resp.int_value = role.PushBought;
            session.Send(NetOpcodes_S2CEnum.S2C_PUSH_TOWER_COUNT, resp);
            DayCount(session, DayCountEnum.PushTowerDayCount, TowersLeft(role, false));
        }

        void TowerLeave(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.TowerFoe == null)
            {
                return;
            }
            role.InTower = role.TowerFoe.InTower = false;
            role.TowerFoe = null;
            role.InScene = 0;
            session.Send(role.InBalance ? NetOpcodes_S2CEnum.S2C_BALANCE_TOWER_END_BATTLE : NetOpcodes_S2CEnum.S2C_PUSH_TOWER_END_BATTLE, new S2CHeroTowerBattleEnd());
            if (role.InBalance)
            {
                PBLong quit = new PBLong();
                quit.long_value = role.RoleId;
                session.Send(NetOpcodes_S2CEnum.S2C_GROUP_GAME_BATTLE_QUIT, quit);
            }
        }

        /// <summary>
        /// The foe has no client, so the fight's scene is loaded once the role has loaded it.
        /// </summary>
        bool TowerLoaded(GameSession session)
        {
            if (session.Role == null || session.Role.TowerFoe == null)
            {
                return false;
            }
            session.Send(NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_LOADED, new PBInt());
            return true;
        }

        //--- G07: the soul field

        void SoulEnter(GameSession session, int opcode, int harvest)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CSoulCollectInfo info = new S2CSoulCollectInfo();
            for (int i = 0; i < SoulHoles; i++)
            {
                info.hole_soul_ids.Add(role.SoulHolesOpen.Contains(i) ? role.SoulHoleSouls[i] : -1);
            }
            info.state = role.SoulCollectEnd == default(DateTime) ? (int)CollectState.NotStart : DateTime.Now < role.SoulCollectEnd ? (int)CollectState.Collecting : (int)CollectState.Harvest;
            info.harvest = harvest;
            session.Send(opcode, info);
        }

        void SoulHoleOpen(GameSession session, int hole)
        {
            Role role = session.Role;
            if (role == null || hole < 0 || hole >= SoulHoles || role.SoulHolesOpen.Contains(hole) || !BagArea.PayDiamond(session, Tables.GameConfig.Int(275, "Param")))
            {
                return;
            }
            role.SoulHolesOpen.Add(hole);
            PBInt resp = new PBInt();
            resp.int_value = hole;
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_COLLECT_HOLE_OPEN, resp);
            SoulEnter(session, NetOpcodes_S2CEnum.S2C_ENTER_SOUL_COLLECT, 0);
        }

        void SoulStart(GameSession session, C2SSoulCollectAction action)
        {
            Role role = session.Role;
            if (role == null || role.SoulCollectEnd != default(DateTime))
            {
                return;
            }
            if (role.SoulHolesOpen.Count == 0)
            {
                Error(session, ErrorNoOpenHole);
                return;
            }
            for (int i = 0; i < SoulHoles; i++)
            {
                S2CInventoryAddItem soul = i < action.hole_soul_item_ids.Count && role.SoulHolesOpen.Contains(i) ? BagArea.FindItem(role, action.hole_soul_item_ids[i]) : null;
                role.SoulHoleSouls[i] = soul != null && BagArea.BagOf(soul.item_slot) == GhostArea.GhostBag ? soul.item_data.item_index : 0;
            }
            role.SoulCollectEnd = DateTime.Now.AddSeconds(SoulCollectSeconds);
            SoulEnter(session, NetOpcodes_S2CEnum.S2C_START_SOUL_COLLECT, 0);
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_COLLECT_TIME_CHANGE, new PBInt() { int_value = SoulCollectSeconds });
            role.SoulCollectClock = new Timer(o => State.SendTo(role, NetOpcodes_S2CEnum.S2C_SOUL_COLLECT_TIME_CHANGE, new PBInt()), null, SoulCollectSeconds * 1000, Timeout.Infinite);
        }

        void SoulHarvest(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.SoulCollectEnd == default(DateTime) || DateTime.Now < role.SoulCollectEnd)
            {
                Error(session, ErrorNotHarvest);
                return;
            }
            role.SoulCollectEnd = default(DateTime);
            int harvest = 0;
            foreach (int hole in role.SoulHolesOpen)
            {
                harvest += role.SoulHoleSouls[hole] > 0 ? SoulPerHole * (2 + Tables.Get("Soul").Int(role.SoulHoleSouls[hole], "Quality")) : SoulPerHole;
            }
            role.SoulFragmentMoney += harvest;
            ShopArea.SendSoulMoney(session, role);
            SoulEnter(session, NetOpcodes_S2CEnum.S2C_SOUL_COLLECT_PICK_UP, harvest);
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_COLLECT_TIME_CHANGE, new PBInt() { int_value = SoulCollectSeconds });
        }

        /// <summary>
        /// A sneak finds another role not playing: its name, its field's holes and its collecting's seconds left.
        /// </summary>
        void SoulMatch(GameSession session)
        {
            Role role = session.Role;
            Role other = role == null ? null : State.Roles().Find(r => r != role && State.SessionOf(r) == null);
            if (other == null)
            {
                Error(session, ErrorNoSoulFoe);
                return;
            }
            S2CSoulCollectBattleMatch match = new S2CSoulCollectBattleMatch();
            for (int i = 0; i < SoulHoles; i++)
            {
                match.holes.Add(other.SoulHolesOpen.Contains(i) ? other.SoulHoleSouls[i] : -1);
            }
            match.other_id = other.RoleId;
            match.other_name = other.Name;
            match.time_up = DateTime.Now < other.SoulCollectEnd ? (float)(other.SoulCollectEnd - DateTime.Now).TotalSeconds : 0;
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_SNEAK, match);
        }

        /// <summary>
        /// The sneak's fight: the role found, with its battle attributes and its fighting souls.
        /// </summary>
        void SoulSneak(GameSession session, long otherId)
        {
            Role other = session.Role == null ? null : State.Roles().Find(r => r != session.Role && r.RoleId == otherId);
            if (other == null)
            {
                Error(session, ErrorNoSoulFoe);
                return;
            }
            S2CSoulCollectBattleBegin begin = new S2CSoulCollectBattleBegin();
            begin.other_player_attr = BossArea.Fighter(other);
            begin.other_player_attr.battle_group = 2;
            begin.soul_combat_power_percent = SoulPowerFull;
            other.Items.FindAll(i => BagArea.BagOf(i.item_slot) == GhostArea.GhostBag && GhostArea.Equipped(i)).ForEach(i => begin.soul_equip_ids.Add(i.item_data.item_index));
            session.Role.SoulFoe = other;
            session.Role.InScene = SoulSneakScene;
            session.Send(NetOpcodes_S2CEnum.S2C_GHOST_PVP_ENTER, begin);
        }

        /// <summary>
        /// The foe has no client, so the sneak's fight begins once the role has loaded it.
        /// </summary>
        bool SoulSneakLoaded(GameSession session)
        {
            if (session.Role == null || session.Role.SoulFoe == null)
            {
                return false;
            }
            PBInt seconds = new PBInt();
            seconds.int_value = PvpArea.FightSeconds;
            session.Send(NetOpcodes_S2CEnum.S2C_PVP_GAME_LOADED, seconds);
            return true;
        }

        void SoulSneakEnd(GameSession session)
        {
            if (session.Role == null || session.Role.SoulFoe == null)
            {
                return;
            }
            session.Role.SoulFoe = null;
            session.Role.InScene = 0;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_GHOST_PVP_END);
        }

        //--- D11: the boss challenge

        S2CChallenge Challenge(Role role)
        {
            S2CChallenge data = new S2CChallenge();
            data.combat_power = SceneArea.Attr(role).combat_power;
            data.player = new PBChallengePlayer();
            data.player.role_id = role.RoleId;
            data.player.role_name = role.Name;
            data.player.occupation = role.Occupation;
            data.player.level = role.Level;
            data.player.score = role.ChallengeScore;
            data.player.use_time = role.ChallengeTime;
            lock (m_Challengers)
            {
                data.player.rank = m_Challengers.Contains(role) ? 1 + m_Challengers.FindAll(r => r.ChallengeScore > role.ChallengeScore).Count : 0;
            }
            return data;
        }

        void ChallengeBegin(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.ChallengeStart != default(DateTime) || role.ChallengeFought)
            {
                Error(session, ErrorNoChallengeLeft);
                return;
            }
            role.ChallengeStart = DateTime.Now;
            session.Send(NetOpcodes_S2CEnum.S2C_CHALLENGE_BEGIN, new PBBool());
        }

        void ChallengeEnd(GameSession session, C2SChallengeEnd req)
        {
            Role role = session.Role;
            if (role == null || role.ChallengeStart == default(DateTime))
            {
                return;
            }
            role.ChallengeFought = true;
            role.ChallengeTime = (int)(DateTime.Now - role.ChallengeStart).TotalSeconds;
            role.ChallengeStart = default(DateTime);
            role.ChallengeScore = Math.Max(role.ChallengeScore, req.score);
            lock (m_Challengers)
            {
                if (!m_Challengers.Contains(role))
                {
                    m_Challengers.Add(role);
                }
            }
            S2CChallengeEnd resp = new S2CChallengeEnd();
            resp.challenge = Challenge(role);
            session.Send(NetOpcodes_S2CEnum.S2C_CHALLENGE_END, resp);
        }

        void ChallengeBox(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CChallenge data = Challenge(role);
            Tables scores = Tables.Get("ChallengeScore");
            if (!role.ChallengeFought || role.ChallengeBoxTaken || !scores.Has(data.player.rank))
            {
                Error(session, ErrorNoChallengeBox);
                return;
            }
            role.ChallengeBoxTaken = true;
            for (int i = 0; i <= 3 && scores.Int(data.player.rank, "WinItem_" + i) > 0; i++)
            {
                BagArea.GiveItem(session, scores.Int(data.player.rank, "WinItem_" + i), scores.Int(data.player.rank, "WinNum_" + i));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_CHALLENGE_BOX, data);
        }

        void ChallengeRank(GameSession session)
        {
            if (session.Role != null)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_CHALLENGE_REWARDS, Challenge(session.Role));
            }
        }
    }

    public partial class Role
    {
        public DateTime ChallengeStart;
        public bool ChallengeFought;
        public bool ChallengeBoxTaken;
        public int ChallengeScore;
        public int ChallengeTime;
        public int PushFought;
        public int PushBought;
        public int BalanceFought;
        public bool TowerQueued;
        public bool InTower;
        public bool InBalance;
        public Role TowerFoe;
        public Role SoulFoe;
        public List<int> SoulHolesOpen = new List<int>();
        public DateTime SoulCollectEnd;
        public int[] SoulHoleSouls = new int[TowerArea.SoulHoles];
        public Timer SoulCollectClock;
    }
}
