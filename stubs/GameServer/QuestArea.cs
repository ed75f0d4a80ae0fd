// A plain stand-in for the game's servers: the main and branch quests, by the shipped Quest table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A quest of the Quest table (assets/data/Data/Quest.txt, as the client reads it) is
    /// acceptable once the quest it names in UnLockQuest is finished (-1: none) and its accept
    /// conditions are met; accepted, it is finishable when its complete conditions are met; a
    /// finishable one is finished on request. The stand-in judges the level condition (1000) and
    /// the empty one (-1); any other condition stays unmet.
    /// </summary>
    public class QuestArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorQuestNotAcceptable = -108101;
        public const int ErrorQuestNotFinishable = -108102;

        public const int StateCannotAccept = 1;
        public const int StateAcceptable = 2;
        public const int StateAccepted = 3;
        public const int StateFinishable = 4;
        public const int StateFinished = 5;

        public const int TypeEveryday = 3;
        public const int ConditionNone = -1;
        public const int ConditionLevel = 1000;
        public const int ConditionCount = 3;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_QUEST_TAKE_QUEST] = (s, b) => Take(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_COMPLETE_QUEST] = (s, b) => Complete(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role.QuestStates)
            {
                UpdateAcceptable(role);
                foreach (KeyValuePair<int, int> quest in role.QuestStates)
                {
                    data.quests.quests.Add(QuestState(quest.Key, quest.Value));
                    if (quest.Value == StateAccepted || quest.Value == StateFinishable)
                    {
                        data.questData.questData.AddRange(Progress(role, quest.Key));
                    }
                }
            }
        }

        private void Take(GameSession session, int questId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                UpdateAcceptable(role);
                if (StateOf(role, questId) != StateAcceptable)
                {
                    Error(session, ErrorQuestNotAcceptable);
                    return;
                }
                role.QuestStates[questId] = StateAccepted;
                PBInt accepted = new PBInt();
                accepted.int_value = questId;
                session.Send(NetOpcodes_S2CEnum.S2C_QUEST_ACCEPTED, accepted);

                S2CQuestData progress = new S2CQuestData();
                progress.questData.AddRange(Progress(role, questId));
                session.Send(NetOpcodes_S2CEnum.S2C_QUEST_CONDITION, progress);
                if (ConditionsMet(role, questId, "Complete_", "Com_"))
                {
                    role.QuestStates[questId] = StateFinishable;
                    S2CQuests states = new S2CQuests();
                    states.quests.Add(QuestState(questId, StateFinishable));
                    session.Send(NetOpcodes_S2CEnum.S2C_QUEST_STATE, states);
                }
            }
        }

        private void Complete(GameSession session, int questId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                if (StateOf(role, questId) != StateFinishable)
                {
                    Error(session, ErrorQuestNotFinishable);
                    return;
                }
                role.QuestStates[questId] = StateFinished;
                UpdateAcceptable(role);
                PBInt finished = new PBInt();
                finished.int_value = questId;
                session.Send(NetOpcodes_S2CEnum.S2C_QUEST_FINISHED, finished);
            }
        }

        private static int StateOf(Role role, int questId)
        {
            int state;
            return role.QuestStates.TryGetValue(questId, out state) ? state : StateCannotAccept;
        }

        /// <summary>
        /// Each quest not yet known to the role becomes acceptable when its unlocking quest is
        /// finished and its accept conditions are met.
        /// </summary>
        private static void UpdateAcceptable(Role role)
        {
            Tables table = Tables.Get("Quest");
            foreach (int questId in table.Ids)
            {
                if (role.QuestStates.ContainsKey(questId) || table.Int(questId, "Type") == TypeEveryday)
                {
                    continue;
                }
                int unlock = table.Int(questId, "UnLockQuest");
                if ((unlock == -1 || StateOf(role, unlock) == StateFinished) && ConditionsMet(role, questId, "Condition_", "Con_"))
                {
                    role.QuestStates[questId] = StateAcceptable;
                }
            }
        }

        private static bool ConditionsMet(Role role, int questId, string typeColumn, string paramColumn)
        {
            Tables table = Tables.Get("Quest");
            for (int i = 1; i <= ConditionCount; i++)
            {
                int type = table.Int(questId, typeColumn + i);
                if (type == ConditionNone)
                {
                    continue;
                }
                if (type != ConditionLevel || role.Level < table.Int(questId, paramColumn + i + "_1"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The progress of the quest's complete conditions that the stand-in keeps: the level.
        /// </summary>
        private static List<PBCondition> Progress(Role role, int questId)
        {
            List<PBCondition> progress = new List<PBCondition>();
            Tables table = Tables.Get("Quest");
            for (int i = 1; i <= ConditionCount; i++)
            {
                if (table.Int(questId, "Complete_" + i) == ConditionLevel)
                {
                    PBCondition condition = new PBCondition();
                    condition.quest_id = questId;
                    condition.type = ConditionLevel;
                    condition.param1 = role.Level;
                    progress.Add(condition);
                }
            }
            return progress;
        }

        private static PBQuestState QuestState(int questId, int state)
        {
            PBQuestState quest = new PBQuestState();
            quest.quest_id = questId;
            quest.state = state;
            return quest;
        }
    }

    public partial class Role
    {
        //--- quest id to state, for the quests the role has met
        public Dictionary<int, int> QuestStates = new Dictionary<int, int>();
    }
}
