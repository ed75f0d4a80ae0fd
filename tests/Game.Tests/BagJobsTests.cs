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
}
