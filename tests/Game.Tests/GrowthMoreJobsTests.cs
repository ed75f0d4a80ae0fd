using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// More growth jobs (G: angels, ghosts): the angels' summon and collect, a soul's release and break as a new player
/// reaches them with ./start.
/// </summary>
public class GrowthMoreJobsTests
{
    public const int TamingStone = 70101;
    public const int BlazeOfNoon = 61004;
    public const int SparkOfValour = 61001;
    public const int SparkOfDust = 61005;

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
            Assert.Contains(game.Label("AngelMainUI/Power0"), new[] { "Spark of Grace", "Spark of Valour", "Flame of Dawn", "Blaze of Noon", "Spark of Dust" });
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
            Assert.False(game.Shows("AngelMainUI/Power1"));
        }
    }

    [Fact]
    public void ASummonedAndAnExchangedGodPowerGoIntoTheAngelBagOneBreaksThroughOneIsEquippedAndOneLocked()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1000", "--new-role-godpower-pieces", "30"))
        {
            HostGame game = run.InCity();
            Role role = run.Server.State.Roles()[0];
            // a power of quality 1 (drawn at random) is sold where it lies: the first on the row is set
            role.Powers.power.Add(SparkOfValour);
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/Angel0"));
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.Shows("AngelMainUI/Power1"));
            game.Click("AngelMainUI/Power0");
            game.Until(() => !game.Shows("AngelMainUI/Power1"));
            Assert.Single(role.Items, i => BagArea.BagOf(i.item_slot) == AngelArea.AngelBag && i.item_data.item_index / 1000 == 61);
            // the chip exchange's first row (GogExchange) trades 20 of the 30 pieces for a Flame of Dawn, once asked
            game.Click("AngelMainUI/ChipBtn");
            game.Until(() => game.Label("AngelChip/Grid/Item/Name") == "Flame of Dawn");
            game.Click("AngelChip/Grid/Item/CashButton#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.EndsWith("]Flame of Dawn[-]?", game.Label("MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("AngelChip/Count") == "10");
            game.Click("AngelChip/CloseBtn");
            // at its top level (God_LvExp), it breaks through into its BreakID power for its TopExpNum pieces
            game.Click("AngelMainUI/BreakBtn");
            game.Until(() => game.Shows("AngelBreakUI/List/AngelBreakCell/BreakBtn"));
            game.Click("AngelBreakUI/List/AngelBreakCell/BreakBtn#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(47683)) && role.GodPowerPieces == 0);
            Assert.Contains(role.Items, i => i.item_data.item_index == BlazeOfNoon);
            game.Click("AngelBreakUI/CloseBtn");
            // the bless screen's god bag shows both; the first one's tooltip equips it in the role's first place
            game.Click("AngelMainUI/BlessBtn");
            game.Until(() => game.Shows("GodBag/Cell1/mLblName") && game.Shows("GodBag/Cell0/mLblName"));
            game.Click("GodBag/Cell0");
            game.Until(() => game.Shows("TooltipsButton206"));
            game.Click("TooltipsButton206");
            game.Until(() => !game.Shows("GodBag/Cell0/mLblName"));
            Assert.Equal(0, role.PowerEquips[0].godPowerAttr[0].pos);
            // with the lock button on, the next cell tapped locks its power
            game.Click("BlessUI/LockBtn");
            game.Click("GodBag/Cell1");
            game.Until(() => game.Shows("GodBag/Cell1/mSpriteLock"));
        }
    }

    [Fact]
    public void ASoulThatDoesNotFightIsReleasedFromItsDetailOnceConfirmed()
    {
        using (HostRun run = new HostRun("--new-role-items", GrowthJobsTests.GreyWisp + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost");
            game.Do("wait 1");
            game.Click("GhostBag/GhostBagRowCell/Cell0#0");
            game.Until(() => game.Shows("GhostDetailUI/DelBtn"));
            game.Click("GhostDetailUI/DelBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Contains("the soul leaves 100 gold and 1~2 ", game.Do("dump"));
            Role role = run.Server.State.Roles()[0];
            long gold = role.Money;
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => !game.Shows("GhostDetailUI/DelBtn"));
            // the soul gone, its level's gold and its quality's taming stones (Soul_Level, Soul_Star) in
            Assert.DoesNotContain(role.Items, i => i.item_data.item_index == GrowthJobsTests.GreyWisp);
            Assert.Equal(gold + 100, role.Money);
            Assert.InRange(BagArea.CountItems(role, TamingStone), 1, 2);
        }
    }

    [Fact]
    public void ARoleWithoutSoulsWakesTheDuskWispFromItsTenFragmentsInTheSoulScene()
    {
        using (HostRun run = new HostRun("--new-role-items", "70203:10"))
        {
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Soul" && game.ShowsText("[6fff21]10/10[-]"));
            game.Click("Cells/SoultItemCell#2");
            game.Until(() => game.Label("SoulPage/Name") == "Dusk Wisp" && game.Shows("SoulPage/ActiveBtn"));
            game.Click("SoulPage/ActiveBtn");
            game.Until(() => game.ShowsText("[ff0000]0/10[-]"));
            Role role = run.Server.State.Roles()[0];
            Assert.Contains(role.Items, i => i.item_data.item_index == 70003 && BagArea.BagOf(i.item_slot) == GhostArea.GhostBag);
            Assert.Equal(0, BagArea.CountItems(role, 70203));
        }
    }

    [Fact]
    public void TheSoulOnShowBreaksForItsStonesOnceAndIsRefusedWithoutThem()
    {
        using (HostRun run = new HostRun("--new-role-items", GrowthJobsTests.GreyWisp + ":1," + TamingStone + ":2"))
        {
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost");
            game.Do("wait 1");
            game.Click("GhostBag/GhostBagRowCell/Cell0#0");
            game.Until(() => game.Shows("GhostDetailUI/EquipBtn"));
            game.Click("GhostDetailUI/EquipBtn");
            game.Until(() => game.Label("GhostUI/OnFightNumLbl") == "1/1");
            // the Soul_Break rows of its quality ask two taming stones a level
            game.Click("Camera/BreakBtn");
            game.Until(() => game.Label("GhostBreakUI/Cost/Count") == "[6fff21]2/2[-]");
            game.Click("GhostBreakUI/GhostBtn");
            game.Until(() => game.Do("dump").Contains("m_monsterName \"Grey Wisp\""));
            game.Click("GhostBreakUI/BreakBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("GhostBreakUI/Cost/Count") == "[ff0000]0/2[-]");
            Assert.EndsWith("+1[-]", game.Label("GhostBreakUI/PreName"));
            Role role = run.Server.State.Roles()[0];
            Assert.Contains("b=1", role.Items.Find(i => i.item_data.item_index == GrowthJobsTests.GreyWisp).item_data.data);
            game.Click("GhostBreakUI/BreakBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(GhostArea.ErrorBreakShort)));
            game.Click("Camera/GodBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("BlessUI/GodBag/Cell0"));
        }
    }

    [Fact]
    public void TheViewedMercenarysTooltipSendsHimToBattleAndThenDismissesHim()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.ShowsText("Lina") && game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#0");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Mercenaries.Count == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Label("List/Grid/Cell/m_Battle") == "Resting");
            game.Click("List/Grid/Cell(Clone)");
            game.Until(() => game.Label("MercenaryToolTips/BattleBtn/Label") == "To battle");
            game.Click("MercenaryToolTips(Clone)/BattleBtn");
            game.Until(() => game.Label("List/Grid/Cell/m_Battle") == "In battle");
            Assert.Equal(1, role.Mercenaries[0].mercenary.selected);
            game.Click("List/Grid/Cell(Clone)");
            game.Until(() => game.Label("MercenaryToolTips/BattleBtn/Label") == "Rest");
            game.Click("MercenaryToolTips(Clone)/DismissBtn");
            game.Until(() => !game.Shows("List/Grid/Cell(Clone)"));
            Assert.Empty(role.Mercenaries);
        }
    }

    [Fact]
    public void TheWeaponDungeonsStageRunsAutomaticallyAndIsWonForTheDaysEntriesAndABoughtOne()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("GodWeaponBtn");
            game.Until(() => game.Level == "GodWeapon" && game.Shows("WeaponListUI/BattleBtn"));
            game.Click("WeaponListUI/BattleBtn");
            game.Until(() => game.Label("ThroneBattleUI/Times") == "Entries left today: 5" && game.Label("GodWeaponFlag/Name") == "Forest Road");
            game.Click("GodWeaponFlag(Clone)");
            game.Until(() => game.Label("ThroneSceneUI/Name") == "Forest Road");
            // the open stage's auto-run pays its award (its GameScene money) for an entry
            Role role = run.Server.State.Roles()[0];
            long money = role.Money;
            game.Click("ThroneSceneUI(Clone)/AutoBtn");
            game.Until(() => game.Label("ThroneBattleUI/Times") == "Entries left today: 4" && game.Do("dump").Contains(" +100"));
            Assert.Equal(money + 100, role.Money);
            // an entry more for 10 diamonds (the box asks again at the next price)
            game.Click("ThroneBattleUI(Clone)/BuyBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("ThroneBattleUI/Times") == "Entries left today: 5" && role.Diamond == 0);
            game.Click("ThroneSceneUI(Clone)/EnterBtn");
            game.Until(() => game.Level == "PvPScene", 30f);
            Assert.Equal(2, role.GodWeaponEntries);
            // Forest Road, a survival stage with no wolves: won once its 2 s are up, the win's confirm leads back to
            // the dungeon's map with the stage passed
            game.Until(() => game.Shows("SummaryUI/Win/Panel"), 30f);
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => game.Shows("SummaryUI/Win/Panel/ConfirmButton"));
            game.Do("wait 1");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            game.Until(() => game.Level == "GodWeapon" && game.Label("ThroneBattleUI/Times") == "Entries left today: 4", 40f);
            Assert.Equal(new[] { 3 }, role.GodWeaponScenes);
        }
    }

    [Fact]
    public void ABatchSummonAtTheSummonLevelSummonsUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun("--new-role-level", "30", "--new-role-gold", "3000"))
        {
            HostGame game = run.InCity();
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/Angel0"));
            game.Click("AngelMainUI/BatchBtn");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
            // a thousand (Seraph) or two (Cherub, when lit) a summon: two or three powers
            Assert.True(game.Shows("AngelMainUI/Power1"));
            Assert.Equal(0, run.Server.State.Roles()[0].Money);
        }
    }

    [Fact]
    public void AFightingSoulsPageShowsItBesideTheRoleAndHidesItAgain()
    {
        using (HostRun run = new HostRun("--new-role-items", GrowthJobsTests.GreyWisp + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost");
            game.Do("wait 1");
            game.Click("GhostBag/GhostBagRowCell/Cell0#0");
            game.Until(() => game.Shows("GhostDetailUI/EquipBtn"));
            game.Click("GhostDetailUI/EquipBtn");
            game.Until(() => game.Label("GhostPages/Page/DisplaySoul/Label") == "Show");
            game.Click("GhostPages/Page(Clone)/DisplaySoul");
            game.Until(() => game.Label("GhostPages/Page/DisplaySoul/Label") == "Hide");
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(role.Items.Find(i => i.item_data.item_index == GrowthJobsTests.GreyWisp).item_id, role.ShownSoul);
            game.Click("GhostPages/Page(Clone)/DisplaySoul");
            game.Until(() => game.Label("GhostPages/Page/DisplaySoul/Label") == "Show" && role.ShownSoul == 0);
        }
    }

    [Fact]
    public void TheDaysFreeCallUpLightsTheThirdAngelWhoSummonsForHisGold()
    {
        using (HostRun run = new HostRun("--new-role-gold", "3000"))
        {
            HostGame game = run.InCity();
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/CallUpBtn0") && !game.Shows("Angel2/mLightEffect"));
            game.Click("AngelMainUI/CallUpBtn0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Angel2/mLightEffect") && !game.Shows("AngelMainUI/CallUpBtn0"));
            game.Click("AngelMainUI/Angel2");
            game.Until(() => game.Shows("AngelMainUI/Power0"));
            Assert.Equal(0, run.Server.State.Roles()[0].Money);
        }
    }

    [Fact]
    public void AVipsPaidCallUpLightsTheFourthAngelForItsDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1", "--new-role-diamonds", "200"))
        {
            HostGame game = run.InCity();
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/btnCallUp") && !game.Shows("Angel3/mLightEffect"));
            game.Click("AngelMainUI/btnCallUp");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Angel3/mLightEffect") && !game.Shows("AngelMainUI/btnCallUp"));
            Assert.Equal(0, run.Server.State.Roles()[0].Diamond);
        }
    }

    [Fact]
    public void AVipBuysAMercenaryTrialMoreOnTheTrialScreenForItsDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-vip", "1", "--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => game.Shows("MercenaryUIBtn"));
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab2"));
            game.Click("Mercenary/Tabs/Tab2");
            game.Until(() => game.Shows("Skills/TrialBtn"));
            game.Click("Skills/TrialBtn");
            game.Until(() => game.Shows("MercenaryTrialUI(Clone)/AddBtn") && (game.Label("MercenaryTrialUI/m_BattleCount") ?? "").Contains("]5["));
            game.Click("MercenaryTrialUI(Clone)/AddBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => (game.Label("MercenaryTrialUI/m_BattleCount") ?? "").Contains("]6["));
            Assert.Equal(0, run.Server.State.Roles()[0].Diamond);
        }
    }

    [Fact]
    public void ASummonedPowerOfQualityOneIsSoldWhereItLiesForItsPrice()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1000"))
        {
            HostGame game = run.InCity();
            Role role = run.Server.State.Roles()[0];
            role.Powers.power.Add(SparkOfDust);
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/Angel0"));
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.Label("AngelMainUI/Power0") == "Spark of Dust" && game.Shows("AngelMainUI/Power1"));
            game.Click("AngelMainUI/Power0");
            game.Until(() => !game.Shows("AngelMainUI/Power1"));
            Assert.Equal(3, role.Money);
            Assert.Single(role.Powers.power);
        }
    }

    [Fact]
    public void APowerDraggedOntoAnotherAndTheMergeOfAllFeedTheGodBagsPowers()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1000"))
        {
            HostGame game = run.InCity();
            Role role = run.Server.State.Roles()[0];
            role.Powers.power.AddRange(new[] { SparkOfValour, SparkOfValour, SparkOfValour });
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/Angel0"));
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.Shows("AngelMainUI/Power3"));
            for (int collected = 1; collected <= 3; collected++)
            {
                game.Click("AngelMainUI/Power0");
                game.Until(() => !game.Shows("AngelMainUI/Power" + (4 - collected)));
            }
            game.Click("AngelMainUI/BlessBtn");
            game.Until(() => game.Shows("GodBag/Cell2/mLblName"));
            // the third dragged onto the second feeds it its GodPower Exp (10): level 1 (God_LvExp)
            Assert.Equal("", game.Do("drag GodBag/Cell2 GodBag/Cell1"));
            game.Until(() => !game.Shows("GodBag/Cell2/mLblName") && role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == AngelArea.AngelBag).Count == 2);
            game.Click("BlessUI/FusionAllBtn");
            // the second's exp (10) and its GodPower Exp (10) go to the first
            game.Until(() => !game.Shows("GodBag/Cell1/mLblName") && role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == AngelArea.AngelBag).Count == 1);
            game.Do("wait 1");
            game.Click("GodBag/Cell0");
            game.Until(() => game.ShowsText("[fff8e7]Level 1[-]"));
            Assert.True(game.ShowsText("[fff8e7]Exp 20/100[-]"));
            Assert.Single(role.Items, i => BagArea.BagOf(i.item_slot) == AngelArea.AngelBag);
        }
    }

    [Fact]
    public void TheGodBagsFirstLockedCellOpensASlotForDiamondsOnceAsked()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/BlessBtn"));
            game.Click("AngelMainUI/BlessBtn");
            game.Until(() => game.Shows("GodBag/Page2/Cell8"));
            game.Click("GodBag/Page2/Cell8");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.GodPowerBagOpens == 1 && role.Diamond == 0 && !game.Shows("MessageBox/m_OkBtn"));
            // the slot opened (40) asks no more, the next one does
            game.Do("wait 1");
            game.Click("GodBag/Page2/Cell8");
            game.Do("wait 1");
            Assert.False(game.Shows("MessageBox/m_OkBtn"));
            game.Click("GodBag/Page2/Cell9");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
        }
    }

    [Fact]
    public void ACollectedGodPowerIsSoldFromTheGodBagForItsPrice()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1000"))
        {
            HostGame game = run.InCity();
            run.Server.State.Roles()[0].Powers.power.Add(SparkOfValour);
            game.Click("AngelBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("AngelMainUI/Angel0"));
            game.Click("AngelMainUI/Angel0");
            game.Until(() => game.Shows("AngelMainUI/Power1"));
            game.Click("AngelMainUI/Power0");
            game.Until(() => !game.Shows("AngelMainUI/Power1"));
            game.Click("AngelMainUI/BlessBtn");
            game.Until(() => game.Shows("GodBag/Cell0/mLblName"));
            game.Click("GodBag/Cell0");
            game.Until(() => game.Shows("TooltipsButton207"));
            game.Click("TooltipsButton207");
            game.Until(() => !game.Shows("GodBag/Cell0/mLblName"));
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(5, role.Money);
            Assert.DoesNotContain(role.Items, i => BagArea.BagOf(i.item_slot) == AngelArea.AngelBag);
            game.Click("BlessUI/CloseBtn");
            game.Until(() => game.Shows("AngelMainUI/BlessBtn") && !game.Shows("Camera/BlessUI"));
        }
    }

    [Fact]
    public void TheBasePagesSoulButtonOpensTheViewedMercenarysSoulForItsDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-diamonds", "25"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#0");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Mercenaries.Count == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab1"));
            game.Click("Mercenary/Tabs/Tab1");
            game.Until(() => game.Shows("Page1/soulBtn") && game.Label("Page1/expLable") == "0/100");
            game.Click("Page1/soulBtn");
            game.Until(() => game.Label("SoulActiveConfirmTip/m_cost") == "20");
            game.Click("SoulActiveConfirmTip(Clone)/ConfirmBtn");
            game.Until(() => !game.Shows("Page1/soulBtn"));
            Assert.True(role.Mercenaries[0].mercenary.soul_is_open);
            Assert.Equal(5, role.Diamond);
        }
    }

    [Fact]
    public void TwoMercenariesAreActivatedFromTheSecondsBasePageForTheirDiamondsOnce()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1,60202:1", "--new-role-diamonds", "25"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#1");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Mercenaries.Count == 1);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => role.Mercenaries.Count == 2);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("List/Grid/Cell(Clone)#1"));
            game.Click("List/Grid/Cell(Clone)#1");
            game.Click("Mercenary/Tabs/Tab1");
            game.Until(() => game.Shows("Page1/activeBtn"));
            game.Click("Page1/activeBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText("The mercenaries are activated.") && !game.Shows("Page1/activeBtn"));
            Assert.True(role.MercenaryActive);
            Assert.Equal(5, role.Diamond);
        }
    }

    [Fact]
    public void AnEmptyEquipmentCellOpensTheMercenaryBagAndTheOneKeyButtonPutsThePieceOnHim()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1,30001:1"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#0");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Mercenaries.Count == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab1"));
            game.Click("Mercenary/Tabs/Tab1");
            game.Until(() => game.Shows("Page1/Equip0"));
            game.Click("Page1/Equip0");
            game.Until(() => game.Label("BagUI/BaseBag/BaseRowCell/Cell0/m_EquipCellInfo/m_UseLbl") == "[ffffff]Lv.1[-]");
            game.Click("Page1/OneKeyEquipBtn");
            game.Until(() => !game.Shows("MercenaryBagUI(Clone)"));
            game.Until(() => game.Label("Page1/Equip0/m_EquipCellInfo/m_UseLbl") == "[ffffff]Lv.1[-]");
            Assert.Equal(BagArea.Slot(MercenaryArea.MercenaryBagBase, 0), role.Items.Find(i => i.item_data.item_index == BagJobsTests.IronSword).item_slot);
        }
    }

    [Fact]
    public void APartStarOfTheMercenaryInBattlesWornSwordCostsGoldAndADragonSoul()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1,30001:1,170000:4", "--new-role-gold", "100"))
        {
            string device = HostRun.NewDevice();
            HostGame game = run.Game(device);
            game.LogIn();
            game.CreateRole(2);
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            game.Do("wait 1");
            game.Click("MercenaryBtn");
            game.Until(() => game.Shows("Grid/Cell/RecruitBtn"));
            game.Click("Grid/Cell/RecruitBtn#0");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Mercenaries.Count == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("List/Grid/Cell(Clone)"));
            game.Click("List/Grid/Cell(Clone)");
            game.Until(() => game.Shows("MercenaryToolTips(Clone)/BattleBtn"));
            game.Click("MercenaryToolTips(Clone)/BattleBtn");
            game.Until(() => role.Mercenaries[0].mercenary.selected == 1);
            game.Click("Mercenary/Tabs/Tab1");
            game.Until(() => game.Shows("Page1/OneKeyEquipBtn"));
            game.Click("Page1/OneKeyEquipBtn");
            game.Until(() => game.Label("Page1/Equip0/m_EquipCellInfo/m_UseLbl") == "[ffffff]Lv.1[-]");
            game = run.Game(device);
            game.LogIn();
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
            game.Do("wait 1");
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            game.Click("EquipBtn");
            game.Until(() => game.Shows("PartStarTap"));
            game.Click("PartStarTap");
            game.Until(() => game.Shows("MerCell(Clone)/Btn"));
            game.Click("MerCell(Clone)/Btn");
            game.Click("UpstarBtn");
            game.Until(() => game.Label("m_NowAttr/m_LevelLbl") == "One star" && game.Label("m_SoulHave") == "3");
            Assert.Equal("[6fff21]Iron Sword[-]", game.Label("MerCell/Cell/m_EquipName"));
            Assert.Equal(90, role.Money);
        }
    }

    [Fact]
    public void ADoorsSoulListCountsEachSoulThatCanGuardOnceThoughItsCellsAreRedrawn()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20", "--new-role-items", GrowthJobsTests.GreyWisp + ":1,70002:1"))
        {
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost" && game.Shows("Camera/SoulCollectBtn"));
            game.Click("Camera/SoulCollectBtn");
            game.Until(() => game.Level == "SoulCollect" && game.Label("Camera/State") == "NotStart", 30f);
            game.Click("Doors/Door1");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => !game.Shows("Door1/Holes/Hole3/LockSprite"));
            // the list opened twice from the door: its cells filled, refilled and redrawn on the second enable
            for (int open = 0; open < 2; open++)
            {
                game.Click("Doors/Door1");
                game.Until(() => game.ShowsText("Grey Wisp") && game.ShowsText("Pale Wisp"));
                game.Do("wait 1");
                Assert.Equal(2, (int)((dynamic)game.Call("Client", "get_GhostMar")).mTotalGuardSoulNum);
                game.Click("SoulList/List/SureBtn");
            }
        }
    }
}
