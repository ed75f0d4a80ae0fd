/*
 * Handles scene lifecycle work for the battle scene controller: pausing and resuming entities,
 * loading hazards from scene JSON, pooling and activating traps, tearing the scene down, and
 * choosing the next level on exit. Loading runs from LoadSceneCfgAsset through LoadHarmfulObjects,
 * which dispatches each monster entry to a cross, trap or monster loader. Traps live in two
 * collections: m_dTrapAllGamObjs is a pool keyed by the monster's "Actor" value, and
 * mTrapModelGoDic holds only the active traps keyed by session id. Pooled traps stay Valid false
 * until AddBeforeTrap or AddBeforTrapMsg activates them, and ClearOrderTrap or UnEnableAllTrap
 * return them to the pool. SceneDestroy calls the many Destroy/Destory helpers in a fixed order,
 * and OnExitScene notifies the server for the current mode and loads the follow-up scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Stops the battle by clearing IsBegin and setting Working false on every valid entity;
    /// movement is stopped only for entities whose action status is not the death status, so dying
    /// entities keep their current movement state.
    /// </summary>
    public void Pause()
    {
        IsBegin = false;
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var modelGo = enumerator.Current.Value;
            if (modelGo.Valid)
            {
                if (modelGo.CAction.CurrStatus != (int) EntityStatus.EnumEntityStatus_Ent_Die)
                {
                    modelGo.CMove.StopMove();
                }
                modelGo.Working = false;
            }
        }
    }

    /// <summary>
    /// Counterpart of Pause: sets Working back to true on every valid entity and then raises
    /// IsBegin. Movement stopped by Pause is not restarted here.
    /// </summary>
    public void ResumePause()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var modelGo = enumerator.Current.Value;
            if (modelGo.Valid)
            {
                modelGo.Working = true;
            }
        }
        IsBegin = true;
    }

    /// <summary>
    /// Freezes only valid entities in the friendly group, leaving enemies working; ResumePlayer
    /// undoes it with the same filter.
    /// </summary>
    private void PausePlayer()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var modelGo = enumerator.Current.Value;
            if (modelGo.GroupType == SceneGroupType.FriendGroup && modelGo.Valid)
            {
                modelGo.Working = false;
            }
        }
    }

    private void ResumePlayer()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var modelGo = enumerator.Current.Value;
            if (modelGo.GroupType == SceneGroupType.FriendGroup && modelGo.Valid)
            {
                modelGo.Working = true;
            }
        }
    }

    /// <summary>
    /// Walks each scene segment in the list and loads its hazards; a null list loads nothing.
    /// </summary>
    public void LoadSceneCfgAsset(LKJsonObj sceneSegmentContentList)
    {
        if (sceneSegmentContentList != null)
        {
            for (int i = 0; i < sceneSegmentContentList.Length; ++i)
            {
                LoadHarmfulObjects(sceneSegmentContentList[i]);
            }
        }
    }

    /// <summary>
    /// Reads the segment's "monsters" array and routes each entry by its "type" key: "cross" and
    /// "trap" have their own loaders, and any other value, including a missing key (null), goes to
    /// LoadMonster.
    /// </summary>
    public void LoadHarmfulObjects(LKJsonObj sceneSegmentContent)
    {
        if (null != sceneSegmentContent)
        {
            LKJsonObj monsters = sceneSegmentContent["monsters"];
            if (monsters != null)
            {
                for (int i = 0; i < monsters.Length; ++i)
                {
                    LKJsonObj monster = monsters[i];
                    string monsterType = monster.ContainsKey("type")
                                             ? monster["type"].ToString()
                                             : null;
                    if (monsterType == "cross") // cross
                    {
                        LoadCross(monster);
                    }
                    else if (monsterType == "trap")
                    {
                        LoadTrap(monster);
                    }
                    else
                    {
                        LoadMonster(monster);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses the entry into a temporary ModelSceneMonster, marks the object that GetMonsterObj
    /// returns for each positive id as not valid, and then calls DestoryAll on the temporary model.
    /// Ids of zero or below are skipped.
    /// </summary>
    public void LoadMonster(LKJsonObj monsterContent)
    {
        ModelSceneMonster sceneMonster = new ModelSceneMonster();
        sceneMonster.ParseJSON(monsterContent);
        if (sceneMonster.IdList != null)
        {
            foreach (int id in sceneMonster.IdList)
            {
                if (id > 0)
                {
                    ModelGameObject modelGameObject = GetMonsterObj(id);
                    if (modelGameObject != null)
                    {
                        modelGameObject.Valid = false;
                    }
                }
            }
            sceneMonster.DestoryAll();
        }
    }

    /// <summary>
    /// The "id" value is read as a string and converted to an int; Convert.ToInt32 throws
    /// FormatException for non-numeric text. The cross is created through AddCross and then hidden
    /// straight away.
    /// </summary>
    private void LoadCross(LKJsonObj monsterContent)
    {
        int id = Convert.ToInt32((string) monsterContent["id"]);
        if (id > 0)
        {
            CrossControl crossObj = AddCross(id, true, true);
            if (crossObj != null)
            {
                crossObj.Visible = false;
            }
        }
    }

    /// <summary>
    /// Removes every enemy-group entity from mAllModelGoDic. Session ids are collected first and
    /// removed after the loop, because removing entries from a Dictionary while enumerating it
    /// throws InvalidOperationException.
    /// </summary>
    public void DestroyEnemys()
    {
        List<long> destroyed = new List<long>();
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var modelGo = enumerator.Current.Value;
            if (modelGo.GroupType == (int) EntityGroupName.GROUP_ENEMY)
            {
                modelGo.DestroyAll();
                destroyed.Add(enumerator.Current.Key);
            }
        }

        foreach (var sessionId in destroyed)
        {
            mAllModelGoDic.Remove(sessionId);
        }
    }

    #region Garbage Collection

    /// <summary>
    /// Calls DestroyAll on every non-null enemy object in each per-key list, nulls its slot, clears
    /// the list, and finally empties the dictionary. Null lists and null entries are skipped. Does
    /// nothing when the dictionary itself is null.
    /// </summary>
    public void DestoryAllEnemy()
    {
        if (m_dEnemyAllGamObjs == null)
        {
            return;
        }

        // The loop only writes to list elements and never adds or removes dictionary entries, so
        // iterating Keys is allowed; the dictionary is cleared once the loop has finished.
        foreach (int key in m_dEnemyAllGamObjs.Keys)
        {
            if (m_dEnemyAllGamObjs[key] == null)
            {
                continue;
            }

            for (int count = 0; count < m_dEnemyAllGamObjs[key].Count; count++)
            {
                if (m_dEnemyAllGamObjs[key][count] == null)
                {
                    continue;
                }

                m_dEnemyAllGamObjs[key][count].DestroyAll();
                m_dEnemyAllGamObjs[key][count] = null;
            }
            m_dEnemyAllGamObjs[key].Clear();
        }
        m_dEnemyAllGamObjs.Clear();
    }

    /// <summary>
    /// Each cross gets its own DestroyAll cleanup before its GameObject is destroyed, and the list
    /// is then cleared.
    /// </summary>
    public void DestoryCross()
    {
        if (CrossControlList == null)
        {
            return;
        }
        for (int i = 0; i < CrossControlList.Count; i++)
        {
            CrossControlList[i].DestroyAll();
            Destroy(CrossControlList[i].gameObject);
        }
        CrossControlList.Clear();
    }

    /// <summary>
    /// Calls DestoryCross.
    /// </summary>
    public void DestroyAllCross()
    {
        DestoryCross();
    }

    /// <summary>
    /// Runs DestoryAll on each non-null bullet control and then empties the list; the list object
    /// itself is kept.
    /// </summary>
    public void DestoryEmitterBullets()
    {
        if (m_lCBullets == null)
        {
            return;
        }
        foreach (BulletControl control in m_lCBullets)
        {
            if (control != null)
            {
                control.DestoryAll();
            }
        }
        m_lCBullets.Clear();
    }

    /// <summary>
    /// Nulls each death-info slot before clearing the list. This list is also what the Star branch
    /// of OnExitScene sends to the server, so calling this first would send an empty list.
    /// </summary>
    public void DestoryMonsterDeaths()
    {
        if (mMonsterDeathInfoListForServer == null)
        {
            return;
        }
        for (int i = 0; i < mMonsterDeathInfoListForServer.Count; i++)
        {
            mMonsterDeathInfoListForServer[i] = null;
        }
        mMonsterDeathInfoListForServer.Clear();
    }

    /// <summary>
    /// Drops the references to the parsed scene JSON (segment list, monster list and current
    /// segment) so they can be collected.
    /// </summary>
    public void DestoryJson()
    {
        if (mSceneSegmentContentList != null)
        {
            mSceneSegmentContentList = null;
        }
        if (mMonsterContentList != null)
        {
            mMonsterContentList = null;
        }
        if (mCurSceneSegmentContent != null)
        {
            mCurSceneSegmentContent = null;
        }
    }

    /// <summary>
    /// The effect and UIRoleInfo below run their own DestroyAll and then have their field nulled,
    /// so a second call does nothing.
    /// </summary>
    public void DestroyComboEffect()
    {
        if (CombEffect != null)
        {
            CombEffect.DestroyAll();
            CombEffect = null;
        }
    }

    public void DestoryUIRoleInfo()
    {
        if (UIRoleInfo != null)
        {
            UIRoleInfo.DestroyAll();
            UIRoleInfo = null;
        }
    }

    /// <summary>
    /// Both player panels run DestroyAll, but the fields keep their references.
    /// </summary>
    public void DestoryUIPlayerPanel()
    {
        if (UILPlayerPanel != null)
        {
            UILPlayerPanel.DestroyAll();
        }
        if (UIRPlayerPanel != null)
        {
            UIRPlayerPanel.DestroyAll();
        }
    }

    public void DestroyHeroBalanceMsgPanel()
    {
        if (HeroBalanceMsgGo != null)
        {
            HeroBalanceMsgGo.DestroyAll();
        }
    }

    /// <summary>
    /// The map GameObject is destroyed only when m_Range is set. m_Range is cleared first, so later
    /// calls skip the Destroy.
    /// </summary>
    public void DestoryMap()
    {
        if (m_Range != null)
        {
            m_Range = null;
            Destroy(SceneGameObject);
        }
    }

    /// <summary>
    /// Destroys each attack effect's GameObject, nulls its slot, and then clears the list.
    /// </summary>
    public void DestoryAttackEffects()
    {
        if (m_lAttackEffects == null)
        {
            return;
        }
        for (int count = 0; count < m_lAttackEffects.Count; count++)
        {
            Destroy(m_lAttackEffects[count].gameObject);
            m_lAttackEffects[count] = null;
        }
        m_lAttackEffects.Clear();
    }

    /// <summary>
    /// Unlike the attack effect list, mCEffectList is set to null after clearing, so later calls
    /// find null and return without doing anything.
    /// </summary>
    private void DestroyCEffects()
    {
        if (mCEffectList != null)
        {
            for (int count = 0; count < mCEffectList.Count; count++)
            {
                Destroy(mCEffectList[count].gameObject);
                mCEffectList[count] = null;
            }
            mCEffectList.Clear();
            mCEffectList = null;
        }
    }

    public void DestoryGoEffect()
    {
        if (GoEffect != null)
        {
            Destroy(GoEffect.gameObject);
        }
        GoEffect = null;
    }

    public void DestoryDamageEffect()
    {
        // Besides the null check on the component, the gameObject check also skips a component
        // whose GameObject is already gone. The field is not cleared.
        if (DamageEffect != null && DamageEffect.gameObject != null)
        {
            DamageEffect.DestoryAll();
        }
    }

    public void DestoryMoneyEffect()
    {
        // Pending money drops are discarded before the effect itself is torn down.
        mDropMoneyStructQueue.Clear();
        if (addMoneyEffect != null)
        {
            addMoneyEffect.DestoryAll();
            Destroy(addMoneyEffect.gameObject);
        }
    }

    /// <summary>
    /// Each of the UI teardown methods below destroys the component's GameObject when present and
    /// then always nulls the field.
    /// </summary>
    public void DestorySummaryResultUI()
    {
        if (SummaryResultUI != null)
        {
            Destroy(SummaryResultUI.gameObject);
        }
        SummaryResultUI = null;
    }

    public void DestoryFightUI()
    {
        if (mFightUIComp != null)
        {
            Destroy(mFightUIComp.gameObject);
        }
        mFightUIComp = null;
    }

    public void DestoryPVPSummaryUI()
    {
        if (mPVPSummaryUIComp != null)
        {
            Destroy(mPVPSummaryUIComp.gameObject);
        }
        mPVPSummaryUIComp = null;
    }

    /// <summary>
    /// Destroys the castle effect and the castle message UI objects; neither field is nulled.
    /// </summary>
    public void DestroyPveCastleEffect()
    {
        if (mCastleEffect != null)
        {
            Destroy(mCastleEffect.gameObject);
        }
        if (mUICastleMsgComp != null)
        {
            Destroy(mUICastleMsgComp.gameObject);
        }
    }

    public void DestoryReadyEffectUI()
    {
        if (mReadyEffectUIComp != null)
        {
            Destroy(mReadyEffectUIComp.gameObject);
        }
        mReadyEffectUIComp = null;
    }

    public void DestorySpeekPanel()
    {
        if (mUISpeekPanelComp != null)
        {
            mUISpeekPanelComp.DestoryAll();
        }
    }

    /// <summary>
    /// Calls DestroyAll on every entity still left in mAllModelGoDic, then empties it and clears
    /// the two role references.
    /// </summary>
    private void DestroyAllModelGoDic()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.DestroyAll();
        }
        mAllModelGoDic.Clear();
        RoleModelGo = null;
        RolePlayerControl = null;
    }

    #endregion

    /// <summary>
    /// Full teardown of the scene. Coroutines and Invoke-scheduled calls are cancelled first so
    /// none of them run against objects this method is about to destroy. A running battle is paused
    /// before the entities are torn down.
    /// </summary>
    public void SceneDestroy()
    {
        StopAllCoroutines();
        CancelInvoke();

        if (IsBegin)
        {
            Pause();
        }

        mBattleCacheContainer.DestroyAll();

        mTimeScaleNotEffectParticleSystemList.Clear();

        // Enemies are destroyed and removed from the dictionary before DestroyAllModelGoDic
        // handles whatever entities remain.
        DestroyEnemys();
        DestoryAllEnemy();

        DestroyAllModelGoDic();

        DestoryCross();
        DestroyAllCross();

        // Active traps (mTrapModelGoDic) are handled before the whole trap pool
        // (m_dTrapAllGamObjs).
        DestroyTrap();
        DestoryAllTrap();

        DestoryEmitterBullets();
        DestoryMonsterDeaths();

        DestoryJson();
        DestoryUIRoleInfo();

        DestroyHeroBalanceMsgPanel();

        DestoryUIPlayerPanel();

        // Dropping the prefab references here, before the final Resources.UnloadUnusedAssets, lets
        // those assets count as unused when it runs.
        attackEffectPrefab = null;
        NamePrefab = null;

        DestoryAttackEffects();
        DestroyCEffects();
        DestoryGoEffect();
        DestoryDamageEffect();
        DestoryMoneyEffect();
        DestorySummaryResultUI();
        DestorySpeekPanel();

        DestoryMap();
        DestroyBossDeathEffect();
        // SceneThroughLevelLabel is dereferenced without a null check, so it must be assigned
        // whenever this runs.
        SceneThroughLevelLabel.gameObject.SetActive(false);
        Destroy(CenterObj);

        mAllModelGoDic.Clear();

        // After the level manager is closed, unused assets are unloaded and a full garbage
        // collection is forced, so memory from the torn-down scene is released in one step.
        LevelMgr.Close();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    #region old arena

    /// <summary>
    /// Builds an arena request of type 1. Its name is a random entry of the client's ArenaInfoList,
    /// and its value is the length in bytes of the file at that path, as text. FileInfo.Length
    /// throws FileNotFoundException when the path does not exist, and Random.Range with int bounds
    /// excludes the upper bound, so any index of a non-empty list can be chosen.
    /// </summary>
    public static net_protocol.C2SArenaInfo GetInfo()
    {
        net_protocol.C2SArenaInfo info = new net_protocol.C2SArenaInfo();
        info.type = 1;
        info.name = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(info.name);
        info.value = fileInfo.Length.ToString();
        return info;
    }

    #endregion old arena

    /// <summary>
    /// Exit handling runs in two passes. The first pass sends the quit or end message for the
    /// current mode; the second pass picks the scene to load. NextScene defaults to "GameHall".
    /// quitRommScene records that a branch has already arranged its own transition, either a direct
    /// AsyncLoadLevel or a delayed Invoke, so the final fallback to the hall is skipped.
    /// </summary>
    public void OnExitScene()
    {
        bool quitRommScene = false;
        Client.NextScene = "GameHall";
        if (SceneType == (int)Scene.Single)
        {
            if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.GodWeapon)
            {
                CClientSendMessage.SendGodWeaponOutScene(Client.CurrentScene.ID, 0);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Gem)
            {
                CClientSendMessage.SendWingOutScene(false);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Achieve)
            {
                CClientSendMessage.SendAchieveBattleEnd(Client.CurrentScene.ID, false);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.WorldBoss)
            {
                CClientSendMessage.SendActivityBossSceneOut();
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Star)
            {
                // Star levels report the combo-based star level, the combo level of the best
                // combo, the elapsed time truncated to whole seconds, the monster death list and
                // the boss id.
                int ComboLv = CalcStarLevelByCombo();
                int levelByCombo = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                CClientSendMessage.SendConstellationPassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)m_fUseTime, levelByCombo, ComboLv, mMonsterDeathInfoListForServer, 0, m_iBossId);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Guide)
            {
                CClientSendMessage.SendSceneThroughPassed(false, (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex, SummaryTimeLevel.GetTimeLevel((int)m_fUseTime));
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Soul_Challenge)
            {
                CClientSendMessage.SendSoulChallengeEnd(0);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Challenge_Boss)
            {
                // Reports the role's battle damage, computed from a game config value, then
                // switches straight to the ChallengeBoss scene and sets the flag so that the
                // second pass loads nothing more.
                int damage =
                    RoleBattleDamage(CDataMgr.GameConfig.GetData<int>(314, WDB_GameConfig.Param));
                CClientSendMessage.SendChallengeEnd(damage, false);
                quitRommScene = true;
                Client.CurrentScene.ID = 801;
                Client.NextScene = "ChallengeBoss";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_ChallengeBoss);
            }
            else
            {
                int levelByCombo = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)m_fUseTime, levelByCombo, CalcStarLevelByCombo(), null, 0, m_iBossId);
            }
        }
        else if (SceneType == (int)Scene.More)
        {
            // Push-tower-type and field-boss exits send a quit message and schedule the matching
            // Quit method by name two seconds later. These names are strings, so renaming those
            // methods silently breaks the call.
            if (Client.CurrentScene.PveMoreType == (int)MorenPveType.PushTower || Client.CurrentScene.PveMoreType == (int)MorenPveType.MengJingTiaoZhan)
            {
                CClientSendMessage.SendPushTowerBattleQuit();
                quitRommScene = true;
                Invoke("QuitPushTower", 2f);
            }
            else if (Client.CurrentScene.PveMoreType == (int)MorenPveType.FieldBoss)
            {
                CClientSendMessage.SendFieldBossQuit();
                quitRommScene = true;
                Invoke("QuitFieldBoss", 2f);
            }
            else
            {
                // Any other multiplayer mode just sends the generic room-quit opcode with an empty
                // body.
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT_GAME);
            }
        }
        else if (SceneType == (int)Scene.Pvp)
        {
            if (Client.CurrentScene.PvpType == (int)PvPType.GangGvG)
            {
                CClientSendMessage.SendGangGvGQuitBattle();
                Client.NextScene = "QuitGangGvG";
                quitRommScene = true;
                Invoke("QuitGangGvG", 2f);
            }
            else if (Client.CurrentScene.PvpType == (int)PvPType.JingJi)
            {
                // JingJi sends nothing and sets the flag. It is also excluded from the second
                // pass's PvP branch, so no level is loaded here for it.
                quitRommScene = true;
            }
            else if (Client.CurrentScene.PvpType == (int)PvPType.SoulCollect)
            {
                CClientSendMessage.SendSoulBattleEndMessage(false);
                quitRommScene = true;

                // SoulCollect and ConvoyGvG load their own hub scenes right away; both PvP types
                // are excluded from the second pass's PvP branch, so the load is not repeated.
                Client.CurrentScene.ID = 10000;
                Client.NextScene = "soulcollect";
                Singleton<Client>.Instance.AsyncLoadLevel("SoulCollect", EClientState.E_CS_SoulCollect);
            }
            else if (Client.CurrentScene.PvpType == (int)PvPType.ConvoyGvG)
            {
                if (Client.ConvoyMgr != null)
                {
                    Client.ConvoyMgr.BattleResult = 0;
                }
                CClientSendMessage.SendConvoyBattleEnd(false);
                quitRommScene = true;

                Client.CurrentScene.ID = 801;
                Client.NextScene = "ConvoyScene";
                Singleton<Client>.Instance.AsyncLoadLevel("ConvoyScene", EClientState.E_CS_Convoy);
            }
            else
            {
                CClientSendMessage.SendPvpRoomQuit();
            }
        }
        else if (SceneType == (int)Scene.Arena)
        {
            // In the arena, several independent flags can each trigger a message: guardian battle,
            // the cross-world battle, or neither of those (plain arena end), plus the mercenary
            // trial and poker flags.
            if (Client.CSMgr.EnterBattle)
            {
                CClientSendMessage.SendConvoyWrestEnd(0);
            }
            
            if(Client.PvStrideMgr.bPvsBattle)
            {
                CClientSendMessage.SendWorldWarPvAiEnd(0);
            }
            else if (!Client.CSMgr.EnterBattle)
            {
                CClientSendMessage.SendArenaEnd(0);
            }

            if (Client.MercenaryMgr.IsInTrialScene) //曾经在雇佣试炼点击退出
            {
                CClientSendMessage.SendMercenaryTrialEnd(false);
            }

            if (Client.PokerMgr.IsInPokerRob) //问道点击退出
            {
                CClientSendMessage.SendPokerRobBattleEnd(false);
            }
        }
        // Turns on no-delay sending on the socket before the next scene loads, so the messages
        // queued above are sent without waiting to be batched.
        Client.NetWork.SetSocketSendNoDeley(true);

        // An active gang battle state overrides every other PvP destination and returns the player
        // to the gang battle scene.
        if (SceneType == (int)Scene.Pvp && Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE)
        {
            Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP;
            Client.NextScene = "GangBattle";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_GangScene);
        }
        else
        {
            // Only PvP and Arena types that did not already handle their own exit in the first
            // pass reach this branch. Each flag it checks decides the destination and is cleared
            // after use, except the poker flag. When no flag is set, the player goes to the PvP
            // UI.
            if ((SceneType == (int)Scene.Pvp || SceneType == (int)Scene.Arena)  
                && Client.CurrentScene.PvpType != (int)PvPType.GangGvG
                && Client.CurrentScene.PvpType != (int)PvPType.JingJi 
                && Client.CurrentScene.PvpType != (int)PvPType.SoulCollect
                && Client.CurrentScene.PvpType != (int)PvPType.ConvoyGvG)
            {
                if(Client.PvStrideMgr.bPvsBattle)
                {
                    Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_ENTER);
                    Client.PvStrideMgr.bPvsBattle = false;
                }
                else if (Client.CSMgr.EnterBattle)
                {
                    Singleton<Client>.Instance.AsyncLoadLevel("GuardianShip", EClientState.E_CS_GuardianShip);
                    Client.CSMgr.EnterBattle = false;
                }
                else if (Client.MercenaryMgr.IsInTrialScene)
                {
                    Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Hall);
                    Client.MercenaryMgr.IsInTrialScene = false;
                }
                else if (Client.PokerMgr.IsInPokerRob)
                {
                    Singleton<Client>.Instance.AsyncLoadLevel("Poker", EClientState.E_CS_Poker);
                }
                else 
                {
                    Client.NextScene = "PvPUI";
                    Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVPUI);
                }
            }
            else if (SceneType == (int)Scene.More)
            {
                // Multiplayer PvE goes to the room, PVEMore or castle scenes by type. Any other
                // type falls through without loading here and relies on the Invoke scheduled in
                // the first pass, if there was one.
                if (Client.CurrentScene.IsTower)
                {
                    Client.NextScene = "RoomScene";
                    Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_RoomScene);
                }
                else if (Client.CurrentScene.PveMoreType == (int)MorenPveType.Tmpbattle)
                {
                    Client.NextScene = "PVEMore";
                    Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVEMore);
                }
                else if (Client.CurrentScene.PveMoreType == (int)MorenPveType.PVECastle)
                {
                    Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_CASTLE;
                    Client.NextScene = "HeroPveMore";
                    Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVEMulity);
                }
            }
            else if (SceneType == (int)Scene.Single && Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Star)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("RuneScene", EClientState.E_CS_Rune);
            }
            else if (SceneType == (int)Scene.Single && Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Soul_Challenge)
            {
                Client.NextScene = "Soul";
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Soul);
            }
            else if (!quitRommScene)
            {
                Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_Hall);
            }
        }
        Resources.UnloadUnusedAssets();
    }

    #region dialog

    /// <summary>
    /// Called with the dialog instance right after it is created, so the caller can fill it in.
    /// </summary>
    public delegate void EnableCallback(GameObject dialog);

    /// <summary>
    /// Instantiates the prefab loaded from Resources as a child of CenterObj through
    /// NGUITools.AddChild; nothing happens when CenterObj is null. The TowerAward dialog is also
    /// moved to a local y of 60.
    /// </summary>
    public void ShowDialog(string prefab, SceneControl.EnableCallback enableCallback)
    {
        if (CenterObj != null)
        {
            GameObject dialog = NGUITools.AddChild(CenterObj, Resources.Load(prefab) as GameObject);
            if (prefab.Equals("Prefab/UI/Tower/TowerAward"))
            {
                Vector3 toppos = dialog.transform.localPosition;
                toppos.y = 60;
                dialog.transform.localPosition = toppos;
            }
            if (enableCallback != null)
            {
                enableCallback(dialog);
            }
        }
    }

    #endregion

    /// <summary>
    /// The disconnect handler is added while the component is enabled and removed when it is
    /// disabled, so a disabled or destroyed controller is not torn down by a later disconnect.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
    }

    /// <summary>
    /// On network loss the whole scene is torn down through SceneDestroy and unused assets are
    /// unloaded again.
    /// </summary>
    private void CloseOnDisconnect()
    {
        SceneDestroy();
        Resources.UnloadUnusedAssets();
    }

    public void DisplayAutoFightMessage(string message)
    {
        mUIAutoFightMessageComp.Display(message, false);
    }

    /// <summary>
    /// When IsShowScene is true, shows the fixed auto-fight text and raises the label by 25 units.
    /// The offset is added to the current position, so repeated calls keep moving it up. Visibility
    /// is then set from the argument in every case.
    /// </summary>
    public void ShowAutoFightMessage(bool show)
    {
        if (IsShowScene())
        {
            mUIAutoFightMessageComp.Display(CDataMgr.GetText(EClientText.E_CT_7378), true);
            mUIAutoFightMessageComp.transform.localPosition = new Vector3(mUIAutoFightMessageComp.transform.localPosition.x,
                    mUIAutoFightMessageComp.transform.localPosition.y + 25, mUIAutoFightMessageComp.transform.localPosition.z);
        }
        
        mUIAutoFightMessageComp.Visible = show;
    }

    /// <summary>
    /// True only while the go effect exists and reports that it is working.
    /// </summary>
    public bool IsGoing()
    {
        if (GoEffect != null && GoEffect.Working)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pools traps by the monster's "Actor" value and creates one more instance only while that
    /// pool holds fewer than maxCount. A non-positive actor value is ignored.
    /// </summary>
    private void AddTrapObj(int id, int maxCount)
    {
        int key = CDataMgr.Monsters.GetData<int>(id, "Actor");
        if (key > 0)
        {
            if (!m_dTrapAllGamObjs.ContainsKey(key))
            {
                m_dTrapAllGamObjs.Add(key, new List<ModelGameObject>());
            }
            var ComList = m_dTrapAllGamObjs[key];
            if (ComList.Count < maxCount)
            {
                var mod = CreateTrap(id);
                ComList.Add(mod);
            }
        }
    }

    #region trap

    /// <summary>
    /// Re-initialises a pooled trap from the cached monster model and keeps its existing SessionId.
    /// Range checks are turned off, the AI component is looked up only when it is not cached yet,
    /// and the AI is given this controller, its AI ids and its data. BornToward 1 faces right (1);
    /// any other value gives -1. Returns null when the object or the model is missing.
    /// </summary>
    private ModelGameObject RefreshModelTrap(ModelGameObject mobject, int modelId)
    {
        if (mobject != null)
        {
            ModelPlayer refreshMonsterModel = mBattleCacheContainer.GetModelMonster(modelId);
            if (refreshMonsterModel != null)
            {
                mobject.Init(refreshMonsterModel, mobject.SessionId);

                mobject.CMove.CheckRange = false;
                if (mobject.CMonsterAi == null)
                {
                    mobject.CMonsterAi = mobject.GObject.GetComponent<MonsterAIControl>();
                }
                mobject.CMonsterAi.SceneControl = this;
                mobject.CMonsterAi.LoadAIConfig(refreshMonsterModel.AI_Ids);
                mobject.CMonsterAi.Data = refreshMonsterModel;
                if (mobject.CAction != null)
                {
                    mobject.CAction.BornDir = (refreshMonsterModel.BornToward == 1 ? 1 : -1);
                }

                return mobject;
            }
        }
        return null;
    }

    /// <summary>
    /// Instantiates the model's prefab at the prefab's own position and rotation and parents it
    /// under the players container. It builds the entity tree with session id 0, refreshes it as a
    /// trap, and leaves it Valid false, so it sits idle in the pool until activated.
    /// </summary>
    public ModelGameObject CreateTrap(int id)
    {
        if (id > 0)
        {
            ModelPlayer refreshMonsterModel = mBattleCacheContainer.GetModelMonster(id);
            if (refreshMonsterModel != null)
            {
                GameObject monsterPrefab = GetPrefab("Prefab/" + refreshMonsterModel.Prefab);
                if (monsterPrefab != null)
                {
                    Transform bornTransform = monsterPrefab.transform;
                    GameObject prefab = (GameObject)Instantiate(monsterPrefab, bornTransform.position, bornTransform.rotation);
                    prefab.transform.parent = mPlayersContainerGo.transform;
                    ModelGameObject refreshMonsterGameObject = new ModelGameObject();
                    refreshMonsterGameObject.SessionId = 0;
                    refreshMonsterGameObject.GObject = prefab;

                    refreshMonsterGameObject.InitTree(refreshMonsterModel, refreshMonsterModel.After, string.Empty, false);
                    refreshMonsterGameObject = RefreshModelTrap(refreshMonsterGameObject, id);
                    refreshMonsterGameObject.Valid = false;
                    return refreshMonsterGameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a trap for the given monster id from its actor pool. The first entry that is not
    /// valid is reused: its speed is resumed and it is refreshed. When none is free, a new trap is
    /// created and appended, so the pool grows on demand. For example, with two active traps in a
    /// pool, a third request creates a third instance.
    /// </summary>
    private ModelGameObject GetTrapObj(int id)
    {
        int key = CDataMgr.Monsters.GetData<int>(id, "Actor");
        if (key > 0 && id > 0)
        {
            if (!m_dTrapAllGamObjs.ContainsKey(key))
            {
                m_dTrapAllGamObjs.Add(key, new List<ModelGameObject>());
            }
            var ComList = m_dTrapAllGamObjs[key];
            if (ComList != null && ComList.Count > 0)
            {
                ModelGameObject result = null;
                foreach (ModelGameObject tm in ComList)
                {
                    if (tm != null && !tm.Valid)
                    {
                        if(tm.CMove != null)
                        {
                            tm.CMove.ResumeSpeed();
                        }
                        result = tm;
                        break;
                    }
                }

                if (result != null)
                {
                    result = RefreshModelTrap(result, id);
                    return result;
                }
            }
            var trap = CreateTrap(id);
            ComList.Add(trap);
            return trap;
        }
        return null;
    }

    /// <summary>
    /// Activates a pooled trap for a scene entry of type "trap" at the after-background location.
    /// It gets the next local session id, joins the enemy group and starts with full life but not
    /// working. Message sending is off in single-player, follows NeedSendMessageInPveMore in
    /// multiplayer PvE, and is on otherwise.
    /// </summary>
    public bool AddBeforeTrap(int orderId, ModelSceneMonster sceneMonster, float cellWidth, float cellHeight)
    {
        if (sceneMonster != null && sceneMonster.type == "trap")
        {
            if (sceneMonster.location == (int)LocationType.LT_AfterBackground)
            {
                int id = sceneMonster.GetId();
                ModelGameObject tm = GetTrapObj(id);
                if (tm != null)
                {
                    tm.Valid = true;
                    tm.Working = false;
                    tm.SessionId = mTrapSessionId;
                    ++mTrapSessionId;
                    tm.GroupType = (int)EntityGroupName.GROUP_ENEMY;
                    tm.CUnderAttack.InitLife();

                    if (SceneType == (int)Scene.Single)
                    {
                        tm.SetSendMsg(false);
                    }
                    else if (SceneType == (int)Scene.More)
                    {
                        tm.SetSendMsg(NeedSendMessageInPveMore);
                    }
                    else
                    {
                        tm.SetSendMsg(true);
                    }

                    if (SceneType == (int)Scene.More)
                    {
                        tm.CMonsterAi.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                    }
                  
                    // Range checks are kept only for traps whose data says they may not leave the
                    // area.
                    tm.CMove.CheckRange = tm.CMove.Data.Is_Out == (int)isOut.No;

                    tm.SceneOrderId = orderId;

                    TrapControl trapControl = tm.GObject.GetComponent<TrapControl>();

                    // The trap is placed on a grid that starts at the order's left edge and the
                    // map bottom, so m_Range must already be set. An existing entry with the same
                    // session id is not replaced.
                    trapControl.InitPos(tm.CMove.Data.BornToward, GetOrderLeftRange(orderId), m_Range.bottom, cellWidth, cellHeight, sceneMonster.row_count, sceneMonster.column_count, tm.CAttack.Data.Zoom);
                    if (!mTrapModelGoDic.ContainsKey(tm.SessionId))
                    {
                        mTrapModelGoDic.Add(tm.SessionId, tm);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Server-driven version of AddBeforeTrap: the trap is placed at the given position and uses
    /// the session id from the message. All of id, orderId and session must be positive.
    /// </summary>
    public bool AddBeforTrapMsg(int id, int orderId, long session, Vector3 position, int outType, int dir = 1, float zoom = 1.0f)
    {
        if (id > 0 && orderId > 0 && session > 0)
        {
            ModelGameObject tm = GetTrapObj(id);
            if (tm != null)
            {
                tm.Valid = true;
                tm.Working = false;
                tm.SessionId = session;
                // Moves the local counter past the received id, so locally created traps continue
                // after it; for example, session 42 makes the next local id 43.
                mTrapSessionId = session + 1;
                tm.GroupType = (int)EntityGroupName.GROUP_ENEMY;
                tm.CUnderAttack.InitLife();

                if (SceneType == (int)Scene.Single)
                {
                    tm.SetSendMsg(false);
                }
                else if (SceneType == (int)Scene.More)
                {
                    tm.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                    tm.SetSendMsg(true);
                }

                if (SceneType == (int)Scene.More)
                {
                    tm.CMonsterAi.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                }

                TrapControl trapControl = tm.GObject.GetComponent<TrapControl>();
                trapControl.InitPos(tm.CMove.Data.BornToward, position, tm.CAttack.Data.Zoom);
                tm.CMove.CheckRange = tm.CMove.Data.Is_Out == (int)isOut.No;
                tm.SceneOrderId = orderId;
                // A trap already registered under this session is torn down and replaced by the
                // new one.
                if (mTrapModelGoDic.ContainsKey(tm.SessionId))
                {
                    mTrapModelGoDic[tm.SessionId].DestroyAll();
                    mTrapModelGoDic[tm.SessionId] = tm;
                }
                else
                {
                    mTrapModelGoDic.Add(tm.SessionId, tm);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Preloads a trap into the pool. GetTrapObj creates an instance only when none in that actor
    /// pool is free, and the result stays inactive.
    /// </summary>
    public void LoadTrap(LKJsonObj monsterContent)
    {
        int id = Convert.ToInt32((string)monsterContent["id"]);

        if (id > 0)
        {
            GetTrapObj(id);
        }
    }

    /// <summary>
    /// Returns every valid trap of the given order to the pool by marking it not valid and removing
    /// it from the active dictionary. Removal happens after the loop, because the Values collection
    /// cannot change while it is being enumerated. Orders of zero or below are ignored.
    /// </summary>
    public void ClearOrderTrap(int orderId)
    {
        if (orderId > 0)
        {
            List<long> destroyed = new List<long>();
            foreach (ModelGameObject tModelGameObject in mTrapModelGoDic.Values)
            {
                if (tModelGameObject != null && tModelGameObject.Valid && tModelGameObject.SceneOrderId == orderId)
                {
                    tModelGameObject.Valid = false;
                    if (mTrapModelGoDic.ContainsKey(tModelGameObject.SessionId))
                    {
                        destroyed.Add(tModelGameObject.SessionId);
                    }
                }
            }

            foreach (var sessionId in destroyed)
            {
                mTrapModelGoDic.Remove(sessionId);
            }
        }
    }

    /// <summary>
    /// Tears down each active trap's AI and then the trap itself, then empties the active
    /// dictionary. Every entry's CMonsterAi is dereferenced directly.
    /// </summary>
    public void DestroyTrap()
    {
        foreach (long sessionId in mTrapModelGoDic.Keys)
        {
            mTrapModelGoDic[sessionId].CMonsterAi.DestoryAll();
            mTrapModelGoDic[sessionId].DestroyAll();
        }
        mTrapModelGoDic.Clear();
    }

    /// <summary>
    /// Sends all active traps back to the pool without destroying them: their attack order is reset
    /// to -1, the skill message is hidden, and Valid is cleared so GetTrapObj can reuse them.
    /// </summary>
    private void UnEnableAllTrap()
    {
        foreach (long sessionId in mTrapModelGoDic.Keys)
        {
            mTrapModelGoDic[sessionId].CUnderAttack.CurrOrderId = -1;
            mTrapModelGoDic[sessionId].CMonsterAi.DisPlaySkillMsg(string.Empty, false);

            mTrapModelGoDic[sessionId].Valid = false;
        }
        mTrapModelGoDic.Clear();
    }

    /// <summary>
    /// Destroys every pooled trap and empties the pool. Unlike DestoryAllEnemy, there is no null
    /// check on the dictionary itself.
    /// </summary>
    public void DestoryAllTrap()
    {
        foreach (int key in m_dTrapAllGamObjs.Keys)
        {
            if (m_dTrapAllGamObjs[key] == null)
            {
                continue;
            }

            for (int count = 0; count < m_dTrapAllGamObjs[key].Count; count++)
            {
                if (m_dTrapAllGamObjs[key][count] == null)
                {
                    continue;
                }

                m_dTrapAllGamObjs[key][count].DestroyAll();
                m_dTrapAllGamObjs[key][count] = null;
            }
            m_dTrapAllGamObjs[key].Clear();
        }
        m_dTrapAllGamObjs.Clear();
    }

    #endregion trap

    /// <summary>
    /// Gives each client its own range of bullet session ids. Single-player starts at the base
    /// value. In multiplayer PvE and PvP, the local player's position i in PlayerList sets the
    /// start to (i + 1) times the base; for example, index 2 with a base of 1000 starts at 3000.
    /// The clone id is multiplied by the same factor, so repeated calls keep multiplying it.
    /// </summary>
    public void SetBaseSessionIds()
    {
        CurBulletSessionID = mBulletSessionIdBase;
        if (SceneType == (int)Scene.More || SceneType == (int)Scene.Pvp)
        {
            for (var i = 0; i < Client.PlayerList.Count; ++i)
            {
                net_protocol.PlayerAttr player = Client.PlayerList[i];
                if (player != null && player.role_id == Client.ClientRole.role_id)
                {
                    CurBulletSessionID = (i + 1) * mBulletSessionIdBase;
                    mCloneManSessionId *= (i + 1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the scene root object if it exists.
    /// </summary>
    public void ShowScene()
    {
        if (SceneGameObject != null)
            SceneGameObject.SetActive(true);
    }

}
