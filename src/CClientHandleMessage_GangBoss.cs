/*
 * Handles guild and activity boss messages: status, call awards, scene entry, damage ranking,
 * award claims, fight end and live boss health. The scene-bound handlers first return when
 * GetSceneControl() is null. The three health handlers then walk ModelGoDicEnumerator and act only
 * on living ROLE_BOSS models whose ModelPlayer.Id matches the id in the message. Entry stores the
 * CD, players, boss scene type and unique skill count before entering the scene and initializing
 * UniqueSkillManager.
 */
using net_protocol;
using UnityEngine;

public partial class CClientHandleMessage : ILogicHandleMessage
{

    void HandleGangBossOpen(CNetRecvMsg msg)
    {
        S2CBossStatus pbBossStatus = msg.DeSerializeProtocol<S2CBossStatus>();
        // A null or empty caller name is replaced with text E_CT_5003, so the event always gets a
        // name to display.
        if (string.IsNullOrEmpty(pbBossStatus.call_role_name)) pbBossStatus.call_role_name = CDataMgr.GetText(EClientText.E_CT_5003);
        // The status goes both to DoGangBossOpen and to DoActivityBossCallSuccess with 1, the same
        // kind value HandleGangBossCall passes.
        if (pbBossStatus != null) { Client.DoGangBossOpen(pbBossStatus.open, pbBossStatus.ndb_id, pbBossStatus.fight_cd_time, pbBossStatus.call_cd_time, pbBossStatus.awards, pbBossStatus.history, pbBossStatus.call_role_name); Client.DoActivityBossCallSuccess(pbBossStatus, 1); }
        
    }

    void HandleBossCallAward(CNetRecvMsg msg)
    {
        PBAward pbBossStatus = msg.DeSerializeProtocol<PBAward>();
        if (pbBossStatus != null) { Client.DoGangBossCallAward(pbBossStatus); }
    }

    #region BOSS run
    /// <summary>
    /// 进入活动boss副本
    /// </summary>
    public void HandleEnterGangBossScene(CNetRecvMsg msg)
    {
        S2CBossEnter pbBossEnter = msg.DeSerializeProtocol<S2CBossEnter>();

        // These values are stored before EnterActivityBossScene, so the scene setup can read them.
        // Unlike world boss entry, ActivityBossMgr is not reset first.
        Singleton<Client>.Instance.ActivityBossMgr.LeftCD = pbBossEnter.left_cd;
        Client.PlayerList = pbBossEnter.players;
        Client.CurrentScene.EBossSceneType = ActivityBossSceneType.E_BOSS_SCENE_TYPE_GANG;
        Singleton<Client>.Instance.ActivityBossMgr.CurrentUniqueSkillTime = pbBossEnter.current_unique_skill_times;

        Client.CurrentScene.EnterActivityBossScene(pbBossEnter.scene_id);
        Client.UniqueSkillManager.InitInScene(pbBossEnter.current_unique_skill_times);
    }

    /// <summary>
    /// 活动boss伤害排行
    /// </summary>
    public void HandleBossDamageRank(CNetRecvMsg msg)
    {
        S2CBossDamage pbBossDamage = msg.DeSerializeProtocol<S2CBossDamage>();
        if (pbBossDamage != null) { Client.DoBossDamageRank(pbBossDamage.item); }
    }

    /// <summary>
    /// 领取活动boss奖励
    /// </summary>
    public void HandleGangBossAwardGain(CNetRecvMsg msg)
    {
        PBAwardList pbBossDamage = msg.DeSerializeProtocol<PBAwardList>();
        if (pbBossDamage != null) { Client.DoGangBossAwardGain(pbBossDamage.awards); }
    }

