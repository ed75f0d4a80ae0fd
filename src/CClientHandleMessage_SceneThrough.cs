/*
 * Keeps Client.SceneThroughManager in step with the server for this stage mode. The go-into reply
 * fills the current index, weekly points, both historical maxima and the quick-pass cost, then
 * async-loads the "SceneThrough" level. Pass, quick-pass and reset replies move the current index
 * and refresh related fields. Enter starts the stage only when the confirmed index matches the
 * player's selection. Some handlers only store values and raise no event.
 */
using net_protocol;

public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 穿越火线关卡

    private void HandleSceneThroughGoInto(CNetRecvMsg msg)
    {
        S2CSceneThroughGoInto s2CSceneThroughGoInto =
            msg.DeSerializeProtocol<S2CSceneThroughGoInto>();
        Client.SceneThroughManager.CurrentSceneThroughIndex=s2CSceneThroughGoInto.current_scene_no;
        Client.SceneThroughManager.PointsThisWeek = s2CSceneThroughGoInto.current_week_point;
        Client.SceneThroughManager.PointsLastWeek = s2CSceneThroughGoInto.previous_week_point;

        // Two maxima are kept. Go-into and reset set both of them, while a pass updates only the
        // real one.
        Client.SceneThroughManager.DiscountedHistoricalMaxSceneNo =
            s2CSceneThroughGoInto.historical_max_scene_no;
        Client.SceneThroughManager.RealHistoricalMaxSceneNo =
            s2CSceneThroughGoInto.real_historical_max_scene_no;
        Client.SceneThroughManager.FastThroughRequireMoney = s2CSceneThroughGoInto.quick_passing_money;


        // All fields are set before the load starts, so the loaded level can read them.
        Singleton<Client>.Instance.AsyncLoadLevel("SceneThrough", EClientState.E_CS_SceneThrough);
    }

    private void HandleSceneThroughEnter(CNetRecvMsg msg)
    {
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();

        // A reply for any index other than the selected one is ignored. For example, if 5 is
        // selected and 4 is confirmed, nothing is entered.
        if (pbInt.int_value == Client.SceneThroughManager.CurrentSelectSceneThroughIndex)
        {
            Client.CurrentScene.EnterSceneThrough();
        }
    }

    private void HandleSceneThroughPassed(CNetRecvMsg msg)
    {
        S2CSceneThroughPassed s2CSceneThroughPassed =
            msg.DeSerializeProtocol<S2CSceneThroughPassed>();
        Client.SceneThroughManager.CurrentSceneThroughIndex = s2CSceneThroughPassed.current_scene_no;
        // After a pass, today's maximum is set equal to the new current scene number.
        Client.SceneThroughManager.TodayMaxSceneNo = s2CSceneThroughPassed.current_scene_no;
        Client.SceneThroughManager.FastThroughRequireMoney = s2CSceneThroughPassed.quick_passing_money;
        // The awards are stored on CurrentScene and no event is raised here.
        Client.CurrentScene.Award = s2CSceneThroughPassed.sceneAwards;
        Client.SceneThroughManager.RealHistoricalMaxSceneNo =
            s2CSceneThroughPassed.real_historical_max_scene_no;
    }

    private void HandleSceneThroughFastPassing(CNetRecvMsg msg)
    {
        S2CSceneThroughQuickPassing s2CSceneThroughQuickPassing =
            msg.DeSerializeProtocol<S2CSceneThroughQuickPassing>();
        // A quick pass moves only the current index, and leaves today's maximum and the quick-pass
        // cost unchanged.
        Client.SceneThroughManager.CurrentSceneThroughIndex = s2CSceneThroughQuickPassing.current_scene_no;
        Client.DoFastSceneThroughResult(s2CSceneThroughQuickPassing.current_scene_no,
                                        s2CSceneThroughQuickPassing.passedAwards);

    }
    private void HandleSceneThroughRefreshPoints(CNetRecvMsg msg)
    {
        PBLong pbLong = msg.DeSerializeProtocol<PBLong>();
        // This week's points are replaced with the server's total, not added to.
        Client.SceneThroughManager.PointsThisWeek = pbLong.long_value;
    }

    private void HandleSceneThroughGetAward(CNetRecvMsg msg)
    {
        S2CSceneThroughAwardLevelStatus s2CSceneThroughAwardLevelStatus =
            msg.DeSerializeProtocol<S2CSceneThroughAwardLevelStatus>();
        Client.DoSceneThroughGetAward(s2CSceneThroughAwardLevelStatus.isAward);
    }

    private void HandleSceneThroughBuyTime(CNetRecvMsg msg)
    {
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoSceneThroughBuyTime(pbInt.int_value);
    }

    private void HandleSceneThroughReset(CNetRecvMsg msg)
    {
        S2CSceneThroughReset s2CSceneThroughReset =
            msg.DeSerializeProtocol<S2CSceneThroughReset>();
        Client.SceneThroughManager.CurrentSceneThroughIndex = s2CSceneThroughReset.current_scene_no;
        // A reset sets today's maximum equal to the reset current index.
        Client.SceneThroughManager.TodayMaxSceneNo = s2CSceneThroughReset.current_scene_no;
        Client.SceneThroughManager.FastThroughRequireMoney = s2CSceneThroughReset.quick_passing_money;
        Client.SceneThroughManager.DiscountedHistoricalMaxSceneNo =
            s2CSceneThroughReset.historical_max_scene_no;
        Client.SceneThroughManager.RealHistoricalMaxSceneNo =
            s2CSceneThroughReset.real_historical_max_scene_no;

        Client.DoSceneThroughReset();
    }

    private void HandleSceneThroughGetRank(CNetRecvMsg msg)
    {
        S2CSceneThroughAwardLevelStatus s2CSceneThroughAwardLevelStatus =
            msg.DeSerializeProtocol<S2CSceneThroughAwardLevelStatus>();
        // The rank reply reuses the award status payload and passes its level as well as isAward.
        Client.DoSceneThroughGetRank(s2CSceneThroughAwardLevelStatus.level,
                                     s2CSceneThroughAwardLevelStatus.isAward);
    }

    #endregion
}
