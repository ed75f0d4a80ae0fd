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
    [Fact]
    public void SettingsChosenOnTheSystemPageHoldForTheNextStart()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(SettingsJobsTests), nameof(ChooseSettings), run.ServerListUrl, run.Device);
        }
    }

    static void ChooseSettings(string url, string device)
    {
        Player.EnterNewRole(url, device);
        GameObject window = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/OptionsUI") as GameObject);
        OptionsControler options = window.transform.Find("Options").gameObject.AddComponent<OptionsControler>();
        options.SystemForm.SetActive(false);
        SystemSettingUIController system = options.SystemForm.AddComponent<SystemSettingUIController>();
        system.m_RadioBtns = new UIRadioButton[3];
        for (int i = 0; i < system.m_RadioBtns.Length; i++)
        {
            system.m_RadioBtns[i] = options.SystemForm.transform.Find("Level" + i).gameObject.AddComponent<UIRadioButton>();
        }
        options.SendMessage("OnOpenSystem");
        Assert.True(options.SystemForm.activeSelf);
        Assert.False(options.MainForm.activeSelf);

        options.SendMessage("OnCheckMute", true);
        options.SendMessage("OnCheckShake", false);
        options.SendMessage("OnCheckHidePlayers", true);
        options.SendMessage("OnChangeVolume", 0.5f);
        options.SendMessage("OnChangeBackMusic", 0.25f);
        system.SendMessage("OnChoosedButton", (object)(int)PerformanceLevel.LowLevel);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(PerformanceLevel.LowLevel, Client.PerformanceManager.PlayerSetLevel);
        options.SendMessage("OnClose");
        Assert.True(options.MainForm.activeSelf);
        options.SendMessage("OnClose");
        Assert.False(window.activeSelf);

        SystemConfig next = new SystemConfig();
        next.Init();
        Assert.True(next.Mute);
        Assert.False(next.Shake);
        Assert.True(next.HidePlayers);
        Assert.Equal(0.5f, next.Volume);
        Assert.Equal(0.25f, next.Backmusic);
        Assert.Equal(PerformanceLevel.LowLevel, new PerformanceManager().PlayerSetLevel);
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
