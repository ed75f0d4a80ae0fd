using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The growth jobs (G: gems, mercenaries, fairies, wings, ...) through their screens' handlers,
/// the server stand-in's answers and the client's handlers.
/// </summary>
public class GrowthJobsTests
{
    public const int Ruby = 60001;
    public const int FineRuby = 60002;
    public const int Sapphire = 60011;
    public const int GemDrill = 60101;
    public const int LinasContract = 60201;
    public const int Lina = 2001;
    public const int Bran = 2002;
    public const int BoldLina = 2011;
    public const int ValourBadge = 60203;
    public const int MoonDew = 60301;
    public const int StarShard = 60302;
    public const int MoonSprite = 1;
    public const int GreyWisp = 70001;
    public const int PaleWisp = 70002;
    public const int FireRune = 80001;
    public const int Ram = 1;

    static int GemSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot((int)CContainer.Index.GEM, bagSlot);
    }

    static int GemsHeld(int index)
    {
        return Client.Inventory.GetGemBag().GetItemCountByItemId(index);
    }

    [Fact]
    public void AGemSlotOpensWithADrillThenTakesARubyAndGivesItBack()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { GemDrill, 1 }, new[] { Ruby, 4, GemSlot(0) },
            new[] { BagJobsTests.IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(OpenEmbedUnload), run.ServerListUrl, run.Device);
        }
    }

    static void OpenEmbedUnload(string url, string device)
    {
        Player.EnterNewRole(url, device);
        GemRoleUI gems = OpenGemPage();
        GemEnchaseCell first = gems.m_EnchaseArray[0];
        Assert.True(first.m_Lock.enabled);

        UICamera.SimulateClick(first.gameObject);
        Player.Frames(1);
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
        Player.Pump(() => !first.m_Lock.enabled);
        Assert.Null(BagJobsTests.InBag(0));

        // the gem bag opens on the open slot; its gem's tooltip button embeds as GemItemCell.GemInlay
        UICamera.SimulateClick(first.gameObject);
        CItem ruby = Client.Inventory.GetGemBag().LookItem(0);
        CClientSendMessage.SendGemEmbed(Client.GemStoneMgr.CurSelectMerSlot, Client.GemStoneMgr.CurGemSelect.part, Client.GemStoneMgr.LayinIndex, ruby.m_lItemID, Client.GemStoneMgr.IsRedGemEmbed);
        Player.Pump(() => first.GetItemProto() != null);
        Assert.Equal(Ruby, first.GetItemProto().GetID());
        Assert.Equal(3, GemsHeld(Ruby));

        BagJobsTests.TapTooltipButton(first.GetItemProto(), ItemOperCode.E_IOC_GemUnLoad);
        Player.Pump(() => first.GetItemProto() == null);
        Assert.Equal(4, GemsHeld(Ruby));
    }

    [Fact]
    public void ThreeRubiesMergeIntoAFineRubyAndShortMaterialsAreRefused()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { Ruby, 4, GemSlot(0) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(MergeAndRefuse), run.ServerListUrl, run.Device);
        }
    }

    static void MergeAndRefuse(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Singleton<Client>.Instance.DoSomeThingAfterEnterData();
        Player.Pump(() => Client.GemStoneMgr.GetRightGem(GemEquipType.Role) != null);
        List<string> shown = BagJobsTests.Shown();
        new ItemCombineData(CDataMgr.ItemCombine.GetData(Ruby)).GemCheckCost();
        Player.Pump(() => GemsHeld(FineRuby) == 1);
        Assert.Equal(1, GemsHeld(Ruby));
        Assert.Contains("You got Fine Ruby x1.", shown);

        CClientSendMessage.SendGemMerge(FineRuby, 1, 0);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GemArea.ErrorMergeShort)));
        CClientSendMessage.SendGemMakeSlot(-1, EquipSlot.WEAPON, 0);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GemArea.ErrorOpenShort)));
        CClientSendMessage.SendGemEmbed(-1, EquipSlot.WEAPON, 0, Client.Inventory.GetGemBag().LookItem(0).m_lItemID);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GemArea.ErrorSlotClosed)));
        Assert.Equal(1, GemsHeld(Ruby));
    }

    [Fact]
    public void ARubyIsExchangedForASapphireForItsGoldUntilTheGoldRunsOut()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { Ruby, 2, GemSlot(0) }))
        {
            run.Server.State.NewRoleMoney = 100;
            run.Run(typeof(GrowthJobsTests), nameof(ExchangeRuby), run.ServerListUrl, run.Device);
        }
    }

    static void ExchangeRuby(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        GameObject obj = Screen("Prefab/UI/GemStone/GemChangeUI");
        GemChangeFunctionUIController change = obj.AddComponent<GemChangeFunctionUIController>();
        change.GetItemCells = new List<EquipBaseItemCell>();
        for (int i = 0; i < change.MaxChangeNum; i++)
        {
            change.GetItemCells.Add(Cell(obj, "Get" + i).AddComponent<EquipBaseItemCell>());
        }
        Client.DoPutChangeGemEve(Client.Inventory.GetGemBag().LookItem(0));
        Assert.Equal("100", change.MoneyCostLabel.text);
        Assert.Equal(Sapphire, change.GetItemCells[1].GetItem().GetID());

        change.SendMessage("OnChangeBtn");
        Player.Pump(() => GemsHeld(Sapphire) == 1);
        Assert.Equal(1, GemsHeld(Ruby));
        Assert.Equal(0, Client.ClientRole.money);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(40371)));

        CClientSendMessage.SendGemChange(Ruby, 1);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(BagArea.ErrorNoMoney)));
        Assert.Equal(1, GemsHeld(Ruby));
    }

    [Fact]
    public void ATavernMercenaryJoinsForHisContractAndHisCellShowsHimRecruited()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { LinasContract, 1 }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(RecruitLina), run.ServerListUrl, run.Device);
        }
    }

    static void RecruitLina(string url, string device)
    {
        Player.EnterNewRole(url, device);
        MercenaryClubCell lina = TavernCell(1, Lina);
        Assert.True(lina.RecruitBtn.activeSelf);
        Assert.True(lina.RecruitCondition.activeSelf);

        lina.SendMessage("OnRecruit");
        Player.Pump(() => Client.MercenaryMgr.MercenaryList.Count == 1);
        Assert.Equal(Lina, Client.MercenaryMgr.MercenaryList[0].MercenaryID);
        Player.Pump(() => !lina.RecruitBtn.activeSelf);
        Assert.True(lina.Recruit.enabled);
        Assert.Null(BagJobsTests.InBag(0));
    }

    [Fact]
    public void AMercenaryJoinsOnceAndNotWithoutHisContract()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { LinasContract, 2 }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(RecruitTwiceAndWithout), run.ServerListUrl, run.Device);
        }
    }

    static void RecruitTwiceAndWithout(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        TavernCell(1, Lina).SendMessage("OnRecruit");
        Player.Pump(() => Client.MercenaryMgr.MercenaryList.Count == 1);
        TavernCell(1, Lina).SendMessage("OnRecruit");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(MercenaryArea.ErrorRecruited)));
        TavernCell(2, Bran).SendMessage("OnRecruit");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(MercenaryArea.ErrorRecruitCost)));
        Assert.Single(Client.MercenaryMgr.MercenaryList);
        Assert.Equal(1, BagJobsTests.InBag(0).m_nQuantity);
    }

    [Fact]
    public void AMercenaryGainsStarsAndTurnsIntoHisNextQualityForBadgesAndGold()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { LinasContract, 1 }, new[] { ValourBadge, 3 }))
        {
            run.Server.State.NewRoleMoney = 30;
            run.Run(typeof(GrowthJobsTests), nameof(RaiseLina), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// What the quality page's common button sends for the mercenary the page views.
    /// </summary>
    static void RaiseLina(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        List<int> stars = new List<int>();
        Singleton<Client>.Instance.MercenaryUpStar += (slot, star) => stars.Add(star);
        CClientSendMessage.SendMercenaryRecruit(Lina);
        Player.Pump(() => Client.MercenaryMgr.MercenaryList.Count == 1);
        Mercenary lina = Client.MercenaryMgr.MercenaryList[0];
        Client.MercenaryMgr.ViewMercenarySlotId = lina.SlotID;
        for (int i = 1; i <= 3; i++)
        {
            CClientSendMessage.SendMercenaryUpQuality(0);
            Player.Pump(() => stars.Count == i);
        }
        Assert.Equal(new List<int> { 0, 1, 0 }, stars);
        Assert.Equal(BoldLina, lina.MercenaryID);
        Assert.Equal(0, Client.ClientRole.money);

        CClientSendMessage.SendMercenaryUpQuality(0);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(MercenaryArea.ErrorQualityCost)));
        Assert.Equal(3, stars.Count);
    }

    /// <summary>
    /// A tavern cell as MercenaryClubUI makes it for a Mercenary_Tavern row (its skill rings
    /// left out), started.
    /// </summary>
    static MercenaryClubCell TavernCell(int type, int mercenaryId)
    {
        GameObject obj = Screen("Prefab/UI/MercenaryClubCell");
        obj.SetActive(false);
        MercenaryClubCell cell = obj.AddComponent<MercenaryClubCell>();
        cell.MercenaryTypeID = type;
        cell.MercenaryID = mercenaryId;
        cell.Circles = new UISprite[0];
        cell.Texes = new UITexture[0];
        obj.SetActive(true);
        Player.Frames(1);
        return cell;
    }

    [Fact]
    public void AFairyWakesForItsDewAndRisesAStarForAShard()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { MoonDew, 2 }, new[] { StarShard, 1 }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(UnlockAndStarUp), run.ServerListUrl, run.Device);
        }
    }

    static void UnlockAndStarUp(string url, string device)
    {
        Player.EnterNewRole(url, device);
        FairyManager fairies = OpenFairies();
        FiaryPreviewUI preview = Panel<FiaryPreviewUI>("Prefab/UI/Fairy/FiaryPreviewUI");
        preview.SetFairyInfo(fairies.GetFairy(MoonSprite));
        Assert.Equal(CDataMgr.GetText(47118), preview.MBtnLabel.text);
        preview.SendMessage("OnBtnClick");
        Player.Pump(() => fairies.GetFairy(MoonSprite).IsUnlock);
        Player.Frames(1);
        Assert.True(preview == null);
        Assert.Null(BagJobsTests.InBag(0));

        FairyUpStarUI upStar = Panel<FairyUpStarUI>("Prefab/UI/Fairy/FairyUpStarUI");
        upStar.m_NextAttrs = new UILabel[0];
        upStar.m_StarNow.Stars = upStar.m_StarNext.Stars = new UISlicedSprite[0];
        upStar.SetFairyInfo(fairies.GetFairy(MoonSprite));
        upStar.SendMessage("OnUpstar");
        Player.Pump(() => fairies.GetFairy(MoonSprite).CurrentStar == 2);
        Player.Frames(1);
        Assert.True(upStar == null);
        Assert.Null(BagJobsTests.InBag(1));
    }

    [Fact]
    public void AFairyDoesNotRiseAStarWithoutItsShards()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { MoonDew, 2 }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(StarUpShort), run.ServerListUrl, run.Device);
        }
    }

    static void StarUpShort(string url, string device)
    {
        Player.EnterNewRole(url, device);
        FairyManager fairies = OpenFairies();
        List<string> shown = BagJobsTests.Shown();
        CClientSendMessage.SendFairyAdd(MoonSprite);
        Player.Pump(() => fairies.GetFairy(MoonSprite).IsUnlock);
        CClientSendMessage.SendFairyStarUp(MoonSprite);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(FairyArea.ErrorFairyCost)));
        Assert.Equal(1, fairies.GetFairy(MoonSprite).CurrentStar);
    }

    /// <summary>
    /// The fairy data, asked for as the fairy screen's Awake asks for it.
    /// </summary>
    static FairyManager OpenFairies()
    {
        CClientSendMessage.SendFairyEnter();
        Player.Pump(() => Singleton<Client>.Instance.FairyMgr.IsInit);
        return Singleton<Client>.Instance.FairyMgr;
    }

    /// <summary>
    /// A panel's controller on its blank prefab, three levels down a row as the fairy grid
    /// places it.
    /// </summary>
    static T Panel<T>(string prefab) where T : Component
    {
        GameObject row = new GameObject("Row");
        GameObject panel = Screen(prefab);
        panel.transform.parent = Player.Child(Player.Child(row, "Grid"), "Cell").transform;
        return panel.AddComponent<T>();
    }

    [Fact]
    public void ASoulIsSentToFightAndCalledBack()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { GreyWisp, 1, SoulSlot(0) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(EquipSoul), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// What the soul detail panel's equip button sends (the panel reads the soul level tables,
    /// which the run has not).
    /// </summary>
    static void EquipSoul(string url, string device)
    {
        Player.EnterNewRole(url, device);
        CItem wisp = Client.Inventory.GetGhostBag().LookItem(0);
        Assert.False(Client.GhostMar.IsThisSoulEquip(wisp.m_lItemID));
        CClientSendMessage.SendSoulEquip(wisp.m_lItemID);
        Player.Pump(() => Client.GhostMar.CurEquipItemsID.Contains(wisp.m_lItemID) && wisp.MutableGhost.Equip == 1);
        CClientSendMessage.SendSoulEquipOff(wisp.m_lItemID);
        Player.Pump(() => !Client.GhostMar.CurEquipItemsID.Contains(wisp.m_lItemID) && wisp.MutableGhost.Equip == 0);
    }

    [Fact]
    public void ALevelOneRoleHasOneSoulSlot()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { GreyWisp, 1, SoulSlot(0) }, new[] { PaleWisp, 1, SoulSlot(1) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(EquipTwoSouls), run.ServerListUrl, run.Device);
        }
    }

    static void EquipTwoSouls(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        CClientSendMessage.SendSoulEquip(Client.Inventory.GetGhostBag().LookItem(0).m_lItemID);
        CClientSendMessage.SendSoulEquip(Client.Inventory.GetGhostBag().LookItem(1).m_lItemID);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GhostArea.ErrorNoSoulSlot)));
        Assert.Single(Client.GhostMar.CurEquipItemsID);
        Assert.Equal(0, Client.Inventory.GetGhostBag().LookItem(1).MutableGhost.Equip);
    }

    static int SoulSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot(GhostArea.GhostBag, bagSlot);
    }

    [Fact]
    public void TheDragonsOrbsOpenInTurnForDragonStones()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDragonStone = 35;
            run.Run(typeof(GrowthJobsTests), nameof(OpenOrbs), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// What the dragon screen's Awake asks and its orb button sends through the dragon manager.
    /// </summary>
    static void OpenOrbs(string url, string device)
    {
        Player.EnterNewRole(url, device);
        bool got = false;
        Singleton<Client>.Instance.DragonGetEve += () => got = true;
        Client.DragonMgr.SendDragonEnterGet();
        Player.Pump(() => got);
        Assert.True(Client.DragonMgr.SendDragonOpen());
        Player.Pump(() => Client.DragonMgr.CurDragonDotId == 1);
        Assert.Equal(25, Client.ClientRole.dragon_stone);
        Assert.True(Client.DragonMgr.SendDragonOpen());
        Player.Pump(() => Client.DragonMgr.CurDragonDotId == 2);
        Assert.Equal(5, Client.ClientRole.dragon_stone);
    }

    [Fact]
    public void AnOrbStaysShutWithoutItsStonesOrBelowItsLevel()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDragonStone = 15;
            run.Run(typeof(GrowthJobsTests), nameof(OpenOrbsShort), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    static void OpenOrbsShort(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_OPEN);
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_OPEN);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(DragonArea.ErrorNoDragonStone)));
        Assert.Equal(5, Client.ClientRole.dragon_stone);
        Role role = state.FindRoleById(Client.ClientRole.role_id);
        role.DragonStone = 40;
        role.DragonOpenId = 2;
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_OPEN);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(DragonArea.ErrorDragonLevel)));
    }

    [Fact]
    public void ARuneIsLaidIntoAConstellationAndTakenOutAgain()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { FireRune, 1, RuneSlot(0) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(EmbedAndUnloadRune), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// What the rune cell's inlay button and the laid rune's unload button send for the
    /// constellation the rune page selects.
    /// </summary>
    static void EmbedAndUnloadRune(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<PBRuneSlot> ram = OpenRunes();
        CItem rune = Client.Inventory.GetRuneBag().LookItem(0);
        CClientSendMessage.SendRuneEmbed(rune.m_lItemID, Client.RuneMgr.CurSelectCons, -1);
        Player.Pump(() => ram.Count == 1 && Client.Inventory.GetRuneBag().LookItem(0) == null);
        Assert.Equal(FireRune, ram[0].rune_id);

        CClientSendMessage.SendRuneUnLoad(Client.RuneMgr.CurSelectCons, ram[0].slot, -1);
        Player.Pump(() => ram.Count == 0 && Client.Inventory.GetRuneBag().LookItem(0) != null);
        Assert.Equal(FireRune, Client.Inventory.GetRuneBag().LookItem(0).GetID());
    }

    [Fact]
    public void AConstellationTakesNoMoreRunesThanItHasHoles()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { FireRune, 1, RuneSlot(0) }, new[] { FireRune, 1, RuneSlot(1) }, new[] { FireRune, 1, RuneSlot(2) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(EmbedThreeRunes), run.ServerListUrl, run.Device);
        }
    }

    static void EmbedThreeRunes(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<PBRuneSlot> ram = OpenRunes();
        List<string> shown = BagJobsTests.Shown();
        for (int i = 0; i < 3; i++)
        {
            CClientSendMessage.SendRuneEmbed(Client.Inventory.GetRuneBag().LookItem(i).m_lItemID, Ram, -1);
        }
        Player.Pump(() => shown.Contains(CDataMgr.GetText(RuneArea.ErrorNoHole)));
        Assert.Equal(2, ram.Count);
        Assert.NotNull(Client.Inventory.GetRuneBag().LookItem(2));
    }

    /// <summary>
    /// The constellations as the rune page asks for them, the first one selected; its holes.
    /// </summary>
    static List<PBRuneSlot> OpenRunes()
    {
        CClientSendMessage.SendConstellationGetIn();
        Player.Pump(() => Client.RuneMgr.HaveGetThisCons(Ram));
        Assert.False(Client.RuneMgr.HaveGetThisCons(2));
        Client.RuneMgr.CurSelectCons = Ram;
        return Client.RuneMgr.RuneDataMap[Ram];
    }

    static int RuneSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot(RuneArea.RuneBag, bagSlot);
    }

    [Fact]
    public void AFormationIsActivatedForDiamondsThenRisesForStarPower()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 25;
            run.Server.State.NewRoleRuneStarPower = 40;
            run.Run(typeof(GrowthJobsTests), nameof(ActivateAndLevelFormation), run.ServerListUrl, run.Device);
        }
    }

    static void ActivateAndLevelFormation(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        ConstellationUpCell ram = FormationCell();
        Assert.Equal(0, ram.level);
        ConfirmFormationTips(ram);
        Player.Pump(() => ram.level == 1);
        Assert.Equal(5, Client.RedDiamond + Client.BlueDiamond);

        ConfirmFormationTips(ram);
        Player.Pump(() => ram.level == 2);
        Assert.Equal(10, Client.RuneMgr.RuneStarPower);

        CClientSendMessage.SendConsUp(Ram);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ConstellationArea.ErrorNoStarPower)));
        Assert.Equal(2, Client.RuneMgr.GetSidPBdata(Ram).level);
    }

    /// <summary>
    /// The formation page as it opens once the levels are known, and its card of the first
    /// formation.
    /// </summary>
    static ConstellationUpCell FormationCell()
    {
        CClientSendMessage.SendConsLevel();
        Player.Pump(() => Client.RuneMgr.GetSidPBdata(Ram) != null);
        GameObject page = Screen("Prefab/UI/Constellation/ConstellationUpActivUI");
        page.transform.parent = Screen("UI Root").AddComponent<UIRoot>().transform;
        page.SetActive(false);
        page.AddComponent<ConstellationUpActivUI>();
        page.SetActive(true);
        Player.Frames(1);
        return page.GetComponentInChildren<ConstellationUpCell>();
    }

    /// <summary>
    /// The card's button opens its tips, whose OK sends the activation or the level-up.
    /// </summary>
    static void ConfirmFormationTips(ConstellationUpCell cell)
    {
        cell.SendMessage("OnGoBtn");
        Player.Frames(1);
        ConstellationTipsCell tips = Object.FindObjectOfType<ConstellationTipsCell>();
        tips.SendMessage("OnClickOK");
        tips.SendMessage("OnClickCancel");
        Player.Frames(1);
    }

    [Fact]
    public void ACardIsCombinedFromItsRelicsOnceAndNotAgainWithoutThem()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRolePokerRelics.Add(new[] { 90101, 3 });
            run.Server.State.NewRolePokerRelics.Add(new[] { 90102, 1 });
            run.Run(typeof(GrowthJobsTests), nameof(CombineCard), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// What the card wheel's entry asks and the combine panel's button sends once its relic
    /// check passes.
    /// </summary>
    static void CombineCard(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        int results = 0;
        Client.PokerMgr.OnPokerCombineResult += () => results++;
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POKER_ENTER);
        Player.Pump(() => Client.PokerMgr.IsInit);
        Assert.Equal(3, Client.PokerMgr.GetRelicNum(90101));
        CClientSendMessage.SendPokerCombine(90001);
        Player.Pump(() => results == 1);
        Assert.Equal(1, Client.PokerMgr.GetPokerNum(90001));
        Assert.Equal(1, Client.PokerMgr.GetRelicNum(90101));
        Assert.Equal(0, Client.PokerMgr.GetRelicNum(90102));

        CClientSendMessage.SendPokerCombine(90001);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(PokerArea.ErrorNoRelics)));
        Assert.Equal(1, Client.PokerMgr.GetPokerNum(90001));
    }

    [Fact]
    public void TheWingPickerShowsAReachedWingInTownAndHidesIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleWingLevel = 2;
            run.Run(typeof(GrowthJobsTests), nameof(ShowAndHideWing), run.ServerListUrl, run.Device);
        }
    }

    static void ShowAndHideWing(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        WingEnterNotify enter = new GameObject("WingBtn").AddComponent<WingEnterNotify>();
        enter.bOpen = true;
        UICamera.SimulateClick(enter.gameObject);
        Player.Pump(() => Client.WingMgr.CurWing != null && Client.WingMgr.CurWing.Level == 2);
        St_Wing wing = Client.WingMgr.CurWing;
        Assert.Equal(2, wing.DisPlayWing);

        GameObject picker = WingPicker();
        picker.GetComponentsInChildren<WingSelectCell>()[0].SendMessage("OnClick");
        picker.SendMessage("OnShowBtn");
        Player.Pump(() => wing.DisPlayWing == 1 && !picker.activeSelf);
        Assert.True(wing.bShow);
        WingPicker().SendMessage("OnHideBtn");
        Player.Pump(() => !wing.bShow);

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_WING_HIDE, new PBInt() { int_value = 3 });
        Player.Pump(() => shown.Contains(CDataMgr.GetText(WingArea.ErrorWingNotReached)));
        Assert.Equal(0, wing.DisPlayWing);
    }

    /// <summary>
    /// The wing picker of the wing scene, its rows made from Wi_Wing.
    /// </summary>
    static GameObject WingPicker()
    {
        GameObject picker = Screen("Prefab/UI/Wing/WingSelectUI");
        picker.AddComponent<WingSelectUIController>();
        Player.Frames(1);
        return picker;
    }

    /// <summary>
    /// The gem page of the role, as the gem screen shows it once the enter requests have their
    /// answer: four slot cells and the two red ones, the weapon's part selected.
    /// </summary>
    static GemRoleUI OpenGemPage()
    {
        Singleton<Client>.Instance.DoSomeThingAfterEnterData();
        Player.Pump(() => Client.GemStoneMgr.GetRightGem(GemEquipType.Role) != null);
        GameObject page = Screen("Prefab/UI/GemStone/GemRoleUI");
        page.transform.parent = Screen("UI Root").AddComponent<UIRoot>().transform;
        page.SetActive(false);
        GemRoleUI gems = page.AddComponent<GemRoleUI>();
        gems.m_EnchaseArray = new GemEnchaseCell[4];
        for (int i = 0; i < gems.m_EnchaseArray.Length; i++)
        {
            gems.m_EnchaseArray[i] = Cell(page, "Slot" + i).AddComponent<GemEnchaseCell>();
            gems.m_EnchaseArray[i].m_Lock = Player.Child(gems.m_EnchaseArray[i].gameObject, "Lock").AddComponent<UISprite>();
            gems.m_EnchaseArray[i].index = i;
        }
        gems.mRedEquipGemCells = new RedEquipGemCell[] { Cell(page, "Red0").AddComponent<RedEquipGemCell>(), Cell(page, "Red1").AddComponent<RedEquipGemCell>() };
        page.SetActive(true);
        Client.DoRefreshGemEquipUI();
        return gems;
    }

    /// <summary>
    /// A screen whose prefab no file holds: a blank object that fills a script's empty fields.
    /// </summary>
    static GameObject Screen(string prefab)
    {
        return (GameObject)Object.Instantiate(Resources.Load(prefab) as GameObject);
    }

    /// <summary>
    /// An item cell's object with the background sprite its OnEnable reads.
    /// </summary>
    static GameObject Cell(GameObject parent, string name)
    {
        GameObject cell = Player.Child(parent, name);
        Player.Child(cell, "Background").AddComponent<UISprite>();
        return cell;
    }
}
