// A plain stand-in for the game's servers: the boss challenge's fight, box and rank rewards.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The boss challenge: one fight a day; its end keeps the role's best score and the fight's
    /// time, and ranks it among the roles that fought by score. After a fight the clearance box
    /// opens once, with the ChallengeScore row of the role's rank; the rank rewards tell the
    /// role's standing.
    /// </summary>
    public class TowerArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoChallengeLeft = -105032;
        public const int ErrorNoChallengeBox = -105033;

        private List<Role> m_Challengers = new List<Role>();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_BEGIN] = (s, b) => ChallengeBegin(s);
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_END] = (s, b) => ChallengeEnd(s, Serializer.Deserialize<C2SChallengeEnd>(b));
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_CLEARANCE_AWARD] = (s, b) => ChallengeBox(s);
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_RANK_AWARD] = (s, b) => ChallengeRank(s);
        }

        //--- D11: the boss challenge

        S2CChallenge Challenge(Role role)
        {
            S2CChallenge data = new S2CChallenge();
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
    }
}
