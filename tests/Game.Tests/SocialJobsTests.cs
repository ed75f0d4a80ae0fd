using System;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The social jobs (chat, friends, friend gifts) through the client's own screens, the network and
/// the server stand-in.
/// </summary>
public class SocialJobsTests
{
    /// <summary>
    /// Another player on the server, as its own client would have made it.
    /// </summary>
    static Role OtherPlayer(GameRun run, string name, int level)
    {
        Role role = run.Server.State.CreateRole(run.Server.State.CreateDeviceAccount(0), name, 2, 0, 1, new int[0]);
        role.Level = level;
        return role;
    }

    /// <summary>
    /// The cell prefab a table view makes its cells from: a blank one with the cell's script on it.
    /// </summary>
    static GameObject CellPrefab<T>(string path) where T : Component
    {
        GameObject prefab = (GameObject)Resources.Load(path);
        prefab.AddComponent<T>();
        return prefab;
    }

    [Fact]
    public void FriendApplicationPassedShowsTheFriendInTheFriendList()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            Action<long> bobApplies = roleId => Assert.Equal(0, run.Server.State.Apply(bob, roleId));
            run.Run(typeof(SocialJobsTests), nameof(FriendListBody), run.ServerListUrl, run.Device, bobApplies);
            Assert.Single(bob.FriendIds);
        }
    }

    static void FriendListBody(string url, string device, Action<long> bobApplies)
    {
        Player.EnterNewRole(url, device);
        bobApplies(Client.ClientRole.role_id);

        // The requests page lists the application in a cell of its table
        GameObject screen = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Friends"));
        FriendInviteUIController invite = screen.AddComponent<FriendInviteUIController>();
        invite.mTableViewCtrl.CellPrefab = CellPrefab<FriendInviteCell>("HeroFriends/FriendInviteCell");
        Player.Pump(() => invite.mTableViewCtrl.GetComponentsInChildren<FriendInviteCell>().Length == 1);
        FriendInviteCell request = invite.mTableViewCtrl.GetComponentsInChildren<FriendInviteCell>()[0];
        Assert.Equal("Bob", request.RoleName.text);

        request.SendMessage("OnReceiveBtn");
        Player.Pump(() => Client.FriendMgr.FriendApplyList.Count == 0);

        // The friends screen asks for the list as it opens, on its first page, which fills its cells
        GameObject screen2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Friends"));
        screen2.SetActive(false);
        GameObject page = screen2.transform.Find("MyFriends").gameObject;
        page.SetActive(false);
        MyFriendsUIController friends = page.AddComponent<MyFriendsUIController>();
        friends.mTableViewCtrl.CellPrefab = CellPrefab<FriendMainCell>("HeroFriends/FriendMainCell");
        FriendsMainUIController main = screen2.AddComponent<FriendsMainUIController>();
        main.UIPages = new GameObject[] { page };
        main.UIChangeTaps = new UIRadioButton[0];
        screen2.SetActive(true);
        Player.Pump(() => friends.mTableViewCtrl.GetComponentsInChildren<FriendMainCell>().Length == 1);
        FriendMainCell cell = friends.mTableViewCtrl.GetComponentsInChildren<FriendMainCell>()[0];
        Assert.Equal("Bob", cell.RoleName.text);
        Assert.Equal("12", cell.RoleLevel.text);
        Assert.Equal(1, friends.mTableViewCtrl.CellCount);
    }

    [Fact]
    public void RoomTalkButtonShoutsToTheWorldChatPreview()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(SocialJobsTests), nameof(WorldChatBody), run.ServerListUrl, run.Device);
        }
    }

    static void WorldChatBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        // The preview's button opens the main chat page
        GameObject hud = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ChatSimpleUI"));
        hud.SetActive(false);
        ChatSimpleUIController preview = hud.AddComponent<ChatSimpleUIController>();
        OpenMultiUI open = preview.mTweenScale.AddComponent<OpenMultiUI>();
        open.m_Reverses = new GameObject[] { new GameObject("ChatMainPage") };
        open.m_Actives = new GameObject[0];
        hud.SetActive(true);

        UITalkButton talk = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("TalkButton"))).AddComponent<UITalkButton>();
        talk.InitTalkInfo(1, 1, 7);
        talk.SendMessage("OnClick");
        Player.Pump(() => Client.Chats.Count > 0);

        string line = Client.ClientRole.name + ": Level 0 Newbie 1, room 7: come and join me!";
        Assert.Equal(line, ((ChatCellData)Client.Chats[0]).chat.send_role_name + ": " + ((ChatCellData)Client.Chats[0]).chat.message);
        Assert.Equal("[World]" + line, preview.ChatList[1].text);
    }

    [Fact]
    public void FoundPlayerTakesOneApplicationAndASecondGetsTheServersMessage()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            long me = (long)run.Run(typeof(SocialJobsTests), nameof(ApplyTwiceBody), run.ServerListUrl, run.Device);
            Assert.Equal(new long[] { me }, bob.ApplicantIds.ToArray());
        }
    }

    static long ApplyTwiceBody(string url, string device)
    {
        Player.EnterNewRole(url, device);
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => lines.Add(text);

        // The friends page's search finds Bob and shows him in the search cell
        MyFriendsUIController friends = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Friends"))).AddComponent<MyFriendsUIController>();
        Player.Frames(1);
        friends.SearchInputLbl.gameObject.AddComponent<UIInput>().text = "Bob";
        friends.SendMessage("OnSearchBtn");
        Player.Pump(() => friends.CellPanel.transform.parent.GetComponentsInChildren<FriendInfoBaseCell>().Length == 1);
        FriendInfoBaseCell found = friends.CellPanel.transform.parent.GetComponentsInChildren<FriendInfoBaseCell>()[0];
        Assert.Equal("Bob", found.RoleName.text);

        // The search cell's invite button, pressed twice
        FriendSearchCell invite = ((GameObject)UnityEngine.Object.Instantiate(CellPrefab<FriendSearchCell>("HeroFriends/SearchFriendCell"))).GetComponent<FriendSearchCell>();
        invite.SetCellData(found.mFriend);
        invite.SendMessage("OnInviteBtn");
        invite.SendMessage("OnInviteBtn");
        Player.Pump(() => lines.Contains("You have applied already."));
        return Client.ClientRole.role_id;
    }

    [Fact]
    public void AFriendsStaminaIsCollectedOnceAndStaminaIsSentBackOnce()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            run.Run(typeof(SocialJobsTests), nameof(FriendGiftsBody), run.ServerListUrl, run.Device, run.Server.State, bob);
            Assert.Equal(SocialArea.PresentWaiting, bob.FriendPresents[0].status);
        }
    }

    static void FriendGiftsBody(string url, string device, ServerState state, Role bob)
    {
        Player.EnterNewRole(url, device);
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => lines.Add(text);
        Role me = state.FindRoleById(Client.ClientRole.role_id);
        Assert.Equal(0, state.Apply(bob, me.RoleId));
        state.PassApplication(me, bob.RoleId, out bob);
        Assert.Equal(0, state.SendStamina(bob, me.RoleId));
        CClientSendMessage.SendGetFriendList();
        Player.Pump(() => Client.FriendMgr.Friends.Count == 1);

        // the gift page asks for the presents as it opens and shows a cell a friend
        FriendGiftUIController gifts = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Friends"))).AddComponent<FriendGiftUIController>();
        gifts.mTableViewCtrl.CellPrefab = CellPrefab<FriendGiftCell>("HeroFriends/FriendGiftCell");
        Player.Pump(() => gifts.mTableViewCtrl.GetComponentsInChildren<FriendGiftCell>().Length == 1);
        FriendGiftCell cell = gifts.mTableViewCtrl.GetComponentsInChildren<FriendGiftCell>()[0];
        UILabel collect = cell.GetGiftBtn.GetComponentInChildren<UILabel>();
        UILabel send = cell.SendGiftBtn.GetComponentInChildren<UILabel>();
        Assert.Equal("Collect", collect.text);
        Assert.Equal("Send", send.text);

        cell.SendMessage("OnGetGiftBtn");
        Player.Pump(() => collect.text == "Collected");
        cell.SendMessage("OnGetGiftBtn");
        Player.Pump(() => lines.Contains(CDataMgr.GetText(SocialArea.ErrorNoPresent)));

        cell.SendMessage("OnSendGiftBtn");
        Player.Pump(() => send.text == "Sent");
        cell.SendMessage("OnSendGiftBtn");
        Player.Pump(() => lines.Contains(CDataMgr.GetText(SocialArea.ErrorStaminaSent)));
    }

    [Fact]
    public void FlowersFromAFriendAreCollectedOnceAndTheRankPageKeepsTheBlockChoice()
    {
        using (GameRun run = new GameRun())
        {
            Role bob = OtherPlayer(run, "Bob", 12);
            run.Run(typeof(SocialJobsTests), nameof(FlowersBody), run.ServerListUrl, run.Device, run.Server.State, bob);
            Assert.Equal(3, run.Server.State.FindRoleById(bob.FlowerRecords[0].role_friend_id).Flowers);
        }
    }

    static void FlowersBody(string url, string device, ServerState state, Role bob)
    {
        Player.EnterNewRole(url, device);
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => lines.Add(text);
        state.GrantFlower(bob, state.FindRoleById(Client.ClientRole.role_id), 3);

        // the rank page asks for the records as it opens; a record's cell collects them
        FlowerRankController rank = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FlowerUI"))).AddComponent<FlowerRankController>();
        Player.Pump(() => Client.FriendMgr.FlowerMgr.FlowerList != null && Client.FriendMgr.FlowerMgr.FlowerList.Count == 1);
        FlowerMyMsgCell cell = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FlowerMyMsgCell"))).AddComponent<FlowerMyMsgCell>();
        cell.SetCellData(Client.FriendMgr.FlowerMgr.FlowerList[0]);
        Player.Frames(1);
        Assert.Equal("Bob gave you 3 flowers (0 exp)", cell.Lbl_Msg.text);
        Assert.Equal("Collect", cell.BtnLabel.text);
        cell.SendMessage("OnPressentBtn");
        Player.Pump(() => rank.Lbl_Totle.text == "Flowers: 3");
        Assert.Equal("Collected", cell.BtnLabel.text);
        cell.SetCellData(new S2CGrantFlowerItem { id = cell.CellData.id });
        cell.SendMessage("OnPressentBtn");
        Player.Pump(() => lines.Contains(CDataMgr.GetText(SocialArea.ErrorNoFlower)));

        rank.SendMessage("OnSel1Btn");
        Player.Pump(() => rank.SelOne.gameObject.activeSelf);
        Assert.False(rank.SelTwo.gameObject.activeSelf);
    }
}
