/*
 * Handles world and guild boss call messages, plus world boss open, entry, awards and damage.
 * World boss entry resets ActivityBossMgr before storing the CD, players, world scene type and
 * unique skill count, then enters the scene. Both call handlers drop a null status or a negative
 * ndb_id, then mark the boss as running and save the status on ActivityBossMgr. The world boss
 * call also requires the activity to be open at the player's level.
 */
using net_protocol;

public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region worldboss

    void HandleWorldBossOpen(CNetRecvMsg msg)
    {
        S2CBossStatus pbBossStatus = msg.DeSerializeProtocol<S2CBossStatus>();
        // Here call_role_name is passed before history, the reverse of the guild version's
        // argument order.
        if (pbBossStatus != null) Client.DoWorldBossOpen(pbBossStatus.open, pbBossStatus.ndb_id, pbBossStatus.fight_cd_time, pbBossStatus.call_cd_time, pbBossStatus.awards, pbBossStatus.call_role_name, pbBossStatus.history);

    }

    void HandleEnterWorldBossScene(CNetRecvMsg msg)
    {
        S2CBossEnter pbBossEnter = msg.DeSerializeProtocol<S2CBossEnter>();
        Singleton<Client>.Instance.ActivityBossMgr.Reset();
        Singleton<Client>.Instance.ActivityBossMgr.LeftCD = pbBossEnter.left_cd;
        Client.PlayerList = pbBossEnter.players;
        Client.CurrentScene.EBossSceneType = ActivityBossSceneType.E_BOSS_SCENE_TYPE_WORLD;
        Singleton<Client>.Instance.ActivityBossMgr.CurrentUniqueSkillTime = pbBossEnter.current_unique_skill_times;
        Client.CurrentScene.EnterActivityBossScene(pbBossEnter.scene_id);
        Client.UniqueSkillManager.InitInScene(pbBossEnter.current_unique_skill_times);
    }

    /// <summary>
    /// 世界boss出现
    /// </summary>
    /// <param name="msg"></param>
    void HandleWorldBossCall(CNetRecvMsg msg)
    {
        S2CBossStatus pbBossStatus = msg.DeSerializeProtocol<S2CBossStatus>();
        // Only negative ids are rejected, so an ndb_id of 0 passes.
        if (pbBossStatus == null || pbBossStatus.ndb_id < 0)
        {
            return;
        }
        Activity curBossActivity = Client.ActivityMgr.GetActivity((int)ENUM_ACTIVITY.ENUM_ACTIVITY_WORLD_BOSS); //当前玩家对应世界时间信息
        // The activity must be shown as open and its level at most the role's. For example, with
        // activity Lv 40 and role level 35, nothing is recorded and the icon stays hidden.
        if (curBossActivity.Show == (int)ActivityConst.ACTIVITY_OPEN &&
            curBossActivity.Lv <= Client.ClientRole.level)
        {
            Singleton<Client>.Instance.ActivityBossMgr.IsShowWorldBossIcon = true;                                   //标记当前世界boss大图标显示
            Singleton<Client>.Instance.ActivityBossMgr.IsRunWorldBoss = true;
            // Kind 2 is used here, while guild calls pass 1.
            Client.DoActivityBossCallSuccess(pbBossStatus, 2);
            Singleton<Client>.Instance.ActivityBossMgr.ActivityBossStatus = pbBossStatus;
        }
    }
    /// <summary>
    /// 公会boss出现
    /// </summary>
    void HandleGangBossCall(CNetRecvMsg msg)
    {
        S2CBossStatus pbBossStatus = msg.DeSerializeProtocol<S2CBossStatus>();
        if (pbBossStatus == null || pbBossStatus.ndb_id < 0)
        {
            return;
        }
        Singleton<Client>.Instance.ActivityBossMgr.IsRunGangBoss = true;
        // Guild calls have no activity or level check, unlike world boss calls.
        Client.DoActivityBossCallSuccess(pbBossStatus, 1);
        Singleton<Client>.Instance.ActivityBossMgr.ActivityBossStatus = pbBossStatus;
    }

    void HandleWorldBossCallAward(CNetRecvMsg msg)
    {
        PBAward pbBossStatus = msg.DeSerializeProtocol<PBAward>();
        Client.DoWorldBossCallAward(pbBossStatus);
    }

    void HandleGainWorldBossAwardSuccess(CNetRecvMsg msg)
    {
        PBAwardList pbsuccess = msg.DeSerializeProtocol<PBAwardList>();
        Client.DoWorldBossAwardGainSuccess(pbsuccess.awards);
    }

    public void HandleBOSSDamageSelf(CNetRecvMsg msg)
    {
        PBBossDamage rank = msg.DeSerializeProtocol<PBBossDamage>();
        Client.DoWorldBossDamageRank(rank);
    }

    #endregion
}
