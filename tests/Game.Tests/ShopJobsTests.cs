using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop jobs (M01 NPC shop, M07 VIP, M05 charge, ...) through the screens' handlers, the
/// server stand-in's answers and the client's handlers.
/// </summary>
public class ShopJobsTests
{
    static GameObject Screen(string name)
    {
        GameObject screen = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/" + name) as GameObject);
        screen.name = name;
        return screen;
    }

    [Fact]
    public void TheDiamondShopListsWhatTheRoleMayBuyAndSellsItForDiamonds()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 25;
            run.Run(typeof(ShopJobsTests), nameof(BuyInDiamondShop), run.ServerListUrl, run.Device);
        }
    }

    static void BuyInDiamondShop(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        ShopUI shop = Screen("ShopUI").AddComponent<ShopUI>();
        Player.Frames(1);
        Client.DoOpenShop((int)ShopTypes.ST_Diamond);
        ShopItemCell[] cells = shop.GetComponentsInChildren<ShopItemCell>(true);
        Assert.Single(cells);
        Assert.Contains("Healing Potion", cells[0].m_ItemName.text);
        Assert.Equal("10", cells[0].m_ItemExpend.text);

        ShopItemToolTips tips = Screen("ShopItemToolTips").AddComponent<ShopItemToolTips>();
        CItem potion = new CItem();
        potion.Init(BagJobsTests.Potion, 0, 0, string.Empty);
        tips.setItemData(potion, 10);
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => BagJobsTests.InBag(0) != null && Client.ClientRole.coin == 15);
        Assert.Equal(1, BagJobsTests.InBag(0).m_nQuantity);

        tips.SendMessage("OnBuyItem");
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
        Assert.Equal(2, BagJobsTests.InBag(0).m_nQuantity);
        Assert.Equal(5, Client.ClientRole.coin);

        CItem key = new CItem();
        key.Init(BagJobsTests.OldKey, 0, 0, string.Empty);
        tips.setItemData(key, 50);
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ShopArea.ErrorNotForSale)));
    }
}
