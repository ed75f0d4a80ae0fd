using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The item and equipment jobs (E02 tooltip, E03 combine, F02 strengthen and its cooldown, F03
/// craft, F04 up-star, F05 wash, F06 refactor, F07 resolve, F09 mastery, F10 part stars, F14
/// resonance) through their screens' controllers, the server stand-in's answers and the client's
/// handlers.
/// </summary>
public class EquipJobsTests
{
    public const int WornCap = 30004;
    public const int StarRune = 10003;
    public const int GreatStarRune = 10004;
    public const int RuneCombine = 2;
    public const int StarDust = 10005;
    public const int RuneBlade = 30005;
    public const int SteelSwordPlan = 50002;
    public const int DragonSoul = 170000;
    static readonly int Weapon = InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON);
    // the pages' tip for their button with no piece in (text -202011)
    const string NoPieceChosen = "Choose a piece of equipment first.";

    [Fact]
    public void StrengtheningTheWornPieceRaisesItsStepUntilTheCooldownForbidsAndDiamondsClearIt()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleDiamond = 10;
            HostGame game = InCity(run, 100, new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { StarRune, 1 });
            game.Click("StrEquipBtn");
            game.Until(() => Text(game, "Result/result_name") == "Iron Sword");
            Assert.Contains("Next step costs 20 gold", game.Do("dump"));
            game.Click("StrBtn");
            game.Until(() => Text(game, "Result/result_attr").Contains("Stage 1, step 2"));
            Assert.Equal("80", Text(game, "m_MoneyWidget/Lbl_Gold"));
            game.Click("StrBtn");
            game.Until(() => Text(game, "StrBtn/lable") == "Clear cooldown");
            Assert.Equal("50", Text(game, "m_MoneyWidget/Lbl_Gold"));
            game.Click("StrBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Matches(@"^Clear the cooldown for [23] diamonds\?$", Text(game, "MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Text(game, "StrBtn/lable") == "Strengthen" && Text(game, "Result/remain_ml") == "");
        }
    }

    [Fact]
    public void StrengtheningShortOfGoldLeavesThePieceAsItWas()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 30, new[] { BagJobsTests.IronSword, 1, Weapon });
            game.Click("StrEquipBtn");
            game.Until(() => Text(game, "Result/result_name") == "Iron Sword");
            game.Click("StrBtn");
            game.Until(() => Text(game, "m_MoneyWidget/Lbl_Gold") == "10");
            game.Click("StrBtn");
            game.Until(() => Text(game, "TishiCentre/Tips") == "Not enough gold.");
            Assert.Contains("Stage 1, step 2", Text(game, "Result/result_attr"));
            Assert.Equal("10", Text(game, "m_MoneyWidget/Lbl_Gold"));
        }
    }

    [Fact]
    public void CombiningMakesOneRuneFromThreeAndTheQuickCombineAllThePageCan()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 0, new[] { StarRune, 10 });
            game.Click("EquipCombineBtn");
            game.Until(() => (game.Label("EquipCombineRightPage/Pages/Page/mPreNumLbl") ?? "").Contains("10/3"));
            Assert.Equal("Great Star Rune", game.Label("EquipCombineRightPage/Pages/Page/mNextName"));
            game.Click("EquipCombineRightPage/CombineBtn");
            game.Until(() => game.Label("EquipCombineRightPage/Pages/Page/mPreNumLbl").Contains("7/3"));
            game.Click("EquipCombineRightPage/m_QuickCombineBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.StartsWith("Combine 6 ", Text(game, "MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("EquipCombineRightPage/Pages/Page/mPreNumLbl").Contains("1/3"));
            Assert.Equal(3, BagArea.CountItems(run.Server.State.Roles()[0], GreatStarRune));
            game.Click("EquipCombineRightPage/OneKeyCombineBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Contains("Runes", Text(game, "MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText("Not enough materials."));
        }
    }

    [Fact]
    public void ResolvingAPieceFromTheResolvePageGivesItsGoldAndMaterials()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 0, new[] { BagJobsTests.SteelSword, 1 });
            game.Click("EquipBtn");
            game.Until(() => game.Shows("ResolveTap"));
            game.Click("ResolveTap");
            game.Until(() => game.Shows("ResolvePage/CommonBag/BaseRowCell/Cell0#0"));
            game.Click("ResolvePage/CommonBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Label("MoneyCostLabel") == "130");
            Assert.Equal("4", game.Label("EquipResolveFunctionUI/Get1/m_ItemCountLable"));
            // its cell's take-off empties the page; the piece goes in again
            TakeOff(game, "EquipResolveFunctionUI/ResolveCells");
            game.Until(() => game.Label("MoneyCostLabel") == "1000");
            game.Click("ResolveBtn");
            game.Until(() => game.ShowsText(NoPieceChosen));
            game.Click("ResolvePage/CommonBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Label("MoneyCostLabel") == "130");
            game.Click("ResolveBtn");
            game.Until(() => game.Label("m_MoneyWidget/Lbl_Gold") == "130" && game.Label("MoneyCostLabel") == "1000");
        }
    }

    /// <summary>
    /// Takes a page's piece out by its cell's tooltip (Take off, text 205).
    /// </summary>
    static void TakeOff(HostGame game, string cell)
    {
        game.Click(cell);
        game.Until(() => game.Label("TooltipsButton0") == HostRun.Text(205));
        game.Click("TooltipsButton0");
    }

    /// <summary>
    /// The first line of the text of the object at the path (each name found below the one before),
    /// read from the dump as the screen shows it, where a label may hold several lines.
    /// </summary>
    internal static string Text(HostGame game, string path)
    {
        string[] names = path.Split('/');
        int at = 0, depth = -1;
        foreach (string line in game.Do("dump").Split('\n'))
        {
            string name = line.TrimStart(' ');
            int indent = line.Length - name.Length;
            if (at > 0 && indent <= depth && name.Length > 0 && line.StartsWith(" "))
            {
                at = 0;
            }
            int quote = name.IndexOf(" \"");
            string plain = (quote < 0 ? name : name.Substring(0, quote)).Replace("(Clone)", "");
            if (plain == names[at] && indent > depth)
            {
                if (++at == names.Length)
                {
                    return quote < 0 ? null : name.Substring(quote + 2).TrimEnd('"');
                }
                depth = indent;
            }
        }
        return null;
    }

    /// <summary>
    /// A new role of level 40 with this gold and these items ({ index, quantity }), in the city.
    /// </summary>
    internal static HostGame InCity(HostRun run, long gold, params int[][] items)
    {
        run.Server.State.NewRoleLevel = 40;
        run.Server.State.NewRoleMoney = gold;
        run.Server.State.NewRoleItems.AddRange(items);
        return run.InCity();
    }

    [Fact]
    public void TheEquipmentScreensTabsSwitchItsPagesAndItsCloseButtonHidesIt()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 0, new[] { BagJobsTests.IronSword, 1, Weapon });
            game.Click("EquipBtn");
            game.Until(() => game.Shows("EquipUI/EquipMainUI/UpStarPage/EquipUpStarFunctionUI"));
            Assert.False(game.Shows("EquipMainUI/Taps/WashTap"));
            game.Click("Taps/ResolveTap");
            game.Until(() => game.Shows("ResolvePage/EquipResolveFunctionUI") && !game.Shows("EquipMainUI/UpStarPage"));
            game.Click("Taps/UpStarTap");
            game.Until(() => game.Shows("UpStarPage/EquipUpStarFunctionUI") && !game.Shows("EquipMainUI/ResolvePage"));
            game.Click("EquipMainUI/CloseBtn");
            game.Until(() => !game.Shows("MainUIPanel/EquipUI"));
            game.Click("EquipBtn");
            game.Until(() => game.Shows("UpStarPage/EquipUpStarFunctionUI"));
            // the character panel's equipment button: the up-star page with the worn piece in
            game.Click("EquipMainUI/CloseBtn");
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/OpenEquipUIBtn"));
            game.Click("RoleEquipPage/OpenEquipUIBtn");
            game.Until(() => game.Label("GoldCostCountLabel") == "20");
        }
    }

    [Fact]
    public void TheEquipButtonOpensTheUpStarPageWhoseTenTimesRaisesStarsUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 50, new[] { BagJobsTests.IronSword, 1 }, new[] { StarRune, 1 });
            game.Click("EquipBtn");
            game.Until(() => game.Shows("UpStarPage/BaseBag/BaseRowCell/Cell0#0"));
            game.Click("UpStarPage/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Label("GoldCostCountLabel") == "20");
            Assert.Equal("100%", game.Label("UpStarRateLabel"));
            game.Click("TenTimesBtn");
            game.Until(() => game.Label("m_MoneyWidget/Lbl_Gold") == "0" && game.Label("GoldCostCountLabel") == "40");
            game.Until(() => game.Label("TishiCentre/Tips") == "Not enough gold.");
            game.Do("wait 2");
            Assert.Equal("+2", game.Label("EquipUpStarFunctionUI/EquipCell/m_EquipCellInfo/m_LevelLbl"));
            TakeOff(game, "EquipUpStarFunctionUI/EquipCell");
            game.Until(() => game.Label("EquipUpStarFunctionUI/EquipCell/m_EquipCellInfo/m_LevelLbl") != "+2");
            game.Click("UpStarBtn");
            game.Until(() => game.ShowsText(NoPieceChosen));
        }
    }

    [Fact]
    public void WashingTheWornPieceShowsNewAttributesBesideTheOldSavingKeepsThemAndShortGoldStopsIt()
    {
        // a Rune Blade worn at the top of its strengthening, whose tooltip offers the wash
        using (HostRun run = new HostRun("--new-role-quests", "1", "--new-role-gold", "150", "--new-role-vip", "4", "--new-role-items", StarRune + ":4," + RuneBlade + ":1:" + Weapon + ":10"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/Equip0"));
            game.Do("wait 1");
            game.Click("RoleEquipPage/Equip0");
            game.Until(() => game.Label("TooltipsButton0/Label") == "Wash");
            game.Click("TooltipsButton0");
            game.Until(() => game.Label("EquipWashFunctionUI/GoldBox/Gold") == "50");
            game.Click("WashBtn");
            game.Until(() => game.Shows("EquipWashFunctionUI/SaveBtn"));
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(100, role.Money);
            string fresh = game.Label("EquipWashFunctionUI/NewAttrs/EquipWashAttr");
            Assert.Contains(" +", fresh);
            game.Click("SaveBtn");
            game.Until(() => game.Shows("EquipWashFunctionUI/WashBtn") && game.Label("EquipWashFunctionUI/OldAttrs/EquipWashAttr") == fresh);
            // the VIP's advanced wash: twice the gold and runes
            game.Click("AdvanceBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("EquipWashFunctionUI/GoldBox/Gold") == "100" && game.Label("WashBtn/Label") == "Advanced wash");
            game.Click("WashBtn");
            game.Until(() => game.Shows("EquipWashFunctionUI/SaveBtn"));
            Assert.Equal(0, role.Money);
            Assert.Equal(1, BagArea.CountItems(role, StarRune));
            game.Click("CancleBtn");
            game.Click("AdvanceBtn");
            game.Until(() => game.Label("EquipWashFunctionUI/GoldBox/Gold") == "50");
            game.Click("WashBtn");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
            Assert.False(game.Shows("EquipWashFunctionUI/SaveBtn"));
            // its cell's take-off takes the piece out of the panel
            TakeOff(game, "EquipWashFunctionUI/EquipCell");
            game.Until(() => game.Label("EquipWashFunctionUI/GoldBox/Gold") == "0");
            game.Click("WashBtn");
            game.Until(() => game.ShowsText(NoPieceChosen));
        }
    }

    [Fact]
    public void WashingShortOfTheGoldItShowsIsRefusedAtOnceAndTheButtonAnswersAgain()
    {
        // 10 gold against the page's 50: the client refuses without asking the server, so the
        // page does not wait for a wash and a second tap is refused again
        using (HostRun run = new HostRun("--new-role-quests", "1", "--new-role-gold", "10", "--new-role-items", StarRune + ":2," + RuneBlade + ":1:" + Weapon + ":10"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/Equip0"));
            game.Do("wait 1");
            game.Click("RoleEquipPage/Equip0");
            game.Until(() => game.Label("TooltipsButton0/Label") == "Wash");
            game.Click("TooltipsButton0");
            game.Until(() => game.Label("EquipWashFunctionUI/GoldBox/Gold") == "50");
            game.Click("WashBtn");
            game.Until(() => game.ShowsText("Not enough gold."));
            game.Until(() => !game.ShowsText("Not enough gold."));
            game.Click("WashBtn");
            game.Until(() => game.ShowsText("Not enough gold."));
            Assert.Equal(10, run.Server.State.Roles()[0].Money);
        }
    }

    /// <summary>
    /// The plan's Use in the bag's tooltip brings the craft screen in with the plan's needs.
    /// </summary>
    static void OpenCraft(HostGame game)
    {
        game.Click("BagBtn");
        game.Until(() => game.Shows("BaseRowCell/Cell1#0"));
        game.Click("BaseRowCell/Cell1#0");
        game.Until(() => game.Shows("TooltipsButton204"));
        game.Click("TooltipsButton204");
        game.Until(() => game.Shows("EquipCraftUI/Materials/Material"));
    }

    [Fact]
    public void CraftingFromAPlansUseTurnsTheBasePieceAndItsMaterialsIntoTheNewPiece()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 0, new[] { BagJobsTests.IronSword, 1 }, new[] { SteelSwordPlan, 1 }, new[] { StarDust, 3 });
            OpenCraft(game);
            Assert.StartsWith("[0070dd]Steel Sword[-]", Text(game, "EquipCraftUI/ResultDesc"));
            Assert.Contains("\"[ffffff]Star Dust[-]   3/3\"", game.Do("dump"));
            game.Click("EquipCraftUI/CraftBtn");
            game.Until(() => !game.Shows("EquipCraftUI/CraftBtn"));
            game.Until(() => game.Do("dump").Contains("You got Steel Sword x1."));
            Assert.Contains("Destroyed Steel Sword Plan x1.", game.Do("dump"));
        }
    }

    [Fact]
    public void CraftingShortOfMaterialsIsRefusedAndKeepsThePieces()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 0, new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { SteelSwordPlan, 1 }, new[] { StarDust, 2 });
            // the worn sword's craft cell on the character panel opens the craft screen with its plan
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/Equip0/Craft"));
            game.Click("RoleEquipPage/Equip0/Craft");
            game.Until(() => game.Shows("EquipCraftUI/Materials/Material"));
            Assert.Contains("\"[ffffff]Star Dust[-]   [ff0000]2[-]/3\"", game.Do("dump"));
            game.Click("EquipCraftUI/CraftBtn");
            game.Until(() => game.Do("dump").Contains(HostRun.Text((int)EClientText.E_CT_1104)));
            Assert.True(game.Shows("EquipCraftUI/CraftBtn"));
            Assert.Contains("\"[6fff21]Iron Sword[-]   1/1\"", game.Do("dump"));
        }
    }

    [Fact]
    public void AVipsDirectCraftMakesThePieceForThePlansDiamondsWithoutTheMaterials()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleVip = 2;
            run.Server.State.NewRoleDiamond = 20;
            HostGame game = InCity(run, 0, new[] { BagJobsTests.IronSword, 1 }, new[] { SteelSwordPlan, 1 });
            OpenCraft(game);
            game.Click("EquipCraftUI/MakeBtn");
            game.Until(() => game.ShowsText("Craft it directly for 20 diamonds?"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Do("dump").Contains("You got Steel Sword x1."));
            Assert.Equal(0, run.Server.State.Roles()[0].Diamond);
        }
    }

    [Fact]
    public void APartStarOfTheWornWeaponCostsGoldAndDragonSoulsUntilTheSoulsRunShort()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InCity(run, 100, new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { DragonSoul, 4 });
            game.Click("EquipBtn");
            game.Until(() => game.Shows("PartStarTap"));
            game.Click("PartStarTap");
            game.Until(() => game.Label("m_NowAttr/m_LevelLbl") == "No star");
            game.Click("PartStarPage/Left/RoleBtn");
            game.Click("UpstarBtn");
            game.Until(() => game.Label("m_NowAttr/m_LevelLbl") == "One star");
            Assert.Equal("90", game.Label("m_MoneyWidget/Lbl_Gold"));
            Assert.Equal("x2", game.Label("m_DragonCost"));
            game.Click("UpstarBtn");
            game.Until(() => game.Label("m_SoulHave") == "1");
            game.Click("UpstarBtn");
            game.Until(() => game.Label("TishiCentre/Tips") == "Not enough Dragon Souls.");
            Assert.Equal("1", game.Label("m_SoulHave"));
            Assert.Equal("70", game.Label("m_MoneyWidget/Lbl_Gold"));
        }
    }

    [Fact]
    public void AnEquipmentTooltipShowsItsNameStrengthenLevelAndNeeds()
    {
        using (HostRun run = new HostRun("--new-role-items", BagJobsTests.SteelSword + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("BagBtn");
            game.Until(() => game.Shows("BaseRowCell/Cell0#0"));
            game.Click("BaseRowCell/Cell0#0");
            game.Until(() => game.ShowsText("Steel Sword"));
            Assert.True(game.ShowsText("Upgrade[6fff21] +0/10[-]"));
            Assert.True(game.ShowsText("Level needed [ffffff]1[-]"));
            Assert.True(game.ShowsText("Class:[ffffff] All[-]"));
            // its power: its Attack 20 at GameAbi's rate 1
            Assert.True(game.ShowsText("Combat power [6fff21]20[-]"));
        }
    }

    [Fact]
    public void MasteringAPartRaisesItsLevelForGoldUntilTheCooldownForbidsAndOffersToClearIt()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleDiamond = 12;
            HostGame game = InCity(run, 200);
            game.Click("BottomHorizontal/MasterBtn");
            game.Until(() => game.Label("Result/equip_name_lbl") == "Weapon");
            Assert.Equal("0/40", game.Label("Result/equip_level_lbl"));
            Assert.Equal("20", game.Label("Result/money_lbl"));
            game.Click("Result/MasterBtn");
            game.Until(() => game.Label("Result/equip_level_lbl") == "1/40");
            Assert.Equal("[fff8e7]Attack[-] [03cf0b]+5[-]", game.Label("Result/Now0"));
            Assert.Equal("180", game.Label("m_MoneyWidget/Lbl_Gold"));
            game.Click("Result/MasterBtn");
            game.Until(() => game.Label("Result/MasterBtn/Label") == "Clear cooldown" && game.Label("Result/equip_level_lbl") == "2/40");
            game.Do("wait 2");
            game.Click("Result/MasterBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Matches(@"^Clear the cooldown for [23] diamonds\?$", game.Label("MessageBox/m_LabelMessage"));
            // the cooldown's cup clears it at once for the stand-in's diamonds
            game.Click("Result/WaterCup");
            game.Until(() => game.Label("Result/MasterBtn/Label") == "Master" && !game.Shows("Result/WaterCup"));
            Assert.InRange(run.Server.State.Roles()[0].Diamond, 9, 10);
            // every part at mastery 1 reaches the first resonance tier (Equip_MasterExtra) and shows its bonuses
            Assert.False(game.Shows("Resonance/Level"));
            for (int part = 1; part < 8; part++)
            {
                game.Click("Cells/Cell" + part);
                game.Do("wait 1");
                if (game.Label("Result/MasterBtn/Label") == "Clear cooldown")
                {
                    game.Click("Result/WaterCup");
                    game.Until(() => game.Label("Result/MasterBtn/Label") == "Master");
                }
                game.Click("Result/MasterBtn");
                game.Until(() => game.Label("Cells/Cell" + part + "/masterEquipLevel") == "Lv.1");
            }
            game.Until(() => game.Label("Resonance/Level") == "Resonance level 1");
            Assert.Equal("[fff8e7]Attack[-] [03cf0b]+10[-]", game.Label("Resonance/Attr0/Lbl"));
        }
    }

    [Fact]
    public void RefactoringRollsANewPrefixAndSavingPutsItOnThePieceUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            // a Rune Blade always comes with a prefix (its AddEffectRan), which opens the refactor tab
            HostGame game = InCity(run, 40, new[] { RuneBlade, 1 }, new[] { StarRune, 2 });
            game.Click("EquipBtn");
            game.Until(() => game.Shows("Taps/RefactorTap"));
            game.Click("Taps/RefactorTap");
            game.Until(() => game.Shows("RefactorPage/BaseBag/BaseRowCell/Cell0#0"));
            game.Do("wait 1");
            game.Click("RefactorPage/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => game.Label("EquipRefactorFunctionUI/GoldBox/Gold") == "40");
            string old = game.Label("EquipRefactorFunctionUI/OldPrefix");
            Assert.Contains(old, new[] { "Fierce", "Sturdy", "Keen", "Guarded" });
            game.Click("WashBtn");
            game.Until(() => game.Shows("EquipRefactorFunctionUI/SaveBtn"));
            string prefix = game.Label("EquipRefactorFunctionUI/NewPrefix");
            Assert.NotEqual(old, prefix);
            game.Click("SaveBtn");
            game.Until(() => game.Label("EquipRefactorFunctionUI/OldPrefix") == prefix && game.Shows("EquipRefactorFunctionUI/WashBtn"));
            Assert.Equal(0, run.Server.State.Roles()[0].Money);
            game.Click("WashBtn");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
            Assert.False(game.Shows("EquipRefactorFunctionUI/SaveBtn"));
            game.Click("EquipRefactorFunctionUI/QuestionBtn");
            game.Until(() => game.Label("QuestionTips/Title") == HostRun.Text(46208));
            // its cell's take-off takes the piece out of the panel
            TakeOff(game, "EquipRefactorFunctionUI/EquipCell");
            game.Until(() => game.Label("EquipRefactorFunctionUI/OldPrefix") == HostRun.Text(46121));
        }
    }

    [Fact]
    public void TheResonanceLevelIsTheHighestTierTheLeastStrengthenedPieceReachesWithEverySlotFilled()
    {
        using (HostRun run = new HostRun("--new-role-quests", "1"))
        {
            for (int part = 0; part < EquipSlot.MAX; part++)
            {
                run.Server.State.NewRoleItems.Add(new[] { BagJobsTests.IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, part), part == 0 ? 4 : 7 });
            }
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Label("RoleEquipPage/Resonate/ResonateLvlLbl") == "+3");
            game.Click("RoleEquipPage/Resonate");
            game.Until(() => game.Shows("EquipResonateEffects/Cell1"));
            Assert.Equal("Resonance +3", game.Label("EquipResonateEffects/Cell0/Level"));
            Assert.Equal("Parts reached [6fff21](8/8)[-]", game.Label("EquipResonateEffects/Cell0/Active"));
            Assert.Equal("Parts reached [6fff21](7/8)[-]", game.Label("EquipResonateEffects/Cell1/Active"));
            game.Click("RoleEquipPage/Resonate");
            game.Until(() => !game.Shows("EquipResonateEffects"));
        }
    }
}
