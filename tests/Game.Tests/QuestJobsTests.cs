using System;
using GameServer;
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
}
