using GameServer;
using Xunit;

/// <summary>
/// The dice board (L05), the slot machine (L08) and the award guide's badges (L14) as a player
/// reaches them with ./start.
/// </summary>
public class ActivityMoreJobsTests
{
    [Fact]
    public void TheDiceMoveTheBoatToAHoldThatGivesItsGoldAndTakesALifeTheDaysSummaryTellsItAndABoatWithoutLivesAsksToBuyOne()
    {
        using (HostRun run = new HostRun("--new-role-level", "20"))
        {
            run.Server.State.NewBoatLife = 1;
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_9");
            game.Until(() => game.Level == "StoreHouse" && game.Shows("m_HpSprite0"));
            game.Do("wait 1");
            game.Click("BoultGo");
            game.Until(() => game.Shows("StoreHouseBox/OkBtn"), 30f);
            Role me = ActivityJobsTests.Me(run);
            Assert.Equal("The hold gives gold +" + me.Money, game.Label("StoreHouseBox/boxContent"));
            Assert.Equal("A reef! The boat loses a life.", game.Label("StoreHouseBox/hpContent"));
            game.Click("StoreHouseBox/OkBtn");
            game.Until(() => !game.Shows("m_HpSprite0"));
            // the day's summary: the gold the board gave today
            game.Click("SumLogBtn");
            game.Until(() => game.ShowsText("Gold  [ffffff]" + me.Money + "[-]"));
            // no award of the fights' kind (99): its hint stays hidden
            Assert.False(game.Shows("Lbl_Count"));
            // the log: a row each roll's gold
            game.Click("m_LogUI/CloseBtn");
            game.Click("Camera/LogBtn");
            game.Until(() => game.ShowsText("Gold  [ffffff]" + me.Money + "[-]"));
            // the rules' page hides the log, and closes
            game.Click("RuleBtn");
            Assert.True(game.Shows("m_RuleTips") && !game.Shows("m_LogUI"));
            game.Click("m_RuleTips/CloseBtn");
            Assert.False(game.Shows("m_RuleTips"));

            // no life left: the dice ask for a life, and the client knows no diamonds
            game.Click("BoultGo");
            game.Until(() => game.Shows("MessageBox/m_OkBtn") && game.Do("dump").Contains(HostRun.Text(40201) + "\""));
            // the auto-buy of lives buys one at once, for diamonds the role has not
            game.Click("MessageBox/m_CancelBtn");
            game.Click("AutoBuyHpBtn");
            game.Until(() => game.ShowsText(HostRun.Text(3093)));
        }
    }

