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
    /// finishable one is finished on request, for its money awards (WinType_n 2, Win_n_1 the sum)
    /// and exp (WinType_n 1, given as a won stage's).
    /// The stand-in judges the level condition (1000) and the empty one (-1); any other condition
    /// stays unmet.
    /// </summary>
    public class QuestArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorQuestNotAcceptable = -108101;
        public const int ErrorQuestNotFinishable = -108102;
        public const int ErrorDailyQuestTaken = -108103;
        public const int ErrorQuestStars = -108104;
        public const int ErrorTaskAward = -108105;
        public const int EverydayActivity = 1;
        public const int AchiStagesPassed = 1;

        //--- the client's CPlayerConfig: stars at most, diamonds a refresh and an unfinished quest's finish cost
        public const int MaxQuestStar = 5;
        public const int RefreshDailyDiamonds = 10;
        public const int FinishDailyDiamonds = 20;
        //--- the client's Client.TENTHOUSAND: a reward tier's rates are in ten-thousandths
        public const int TenThousand = 10000;

        public const int StateCannotAccept = 1;
        public const int StateAcceptable = 2;
        public const int StateAccepted = 3;
        public const int StateFinishable = 4;
        public const int StateFinished = 5;

        public const int TypeEveryday = 3;
        public const int ConditionNone = -1;
        public const int ConditionLevel = 1000;
        public const int ConditionCount = 3;
        public const int AwardCount = 3;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_QUEST_TAKE_QUEST] = (s, b) => Take(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_COMPLETE_QUEST] = (s, b) => Complete(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST] = (s, b) => DailyQuests(s);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_TAKE_DAILY_QUEST] = (s, b) => TakeDaily(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_ABANDON] = (s, b) => AbandonDaily(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_UPDATE_LEVEL] = (s, b) => RefreshDaily(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST] = (s, b) => FinishDaily(s, Serializer.Deserialize<C2SDailyQuest>(b), false);
            routes[NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST_DIRECT] = (s, b) => FinishDaily(s, Serializer.Deserialize<C2SDailyQuest>(b), true);
            routes[NetOpcodes_C2SEnum.C2S_DAILY_TASK_INFO] = (s, b) => Tasks(s);
            routes[NetOpcodes_C2SEnum.C2S_DAILY_TASK_AWARD] = (s, b) => TaskAward(s, Serializer.Deserialize<C2SDailyTaskAward>(b));
        }

        /// <summary>
        /// H03: the achievements of the Achi table whose first requirement the role meets with this
        /// many stages passed (the stand-in judges ReqType1 1, the stages passed, against ReqValue1 by ReqCon1).
        /// </summary>
        public static List<int> AchisDone(Role role, int passed)
        {
            List<int> ids = new List<int>();
            Tables achi = Tables.Get("Achi");
            foreach (int id in achi.Ids)
            {
                int have = achi.Int(id, "ReqType1") == AchiStagesPassed ? passed : -1;
                int want = achi.Int(id, "ReqValue1");
                int con = achi.Int(id, "ReqCon1");
                if (have >= 0 && (con == 1 ? have == want : con == 2 ? have != want : con == 3 ? have > want : con == 4 ? have >= want : con == 5 ? have < want : have <= want))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            foreach (int id in AchisDone(role, role.PassedScenes.Count))
            {
                PBAchievement done = new PBAchievement();
                done.achi_id = id;
                done.complete_time = role.CreateTime;
                data.completeAchi.achievements.Add(done);
            }
            lock (role.QuestStates)
            {
                UpdateAcceptable(role);
                foreach (int questId in new List<int>(role.QuestStates.Keys))
                {
                    if (role.QuestStates[questId] == StateAccepted && ConditionsMet(role, questId, "Complete_", "Com_"))
                    {
                        role.QuestStates[questId] = StateFinishable;
                    }
                }
                AddDayCount(data, DayCountEnum.DC_DAILY_QUEST, Dailies(role, true));
                AddDayCount(data, DayCountEnum.DC_DAILY_QUEST_COUNT, Dailies(role, false));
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
                Tables table = Tables.Get("Quest");
                for (int i = 1; i <= AwardCount; i++)
                {
                    if (table.Int(questId, "WinType_" + i) == SceneArea.AwardMoney)
                    {
                        BagArea.SetMoney(session, role.Money + table.Int(questId, "Win_" + i + "_1"));
                    }
                    if (table.Int(questId, "WinType_" + i) == SceneArea.AwardExp)
                    {
                        SceneArea.GiveExp(session, table.Int(questId, "Win_" + i + "_1"));
                    }
                }
                PBInt finished = new PBInt();
                finished.int_value = questId;
                session.Send(NetOpcodes_S2CEnum.S2C_QUEST_FINISHED, finished);
            }
        }

        //--- H02: the daily quests, the Quest table's everyday rows; one at a time is taken

        /// <summary>
        /// Every daily quest not finished today, with its state and stars (from 1). While none is
        /// taken, the first one offered is handed out taken (the client's daily tab lists and hands
        /// in only taken ones), finishable at once when its conditions are met.
        /// </summary>
        private void DailyQuests(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                S2CDailyQuest resp = new S2CDailyQuest();
                Tables table = Tables.Get("Quest");
                foreach (int questId in table.Ids)
                {
                    if (table.Int(questId, "Type") == TypeEveryday && StateOf(role, questId) != StateFinished)
                    {
                        if (!role.QuestStates.ContainsKey(questId))
                        {
                            role.QuestStates[questId] = StateAcceptable;
                            role.QuestStars[questId] = 1;
                        }
                        resp.quest.Add(DailyState(role, questId));
                    }
                }
                PBQuestState first = resp.quest.Find(q => q.state == StateAcceptable);
                if (first != null && !resp.quest.Exists(q => q.state == StateAccepted || q.state == StateFinishable))
                {
                    first.state = role.QuestStates[first.quest_id] = ConditionsMet(role, first.quest_id, "Complete_", "Com_") ? StateFinishable : StateAccepted;
                    S2CQuestData progress = new S2CQuestData();
                    progress.questData.AddRange(Progress(role, first.quest_id));
                    session.Send(NetOpcodes_S2CEnum.S2C_QUEST_CONDITION, progress);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GET_DAILY_QUEST, resp);
            }
        }

        /// <summary>
        /// The daily quests (the Quest table's type 3 rows) a day holds, or those of them finished.
        /// </summary>
        private static int Dailies(Role role, bool finished)
        {
            int count = 0;
            Tables table = Tables.Get("Quest");
            foreach (int questId in table.Ids)
            {
                if (table.Int(questId, "Type") == TypeEveryday && (!finished || StateOf(role, questId) == StateFinished))
                {
                    count++;
                }
            }
            return count;
        }

        private static PBQuestState DailyState(Role role, int questId)
        {
            PBQuestState state = QuestState(questId, StateOf(role, questId));
            state.level = role.QuestStars[questId];
            return state;
        }

        private static bool IsDaily(Role role, int questId)
        {
            return role.QuestStars.ContainsKey(questId);
        }

        private void TakeDaily(GameSession session, int questId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                if (!IsDaily(role, questId) || StateOf(role, questId) != StateAcceptable)
                {
                    Error(session, ErrorQuestNotAcceptable);
                    return;
                }
                foreach (int other in role.QuestStars.Keys)
                {
                    if (StateOf(role, other) == StateAccepted || StateOf(role, other) == StateFinishable)
                    {
                        Error(session, ErrorDailyQuestTaken);
                        return;
                    }
                }
                role.QuestStates[questId] = StateAccepted;
                session.Send(NetOpcodes_S2CEnum.S2C_DAILY_QUEST_ACCEPTED, DailyState(role, questId));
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

        /// <summary>
        /// An abandoned quest is offered again, from one star.
        /// </summary>
        private void AbandonDaily(GameSession session, int questId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                if (!IsDaily(role, questId) || StateOf(role, questId) != StateAccepted)
                {
                    Error(session, ErrorQuestNotFinishable);
                    return;
                }
                role.QuestStates.Remove(questId);
                role.QuestStars.Remove(questId);
                PBInt resp = new PBInt();
                resp.int_value = questId;
                session.Send(NetOpcodes_S2CEnum.S2C_DAILY_QUEST_ABANDON, resp);
            }
        }

        /// <summary>
        /// One star more, for the item of GameConfig 70 when held, else for diamonds.
        /// </summary>
        private void RefreshDaily(GameSession session, int questId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                if (!IsDaily(role, questId) || StateOf(role, questId) == StateFinished)
                {
                    Error(session, ErrorQuestNotAcceptable);
                    return;
                }
                if (role.QuestStars[questId] >= MaxQuestStar)
                {
                    Error(session, ErrorQuestStars);
                    return;
                }
                if (!BagArea.TakeItems(session, Tables.GameConfig.Int(70, "Param"), 1) && !BagArea.PayDiamond(session, RefreshDailyDiamonds))
                {
                    return;
                }
                role.QuestStars[questId]++;
                session.Send(NetOpcodes_S2CEnum.S2C_DAILY_QUEST_REFRESHED, DailyState(role, questId));
            }
        }

        /// <summary>
        /// A finishable quest is handed in for its reward tier's diamonds (Quest_EveryDayBuy Cost); one
        /// still accepted only directly, for FinishDailyDiamonds more. It gives the daily award at the
        /// tier's rates.
        /// </summary>
        private void FinishDaily(GameSession session, C2SDailyQuest req, bool direct)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                int state = StateOf(role, req.quest_id);
                if (!IsDaily(role, req.quest_id) || !(state == StateFinishable || direct && state == StateAccepted))
                {
                    Error(session, ErrorQuestNotFinishable);
                    return;
                }
                Tables buy = Tables.Get("Quest_EveryDayBuy");
                int cost = Math.Max(0, buy.Int(req.buy_id, "Cost")) + (state == StateFinishable ? 0 : FinishDailyDiamonds);
                if (!buy.Has(req.buy_id) || !BagArea.PayDiamond(session, cost))
                {
                    return;
                }
                role.QuestStates[req.quest_id] = StateFinished;
                GiveAwards(session, DailyAwards(role, buy.Int(req.buy_id, "Num"), buy.Int(req.buy_id, "Flower_Num")));
                DayCount(session, DayCountEnum.DC_DAILY_QUEST, Dailies(role, true));
                PBInt resp = new PBInt();
                resp.int_value = req.quest_id;
                session.Send(NetOpcodes_S2CEnum.S2C_DAILY_QUEST_FINISHED, resp);
            }
        }

        /// <summary>
        /// The award the client shows for a daily quest (QuestData.DailyAwardText and the cell's
        /// flowers), the Daily table's row of the role's level: Daily_Exp below GameConfig 96's level,
        /// Daily_Money from it, and Daily_Flower flowers (the FlowerNumber row's FlowerID item), each
        /// times its rate in ten-thousandths (a reward tier's Num and Flower_Num).
        /// </summary>
        private static List<PBAward> DailyAwards(Role role, int rate, int flowerRate)
        {
            Tables daily = Tables.Get("Daily");
            bool exp = role.Level < Tables.GameConfig.Int(96, "Param");
            List<PBAward> awards = new List<PBAward>();
            awards.Add(new PBAward() { type = exp ? SceneArea.AwardExp : SceneArea.AwardMoney, param1 = (long)daily.Int(role.Level, exp ? "Daily_Exp" : "Daily_Money") * rate / TenThousand });
            awards.Add(new PBAward() { type = AwardArea.AwardItem, param1 = Tables.Get("FlowerNumber").Int(1, "FlowerID"), param2 = daily.Int(role.Level, "Daily_Flower") * flowerRate / TenThousand });
            return awards;
        }

        private static void GiveAwards(GameSession session, List<PBAward> awards)
        {
            foreach (PBAward award in awards)
            {
                if (award.type == SceneArea.AwardExp)
                {
                    SceneArea.GiveExp(session, award.param1);
                }
                else if (award.type == SceneArea.AwardMoney)
                {
                    BagArea.SetMoney(session, session.Role.Money + award.param1);
                }
                else if (award.param2 > 0)
                {
                    BagArea.GiveItem(session, (int)award.param1, award.param2);
                }
            }
        }

        //--- H04: the everyday tasks, one a daily quest: done once it is finished, its award (the
        //--- quest's, as its daily cell shows it) taken once

        private static PBTaskInfo Task(Role role, int questId)
        {
            PBTaskInfo task = new PBTaskInfo();
            task.activity_id = EverydayActivity;
            task.task_id = questId;
            task.description = Tables.Get("Quest").Str(questId, "Name");
            task.xml_value = 1;
            task.current_value = StateOf(role, questId) == StateFinished ? 1 : 0;
            task.is_award = role.TaskAwards.Contains(questId);
            task.awards.AddRange(DailyAwards(role, TenThousand, TenThousand));
            return task;
        }

        private void Tasks(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                S2CTaskInfo resp = new S2CTaskInfo();
                Tables table = Tables.Get("Quest");
                foreach (int questId in table.Ids)
                {
                    if (table.Int(questId, "Type") == TypeEveryday)
                    {
                        resp.item.Add(Task(role, questId));
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_EVERYDAY_INFO, resp);
            }
        }

        /// <summary>
        /// The award of a done task, once; the list follows, as the window shows it.
        /// </summary>
        private void TaskAward(GameSession session, C2SDailyTaskAward req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role.QuestStates)
            {
                PBTaskInfo task = Task(role, req.task_id);
                if (req.activity_id != EverydayActivity || !role.QuestStars.ContainsKey(req.task_id) || task.is_award || task.current_value < task.xml_value)
                {
                    Error(session, ErrorTaskAward);
                    return;
                }
                role.TaskAwards.Add(req.task_id);
                task.is_award = true;
                GiveAwards(session, task.awards);
                session.Send(NetOpcodes_S2CEnum.S2C_EVERYDAY_AWARD, task);
            }
            Tasks(session);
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
        //--- daily quest id to its stars
        public Dictionary<int, int> QuestStars = new Dictionary<int, int>();
        //--- the everyday tasks whose award is taken
        public List<int> TaskAwards = new List<int>();
    }

    public partial class ServerState
    {
        //--- the quests a new role has taken (--new-role-taken-quests)
        public int[] NewRoleTakenQuests = new int[0];
    }
}
