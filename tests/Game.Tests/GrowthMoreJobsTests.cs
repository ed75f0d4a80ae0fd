using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// More growth jobs (G: magic ring, ...) through their screens' handlers, the server stand-in's
/// answers and the client's handlers.
/// </summary>
public class GrowthMoreJobsTests
{
    public const int RingEssence = 60401;

    static GameObject Page(string prefab)
    {
        GameObject page = (GameObject)Object.Instantiate(Resources.Load(prefab) as GameObject);
        page.SetActive(false);
        if (UIRoot.mSelf == null)
        {
            ((GameObject)Object.Instantiate(Resources.Load("UI Root") as GameObject)).AddComponent<UIRoot>();
        }
        page.transform.parent = UIRoot.mSelf.transform;
        return page;
    }

    static T[] Children<T>(GameObject page, string name, int count) where T : Component
    {
        T[] children = new T[count];
        for (int i = 0; i < count; i++)
        {
            children[i] = page.transform.Find(name + i).gameObject.GetComponent<T>();
        }
        return children;
    }

    [Fact]
    public void RubiesBreakIntoEssenceThatRaisesARingElementUntilItRunsShort()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { GrowthJobsTests.Ruby, 4, InventoryFormula.MakeSlot((int)CContainer.Index.GEM, 0) }))
        {
            run.Run(typeof(GrowthMoreJobsTests), nameof(BreakAndUpgrade), run.ServerListUrl, run.Device);
        }
    }

    static void BreakAndUpgrade(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        CClientSendMessage.SendEnterMagicRingPanel();
        Player.Pump(() => Client.MagicRingMgr.ring_list.Count > 0);

        GameObject breakPage = Page("Prefab/UI/MagicRing/DiamondBreakUI");
        DiamondBreakFunctionUIController breaker = breakPage.AddComponent<DiamondBreakFunctionUIController>();
        breaker.GetItemCells = new List<EquipBaseItemCell>(Children<EquipBaseItemCell>(breakPage, "Get", 3));
        breakPage.SetActive(true);
        Client.DoPutDistillGem(Client.Inventory.GetGemBag().LookItem(0));
        breaker.SendMessage("OnChangeBtn");
        Player.Pump(() => Client.Inventory.CountInBagItem(RingEssence) == 8);
        Assert.Null(Client.Inventory.GetGemBag().LookItem(0));
        Assert.Contains("The gem broke into 8 ring essence.", shown);

        GameObject ringPage = Page("Prefab/UI/MagicRing/MagicRingUI");
        RotateAnimateController ring = ringPage.AddComponent<RotateAnimateController>();
        ring.mRingSlotGo = System.Array.ConvertAll(Children<Transform>(ringPage, "Slot", 3), t => t.gameObject);
        ring.mChildEdgePos = Children<Transform>(ringPage, "Edge", 3);
        ring.nameInfo = Children<UILabel>(ringPage, "Name", 3);
        ring.gradeInfo = Children<UILabel>(ringPage, "Grade", 3);
        ring.effectInfo = Children<UILabel>(ringPage, "Effect", 3);
        ring.btnBoxCollider = new BoxCollider[0];
        ring.moneyBtnList = new UIRadioButton[0];
        ringPage.SetActive(true);
        Assert.Equal("Lv.1", ring.gradeInfo[0].text);

        ring.SendMessage("OnEiteUpBtnClicked");
        Player.Pump(() => ring.progressBarLbl.text == "4/8");
        ring.SendMessage("OnEiteUpBtnClicked");
        Player.Pump(() => ring.gradeInfo[0].text == "Lv.2");
        Assert.Equal(0, Client.Inventory.CountInBagItem(RingEssence));

        ring.SendMessage("OnEiteUpBtnClicked");
        Player.Pump(() => shown.Contains("Not enough ring essence."));
        Assert.Equal("Lv.2", ring.gradeInfo[0].text);
    }

    [Fact]
    public void ThreeRubiesInThePandoraBoxSmeltIntoAFineRubyAndTwoAreRefused()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { GrowthJobsTests.Ruby, 2, InventoryFormula.MakeSlot((int)CContainer.Index.GEM, 0) },
            new[] { GrowthJobsTests.Ruby, 1, InventoryFormula.MakeSlot((int)CContainer.Index.GEM, 1) }))
        {
            run.Run(typeof(GrowthMoreJobsTests), nameof(Smelt), run.ServerListUrl, run.Device);
        }
    }

    static void Smelt(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        GameObject page = Page("Prefab/UI/MagicBox/MagicBoxUI");
        MagicBoxUIController box = page.AddComponent<MagicBoxUIController>();
        box.Items = System.Array.ConvertAll(Children<Transform>(page, "Item", 3), t => t.gameObject);
        page.SetActive(true);
        Player.Pump(() => Client.MagicBoxManager.MagicData.Count == 3);

        CClientSendMessage.SendMagicBoxDragItem(Client.Inventory.GetGemBag().LookItem(0).m_lItemID);
        Player.Pump(() => box.Items[0].GetComponent<MagicBoxItemCell>().GetItemProto() != null);
        box.SendMessage("OnComposeBtn");
        Player.Pump(() => shown.Contains("Not enough in the box to smelt."));

        CClientSendMessage.SendMagicBoxDragItem(Client.Inventory.GetGemBag().LookItem(1).m_lItemID);
        Player.Pump(() => box.Items[1].GetComponent<MagicBoxItemCell>().GetItemProto() != null);
        Assert.True(Client.MagicBoxManager.bShowTips);
        box.SendMessage("OnComposeBtn");
        Player.Frames(1);
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
        Player.Pump(() => box.ComposeItem.GetComponent<MagicBoxItemCell>().GetItemProto() != null);
        Assert.Equal(GrowthJobsTests.FineRuby, box.ComposeItem.GetComponent<MagicBoxItemCell>().GetItemProto().GetID());
        Assert.Null(box.Items[0].GetComponent<MagicBoxItemCell>().GetItemProto());
        Assert.Equal(0, Client.Inventory.GetGemBag().GetItemCountByItemId(GrowthJobsTests.Ruby));
    }

    [Fact]
    public void ASummonAtTheFirstAngelPaysItsGoldForAGodPowerUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleMoney = 1500;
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
