using System;
using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The city jobs (the hall, its HUD and the screens it opens) through the client's own controllers,
/// the network and the server stand-in. Other players are played in the server's state.
/// </summary>
public class CityJobsTests
{
    static Role OtherPlayer(GameRun run, string name, int level)
    {
        Role role = run.Server.State.CreateRole(run.Server.State.CreateDeviceAccount(0), name, 2, 0, 1, new int[0]);
        role.Level = level;
        return role;
    }

    [Fact]
    public void PlayersInTheCitySeeEachOtherEnterWalkAndHide()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            Action<int> bobEnters = city => run.Server.State.EnterCity(bob, city, null);
            Action<float> bobWalks = x => run.Server.State.CityWalk(bob, new PBVector3() { x = x });
            long me = (long)run.Run(typeof(CityJobsTests), nameof(CityWalkBody), run.ServerListUrl, run.Device, bob.RoleId, bobEnters, bobWalks);
            Assert.Equal(7f, run.Server.State.FindRoleById(me).CityPosition.x);
        }
    }

    static long CityWalkBody(string url, string device, long bob, Action<int> bobEnters, Action<float> bobWalks)
    {
        Player.EnterNewRole(url, device);
        CityControl city = Player.Panel<CityControl>("GameHall");
        Player.Frames(3);
        // the walkable range that the city's scene prefab, which no file holds, brings
        LevelMgr.gMoveRange = new GameObject("Near").AddComponent<MoveRange>();
        bobEnters(Client.CurrentMapID);
        Player.Pump(() => city.GetGameObject(bob) != null);
        bobWalks(3);
        Player.Pump(() => Client.GetPlayer(bob).cityPosition.x == 3);
        CClientSendMessage.SendCityWalk(Client.ClientRole.role_id, Vector3.zero, Vector3.right, 1, 0, new Vector3(7, 0, 0));

        // the options' hide-players box hides Bob, and unticked brings him back where he walked to
        OptionsControler options = Player.Panel<OptionsControler>("Prefab/UI/OptionsUI");
        options.SendMessage("OnCheckHidePlayers", true);
        Player.Pump(() => Client.HideNetPlayer == 1 && city.GetGameObject(bob) == null);
        options.SendMessage("OnCheckHidePlayers", false);
        Player.Pump(() => city.GetGameObject(bob) != null);
        Assert.Equal(3f, Client.GetPlayer(bob).cityPosition.x);
        Assert.Equal("Bob", Client.GetPlayer(bob).name);
        return Client.ClientRole.role_id;
    }

    [Fact]
    public void TheSmallMenusDetailButtonShowsAnotherPlayersNameAndLevel()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            run.Run(typeof(CityJobsTests), nameof(PlayerInfoBody), run.ServerListUrl, run.Device, bob.RoleId);
        }
    }

    static void PlayerInfoBody(string url, string device, long bob)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        SmallMenuControler menu = Player.Panel<SmallMenuControler>("SmallMenu");
        menu.OnGetPlayerID(1);
        menu.SendMessage("ShowPlayerDetail");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(SocialArea.ErrorNoSuchRole)));

        menu.OnGetPlayerID(bob);
        menu.SendMessage("ShowPlayerDetail");
        Player.Pump(() => menu == null);
        GameObject screen = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PlayerEquipUI"));
        screen.SetActive(false);
        PlayerEquipController equip = screen.AddComponent<PlayerEquipController>();
        // the cells of the worn items need the equipment's rating tables, which the run has not
        equip.EquipItemCells = new EquipBaseItemCell[0];
        screen.SetActive(true);
        Player.Frames(1);
        Assert.Equal("Bob", equip.PlayerNameLbl.text);
        Assert.Equal("Lv12", equip.PlayerLevelLbl.text);
    }

    [Fact]
    public void TheLevelBoardRanksThePlayersAndOneWhoHidesHimselfLeavesIt()
    {
        using (GameRun run = new GameRun())
        {
            OtherPlayer(run, "Bob", 12);
            OtherPlayer(run, "Ann", 5);
            run.Run(typeof(CityJobsTests), nameof(RankBody), run.ServerListUrl, run.Device);
        }
    }

    static void RankBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        GameObject screen = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PveRankUI"));
        screen.SetActive(false);
        PveRankController rank = screen.AddComponent<PveRankController>();
        rank.Check = new PveRankCheckBox[] { Player.Panel<PveRankCheckBox>("CheckOn"), Player.Panel<PveRankCheckBox>("CheckOff") };
        rank.ItemPrefab = (GameObject)Resources.Load("PveRankItem");
        // the bottom label sits on its button, which the screen shows and hides
        rank.RankBottomBtnLabel.transform.parent = new GameObject("BottomBtn").transform;
        screen.SetActive(true);
        rank.SendMessage("OnLeverBtn");
        Player.Pump(() => Rows(rank).Length == 3);
        Assert.Equal(new[] { "Bob", "Ann", Client.ClientRole.name }, Array.ConvertAll(Rows(rank), r => r.NameLable.text));
        Assert.Equal("12", Rows(rank)[0].ValueLabe1.text);
        Assert.Equal(CDataMgr.GetText(7029) + ": [fff8e7]3[-]", rank.RankBottomRoleIdxLabel.text);
        Assert.True(rank.Check[1].gameObject.activeSelf);

        // the "off" box hides the player from the board: opened again, the board goes without him
        rank.SendMessage("OnCheckBtnOff");
        Player.Pump(() => Singleton<Client>.Instance.m_PveRankState % 2 == 0);
        screen.SetActive(false);
        screen.SetActive(true);
        rank.SendMessage("OnLeverBtn");
        Player.Pump(() => rank.RankBottomRoleIdxLabel.text.Contains(CDataMgr.GetText(7030)));
        Assert.Equal(2, Rows(rank).Length);
    }

    /// <summary>
    /// The rows the board shows, made from its row prefab.
    /// </summary>
    static PveRankItemInfo[] Rows(PveRankController rank)
    {
        return Array.FindAll(rank.ItemParent.GetComponentsInChildren<PveRankItemInfo>(), r => r.gameObject.activeSelf && r.name.StartsWith("PveRankItem"));
    }

    [Fact]
    public void TheHudShowsTheStaminaAndItsBuyButtonRefusesAtVipZero()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(CityJobsTests), nameof(StaminaBody), run.ServerListUrl, run.Device);
        }
    }

    static void StaminaBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Player.Panel<UIRoot>("UI Root");
        RoleInfoHall hud = Player.Panel<RoleInfoHall>("RoleInfo_TopLeft");
        Assert.Equal("100/200", hud.m_LabelStamina.text);

        // the shipped VIP table gives VIP 0 no purchases a day
        hud.OnBuyStaminaClick();
        Player.Frames(1);
        UIMessageBoxController box = UnityEngine.Object.FindObjectOfType<UIMessageBoxController>();
        Assert.Equal(CDataMgr.GetText(EClientText.E_CT_49), box.m_LabelMessage.text);
    }
}
