using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The bag's jobs (E01 use, sell, discard, sort, more slots; E04 open a chest) through the
/// tooltip buttons and bag buttons the screens wire, the server stand-in's answers and the
/// client's inventory handlers.
/// </summary>
public class BagJobsTests
{
    public const int Potion = 10001;
    public const int OldKey = 10002;
    public const int IronSword = 30001;
    public const int SteelSword = 30002;
    public const int WeaponChest = 50001;

    /// <summary>
    /// A run whose new role starts with these items: { index, quantity } or { index, quantity,
    /// combined slot }.
    /// </summary>
    internal static GameRun RunWith(params int[][] items)
    {
        GameRun run = new GameRun();
        run.Server.State.NewRoleItems.AddRange(items);
        return run;
    }

    /// <summary>
    /// What the player sees in the chat's system lines and the centre tips, from now on.
    /// </summary>
    internal static List<string> Shown()
    {
        List<string> shown = new List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => shown.Add(text);
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => shown.Add(text);
        return shown;
    }

    /// <summary>
    /// A tap on a tooltip's button as ToolTipsCtrl sets it up for the item and the order.
    /// </summary>
    internal static void TapTooltipButton(CItemProto item, ItemOperCode order)
    {
        GameObject tips = new GameObject("ToolTips");
        GameObject button = new GameObject("Btn");
        button.transform.parent = tips.transform;
        button.AddComponent<UIImageButton>();
        button.AddComponent<ToolTipsBtnResp>().SetData(tips, item, (int)order);
        Player.Frames(1);
        UICamera.SimulateClick(button);
    }

    internal static CItem InBag(int bagSlot)
    {
        return Client.Inventory.GetMainBag().LookItem(bagSlot);
    }

    [Fact]
    public void SellingAStackFromItsTooltipGivesItsPriceInGold()
    {
        using (GameRun run = RunWith(new[] { Potion, 3 }))
        {
            run.Run(typeof(BagJobsTests), nameof(SellPotions), run.ServerListUrl, run.Device);
        }
    }

    static void SellPotions(string url, string device)
    {
        Player.EnterNewRole(url, device);
        CItem potions = InBag(0);
        Assert.Equal(3, potions.m_nQuantity);
        List<string> shown = Shown();
        TapTooltipButton(potions, ItemOperCode.E_IOC_Sale);
        Player.Pump(() => Client.ClientRole.money == 15);
        Assert.Null(InBag(0));
        Assert.Contains("Lost Healing Potion x3.", shown);
        Assert.Contains("Gold +15", shown);
    }

    [Fact]
    public void SortingTheBagMergesStacksAndLaysItemsInIndexOrder()
    {
        using (GameRun run = RunWith(new[] { OldKey, 1, 0 }, new[] { Potion, 3, 2 }, new[] { Potion, 5, 4 }))
        {
            run.Run(typeof(BagJobsTests), nameof(SortBag), run.ServerListUrl, run.Device);
        }
    }

    static void SortBag(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Assert.True(Client.Inventory.NeedRearrange(BagUIController.UIBagEnum));
        UICamera.SimulateClick(new GameObject("RearrangeBtn").AddComponent<BagRearrangeBtn>().gameObject);
        Player.Pump(() => !Client.Inventory.NeedRearrange(BagUIController.UIBagEnum));
        Assert.Equal(Potion, InBag(0).GetID());
        Assert.Equal(8, InBag(0).m_nQuantity);
        Assert.Equal(OldKey, InBag(1).GetID());
        Assert.Null(InBag(2));
    }

    [Fact]
    public void DiscardingFromTheTooltipDestroysTheStack()
    {
        using (GameRun run = RunWith(new[] { Potion, 2 }))
        {
            run.Run(typeof(BagJobsTests), nameof(DiscardPotions), run.ServerListUrl, run.Device);
        }
    }

    static void DiscardPotions(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = Shown();
        TapTooltipButton(InBag(0), ItemOperCode.E_IOC_Desert);
        Player.Pump(() => InBag(0) == null);
        Assert.Contains("Destroyed Healing Potion x2.", shown);
    }

    [Fact]
    public void WearingFromTheBagSwapsWithThePieceWornAndTakingOffPutsItBack()
    {
        using (GameRun run = RunWith(new[] { SteelSword, 1 }, new[] { IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON) }))
        {
            run.Run(typeof(BagJobsTests), nameof(WearAndTakeOff), run.ServerListUrl, run.Device);
        }
    }

    static void WearAndTakeOff(string url, string device)
    {
        Player.EnterNewRole(url, device);
        CContainer worn = Client.Inventory.GetEquipBag();
        Assert.Equal(IronSword, worn.LookItem(EquipSlot.WEAPON).GetID());
        TapTooltipButton(InBag(0), ItemOperCode.E_IOC_Equip);
        Player.Pump(() => worn.LookItem(EquipSlot.WEAPON).GetID() == SteelSword && InBag(0) != null);
        Assert.Equal(IronSword, InBag(0).GetID());
        TapTooltipButton(worn.LookItem(EquipSlot.WEAPON), ItemOperCode.E_IOC_UnEquip);
        Player.Pump(() => worn.LookItem(EquipSlot.WEAPON) == null);
        Assert.Equal(SteelSword, InBag(1).GetID());
    }

    [Fact]
    public void OpeningAChestGivesWhatItsTooltipShowsAndSaysSo()
    {
        using (GameRun run = RunWith(new[] { WeaponChest, 2 }))
        {
            run.Run(typeof(BagJobsTests), nameof(OpenChest), run.ServerListUrl, run.Device);
        }
    }

    static void OpenChest(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = Shown();
        TapTooltipButton(InBag(0), ItemOperCode.E_IOC_Open);
        Player.Pump(() => InBag(1) != null && InBag(0).m_nQuantity == 1);
        Assert.Equal(SteelSword, InBag(1).GetID());
        Player.Pump(() => shown.Exists(t => t.StartsWith("You opened it:")));
        Assert.Contains("Steel Sword", shown.Find(t => t.StartsWith("You opened it:")));
    }

    /// <summary>
    /// A bag cell's icons load through the bundle downloads, which the run lacks, so the cell's
    /// tap is left out: its confirm sends what is sent here.
    /// </summary>
    [Fact]
    public void EachBagOpeningCostsMoreDiamondsUntilTheyFallShort()
    {
        using (GameRun run = RunWith())
        {
            run.Server.State.NewRoleDiamond = 15;
            run.Run(typeof(BagJobsTests), nameof(OpenSlotsUntilShort), run.ServerListUrl, run.Device);
        }
    }

    static void OpenSlotsUntilShort(string url, string device)
    {
        Player.EnterNewRole(url, device);
        int size = Client.Inventory.GetMainBag().GetCapability();
        List<string> shown = Shown();
        Assert.Equal(10, ItemCell.CostNumber(Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_INVENTORY_BAG)));
        CClientSendMessage.SendIncreaseBag();
        Player.Pump(() => Client.Inventory.GetMainBag().GetCapability() == size + 1);
        Assert.Equal(5, Client.RedDiamond + Client.BlueDiamond);
        Assert.Equal(20, ItemCell.CostNumber(Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_INVENTORY_BAG)));
        CClientSendMessage.SendIncreaseBag();
        Player.Pump(() => shown.Contains("Not enough diamonds."));
        Assert.Equal(size + 1, Client.ClientRole.inventory_bag_size);
    }
}
