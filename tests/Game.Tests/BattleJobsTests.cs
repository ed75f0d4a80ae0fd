using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle jobs (D01..D05): a stage chosen in the city, entered through the server stand-in,
/// loaded through the loading scene and fought by the client's own SceneControl.
/// </summary>
public class BattleJobsTests
{
    [Fact]
    public void AStageEnteredFromTheCityBuildsItsFightFromTheTablesAndRunsIt()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Run(typeof(BattleJobsTests), nameof(EnterAndFight), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// A new role in the city (the host's scenes in place), as the program gets there.
    /// </summary>
    static void EnterCity(string url, string device)
    {
        EngineHost.SetPaths(Player.AssetsRoot(), device);
        Host.SceneFile.Load(Path.Combine(Path.GetDirectoryName(Player.AssetsRoot()), "host", "Scenes.txt"));
        Player.EnterNewRole(url, device);
        Player.Pump(() => Application.loadedLevelName == "GameHall", 30f);
    }

    /// <summary>
    /// The stage's flag tapped on the campaign map (it sets the scene) and its panel's enter button;
    /// returns once the battle scene has built its fight.
    /// </summary>
    static SceneControl EnterStage(int sceneId)
    {
        Client.CurrentScene.ID = sceneId;
        SceneUI panel = ((GameObject)Object.Instantiate(Resources.Load("SceneUI"))).AddComponent<SceneUI>();
        Player.Frames(1);
        panel.SendMessage("EnterScene");
        Player.Pump(() => SceneControl.mSelf != null && Object.FindObjectOfType(typeof(ReadyEffect)) != null, 30f);
        return SceneControl.mSelf;
    }

    [Fact]
    public void AWolfsBiteTakesTheDamageTheBattleCodeWorksOutFromTheRolesLife()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Run(typeof(BattleJobsTests), nameof(Bite), run.ServerListUrl, run.Device);
        }
    }

    /// <summary>
    /// The attack clip's hit frame (its art is not shipped): the event the clip sends the fighter.
    /// </summary>
    static void HitFrame(ModelGameObject fighter)
    {
        Player.Pump(() => fighter.CAction.AnimationTreeState == "Attack");
        fighter.GObject.SendMessage("AttackHandler", new EasyMotion2D.SpriteAnimationEvent());
    }

    static void Bite(string url, string device)
    {
        EnterCity(url, device);
        SceneControl scene = EnterStage(5);
        ((ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect))).receiver.SendMessage("PlayScene");

        // a wolf in reach bites: its bullet finds the role and takes the damage the battle code works out
        ModelGameObject wolf = Enemies(scene)[0];
        HitFrame(wolf);
        Player.Pump(() => scene.RoleModelGo.CUnderAttack.Life < 1000);
        Assert.InRange(scene.RoleModelGo.CUnderAttack.Life, 1000 - 44, 1000 - 36);
    }

    [Fact]
    public void TheRolesBlowTakesLifeFromAWolfOfTheWaveBeingFought()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Run(typeof(BattleJobsTests), nameof(Strike), run.ServerListUrl, run.Device);
        }
    }

    static void Strike(string url, string device)
    {
        EnterCity(url, device);
        SceneControl scene = EnterStage(5);
        ((ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect))).receiver.SendMessage("PlayScene");
        Player.Frames(5);

        // the attack button's common attack: its bullet finds the wolves in reach
        scene.RoleModelGo.GObject.GetComponent<ComAttackControl>().CommonAttackBegin();
        HitFrame(scene.RoleModelGo);
        Player.Pump(() => Enemies(scene).Exists(w => w.CUnderAttack.Life < 300));
    }

    [Fact]
    public void AStageSurvivedToItsTimeIsPassedWithItsMoneyAward()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Run(typeof(BattleJobsTests), nameof(WinStage), run.ServerListUrl, run.Device);
        }
    }

    static void WinStage(string url, string device)
    {
        EnterCity(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        SceneControl scene = EnterStage(3);
        ((ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect))).receiver.SendMessage("PlayScene");

        // the stage's two seconds run out with the role alive: the win goes to the server
        Player.Pump(() => Client.CurrentScene.Award != null);
        Assert.True(scene.IsEnd);
        Assert.Equal(2, Client.CurrentScene.Award[0].type);
        Assert.Equal(100, Client.CurrentScene.Award[0].param1);
        Player.Pump(() => Client.ClientRole.money == 100);
        Assert.True(Client.BattleMgr.ContainsPassedScene(3));
        Player.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.WinWindow.activeSelf);

        // a second report of the stage finds the role out of it
        CClientSendMessage.SendScenePassed(3, Client.CurrentScene.Type, 1, 2, 0, 3, null, 0, 0);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(SceneArea.ErrorNotInScene)));
        Assert.Equal(100, Client.ClientRole.money);
    }

    [Fact]
    public void AHeroStageTakesItsDailyEntryAndRefusesTheNextOneThatDay()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Run(typeof(BattleJobsTests), nameof(HeroStageTwice), run.ServerListUrl, run.Device);
        }
    }

    static void HeroStageTwice(string url, string device)
    {
        EnterCity(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        Client.CurrentScene.Level = 2;
        Client.CurrentScene.ID = 4;
        SceneUI panel = ((GameObject)Object.Instantiate(Resources.Load("SceneUI"))).AddComponent<SceneUI>();
        Player.Frames(1);
        panel.SendMessage("EnterScene");
        Player.Pump(() => Client.Instance.m_HeroDayCountList.Exists(c => c.id == 4));
        Assert.Equal(100 - 12, Client.ClientRole.stamina);

        // the hero stage's panel again: none of its one entry a day is left, and the server agrees
        SceneUI again = ((GameObject)Object.Instantiate(Resources.Load("SceneUI"))).AddComponent<SceneUI>();
        Player.Frames(1);
        Assert.Equal("(0/1)", again.m_Count.text);
        again.SendMessage("EnterScene");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(SceneArea.ErrorNoDayCount)));
        Assert.Equal(100 - 12, Client.ClientRole.stamina);
    }

    [Fact]
    public void ARoleFallenInAStageRelivesForItsReliveCoinAndNotWithoutIt()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2"))
        {
            run.Server.State.NewRoleItems.Add(new int[] { 150001, 1 });
            run.Run(typeof(BattleJobsTests), nameof(DieAndRelive), run.ServerListUrl, run.Device);
        }
    }

    static void DieAndRelive(string url, string device)
    {
        EnterCity(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        SceneControl scene = EnterStage(3);
        ((ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect))).receiver.SendMessage("PlayScene");
        Player.Frames(5);

        // a blow takes all the role's life (the stand-in's wolves have no attack art): the lose
        // screen offers the relive, whose button spends the relive coin
        scene.RoleModelGo.CUnderAttack.AddLife(-1000, 0, false, 0);
        Player.Pump(() => scene.SummaryResultUI != null && scene.SummaryResultUI.LoseWindow.activeSelf);
        Assert.True(scene.RoleModelGo.IsDead);
        UICamera.SimulateClick(GameObjectOperator.GetOnlyCompnentInChildren<SummaryUILose>(scene.SummaryResultUI.gameObject).ReliveButton);
        Player.Pump(() => scene.m_iCurrReLiveCount == 1);
        Player.Pump(() => Client.Inventory.GetMainBag().GetItemCountByItemId(150001) == 0);
        Player.Frames(5);
        Assert.False(scene.RoleModelGo.IsDead);

        // without a coin the next relive costs the Life Stone's price in diamonds, which the role lacks
        CClientSendMessage.SendSceneRelive(3);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
        Assert.Equal(1, scene.m_iCurrReLiveCount);
    }

    [Fact]
    public void APassedStageIsSweptForItsStaminaAndAwardARun()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2,3"))
        {
            run.Run(typeof(BattleJobsTests), nameof(SweepStage), run.ServerListUrl, run.Device);
        }
    }

    static void SweepStage(string url, string device)
    {
        EnterCity(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        List<net_protocol.PBHangAward> runs = null;
        Singleton<Client>.Instance.HangAction += (sceneId, count, awards) => runs = awards;

        // the passed stage's sweep panel: the five-run choice, then its start button
        Client.CurrentScene.ID = 3;
        AutoFightControl panel = ((GameObject)Object.Instantiate(Resources.Load("AutoFight"))).GetComponent<AutoFightControl>();
        Player.Frames(1);
        panel.SendMessage("OnChoosedButton", 5);
        panel.SendMessage("OnEnterAutoFight");
        Player.Pump(() => runs != null);
        Assert.Equal(5, runs.Count);
        Assert.All(runs, r => Assert.Equal(100, r.awards[0].param1));
        Assert.Equal("Run 5", panel.m_FightResultList.GetComponentsInChildren<FightInfoCellController>()[4].m_LabelFightOrder.text);
        Assert.Equal(100 - 5 * 6, Client.ClientRole.stamina);
        Player.Pump(() => Client.ClientRole.money == 500);

        // a stage not passed yet, and more runs than the stamina pays for, are refused
        CClientSendMessage.SendHangBegin(4, 1, false);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(SceneArea.ErrorNotPassed)));
        CClientSendMessage.SendHangBegin(3, 20, false);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(SceneArea.ErrorStamina)));
        Assert.Equal(70, Client.ClientRole.stamina);
    }

    [Fact]
    public void ARoleThatPassedOnlyTheFirstNewbieBattleIsTakenIntoTheSecondAndPassesIt()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1"))
        {
            run.Run(typeof(BattleJobsTests), nameof(SecondNewbieBattle), run.ServerListUrl, run.Device);
        }
    }

    static void SecondNewbieBattle(string url, string device)
    {
        EngineHost.SetPaths(Player.AssetsRoot(), device);
        Host.SceneFile.Load(Path.Combine(Path.GetDirectoryName(Player.AssetsRoot()), "host", "Scenes.txt"));
        Player.EnterNewRole(url, device);
        Player.Pump(() => SceneControl.mSelf != null && Object.FindObjectOfType(typeof(ReadyEffect)) != null, 30f);
        Assert.Equal(CPlayerConfig.DefaultScene, Client.CurrentScene.ID);
        Assert.Contains(CPlayerConfig.DefaultQuest, Client.QuestMgr.AcceptedQuests);
        Assert.Equal(2, Enemies(SceneControl.mSelf).Count);

        ((ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect))).receiver.SendMessage("PlayScene");
        Player.Pump(() => Client.BattleMgr.IsPassedNewbieScenes);
    }

    static List<ModelGameObject> Enemies(SceneControl scene)
    {
        List<ModelGameObject> enemies = new List<ModelGameObject>();
        foreach (ModelGameObject model in scene.mAllModelGoDic.Values)
        {
            if (model.GroupType == SceneGroupType.EnemyGroup)
            {
                enemies.Add(model);
            }
        }
        return enemies;
    }

    static void EnterAndFight(string url, string device)
    {
        EnterCity(url, device);
        SceneControl scene = EnterStage(3);
        Assert.Equal("PvPScene", Application.loadedLevelName);
        Assert.Equal(94, Client.ClientRole.stamina);

        // the role from the Players row and the battle attributes, the wolves of the stage's config
        Assert.Equal(Client.ClientRole.role_id, scene.RoleModelGo.SessionId);
        Assert.Equal(1000, scene.RoleModelGo.CUnderAttack.Life);
        List<ModelGameObject> wolves = Enemies(scene);
        Assert.Equal(2, wolves.Count);
        Assert.All(wolves, w => Assert.Equal(300, w.CUnderAttack.Life));
        Assert.False(scene.IsBegin);

        // the Ready banner's end starts the fight; the wolves see the role, wake and turn to attack it
        ReadyEffect ready = (ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect));
        ready.receiver.SendMessage("PlayScene");
        Player.Frames(40);
        Assert.True(scene.IsBegin);
        Assert.True(scene.m_fUseTime > 1.2f);
        Assert.All(wolves, w => Assert.Equal((int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK, w.GObject.GetComponent<MonsterAIControl>().m_iCurrState));
    }
}
