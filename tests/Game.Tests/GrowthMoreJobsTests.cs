using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// More growth jobs (G: angels): the angels' summon as a new player reaches it with ./start.
/// </summary>
public class GrowthMoreJobsTests
{
    [Fact]
    public void ASummonAtTheFirstAngelPaysItsGoldForAGodPowerUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1500"))
        {
            HostGame game = run.InCity();
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Label("AngelMainUI/Angel0/mLblName") == "Seraph");
            Assert.False(game.Shows("AngelMainUI/Power0"));
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.Shows("AngelMainUI/Power0"));
            Assert.Contains(game.Label("AngelMainUI/Power0"), new[] { "Spark of Grace", "Spark of Valour" });
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
            Assert.False(game.Shows("AngelMainUI/Power1"));
        }
    }
}
