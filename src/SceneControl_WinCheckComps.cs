/*
 * Spawns enemies and players for several battle modes, checks each frame whether a battle is won
 * or lost, and runs the win sequence. Monsters are spawned through AddSole, which takes an object
 * from GetMonsterObj, gives it the next value of mMonsterSessionId, sets up its AI and registers
 * it in mAllModelGoDic; the field boss is instead built directly from a prefab under an id
 * supplied by FieldBossMgr. Nested check-result components bind to the static mSelf when
 * constructed, read the shared counters and timers in DoUpdate, and set ResultState to win or
 * lose. On a win, ResultCheckWin freezes the scene and reports to the server according to client
 * state and scene type; for PVE and PVEMore it then passes Win to each own-side actor's action
 * component, and Win chooses the summary UI to open. SceneOperatorContainer holds the initer,
 * check-result and result-handler components for the current scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public partial class SceneControl : MonoBehaviour
{
    #region Soul相关
    /// <summary>
    /// Sets up a Soul battle. It reads the time limit, shows the exit button and runs the extra PVE
    /// setup, then spawns the mercenary and, for each entry in SoulManager.MonsterList, that
    /// entry's Number copies of its monster.
    /// </summary>
    private void InitSoul()
    {
        // The config value is read as an int and stored in m_fTotalTime.
        // SoulSceneOperatorCheckResultComp compares m_fUseTime against it to decide a time-out
        // loss.
        m_fTotalTime = CDataMgr.GameConfig.GetData<int>((int)EUC_GameConfig.SoulTotleTime, WDB_GameConfig.Param);

        if (null != UIExitButton)
        {
            UIExitButton.SetActive(true);
        }

        // 魂魄副本需要额外初始化
        InitPVEOneEnd();

        //创建佣兵
        ModelGameObject modelGameObject = AddSole(CDataMgr.Ghost.GetData<int>(Client.SoulManager.SoulID, WDB_GhostField.MonsterID), Client.SoulManager.GetSoulPos(true), Vector3.left, 1, false);
        // Only the under-attack data type and the red name label are changed here. Group, AI and
        // registration are the same as for any other AddSole spawn.
        modelGameObject.CUnderAttack.Data.Type = 3;
        ShowMercenaryName(modelGameObject, Color.red, modelGameObject.Name);
        //加载当前怪物
        for (int i = 0; i < Client.SoulManager.MonsterList.Count; i++)
        {
            // Null entries in the list are skipped. Each other entry spawns Number copies, e.g.
            // Number 3 gives three monsters, each at the position from its own GetSoulPos(false)
            // call.
            COtherMonster monster = Client.SoulManager.MonsterList[i];
            if (monster == null)
            {
                continue;
            }
            for (int j = 0; j < monster.Number; j++)
            {
                ModelGameObject go = AddSole(monster.MonsterID, Client.SoulManager.GetSoulPos(false), Vector3.left, 1, false);

                // Only spawns that have a CInit component get the Init call.
                if (go != null && go.CInit != null)
                {
                    go.CInit.Init(1, 1, 1, 1, 1f);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Builds and registers one enemy. It rejects non-positive ids, spawns nothing once BossDeath
    /// is set, and returns null when GetMonsterObj yields nothing. Otherwise it assigns a session
    /// id, sets group and life, binds the AI to the scene bounds, places the object at position
    /// facing vdir, registers it, and marks it valid.
    /// </summary>
    public ModelGameObject AddSole(int id, Vector3 position, Vector3 vdir, int orderId, bool isSendMsg){
        if (id > 0 && !BossDeath)
        {
            ModelGameObject modelGo = GetMonsterObj(id);
            if (modelGo != null)
            {
                // Post-increment: if mMonsterSessionId is 100, this monster gets 100 and the
                // counter moves to 101, so successive spawns get distinct dictionary keys.
                modelGo.SessionId = mMonsterSessionId++;
                if (modelGo.ActorType == (int)CharacterType.Boss)
                {
                    // CurrentSceneBossSessionId ends up holding the session id of the most
                    // recently spawned boss.
                    this.CurrentSceneBossSessionId = modelGo.SessionId;
                }
                modelGo.GroupType = SceneGroupType.EnemyGroup;
                modelGo.CUnderAttack.InitLife();
                modelGo.SceneOrderId = orderId;
                modelGo.SetSendMsg(false);
                MonsterAIControl monAi = modelGo.GObject.GetComponent<MonsterAIControl>();
                if (monAi != null)
                {
                    monAi.SetAttackObject(true, false);
                    if (modelGo.CInit != null)
                    {
                        // CInit must share the same model data as CMove before SetInitData runs,
                        // so initialisation uses this monster's configured stats.
                        modelGo.CInit.Data = modelGo.CMove.Data;
                        // SetInitData receives the AI's attack target plus the scene's range edges
                        // and cell sizes. PositionEnter then places the monster at the requested
                        // position.
                        modelGo.CInit.SetInitData(monAi.GetAttackObject(), 
                            m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                        modelGo.CInit.SessionId = modelGo.SessionId;
						modelGo.CInit.PositionEnter(position, -1);
                    }
                    // The AI is left not working, so the monster does not act until something else
                    // switches Working on. Both normal and skill speech lines come from the same
                    // Talk data, and InitEvent runs last, after speech is loaded.
                    monAi.Working = false;
                    monAi.SessionId = modelGo.SessionId;
                    monAi.LoadSpeeks(modelGo.CMove.Data.Talk);
                    monAi.LoadSkillSpeeks(modelGo.CMove.Data.Talk);
                    monAi.m_bStartSpeek = true;
                    monAi.InitEvent();
                }
                modelGo.CAction.SetDir(vdir.x, vdir.y, true);

                // Registration in mAllModelGoDic is what makes the monster visible to the
                // check-result components, which iterate ModelGoDicEnumerator.
                mAllModelGoDic.Add(modelGo.SessionId, modelGo);
                // Valid is set only after registration. PVAI and Soul checks ignore entries that
                // are not Valid, so from this point the monster counts as a living enemy.
                modelGo.Valid = true;

                CheckAndPreCreateCloneMan(modelGo);

                return modelGo;
            }
        }
        return null;
    }

    /// <summary>
    /// Same spawn as the other overload, except the monster's stats are rebuilt by CloneWithPercent
    /// from the source object's ModelPlayer scaled by fValue. Outside SingleRaid the AI also stops
    /// being the main client AI.
    /// </summary>
    public ModelGameObject AddSole(int id, Vector3 position, Vector3 vdir, int orderId, bool isSendMsg, ModelGameObject mGO, float fValue)
    {
        if (id > 0 && !BossDeath)
        {
            ModelGameObject modelGo = GetMonsterObj(id);
            if (modelGo != null)
            {
                modelGo.SessionId = mMonsterSessionId++;
                if (modelGo.ActorType == (int)CharacterType.Boss)
                {
                    this.CurrentSceneBossSessionId = modelGo.SessionId;
                }
                modelGo.GroupType = SceneGroupType.EnemyGroup;
                modelGo.CUnderAttack.InitLife();
                modelGo.SceneOrderId = orderId;
                modelGo.SetSendMsg(false);
                MonsterAIControl monAi = modelGo.GObject.GetComponent<MonsterAIControl>();
                if (monAi != null)
                {
                    monAi.SetAttackObject(true, false);
                    if (modelGo.CInit != null)
                    {
                        // In SingleRaid the source is replaced by the new monster itself, so
                        // fValue scales the monster from its own ModelPlayer rather than from the
                        // passed-in object.
                        if (Client.CurrentScene.PveOne_Type == (int)EPVEONE.SingleRaid)
                        {
                            mGO = modelGo;
                        }
                        ModelPlayer newMP = modelGo.CMove.Data.CloneWithPercent(mGO.ModelPlayer, fValue);
                        // The scaled model is pushed into the object and then into CInit. Both
                        // must hold newMP before SetInitData and PositionEnter use it.
                        modelGo.Init(newMP, modelGo.SessionId);
                        modelGo.CInit.Data = newMP;
                        modelGo.CInit.SetInitData(monAi.GetAttackObject(), m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                        modelGo.CInit.SessionId = modelGo.SessionId;
                        modelGo.CInit.PositionEnter(position, -1);
                    }
                    monAi.Working = false;
                    monAi.SessionId = modelGo.SessionId;
                    monAi.LoadSpeeks(modelGo.CMove.Data.Talk);
                    monAi.LoadSkillSpeeks(modelGo.CMove.Data.Talk);
                    monAi.m_bStartSpeek = true;
                    monAi.InitEvent();

                    // Outside SingleRaid this client does not run the monster as its main AI.
                    if (Client.CurrentScene.PveOne_Type != (int)EPVEONE.SingleRaid)
                    {
                        monAi.IsMainClientAi = false;
                    }
                }
                modelGo.CAction.SetDir(vdir.x, vdir.y, true);
                mAllModelGoDic.Add(modelGo.SessionId, modelGo);
                modelGo.Valid = true;

                CheckAndPreCreateCloneMan(modelGo);

                return modelGo;
            }
        }
        return null;
    }

    #region   PVE Brushes Method

    /// <summary>
    /// Casts the container's initer directly, so the call only works while the current scene holds
    /// a GangGvG initer; C# throws InvalidCastException for any other type.
    /// </summary>
    public void AddPlayerInGangGvG(net_protocol.PlayerAttr playerAttr)
    {
        var gangGvGSceneOperatorIniterComp = (SceneControl.GangGvGSceneOperatorIniterComp)mSceneOperatorContainer.IniterComp;
        gangGvGSceneOperatorIniterComp.AddPlayer(playerAttr);                
    }
    /// <summary>
    /// Creates the joining player through the field-boss initer. On a server-hosted PVEMore scene
    /// it then sends that player's role_id with the boss's current position and life, but only if
    /// the boss is registered under FieldBossMgr.BossSessionId.
    /// </summary>
    public void AddPlayerInFieldBoss(net_protocol.PlayerAttr playerAttr)
    {
        var fieldBossSceneOperatorIniterComp = (SceneControl.FieldBossSceneOperatorIniterComp)mSceneOperatorContainer.IniterComp;
        fieldBossSceneOperatorIniterComp.CreatePlayer(playerAttr);

        if (Client.CurrentScene.IsPveMoreServer)
        {
            ModelGameObject bossGameObject = GetModelGo(Client.FieldBossMgr.BossSessionId);
            if (bossGameObject != null)
            {
                CClientSendMessage.SendFieldBossSyncPlayer(Client.FieldBossMgr.BossSessionId, playerAttr.role_id, bossGameObject.GObject.transform.position, bossGameObject.CUnderAttack.Life, false);
            }   
        }
    }
    /// <summary>
    /// Builds the field boss from its cached model at the configured born point, with the
    /// caller-supplied life. When the monster model is missing it logs and returns. When curLife is
    /// zero or less it creates only a dead health bar and no boss object.
    /// </summary>
    public void AddBossInFieldBoss(int curLife)
    {
        ModelPlayer modelPlayer = BattleCacheContainer.GetModelMonster(Client.FieldBossMgr.BossId);
        if (modelPlayer == null)
        {
            LKDebug.LogError("Can not find the monster model which ID is " + Client.FieldBossMgr.BossId + "!Check it.");
            return;
        }

        // The rank list is shown only while the boss still has life.
        if (curLife > 0)
        {
            Client.DoUINodeShow("FieldBossRankList", true);
        }
        else
        {
            Client.DoUINodeShow("FieldBossRankList", false);
        }

        //如果本来就没血了Boss就不创建了
        if (curLife <= 0) 
        {
            // A boss that is already dead gets just a UI entry set to zero life and shown as dead.
            // Nothing is added to mAllModelGoDic, so no check component ever sees it.
            UIPlayerInfo uiPlayerInfo = CreateUIPlayerInfo(UIRPlayerPanel, 0, Client.FieldBossMgr.BossSessionId, modelPlayer, -1, false);
            if (uiPlayerInfo != null)
            {
                uiPlayerInfo.SetLife(0, 0);
                uiPlayerInfo.DeathCha(0f);
            }            
            return;
        }

        // Prefab path is "Prefab/" plus the model's Prefab name. If it cannot be loaded the method
        // returns after the rank list has already been toggled.
        GameObject playerGo = GetPrefab("Prefab/" + modelPlayer.Prefab);
        if (playerGo == null)
        {
            return;
        }

        ModelGameObject modelGo = new ModelGameObject();
        modelGo.GObject = GameObjectOperator.AddChild(mPlayersContainerGo, playerGo);

        // The boss uses the session id from FieldBossMgr instead of the local counter.
        // AddPlayerInFieldBoss looks the boss up by this same id when syncing a new player.
        modelGo.SessionId = Client.FieldBossMgr.BossSessionId;
        CurrentSceneBossSessionId = Client.FieldBossMgr.BossSessionId;

        modelGo.InitTree(modelPlayer, modelPlayer.After, string.Empty, false);
        modelGo.Init(modelPlayer, modelGo.SessionId);
        if (modelGo.CMonsterAi == null)
        {
            modelGo.CMonsterAi = modelGo.GObject.GetComponent<MonsterAIControl>();
        }
        modelGo.CMonsterAi.SceneControl = this;
        modelGo.CMonsterAi.LoadAIConfig(modelPlayer.AI_Ids);
        modelGo.CMonsterAi.Data = modelPlayer;
        if (modelGo.CAction != null)
        {
            // Any BornToward other than the right-facing value gives a left-facing born direction.
            modelGo.CAction.BornDir = modelPlayer.BornToward == (int)CharacterDirection.CHARACTER_POSITION_RIGHT ? (int)CharacterDirection.CHARACTER_POSITION_RIGHT : (int)CharacterDirection.CHARACTER_POSITION_LEFT;
        }
        // This spawn uses CampType.GROUP_ENEMY_MAX, whereas AddSole assigns
        // SceneGroupType.EnemyGroup.
        modelGo.GroupType = (int)CampType.GROUP_ENEMY_MAX;
        modelGo.CUnderAttack.InitLife();
        modelGo.SetSendMsg(NeedSendMessageInPveMore);
        modelGo.SceneOrderId = 1;
        MonsterAIControl controller = modelGo.GObject.GetComponent<MonsterAIControl>();
        if (controller != null)
        {
            // Only the server-hosted PVEMore client runs the boss as main AI, and message sending
            // follows NeedSendMessageInPveMore.
            controller.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
            string initPos = CDataMgr.FieldBossConfig.GetData<string>(Client.FieldBossMgr.SceneLineId, WDB_FiledBossConfig.BossBornPoint);
            // The born point is a comma-separated pair from FieldBossConfig for the current scene
            // line. For example "300,200" becomes (300, 200, 0). Any other count of parts is
            // logged as a format error.
            List<string> posList = StringParser.ParseCommaSymbol(initPos);
            if (posList.Count != 2)
            {
                LKDebug.LogError("Error format in FiledBossConfig's BossBornPoint!");
            }
            Vector3 pos = new Vector3(int.Parse(posList[0]), int.Parse(posList[1]));
            controller.InitWaiting(modelGo.CMove.Data.BornToward, pos, modelGo.CAttack.Data.Zoom);
            // Unlike AddSole spawns, the boss AI starts working right away. InitWaiting receives
            // born direction, position and zoom.
            controller.Working = true;
            controller.SessionId = modelGo.SessionId;
            controller.InitEvent();
        }
        modelGo.Valid = true;
        modelGo.CAction.Stand(modelGo.CAction.BattleDefaultAction, new Vector3(modelPlayer.BornToward, 0, 0));

        CreateUIPlayerInfo(UIRPlayerPanel, 0, modelGo.SessionId, modelPlayer, -1, false);
        // After InitLife resets life, curLife is applied through AddLifeMsg, so the boss enters
        // with the life value the caller supplied.
        modelGo.CUnderAttack.AddLifeMsg(0, 0, false, curLife);

        // Guarded insert, because the session id comes from outside and may already be registered.
        if (!mAllModelGoDic.ContainsKey(modelGo.SessionId))
        {
            mAllModelGoDic.Add(modelGo.SessionId, modelGo);
        }

        CheckAndPreCreateCloneMan(modelGo);
    }
    #endregion

    #region 百战百胜关卡：通过战斗一每个怪物副本
    /// <summary>
    /// Spawns one scaled monster for the every-monster challenge through the scaling AddSole
    /// overload, using power as the percent. It does nothing without a SoulManager or when the
    /// spawn fails.
    /// </summary>
    public void AddMonsterObj(int monsterID, ModelGameObject mGO, float power)
    {
        if (Client.SoulManager != null)
        {
            ModelGameObject monsterMG = AddSole(monsterID, Client.SoulManager.GetSoulPos(false), Vector3.left, 1, false, mGO, power);
            if (monsterMG == null)
            {
                return;
            }
            // Moves the new monster 400 units right of its spawn position in local space, leaving
            // y and z unchanged.
            monsterMG.GObject.transform.localPosition = new Vector3(monsterMG.GObject.transform.localPosition.x + 400, monsterMG.GObject.transform.localPosition.y, monsterMG.GObject.transform.localPosition.z);
            if (monsterMG != null && monsterMG.CInit != null)
            {
                monsterMG.CInit.Init(6, 1, 1, 1, 1f);
            }
            // The head image is reloaded from the Monsters table, because the scaled ModelPlayer
            // may have come from another source.
            monsterMG.ModelPlayer.Head_img = CDataMgr.Monsters.GetData<string>(monsterID, "Head_img");
            // Every existing UIPlayerInfo under the right panel is hidden before a single new
            // entry at index 1 is created for this monster, with its local y set to 2.
            UIPlayerInfo[] uiPlayerInfo = UIRPlayerPanel.GetComponentsInChildren<UIPlayerInfo>();
            if (uiPlayerInfo != null)
            {
                foreach (var i in uiPlayerInfo)
                {
                    i.gameObject.SetActive(false);
                }
            }
            UIPlayerInfo uiPI = CreateUIPlayerInfo(UIRPlayerPanel, 1, monsterMG.SessionId, monsterMG.ModelPlayer, -1, false);
            uiPI.transform.localPosition = new Vector3(uiPI.transform.localPosition.x, 2, uiPI.transform.localPosition.z);   
        }
    }
    #endregion

    #region  Result
    /// <summary>
    /// Stops the actor, then hands Win to its action component as the deferred callback. When Win
    /// runs depends on CAction.DeferWinCall.
    /// </summary>
    private void DeferWinCall(ModelGameObject modelGo)
    {
        if (modelGo != null)
        {
            modelGo.Working = false;
            modelGo.CAction.DeferWinCall(Win);
        }
    }

    /// <summary>
    /// Freezes the battle for a win. Own-side actors other than guarders are forced to stand in
    /// their current direction, the unique skill effect stops, the scene pauses, the role becomes
    /// protected and working, and all bullets are cleared.
    /// </summary>
    private void HandleWhenWin()
    {
        var mge = ModelGoDicEnumerator;
        while (mge.MoveNext())
        {
            ModelGameObject modelGo = mge.Current.Value;
            if (modelGo.GroupType == (int)CampType.GROUP_SELF &&
                modelGo.ActorType != (int)ActorType.CHARACTER_GUARDER)
            {
                modelGo.CAction.ForceStand("stand", modelGo.CAction.CurrDir());
            }
        }

        StopUniqueSkillEffect();
        Pause();

        if (RoleModelGo != null)
        {
            RoleModelGo.CUnderAttack.CommonProtecting = true;
            RoleModelGo.Working = true;
        }

        ClearAllBullet();
    }

    /// <summary>
    /// Entry point for a win. It freezes the scene, plays the win music and sets m_bWinEnd, which
    /// stops the PVAI and Soul checks. It then reports by client state: activity quits the scene,
    /// tower reports passed, and PVE or PVEMore send the win and move into WinOperate. Any other
    /// scene type only gets the freeze and music here.
    /// </summary>
    public void ResultCheckWin()
    {
        HandleWhenWin();
        BackMusic.Instance.Play(BattleWinAudioPath, false);
        m_bWinEnd = true;

        if (UIRPlayerPanel != null)
        {
            UIRPlayerPanel.AllNoDisPlayer();
        }

        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Activity)
        {
            SwitchPlayerOperator(false);
            CClientSendMessage.SendActivityQuitScene(Client.CurrentScene.ID, (int)BattleResult.BATTLEWIN);
        }
        else if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower)
        {
            SwitchPlayerOperator(false);
            SendTowerScenePassed();
        }
        else if (SceneType == global::SceneType.SceneTypePVE || SceneType == global::SceneType.SceneTypePVEMore)
        {
            WinSendMessage();
            // m_bWinEnd is cleared again on the PVE and PVEMore path. The end state is then
            // carried by IsEnd, which WinOperate sets.
            m_bWinEnd = false;
            WinOperate();
        }
    }

    /// <summary>
    /// Sends the win message that matches the scene. PVE scenes branch on PveOne_Type. PVEMore
    /// always sends SendPveServerEnd and also SendPveEnd when this client hosts the scene. Star
    /// level comes from the combo count, and drop money is 0 when there is no role.
    /// </summary>
    private void WinSendMessage()
    {
        int starLevel = CalcStarLevelByCombo();
        int dropMoney = (RoleModelGo != null) ? RoleModelGo.GainedDropMoney : 0;
        if (SceneType == global::SceneType.SceneTypePVE)
        {
            if (Client.CurrentScene.PveOne_Type == (int)EPVEONE.LegendClash)
            {
                CClientSendMessage.SendGodWeaponOutScene(Client.CurrentScene.ID, (int)BattleResult.BATTLEWIN);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)EPVEONE.AwakenWing)
            {
                CClientSendMessage.SendWingOutScene(true);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)EPVEONE.ActivityBoss)
            {
                // 活动副本Boss是单机副本，不再和服务器交互，胜利时仅手动向UI结算界面发战斗结果，不返回任何数据
            }
            else if (Client.CurrentScene.PveOne_Type == (int)EPVEONE.SceneThrough) // 闯关副本
            {
                // The time level sent is derived from m_fUseTime truncated to whole units.
                CClientSendMessage.SendSceneThroughPassed(true, (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex, SummaryTimeLevel.GetTimeLevel((int)m_fUseTime));
            }
            else if(Client.CurrentScene.PveOne_Type == (int)EPVEONE.ConstellationCopy)
            {
                int comboLevel = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                // Constellation and the default branch send the same fields: scene id and type,
                // use time, combo level, star level, the monster death list, drop money and boss
                // id.
                CClientSendMessage.SendConstellationPassed(Client.CurrentScene.ID, Client.CurrentScene.Type, (int)BattleResult.BATTLEWIN, (int)m_fUseTime, comboLevel, starLevel, mMonsterDeathInfoListForServer, dropMoney, m_iBossId);
            }
            else if(Client.CurrentScene.PveOne_Type == (int)EPVEONE.ControlGhost)
            {                
                CClientSendMessage.SendAchieveBattleEnd(Client.CurrentScene.ID, true);
            }
            else
            {
                int comboLevel = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, (int)BattleResult.BATTLEWIN, (int)m_fUseTime, comboLevel, starLevel, mMonsterDeathInfoListForServer, dropMoney, m_iBossId);
            }
        }
        else if (SceneType == global::SceneType.SceneTypePVEMore)
        {
            if (Client.CurrentScene.IsPveMoreServer)
            {
                CClientSendMessage.SendPveEnd((int)BattleResult.BATTLEWIN);
            }
            CClientSendMessage.SendPveServerEnd((int)BattleResult.BATTLEWIN, Client.CurrentScene.RoomId, dropMoney, SummaryComboLevel.GetComboLevel(m_iMaxCombo));
        }
    }

    /// <summary>
    /// Runs HandleWhenWin a second time on this path, then stops the role and sets IsEnd, which
    /// makes every check component's DoUpdate return early. It disables player input and defers Win
    /// through each own-side actor that is not a guarder, so Win can be handed to several actors.
    /// </summary>
    private void WinOperate()
    {
        HandleWhenWin();
        if (RoleModelGo != null)
        {
            RoleModelGo.Working = false;
        }
        IsEnd = true;
        SwitchPlayerOperator(false);

        var mge = ModelGoDicEnumerator;
        while (mge.MoveNext())
        {
            ModelGameObject modelGo = mge.Current.Value;
            if (modelGo.GroupType == (int)CampType.GROUP_SELF &&
                modelGo.ActorType != (int)ActorType.CHARACTER_GUARDER)
            {
                if (modelGo != null)
                {
                    DeferWinCall(modelGo);
                }
                else
                {
                    Win();
                }
            }
        }
    }

    /// <summary>
    /// Opens the result UI for the finished battle. PVE scenes other than Soul, and all PVEMore
    /// scenes, get a summary screen chosen by mode. PVP opens its summary only when the last
    /// counted player calls in. PVP3v3 and Soul send their end message, then clear IsBegin and set
    /// m_bWinEnd.
    /// </summary>
    private void Win()
    {
        DestoryOpenUIBefore();

        if ((SceneType == global::SceneType.SceneTypePVE && Client.CurrentScene.PveOne_Type != (int) EPVEONE.Soul) 
            || SceneType == global::SceneType.SceneTypePVEMore)
        {
            DestoryPVPSummaryUI();

            // Activity boss, Castle or PushTower, and FieldBoss each return early with their own
            // screen. Other modes fall through to the generic LoadSummaryUI.
            if (SceneType == global::SceneType.SceneTypePVE && Client.CurrentScene.PveOne_Type == (int)EPVEONE.ActivityBoss)
            {
                DoActivityBossWin();
                return;
            }
            if (SceneType == global::SceneType.SceneTypePVEMore && (Client.CurrentScene.PveMoreType == (int)EPVEMore.Castle
                || Client.CurrentScene.PveMoreType == (int)EPVEMore.PushTower))
            {
                LoadSummaryUI();
                  SummaryResultUI.OpenPushTower(mPushTowerBattleControl.Result, this.PushTowerBattleControl.KillCount, this.PushTowerBattleControl.DeadCount, this.PushTowerBattleControl.SummaryScore);
                return;
            }

            //World Boss处理
            if (SceneType == global::SceneType.SceneTypePVEMore && Client.CurrentScene.PveMoreType == (int)EPVEMore.FieldBoss)
            {
                LoadSummaryUI();
                SummaryResultUI.OpenFieldBoss(mSceneFieldBossControl.IsKiller, mSceneFieldBossControl.KillerName);
                return;
            }

            LoadSummaryUI();
            if (SummaryResultUI != null)
            {
                // WarcraftFight and SceneThrough use their own summary calls. All other cases use
                // Win with time, max combo, deaths and star level.
                if (SceneType == global::SceneType.SceneTypePVEMore && Client.CurrentScene.PveMoreType == (int)EPVEMore.WarcraftFight)
                {
                    SummaryResultUI.WinCastle(Client.PveCastle.CurrResoult, Client.PveCastle.DeathMonsterNum, Client.PveCastle.CurrBrushGroup, Client.PveCastle.PassMonsterNum, m_iMaxCombo);
                    return;
                }
                if (SceneType == global::SceneType.SceneTypePVE && Client.CurrentScene.PveOne_Type == (int)EPVEONE.SceneThrough)
                {
                    SummaryResultUI.SceneThroughWin((int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex, (int)m_fUseTime, m_iMaxCombo, DeathMonsterCount);
                    return;
                }
                SummaryResultUI.Win((int)m_fUseTime, m_iMaxCombo, DeathMonsterCount, CalcStarLevelByCombo());
            }
        }
        else if (SceneType == global::SceneType.SceneTypePVP)
        {
            DestorySummaryResultUI();
            // Pre-decrement means that with m_iPvpPlayerCount at 3, the first two calls only
            // destroy the summary UI and the third opens the PVP summary. Ladder arena also passes
            // a time read from game config.
            if (--m_iPvpPlayerCount <= 0)
            {
                IsPVPWin = true;
                LoadPVPSumeraUI();
                if (Client.CurrentScene.Type == (int)ENUM_Scene.Arena && Client.CurrentScene.PvpType == (int)EPVP.LadderArena)
                {
                    float getTime = CDataMgr.GetGameConfig(165);
                    mPVPSummaryUIComp.PvpOpen(true, mShengWang, mRongYu, mJiFen, mXunZhang);
                    mPVPSummaryUIComp.LadderOpen(true, getTime);
                }
                else
                {
                    mPVPSummaryUIComp.PvpOpen(true, mShengWang, mRongYu, mJiFen, mXunZhang);
                }
            }
        }
        else if (SceneType == global::SceneType.SceneTypePVP3v3 || //三国赛，强盗，魂魄都可从这走到生死讽刺界面
                (SceneType == global::SceneType.SceneTypePVE && Client.CurrentScene.PveOne_Type == (int)EPVEONE.Soul) )
        {
            DestorySummaryResultUI();
            LoadPVPSumeraUI();
            if (SceneType == global::SceneType.SceneTypePVP3v3)
            {
                // The 3v3 end message is chosen by the first active mode in this order: convoy
                // battle, world-war vs AI, mercenary trial, poker rob, and finally plain arena.
                if (Client.CSMgr.EnterBattle)
                {
                    CClientSendMessage.SendConvoyWrestEnd((int)BattleResult.BATTLEWIN);
                }
                else if(Client.PvStrideMgr.bPvsBattle)
                {
                    CClientSendMessage.SendWorldWarPvAiEnd((int)BattleResult.BATTLEWIN);
                }
                else if (Client.MercenaryMgr.IsInTrialScene)
                {
                    CClientSendMessage.SendMercenaryTrialEnd(true);
                }else if (Client.PokerMgr.IsInPokerRob)
                {
                    CClientSendMessage.SendPokerRobBattleEnd(true);
                }
                else
                {
                    CClientSendMessage.SendArenaEnd((int)BattleResult.BATTLEWIN);
                }
            }
            else if (SceneType == global::SceneType.SceneTypePVE && Client.CurrentScene.PveOne_Type == (int)EPVEONE.Soul)
            {
                 CClientSendMessage.SendSoulChallengeEnd((int)BattleResult.BATTLEWIN);
            }

            IsBegin = false;
            m_bWinEnd = true;
            // Only PVP3v3 opens the PVP summary asynchronously. The Soul path loads the UI but
            // does not open it here.
            if (SceneType == global::SceneType.SceneTypePVP3v3)
            {
                mPVPSummaryUIComp.AsyncOpen(true);
            } 
        }
    }

    /// <summary>
    /// Ends an activity boss win by clearing the summary UI and letting the activity boss manager
    /// load its own summary screen. Nothing is sent to the battle server.
    /// </summary>
    private void DoActivityBossWin()
    {
        // 活动副本Boss暂时只发MSG_TYPE_ACTIVITY_BOSS_SCENE_END消息到GangActivity，不发战斗结束消息给战斗服
        // 改为直接通知活动副本Boss选择战胜出的怪物配置ID
        DestorySummaryResultUI();
        Singleton<Client>.Instance.ActivityBossMgr.LoadGangBossSummaryUI(true);
    }
    #endregion

    #region SceneOperatorComponent
    #region SceneOperatorComponentBase
    /// <summary>
    /// Root of all scene components. The constructor captures SceneControl.mSelf, so a component
    /// must be created after mSelf is set and stays tied to that instance.
    /// </summary>
    public abstract class SceneOperatorComponentBase
    {
        protected SceneControl mSceneControl;

        public SceneOperatorComponentBase()
        {
            mSceneControl = SceneControl.mSelf;
        }
    }
    #endregion

    #region SceneOperatorCheckResultCompBase
    public abstract class SceneOperatorCheckResultCompBase : SceneOperatorComponentBase
    {
        /// <summary>
        /// The default does nothing. Subclasses that do not override it never set ResultState.
        /// </summary>
        public virtual void DoUpdate()
        {
            
        }      
    }
    #endregion

    #region PVEOne

    #region NormalSceneOperatorCheckResultCompBase
    public abstract class NormalSceneOperatorCheckResultCompBase : SceneOperatorCheckResultCompBase
    {
    #region DoUpdate
        /// <summary>
        /// Frame check for normal PVE scenes. It does nothing before IsBegin or after IsEnd. It
        /// picks win or time-out by ScenePlayType and then writes ResultState, leaving it untouched
        /// when neither applies. IsBegin is cleared on a win, and m_bTimeOver latches Time and Hero
        /// results so they are decided once.
        /// </summary>
        public override void DoUpdate()
        {
            base.DoUpdate();

            if (!mSceneControl.IsBegin || mSceneControl.IsEnd) return;

            bool isWin = false;
            bool isTimeOut = false;
            if (mSceneControl.ScenePlayType == (int)ENUM_ScenePlayType.ENUM_ScenePlayType_Time
               && !mSceneControl.m_bTimeOver)
            {
                // Time mode example: with 120 total, 120.5 used and 18 of 20 monsters dead, the
                // battle times out as a loss. With all 20 dead at 119, it is a win.
                if (mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime
                    && mSceneControl.DeathMonsterCount < mSceneControl.m_iTotalMonster)
                {
                    isTimeOut = true;
                    mSceneControl.m_bTimeOver = true;
                }
                else if (mSceneControl.DeathMonsterCount >= mSceneControl.m_iTotalMonster
                    || (mSceneControl.CurrAttackOrder >= mSceneControl.mTotalOrderCount
                    && mSceneControl.ExistMonsterCount <= 0
                    && mSceneControl.m_iDisplayedMonster >= mSceneControl.m_iMonsterTotalNum))
                {
                    isWin = true;
                    mSceneControl.IsBegin = false;
                    mSceneControl.m_bTimeOver = true;
                }
            }
            else if (mSceneControl.ScenePlayType == (int)ENUM_ScenePlayType.ENUM_ScenePlayType_Kill
               && mSceneControl.DeathMonsterCount >= mSceneControl.m_iTotalMonster)
            {
                isWin = true;
                mSceneControl.IsBegin = false;
            }
            else if (mSceneControl.ScenePlayType == (int)ENUM_ScenePlayType.ENUM_ScenePlayType_Defend
               && (mSceneControl.CurrAttackOrder >= mSceneControl.mTotalOrderCount
               && mSceneControl.ExistMonsterCount <= 0
               && mSceneControl.m_iDisplayedMonster >= mSceneControl.m_iMonsterTotalNum))
            {
                isWin = true;
                mSceneControl.IsBegin = false;
            }
            else if (mSceneControl.ScenePlayType == (int)ENUM_ScenePlayType.ENUM_ScenePlayType_Hero
               && !mSceneControl.m_bTimeOver && mSceneControl.RoleModelGo != null)
            {
                // Hero mode: once time is up, a dead role means a loss and a living role means a
                // win. Before time is up, clearing the monsters also wins. Enemies are destroyed
                // in all three cases.
                if (mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime
                    && mSceneControl.RoleModelGo.IsDead)
                {
                    isTimeOut = true;
                    mSceneControl.DestroyEnemys();
                    mSceneControl.m_bTimeOver = true;
                }
                else if ((mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime
                    && !mSceneControl.RoleModelGo.IsDead))
                {
                    isWin = true;
                    mSceneControl.IsBegin = false;
                    mSceneControl.DestroyEnemys();
                    mSceneControl.m_bTimeOver = true;
                }
                else if (mSceneControl.DeathMonsterCount >= mSceneControl.m_iTotalMonster
                    || (mSceneControl.CurrAttackOrder >= mSceneControl.mTotalOrderCount
                    && mSceneControl.ExistMonsterCount <= 0
                    && mSceneControl.m_iDisplayedMonster >= mSceneControl.m_iMonsterTotalNum))
                {
                    isWin = true;
                    mSceneControl.IsBegin = false;
                    mSceneControl.DestroyEnemys();
                    mSceneControl.m_bTimeOver = true;
                }
            }
      
            if (isWin)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
            }
            else if (isTimeOut)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
            }
        }

    #endregion
    }
    #endregion
    #region PVEOneNormalSceneOperatorCheckResultComp
    /// <summary>
    /// Adds nothing to the normal PVE checks it inherits.
    /// </summary>
    public sealed class PVEOneNormalSceneOperatorCheckResultComp : NormalSceneOperatorCheckResultCompBase
    {

    }
    #endregion
    #region PVAISceneOperatorCheckResultComp
    /// <summary>
    /// Side-count check for PVAI scenes. Outside a mercenary trial only actors with ActorType 0 are
    /// counted. bIsWin stays true only when no valid own-side actor was counted, and bMineReduced
    /// stays true only when no valid enemy was counted.
    /// </summary>
    public sealed class PVAISceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
        #region DoUpdate
        public override void DoUpdate()
        {
            base.DoUpdate();

            if (!mSceneControl.IsBegin || mSceneControl.IsEnd || mSceneControl.m_bWinEnd) return;

            bool bIsWin = true;
            bool bMineReduced = true;

            var mge = mSceneControl.ModelGoDicEnumerator;
            while (mge.MoveNext())
            {
                ModelGameObject modelGo = mge.Current.Value;
                if (modelGo.Valid)
                {
                    //在试炼的时候ActorType表示索引
                    //在其他的pve的时候 ActorType代表角色类型
                    if (!Client.MercenaryMgr.IsInTrialScene && modelGo.ActorType != 0)
                    {
                        continue;
                    }
                    if (modelGo.GroupType == (int)CampType.GROUP_SELF)
                    {
                        bIsWin = false;
                    }
                    else if (modelGo.GroupType == (int)CampType.GROUP_ENEMY)
                    {
                        bMineReduced = false;
                    }
                }
            }

            // Outside a trial, a loss comes from having no own side or from running out of time,
            // and time is checked before the enemy count. A win needs every enemy gone.
            if (!Client.MercenaryMgr.IsInTrialScene)//竞技场才使用这个
            {
                if (bIsWin || mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime)
                {
                    mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
                }
                else if (bMineReduced)
                {
                    mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
                }
            }
            else
            {
                // In a trial, both side counts are checked before time. When time runs out with
                // both sides standing, total remaining life decides the result.
                if (bIsWin)
                {
                    mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
                }
                else if (bMineReduced)
                {
                    mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
                }
                else if (mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime)    //试炼才会有时间
                {
                    if (IsFriendTotalLifeGreaterThanEnemys())
                    {
                        mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
                    }
                    else
                    {
                        mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
                    }
                }
            }
        }
        #endregion
        #region IsFriendTotalLifeGreaterThanEnemys
        /// <summary>
        /// Sums life of every CHARACTER_WALKING actor per side, without checking Valid. A tie
        /// counts as not greater: 500 against 500 returns false, which the caller treats as a loss.
        /// </summary>
        private bool IsFriendTotalLifeGreaterThanEnemys()
        {
            int enemyTotalLife = 0;
            int friendTotalLife = 0;
            var mge = mSceneControl.ModelGoDicEnumerator;
            while (mge.MoveNext())
            {
                ModelGameObject modelGo = mge.Current.Value;
                if (modelGo.ActorType == (int)ActorType.CHARACTER_WALKING)
                {
                    if (modelGo.GroupType == (int)CampType.GROUP_SELF)
                    {
                        friendTotalLife += modelGo.CUnderAttack.Life;
                    }
                    else if (modelGo.GroupType == (int)CampType.GROUP_ENEMY)
                    {
                        enemyTotalLife += modelGo.CUnderAttack.Life;
                    }
                }
            }

            if (friendTotalLife > enemyTotalLife)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
    #endregion
    #region SceneThroughSceneOperatorCheckResultComp
    public sealed class SceneThroughSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
        #region DoUpdate
        /// <summary>
        /// Same win and time-out rules as normal Time mode, except that on time-out the buy-time
        /// controller is asked first. If it handles the time-out, the method returns without
        /// latching, so checking goes on in later frames.
        /// </summary>
        public override void DoUpdate()
        {
            base.DoUpdate();

            // Once m_bTimeOver is latched, no further checks run.
            if (!mSceneControl.IsBegin || mSceneControl.IsEnd || mSceneControl.m_bTimeOver) return;

            bool isWin = false;
            bool isTimeOut = false;
            if (mSceneControl.ScenePlayType == (int)ENUM_ScenePlayType.ENUM_ScenePlayType_Time)
            {
                if (mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime && mSceneControl.DeathMonsterCount < mSceneControl.m_iTotalMonster)
                {
                    if (mSceneControl.SceneThroughBuyTimeController.CheckAndHandleBuyTime())
                    {
                        return;
                    }

                    isTimeOut = true;
                    mSceneControl.m_bTimeOver = true;
                }
                else if (mSceneControl.DeathMonsterCount >= mSceneControl.m_iTotalMonster || (mSceneControl.CurrAttackOrder >= mSceneControl.mTotalOrderCount && mSceneControl.ExistMonsterCount <= 0 && mSceneControl.m_iDisplayedMonster >= mSceneControl.m_iMonsterTotalNum))
                {
                    isWin = true;
                    mSceneControl.IsBegin = false;
                    mSceneControl.m_bTimeOver = true;
                }
            }
            else
            {
                // Any play mode other than Time logs this error on every frame and never sets a
                // result.
                LKDebug.LogError("SceneThrough type only support scene config time mode!");
            }


            if (isWin)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
            }
            else if (isTimeOut)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
            }
        }
        #endregion
    }
    #endregion
    #region ActivityBossSceneOperatorCheckResultComp
    /// <summary>
    /// No override, so the check runs no logic. The activity boss win is handled through Win and
    /// DoActivityBossWin.
    /// </summary>
    public sealed class ActivityBossSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion

    #endregion

    #region PVEMore

        #region PVEMoreNormalSceneOperatorCheckResultComp
    public sealed class PVEMoreNormalSceneOperatorCheckResultComp : NormalSceneOperatorCheckResultCompBase
    {
    #region DoUpdate
        /// <summary>
        /// Only the client that hosts the PVEMore scene runs the normal checks, so other clients
        /// never set ResultState from here.
        /// </summary>
        public override void DoUpdate()
        {
            if (Client.CurrentScene.IsPveMoreServer)
            {
                base.DoUpdate();
            }
        }
    #endregion
    }
    #endregion
        #region CastleSceneOperatorCheckResultComp
    /// <summary>
    /// No override, so this component's check does nothing and sets no result.
    /// </summary>
    public sealed class CastleSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
        #region PushTowerSceneOperatorCheckResultComp
    public sealed class PushTowerSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
        #region GangGvGSceneOperatorCheckResultComp
    public sealed class GangGvGSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
        #region FieldBossSceneOperatorCheckResultComp
    /// <summary>
    /// No override, so this component's check does nothing. Field boss end screens come through Win
    /// using mSceneFieldBossControl.
    /// </summary>
    public sealed class FieldBossSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
#endregion



    #region PVP
    #region PVPSceneOperatorCheckResultComp
    /// <summary>
    /// No override, so this component's check does nothing and sets no result.
    /// </summary>
    public sealed class PVPSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
    #region GhostPVPSceneOperatorCheckResultComp
    public sealed class GhostPVPSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
    #region ConvoyPVPSceneOperatorCheckResultComp
    public sealed class ConvoyPVPSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
    #endregion

    #region ChallengePVEOneSceneOperatorCheckResultComp
    /// <summary>
    /// No override, so this component's check does nothing and sets no result.
    /// </summary>
    public sealed class ChallengePVEOneSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {
    }
    #endregion
    #region SoulSceneOperatorCheckResultComp
    public sealed class SoulSceneOperatorCheckResultComp : SceneOperatorCheckResultCompBase
    {

    #region DoUpdate
        /// <summary>
        /// Frame check for Soul battles. Own side counts only valid CHARACTER_WALKING actors in
        /// GROUP_SELF, while any valid GROUP_ENEMY actor counts as an enemy.
        /// </summary>
        public override void DoUpdate()
        {
            base.DoUpdate();

            //战斗开始前先不检测
            if (!mSceneControl.IsBegin || mSceneControl.IsEnd || mSceneControl.m_bWinEnd) return;

            //先判断双方死亡数量：如果队友都挂了，那么应该先判断是否可复活，不可复活则逻辑不在操作
            bool bIsWin = true;
            // bIsWin stays true only when no own-side walker is valid, and bMineReduced only when
            // no enemy is valid.
            bool bMineReduced = true;

            var mge = mSceneControl.ModelGoDicEnumerator;
            while (mge.MoveNext())
            {
                ModelGameObject modelGo = mge.Current.Value;
                if (modelGo.Valid)
                {
                    if (modelGo.GroupType == (int)CampType.GROUP_SELF && modelGo.ActorType == (int)ActorType.CHARACTER_WALKING)
                    {
                        bIsWin = false;
                    }
                    else if (modelGo.GroupType == (int)CampType.GROUP_ENEMY)
                    {
                        bMineReduced = false;
                    }
                }
            }

            // An empty own side with revives left does not end the battle. For example, with 1 of
            // 2 revives used the check returns and waits for a revive.
            if (bIsWin && mSceneControl.m_iCurrReLiveCount < mSceneControl.m_iTotalReLiveCount)
            {
                return;
            }

            // With revives spent, an empty own side or reaching the time limit means a loss. Only
            // when neither applies does the absence of enemies give a win.
            if (bIsWin || mSceneControl.m_fUseTime >= mSceneControl.m_fTotalTime)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLELOSE;
            }
            else if (bMineReduced)
            {
                mSceneControl.ResultState = (int)BattleResult.BATTLEWIN;
            }
        }

    #endregion
    }
    #endregion
    #endregion

    #region SceneOperatorContainer
    /// <summary>
    /// Holds the three components chosen for the current scene. The player-adding methods above
    /// cast IniterComp to the mode-specific initer they expect.
    /// </summary>
    private class SceneOperatorContainer
    {
        public SceneOperatorIniterCompBase IniterComp;
        public SceneOperatorCheckResultCompBase CheckResultComp;
        public SceneOperatorResultHandlerCompBase ResultHandlerComp;
    }
    #endregion
}
