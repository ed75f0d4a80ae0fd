using System;
using GameServer;
using net_protocol;
using UnityEngine;
using WebServices;
using Xunit;

/// <summary>
/// The social jobs (chat, friends, friend gifts) through the client's own screens, the network and
/// the server stand-in.
/// </summary>
public class SocialJobsTests
{
    /// <summary>
    /// The player's role on the server, by the name the hall shows.
    /// </summary>
    static Role Me(HostRun run, HostGame game)
    {
        return run.Server.State.FindRoleByName(game.Label("role_name_lbl").Replace("[fff8e7]", "").Replace(" [-]", ""));
    }

    [Fact]
    public void APlayerFindsAnotherByNameAppliesTakesARequestAndRemovesTheFriend()
    {
        using (HostRun run = new HostRun("--other-roles", "1"))
        {
            Role bob = OtherRole(run, "Bob");
            Role cara = OtherRole(run, "Cara");
            HostGame game = run.InCity();
            Assert.Equal(0, run.Server.State.Apply(cara, Me(run, game).RoleId));
            game.Click("FriendBtn");
            game.Until(() => game.Shows("Friends/MyFriends/SearchBtn"));
            game.Type("MyFriends/Search", "Bob");
            game.Click("MyFriends/SearchBtn");
            game.Until(() => game.Label("SearchFriendCell/RoleName") == "Bob");
            game.Click("SearchFriendCell/InviteBtn");
            game.Until(() => bob.ApplicantIds.Count == 1);
            game.Click("SearchFriendCell/InviteBtn");
            game.Until(() => game.Do("dump").Contains(HostRun.Text(SocialArea.ErrorAlreadyApplied)));

            // Cara asked before: the requests tab takes her, and she is a friend until removed
            game.Click("RequestsTab");
            game.Until(() => game.Label("RequestCell/RoleName") == "Cara");
            game.Click("RequestCell/ReceiveBtn");
            game.Until(() => cara.FriendIds.Count == 1 && !game.Shows("Friends/InviteCount"));
            game.Click("MyFriendsTab");
            game.Until(() => game.Label("FriendMainCell/RoleName") == "Cara");
            game.Click("FriendMainCell");
            game.Until(() => game.Label("PlayerEquipUI/Name") == "Cara");
            game.Click("RemoveTab");
            game.Until(() => game.Label("DeleteCell/RoleName") == "Cara");
            game.Click("DeleteCell/DeleteBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => cara.FriendIds.Count == 0 && !game.Shows("DeleteCell"));

            // a role of the server's own (--other-roles) takes an application at once and sends the new friend stamina
            Role other = run.Server.State.ArenaRanking[0];
            game.Click("MyFriendsTab");
            game.Type("MyFriends/Search", other.Name);
            game.Click("MyFriends/SearchBtn");
            game.Until(() => game.Label("SearchFriendCell/RoleName") == other.Name);
            game.Click("SearchFriendCell/InviteBtn");
            game.Until(() => game.Label("FriendMainCell/RoleName") == other.Name);
            Assert.Equal(other.RoleId, Assert.Single(Me(run, game).FriendPresents).fromRoleId);
        }
    }

    /// <summary>
    /// Another player on the server, as its own client would have made it.
    /// </summary>
    static Role OtherRole(HostRun run, string name)
    {
        Role role = run.Server.State.CreateRole(run.Server.State.CreateDeviceAccount(0), name, 2, 0, 1, new int[0]);
        role.Level = 12;
        return role;
    }

    [Fact]
    public void ARoomsShoutButtonCallsTheWorldChatToTheRoom()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Role me = Me(run, game);
            game.Click("ActiveBtn");
            game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_14/mTitle") == "Castle Siege");
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_14");
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Level == "PVEMore" && game.Shows("Hall/CreateBtn"));
            game.Click("Hall/CreateBtn");
            game.Until(() => game.Shows("SceneChooseUI/Cells/Cell0"));
            game.Click("SceneChooseUI/Cells/Cell0");
            game.Click("SceneChooseUI/EnterBtn");
            game.Until(() => game.Label("Room/Seat0/UIName") == me.Name && game.Shows("Room/BeginButton"));
            // the master's shout button calls the world chat to the room; the hall's preview shows the line
            string before = DateTime.UtcNow.AddHours(8).ToString("HH:mm");
            game.Click("Room/TalkButton");
            game.Until(() => game.Label("Room/TalkButton") == "9");
            System.Collections.ArrayList chats = (System.Collections.ArrayList)game.GameType("Client").GetProperty("Chats").GetValue(null);
            game.Until(() => chats.Count > 0);
            string after = DateTime.UtcNow.AddHours(8).ToString("HH:mm");
            // the line's stamp (hh:mm:ss) is China time (UTC+8), the game's time, whatever the device's zone
            string stamp = ((dynamic)chats[chats.Count - 1]).time.Substring(0, 5);
            Assert.Contains(stamp, new[] { before, after });
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Shows("Hall/CreateBtn"));
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Level == "GameHall" && game.Do("dump").Contains("\"[World]" + me.Name + ": Level 1 Castle Gate, room 1: come and join me!\""), 30f);
        }
    }

    [Fact]
    public void AFriendsStaminaIsCollectedAndStaminaIsSentBack()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            Role bob = OtherRole(run, "Bob");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            Assert.Equal(0, run.Server.State.Apply(bob, me.RoleId));
            run.Server.State.PassApplication(me, bob.RoleId, out bob);
            Assert.Equal(0, run.Server.State.SendStamina(bob, me.RoleId));
            game.Click("FriendBtn");
            game.Until(() => game.Label("FriendMainCell/RoleName") == "Bob");
            game.Click("Tabs/GiftTab");
            game.Until(() => game.Label("GiftCell/RoleName") == "Bob" && game.Label("GetGiftBtn/Label") == "Collect" && game.Label("SendGiftBtn/Label") == "Send");

            game.Click("GiftCell/GetGiftBtn");
            game.Until(() => game.Label("GetGiftBtn/Label") == "Collected" && game.Label("m_LabelStamina") == 100 + SocialArea.PresentStaminaValue + "/200");
            game.Click("GiftCell/SendGiftBtn");
            game.Until(() => game.Label("SendGiftBtn/Label") == "Sent");
            Assert.Equal(SocialArea.PresentWaiting, bob.FriendPresents[0].status);
            Assert.Equal(new long[] { bob.RoleId }, me.StaminaSentTo.ToArray());
            // the present page: a present shop's rose bought for Bob (the first friend, chosen)
            game.Click("Tabs/PresentTab");
            game.Click("Gift0/Item");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => game.ShowsText(HostRun.Text(7325)) && bob.Items.Exists(i => i.item_data.item_index == 20001) && me.Diamond == 0);
        }
    }

    [Fact]
    public void AVipCollectsAllGiftsAndSendsAllStaminaAtOnce()
    {
        using (HostRun run = new HostRun("--new-role-vip", "4"))
        {
            Role bob = OtherRole(run, "Bob");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            Assert.Equal(0, run.Server.State.Apply(bob, me.RoleId));
            run.Server.State.PassApplication(me, bob.RoleId, out bob);
            Assert.Equal(0, run.Server.State.SendStamina(bob, me.RoleId));
            game.Click("FriendBtn");
            game.Until(() => game.Label("FriendMainCell/RoleName") == "Bob");
            game.Click("Tabs/GiftTab");
            game.Until(() => game.Label("GetGiftBtn/Label") == "Collect");
            game.Click("FriendGift/OneKeyBtns/GetAllBtn");
            game.Until(() => game.ShowsText(HostRun.Text(41508)) && game.Label("GetGiftBtn/Label") == "Collected" && game.Label("m_LabelStamina") == 100 + SocialArea.PresentStaminaValue + "/200");
            game.Click("FriendGift/OneKeyBtns/GiveAllBtn");
            game.Until(() => game.ShowsText(HostRun.Text(41507)) && game.Label("SendGiftBtn/Label") == "Sent");
            Assert.Equal(new long[] { bob.RoleId }, me.StaminaSentTo.ToArray());
        }
    }

    [Fact]
    public void AFriendsCellGivesHimARoseFromTheBag()
    {
        using (HostRun run = new HostRun("--new-role-items", "20001:1"))
        {
            Role bob = OtherRole(run, "Bob");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            Assert.Equal(0, run.Server.State.Apply(bob, me.RoleId));
            run.Server.State.PassApplication(me, bob.RoleId, out bob);
            game.Click("FriendBtn");
            game.Until(() => game.Label("FriendMainCell/RoleName") == "Bob");
            game.Click("FriendMainCell/FlowerBtn");
            game.Until(() => game.Shows("FlowerUI/Cells/FlowerCell"));
            game.Click("FlowerCell#0");
            game.Until(() => game.ShowsText("Give Bob 1 flowers (10 exp)?"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => bob.FlowerRecords.Count == 1 && !game.Shows("FlowerUI/Cells"));
            Assert.Equal(1, bob.FlowerRecords[0].flower_count);
            // the giver gains the box's exp (FlowerExp Escort_1_1 of level 1)
            Assert.Equal(10, me.Exp);
            // opened again, the panel holds a cell a FlowerExpend row, as before
            game.Click("FriendMainCell/FlowerBtn");
            game.Until(() => game.Shows("FlowerUI/Cells/FlowerCell#1"));
            game.Do("wait 1");
            Assert.False(game.Shows("FlowerUI/Cells/FlowerCell#2"));
        }
    }

    [Fact]
    public void AGangMembersMenuGivesHimARoseFromTheBag()
    {
        using (HostRun run = new HostRun("--new-role-items", "20001:1"))
        {
            // Bob plays on a device of his own: an online member of the player's gang
            using HostGame bobs = new HostGame(run.Checkout, HostRun.NewDevice());
            bobs.LogIn();
            bobs.CreateRole(2);
            bobs.Until(() => bobs.Level == "GameHall" && bobs.Shows("role_name_lbl"), 40f);
            Role bob = Me(run, bobs);
            HostGame game = run.InCity();
            run.Server.State.GangJoin(run.Server.State.CreateGang(Me(run, game), "Lions"), bob);
            game.Click("GangBtn");
            game.Until(() => game.Shows("Members/MemberCell#1"), 30f);
            game.Click("Members/MemberCell#1");
            game.Until(() => game.Shows("MemberMenu/FlowerItem"));
            game.Click("MemberMenu/FlowerItem");
            game.Until(() => game.Shows("FlowerUI/Cells/FlowerCell"));
            game.Click("FlowerCell#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => bob.FlowerRecords.Count == 1);
        }
    }

    [Fact]
    public void WithoutFlowersTheGiftIsRefusedBeforeItIsSent()
    {
        using (HostRun run = new HostRun())
        {
            Role bob = OtherRole(run, "Bob");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            Assert.Equal(0, run.Server.State.Apply(bob, me.RoleId));
            run.Server.State.PassApplication(me, bob.RoleId, out bob);
            game.Click("FriendBtn");
            game.Until(() => game.Label("FriendMainCell/RoleName") == "Bob");
            game.Click("FriendMainCell/FlowerBtn");
            game.Until(() => game.Shows("FlowerUI/Cells/FlowerCell"));
            game.Click("FlowerCell#0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Do("dump").Contains(HostRun.Text(7336)));
            Assert.Empty(bob.FlowerRecords);
        }
    }

    [Fact]
    public void TheFriendsFlowerTabCollectsAFriendsFlowersAndTheirExpOnceAndKeepsTheBlockChoice()
    {
        using (HostRun run = new HostRun())
        {
            Role bob = OtherRole(run, "Bob");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            // the second FlowerExpend row: 9 flowers, the receiver's exp FlowerExp Escort_2_2 of level 1
            run.Server.State.GrantFlower(bob, me, 9, 2);
            me.FlowerTimes[me.FlowerRecords[0].id] -= 7200;
            game.Click("FriendBtn");
            game.Until(() => game.Shows("Friends/Tabs/FlowerTab"));
            game.Click("Tabs/FlowerTab");
            game.Until(() => game.Label("FlowerMyMsgCell/Msg") == "Bob gave you 9 flowers (50 exp)" && game.Label("PresentBtn/Label") == "Collect"
                && game.Label("FlowerMyMsgCell/Time") == "2 hours ago");
            game.Click("FlowerMyMsgCell/PresentBtn");
            game.Until(() => game.Label("FlowerRank/Totle") == "Flowers: 9" && game.Label("PresentBtn/Label") == "Collected");
            Assert.Equal(9, me.Flowers);
            game.Click("FlowerRank/ObtainBtn");
            game.Until(() => me.Exp == 50);
            game.Click("FlowerRank/ObtainBtn");
            game.Click("FlowerRank/Sel1Btn");
            game.Until(() => game.Shows("Sel1Btn/SelOne") && !game.Shows("Sel2Btn/SelTwo"));
            Assert.Equal(1, me.FlowerForbid);
            Assert.Equal(50, me.Exp);
        }
    }

    [Fact]
    public void AFlowerGivenBeforeIsGivenAgainOnlyToAFriendWhoIsOnline()
    {
        using (HostRun run = new HostRun())
        {
            // Bob plays on a device of his own and stays in the city; Cara is not online
            using HostGame bobs = new HostGame(run.Checkout, HostRun.NewDevice());
            bobs.LogIn();
            bobs.CreateRole(2);
            bobs.Until(() => bobs.Level == "GameHall" && bobs.Shows("role_name_lbl"), 40f);
            Role bob = Me(run, bobs);
            Role cara = OtherRole(run, "Cara");
            HostGame game = run.InCity();
            Role me = Me(run, game);
            foreach (Role friend in new[] { cara, bob })
            {
                Assert.Equal(0, run.Server.State.Apply(friend, me.RoleId));
                Role passed;
                run.Server.State.PassApplication(me, friend.RoleId, out passed);
                run.Server.State.GrantFlower(me, friend, 1);
            }
            game.Click("FriendBtn");
            game.Until(() => game.Shows("Friends/Tabs/FlowerTab") && game.Shows("FriendMainCell/FlowerBtn"));
            // a friend given flowers: his cell's flower button takes no tap (the FlowerUI stays shut, below)
            game.Click("FriendMainCell/FlowerBtn");
            game.Click("Tabs/FlowerTab");
            game.Until(() => game.Label("FlowerMyMsgCell/Msg") == "You gave Cara 1 flowers (0 exp)" && game.Label("PresentBtn/Label") == "Give again");
            game.Click("FlowerMyMsgCell/PresentBtn#0");
            game.Until(() => game.Do("dump").Contains(HostRun.Text(SocialArea.ErrorNotOnline)));
            Assert.False(game.Shows("FlowerUI/Cells"));
            game.Click("FlowerMyMsgCell/PresentBtn#1");
            game.Until(() => game.Shows("FlowerUI/Cells/FlowerCell"));
        }
    }

    /// <summary>
    /// The GM web service's stand-in on a free port, the run's gameDefine.txt pointing at it.
    /// </summary>
    static GmQuestionService GmWeb(HostRun run)
    {
        string define = System.IO.Path.Combine(run.Checkout, "assets", "StreamingAssets", "gameDefine.txt");
        for (int tries = 1; ; tries++)
        {
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/gm";
            free.Stop();
            System.IO.File.WriteAllText(define, System.IO.File.ReadAllText(define).Replace("http://127.0.0.1:18083/gm", url));
            GmQuestionService gm = new GmQuestionService();
            try
            {
                gm.Start(url);
                return gm;
            }
            catch (System.Net.HttpListenerException) when (tries < 5)
            {
                System.IO.File.WriteAllText(define, System.IO.File.ReadAllText(define).Replace(url, "http://127.0.0.1:18083/gm"));
            }
        }
    }

    /// <summary>
    /// The invite-code web service's stand-in on a free port, the run's gameDefine.txt pointing at it.
    /// </summary>
    static InviteCodeService InviteWeb(HostRun run)
    {
        string define = System.IO.Path.Combine(run.Checkout, "assets", "StreamingAssets", "gameDefine.txt");
        System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/invite/";
        free.Stop();
        System.IO.File.WriteAllText(define, System.IO.File.ReadAllText(define).Replace("http://127.0.0.1:18083/invite/", url));
        InviteCodeService invite = new InviteCodeService();
        invite.Start(url + "query");
        return invite;
    }

    [Fact]
    public void TheInvitePageMakesTheRolesCodeAndTakesAFriendsCodeOnce()
    {
        using (HostRun run = new HostRun())
        {
            InviteCodeService invite = InviteWeb(run);
            try
            {
                InviteCodeService.Code friends;
                lock (invite.Codes)
                {
                    friends = invite.Generate("a friend's account");
                }
                HostGame game = run.InCity();
                game.Click("FriendBtn");
                game.Until(() => game.Shows("Friends/Tabs/ShareTab"));
                game.Click("Tabs/ShareTab");
                game.Until(() => game.Label("FriendInviteAwardCell/FinishFlag") == "[909090]in progress[-]");
                Assert.Equal("", game.Label("FriendShare/MyCode"));
                // the share wants a code first; the detail and gift buttons show the invite's rules and gift
                game.Click("FriendShare/ShareBtn");
                game.Until(() => game.ShowsText(HostRun.Text(200060)));
                game.Click("FriendShare/DetailBtn");
                game.Until(() => game.ShowsText(HostRun.Text(30197)) && game.ShowsText(HostRun.Text(90001)));
                game.Click("FriendShare/GiftBtn");
                game.Until(() => game.Do("dump").Contains(HostRun.Text(90000)));
                game.Click("FriendShare/GenerateBtn");
                game.Until(() => invite.Codes.Count == 2 && game.Label("FriendShare/MyCode").Length == 8);

                game.Type("FriendShare/Input", "NOSUCHCODE");
                game.Click("FriendShare/AwardBtn");
                game.Until(() => game.ShowsText(HostRun.Text(-203010)));
                game.Type("FriendShare/Input", game.Label("FriendShare/MyCode"));
                game.Click("FriendShare/AwardBtn");
                game.Until(() => game.ShowsText(HostRun.Text(-203011)));
                game.Type("FriendShare/Input", friends.Text);
                game.Click("FriendShare/AwardBtn");
                game.Until(() => game.ShowsText(HostRun.Text(-203015)) && friends.UsedBy.Count == 1);
                game.Click("FriendShare/AwardBtn");
                game.Until(() => game.ShowsText(HostRun.Text(-203012)));
            }
            finally
            {
                invite.Stop();
            }
        }
    }

    [Fact]
    public void TheGmsCallOpensCustomerServiceWhereAQuestionIsSentAndListed()
    {
        using (HostRun run = new HostRun("--gm-pop-ui", "1"))
        {
            GmQuestionService gm = GmWeb(run);
            try
            {
                HostGame game = run.InCity();
                game.Until(() => game.Shows("GameHallUI/PopGmBtn"));
                game.Click("GameHallUI/PopGmBtn");
                game.Until(() => game.Shows("GMrelationUI/Pages/Ask/SendBtn"));
                game.Click("Ask/Type3");
                game.Type("Ask/Title", "Lost my sword");
                game.Type("Ask/Content", "It was gone after the battle");
                game.Click("Ask/SendBtn");
                game.Until(() => game.ShowsText(HostRun.Text(7243)) && gm.Questions.Count == 1);
                game.Click("ListTab");
                game.Until(() => game.Label("QuestCell/Title") == "Lost my sword" && game.Label("QuestCell/Type") == HostRun.Text(7236)
                    && game.Label("QuestCell/Answer") == HostRun.Text(7252));
            }
            finally
            {
                gm.Stop();
            }
        }
    }

    [Fact]
    public void TheGmsMailShowsFromTheChatPreviewsMailButtonAndCloses()
    {
        using (HostRun run = new HostRun("--gm-pop-ui", "36:Your lost sword is back in your bag"))
        {
            HostGame game = run.InCity();
            game.Until(() => game.Shows("ChatSimple/GMChatBtn"));
            game.Click("ChatSimple/GMChatBtn");
            game.Until(() => game.Label("GMMail/Content") == "Your lost sword is back in your bag");
            game.Click("GMMail/NextBtn");
            game.Until(() => !game.Shows("GMMail") && !game.Shows("ChatSimple/GMChatBtn"));
        }
    }
}