    /// <summary>
    /// 活动boss战斗结束
    /// </summary>
    public void ActivityBossFightEnd(CNetRecvMsg msg)
    {
        Debug.Log("Activity boss sucesuss!");
        if (GetSceneControl() == null)                                                              //通过init进入副本时，没有Control
            return;

        S2CBossEnd s2CBossEnd = msg.DeSerializeProtocol<S2CBossEnd>();
        // The end list is stored before HandleActivityBossEnd, so the result screen can read it.
        Singleton<Client>.Instance.ActivityBossMgr.BossEndList = s2CBossEnd.item;
        SceneControl.mSelf.HandleActivityBossEnd(s2CBossEnd.is_win);

    }

    public void HandleActivityBossUnderAttack(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)                                                              
            return;

        // This payload is read from the raw message buffer into a struct, not through protocol
        // deserialization.
        UsActivityBossDamage bossDamage = (UsActivityBossDamage)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsActivityBossDamage));
        // Boss ids of zero or less are ignored.
        if (bossDamage.BossId <= 0)
            return;

        var modelGoEnumerator = GetSceneControl().ModelGoDicEnumerator;
        while (modelGoEnumerator.MoveNext())
        {
            ModelGameObject tModelgo = modelGoEnumerator.Current.Value;
            if (tModelgo.GroupType == (int)roleType.ROLE_BOSS &&
                bossDamage.BossId == tModelgo.ModelPlayer.Id && !tModelgo.IsDead)
            {
                // Damage is subtracted with a floor of 1. For example, life 500 minus damage 800
                // gives 1. Death is left to HandleActivityBossDie.
                tModelgo.CUnderAttack.Life = Mathf.Max(tModelgo.CUnderAttack.Life - bossDamage.Damage, 1);

                //刷新血条
                tModelgo.CUnderAttack.RefreshLifeUI();
            }
        }
    }

    /// <summary>
    /// boss受击死亡
    /// </summary>
    public void HandleActivityBossDie(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)                                                              //通过init进入副本时，没有Control
            return;


        PBInt pbGetRole = msg.DeSerializeProtocol<PBInt>();

        if (pbGetRole.int_value <= 0)
            return;

        // Every living boss model with a matching id gets DeathMsg(1). Models that are already
        // dead are skipped, so a repeated die message has no effect.
        var modelGoEnumerator = GetSceneControl().ModelGoDicEnumerator;
        while (modelGoEnumerator.MoveNext())
        {
            ModelGameObject tModelgo = modelGoEnumerator.Current.Value;
            if (tModelgo.GroupType == (int)roleType.ROLE_BOSS &&
                pbGetRole.int_value == tModelgo.ModelPlayer.Id && !tModelgo.IsDead)
            {
                tModelgo.CUnderAttack.DeathMsg(1);
            }
        }
    }

    /// <summary>
    /// 刷新activityboss血量
    /// </summary>
    public void HandleRefreshActivityBossBlood(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)                                                          
            return;

        S2CBossCurrentLife pbGetRole = msg.DeSerializeProtocol<S2CBossCurrentLife>();

        if (pbGetRole.boss_id <= 0)
            return;

        var modelGoEnumerator = GetSceneControl().ModelGoDicEnumerator;
        while (modelGoEnumerator.MoveNext())
        {
            ModelGameObject tModelgo = modelGoEnumerator.Current.Value;
            if (tModelgo.GroupType == (int)roleType.ROLE_BOSS &&
                pbGetRole.boss_id == tModelgo.ModelPlayer.Id && !tModelgo.IsDead)
            {
                // The server's absolute life replaces the locally reduced value, with no floor.
                tModelgo.CUnderAttack.Life = pbGetRole.current_life;
                tModelgo.CUnderAttack.RefreshLifeUI();
            }
        }
    }

    /// <summary>
    ///下一次战斗等待时间
    /// </summary>
    public void HandleFightCDTime(CNetRecvMsg msg)
    {
        PBInt pbLong = msg.DeSerializeProtocol<PBInt>();
        // The wait before the next fight is passed on unchanged.
        Client.DoGetBossFightCdTime(pbLong.int_value);
    }
    #endregion
}
