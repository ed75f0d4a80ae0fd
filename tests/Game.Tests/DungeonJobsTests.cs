using System.Collections.Generic;
using System.Linq;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The dungeon jobs: the team and castle rooms (D08, D09) reached from the calendar, and the towers,
/// challenge and achievement battles (D10-D12) as their screens send them, up to the fight.
/// </summary>
public class DungeonJobsTests
{

    [Fact]
    public void APlayerWinsAZodiacSceneMopsItUpAndIsRefusedPastTheDaysAttempts()
    {
        using (GameRun run = new GameRun("--new-role-diamonds", "20"))
        {
            run.Run(typeof(DungeonJobsTests), nameof(ZodiacWinMopUp), run.ServerListUrl, run.Device);
        }
    }

    [Fact]
    public void D07_TheWheelsBattleButtonOpensTheZodiacPageWhoseStageIsFoughtAndOnceWonMoppedUp()
    {
        using (HostRun run = new HostRun("--new-role-vip", "5", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Label("StarMainUI/m_TitleName") == "The Ram");
            game.Click("StarMainUI/BattleBtn");
            game.Until(() => game.Label("ZodiacUI/DayCount") == string.Format(HostRun.Text(30177), 3));
            // the Ram's stage item: its panel fights it; the fight ends in the rune scene, back to the city
            game.Click("Item1");
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.Shows("Attackstick"));
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => game.Shows("SummaryUI/Win/Panel/ConfirmButton"));
            game.Do("wait 1");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            game.Until(() => game.Level == "RuneScene" && game.Shows("Camera/BackBtn"), 40f);
            game.Click("Camera/BackBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("StarBtn"), 40f);
            // the wheel reopens the page; the won stage's auto-fight mops it up once for its award
            game.Click("StarBtn");
            game.Until(() => game.Shows("ZodiacUI/Pages/Page(Clone)/Item1"));
            game.Click("Item1");
            game.Click("SceneUI/m_AutoPlayButton");
            game.Until(() => game.Label("ZodiacAutoFightUI/m_SweepTicketLbl") == HostRun.Text(30164) + ":0");
            game.Click("ZodiacAutoFightUI/m_AutoOnceFightBtn");
            game.Until(() => game.ShowsText("You need 10 more diamonds to mop up without a sweep ticket."));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Do("dump").Contains("Healing Potion[-] [6fff21]+1") && ActivityJobsTests.Me(run).Diamond == 0);
            game.Click("ZodiacUI/CloseBtn");
            game.Until(() => !game.Shows("ZodiacUI") && game.Shows("StarMainUI/BattleBtn"));
        }
    }

    static void ZodiacWinMopUp(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        List<int> swept = new List<int>();
        Assert.Equal(3, Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT));

        // the scene panel's fight button, as ZodiacItem sends it, for a closed and the first scene
        CClientSendMessage.SendEnterZodiacScene(2002);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(DungeonArea.ErrorZodiacClosed)));
        Client.CurrentScene.ID = 2001;
        CClientSendMessage.SendEnterZodiacScene(2001);
        Player.Pump(() => Singleton<Client>.Instance.CurrentState == EClientState.E_CS_PVP);

        // the won fight's report opens the next scene
        CClientSendMessage.SendConstellationPassed(2001, 0, 1, 30, 0, 3, null, 0, 0);
        Player.Pump(() => Client.RuneMgr.MaxSceneId == 2002);
        Assert.True(Client.RuneMgr.CheckSceneOpened(2002));
        Assert.Equal(2, Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT));

        // the auto-fight panel's mop-up twice (its scene type and mode as its Start sets them: each
        // run's award list reaches its sweep list), then once more with no attempt left
        Client.CurrentScene.Type = 0;
        Client.CurrentScene.PveOne_Type = 14;
        Singleton<Client>.Instance.FreshSweepAwards += (sceneId, awards) => swept.Add(sceneId);
        CClientSendMessage.SendConstellationMopUp(2001, 2);
        Player.Pump(() => Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT) == 0);
        Player.Pump(() => swept.Count == 2);
        Player.Pump(() => Client.Inventory.GetMainBag().GetItemCountByItemId(BagJobsTests.Potion) == 2);
        Assert.Equal(BagJobsTests.Potion, Client.CurrentScene.Award[0].param1);
        CClientSendMessage.SendConstellationMopUp(2001, 1);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(DungeonArea.ErrorNoAttemptLeft)));
        CClientSendMessage.SendAddConstollationDayCount(1);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(DungeonArea.ErrorNoBuyLeft)));
    }

    const int WolfTower = 7;

    /// <summary>
    /// The calendar's Team Tower, its tower confirmed: the tower's room hall.
    /// </summary>
    static void OpenTowerRooms(HostGame game)
    {
        game.Click("ActiveBtn");
        game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_15/mTitle") == "Team Tower");
        game.Click("ActivityUI/BtnList/Activity_Item_Cell_15");
        game.Click("ActivityUI/m_EnterBtn");
        game.Until(() => game.Level == "TowerScene" && game.Label("tower_7/Name") == "Wolf Tower");
        game.Click("tower_7");
        game.Until(() => game.Shows("MessageBox/m_OkBtn"));
        game.Click("MessageBox/m_OkBtn");
        game.Until(() => game.Level == "RoomScene" && game.Shows("Room/Hall/FastEnterBtn"));
    }

    [Fact]
    public void D08_ATeamTowerRoomIsFastEnteredBesideItsMasterAndTheRoleOwnRoomPlaysTheTowerToItsAward()
    {
        using (HostRun run = new HostRun("--other-roles", "1", "--other-rooms", "1"))
        {
            // the other role's open room of the Wolf Tower
            Rooom brom = run.Server.State.Roooms.Single(r => r.Battle == WolfTower);
            HostGame game = run.InCity();
            Role me = run.Server.State.Roles().Find(r => !run.Server.State.ArenaRanking.Contains(r));
            OpenTowerRooms(game);
            // the listed room is open to the role: no level limit marked on it
            game.Until(() => game.Label("Hall/Grid/RoomPrefab/UINum") == "1/4");
            Assert.False(game.Shows("Hall/Grid/RoomPrefab/UILimit"));
            game.Click("Room/Hall/FastEnterBtn");
            game.Until(() => game.Label("Seats/Seat1/UIName") == me.Name);
            Assert.Equal(brom.Name, game.Label("Seats/Seat0/UIName"));
            Assert.Equal(2, brom.Players.Count);

            // out of the other's room into one of its own, whose master it is: its start plays the tower's floor
            game.Click("Room/CloseBtn");
            game.Until(() => game.Shows("Room/Hall/CreateBtn") && brom.Players.Count == 1);
            game.Click("Room/Hall/CreateBtn");
            game.Until(() => game.Label("Seats/Seat0/UIName") == me.Name && game.Shows("Seats/BeginButton"));
            long money = me.Money;
            game.Click("Seats/BeginButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("TowerAward/Player1AwardLable") == "Gold 100" && game.Shows("TowerAward/exitButton"));
            Assert.Equal(money + 100, me.Money);
            game.Click("TowerAward/exitButton");
            game.Until(() => game.Level == "RoomScene" && game.Shows("Room/Hall/CreateBtn"));
        }
    }

    [Fact]
    public void D08_AFastEnterWithNoRoomOfTheTowerOpenIsRefused()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenTowerRooms(game);
            game.Click("Room/Hall/FastEnterBtn");
            game.Until(() => game.ShowsText(HostRun.Text(RoomArea.ErrorNoRoom)));
            Assert.Empty(run.Server.State.Roooms);
        }
    }

    /// <summary>
    /// The calendar's Castle Siege: the PVEMore hall.
    /// </summary>
    static void OpenCastleRooms(HostGame game)
    {
        game.Click("ActiveBtn");
        game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_14/mTitle") == "Castle Siege");
        game.Click("ActivityUI/BtnList/Activity_Item_Cell_14");
        game.Click("ActivityUI/m_EnterBtn");
        game.Until(() => game.Level == "PVEMore" && game.Shows("Hall/EnterBtn"));
    }

    [Fact]
    public void D09_ACastleRoomIsEnteredBesideItsMasterAndTheRoleOwnRoomPlaysItsSceneToTheResult()
    {
        using (HostRun run = new HostRun("--other-roles", "2", "--other-rooms", "2"))
        {
            // the second other role's open room of the Castle Gate
            Rooom brom = run.Server.State.PveRooms.Single(r => r.SceneId == 5001);
            HostGame game = run.InCity();
            Role me = run.Server.State.Roles().Find(r => !run.Server.State.ArenaRanking.Contains(r));
            OpenCastleRooms(game);
            game.Type("Hall/Input", brom.Id.ToString());
            game.Click("Hall/EnterBtn");
            game.Until(() => game.Label("Room/Seat1/UIName") == me.Name);
            Assert.Equal(brom.Name, game.Label("Room/Seat0/UIName"));
            Assert.Equal(2, brom.Players.Count);
            // out, and in again by a tap on the hall's list of rooms
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Label("Hall/Rooms/RoomItem/UIName") == brom.Name && brom.Players.Count == 1);
            Assert.Equal("Castle Gate", game.Label("Hall/Rooms/RoomItem/UIFubenName"));
            game.Click("Hall/Rooms/RoomItem(Clone)");
            game.Until(() => game.Label("Room/Seat1/UIName") == me.Name && brom.Players.Count == 2);

            // out of the other's room into one of its own for the Castle Gate, whose master it is: its start plays the scene
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Shows("Hall/CreateBtn") && brom.Players.Count == 1);
            game.Click("Hall/CreateBtn");
            game.Until(() => game.Shows("SceneChooseUI/Cells/Cell0"));
            game.Click("SceneChooseUI/Cells/Cell0");
            game.Click("SceneChooseUI/EnterBtn");
            game.Until(() => game.Label("Room/Seat0/UIName") == me.Name && game.Shows("Room/BeginButton"));
            long money = me.Money;
            game.Click("Room/BeginButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => (game.Label("SummaryUI/Win/Panel/RoleExpNumLabel") ?? "").Contains("100"));
            Assert.Equal(money + 100, me.Money);
        }
    }

    [Fact]
    public void D09_ACastleSceneLostShowsTheLoseWindowWithoutTheAwardAndEndsTheRoom()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            Role me = ActivityJobsTests.Me(run);
            OpenCastleRooms(game);
            game.Click("Hall/CreateBtn");
            game.Until(() => game.Label("SceneChooseUI/Cells/Cell1/NameCountLbl") == "Castle Hall(0/0)");
            game.Click("SceneChooseUI/Cells/Cell1");
            game.Click("SceneChooseUI/EnterBtn");
            game.Until(() => game.Label("Room/Seat0/UIName") == me.Name && game.Shows("Room/BeginButton"));
            long money = me.Money;
            // the hall's dire wolf kills the role at its first bite; its wolf alive when the time is up, the scene is lost
            game.Click("Room/BeginButton");
            // its small relive panel (GameScene Relive 3) relives the role for 10 diamonds: its sticks are back
            game.Until(() => game.Label("ReliveSmall/ReLiveText") == " to relive(0/3)", 30f);
            game.Click("ReliveSmall(Clone)");
            game.Until(() => game.Shows("Attackstick") && !game.Shows("ReliveSmall(Clone)") && me.Diamond == 0);
            game.Until(() => game.Label("SummaryUI/Lose/Panel/TitleLabel") == "Defeated" && run.Server.State.PveRooms.Count == 0, 40f);
            Assert.Equal(money, me.Money);
        }
    }

    [Fact]
    public void D09_ACastleDefenceIsHeldAgainstItsWaveByAttackTaps()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Role me = ActivityJobsTests.Me(run);
            OpenCastleDefence(game);
            long money = me.Money;
            // the master's client brings the wave's two wolves (CastleDef_Fresh); both dead, the server holds the castle won
            game.Click("Room/BeginButton");
            game.Until(() => game.Label("SceneMessage/UIMessage") == "The wolves come for the wall!", 30f);
            game.Attack(() => game.Label("SceneMessage/UIMessage") == "More wolves come for the wall!", 40);
            game.Attack(() => game.Shows("TowerAward(Clone)/WinImg"), 40);
            game.Until(() => (game.Label("TowerAward/Player1AwardLable") ?? "").Contains("+100") && run.Server.State.Roooms.Count == 0);
            // the castle's own summary (WinCastle), not the push tower's
            game.Until(() => game.Label("SummaryUI/Win/Panel/TitleLabel") == "The castle is held!");
            Assert.Equal(money + 100, me.Money);
        }
    }

    [Fact]
    public void D09_ACastleDefenceIsLostWhenItsWolfWalksPastTheLine()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenCastleDefence(game);
            // no tap: the first wolf walks to the castle's line (PveCastleStopX); one passed (FailMonsterNum) loses, no gold
            game.Click("Room/BeginButton");
            game.Until(() => game.Label("TowerAward/Player1AwardLable") == "Gold 0" && run.Server.State.Roooms.Count == 0, 60f);
            game.Until(() => game.Label("SummaryUI/Win/Panel/TitleLabel") == "The castle has fallen");
        }
    }

    [Fact]
    public void D02_ACityInvasionMonsterTappedInTheCityIsFoughtForTheScenesGold()
    {
        using (HostRun run = new HostRun("--new-role-level", "10"))
        {
            HostGame game = run.InCity();
            Role me = ActivityJobsTests.Me(run);
            long money = me.Money;
            // the calendar takes the running activities: the invasion's Wolf Raider (ActivityNpc) comes into the city;
            // tapped, the role walks to it and is asked
            game.Click("ActiveBtn");
            game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_18/mTitle") == "Money Dungeon");
            game.Click("ActivityUI/CloseBtn");
            game.Until(() => game.Shows("Monster/CityMonster"), 30f);
            // it wanders (its Walk_X): a role that reaches where it stood is asked only if it is still there, else taps again
            for (int i = 0; i < 5 && game.Label("MessageBox/m_LabelMessage") != "Fight the Wolf Raider?"; i++)
            {
                game.Click("Monster/CityMonster");
                game.Do("wait 6");
            }
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Fight the Wolf Raider?", 30f);
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("Attackstick"), 30f);
            game.Attack(() => game.Shows("TowerAward(Clone)"), 40);
            game.Until(() => (game.Label("TowerAward/Player1Name") ?? "").Contains("+100") && me.Money == money + 100);
        }
    }

    static void OpenCastleDefence(HostGame game)
    {
        game.Click("ActiveBtn");
        game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_21/mTitle") == "Castle Defence");
        game.Click("ActivityUI/BtnList/Activity_Item_Cell_21");
        game.Click("ActivityUI/m_EnterBtn");
        game.Until(() => game.Level == "HeroPveMore" && game.Shows("Hall/CreateBtn"));
        game.Click("Hall/CreateBtn");
        game.Until(() => game.Label("SceneChooseUI/Cells/Cell2/NameCountLbl") == "Castle Wall(0/0)");
        game.Click("SceneChooseUI/Cells/Cell2");
        game.Click("SceneChooseUI/EnterBtn");
        game.Until(() => game.Shows("Room/BeginButton"));
    }

    [Fact]
    public void D09_AGroupSceneEntryIsBoughtForItsDiamondsInTheSceneChooser()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            OpenCastleRooms(game);
            game.Click("Hall/CreateBtn");
            game.Until(() => game.Label("SceneChooseUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 0));
            game.Click("SceneChooseUI/BuyCount/AddBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("SceneChooseUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 1) && ActivityJobsTests.Me(run).Diamond == 0);
            // GameConfig 330: one a day
            game.Click("SceneChooseUI/BuyCount/AddBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(SceneArea.ErrorNoBuyLeft)));
        }
    }
}
