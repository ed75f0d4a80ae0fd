using System;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The quest jobs through the client's own screens, the network and the server stand-in.
/// </summary>
public class QuestJobsTests
{
    const string Award = "Reward: Gold[6fff20]100[-]  ";

    [Fact]
    public void TheElderTakesBackTheFirstQuestGivesTheNextWhichThePanelListsAndTakesItBackForItsGold()
    {
        using (HostRun run = new HostRun("--new-role-taken-quests", "1", "--new-role-level", "2", "--new-role-scenes", "1,2"))
        {
            HostGame game = run.InCity();
            Role me = Me(run, game);
            // quest 1, taken and done (level 1), shows the elder, who takes it back for its 50 gold
            game.Until(() => game.Shows("NPC/NPC#0"));
            game.Click("NPC/NPC#0");
            game.Do("wait 1");
            game.Until(() => game.Shows("NpcDialog/m_OKBtn"));
            game.Click("NpcDialog/m_OKBtn");
            game.Until(() => me.QuestStates[1] == QuestArea.StateFinished && me.Money == 50);
            // the smith (NPC 11, its LockCtrl) comes out once quest 1 is done
            game.Until(() => game.Shows("NPC/NPC#1"));
            game.Do("wait 1");
            game.Until(() => game.Label("NpcDialog/Name") == "Elder" && game.Shows("NpcDialog/m_AcceptBtn") && game.Label("NpcDialog/Award") == Award);
            Assert.StartsWith("Welcome, ", game.Label("NpcDialog/Dialog"));
            game.Click("NpcDialog/m_AcceptBtn");
            dynamic quests = game.GameType("Client").GetProperty("QuestMgr").GetValue(null);
            game.Until(() => me.QuestStates[2] == QuestArea.StateFinishable && quests.FinishableQuests.Contains(2));

            game.Click("QuestBtn");
            game.Until(() => game.ShowsText("[6fff21][Main] The Gate[-]: Reach level 2"));
            game.Click("NPC/NPC#0");
            game.Do("wait 1");
            game.Until(() => game.Shows("NpcDialog/m_OKBtn") && game.Label("NpcDialog/Dialog").StartsWith("Well done, "));
            game.Click("NpcDialog/m_OKBtn");
            // quest 2's award: 100 gold more, on the server and in the hall's money bar
            game.Until(() => me.QuestStates[2] == QuestArea.StateFinished && me.Money == 150 && game.Label("m_MoneyWidget/Lbl_Gold") == "150");
        }
    }

