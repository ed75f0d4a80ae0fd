using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// More growth jobs (G: angels, god weapons): the angels' summon as a new player reaches it with
/// ./start, the god weapons' hole rule through the client's handlers.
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
            List<string> tips = GrowthJobsTests.Tips(game);
            game.Click("AngelMainUI/Angel0");
            game.Until(() => tips.Contains(HostRun.Text(BagArea.ErrorNoMoney)));
            Assert.False(game.Shows("AngelMainUI/Power1"));
        }
    }

    [Fact]
    public void AGodSoulFillsTheWeaponsOnlyHoleAndASecondIsRefused()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { 62001, 2 }))
        {
            run.Run(typeof(GrowthMoreJobsTests), nameof(EmbedSoul), run.ServerListUrl, run.Device);
        }
    }

    static void EmbedSoul(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        Client.GodWeaponMgr.CurWeaponID = 1;
        CClientSendMessage.SendGodWeaponEmbed(BagJobsTests.InBag(0));
        Player.Pump(() => Client.GodWeaponMgr.isExistWeapon(1));
        Assert.Equal(62001, Client.GodWeaponMgr.GWList[0].god_soul[0].god_soul_id);
        Assert.Equal(1, BagJobsTests.InBag(0).m_nQuantity);

        CClientSendMessage.SendGodWeaponEmbed(BagJobsTests.InBag(0));
        Player.Pump(() => shown.Contains("The god weapon has no free hole."));
        Assert.Single(Client.GodWeaponMgr.GWList[0].god_soul);
    }
}
