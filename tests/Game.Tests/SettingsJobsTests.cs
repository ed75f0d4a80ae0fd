using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings job (N01) through the options window's handlers, as its checkboxes, sliders and
/// radio buttons call them, the help (N02) and the beginner guide (O01) as the hall's guide view
/// shows it.
/// </summary>
public class SettingsJobsTests
{
    /// <summary>
    /// The options' system page: the boxes ticked show ticked, and the page opened again shows what
    /// was chosen.
    /// </summary>
    [Fact]
    public void SettingsChosenOnTheSystemPageHoldWhenItOpensAgain()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("OptionsBtn");
            game.Click("Main/SystemBtn");
            game.Until(() => game.Shows("System/Mute"));
            Assert.False(game.Shows("System/Mute/checkSprite"));
            game.Click("System/Mute");
            game.Click("System/HidePlayers");
            game.Click("System/Level0");
            game.Until(() => game.Shows("System/Mute/checkSprite") && game.Shows("System/HidePlayers/checkSprite"));
            game.Click("OptionsUI/CloseBtn");
            game.Click("OptionsUI/CloseBtn");
            game.Until(() => !game.Shows("MainUIPanel/OptionsUI"));

            game.Click("OptionsBtn");
            game.Click("Main/SystemBtn");
            game.Until(() => game.Shows("System/Mute/checkSprite") && game.Shows("System/HidePlayers/checkSprite"));
            Assert.False(game.Shows("System/Shake/checkSprite"));
        }
    }

    [Fact]
    public void AnAcceptedQuestsGuideHighlightsItsButtonsOneTapAfterAnother()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(SettingsJobsTests), nameof(FollowGuide), run.ServerListUrl, run.Device);
        }
    }

    static void FollowGuide(string url, string device)
    {
        Player.EnterNewRole(url, device);
        new GameObject("BagBtn");
        new GameObject("SkillBtn");
        GameObject hall = new GameObject("GameHall");
        hall.SetActive(false);
        GuideViewController view = hall.AddComponent<GuideViewController>();
        view.guideClick = ((GameObject)Object.Instantiate(Resources.Load("Prefab/UI/HeroGameHall/GuideClick") as GameObject)).AddComponent<GuideClick>();
        hall.SetActive(true);
        GuideClick click = view.guideClick;
        Client.DoQuestAccpeted(2);
        Assert.True(click.gameObject.activeSelf);
        Assert.Equal("Open your bag here.", click.m_GuideIcon.m_DownLabel.text);

        click.SendMessage("OnClick");
        Player.Frames(2);
        Assert.Equal("Learn your skills here.", click.m_GuideIcon.m_RightLabel.text);
        click.SendMessage("OnClick");
        Player.Frames(2);
        Assert.Equal(-1, Client.GuideMgr.m_CurrentPopUp);
        Assert.False(click.m_GuideIcon.gameObject.activeSelf);
        Assert.False(click.gameObject.activeSelf);
    }

    [Fact]
    public void TheHelpListsATabsEntriesAndAnEntrysButtonOpensItsScreenOnceTheLevelIsMet()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(SettingsJobsTests), nameof(ReadHelp), run.ServerListUrl, run.Device);
        }
    }

    static void ReadHelp(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        GameObject window = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/NewHelp/HelpUI") as GameObject);
        GameObject shop = window.transform.Find("ShopUI").gameObject;
        shop.SetActive(false);
        HelpUIControlerNew help = window.transform.Find("Pages/Help").gameObject.AddComponent<HelpUIControlerNew>();
        Player.Frames(1);
        HelpInfoCellNew[] entries = help.GetComponentsInChildren<HelpInfoCellNew>();
        Assert.Equal(new[] { "The shop", "The arena" }, System.Array.ConvertAll(entries, e => e.NameLabel.text));

        entries[1].SendMessage("OnBtnClick");
        Assert.Contains(CDataMgr.GetText(EClientText.E_CT_1100), shown);
        entries[0].SendMessage("OnBtnClick");
        Assert.True(shop.activeSelf);

        help.OnChoosedButton(HelpType.Honour);
        Player.Frames(1);
        entries = help.GetComponentsInChildren<HelpInfoCellNew>();
        Assert.Equal("Gangs", Assert.Single(entries).NameLabel.text);
    }
}