    [Fact]
    public void TheDailyTabsQuestGainsAStarTillTheDiamondsRunShortAndIsFinished()
    {
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-diamonds", "15"))
        {
            HostGame game = run.InCity();
            Role me = Me(run, game);
            game.Click("QuestBtn");
            game.Click("Tabs/DailyTab");
            game.Until(() => game.Do("dump").Contains("Wolf Hunt") && game.Shows("DailyItem/m_DiamondBtn"));
            game.Click("DailyItem/m_AwardsParent/RefreshBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => me.QuestStars[101] == 2 && me.Diamond == 5);
            // short of the refresh item and of diamonds, the code says so
            game.Click("DailyItem/m_AwardsParent/RefreshBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(5205)));

            game.Click("DailyItem/m_DiamondBtn");
            game.Until(() => game.Shows("DailyQuestBuy/FinishBtn"));
            game.Click("DailyQuestBuy/Tier1");
            game.Click("DailyQuestBuy/FinishBtn");
            game.Until(() => me.QuestStates[101] == QuestArea.StateFinished && !game.Shows("DailyItem/m_DiamondBtn") && game.Do("dump").Contains(string.Format(HostRun.Text(40327), 1, 1)));
            Assert.Equal(5, me.Diamond);
            Assert.Equal(2, me.QuestStars[101]);
            // the first tier's award at level 20: the Daily row's exp (below GameConfig 96's level 30) and a rose
            game.Until(() => game.Label("ExpLbl") == "6000 / 40000" && BagArea.CountItems(me, 20001) == 1);
        }
    }

    [Fact]
    public void TheQuestWindowsEverydayTabShowsADoneTaskWhoseAwardIsTakenOnce()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Role me = Me(run, game);
            me.QuestStars[101] = 1;
            me.QuestStates[101] = QuestArea.StateFinished;
            game.Click("QuestBtn");
            game.Until(() => game.Label("EverydayCount/Label") == "1");
            game.Click("Tabs/EverydayTab");
            game.Until(() => game.Label("EverydayCellUI/m_QuestName") == "Wolf Hunt" && game.Label("EverydayCellUI/m_QuestDesc") == "1/1");
            // the daily quest's award, as its daily cell shows it: the Daily row of level 1
            Assert.Equal("x1", game.Label("EverydayCellUI/m_Award2"));
            game.Click("EverydayCellUI/m_AcceptBtn");
            // the client keeps the task list the server sends after the award
            dynamic quests = game.GameType("Client").GetProperty("QuestMgr").GetValue(null);
            game.Until(() => me.TaskAwards.Contains(101) && quests.EverydayInfo[0].is_award);
            Assert.Equal(1, BagArea.CountItems(me, 20001));
            Assert.Equal(2, me.Level);
            // the cell shown again (a put-aside one, reset as it comes back) has no button for a taken award
            game.Click("Tabs/AcceptedTab");
            game.Click("Tabs/EverydayTab");
            game.Until(() => game.Label("EverydayCellUI/m_QuestDesc") == "1/1" && !game.Shows("EverydayCellUI/m_AcceptBtn"));
            Assert.Single(me.TaskAwards);
        }
    }

    [Fact]
    public void AQuestRowTappedAfterTheEverydayTasksCameOpensItsRequestAndAward()
    {
        using (HostRun run = new HostRun("--new-role-taken-quests", "1", "--new-role-level", "2"))
        {
            HostGame game = run.InCity();
            game.Click("QuestBtn");
            game.Until(() => game.ShowsText("[6fff21][Main] The Road[-]: Reach level 1"));
            // the window's everyday request is answered while the taken quests show
            game.Do("wait 2");
            game.Click("QuestItem");
            game.Until(() => game.Shows("QuestItem/m_Award") && game.ShowsText("[6fff21][Main] The Road[-]: Reach level 1"));
        }
    }

    [Fact]
    public void TheAchievementWindowShowsThePointsAndTheBattleAchievementsDoneOrNot()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("AchiBtn");
            game.Until(() => game.Label("AchiUI/Point") == "10" && game.Label("AchiUI/Count") == "1/2" && game.Label("AchiUI/Percent") == "50%");
            game.Click("Left/Type1#4");
            game.Until(() => game.ShowsText("Stages won"));
            game.Click("Rows/Type2");
            game.Until(() => game.ShowsText("First Steps") && game.ShowsText("Road Warrior") && game.ShowsText("in progress"));
        }
    }

    [Fact]
    public void AStageWonThatReachesAnAchievementCompletesIt()
    {
        // nine scenes passed: stage 3 won (by living through its two seconds) is the tenth, Road Warrior's
        using (HostRun run = new HostRun("--new-role-scenes", "1,2,5001,5002,5003,6001,6002,9001,9101"))
        {
            HostGame game = run.InCity();
            game.Click("BattleBtn");
            game.Click("Flag3");
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.Shows("SummaryUI/Win/Panel"), 40f);
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => game.Shows("SummaryUI/Win/Panel/ConfirmButton"));
            game.Do("wait 1");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            game.Click("AchiBtn");
            game.Until(() => game.Label("AchiUI/Count") == "2/2");
        }
    }

    /// <summary>
    /// The player's role on the server, by the name the hall shows.
    /// </summary>
    static Role Me(HostRun run, HostGame game)
    {
        return run.Server.State.FindRoleByName(game.Label("role_name_lbl").Replace("[fff8e7]", "").Replace(" [-]", ""));
    }
}