    [Fact]
    public void AVipsChangeButtonTakesTheBoatToTheSeniorBoardWhoseHoldsGiveTheirGold()
    {
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-vip", "1"))
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_9");
            game.Until(() => game.Level == "StoreHouse" && game.Shows("m_HpSprite0") && game.Shows("Camera/m_ChangeBtn"));
            game.Do("wait 1");
            game.Click("Camera/m_ChangeBtn");
            game.Do("wait 1");
            game.Click("BoultGo");
            game.Until(() => game.Shows("StoreHouseBox/OkBtn"), 30f);
            Role me = ActivityJobsTests.Me(run);
            // the senior board's hold (treasure_new: 200 gold a square), the junior boat unmoved
            Assert.Equal(200 * me.Boats[1].Room, me.Money);
            Assert.False(me.Boats.ContainsKey(0) && me.Boats[0].Room > 0);
            Assert.Equal("The hold gives gold +" + me.Money, game.Label("StoreHouseBox/boxContent"));
            Assert.Equal("Junior board", game.Label("Camera/m_ChangeBtn/Label"));
        }
    }

    [Fact]
    public void AVipsAutoRunRollsTenTimesBuyingLivesAndEndsWithItsGold()
    {
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-vip", "1", "--new-role-diamonds", "100"))
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_9");
            game.Until(() => game.Level == "StoreHouse" && game.Shows("m_HpSprite0") && game.Shows("Camera/AutoRideTenBtn"));
            game.Do("wait 1");
            game.Click("Camera/AutoRideTenBtn");
            game.Until(() => game.Do("dump").Contains("\"Gold X "), 60f);
            Role me = ActivityJobsTests.Me(run);
            game.Until(() => me.BatchGold == -1 && me.Boats[0].DayGold > 0, 180f);
            // ten rolls, each hold taking a life: five lives bought for 10 diamonds each
            Assert.Equal(me.Boats[0].DayGold, me.Money);
            Assert.Equal(50, me.Diamond);
        }
    }

    static HostGame StartEndlessRun(HostRun run)
    {
        HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_9");
        game.Until(() => game.Level == "StoreHouse" && game.Shows("m_HpSprite0") && game.Shows("Camera/AutoRideBtn"));
        game.Do("wait 1");
        game.Click("Camera/AutoRideBtn");
        return game;
    }

    [Fact]
    public void AVipsEndlessAutoRunRollsUntilStoppedAndEndsWithItsGold()
    {
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-vip", "1"))
        {
            HostGame game = StartEndlessRun(run);
            Role me = ActivityJobsTests.Me(run);
            game.Until(() => me.Boats[0].DayGold > 0, 60f);
            game.Click("Camera/AutoRideBtn");
            game.Until(() => me.BatchGold == -1, 60f);
            Assert.Equal(me.Boats[0].DayGold, me.Money);
            Assert.True(me.Boats[0].Life > 0);
        }
    }

    [Fact]
    public void AVipsEndlessAutoRunEndedForWantOfLivesStartsAgainAtTheNextClick()
    {
        // no diamonds: the run ends by itself once the boat has no life left
        using (HostRun run = new HostRun("--new-role-level", "20", "--new-role-vip", "1"))
        {
            HostGame game = StartEndlessRun(run);
            Role me = ActivityJobsTests.Me(run);
            game.Until(() => me.BatchGold == -1 && me.Boats.ContainsKey(0) && me.Boats[0].Life == 0
                && game.Label("Camera/AutoRideBtn/Label") == HostRun.Text(3070), 120f);
            while (game.Shows("MessageBox/m_OkBtn"))
            {
                game.Click("MessageBox/m_OkBtn");
                game.Do("wait 1");
            }

            // the button starts a new run, which asks again for a life
            game.Click("Camera/AutoRideBtn");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == HostRun.Text(3093));
        }
    }

    [Fact]
    public void TheSlotMachineShowsItsReelsAndTheCostOfASpinWithoutFreeSpins()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_10");
            game.Until(() => game.Shows("HappyTigerUI/Group3/mImages2/spriteLable"));
            Assert.Equal("Award X 0", game.Label("HappyTigerUI/Award"));
            Assert.True(game.Shows("HappyTigerUI/CossBlueDiamondy"));
            // no reel rolls: the stop button asks nothing
            game.Click("HappyTigerUI/StopBtn");
            Assert.Equal("Award X 0", game.Label("HappyTigerUI/Award"));
        }
    }

    [Fact]
    public void TheAwardIconShowsItsBadgeAndCornerWhileTheFirstDaysBoxIsDue()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Until(() => game.Shows("AwardBtn/MAwardCont") && game.Shows("AwardBtn/mCorner"));
        }
    }
    [Fact]
    public void APlayerRobsAnotherPlayersCaravanOnTheEscortShipAndItsLogTellsOfTheRob()
    {
        using (HostRun run = new HostRun("--new-role-level", "30", "--other-roles", "1"))
        {
            Role other = run.Server.State.ArenaRanking[0];
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_11");
            game.Until(() => game.Level == "GuardianShip" && game.Label("Way/Caravan/Name") == other.Name, 30f);
            Assert.Equal("Robs left today: 5/5", game.Label("m_RobOtherNumLabel"));
            game.Click("RefreshBtn");
            game.Until(() => game.Label("Way/Caravan/Name") == other.Name);

            // the rob is a fight against a copy of its escort; the fight left, the rob is lost
            game.Click("Way/Caravan#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Level == "PvPScene", 30f);
            game.Click("ExitBtn");
            game.Until(() => game.Level == "GuardianShip" && game.Label("m_RobOtherNumLabel") == "Robs left today: 4/5", 30f);
            game.Click("LogBtn");
            game.Until(() => game.ShowsText("You failed to rob " + other.Name + "."));
            // the robbed player's log tells of it too
            Assert.Equal(5, other.ConvoyLogs[0].type);

            // the day's robs spent, the server refuses one more
            run.Server.State.Roles().Find(r => r != other).Wrests = 5;
            game.Click("Way/Caravan#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(ActivityArea.ErrorNoWrest)));
            Assert.Equal("GuardianShip", game.Level);
        }
    }

    [Fact]
    public void TheEscortShipsOwnEscortArrivesAtOnceForDiamondsAndGivesItsGold()
    {
        using (HostRun run = new HostRun("--new-role-level", "30", "--new-role-diamonds", "1800"))
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_11");
            game.Until(() => game.Level == "GuardianShip" && game.Label("m_ConvoyNumLabel") == "Escorts today: 3/3", 30f);
            game.Click("PeopleBtn");
            game.Until(() => game.Shows("People/Grid/PeopleCell"));
            Assert.Contains("m_expLabel \"Exp +300\nGold +1500\"", game.Do("dump"));
            game.Click("People/Grid/PeopleCell");
            game.Until(() => game.ShowsText("Escorts today: 2/3") && game.Do("dump").Contains("\"Time left: 00:"));

            // its 30 minutes left, at the 60 diamonds a minute the ship asks
            game.Click("ClearCDBtn");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Arrive now for 1800 diamonds?");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText("Time left: not escorting"));
            Assert.Equal(0, ActivityJobsTests.Me(run).Diamond);
            game.Click("AwardBtn");
            game.Until(() => game.ShowsText("Gold 1500, exp 300; robbed of gold 0, exp 0; you get gold 1500, exp 300."));
            Assert.Equal(1500, ActivityJobsTests.Me(run).Money);
            game.Click("AwardBtn");
            game.Do("wait 1");
            Assert.Equal(1500, ActivityJobsTests.Me(run).Money);
        }
    }
}
