using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The further equipment jobs (F08 orange compose and its luck, F12 red-gem exchange, F13 crystal break-down and bag opening, F11 choosing an equipment set) through their screens'
/// controllers, the server stand-in's answers and the client's handlers.
/// </summary>
public class EquipMoreJobsTests
{
    public const int DuskBlade = 30010;
    public const int DuskPlan = 50010;
    public const int LuckCharm = 50011;
    public const int DuskArms = 101;
    public const int BloodGem = 60061;
    public const int FireCrystal = 71001;
    public const int CrackedCrystal = 71002;
    static readonly int Weapon = InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON);

    static T[] Parts<T>(GameObject screen, int count) where T : Component
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++)
        {
            parts[i] = screen.transform.Find(typeof(T).Name + i).gameObject.AddComponent<T>();
        }
        return parts;
    }

    static GameObject Placeholder(string name)
    {
        return (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/Orange/" + name));
    }

    static void Confirm()
    {
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
    }

    [Fact]
    public void OrangeComposeTurnsTheBasePieceIntoTheTargetAfterASwallowRaisedItsLuck()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { BagJobsTests.IronSword, 1 },
            new[] { DuskPlan, 1 }, new[] { EquipJobsTests.StarDust, 3 }, new[] { EquipJobsTests.StarRune, 1 }, new[] { EquipJobsTests.GreatStarRune, 1 }, new[] { LuckCharm, 1 }))
        {
            run.Run(typeof(EquipMoreJobsTests), nameof(ComposeOrange), run.ServerListUrl, run.Device);
        }
    }

    static void ComposeOrange(string url, string device)
    {
        Player.EnterNewRole(url, device);
        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        List<string> shown = BagJobsTests.Shown();
        GameObject go = Placeholder("OrangeCombineUI");
        go.SetActive(false);
        OrangeCombineRightUIController screen = go.AddComponent<OrangeCombineRightUIController>();
        screen.MaterialName = Parts<UILabel>(go, 3);
        screen.MaterialNum = Parts<UILabel>(go, 3);
        screen.MaterialCell = Parts<OrangeMaterialCell>(go, 3);
        screen.LuckBarValueSprite = Parts<UISprite>(go, 3);
        go.SetActive(true);
        Client.DoPutOrangeCombineMaterial(DuskArms, new OrangeCombineManager());
        Assert.Equal("Star Dust", screen.MaterialName[0].text);
        Client.DoPutOrangeFormulal(Client.Inventory.GetMainBag().GetItemListByItemId(DuskPlan)[0]);
        Assert.Contains("3/3", screen.MaterialNum[0].text);

        screen.SendMessage("OnEatEquipForLuck");
        Player.Frames(1);
        OrangeEatEquipUIController eat = Object.FindObjectOfType<OrangeEatEquipUIController>();
        OrangeEquipEatCell cell = Object.FindObjectOfType<OrangeEquipEatCell>();
        Assert.Equal("Luck +30", cell.LuckNumLbl.text);
        cell.SendMessage("OnEatEquipBtn");
        Confirm();
        Player.Pump(() => screen.LuckBarValueLbl.text == "30/100");
        Assert.Contains("Luck +30", shown);
        Assert.Equal("30/100", eat.LuckLbl.text);
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(LuckCharm));

        screen.SendMessage("OnCombineBtn");
        CItem worn = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        Player.Pump(() => worn.GetID() == DuskBlade);
        Player.Frames(1);
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(EquipJobsTests.StarDust));
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(DuskPlan));
        Assert.Same(worn, screen.EquipPreviewCell.GetItem());
        screen.SendMessage("OnCombineBtn");
        Assert.Contains("Put in a plan first.", shown);
        CClientSendMessage.SendOrangeComposeItem(DuskBlade, BagJobsTests.InBag(0).m_lItemID, 0);
        Player.Pump(() => shown.Contains("Not enough materials to compose it."));
        Assert.Equal(BagJobsTests.IronSword, BagJobsTests.InBag(0).GetID());
    }

    [Fact]
    public void ExchangingARedGemTakesItsCostAndPutsItInTheGemBag()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { EquipJobsTests.StarDust, 3 }))
        {
            run.Run(typeof(EquipMoreJobsTests), nameof(ExchangeRedGem), run.ServerListUrl, run.Device);
        }
    }

    static void ExchangeRedGem(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        GameObject go = Placeholder("RedEquipGemExchangeUI");
        go.SetActive(false);
        RedEuqipGemExchangeUIController screen = go.AddComponent<RedEuqipGemExchangeUIController>();
        screen.mGemInfoCell = Parts<RedEquipGemInfoCell>(go, 2);
        go.SetActive(true);
        Player.Frames(2);
        screen.SendMessage("OnBuyFirstGem");
        Player.Pump(() => shown.Contains("You got a red gem."));
        Assert.Equal(1, Client.Inventory.GetGemBag().GetItemCountByItemId(BloodGem));
        Assert.Equal(1, Client.Inventory.GetMainBag().GetItemCountByItemId(EquipJobsTests.StarDust));
        screen.SendMessage("OnBuyFirstGem");
        Player.Pump(() => shown.Contains("Not enough materials to exchange for the gem."));
        Assert.Equal(1, Client.Inventory.GetGemBag().GetItemCountByItemId(BloodGem));
    }

    [Fact]
    public void RefiningInTheCrystalSceneStepsTheProgressOnForGoldUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = EquipJobsTests.InCity(run, 50);
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("HardeningTap"));
            game.Click("HardeningTap");
            game.Until(() => game.Label("Hardening/goldCost") == "20");
            game.Do("wait 1");
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step1") && game.Label("Hardening/goldCost") == "30");
            Assert.True(game.ShowsText("Enchant power +5"));
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step2") && game.Label("Hardening/goldCost") == "40");
            game.Click("HardeningBtn");
            game.Do("wait 3");
            Assert.False(game.Shows("Hardening/Step3"));
            game.Click("CrystalUI/BackBtn");
            game.Until(() => game.Level == "GameHall" && game.Label("m_MoneyWidget/Lbl_Gold") == "0");
        }
    }

    [Fact]
    public void BreakingDownACrystalAddsItsPowerAndDiamondsOpenTheCrystalBag()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { FireCrystal, 1, InventoryFormula.MakeSlot(CrystalBagUIController.UIBagEnum, 0) },
            new[] { CrackedCrystal, 1, InventoryFormula.MakeSlot(CrystalBagUIController.UIBagEnum, 1) }))
        {
            run.Server.State.NewRoleDiamond = 50;
            run.Run(typeof(EquipMoreJobsTests), nameof(BreakDownCrystal), run.ServerListUrl, run.Device, 50);
        }
    }

    static void BreakDownCrystal(string url, string device, int diamonds)
    {
        Player.EnterNewRole(url, device);
        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        List<string> shown = BagJobsTests.Shown();
        CrystalUI screen = Placeholder("CrystalUI").AddComponent<CrystalUI>();
        Player.Frames(1);
        Assert.Equal("0", screen.enchantPowerNum.text);
        CContainer bag = Client.Inventory.GetCrystalBag();
        BagJobsTests.TapTooltipButton(bag.LookItem(0), ItemOperCode.E_IOC_StoneDeCompose);
        Player.Pump(() => screen.enchantPowerNum.text == "25");
        Assert.Null(bag.LookItem(0));
        Assert.Equal(25, Singleton<Client>.Instance.enchantPower);
        BagJobsTests.TapTooltipButton(bag.LookItem(1), ItemOperCode.E_IOC_StoneDeCompose);
        Player.Pump(() => shown.Contains("It cannot be broken down."));
        Assert.NotNull(bag.LookItem(1));

        int size = bag.GetCapability();
        CrystalItemCell locked = Placeholder("CrystalBagUI").transform.Find("Cell").gameObject.AddComponent<CrystalItemCell>();
        locked.Clear();
        locked.SendMessage("OnClick", locked.gameObject);
        Confirm();
        Player.Pump(() => bag.GetCapability() == size + 1);
        Assert.Equal(diamonds - Singleton<CPlayerConfig>.Instance.GetInt("BagCost"), Client.ClientRole.coin);
    }

    [Fact]
    public void ASetTurnsOnWhenEnoughWornPiecesFitItAndOff()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { BagJobsTests.IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON) }))
        {
            run.Run(typeof(EquipMoreJobsTests), nameof(ChooseSet), run.ServerListUrl, run.Device);
        }
    }

    static void ChooseSet(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        EquipGroupParticleShowPage page = Placeholder("EquipGroupPage").AddComponent<EquipGroupParticleShowPage>();
        page.SetCellData(new EquipGroupData(CDataMgr.EquipGroup.GetData(1)));
        page.SendMessage("OnCheckBox", true);
        Player.Pump(() => Client.ClientRole.equipGroupId == 1);
        page.SetCellData(new EquipGroupData(CDataMgr.EquipGroup.GetData(2)));
        page.SendMessage("OnCheckBox", true);
        Player.Pump(() => shown.Contains("The set is not complete."));
        Assert.Equal(1, Client.ClientRole.equipGroupId);
        page.SetCellData(new EquipGroupData(CDataMgr.EquipGroup.GetData(1)));
        page.SendMessage("OnCheckBox", false);
        Player.Pump(() => Client.ClientRole.equipGroupId == -1);
    }
}
