/*
 * Runs the stage flow of a battle scene: force-killing the monsters still to spawn, advancing the
 * scene order when a wave is cleared, showing dialogs, handling the local role's defeat and
 * relive, and moving the scene camera between role models. It also manages pooled cross objects
 * and their session ids, the dropped-money effect queue, and loading the scene's JSON config.
 * Monster deaths are tallied in mMonsterDeathInfoListForServer by AddMonsterDeathList, and that
 * list is later sent with the scene-result messages in UIReliveHandler. m_ReliveHandler is stored
 * by HandleRoleDeathInPVEOne, UIReliveSmall, RegPushTowerReliveHandler or ReliveMsg, and it is
 * invoked by UIReliveHandler and ReliveMsg. SceneCameraControl is changed only through AddCCamera.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;
using System;
public partial class SceneControl : MonoBehaviour {
    /// <summary>
    /// Counts every monster the spawn queue has not yet shown as dead without spawning it. Then, if
    /// asked, it drops every live monster to zero life. Each pass takes one unit from the current
    /// spawn model; when that model is used up, UpdateCurrSceneModel moves to the next one, and the
    /// loop stops when none is left. For example, with 4 of 10 shown and a normal model holding 3,
    /// three passes add three deaths and leave 7 shown before the next model is read.
    /// </summary>
    public void DeathAllSceneMonster(bool needKillOtherMonsters)
    {
        Pause();
        while (m_iDisplayedMonster < m_iMonsterTotalNum)
        {
            if (m_mSceneMonModel.num <= 0)
            {
                bool hasSurplus = UpdateCurrSceneModel();
                if (!hasSurplus)
                {
                    break;
                }
            }

            // 十字军不死
            if (m_mSceneMonModel.type != "cross" && m_mSceneMonModel.num > 0)
            {
                AddMonsterDeathList(m_mSceneMonModel.GetId());
                DeathMonsterCount++;
                m_iDisplayedMonster++;
                m_mSceneMonModel.num--;
            }
            else
            {
                // A "cross" model is dropped whole by zeroing its count, so the next pass fetches
                // another model; its units are added neither to the death list nor to
                // m_iDisplayedMonster.
                m_mSceneMonModel.num = 0;
            }
        }

        if (needKillOtherMonsters)
        {
            // This applies only in PVE and PVEMORE scenes, and only to monster-group models whose
            // ActorType is not 3.
            if (SceneType == SceneControl.SceneType_PVE || SceneType == SceneControl.SceneType_PVEMORE)
            {
                var enumerator = ModelGoDicEnumerator;
                while (enumerator.MoveNext())
                {
                    var model = enumerator.Current.Value;
                    if (model.GroupType == Groups.GRoup_Monster && model.ActorType != 3)
                    {
                        // The flag is cleared first so that the following life change runs with no
                        // protection in place.
                        model.CUnderAttack.IsAnyProtecting = false;
                        model.CUnderAttack.AddLifePercent(-100, 0, false, AddLifeType.SpecialOrUIUse);
                    }
                }
            }

        }

        // Turns off the begin and spawn-check flags and pins the shown count to the total, so the
        // check in RemoveEnemy that every monster has been shown passes from now on.
        m_bSceneBegin = false;
        mNeedCheckBrushMonster = false;
        m_iReqAddMonster = 0;
        m_iDisplayedMonster = m_iMonsterTotalNum;
    }

    /// <summary>
    /// Pauses the scene and then releases each kind of live scene content in turn: enemies,
    /// crosses, traps, bullets, death records, loaded JSON, effects and the fight-related UI
    /// panels.
    /// </summary>
    public void DestoryOpenUIBefore()
    {
        Pause();

        DestroyEnemys();
        DestoryAllEnemy();
        DestoryCross();
        DestroyTrap();
        DestoryAllTrap();
        DestoryEmitterBullets();
        DestoryMonsterDeaths();
        DestoryJson();
        DestroyComboEffect();
        DestoryUIPlayerPanel();
        DestoryAttackEffects();
        DestoryGoEffect();
        DestoryDamageEffect();
        DestoryMoneyEffect();
        DestoryFightUI();
        DestoryReadyEffectUI();

		DestorySpeekPanel();
        DestroyPveCastleEffect();
    }
    
    // 根据连击数计算评星
    public int CalcStarLevelByCombo()
    {
        // The time is raised to at least 1 before it is used as a divisor, so a zero or very short
        // time cannot blow up the score.
        if (m_fUseTime < 1)
        {
            m_fUseTime = 1;
        }

        // starNum = maxCombo^Star_ComboTime * Star_mStarNum / useTime * sceneCount^Star_mSenceNum.
        // For example, with exponents 1 and 0, Star_mStarNum 10, combo 30 and time 100, the score
        // is 30*10/100*1 = 3.0, which gives 2 stars.
        float starNum = Mathf.Pow(m_iMaxCombo, CPlayerConfig.Star_ComboTime) * CPlayerConfig.Star_mStarNum / m_fUseTime * Mathf.Pow(m_Scenecount, CPlayerConfig.Star_mSenceNum);

        // The score maps to 3 stars above 3, 1 star below 1, and 2 stars otherwise, so a score of
        // exactly 3 or exactly 1 still gives 2.
        if (starNum > 3)
        {
            return 3;
        }
        if (starNum < 1)
        {
            return 1;
        }
        return 2;
    }
    /// <summary>
    /// Loads a GameObject prefab from a Resources path on every call, with no caching here; a null
    /// name returns null without loading, and Resources.Load returns null for a path it cannot
    /// find.
    /// </summary>
    public GameObject GetPrefab(string name)
    {
        if (name != null)
        {
            GameObject prefab = (GameObject)(Resources.Load(name, typeof(GameObject)));
            return prefab;
        }
        return null;
    }
    // 取得Bullet Prefab
    public GameObject GetBulletPrefab()
    {
        // The prefab is loaded on first use and then reused. If the load returned null, the field
        // stays null and the next call tries again; the buffer, cross and trap getters below
        // follow the same pattern.
        if (m_gBulletPrefab == null)
        {
            m_gBulletPrefab = GetPrefab("Prefab/Bullets/Bullet");
        }
        return m_gBulletPrefab;
    }
    // 取得Buffer Prefab
    public GameObject GetBufferPrefab()
    {
        if (m_gBufferPrefab == null)
        {
            m_gBufferPrefab = GetPrefab("Prefab/Buffer/Buffer");
        }
        return m_gBufferPrefab;
    }
    // 取得十字架Prefab
    public GameObject GetCrossPrefab()
    {
        if (m_gCrossPrefab == null)
        {
            m_gCrossPrefab = GetPrefab("Prefab/Cross/Cross");
        }
        return m_gCrossPrefab;
    }
    // 取得陷阱Prefab
    public GameObject GetTrapPrefab()
    {
        if (m_gTrapPrefab == null)
        {
            m_gTrapPrefab = GetPrefab("Prefab/Trap/Trap");
        }
        return m_gTrapPrefab;
    }
    // 移除朋友
    public void RemoveFriend(long sessionId, bool isClear = false)
    {
        // Retires a friendly model: it stops its buff effects, marks it invalid and hides its name
        // and its fairy. The model stays in mAllModelGoDic unless isClear is true.
        ModelGameObject friend = this.GetModelGo(sessionId);
        if (friend != null)
        {
            // 停掉Buffer特效
            friend.CBuffer.StopAllEffects();
            // 标记此模型为非激活状态
            friend.Valid = false;
            // 隐藏名字
            if (friend.CName != null)
            {
                friend.CName.Visible = false;
            }
            // 隐藏神兽
            if (friend.CFairy != null)
            {
                friend.CFairy.Visible = false;
            }

            // Camera handover happens only in non-arena PVEMORE scenes and in seven-PK PVP.
            if ((SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType != SceneType_PVEMOREARENA
                ) || (SceneType == SceneType_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK))
            {
                // The camera moves when the removed model is the local role, when there is no
                // local role model, or when the local role is invalid and the removed model holds
                // the camera.
                bool passCamera = false;
                if (friend.SessionId == Client.ClientRole.role_id)
                {
                    passCamera = true;
                }
                else if (RoleModelGo == null || (!RoleModelGo.Valid && HaveCCamera(friend)))
                {
                    passCamera = true;
                }

                if (passCamera)
                {
                    RemoveCCamera(friend);

                    // friend was marked invalid above, so it cannot be picked here. If no valid role
                    // remains, AddCCamera(null) leaves SceneCameraControl null.
                    AddCCamera(RandomGObj());
                }
            }

            if (isClear)
            {
                this.mAllModelGoDic.Remove(friend.SessionId);
            }
        }
    }

    /// <summary>
    /// Tries the left panel first and tries the right panel only when the left one did not find the
    /// id.
    /// </summary>
    public void RemoveUIPlayerInfo(long id)
    {
        if (!RemoveUIPlayerInfo(id, UILPlayerPanel))
        {
            RemoveUIPlayerInfo(id, UIRPlayerPanel);
        }
    }
    public bool RemoveUIPlayerInfo(long id, UIPlayerPanel playerPanel)
    {
        if (playerPanel != null)
        {
            // This applies only in PVEMORE and PVP; the entry is hidden, not removed, and any
            // other scene type returns false.
            if (SceneType == SceneType_PVEMORE || SceneType == SceneType_PVP)
            {
                UIPlayerInfo playerInfo = playerPanel.GetPlayerInfo(id);
                if (playerInfo != null)
                {
                    playerInfo.Visible = false;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first model, in dictionary enumeration order, that has actor type 0, is valid,
    /// is not the local role and carries a CameraControl; returns null if none does. ReliveMsg uses
    /// it to find who holds the camera while the local role is down.
    /// </summary>
    public ModelGameObject GetHaveCCameraObj()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var model = enumerator.Current.Value;
            if (model.ActorType == 0 && model.Valid && model.SessionId != Client.ClientRole.role_id && HaveCCamera(model))
            {
                return model;
            }
        }

        return null;
    }

    /// <summary>
    /// Only checks whether the component is present; its Working flag is not examined.
    /// </summary>
    public bool HaveCCamera(ModelGameObject obj)
    {
        if (obj != null)
        {
            CameraControl cameraControl = obj.GObject.GetComponent<CameraControl>();

            if (cameraControl != null)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Does nothing for a null model or for a model without a CameraControl.
    /// </summary>
    public void RemoveCCamera(ModelGameObject mr)
    {
        if (mr != null)
        {
            CameraControl cameraControl = mr.GObject.GetComponent<CameraControl>();
            if (cameraControl != null)
            {
                // Destroy takes effect at the end of the frame. Until then GetComponent on this
                // object still returns the cameraControl.
                UnityEngine.Object.Destroy(cameraControl);
            }
        }
    }

    /// <summary>
    /// Despite the name, this returns the first valid model of the role group and role actor type
    /// in dictionary enumeration order, or null if there is none.
    /// </summary>
    public ModelGameObject RandomGObj()
    {
        var enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            var model = enumerator.Current.Value;
            if (model.GroupType == Groups.GRoup_Role && model.ActorType == ActorTypes.ActorType_Role && model.Valid)
            {
                return model;
            }
        }

        return null;
    }
    /// <summary>
    /// Never attaches in arena PVEMORE scenes, and elsewhere attaches only when no scene camera is
    /// currently set.
    /// </summary>
    public void AddReliveCam(ModelGameObject mr)
    {
        if (!(SceneType == SceneControl.SceneType_PVEMORE && Client.CurrentScene.PveMoreType == SceneControl.SceneType_PVEMOREARENA))
        {
            if (SceneCameraControl == null)
            {
                AddCCamera(mr);
            }
        }
    }
    /// <summary>
    /// SceneCameraControl is cleared first, so passing null leaves the scene with no camera. An
    /// existing CameraControl is reused with its Working state unchanged; only a newly added one is
    /// set to Working.
    /// </summary>
    public CameraControl AddCCamera(ModelGameObject mr)
    {
        SceneCameraControl = null;

        if (mr != null)
        {
            CameraControl camComponent = mr.GObject.GetComponent<CameraControl>();
            if (camComponent == null)
            {
                camComponent = mr.GObject.AddComponent<CameraControl>();
                camComponent.Working = true;
            }

            SceneCameraControl = camComponent;
        }

        return SceneCameraControl;
    }

    /// <summary>
    /// 增加已死的小怪列表
    /// </summary>
    /// <param name="modelId"></param>
    private void AddMonsterDeathList(int modelId)
    {
        // Linear search by monster id. A repeated id increments the matching entry and a new id
        // appends an entry with count 1; deaths of ids 5, 5 and 7 give {5:2, 7:1}.
        foreach (PBMonsterCount data in mMonsterDeathInfoListForServer)
        {
            if (data != null && data.monster_id == modelId)
            {
                data.count++;
                return;
            }
        }

        PBMonsterCount monsterCount = new PBMonsterCount();
        monsterCount.count = 1;
        monsterCount.monster_id = modelId;
        mMonsterDeathInfoListForServer.Add(monsterCount);
    }

    /// <summary>
    /// Moves the scene to the given order, sets the right bound for it, stops spawn checks and
    /// plays the GO effect. The local role is then sent 3750 units further along x.
    /// </summary>
    public void PlayGoAndSetSceneOrder(int sceneOrder)
    {
        if (m_iCurrOrder != sceneOrder)
        {
            m_iCurrOrder = sceneOrder;
        }
        SetRightRange(m_iCurrOrder);
        m_bSceneBegin = false;
        mNeedCheckBrushMonster = false;
        GoEffect.Play();

        if (RoleModelGo != null)
        {
            Vector3 pos = RoleModelGo.GObject.transform.position;
            pos.x += 3750f;
            RoleMovePosition(pos);
        }
    }

    /// <summary>
    /// Resumes play after a dialog closes. Dialog type 2, as set by the end-of-order dialog in
    /// RemoveEnemy, advances the order; any other type switches the role's auto AI to fighting when
    /// in show mode at attack order 1.
    /// </summary>
    public void DialogEnd()
    {
        mIsShowingDialog = false;

        ResumePause();
        // The order is captured before the increment below, so crosses are closed for the order
        // whose dialog just ended, not for the new one.
        int endedOrder = m_iCurrOrder;


        if (m_iDialogType == 2)
        {
            m_iCurrOrder += 1;
            // When EndAddCross returns true, the method stops here and skips cross closing, the
            // trap skill and the helper UI.
            if (EndAddCross(CurrAttackOrder))
            {
                return;
            }

            if (CurrAttackOrder < mTotalOrderCount && SceneType == SceneType_PVE)
            {
                SetRightRange(m_iCurrOrder);
                GoEffect.Play();
            }
        }
        else if (RoleModelGo != null && IsShowScene() && CurrAttackOrder == 1)
        {
            RoleModelGo.PlayerAutoAIController.ChangeFightState(true);
        }

        // The count is read once, so entries added to the list during the loop are not visited.
        // Only visible type-1 crosses of the ended order are closed.
        int crossCount = CrossControlList.Count;
        for (int i = 0; i < crossCount; i++)
        {
            CrossControl cross = CrossControlList[i];
            if (cross != null && cross.Visible && cross.SceneOrderId == endedOrder && cross.Data.CrossType == 1)
            {
                cross.EndOperate();
            }
        }

        PlayTrapSkill();

        // The helper UI is shown only in the default scene and only at attack order 1.
        if (m_iSceneId == CPlayerConfig.DefaultScene && CurrAttackOrder == 1)
        {
            DisplayHelperUI();
        }
    }
    
    public int GetCurrOrder()
    {
        return m_iCurrOrder;
    }
    /// <summary>
    /// A null array gives false; the comparison uses string equality, so a null value matches a
    /// null entry.
    /// </summary>
    public bool ContainsStr(string[] strs, string value)
    {
        if (strs != null)
        {
            foreach (string str in strs)
            {
                if (str == value)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HasTheQuest(int taskId)
    {
        return Client.QuestMgr.ContainsQuest(taskId);
    }
    public bool HadPassTheScene(int sceneId)
    {
        return Client.BattleMgr.ContainsPassedScene(sceneId);
    }
    // 添加对话UI
    private void InitUIDialog(int dialogID)
    {
        // The dialog prefab is loaded again on each call and added under CenterObj. Anchors and
        // AutoSize components, inactive ones included, are pointed at the scene UI camera before
        // the dialog is displayed.
        GameObject prefab = (GameObject)(Resources.Load("Prefab/Scene/" + DialogPrefabName, typeof(GameObject)));
        GameObject dialogObject = NGUITools.AddChild(CenterObj, prefab);
        UIDialogPanel dialog = dialogObject.GetComponent<UIDialogPanel>();

        UIAnchor[] uis = dialogObject.GetComponentsInChildren<UIAnchor>(true);
        if (uis.Length > 0)
        {
            for (int i = 0; i < uis.Length; i++)
            {
                uis[i].uiCamera = SceneUICamera;
            }
        }

        AutoSize[] autos = dialogObject.GetComponentsInChildren<AutoSize>(true);
        if (autos.Length > 0)
        {
            for (int i = 0; i < autos.Length; i++)
            {
                autos[i].cam = SceneUICamera;
                autos[i].root = RootTrans;
            }
        }

        dialog.DisplayDialog(dialogID);
        // DialogEnd clears this flag again.
        mIsShowingDialog = true;
    }
    // 显示聊天对话
    private bool ShowChatDialog(int id, int type, CrossControl ccross = null)
    {
        // Dialogs appear only in PVE, for a positive id, and only while the scene's task is among
        // the held quests. IsBegin, the trap stop and m_iDialogType are applied before the content
        // lookup, so they stay in effect even when the method returns false.
        if (id > 0 && SceneType == SceneType_PVE && HasTheQuest(mCurrentSceneTaskId))
        {
            IsBegin = false;
            StopAllTrap();
            m_iDialogType = type;

            LKJsonObj dialogContent = GetDialogObj(id);
            if (dialogContent != null)
            {
                // The dialog to show is chosen by occupation, so occupation 2 reads the key
                // "dialog_2", and its string value must parse as a positive number.
                string key = "dialog_" + Client.ClientRole.occupation;
                if (dialogContent.ContainsKey(key))
                {
                    int dialogID = Convert.ToInt32((string)dialogContent[key]);
                    if (dialogID > 0)
                    {
                        if (UIExitButton != null)
                        {
                            UIExitButton.SetActive(false);
                        }
                        InitUIDialog(dialogID);
                        return true;
                    }
                }
            }
        }

        return false;
    }
    // PVE副本Role死掉的时候调用，回调是复活用的
    public void HandleRoleDeathInPVEOne(UIRelive.OperateDHandler handler, bool auto = false)
    {
        // The handler is stored for UIReliveHandler. The loss summary then calls UIReliveHandler
        // with the player's choice, while role controls are hidden and the combo is reduced.
        m_ReliveHandler = handler;

        LoadSummaryUI();
        SummaryResultUI.Lose(UIReliveHandler, auto, true);
        DisplayMainRoleOperate(false);
        ReduceCombo();
    }

    /// <summary>
    /// The PlayerControl is always enabled here, whatever value display has; MainRoleWating instead
    /// disables it and sets it to waiting.
    /// </summary>
    public void DisplayMainRoleOperate(bool display)
    {
        if (RoleModelGo != null)
        {
            PlayerControl control = RoleModelGo.GObject.GetComponent<PlayerControl>();
            if (control != null)
            {
                control.DisplayOperate = display;
                control.enabled = true;
            }
        }
    }
    private void MainRoleWating()
    {
        if (RoleModelGo != null)
        {
            PlayerControl control = RoleModelGo.GObject.GetComponent<PlayerControl>();
            if (control != null)
            {
                control.DisplayOperate = true;
                control.enabled = false;
                control.Waiting = true;
            }
        }
    }

    /// <summary>
    /// RELIVE only sends the relive request for this scene; the local relive steps are in
    /// ReliveMsg. Any other choice runs only when a handler is stored.
    /// </summary>
    public void UIReliveHandler(ELoseOperateType type)
    {
        if (type == ELoseOperateType.RELIVE)
        {
            CClientSendMessage.SendSceneRelive(this.m_iSceneId);
        }
        else if (m_ReliveHandler != null)
        {
            m_ReliveHandler(type);
            // In PVE a loss stops the music, plays the failure sound and reports the result: the
            // activity state sends an activity quit, and otherwise the message is chosen by the
            // single-PVE subtype.
            if (SceneType == SceneType_PVE)
            {
                BackMusic.Instance.Stop();
                BackMusic.Instance.Play(BattleFailedAudioPath, false);
                if (Client.Instance.CurrentState == EClientState.E_CS_Activity)
                {
                    SwitchPlayerOperator(false);
                    CClientSendMessage.SendActivityQuitScene(Client.CurrentScene.ID, 0);
                }
                else
                {
                    if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_GODPOWER)
                    {
                        CClientSendMessage.SendGodWeaponOutScene(Client.CurrentScene.ID, 0);
                    }
                    else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_WING)
                    {
                        CClientSendMessage.SendWingOutScene(false);
                    }
                    else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_ACTIVITY_BOSS)
                    {
                        CClientSendMessage.SendActivityBossSceneOut();
                    }
                    else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ACHIEVE)
                    {
                        CClientSendMessage.SendAchieveBattleEnd(Client.CurrentScene.ID, false);
                    }
                    else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_SceneThrough)
                    {
                        // The time level is computed from the use time truncated to whole seconds.
                        CClientSendMessage.SendSceneThroughPassed(false,
                            (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex,
                            SummaryTimeLevel.GetTimeLevel((int)m_fUseTime));
                    }
                    else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_ZODIAC)
                    {
                        // Zodiac and ordinary scenes send star level, combo level, elapsed time,
                        // the per-monster death list and the boss id.
                        int starLevel = CalcStarLevelByCombo();
                        int comboLevel = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                        CClientSendMessage.SendConstellationPassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0,
                            (int)m_fUseTime, comboLevel, starLevel, mMonsterDeathInfoListForServer, 0, m_iBossId);
                    }
                    else
                    {
                        int starLevel = CalcStarLevelByCombo();
                        int comboLevel = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
                        // The only difference between these two sends is the third argument, 1 for
                        // the default scene and 0 otherwise.
                        if (m_iSceneId == CPlayerConfig.DefaultScene)
                        {
                            CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 1, (int)m_fUseTime, comboLevel, starLevel, mMonsterDeathInfoListForServer, 0, m_iBossId);
                        }
                        else
                        {
                            CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)m_fUseTime, comboLevel, starLevel, mMonsterDeathInfoListForServer, 0, m_iBossId);
                        }
                    }
                }
                if (UIExitButton != null)
                {
                    UIExitButton.SetActive(false);
                }
                Client.GuideMgr.OnPVEFailed();

                // After reporting, the client loads the level that matches the subtype; the wing
                // subtype requests wing data instead of loading a level.
                if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_GODPOWER)
                {
                    Client.Instance.AsyncLoadLevel("GodWeapon", EClientState.E_CS_GodWeapon);
                    Client.Instance.IsOpenGwBattleMap = true;
                }
                else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_WING)
                {
                    Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WING_GET_DATA);
                }
                else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_SceneThrough)
                {
                    Client.Instance.AsyncLoadLevel("SceneThrough", EClientState.E_CS_SceneThrough);
                }
                else
                {
                    Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                }
            }
            // The summary is destroyed, the scene is marked ended and paused for every non-relive
            // choice that has a handler, not only in PVE.
            DestorySummaryResultUI();
            IsEnd = true;
            Pause();
        }
    }
    /// <summary>
    /// Only type 1 sends a relive request; every other value is ignored.
    /// </summary>
    public void UIReliveSmallHandler(int type)
    {
        if (type == 1)
        {
            CClientSendMessage.SendSceneRelive(this.m_iSceneId);
        }
    }
    // 复活
    public void ReliveMsg(int reliveCount)
    {
        // Applies a granted relive: it clears the death flags, stores the relive count and
        // restores the role's controls.
        IsSendDeadMsg = false;
        NeedStopTiming = false;
        m_iCurrReLiveCount = reliveCount;
        DisplayMainRoleOperate(true);

        if (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType != SceneType_PVEMOREARENA)
        {
            // In non-arena PVEMORE the camera is taken from the player holding it, and the local
            // role is placed at that player's position, set working and shown by name. These three
            // steps happen only when such a holder exists; the camera always goes back to the
            // local role.
            ModelGameObject cameraHolder = GetHaveCCameraObj();
            RemoveCCamera(cameraHolder);

            if (RoleModelGo != null)
            {
                if (cameraHolder != null)
                {
                    RoleModelGo.GObject.transform.position = cameraHolder.GObject.transform.position;
                    RoleModelGo.Working = true;
                    if (RoleModelGo.CName != null)
                    {
                        RoleModelGo.CName.Visible = true;
                    }
                }
                AddCCamera(RoleModelGo);
            }

            // SceneStatue 1 puts the role into waiting with its control disabled; any other value
            // resets SceneStatue to -1 and hides the scene message.
            if (SceneStatue == 1)
            {
                MainRoleWating();
            }
            else
            {
                SceneStatue = -1;
                if (mUISceneMessageComp != null)
                {
                    mUISceneMessageComp.Visible = false;
                }
            }
        }

        if (RoleModelGo != null)
        {
            // Arena PVEMORE, and PVP whose PveMoreType is 6, replace the stored handler with the
            // role's own relive handler before it is invoked.
            if (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType == SceneType_PVEMOREARENA)
            {
                m_ReliveHandler = RoleModelGo.CUnderAttack.DoWhenRoleReliveInFieldBoss;
            }
            else if (SceneType == SceneType_PVP && Client.CurrentScene.PveMoreType == 6)
            {
                m_ReliveHandler = RoleModelGo.CUnderAttack.DoWhenRoleReliveInGangGvG;
            }
        }

        if (m_ReliveHandler != null)
        {
            m_ReliveHandler(ELoseOperateType.RELIVE);
        }

        DestorySummaryResultUI();
        m_bSetMainAi = true;
    }

    public void UIReliveSmall(UIRelive.OperateDHandler handler, bool auto = false)
    {
        // Returns without change once the relive count equals the total. The handler is stored
        // only after this check.
        if (m_iCurrReLiveCount == m_iTotalReLiveCount)
        {
            return;
        }

        m_ReliveHandler = handler;
        // The small relive panel is created only when an object named LeftInfo exists, and a new
        // instance is made on every call.
        GameObject leftInfo = GameObject.Find("LeftInfo");
        if (leftInfo != null)
        {
            GameObject prefab = GetPrefab("Prefab/Scene/ReliveSmall");
            if (prefab != null)
            {
                Transform prefabTransform = prefab.transform;
                GameObject reliveSmall = (GameObject)UnityEngine.Object.Instantiate(prefab, prefabTransform.position, prefabTransform.rotation);
                if (reliveSmall != null)
                {
                    reliveSmall.transform.parent = leftInfo.transform;
                    // The local position is taken from the prefab's world position, and rotation
                    // and scale are copied the same way.
                    reliveSmall.transform.localPosition = prefabTransform.position;
                    reliveSmall.transform.localRotation = prefabTransform.rotation;
                    reliveSmall.transform.localScale = prefabTransform.localScale;

                    mUISmallReliveComp = reliveSmall.GetComponent<UISmallRelive>();
                    mUISmallReliveComp.Display(m_iTotalReLiveCount, m_iCurrReLiveCount, UIReliveSmallHandler, auto);
                    DisplayMainRoleOperate(false);

                    if (SceneType == SceneType_PVEMORE)
                    {
                        float x = 434f;
                        float y = -17f;
                        float z = reliveSmall.transform.localPosition.z;
                        reliveSmall.transform.localPosition = new Vector3(x, y, z);
                    }
                    else if (SceneType == SceneType_PVE && Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_Soul)
                    {
                        // The parent setter keeps world position, so the z read next is the
                        // panel's local z under CenterObj; x and y are then fixed at -35 and 230.
                        reliveSmall.transform.parent = CenterObj.transform;
                        float x = -35f;
                        float y = 230f;
                        float z = reliveSmall.transform.localPosition.z;
                        reliveSmall.transform.localPosition = new Vector3(x, y, z);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only stores the handler; nothing is shown.
    /// </summary>
    public void RegPushTowerReliveHandler(UIRelive.OperateDHandler handler)
    {
        m_ReliveHandler = handler;
    }
    /// <summary>
    /// Linear search of the scene's dialog entries for one whose string "id" field parses to the
    /// given id. A non-positive id, or no dialog list, returns null.
    /// </summary>
    public LKJsonObj GetDialogObj(int id)
    {
        if (id > 0 && mSceneDialogContentList != null)
        {
            for (int i = 0; i < mSceneDialogContentList.Length; i++)
            {
                LKJsonObj dialogContent = mSceneDialogContentList[i];
                if (dialogContent != null)
                {
                    if (Convert.ToInt32((string)dialogContent["id"]) == id)
                    {
                        return dialogContent;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Generates a cross session id. Server crosses use the room's band [ (room+1)*base,
    /// (room+2)*base ), and local ones use [0, base). With base 10000 and room 0, the server
    /// counter going to 1 gives 10001, and a result at or past 20000 is reset to 10000. Loaded
    /// crosses get 0.
    /// </summary>
    private long GetCrossSession(bool bLocal, bool bLoad)
    {
        long nSession = 0;
        long nBeginIndex = (Client.Instance.PveRoomIndex + 1) * mCrossSessionIdBase;
        long nEndIndex = (Client.Instance.PveRoomIndex + 2) * mCrossSessionIdBase;
        // 本地加载的
        if (bLocal)
        {
            nBeginIndex = 0;
            nEndIndex = mCrossSessionIdBase;
        }

        if (!bLoad)
        {
            if (bLocal)
            {
                Client.Instance.PveLocalSessionID += 1;
                nSession = Client.Instance.PveLocalSessionID;
            }
            else
            {
                Client.Instance.PveSessionID += 1;
                nSession = nBeginIndex + Client.Instance.PveSessionID;
            }

            // 超过了最大值,从头算
            if (nSession >= nEndIndex)
            {
                nSession = nBeginIndex;
            }
        }

        return nSession;
    }
    // 添加十字架
    public CrossControl AddCross(int id, bool bLocal = false, bool bLoad = false)
    {
        // Type-1 crosses are not created once this scene has been passed.
        if (id > 0)
        {
            ModelCross mc = mBattleCacheContainer.GetModelCross(id);
            if (mc.CrossType == 1 && this.HadPassTheScene(Client.CurrentScene.ID))
            {
                return null;
            }

            if (!bLoad)
            {
                // 从爪子列表中寻找可用的
                foreach (CrossControl ccross in CrossControlList)
                {
                    // Unless loading, the first hidden cross in the list is reused and initialised
                    // with the new id; ClearOrderCross is what hides crosses for reuse.
                    if (ccross != null && ccross.Visible == false)
                    {
                        ccross.Init(id);
                        // NeedSendMsg is reassigned only when the reused cross's session is not
                        // positive after Init; otherwise it keeps its earlier value.
                        if (ccross.SessionId <= 0)
                        {
                            if (SceneType == SceneType_PVEMORE)
                            {
                                ccross.NeedSendMsg = NeedSendMessageInPveMore;
                            }
                            else
                            {
                                ccross.NeedSendMsg = false;
                            }
                        }
                        ccross.SessionId = GetCrossSession(bLocal, bLoad);
                        return ccross;
                    }
                }
            }

            GameObject crossPrefab = GetCrossPrefab();
            Transform trans = crossPrefab.transform;
            // No hidden cross was free, or this is a load, so a new instance is made and kept in
            // CrossControlList for later reuse.
            GameObject crossObject = (GameObject)Instantiate(crossPrefab, trans.position, trans.rotation);
            if (crossObject != null)
            {
                CrossControl ccControl = crossObject.GetComponent<CrossControl>();
                ccControl.Init(id);

                ccControl.SessionId = GetCrossSession(bLocal, bLoad);

                CrossControlList.Add(ccControl);
                if (SceneType == SceneType_PVEMORE)
                {
                    ccControl.NeedSendMsg = NeedSendMessageInPveMore;
                }
                else
                {
                    ccControl.NeedSendMsg = false;
                }
                return ccControl;
            }
        }
        return null;
    }
    // order清除十字架
    public void ClearOrderCross(int orderId)
    {
        // Hides the visible crosses of the order, which makes them available for reuse by
        // AddCross; it does nothing for non-positive ids.
        if (orderId > 0)
        {
            foreach (CrossControl cc in CrossControlList)
            {
                if (cc != null && cc.Visible && cc.SceneOrderId == orderId)
                {
                    cc.Visible = false;
                }
            }
        }
    }
    // order Enemy
    public void ClearOrderEnemy(int orderId)
    {
        // Matching session ids are collected first and removed after enumeration ends, so the
        // collection is not changed while it is being enumerated.
        if (orderId > 0)
        {
            List<long> tList = new List<long>();
            var enumerator = ModelGoDicEnumerator;
            while (enumerator.MoveNext())
            {
                var model = enumerator.Current.Value;
                if (model.GroupType == Groups.GRoup_Monster && model.Valid && model.SceneOrderId == orderId)
                {
                    tList.Add(model.SessionId);
                }
            }

            foreach (long monster in tList)
            {
                this.mAllModelGoDic.Remove(monster);
            }
        }
    }

    // 清除所有子弹
    public void ClearAllBullet()
    {
        // Only bullet entries that are active, working and of type BulletControl are cleared;
        // other entries are skipped.
        for (int i = 0; i < this.m_lCBullets.Count; i++)
        {
            BulletControl bc = this.m_lCBullets[i] as BulletControl;
            if (bc != null && bc.gameObject.activeSelf && bc.Working)
            {
                bc.Clear();
            }
        }
    }

    public void DiaoQian(Vector3 position, int originDepth)
    {
        // The amount is added to the role right away, and the visual is queued. The count travels
        // in the vector's z, so a drop of 25 at (100, 200) is queued as (100, 200, 25).
        int count = GetDropMoney();
        if (count > 0 && RoleModelGo != null)
        {
            RoleModelGo.GainedDropMoney += count;
            EffectControl control = GetCEffect(DropMoneyEffectId, true);
            if (control != null)
            {
                control.PlayEffect(DropMoneyEffectId, -1, position.x, position.y, originDepth, PlayAddMoneyEffectCallback, false);
            }
            mDropMoneyStructQueue.Enqueue(new Vector3(position.x, position.y, count));
        }
    }

    /// <summary>
    /// Queue entries are taken in first-in, first-out order, independent of effectId. z is rounded
    /// back to the count and zeroed, so the add-money effect plays at (x, y, 0).
    /// </summary>
    private void PlayAddMoneyEffectCallback(int effectId)
    {
        if (mDropMoneyStructQueue.Count > 0)
        {
            Vector3 v = mDropMoneyStructQueue.Dequeue();
            int count = Mathf.RoundToInt(v.z);
            v.z = 0;

            addMoneyEffect.Play(count, v);
        }
    }

    public void AddSceneCross(int id, long session, int orderId, Vector3 position, int outType, int dir, float zoom, int count)
    {
        // All arguments must be positive. AddCross generates a session, and this method then
        // overwrites it with the given one.
        if (id > 0 && session > 0 && orderId > 0 && count > 0)
        {
            CrossControl cross = AddCross(id);
            if (cross != null)
            {
                cross.SceneOrderId = orderId;
                cross.SessionId = session;
                cross.Count = count;
                cross.Enter(position, dir, zoom);
            }
        }
    }

    public void SceneClearCross(int id, long session, long targetSession)
    {
        // Acts only on the first visible cross that has this session and data: type 2 ends with
        // the target session, types 1 and 3 end their operation, and other types do nothing.
        if (id > 0 && session > 0)
        {
            foreach (CrossControl cross in CrossControlList)
            {
                if (cross != null && cross.SessionId == session && cross.Data != null && cross.Visible)
                {
                    switch (cross.Data.CrossType)
                    {
                        case 2:
                            {
                                cross.BloodEndMsg(targetSession);
                                break;
                            }

                        case 3:
                            {
                                cross.EndOperateMsg();
                                break;
                            }

                        case 1:
                            {
                                cross.EndOperateMsg();
                                break;
                            }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the position of the first type-5 cross in the list, whether visible or not, or
    /// Vector3.zero if there is none.
    /// </summary>
    public Vector3 GetChuanSongPos()
    {
        foreach (CrossControl cross in CrossControlList)
        {
            if (cross != null && cross.Data.CrossType == 5)
            {
                return cross.transform.position;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The number of monsters counted before the current attack order; a value of 0 or less means
    /// that wave is cleared.
    /// </summary>
    private int ExistMonsterCount
    {
        get { return GetBeforeMonsterCount(CurrAttackOrder); }
    }

    public void RemoveEnemy(long id)
    {
        // Hides the removed monster's name, fairy and speech. Removal from mAllModelGoDic depends
        // on the mode: PVE, non-tower non-arena PVEMORE, and seven-PK PVP remove it.
        ModelGameObject model = this.GetModelGo(id);
        if (model != null)
        {
            if (model.CMonsterAi != null)
            {
                model.CMonsterAi.m_bStartSpeek = false;
            }

            if (model.CName != null)
            {
                model.CName.Visible = false;
            }

            if (model.CFairy != null)
            {
                model.CFairy.Visible = false;
            }

            if (SceneType == SceneType_PVE || (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_MORE_PUSH_TOWER && Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_BALANCE_TOWER && Client.CurrentScene.PveMoreType != SceneType_PVEMOREARENA))
            {
                this.mAllModelGoDic.Remove(id);
            }
            if (SceneType == SceneType_PVP && Client.CurrentScene != null && Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK)
            {
                if (this.mAllModelGoDic.ContainsKey(id))
                {
                    this.mAllModelGoDic.Remove(model.SessionId);
                }

                mBattleCacheContainer.RemoveBattleModelsContainer(model.SessionId);
            }

            // This count goes up for every removed model, whatever the mode.
            DeathMonsterCount += 1;

            if (model.CUnderAttack != null && model.CUnderAttack.Data != null && model.ActorType == ActorTypes.ActorType_Boss)
            {
                ResumePause();
            }

            if (SceneType == SceneType_PVE || (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_DEFAULT))
            {
                // Deaths are recorded only in PVE and default PVEMORE. The wave counts as done
                // when no monsters remain before either the attack order or the current order and
                // all monsters have been shown.
                AddMonsterDeathList(model.CMove.Data.Id);
                if (ExistMonsterCount <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum && GetBeforeMonsterCount(m_iCurrOrder) <= 0)
                {
                    m_bSceneBegin = false;
                    mNeedCheckBrushMonster = false;
                    // If an end dialog is shown, the method returns here, before Valid is set to
                    // false, and DialogEnd continues the order advance.
                    if (SceneType == SceneType_PVE && m_iDialogEndId > 0 && ShowChatDialog(m_iDialogEndId, 2, null))
                    {
                        return;
                    }

                    if (SceneType == SceneType_PVE || SceneType == SceneType_PVEMORE)
                    {
                        m_iCurrOrder += 1;
                    }

                    // The next order is started only while orders remain, and only in PVE or in
                    // server-run PVEMORE.
                    if (CurrAttackOrder < mTotalOrderCount)
                    {
                        if (SceneType == SceneType_PVE || (SceneType == SceneType_PVEMORE && Client.CurrentScene.IsPveMoreServer))
                        {
                            SetRightRange(m_iCurrOrder);
                            GoEffect.Play();
                            ResumePause();
                            // With more than one role in PVEMORE, the local role moves 3750 units
                            // ahead, and the new order is sent when messages are enabled.
                            if (SceneType == SceneType_PVEMORE && GetGroupCount(Groups.GRoup_Role) > 1)
                            {
                                if (RoleModelGo != null)
                                {
                                    Vector3 pos = RoleModelGo.GObject.transform.position;
                                    pos.x += 3750f;
                                    RoleMovePosition(pos);
                                }
                                if (NeedSendMessageInPveMore)
                                {
                                    CClientSendMessage.SendPveGo(m_iCurrOrder);
                                }
                            }
                        }
                    }
                }
            }
            model.Valid = false;
        }
    }

    public int CurrOrder
    {
        get { return m_iCurrOrder; }
    }

    public void LoadSceneConfig(string name)
    {
        if (name != null)
        {
            // Reads the scene's JSON config by name and logs an error if the data cannot be
            // loaded. Every numeric field is stored as a string and converted.
            object sceneData = DataLoader.Instance.LoadData("Data/Scenes/" + name);
            if (sceneData == null)
            {
                UnityEngine.LKDebug.LogError("obj is null, when load " + "Data/Scenes/" + name);
                return;
            }
            // UTF-8
            string strUTF8 = sceneData.ToString();

            if (strUTF8 != null)
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(strUTF8);
                strUTF8 = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);

                LKJson json = new LKJson();
                LKJsonObj sceneConfig = json.DeSerializer(strUTF8);
                if (sceneConfig != null)
                {
                    mCurrentSceneTaskId = Convert.ToInt32((string)sceneConfig["has_task"]);
                    mCurrentSceneId = Convert.ToInt32((string)sceneConfig["scene_id"]);
                    // 如果是初次读取本场景，则设置场景ID和类型
                    if (m_sSceneConfigNameOne == m_sSceneConfigName)
                    {
                        m_iSceneId = mCurrentSceneId;
                        m_iTotalReLiveCount = CDataMgr.GameScene.GetData<int>(m_iSceneId, WDB_GameSceneField.Relive);
                        mScenePlayType = Convert.ToInt32((string)sceneConfig["type"]);
                        // 副本限定时间
                        m_fTotalTime = Convert.ToInt32((string)sceneConfig["time"]) / 1000.0f;
                        m_iTotalMonster = Convert.ToInt32((string)sceneConfig["total_monster"]);
                    }

                    mOrderBeginXPos = Convert.ToInt32((string)sceneConfig["order_begin_x_position"]);
                    mRoleBeginXPos = Convert.ToInt32((string)sceneConfig["role_begin_x_position"]);
                    // Per-order fields are read on every load, while the scene id, relive total,
                    // play type, time and monster total are read only on the first config.
                    mSceneSegmentContentList = sceneConfig["scene_segments"];
                    // 如果有对话
                    if (sceneConfig.ContainsKey("scene_dialogs"))
                    {
                        // When the key is absent, the previous dialog list is kept.
                        mSceneDialogContentList = sceneConfig["scene_dialogs"];
                    }

                    // Each scene segment is one order, so the number of segments sets the total
                    // order count.
                    mTotalOrderCount = mSceneSegmentContentList.Length;
                    LoadSceneCfgAsset(mSceneSegmentContentList);
                }
            }
        }
    }
}
