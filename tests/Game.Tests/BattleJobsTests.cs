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

        // the Ready banner's end starts the fight; the wolves see the role and wake
        ReadyEffect ready = (ReadyEffect)Object.FindObjectOfType(typeof(ReadyEffect));
        ready.receiver.SendMessage("PlayScene");
        Player.Frames(30);
        Assert.True(scene.IsBegin);
        Assert.True(scene.m_fUseTime > 0.9f);
        Assert.All(wolves, w => Assert.Equal((int)MonsterMoveState.MOVE_STATE_SKIP_PLANES, w.GObject.GetComponent<MonsterAIControl>().m_iCurrState));
    }
}
