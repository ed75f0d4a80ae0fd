using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The dungeon jobs (D06-D12) as their screens send them, against the server stand-in, up to the
/// fight that another part runs.
/// </summary>
public class DungeonJobsTests
{
    static List<string> Tips()
    {
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        return tips;
    }

    [Fact]
    public void APlayerClimbsTheTrialTowerResetsItSweepsItAndIsRefusedASecondReset()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 100;
            run.Run(typeof(DungeonJobsTests), nameof(ClimbResetSweep), run.ServerListUrl, run.Device);
        }
    }

    static void ClimbResetSweep(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Tips();
        List<S2CSceneThroughPassedAward> swept = null;
        bool reset = false;
        Singleton<Client>.Instance.FastSceneThroughResult += (floor, awards) => swept = awards;
        Singleton<Client>.Instance.SceneThroughReset += () => reset = true;

        // the activity list's trial tower entry opens the tower's scene at floor 1
        CClientSendMessage.SendGoIntoSceneThrough();
        Player.Pump(() => Client.NextScene == "SceneThrough");
        Assert.Equal(1, (int)Client.SceneThroughManager.CurrentSceneThroughIndex);
        CClientSendMessage.SendEnterSceneThroughBattle(2);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105003)));

        // floors 1 and 2 won, as the fight reports them
        for (int floor = 1; floor <= 2; floor++)
        {
            CClientSendMessage.SendSceneThroughPassed(true, floor, 0);
            Player.Pump(() => (int)Client.SceneThroughManager.CurrentSceneThroughIndex == floor + 1);
        }
        Player.Pump(() => Client.SceneThroughManager.PointsThisWeek == 30);

        // the reset's confirmed send, then the sweep of the floors passed before
        CClientSendMessage.SendSceneThroughReset();
        Player.Pump(() => reset);
        Assert.Equal(1, (int)Client.SceneThroughManager.CurrentSceneThroughIndex);
        Assert.Equal(1, Client.QueryDayCountByType(DayCountEnum.THROUGH_RESET_TIMES));
        CClientSendMessage.SendSceneThroughFastPassing();
        Player.Pump(() => swept != null);
        Assert.Equal(new int[] { 1, 2 }, swept.ConvertAll(a => a.level).ToArray());
        Assert.Equal(3, (int)Client.SceneThroughManager.CurrentSceneThroughIndex);
        Player.Pump(() => Client.SceneThroughManager.PointsThisWeek == 60);

        CClientSendMessage.SendSceneThroughReset();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105001)));
        CClientSendMessage.SendSceneThroughFastPassing();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105002)));
    }

    [Fact]
    public void APlayerWinsAZodiacSceneMopsItUpAndIsRefusedPastTheDaysAttempts()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(DungeonJobsTests), nameof(ZodiacWinMopUp), run.ServerListUrl, run.Device);
        }
    }

    static void ZodiacWinMopUp(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Tips();
        List<int> swept = new List<int>();
        Assert.Equal(3, Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT));

        // the scene panel's fight button, as ZodiacItem sends it, for a closed and the first scene
        CClientSendMessage.SendEnterZodiacScene(2002);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105011)));
        Client.CurrentScene.ID = 2001;
        CClientSendMessage.SendEnterZodiacScene(2001);
        Player.Pump(() => Singleton<Client>.Instance.CurrentState == EClientState.E_CS_PVP);

        // the won fight's report opens the next scene
        CClientSendMessage.SendConstellationPassed(2001, 0, 1, 30, 0, 3, null, 0, 0);
        Player.Pump(() => Client.RuneMgr.MaxSceneId == 2002);
        Assert.True(Client.RuneMgr.CheckSceneOpened(2002));
        Assert.Equal(2, Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT));

        // the auto-fight panel's mop-up twice, then once more with no attempt left
        CClientSendMessage.SendConstellationMopUp(2001, 2);
        Player.Pump(() => Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT) == 0);
        Player.Pump(() => Client.Inventory.GetMainBag().GetItemCountByItemId(10001) == 2);
        Assert.Equal(10001, Client.CurrentScene.Award[0].param1);
        CClientSendMessage.SendConstellationMopUp(2001, 1);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105012)));
        CClientSendMessage.SendAddConstollationDayCount(1);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-105013)));
    }
}
