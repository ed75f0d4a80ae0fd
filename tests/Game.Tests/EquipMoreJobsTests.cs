/*
 * Runs the further equipment jobs the same way as the other job tests. A HostRun gets the new
 * role's level, gold, diamonds and items as options or server state, and the test then taps screen
 * paths and uses Until to wait on labels, tips or the server's role. Items builds the option
 * string for item lists, and RefiningPage brings three crystal tests to the same first refining
 * price. Several checks read the server's role, or the client's role through reflection, because
 * the result does not always show on screen.
 */
using Xunit;

/// <summary>
/// The further equipment jobs (F08 orange compose and its luck, F12 red-gem exchange, F13 crystal break-down and embedding, F11 choosing an equipment set) through their screens'
/// controllers, the server stand-in's answers and the client's handlers.
/// </summary>
public class EquipMoreJobsTests
{
    public const int DuskBlade = 30010;
    public const int DuskPlan = 50010;
    public const int LuckCharm = 50011;
    public const int BloodGem = 60061;
    public const int CrimsonBlade = 30011;
    public const int FireCrystal = 71001;
    public const int CrackedCrystal = 71002;
    /// <summary>
    /// The worn weapon's slot, the same one the other equipment tests use.
    /// </summary>
    static readonly int Weapon = InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON);

    static string Items(params int[][] items)
    {
        // Joins each item's values with ':' and the items with ',', the form --new-role-items
        // takes: { 30011, 1 } and { 10005, 3 } give "30011:1,10005:3".
        return string.Join(",", System.Array.ConvertAll(items, i => string.Join(":", i)));
    }

    [Fact]
    public void OrangeComposeTurnsTheBasePieceIntoTheTargetAfterASwallowRaisedItsLuck()
    {
        // The worn Iron Sword is the base piece, alongside a spare Iron Sword, two Dusk plans,
        // three Star Dust, a Star Rune, a Great Star Rune and a Luck Charm.
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-items", Items(new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { BagJobsTests.IronSword, 1 },
            new[] { DuskPlan, 2 }, new[] { EquipJobsTests.StarDust, 3 }, new[] { EquipJobsTests.StarRune, 1 }, new[] { EquipJobsTests.GreatStarRune, 1 }, new[] { LuckCharm, 1 })))
        {
            HostGame game = run.InCity();
            game.Click("EquipBtn");
            game.Until(() => game.Shows("Taps/OrangeTap"));
            game.Click("Taps/OrangeTap");
            game.Until(() => game.Label("OrangeCombineRightPage/Mat0/Name") == "Star Dust");

            game.Click("OrangeCombineRightPage/LuckBtn");
            game.Until(() => game.Label("OrangeEatEquipUI/Cells/Cell/Luck") == "Luck +30");
            game.Click("OrangeEatEquipUI/Cells/Cell/EatBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // Eating the 30-luck candidate after confirming raises luck to 30 of 100, on both the
            // page's bar and the swallow window.
            game.Until(() => game.Label("LuckBar/Value") == "30/100" && game.Label("OrangeEatEquipUI/Luck") == "30/100");
            game.Click("OrangeEatEquipUI/CloseBtn");

            game.Click("OrangeCombineRightPage/Formula");
            game.Until(() => game.Shows("OrangeBackCloseBag/BaseBag/BaseRowCell/Cell0#0"));
            game.Click("OrangeBackCloseBag/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            // Putting in the formula bag's first item fills the materials to 3/3.
            game.Until(() => (game.Label("Mat0/Num") ?? "").Contains("3/3"));
            game.Click("OrangeCombineRightPage/CombineBtn");
            // Success is read on the server: the worn weapon slot now holds a Dusk Blade. The
            // three Star Dust are gone, one plan is left, and the page empties to 0/?.
            game.Until(() => run.Server.State.Roles()[0].Items.Exists(i => i.item_slot == Weapon && i.item_data.item_index == DuskBlade) && game.Label("Mat0/Num") == "0/?");
            Assert.DoesNotContain(run.Server.State.Roles()[0].Items, i => i.item_data.item_index == EquipJobsTests.StarDust);
            Assert.Equal(1, GameServer.BagArea.CountItems(run.Server.State.Roles()[0], DuskPlan));
            game.Click("OrangeCombineRightPage/CombineBtn");
            game.Until(() => game.Label("TishiCentre/Tips") == "Put in a plan first.");
            // the one-key put-in: the second plan with the bag's Iron Sword, the materials short
            game.Click("OrangeCombineRightPage/OneKeyPutInBtn");
            // 0/3, because all the Star Dust went into the first compose.
            game.Until(() => game.Label("Mat0/Num").Contains("0/3"));
            game.Click("OrangeCombineRightPage/QuestionBtn");
            game.Until(() => game.Label("QuestionTips/Title") == HostRun.Text(42009));
        }
    }

    [Fact]
    public void AWornRedPieceShowsTheRedChangeWhoseExchangeTakesTheCostAndPutsTheGemInTheGemBagForItsRedSlot()
    {
        using (HostRun run = new HostRun("--new-role-items", CrimsonBlade + ":1," + EquipJobsTests.StarDust + ":3"))
        {
            HostGame game = run.InCity();
            // worn from the bag, the red piece opens the red change at once (the server's red parts)
            game.Click("BagBtn");
            game.Until(() => game.Shows("BaseRowCell/Cell0#0"));
            game.Click("BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => game.Shows("RoleEquipPage/RedChangeBtn"));
            game.Click("RoleEquipPage/RedChangeBtn");
            // Three Star Dust against a price of two: one exchange leaves 1/2, so the second is
            // refused and exactly one Blood Gem exists.
            game.Until(() => game.Label("Gem0/Cell/Count") == "0" && (game.Label("Costs/Cost0/Count") ?? "").Contains("3/2"));
            game.Click("BuyBtn0");
            game.Until(() => game.Label("Gem0/Cell/Count") == "1" && game.Label("Costs/Cost0/Count").Contains("1/2") && game.ShowsText("You got a red gem."));
            game.Click("BuyBtn0");
            game.Until(() => game.Label("TishiCentre/Tips") == "Not enough materials to exchange for the gem.");
            Assert.Single(run.Server.State.Roles()[0].Items, i => i.item_data.item_index == BloodGem);
            // the red piece's red slot on the gem page takes the gem and gives it back
            game.Click("GemBtn");
            game.Until(() => game.Shows("Role/Red0/ZLayInHint"));
            game.Do("wait 1");
            game.Click("Role/Red0");
            game.Until(() => game.Shows("GemBagUI/BaseBag/BaseRowCell/Cell0#0"));
            game.Click("GemBagUI/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => !game.Shows("Role/Red0/ZLayInHint") && !game.Shows("GemBagUI"));
            // The embedding is checked on the server: the gem is in RedGems[-1], first part, first
            // slot.
            Assert.Equal(BloodGem, run.Server.State.Roles()[0].RedGems[-1].gem_part[0].gem_slot[0].gem_id);
            game.Click("Role/Red0");
            game.Until(() => game.ShowsText("A red gem for red equipment.") && game.Shows("TooltipsButton212"));
            // The slot's tooltip button 212 takes the gem out, and the empty-slot hint returns.
            game.Click("TooltipsButton212");
            game.Until(() => game.Shows("Role/Red0/ZLayInHint"));
        }
    }

    /// <summary>
    /// Enters the crystal scene from the city with the given gold, opens the refining tab and waits
    /// for its first price of 20, then pauses one second before returning the game.
    /// </summary>
    static HostGame RefiningPage(HostRun run, int gold)
    {
        HostGame game = EquipJobsTests.InCity(run, gold);
        game.Click("CrystalBtn");
        game.Until(() => game.Level == "Crystal" && game.Shows("HardeningTap"));
        game.Click("HardeningTap");
        game.Until(() => game.Label("Hardening/goldCost") == "20");
        game.Do("wait 1");
        return game;
    }

    [Fact]
    public void RefiningInTheCrystalSceneStepsTheProgressOnForGoldUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            // 50 gold pays 20 and then 30, and the price moves to 40 at Step2. That leaves 0, so
            // the third tap does not reach Step3.
            HostGame game = RefiningPage(run, 50);
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step1") && game.Label("Hardening/goldCost") == "30");
            Assert.True(game.ShowsText("Enchant power +5"));
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step2") && game.Label("Hardening/goldCost") == "40");
            game.Click("HardeningBtn");
            game.Do("wait 3");
            Assert.False(game.Shows("Hardening/Step3"));
            // Switching to the crystal tab and tapping its tip label hides the refining button and
            // shows text 7103; Back returns to GameHall with the gold still 0.
            game.Click("CrystalUI/CrystalTap");
            game.Click("CrystalUI/TipsLbl");
            game.Until(() => !game.Shows("Hardening/HardeningBtn") && game.ShowsText(HostRun.Text(7103)));
            game.Click("CrystalUI/BackBtn");
            game.Until(() => game.Level == "GameHall" && game.Label("m_MoneyWidget/Lbl_Gold") == "0");
        }
    }

    [Fact]
    public void TheTenTimesRefiningRefinesEveryTwoSecondsUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = RefiningPage(run, 100);
            game.Click("Hardening/Hardening10Btn");
            // 20, 30 and 40 gold: three steps, then the fourth's 50 is short and the server ends the batch
            game.Until(() => game.Shows("Hardening/Step3") && game.Label("Hardening/goldCost") == "50");
            // Six seconds leave room for a fourth step two seconds on, which must not come.
            game.Do("wait 6");
            Assert.False(game.Shows("Hardening/Step4"));
            Assert.Equal(10, run.Server.State.Roles()[0].Money);
        }
        using (HostRun run = new HostRun())
        {
            HostGame game = RefiningPage(run, 1000);
            game.Click("Hardening/Hardening10Btn");
            // ten steps with gold enough: 20 to 80, then 30 to 60 again (460 gold), and no eleventh
            game.Until(() => run.Server.State.Roles()[0].Money == 540, 40);
            game.Do("wait 4");
            Assert.Equal(540, run.Server.State.Roles()[0].Money);
        }
    }

    [Fact]
    public void ACallUpPutsTheRefiningAtTheTopForDiamondsAndIsRefusedWhenTheyRunShort()
    {
        using (HostRun run = new HostRun())
        {
            // 10 diamonds pay for exactly one call-up. Refining from the top (80 of the 100 gold)
            // starts over at a price of 30, and the second call-up, with no diamonds left, changes
            // nothing.
            run.Server.State.NewRoleDiamond = 10;
            HostGame game = EquipJobsTests.InCity(run, 100);
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("HardeningTap"));
            game.Click("HardeningTap");
            game.Until(() => game.Label("Hardening/goldCost") == "20");
            game.Do("wait 1");
            game.Click("Hardening/CallUpBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Equal("Call the progress up to the top for 10 diamonds?", game.Label("MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Hardening/Step5") && game.Label("Hardening/goldCost") == "80");
            game.Click("HardeningBtn");
            game.Until(() => !game.Shows("Hardening/Step2") && game.Label("Hardening/goldCost") == "30");
            game.Click("Hardening/CallUpBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Do("wait 2");
            Assert.False(game.Shows("Hardening/Step2"));
            Assert.Equal("30", game.Label("Hardening/goldCost"));
        }
    }

    [Fact]
    public void BreakingDownACrystalFromTheCrystalBagAddsItsPowerAndACrackedOneIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-items", FireCrystal + ":1," + CrackedCrystal + ":1", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("Bag/CrystalBagUI/Page0/Cell0"));
            game.Do("wait 1");
            // Enchant power starts at 0, and breaking down the Fire Crystal adds 25.
            game.Until(() => game.Label("Crystal/enchantPowerNum") == "0");
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton235"));
            game.Click("TooltipsButton235");
            game.Until(() => game.Label("Crystal/enchantPowerNum") == "25");
            game.Click("Page0/Cell1");
            game.Until(() => game.Shows("TooltipsButton235"));
            game.Click("TooltipsButton235");
            game.Until(() => game.Label("TishiCentre/Tips") == "It cannot be broken down.");
            Assert.Single(run.Server.State.Roles()[0].Items, i => i.item_data.item_index == CrackedCrystal);
            // the bag's 40 slots: the ninth cell of the third page is locked and opens for BagCost diamonds
            game.Click("Page2/Cell8");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // Call returns the client's role, whose properties are read by name through
            // reflection.
            object role = game.Call("Client", "get_ClientRole");
            // Opening the locked cell raises stone_bag_size from 40 to 41 and takes all 10
            // diamonds.
            game.Until(() => (int)role.GetType().GetProperty("stone_bag_size").GetValue(role) == 41 && run.Server.State.Roles()[0].Diamond == 0);
        }
    }

    [Fact]
    public void EmbeddingACrystalPutsItIntoTheWornPieceOfItsPartAndACrackedOneIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-items", BagJobsTests.IronSword + ":1:" + Weapon + "," + CrackedCrystal + ":1," + FireCrystal + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("Bag/CrystalBagUI/Page0/Cell0"));
            game.Do("wait 1");
            // Cell0 first holds the Cracked Crystal, which was given before the Fire Crystal, and
            // it is refused.
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton234"));
            game.Click("TooltipsButton234");
            game.Until(() => game.Label("TishiCentre/Tips") == "It cannot be embedded.");
            // the sort puts the Fire Crystal first
            game.Click("CrystalBagUI/RearrangeBtn");
            game.Do("wait 1");
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton234"));
            game.Click("TooltipsButton234");
            // The embedding is confirmed on the server: no Fire Crystal is left as an item, and
            // the worn weapon's data string holds stone=71001,1,0.
            game.Until(() => run.Server.State.Roles()[0].Items.TrueForAll(i => i.item_data.item_index != FireCrystal)
                && run.Server.State.Roles()[0].Items.Exists(i => i.item_slot == Weapon && i.item_data.data.Contains("stone=" + FireCrystal + ",1,0")));
        }
    }

    [Fact]
    public void ASetWhoseWornPiecesFitItIsTurnedOnFromTheSetsScreen()
    {
        using (HostRun run = new HostRun())
        {
            // a Rune Blade (quality 3, use level 1, a prefix of level 0) fits the one-piece Iron set of class 1
            run.Server.State.NewRoleItems.Add(new[] { EquipJobsTests.RuneBlade, 1, Weapon, 0 });
            HostGame game = run.InCity(0);
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/GroupBtn"));
            game.Click("RoleEquipPage/GroupBtn");
            game.Until(() => game.Label("EquipGroupUI/Pages/Cell0/Desc") == "[6fff21]Iron set(1/1)[-]" && game.Shows("Pages/Cell0/CheckBox"));
            game.Until(() => game.Label("Pages/Cell0/Combat") == "Power from sets: 10");
            // Ticking the set's box sets the client role's equipGroupId to 1 and shows the On
            // mark; the role screen's left button then still shows the set as complete.
            game.Click("Pages/Cell0/CheckBox");
            object role = game.Call("Client", "get_ClientRole");
            game.Until(() => (int)role.GetType().GetProperty("equipGroupId").GetValue(role) == 1);
            game.Until(() => game.Shows("Pages/Cell0/CheckBox/On"));
            game.Click("RoleUI/LeftBtn");
            game.Until(() => game.Label("RoleUI/EquipGroupUI/Pages/Cell0/Desc") == "[6fff21]Iron set(1/1)[-]");
        }
    }
}
