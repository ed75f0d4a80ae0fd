using Xunit;

/// <summary>
/// The settings (N01), the help (N02) and the buttons the beginner guide opens (O01), as a player
/// reaches them with ./start.
/// </summary>
public class SettingsJobsTests
{
    /// <summary>
    /// The options' system page: the boxes ticked show ticked, a tap on a volume bar (at its start) turns
    /// that volume down to nothing, and the page opened again shows what was chosen; the main page's update
    /// info shows what the start downloaded.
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
            game.Click("System/Volume");
            game.Click("System/BackMusic");
            game.Click("System/EightWay");
            game.Until(() => game.Shows("System/Mute/checkSprite") && game.Shows("System/HidePlayers/checkSprite"));
            dynamic config = ((dynamic)game.GameType("Singleton`1").MakeGenericType(game.GameType("Client")).GetProperty("Instance").GetValue(null)).systemConfig;
            Assert.Equal(0f, (float)config.Volume);
            Assert.Equal(0f, (float)config.Backmusic);
            // the 8-way stick is the first run's choice: the tap turns it to the whole circle
            Assert.False((bool)config.UseEightWayJoystick);
            game.Click("OptionsUI/CloseBtn");
            game.Click("OptionsUI/CloseBtn");
            game.Until(() => !game.Shows("MainUIPanel/OptionsUI"));

            game.Click("OptionsBtn");
            game.Click("Main/SystemBtn");
            game.Until(() => game.Shows("System/Mute/checkSprite") && game.Shows("System/HidePlayers/checkSprite"));
            Assert.False(game.Shows("System/Shake/checkSprite"));
            game.Click("OptionsUI/CloseBtn");
            game.Click("Main/UpdateInfoBtn");
            game.Until(() => game.Label("UpdateInfo/Info") == "Version " + run.Server.Settings.Version);
            game.Click("UpdateInfo/BackBtn");
            game.Until(() => game.Shows("Main/SystemBtn") && !game.Shows("UpdateInfo/Info"));
        }
    }

    /// <summary>
    /// The start goes through the loading screen to the city, where the keep-alive ping runs: the
    /// options show the network as good with the last ping's time.
    /// </summary>
    [Fact]
    public void TheLoadingScreenLeadsToTheCityWhereTheOptionsShowThePing()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Assert.Equal(new[] { "LoginUI", "LoadingScene", "GameHall" }, game.Levels.ToArray());
            game.Click("OptionsBtn");
            game.Do("wait 12");
            game.Until(() => (game.Label("Main/m_NetworkState") ?? "").StartsWith(HostRun.Text(52) + "   " + HostRun.Text(320)));
        }
    }

    /// <summary>
    /// The help button opens with quest 1 (the ButtonOpen table): hidden from a new role, shown
    /// to one who has done it.
    /// </summary>
    [Fact]
    public void TheHelpButtonShowsOnceItsQuestIsDone()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Assert.True(game.Shows("TopRightHorizontal/OptionsBtn"));
            Assert.False(game.Shows("TopRightHorizontal/HelpBtn"));
        }
        using (HostRun run = new HostRun("--new-role-quests", "1"))
        {
            HostGame game = run.InCity();
            Assert.True(game.Shows("TopRightHorizontal/HelpBtn"));
        }
    }

    /// <summary>
    /// The hall's help button: ten tabs, the first tab's entries; an entry above the role's level
    /// says so, and another tab shows its own entries.
    /// </summary>
    [Fact]
    public void TheHelpListsATabsEntriesAndAnEntryAboveTheLevelSaysSo()
    {
        using (HostRun run = new HostRun("--new-role-quests", "1"))
        {
            HostGame game = run.InCity();
            game.Click("HelpBtn");
            game.Until(() => game.ShowsText("The arena"));
            Assert.True(game.ShowsText("The shop"));
            Assert.True(game.ShowsText(HostRun.Text(10349)));
            // the arena's awards: gold at two stars, honour at three
            Assert.True(game.ShowsText(HostRun.Text(10423)) && game.Shows("LabelAndStar/Star1#1") && !game.Shows("LabelAndStar/Star2#1"));
            game.Click("MainPage/NewCell/JoinBtn");
            game.Until(() => game.ShowsText(HostRun.Text(1100)));
            // the second tab's row (the Help rows fill the first three tabs)
            game.Click("Tabs/LeftBtnCell#1");
            game.Until(() => game.ShowsText("Gangs") && !game.ShowsText("The arena"));
        }
    }

    /// <summary>
    /// Quest 1 handed in to the elder opens the help button live, its arrow on it, and a tap on the
    /// highlight opens the help. Quest 2 then taken starts the guide: its arrow shows the first
    /// step's text at the bag button; a tap on the highlight opens the bag and moves on to the
    /// skills button, whose tap opens the skills and ends the section.
    /// </summary>
    [Fact]
    public void AnAcceptedQuestsGuideHighlightsItsButtonsOneTapAfterAnother()
    {
        using (HostRun run = new HostRun("--new-role-taken-quests", "1", "--new-role-level", "2"))
        {
            HostGame game = run.InCity();
            game.Until(() => game.Shows("NPC/NPC#0"));
            Assert.False(game.Shows("TopRightHorizontal/HelpBtn"));
            game.Click("NPC/NPC#0");
            game.Until(() => game.Shows("NpcDialog/m_OKBtn"));
            game.Click("NpcDialog/m_OKBtn");
            game.Until(() => game.Shows("TopRightHorizontal/HelpBtn") && game.Label("GuideDialog/Text") == "Ask for help when the road grows hard.");
            Assert.Equal("Elder", game.Label("GuideDialog/Name"));
            game.Click("GuideDialog");
            game.Until(() => game.Label("GuideDialog/Text") == "I will.");
            game.Click("GuideDialog");
            game.Until(() => !game.Shows("MainUIPanel/GuideDialog") && game.Label("GuideIcon/Down/Label") == "Ask for help here.");
            game.Click("GuideClick");
            game.Until(() => game.Shows("MainUIPanel/HelpUI") && !game.Shows("MainUIPanel/GuideClick"));
            game.Until(() => game.Shows("NpcDialog/m_AcceptBtn"));
            game.Click("NpcDialog/m_AcceptBtn");
            game.Until(() => game.Shows("GuideIcon/Down") && game.ShowsText("Open your bag here.") && game.Shows("MainUIPanel/GuideClick"));
            Assert.False(game.Shows("MainUIPanel/Bag"));
            game.Click("GuideClick");
            game.Until(() => game.Shows("MainUIPanel/Bag") && game.Shows("GuideIcon/Right") && game.ShowsText("Learn your skills here.")
                && !game.Shows("GuideIcon/Down"));
            game.Click("GuideClick");
            game.Until(() => game.Shows("MainUIPanel/SkillupUI") && !game.Shows("MainUIPanel/GuideClick") && !game.Shows("MainUIPanel/GuideIcon"));
        }
    }
}
