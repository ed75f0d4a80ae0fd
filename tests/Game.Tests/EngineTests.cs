/*
 * Each test resets EngineHost, builds game objects with their components, and advances the loop by
 * RunFor or Step before checking the result. Time is simulated, so the checks test waits and
 * repeats against exact seconds. The notice test also sets the host's asset and save paths before
 * the prefs and components are used.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// First-commit components under the engine stand-in's loop: timed coroutines, repeating invokes
/// and NGUI's button message from a tap.
/// </summary>
[Collection("Engine")]
public class EngineTests
{
    [Fact]
    public void AutoDestroyWaitsItsTimeThenDestroysItsObject()
    {
        EngineHost.Reset();
        GameObject effect = new GameObject("Effect");
        effect.AddComponent<AutoDestroy>().waitTime = 1f;

        // With a wait of 1 second the object is still there at 0.9 s and gone by 1.1 s. The check
        // relies on Unity's overloaded equality, under which a destroyed object equals null.
        EngineHost.RunFor(0.9f);
        Assert.True(effect != null);
        EngineHost.RunFor(0.2f);
        Assert.True(effect == null);
    }

    [Fact]
    public void ALabelThatDisappearsLastsItsTimeAndTheRepeatedTicks()
    {
        EngineHost.Reset();
        GameObject tip = new GameObject("Tip");
        tip.AddComponent<UILabel>().text = "+10";
        tip.AddComponent<LableDisappear>();

        // The label survives 1.5 s and is destroyed before 2.2 s.
        EngineHost.RunFor(1.5f);
        Assert.True(tip != null);
        EngineHost.RunFor(0.7f);
        Assert.True(tip == null);
    }

    [Fact]
    public void TappingTheNoticesSureButtonMarksTheNoticeReadAndClosesIt()
    {
        EngineHost.Reset();
        EngineHost.SetPaths(Player.AssetsRoot(), Path.Combine(Path.GetTempPath(), "EngineTests"));
        // ReadTips is deleted first, so a later value of 1 can only come from the tap. The first
        // Step lets the new components start before the click.
        PlayerPrefs.DeleteKey("ReadTips");
        GameObject notice = new GameObject("LoginMainUI");
        notice.AddComponent<LoginTipsMainui>();
        GameObject sure = NGUITools.AddChild(notice);
        sure.AddComponent<BoxCollider>();
        UIButtonMessage message = sure.AddComponent<UIButtonMessage>();
        message.target = notice;
        message.functionName = "OnSureClick";
        EngineHost.Step(1f / 30f);

        UICamera.SimulateClick(sure);
        EngineHost.Step(1f / 30f);

        Assert.Equal(1, PlayerPrefs.GetInt("ReadTips"));
        Assert.True(notice == null);
    }
}
