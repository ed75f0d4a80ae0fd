using GameServer;
using Xunit;

/// <summary>
/// The shop, charge and VIP jobs (M) as a new player does them from the city with ./start.
/// Pay answers unpaid: no test here sets the SDK stand-in paid.
/// </summary>
public class ShopJobsTests
{
    /// <summary>
    /// The city's red-diamond bar's plus opens the VIP screen.
    /// </summary>
    static void OpenVip(HostGame game)
    {
        game.Click("MoneyBar/RedDiamond/PlusBtn");
        game.Until(() => game.Shows("VipUI/VipUI/Pages/Cell0"));
    }

    /// <summary>
    /// The run's new player's role, the first the server made.
    /// </summary>
    static Role Me(HostRun run)
    {
        return run.Server.State.FindRoleById(1000001);
    }

    /// <summary>
    /// Whether a line of the screen's dump holds this object name and text.
    /// </summary>
    static bool Shows(HostGame game, string line)
    {
        return game.Do("dump").Contains(line);
    }

    [Fact]
    public void M07TheVipScreenShowsTheLevelAndPrivilegesAndGivesTheLevelsGiftOnce()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1"))
        {
            HostGame game = run.InCity();
            OpenVip(game);
            Assert.Equal("VIP 1", game.Label("VipUI/m_VipLevel"));
            Assert.Equal("100/600", game.Label("VipUI/m_ExpLabel"));
            Assert.Equal("VIP 3 privileges", game.Label("Pages/Cell0/m_LeftTitle"));
            Assert.Equal("Buy stamina three times more a day", game.Label("Cell0/m_VipInfoCon/Privilege/Text"));
            game.Click("VipUI/VipUI/PreBtn");
            game.Until(() => game.Label("Pages/Cell0/m_LeftTitle") == "VIP 1 privileges");

            game.Click("VipUI/Pages/Cell0/GiftBtn");
            game.Until(() => game.Label("Cell0/GiftBtn") == HostRun.Text(3029));
            Role role = Me(run);
            Assert.Equal(5, BagArea.CountItems(role, 10001));
            // claimed: the button no longer answers; the next level's is closed below it
            game.Click("VipUI/Pages/Cell0/GiftBtn");
            game.Click("VipUI/Pages/Cell1/GiftBtn");
            game.Do("wait 1");
            Assert.Equal(5, BagArea.CountItems(role, 10001));
            Assert.Equal(0, BagArea.CountItems(role, 30002));
        }
    }

    [Fact]
    public void M05AChargePackGetsTheServersOrderAndStaysUnpaidAsTheChannelAnswers()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "50"))
        {
            HostGame game = run.InCity();
            OpenVip(game);
            game.Click("VipUI/CashBtn");
            game.Until(() => game.Shows("PayUI/Packs/Payment_Cell_1"));
            // the screen's tips run over two lines, which Label does not read: look for the lines
            Assert.True(Shows(game, "m_RedDiamondCount \"X100\"") && Shows(game, "m_MonthCardTitle \"Month card\""));
            game.Click("PayUI/Packs/Payment_Cell_0");
            game.Until(() => run.Server.State.Orders.Count == 1);
            game.Do("wait 2");
            Assert.Single(run.Server.State.Orders);
            Assert.True(Shows(game, "Lbl_Gold \"50\"") && Shows(game, "m_ExpLabel \"0/600\""));
        }
    }
}
