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

    static List<string> Tips()
    {
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        return tips;
    }
}
