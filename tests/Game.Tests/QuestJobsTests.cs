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
    public void ADailyQuestIsTakenGainsAStarForTheHeldItemAndIsHandedInOnce()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleItems.Add(new int[] { 10002, 1 });
            run.Run(typeof(QuestJobsTests), nameof(DailyQuestBody), run.ServerListUrl, run.Device);
        }
    }

    static void DailyQuestBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        System.Collections.Generic.List<string> tips = new System.Collections.Generic.List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => tips.Add(text);

        // what the quest window's daily tab asks, and a cell of its list
        Client.QuestMgr.GetDailyQuestData();
        Player.Pump(() => Client.QuestMgr.DailyQuests.Contains(101));
        Quest quest = Client.QuestMgr.GetQuest(101);
        Assert.Equal(1, quest.Level);
        GameObject list = new GameObject("List");
        QuestDailyItem item = NGUITools.AddChild(NGUITools.AddChild(list), (GameObject)Resources.Load("QuestDailyItem")).AddComponent<QuestDailyItem>();
        item.InitItem(quest, true);
        item.SendMessage("OnAcceptBtnClick");
        Player.Pump(() => quest.State == QuestState.QS_Finishable);

        item.SendMessage("OnRefreshBtnClick");
        Player.Frames(1);
        UnityEngine.Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
        Player.Pump(() => quest.Level == 2);
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(10002));

        // the buy window's first tier costs nothing for a quest already done
        DailyQuestBuyController buy = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("DailyQuestBuy"))).AddComponent<DailyQuestBuyController>();
        DailyQuestBuyAwardCell tier = NGUITools.AddChild(buy.gameObject, (GameObject)Resources.Load("DailyQuestBuyAwardCell")).AddComponent<DailyQuestBuyAwardCell>();
        NGUITools.AddChild(tier.BlueGemCost.gameObject).AddComponent<UILabel>();
        buy.mAwardCells = new DailyQuestBuyAwardCell[] { tier };
        buy.SetQuestData(quest);
        buy.SendMessage("OnFinishBtn");
        Player.Pump(() => !Client.QuestMgr.DailyQuests.Contains(101));
        Assert.Equal(QuestState.QS_Finished, quest.State);

        CClientSendMessage.SendAcceptedDailyQuest(101);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(QuestArea.ErrorQuestNotAcceptable)));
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
            // the cell shown again has its button back (as the code resets a cell); a second take is refused
            game.Click("Tabs/AcceptedTab");
            game.Click("Tabs/EverydayTab");
            game.Until(() => game.Shows("EverydayCellUI/m_AcceptBtn"));
            game.Click("EverydayCellUI/m_AcceptBtn");
            game.Until(() => game.Do("dump").Contains(HostRun.Text(QuestArea.ErrorTaskAward)));
            Assert.Single(me.TaskAwards);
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
