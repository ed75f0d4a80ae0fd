using GameServer;
using Xunit;

/// <summary>
/// The dice board (L05), the slot machine (L08) and the award guide's badges (L14) as a player
/// reaches them with ./start.
/// </summary>
public class ActivityMoreJobsTests
{
    [Fact]
    public void TheDiceMoveTheBoatToAHoldThatGivesItsGoldAndTakesALifeAndABoatWithoutLivesAsksToBuyOne()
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

            // no life left: the dice ask for a life, and the client knows no diamonds
            game.Click("BoultGo");
            game.Until(() => game.Shows("MessageBox/m_OkBtn") && game.Do("dump").Contains(HostRun.Text(40201) + "\""));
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
}
