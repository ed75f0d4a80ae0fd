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
    [Fact]
    public void QuestHandedInAtTheNpcUnlocksTheNextWhichWaitsForItsLevel()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(QuestJobsTests), nameof(NpcQuestBody), run.ServerListUrl, run.Device);
        }
    }

    static void NpcQuestBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Assert.Contains(1, Client.QuestMgr.AcceptableQuests);

        NpcDialog dialog = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("NpcDialog"))).AddComponent<NpcDialog>();
        dialog.OnOpen(1);
        Assert.Equal("Welcome, " + Client.ClientRole.name + ". The road to the city is yours to walk.", dialog.npcDialogLabel.text);
        Assert.True(dialog.m_AcceptBtn.activeSelf);
        dialog.SendMessage("OkBtnQuestMgr");
        Player.Pump(() => Client.QuestMgr.FinishableQuests.Contains(1));

        dialog.gameObject.SetActive(true);
        dialog.OnOpen(1);
        Assert.Equal("Well done, " + Client.ClientRole.name + ". The city is yours.", dialog.npcDialogLabel.text);
        Assert.True(dialog.m_OKBtn.activeSelf);
        dialog.SendMessage("OkBtnQuestMgr");
        Player.Pump(() => Client.QuestMgr.FinishedQuests.Contains(1));
        Assert.Contains(2, Client.QuestMgr.AcceptableQuests);

        // The next one's level condition is not met: taken, it stays unfinished
        Assert.True(dialog.gameObject.activeSelf);
        dialog.SendMessage("OkBtnQuestMgr");
        Player.Pump(() => Client.QuestMgr.AcceptedQuests.Contains(2));
        dialog.gameObject.SetActive(true);
        dialog.OnOpen(1);
        Assert.Equal("The road is still ahead of you.", dialog.npcDialogLabel.text);
        Assert.False(dialog.m_OKBtn.activeSelf);
        Assert.DoesNotContain(2, Client.QuestMgr.FinishableQuests);
    }

    [Fact]
    public void TheDailyTabsQuestGainsAStarAndIsFinishedForTheDearerTiersDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-diamonds", "25"))
        {
            HostGame game = run.InCity();
            Role me = Me(run, game);
            game.Click("QuestBtn");
            game.Click("Tabs/DailyTab");
            game.Until(() => game.Do("dump").Contains("Wolf Hunt") && game.Shows("DailyItem/m_DiamondBtn"));
            game.Click("DailyItem/m_AwardsParent/RefreshBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => me.QuestStars[101] == 2 && me.Diamond == 15);

            game.Click("DailyItem/m_DiamondBtn");
            game.Until(() => game.Shows("DailyQuestBuy/FinishBtn"));
            game.Click("DailyQuestBuy/Tier2");
            game.Click("DailyQuestBuy/FinishBtn");
            game.Until(() => me.QuestStates[101] == QuestArea.StateFinished && !game.Shows("DailyItem/m_DiamondBtn"));
            Assert.Equal(5, me.Diamond);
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
            game.Click("EverydayCellUI/m_AcceptBtn");
            game.Until(() => me.TaskAwards.Contains(101));
            // the cell shown again (a put-aside one, reset as it comes back) has no button for a taken award
            game.Click("Tabs/AcceptedTab");
            game.Click("Tabs/EverydayTab");
            game.Until(() => game.Label("EverydayCellUI/m_QuestDesc") == "1/1");
            game.Do("wait 1");
            Assert.False(game.Shows("EverydayCellUI/m_AcceptBtn"));
            Assert.Single(me.TaskAwards);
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

    /// <summary>
    /// The player's role on the server, by the name the hall shows.
    /// </summary>
    static Role Me(HostRun run, HostGame game)
    {
        return run.Server.State.FindRoleByName(game.Label("role_name_lbl").Replace("[fff8e7]", "").Replace(" [-]", ""));
    }
}
