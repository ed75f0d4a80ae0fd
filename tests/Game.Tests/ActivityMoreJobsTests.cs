using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The dice board (L05) and the award guide's badges (L14) through their screens' controllers, the
/// network and the server stand-in.
/// </summary>
public class ActivityMoreJobsTests
{
    [Fact]
    public void TheDiceMoveTheBoatToASquareThatGivesItsGoldAndTakesALifeAndABoatWithoutLivesIsRefused()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewBoatLife = 1;
            run.Server.State.NewRoleDiamond = 10;
            run.Run(typeof(ActivityMoreJobsTests), nameof(DiceBoard), run.ServerListUrl, run.Device);
        }
    }

    static void DiceBoard(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        GameObject screen = (GameObject)Object.Instantiate(Prefab("StoreHouse"));
        screen.SetActive(false);
        StoreHouseUI board = screen.AddComponent<StoreHouseUI>();
        board.m_HpSprite = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            board.m_HpSprite[i] = screen.transform.Find("hp" + i).gameObject;
        }
        board.m_RoomSprite = new RoomTips[6];
        for (int i = 0; i < 6; i++)
        {
            board.m_RoomSprite[i] = screen.transform.Find("room" + i).gameObject.AddComponent<RoomTips>();
            board.m_RoomSprite[i].transform.localPosition = new Vector3(100 * i, 0, 0);
        }
        board.m_centerBoat.AddComponent<BoxCollider>();
        screen.SetActive(true);
        Player.Pump(() => board.m_HpSprite[0].activeSelf && !board.m_HpSprite[1].activeSelf);
        long money = Client.ClientRole.money;

        board.SendMessage("OnPlayBoult");
        Player.Pump(() => Object.FindObjectOfType<StoreHouseBoxController>() != null);
        StoreHouseBoxController box = Object.FindObjectOfType<StoreHouseBoxController>();
        int room = System.Array.FindIndex(board.m_RoomSprite, r => r.transform.localPosition == board.m_boat.transform.localPosition) + 1;
        Assert.InRange(room, 1, 6);
        Assert.Equal("The hold gives gold +" + room * 100, box.boxContent.text);
        Assert.Equal("A reef! The boat loses a life.", box.hpContent.text);
        Assert.Equal(money + room * 100, Client.ClientRole.money);
        box.SendMessage("OnOKClicked");
        Assert.False(board.m_HpSprite[0].activeSelf);

        board.SendMessage("OnPlayBoult");
        Player.Frames(1);
        Assert.Contains(CDataMgr.GetText(40201), Object.FindObjectOfType<UIMessageBoxController>().m_LabelMessage.text);
        CClientSendMessage.SendPlayBoult();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(DiceArea.ErrorNoLife)));
        CClientSendMessage.SendBuyBoatHp();
        Player.Pump(() => board.m_HpSprite[0].activeSelf);
        CClientSendMessage.SendBuyBoatHp();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
        Assert.False(board.m_HpSprite[1].activeSelf);
    }

    [Fact]
    public void TheAwardBadgesShowWhileABoxIsPendingAndGoOnceItIsClaimed()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ActivityMoreJobsTests), nameof(AwardBadges), run.ServerListUrl, run.Device);
        }
    }

    static void AwardBadges(string url, string device)
    {
        Player.EnterNewRole(url, device);
        GameObject city = (GameObject)Object.Instantiate(Prefab("HeroMain/AwardGuide"));
        AwardGuide guide = city.AddComponent<AwardGuide>();
        guide.m_Items = new[] { city.transform.Find("item0").gameObject.AddComponent<AwardGuideCell>() };
        AwardEffect effect = city.AddComponent<AwardEffect>();
        GameObject button = (GameObject)Object.Instantiate(Prefab("HeroAward/AwardBtn"));
        AwardCountFlag corner = button.AddComponent<AwardCountFlag>();
        AwardCountFlagTrigger trigger = button.AddComponent<AwardCountFlagTrigger>();
        trigger.mID = 2;
        trigger.mMiniType = (int)AwardMinType.Award_Type_OpenServer;
        Player.Frames(1);

        CClientSendMessage.SendAwardStatus();
        Player.Pump(() => Client.Instance.AwardGuideDic.Count == 2);
        Player.Frames(1);
        Assert.True(effect.MAwardCont.activeSelf);
        Assert.True(corner.mCorner.activeSelf);
        Assert.Equal(0, Client.Instance.AwardGuideDic["1"].count);
        Assert.False(guide.m_Items[0].gameObject.activeSelf);

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_GAIN, new PBInt() { int_value = 1 });
        Player.Pump(() => Client.Instance.AwardGuideDic["2"].count == 0);
        Assert.False(effect.MAwardCont.activeSelf);
        Assert.False(corner.mCorner.activeSelf);
    }

    /// <summary>
    /// The prefab at this path under Prefab/UI, which no file holds: a blank placeholder the test
    /// puts the prefab's scripts on.
    /// </summary>
    static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(path));
    }
}
