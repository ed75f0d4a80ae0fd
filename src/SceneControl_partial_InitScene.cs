/*
 * Builds the fighters and pooled objects of a battle scene for SceneControl. The scene init
 * methods walk Client.PlayerList and build a ModelPlayer from the player config row for each
 * profession. They fill it from server data, or from the local role's own state, and pass it to
 * InitFriendGamObj or InitEnemyGamObj. Those call CreatePlayer to spawn the prefab, place it on an
 * edge of m_Range, add wing, name tag, AI and fairy, and register it in mAllModelGoDic. InitScene
 * loads one wave segment's settings into fields the spawning code reads. Bullets and attack
 * effects are pooled and reused while their Working flag is false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_protocol;

public partial class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Sets up a co-op PVE scene in which every listed player becomes a friendly model on one side.
    /// The local role's data comes from Client.ClientRole, CurPlayerBattleAttr and RoleSkills
    /// rather than from its list entry. InitBefore runs and the scene is paused only when the list
    /// has entries, so a null or empty list leaves the scene unpaused.
    /// </summary>
    private void InitDefaultPVEMore()
    {
        IsBegin = false;
        InitSceneConfig();
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            int index = 0;
            PlayerAttr player;
            foreach (var t in Client.PlayerList)
            {
                player = t;
                if (player != null)
                {
                    // The battle cache is filled for every non-null entry, even when its
                    // profession has no config id and no model is made for it.
                    mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
                    int playerId = Client.GetPlayerByProfession(player.occupation);
                    if (playerId > 0)
                    {
                        ModelPlayer model = CreatePlayerModel(playerId);
                        if (model != null)
                        {
                            // The local role uses client-side attributes and skill lists; other
                            // players use the server's copy carried in their PlayerAttr.
                            if (player.role_id == Client.ClientRole.role_id)
                            {
                                model.ParsePlayer(Client.ClientRole);
                                model.ParseAttribute(Client.CurPlayerBattleAttr);
                                model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                                model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();

                            }
                            else
                            {
                                model.ParsePlayer(player);
                                model.ParseAttribute(player.battleAttr);
                                model.ParseSkills(player.skills);
                            }
                            model.After = GetEquipName(player.body);
                            model.NewWeapon = GetEquipName(player.weapon);
                            // totalCount is the whole list count, but index only grows for models
                            // actually created, so slots stay contiguous when entries are skipped.
                            // dir -1 selects the left-hand x in GetFriendInitPosition.
                            InitFriendGamObj(Client.PlayerList.Count, -1, player.role_id, model, index, model.After, model.NewWeapon);
                            if (player.role_id != Client.ClientRole.role_id)
                            {
                                // The local role's info goes to UIRoleInfo inside CreatePlayer, so
                                // only teammates get an entry in the left panel.
                                CreateUIPlayerInfo(UILPlayerPanel, 1, player.role_id, model);
                            }
                            index++;
                        }
                    }
                }
            }
            InitBefore();
            m_bWinEnd = false;
            Pause();
        }
    }
    /// <summary>
    /// Prepares a PVP scene. The fight lasts 180 seconds unless CSMgr reports a battle with its own
    /// time. Outside a mercenary trial, InitRole runs first and each listed player becomes an enemy
    /// on the right with a right-panel entry. In a trial, both sides are built from the mercenary
    /// manager's attributes instead. Both paths end paused, followed by InitPVPAsyncEnd.
    /// </summary>
    private void InitPVPAsync()
    {
        m_fTotalTime = 180f;
        if (Client.CSMgr.EnterBattle)
        {
            m_fTotalTime = Client.CSMgr.GetFightTime();
        }

        if (!Client.MercenaryMgr.IsInTrialScene)
        {
            InitRole();

            if (Client.PlayerList != null && Client.PlayerList.Count > 0)
            {
                // Slots start at 1 with totalCount fixed at 4 in GetEnemyInitPosition. For
                // example, with top 250 and height 500, index 1 gets y = 250 - 2 × (500 / 5) = 50.
                int index = 1;
                // Passed to CreateUIPlayerInfo as the type, so the info style is 0 for a single
                // opponent and 1 for more than one.
                int ltranform = 0;
                if (Client.PlayerList.Count > 1)
                {
                    ltranform = 1;
                }
                foreach (var player in Client.PlayerList)
                {
                    if (player != null)
                    {
                        mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
                        int playerId = Client.GetPlayerByProfession(player.occupation);
                        if (playerId > 0)
                        {
                            ModelPlayer model = CreatePlayerModel(playerId);
                            if (model != null)
                            {
                                model.ParsePlayer(player);
                                model.ParseAttribute(player.battleAttr);
                                model.ParseSkills(player.skills);
                                model.After = GetEquipName(player.body);
                                model.NewWeapon = GetEquipName(player.weapon);
                                InitEnemyGamObj(4, 1, player.role_id, model, index, model.After, model.NewWeapon);
                                CreateUIPlayerInfo(UIRPlayerPanel, ltranform, player.role_id, model);
                                index++;
                            }
                        }
                    }
                }

                // A lone opponent whose level reaches the configured transform level also brings
                // its mercenary into the fight.
                int reqLv = CDataMgr.GameConfig.GetData<int>((int)GameConfigDef.CAN_TRANSFORM_PLAYERLV, WDB_GameConfig.Param);
                if (Client.PlayerList.Count == 1 && Client.PlayerList[0].level >= reqLv)
                {
                    InitEnemyMercenary(Client.PlayerList[0], false, false);
                }
            }

        }
        else
        {
            // The trial path hides the main UI and clears the auto-fight handler before spawning
            // the two mercenaries.
            MainUI.SetActive(false);
            UIRoleInfo.ResetAutoFight(null);
            InitTrialMercenary(Client.MercenaryMgr.MyTrialMercenaryAttr, true, mMercenaryBattleMgr.MyMercenarySessionId);
            InitTrialMercenary(Client.MercenaryMgr.EnemyTrialMercenaryAttr, false, mMercenaryBattleMgr.EnemyMercenarySessionId);
        }
        Pause();
        InitPVPAsyncEnd();
    }
    /// <summary>
    /// Builds one team from alternating entries of PlayerList, stepping by 2 from beginIndex. Start
    /// 0 takes entries 0, 2, 4 and start 1 takes 1, 3, 5. Start 0 gives dir -1, the left side; any
    /// positive start gives dir 1. type 0 makes friends with left-panel info, and any other type
    /// makes enemies with right-panel info. An out-of-range beginIndex builds nothing.
    /// </summary>
    private void CreatPlayerListInPVP(int beginIndex, int type = 0)
    {
        if (beginIndex >= 0 && beginIndex < Client.PlayerList.Count)
        {
            int index = 0;
            int dir = 1;
            // For example, beginIndex 1 keeps dir 1 and places that team at the right edge.
            if (beginIndex <= 0)
            {
                dir = -1;
            }
            for (int i = beginIndex; i < Client.PlayerList.Count; i += 2)
            {
                PlayerAttr player = Client.PlayerList[i];
                if (player != null)
                {
                    mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
                    // One body-info message is sent per non-null entry processed, before its
                    // profession is checked.
                    CClientSendMessage.SendBodyInfo((int)EArenaInfoType.EU_ARENA_INFO_FILENAME);
                    int playerId = Client.GetPlayerByProfession(player.occupation);
                    if (playerId > 0)
                    {
                        ModelPlayer model = CreatePlayerModel(playerId);
                        if (model != null)
                        {
                            // The local role's skill arrays are set here and ParseSkills is
                            // skipped for it below, so only other players take skills from their
                            // PlayerAttr.
                            if (Client.ClientRole != null && model != null)
                            {
                                if (Client.ClientRole.role_id == player.role_id)
                                {
                                    model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                                    model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
                                }
                            }
                            model.ParsePlayer(player);
                            model.ParseAttribute(player.battleAttr);
                            if (Client.ClientRole.role_id != player.role_id)
                            {
                                model.ParseSkills(player.skills);
                            }

                            int ltranform = 0;
                            // More than two entries means more than one player per team in the
                            // alternating split, which switches the UI info type to 1.
                            if (Client.PlayerList.Count > 2)
                            {
                                ltranform = 1;
                            }
                            model.After = GetEquipName(player.body);
                            model.NewWeapon = GetEquipName(player.weapon);
                            UIPlayerInfo playerInfo = null;
                            if (type == 0)
                            {
                                // Each side is laid out for half the list. For example, 6 entries
                                // give totalCount 3, so indices 0 to 2 split the height into four
                                // equal gaps.
                                InitFriendGamObj(Client.PlayerList.Count / 2, dir, player.role_id, model, index, model.After, model.NewWeapon);
                                if (player.role_id != Client.ClientRole.role_id)
                                {
                                    playerInfo = CreateUIPlayerInfo(UILPlayerPanel, ltranform, player.role_id, model);
                                }
                            }
                            else
                            {
                                InitEnemyGamObj(Client.PlayerList.Count / 2, dir, player.role_id, model, index, model.After, model.NewWeapon);
                                playerInfo = CreateUIPlayerInfo(UIRPlayerPanel, ltranform, player.role_id, model);
                            }
                            // Once a gang battle is past its ready state, the room's life values
                            // replace the full bars set by CreateUIPlayerInfo. For example, life
                            // 300 of maxLife 1200 shows 0.25 on both bar values. A maxLife of 0
                            // gives a non-finite float instead of throwing.
                            if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY
                                && playerInfo != null)
                            {
                                PBRoomPlayer rooler = Client.GangMgr.GetRoomPlayer(player.role_id);
                                if (rooler != null)
                                {
                                    float percent = (float)rooler.life / (float)rooler.maxLife;
                                    playerInfo.SetLife(percent, percent);

                                    ModelGameObject mg = GetModelGo(player.role_id);
                                    if (mg != null)
                                    {
                                        mg.CUnderAttack.Life = (int)rooler.life;
                                        // Current life goes on the model's hit component, and the
                                        // max life is stored through the SafeInteger cast.
                                        mg.CUnderAttack.Data.Life = (SafeInteger)(int)rooler.maxLife;
                                    }
                                }
                            }
                            index++;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads the equipment sheet's "Model" column for the given id and returns it as text. It
    /// returns null for an id of 0 or below, a missing sheet or a missing column, and callers pass
    /// that null on as the body or weapon name.
    /// </summary>
    public string GetEquipName(int equipId)
    {
        if (equipId > 0)
        {
            if (CDataMgr.Equip != null)
            {
                int modelFiled = 0;
                if (CDataMgr.Equip.GetFieldByName("Model", out modelFiled))
                {
                    return CDataMgr.Equip.GetData(equipId, modelFiled).ToString();
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Adds an info entry to the given panel and tags it with the session. Models of Type 3 also
    /// show their blood count. Both life values start at 0.99999. It returns null when the panel is
    /// null and passes on a null from CreateUIInfo; model must not be null because its Name is read
    /// first.
    /// </summary>
    public UIPlayerInfo CreateUIPlayerInfo(UIPlayerPanel uiPlayerPanel, int type, long session, ModelPlayer model, int posIndex = -1, bool isMer = false)
    {
        if (uiPlayerPanel != null)
        {
            UIPlayerInfo uiInfo = uiPlayerPanel.CreateUIInfo(type, session, model.Name, (int)model.Level, posIndex, isMer);
            if (uiInfo != null)
            {
                uiInfo.AttachedSessionId = session;
                if (model.Type == 3)
                {
                    uiInfo.SetBloodNum(model.BloodNum);
                }
                uiInfo.SetLife(0.99999f, 0.99999f);
                uiInfo.SetHeadImg(model.Head_img);
            }
            return uiInfo;
        }
        return null;
    }

    public AreaMath AreaMathControl
    {
        get
        {
            return m_aAreaMath;
        }
    }

    /// <summary>
    /// Picks a bullet in three passes. First it takes an idle bullet that already holds the effect,
    /// or any idle bullet when name is empty. Next it adds the effect to an idle bullet holding
    /// fewer than 3 effects. Last it creates a new bullet and pools it. For example, with idle A
    /// holding x, y, z and idle B holding x, a request for "z" returns A. A request for "w" skips A
    /// because it is full and adds "w" to B.
    /// </summary>
    public BulletControl GetBulletControl(string name)
    {
        BulletControl target = null;
        for (int i = 0; i < m_lCBullets.Count; i++)
        {
            BulletControl bulletControl = m_lCBullets[i] as BulletControl;
            if (bulletControl.Working == false)
            {
                target = bulletControl;
                if (string.IsNullOrEmpty(name))
                {
                    return target;
                }
                else if (target.IsExistEffect(name))
                {
                    return target;
                }
            }
        }
        // This pass is reached with an empty name only when no bullet is idle, and then it finds
        // nothing and falls through to creation.
        for (int i = 0; i < m_lCBullets.Count; i++)
        {
            BulletControl bulletControl = m_lCBullets[i] as BulletControl;
            if (bulletControl.Working == false)
            {
                target = bulletControl;
                if (!target.IsExistEffect(name)
                    && target.ExistEffectCount < 3)
                {
                    target.AddEffectClip(name);
                    return target;
                }
            }
        }
        // The new bullet joins m_lCBullets so later requests can reuse it once it stops working.
        target = CreateBulletControl(name);
        if (target != null)
        {
            m_lCBullets.Add(target);
        }
        return target;
    }
    /// <summary>
    /// Linear search of the pool by SessionId; entries that are not BulletControl are skipped, and
    /// it returns null when nothing matches.
    /// </summary>
    public BulletControl GetCBullet(long id)
    {
        for (int i = 0; i < m_lCBullets.Count; i++)
        {
            BulletControl c = m_lCBullets[i] as BulletControl;
            if (c != null && id == c.SessionId)
            {
                return c;
            }
        }
        return null;
    }
    /// <summary>
    /// Spawns the bullet prefab at the prefab's own position and rotation without adding it to
    /// m_lCBullets. GetBulletControl and PreCreateBullet do the pooling.
    /// </summary>
    public BulletControl CreateBulletControl(string effectName)
    {
        BulletControl target = null;
        GameObject prefab = GetBulletPrefab();
        Transform trans = prefab.transform;
        GameObject go = UnityEngine.Object.Instantiate(prefab, trans.position, trans.rotation) as GameObject;
        target = go.GetComponent<BulletControl>();
        target.VisibleWithActiveSet = false;
        if (target != null && !string.IsNullOrEmpty(effectName))
        {
            target.AddEffectClip(effectName);
        }
        return target;
    }
    /// <summary>
    /// Makes a fresh ModelPlayer from the Players sheet row with this id. It returns null for an id
    /// of 0 or below, a missing sheet or a missing row; callers get the id from the player's
    /// profession.
    /// </summary>
    private ModelPlayer CreatePlayerModel(int id)
    {
        if (id > 0)
        {
            if (CDataMgr.Players != null)
            {
                WDBSheetLine line = CDataMgr.Players.GetData(id);
                if (line != null)
                {
                    ModelPlayer modelPlayer = new ModelPlayer();
                    modelPlayer.LoadConfig(CDataMgr.Players, line);
                    return modelPlayer;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Spawns the model's prefab under mPlayersContainerGo and wraps it in a ModelGameObject with
    /// the caller's skill arrays. For the local role it also adds PlayerControl and a camera,
    /// records RolePlayerControl and RoleModelGo, sets message sending and the auto-fight setup,
    /// and fills UIRoleInfo. It returns null for a session of 0 or below, a null model or a missing
    /// prefab.
    /// </summary>
    private ModelGameObject CreatePlayer(long sessionId, ModelPlayer model, string sbody, string swepon)
    {
        if (sessionId > 0)
        {
            if (model != null)
            {
                GameObject prefab = GetPrefab("Prefab/" + model.Prefab);
                if (prefab == null)
                {
                    return null;
                }
                Transform trans = prefab.transform;
                GameObject go = UnityEngine.Object.Instantiate(prefab, trans.position, trans.rotation) as GameObject;
                go.transform.parent = mPlayersContainerGo.transform;
                ModelGameObject mgo = new ModelGameObject();
                mgo.GObject = go;
                mgo.InitTree(model, sbody, swepon, false);
                mgo.Init(model, sessionId);
                mgo.CSkill.SetSkillArray(model.UsableSkills);
                mgo.CSkill.SetFairySkillArray(model.FairySkills);
                mgo.CMove.CheckRange = true;
                if (sessionId == Client.ClientRole.role_id)
                {
                    go.AddComponent<PlayerControl>();
                    mgo.CCamera = AddCCamera(mgo);

                    // In PVP the local camera starts with Working off and an AddSpeed of 40.
                    if (SceneType == (int)FightType.PVP && mgo.CCamera != null)
                    {
                        mgo.CCamera.AddSpeed = 40.0f;
                        mgo.CCamera.Working = false;
                    }

                    PlayerControl playerControl = go.GetComponent<PlayerControl>();
                    playerControl.Init();
                    playerControl.enabled = true;
                    playerControl.SetProfession(Client.ClientRole.occupation);
                    RolePlayerControl = playerControl;
                    RoleModelGo = mgo;
                    mgo.PlayerControl = playerControl;
                    // InitFriendGamObj and InitEnemyGamObj apply this same send rule again after
                    // CreatePlayer returns. InitFriendGamObj then turns sending off for ghost and
                    // convoy PVP types.
                    if (SceneType == (int)FightType.PVE || SceneType == (int)FightType.PVP_MercenaryTrial)
                    {
                        mgo.SetSendMsg(false);
                    }
                    else if (SceneType == (int)FightType.PVE_More)
                    {
                        mgo.SetSendMsg(NeedSendMessageInPveMore);
                    }
                    else
                    {
                        mgo.SetSendMsg(true);
                    }
                    // Unless bind_name_flag is 1, the shown name and ClientRole.name both become
                    // the profession's default text. That text is found at STR_PLAYER offset by
                    // occupation; for example, occupation 2 reads STR_PLAYER + 2.
                    if (Client.ClientRole.bind_name_flag != 1)
                    {
                        string nickName = CDataMgr.GetText((EClientText)((int)EClientText.STR_PLAYER + Client.ClientRole.occupation));
                        model.Name = nickName;
                        Client.ClientRole.name = nickName;
                    }
                    InitPlayerInfo(UIRoleInfo, model, mgo.SessionId);
                    // The scene name is lower-cased so the comparison with "gangbattle" ignores
                    // case.
                    string nextScene = Client.NextScene.ToLower();
                    bool isGangBattle = nextScene.Equals("gangbattle");
                    // Auto AI is added for PVE outside gang battle, for any PVE_More, and for a
                    // mercenary trial during a poker rob. Of these, only the Feixian world-boss
                    // PVE scene links the auto-fight button to ChangeFightState; the rest clear
                    // it.
                    if ((!isGangBattle && SceneType == (int)FightType.PVE) || (SceneType == (int)FightType.PVE_More) || (SceneType == (int)FightType.PVP_MercenaryTrial && Client.PokerMgr.IsInPokerRob))
                    {
                        mgo.PlayerAutoAIController = mgo.GObject.AddComponent<PlayerAutoAIControl>();
                        mgo.PlayerAutoAIController.SetSceneControl(this);
                        if (UIRoleInfo != null)
                        {
                            if (SceneType == (int)FightType.PVE &&
                                Client.CurrentScene.PveOne_Type == (int)PveOne_BossSceneType.PVE13_Feixian &&
                                Client.CurrentScene.EBossSceneType == ActivityBossSceneType.E_BOSS_SCENE_TYPE_WORLD)
                            {
                                UIRoleInfo.ResetAutoFight(mgo.PlayerAutoAIController.ChangeFightState);
                            }
                            else
                            {
                                UIRoleInfo.ResetAutoFight(null);
                            }
                        }

                    }
                    else
                    {
                        if (UIRoleInfo != null)
                        {
                            UIRoleInfo.ResetAutoFight(null);
                        }
                    }
                }
                // This check covers every spawned player, not only the local role. In PVP, or in
                // PVE_More with messaging on, hits on the model send messages.
                if (SceneType == (int)FightType.PVP || (SceneType == (int)FightType.PVE_More && NeedSendMessageInPveMore))
                {
                    mgo.CUnderAttack.NeedSendMsg = true;
                }

                return mgo;
            }
        }
        return null;
    }
    /// <summary>
    /// Binds the info panel to the session and fills it from the model; it does nothing when either
    /// the panel or the model is null.
    /// </summary>
    public void InitPlayerInfo(UIPlayerInfo uiInfo, ModelPlayer model, long session)
    {
        if (uiInfo != null && model != null)
        {
            uiInfo.AttachedSessionId = session;
            uiInfo.InitInfo(model);
        }
    }
    /// <summary>
    /// Spawns a name tag at the model's position, links it to the LeftBottom transform and stores
    /// it as the model's CName. The tag is recorded in PlayerBloodDic by session, and a later call
    /// for the same session replaces the entry. Its blood bar is shown only in seven-PK and gang
    /// GvG PK types.
    /// </summary>
    private void PlayerName(ModelGameObject target, Color color)
    {
        if (target != null)
        {
            Transform trans = target.GObject.transform;
            DisplayName dn = (Instantiate(NamePrefab, trans.position, trans.rotation) as GameObject).GetComponent<DisplayName>();
            if (dn != null)
            {
                dn.SetPlayererName(target, color, LeftBottom.transform);
                target.CName = dn;

                // The dictionary is created on first use, so nothing needs to set it up before the
                // first name tag.
                if (PlayerBloodDic == null)
                {
                    PlayerBloodDic = new Dictionary<long, GameObject>();
                }
                if (Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK || Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
                {
                    dn.UIBlood.gameObject.SetActive(true);
                }
                else
                {
                    dn.UIBlood.gameObject.SetActive(false);
                }
                // Each new tag's bar is moved to a fixed local offset and turned 180 degrees about
                // its own Y axis.
                dn.UIBlood.transform.localPosition = new Vector3(-5.95f, 1.5f, 0f);
                dn.UIBlood.transform.Rotate(new Vector3(0, 180, 0), Space.Self);
                if (!PlayerBloodDic.ContainsKey(target.SessionId))
                {
                    PlayerBloodDic.Add(target.SessionId, dn.gameObject);
                }
                else
                {
                    PlayerBloodDic[target.SessionId] = dn.gameObject;
                }
            }
        }
    }
    /// <summary>
    /// dir -1 chooses one config key and any other dir the other. That key's Param2 text is split
    /// on semicolons, and only the first part, split on commas, gives x and y with z set to 0. For
    /// example, "10,20;30,40" yields (10, 20, 0). A part count other than 2 is logged, and
    /// non-integer text makes int.Parse throw.
    /// </summary>
    public Vector3 GetGangGvGPosition(int dir)
    {
        int offset = dir == -1 ? (int)GameConfigDef.GangBattleGvGPointo : (int)GameConfigDef.GangBattleGvGPoitn;
        List<string> points = StringParser.ParseSemicolonSymbol(CDataMgr.GameConfig.GetData<string>(offset, WDB_GameConfig.Param2));
        if (points.Count != 2)
        {
            LKDebug.LogError("Error format in FieldBossConfig's RelivePoint!");
        }
        var pointCollection = StringParser.ParseCommaSymbol(points[0]);
        return new Vector3(int.Parse(pointCollection[0]), int.Parse(pointCollection[1]), 0);
    }
    /// <summary>
    /// For x, dir below 0 uses the left edge plus twice the shifting and any other dir uses the
    /// right edge minus it. An xOffSet other than -1 is used instead when it lies inside that edge.
    /// For y, the height is split into totalCount + 1 gaps and yOffSet is subtracted. For example,
    /// with left 0, shifting 5 and dir -1, xOffSet 50 gives x 50 and xOffSet -20 gives x 10. With
    /// top 300, bottom 0 and totalCount 2, index 0 gives y 200 and index 1 gives y 100.
    /// </summary>
    public Vector3 GetFriendInitPosition(int totalCount, int index, int dir, int xOffSet = -1, int yOffSet = 0)
    {
        #region 初始化NPC的初始位置
        Vector3 pos = Vector3.zero;
        if (xOffSet == -1)
        {
            if (dir < 0)
            {
                pos.x = m_Range.left + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
            }
            else
            {
                pos.x = m_Range.right - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
            }
        }
        else
        {
            if (dir < 0)
            {
                pos.x = xOffSet > m_Range.left ? xOffSet : m_Range.left + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
            }
            else
            {
                pos.x = xOffSet < m_Range.right ? xOffSet : m_Range.right - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
            }
        }
        float height = m_Range.top - m_Range.bottom;
        pos.y = m_Range.top - (index + 1) * (height / (totalCount + 1)) - yOffSet;
        #endregion
        return pos;
    }
    /// <summary>
    /// Same edge and vertical-gap layout as GetFriendInitPosition, with no x override and no y
    /// offset.
    /// </summary>
    public Vector3 GetEnemyInitPosition(int totalCount, int index, int dir)
    {
        #region 初始化NPC的初始位置
        Vector3 pos = Vector3.zero;
        if (dir < 0)
        {
            pos.x = m_Range.left + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
        }
        else
        {
            pos.x = m_Range.right - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 2;
        }
        float height = m_Range.top - m_Range.bottom;
        pos.y = m_Range.top - (index + 1) * (height / (totalCount + 1));
        #endregion
        return pos;
    }
    /// <summary>
    /// Returns the first entry in PlayerList with this role_id, or null if none matches.
    /// </summary>
    public PlayerAttr GetBattlePlayer(long sessionId)
    {
        for (int i = 0; i < Client.PlayerList.Count; i++)
        {
            PlayerAttr player = Client.PlayerList[i];
            if (player != null && player.role_id == sessionId)
            {
                return player;
            }
        }
        return null;
    }
    /// <summary>
    /// Takes occupation and wing from the battle list entry. For the local role it takes them from
    /// ClientRole and the wing manager, and a hidden current wing gives 0 even when the list entry
    /// has one. No wing is attached when the resulting id is 0 or below.
    /// </summary>
    public void AddWing(ModelGameObject mo, long sessionId)
    {
        int occupation = 0;
        int wing = 0;
        PlayerAttr player = GetBattlePlayer(sessionId);

        if (player != null)
        {
            occupation = player.occupation;
            wing = player.wing;
        }

        if (sessionId == Client.ClientRole.role_id)
        {
            occupation = Client.ClientRole.occupation;
            if (Client.WingMgr.CurWing.bShow)
            {
                wing = Client.WingMgr.CurWing.DisPlayWing;
            }
            else
            {
                wing = 0;
            }
        }
        if (wing > 0)
        {
            mo.CWing = WingManager.AddWing(mo.GObject, occupation, wing, true);
        }
    }
    /// <summary>
    /// Completes a player-group model from CreatePlayer. It starts valid but not working, is placed
    /// and faced away from dir, and gets camera correction, wing, send setting and name tag.
    /// Teammates in show scenes are also driven by AI. It is then given a fairy and registered by
    /// session. It returns null when the session or model is invalid or the prefab is missing.
    /// </summary>
    private ModelGameObject InitFriendGamObj(int totalCount, int dir, long sessionId, ModelPlayer model,
        int index, string sbody, string swepon)
    {
        ModelGameObject mgo = null;
        if (sessionId > 0 && model != null)
        {
            ModelGameObject go = CreatePlayer(sessionId, model, sbody, swepon);
            if (go != null)
            {
                go.Valid = true;
                go.Working = false;
                go.GroupType = (int)EntityType.ENTITY_TYPE_PLAYER;
                #region 初始化NPC的初始位置
                Vector3 pos;
                if (Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
                {
                    pos = GetGangGvGPosition(dir);
                }
                else
                {
                    // mRoleBeginXPos is passed as the x override, so the friendly x is the edge
                    // position only when that field is -1 or lies past the edge.
                    pos = GetFriendInitPosition(totalCount, index, dir, mRoleBeginXPos);
                }
                go.GObject.transform.position = pos;
                #endregion
                // A model on the left (dir -1) is given direction 1, and one on the right is given
                // -1.
                go.CMove.ActionControl.SetDir(dir * -1, 1f); //反方向
                go.CMove.ActionControl.UpdateDepth();
                // Only the local role gets a camera in CreatePlayer, so this correction applies
                // just to it.
                if (HaveCCamera(go))
                {
                    go.CCamera.RedressCamera();
                }
                AddWing(go, sessionId);
                if (SceneType == (int)FightType.PVE || SceneType == (int)FightType.PVP_MercenaryTrial)
                {
                    go.SetSendMsg(false);
                }
                else if (SceneType == (int)FightType.PVE_More)
                {
                    go.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                    go.SetSendMsg(true);
                }
                // Ghost and convoy PVP types turn sending off after the scene-type rule, whatever
                // that rule chose.
                if (Client.CurrentScene != null)
                {
                    if (Client.CurrentScene.PvpType == EPvpType.E_PVP_GHOST || Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY)
                    {
                        go.SetSendMsg(false);
                    }
                }
                if (go.SessionId == Client.ClientRole.role_id)
                {
                    // The local role's tag is green. Teammates get white tags only in the scene
                    // types listed below, and elsewhere they get no tag.
                    PlayerName(go, ColorOperation.GreenColor);
                }
                else
                {
                    if (SceneType == (int)FightType.PVP ||
                        SceneType == (int)FightType.PVP_MercenaryTrial ||
                        SceneType == (int)FightType.PVE_More ||
                        (SceneType == (int)FightType.PVE && Client.CurrentScene.PveOne_Type == (int)PveOne_BossSceneType.PVE13_Feixian) ||
                        (SceneType == (int)FightType.PVE && Client.CurrentScene.PveOne_Type == (int)PveOne_BossSceneType.PVE08_Dangeon) ||
                        IsShowScene())
                    {
                        Color color = Color.white;
                        PlayerName(go, color);
                    }
                }

                // In show scenes teammates are computer-driven, with AI ids from the model config.
                // They start working with an attack target set right away.
                if (IsShowScene())
                {
                    if (go.SessionId != Client.ClientRole.role_id)
                    {
                        go.PlayerAIController = go.GObject.AddComponent<PlayerAIControl>();
                        go.PlayerAIController.GroupType = go.GroupType;
                        go.PlayerAIController.SceneControl = this;
                        go.PlayerAIController.LoadAIConfig(model.AI_Ids);
                        go.PlayerAIController.Data = model;
                        go.PlayerAIController.Working = true;
                        go.PlayerAIController.SetAttackObject();
                    }
                }
                mgo = go;
                PlayerFollower.CreateFairy(mgo);
                // Dictionary.Add throws on a session that is already registered, so a session can
                // be spawned only once while its entry remains.
                mAllModelGoDic.Add(sessionId, mgo);
                CheckAndPreCreateCloneMan(mgo);
            }
        }

        return mgo;
    }
    /// <summary>
    /// Builds an enemy the same way as InitFriendGamObj but in the monster group, with no camera
    /// step and no ghost or convoy send override. Enemies get red name tags in the listed scene
    /// types, and AI in mercenary trials, ghost PVP or convoy. It returns null when the session or
    /// model is invalid or the prefab is missing.
    /// </summary>
    public ModelGameObject InitEnemyGamObj(int totalCount, int dir, long sessionId, ModelPlayer model,
        int index, string sbody, string swepon)
    {
        ModelGameObject mgo = null;
        if (sessionId > 0 && model != null)
        {
            ModelGameObject go = CreatePlayer(sessionId, model, sbody, swepon);
            if (go != null)
            {
                go.Valid = true;
                go.Working = false;
                go.GroupType = (int)EntityType.ENTITY_TYPE_MONSTER;
                #region 初始化NPC的初始位置
                Vector3 pos;
                if (Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
                {
                    pos = GetGangGvGPosition(dir);
                }
                else
                {
                    // Enemies stand at the edge of the side dir names, not at the friendly
                    // role's start x.
                    pos = GetEnemyInitPosition(totalCount, index, dir);
                }
                go.GObject.transform.position = pos;
                #endregion
                go.CMove.ActionControl.SetDir(dir * -1, 1f); //反方向
                go.CMove.ActionControl.UpdateDepth();
                AddWing(go, sessionId);
                if (SceneType == (int)FightType.PVE || SceneType == (int)FightType.PVP_MercenaryTrial)
                {
                    go.SetSendMsg(false);
                }
                else if (SceneType == (int)FightType.PVE_More)
                {
                    go.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                    go.SetSendMsg(true);
                }
                if (SceneType == (int)FightType.PVP ||
                    SceneType == (int)FightType.PVP_MercenaryTrial ||
                    SceneType == (int)FightType.PVE_More ||
                    (SceneType == (int)FightType.PVE && Client.CurrentScene.PveOne_Type == (int)PveOne_BossSceneType.PVE08_Dangeon))
                {
                    Color color = Color.red;
                    PlayerName(go, color);
                }

                // These enemies are driven by AI from the model's AI ids; in other PVP types the
                // enemy model gets no AI component here.
                if (SceneType == (int)FightType.PVP_MercenaryTrial ||
                    (SceneType == (int)FightType.PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_GHOST) ||
                    Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY)
                {
                    go.PlayerAIController = go.GObject.AddComponent<PlayerAIControl>();
                    go.PlayerAIController.GroupType = go.GroupType;
                    go.PlayerAIController.SceneControl = this;
                    go.PlayerAIController.LoadAIConfig(model.AI_Ids);
                    go.PlayerAIController.Data = model;
                    go.PlayerAIController.Working = true;
                    go.PlayerAIController.SetAttackObject();
                }
                mgo = go;
                PlayerFollower.CreateFairy(mgo);
                mAllModelGoDic.Add(sessionId, mgo);
                CheckAndPreCreateCloneMan(mgo);
            }
        }
        return mgo;
    }
    public Vector3 GetLeftRightPoint()
    {
        Vector3 result = Vector3.zero;

        return result;
    }
    /// <summary>
    /// InitScene resets this flag to false each time a segment loads.
    /// </summary>
    public bool BossDeath
    {
        get { return m_bBossDeath; }
        set { m_bBossDeath = value; }
    }

    /// <summary>
    /// Loads wave segment index when it lies inside both mTotalOrderCount and the segment list.
    /// Counts, dialog ids and cell size come from the segment's string fields. It queues monsters
    /// to spawn, shows the begin dialog, and advances past segments with no monsters.
    /// ClearAllBullet runs for any valid index, even when the segment entry is null.
    /// </summary>
    public void InitScene(int index)
    {
        if (index >= 0 && index < mTotalOrderCount && mSceneSegmentContentList != null && mSceneSegmentContentList.Length > index)
        {
            bool isDialog = false;
            m_bBossDeath = false;
            m_iDisplayedMonster = 0;
            mCurSceneSegmentContent = mSceneSegmentContentList[index];
            if (mCurSceneSegmentContent != null)
            {
                // Both are integer divisions. For example, a total of 1000 over 4 orders gives 250
                // per segment and 25 per drop.
                m_iDropTotalMoney = m_iTotalMoney / mTotalOrderCount;
                m_iDropMoney = m_iDropTotalMoney / 10;
                if (SceneType == (int)FightType.PVE || (SceneType == (int)FightType.PVE_More && Client.CurrentScene.IsPveMoreServer))
                {
                    m_bSceneBegin = true;
                }
                // Convert.ToInt32 of a null string gives 0, and non-numeric text throws a
                // FormatException.
                mMaxExistMonsterCount = System.Convert.ToInt32((string)mCurSceneSegmentContent["max_num"]);
                m_iMonsterTotalNum = System.Convert.ToInt32((string)mCurSceneSegmentContent["monster_num"]);
                int monster_count = System.Convert.ToInt32((string)mCurSceneSegmentContent["first_num"]);
                // check_time is read in milliseconds, so for example 2000 becomes a 2-second check
                // interval.
                mCheckBrushMonsterIntervalTime = System.Convert.ToSingle((string)mCurSceneSegmentContent["check_time"]) / 1000f;
                mMonsterContentList = mCurSceneSegmentContent["monsters"];
                m_iDialogEndId = System.Convert.ToInt32((string)mCurSceneSegmentContent["end_dialog"]);
                mSceneConfigMonsterIndex = 0;
                // The scene range is split into a column-by-row grid, and each cell's size is
                // derived from it.
                m_fCellWidth = (m_Range.right - m_Range.left) / System.Convert.ToInt32((string)mCurSceneSegmentContent["column_count"]);
                m_fCellHeight = (m_Range.top - m_Range.bottom) / System.Convert.ToInt32((string)mCurSceneSegmentContent["row_count"]);
                UpdateCurrSceneModel();
                m_iDisplayedMonster = ExistMonsterCount;
                // If monsters already exist, the target becomes max_num instead of first_num, and
                // the existing ones are subtracted. For example, max 5 with 2 existing requests 3,
                // and first_num 3 with none existing requests 3. A result of 0 or below leaves
                // m_iReqAddMonster unchanged.
                if (m_iDisplayedMonster > 0)
                {
                    monster_count = mMaxExistMonsterCount;
                }
                monster_count -= m_iDisplayedMonster; //重连进来需要计算已经出来的时候
                if (monster_count > 0)
                {
                    m_iReqAddMonster = monster_count;
                }
                int dialog_id = System.Convert.ToInt32((string)mCurSceneSegmentContent["begin_dialog"]);
                // A segment without monsters shows its begin dialog as type 2 and stops the scene
                // begin flag. Otherwise the dialog shows as type 1 from the skill flash callback.
                if (m_iMonsterTotalNum <= 0)
                {
                    if (dialog_id > 0)
                    {
                        m_bSceneBegin = false;
                        isDialog = ShowChatDialog(dialog_id, 2);
                    }
                }
                else
                {
                    SkillDisplayControl skill = UIOpenControls.GetComponent<SkillDisplayControl>();
                    if (skill != null)
                    {
                        skill.DoSkillFlash(delegate (object obj) {
                            // isDialog is captured by the delegate, so it affects the checks below
                            // only if DoSkillFlash runs the callback before returning.
                            isDialog = ShowChatDialog(dialog_id, 1);
                        }, dialog_id);
                    }
                }

                if (!isDialog)
                {
                    // An empty segment with no dialog moves straight to the next order. The right
                    // range and go effect update only while orders remain.
                    if (m_iMonsterTotalNum <= 0)
                    {
                        m_bSceneBegin = false;
                        m_iCurrOrder++;
                        if (CurrAttackOrder < mTotalOrderCount)
                        {
                            SetRightRange(m_iCurrOrder);

                            GoEffect.Play();
                        }
                    }
                    // In show scenes the first order switches the local role's auto AI into
                    // fighting. This line reads PlayerAutoAIController without a null check.
                    if (RoleModelGo != null && IsShowScene() && CurrAttackOrder == 1)
                    {
                        RoleModelGo.PlayerAutoAIController.ChangeFightState(true);
                    }
                }

                mHasTrapStartedSkill = false;
                if (!isDialog)
                {
                    // Traps start here only in PVE, or in PVE_More with exactly one player-group
                    // model. Otherwise mHasTrapStartedSkill stays false.
                    if (SceneType == (int)FightType.PVE || (SceneType == (int)FightType.PVE_More && GetGroupCount((int)EntityType.ENTITY_TYPE_PLAYER, 0) == 1))
                    {
                        mHasTrapStartedSkill = true;
                        PlayTrapSkill();
                    }
                }
            }
            ClearAllBullet();
        }
    }
    /// <summary>
    /// Activates traps belonging to the current order and resets their attack timer to the current
    /// time; all other traps are deactivated and their skill message cleared. In PVE_More,
    /// IsMainClientAi follows the scene's IsPveMoreServer flag.
    /// </summary>
    public void PlayTrapSkill()
    {
        foreach (ModelGameObject mgo in mTrapModelGoDic.Values)
        {
            if (mgo != null && mgo.CUnderAttack != null)
            {
                if (mgo.CUnderAttack.CurrOrderId == m_iCurrOrder)
                {
                    if (SceneType == (int)FightType.PVE_More)
                    {
                        mgo.CMonsterAi.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                    }
                    mgo.Valid = true;
                    mgo.CMonsterAi.AttackCheckBeginTime = Time.time;
                }
                else
                {
                    mgo.Valid = false;
                    mgo.CMonsterAi.DisPlaySkillMsg(string.Empty, false);
                }
            }
        }
    }
    /// <summary>
    /// Deactivates every trap and clears its skill message, whatever order the trap belongs to.
    /// </summary>
    private void StopAllTrap()
    {
        foreach (ModelGameObject mgo in mTrapModelGoDic.Values)
        {
            if (mgo != null)
            {
                mgo.Valid = false;
                mgo.CMonsterAi.DisPlaySkillMsg(string.Empty, false);
            }
        }
    }
    /// <summary>
    /// Shows the operation help UI once under "UIRoot/Camera", pausing the scene and hiding the
    /// player's operate display until OperateUIHandler runs. The shown flag is set only after the
    /// UI is made, so a missing camera or prefab lets a later call try again.
    /// </summary>
    private void DisplayHelperUI()
    {
        if (mHasShownHelperUI)
        {
            return;
        }
        GameObject cameraObj = GameObject.Find("UIRoot/Camera");
        if (cameraObj != null)
        {
            GameObject prefab = GetPrefab("Prefab/Scene/OperateUI");
            if (prefab != null)
            {
                Transform trans = prefab.transform;
                UIOperate uiOperate = (Instantiate(prefab, trans.position, trans.rotation) as GameObject).GetComponent<UIOperate>();
                if (uiOperate != null)
                {
                    // Setting transform.parent keeps the world transform, so the prefab's local
                    // scale and rotation are copied back afterwards.
                    uiOperate.transform.parent = cameraObj.transform;
                    Vector3 localScale = trans.localScale;
                    Quaternion localQuaternion = trans.localRotation;
                    uiOperate.transform.localScale = localScale;
                    uiOperate.transform.localRotation = localQuaternion;
                    Pause();
                    if (RolePlayerControl != null)
                    {
                        RolePlayerControl.DisplayOperate = false;
                    }
                    uiOperate.Display(OperateUIHandler);
                    mHasShownHelperUI = true;
                }
            }
        }
    }
    /// <summary>
    /// Called back by the help UI. It restores the operate display and resumes the pause started in
    /// DisplayHelperUI.
    /// </summary>
    private void OperateUIHandler()
    {
        if (RolePlayerControl != null)
        {
            RolePlayerControl.DisplayOperate = true;
        }
        ResumePause();
    }
    /// <summary>
    /// Counts monster-group models whose SceneOrderId equals orderId, walking the model
    /// dictionary's enumerator.
    /// </summary>
    public int GetBeforeMonsterCount(int orderId)
    {
        int count = 0;
        Dictionary<long, ModelGameObject>.Enumerator enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            ModelGameObject mg = enumerator.Current.Value;
            if (mg.GroupType == (int)EntityType.ENTITY_TYPE_MONSTER && mg.SceneOrderId == orderId)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Gets the attack effect.
    /// </summary>
    /// <returns>The attack effect.</returns>
    public AttackEffect GetAttackEffect()
    {
        // Reuses the first idle effect in the pool. Only when none is idle is a new one made, and
        // it may be null if the prefab is missing.
        foreach (var each in m_lAttackEffects)
        {
            if (each.Working == false)
            {
                return each;
            }
        }
        return CreateAttackEffect();
    }
    /// <summary>
    /// Inits the attack effect.
    /// </summary>
    public void InitAttackEffect(int count)
    {
        // Pre-warms the pool with count hidden effects; nothing happens without a prefab.
        if (attackEffectPrefab != null)
        {
            for (int i = 0; i < count; i++)
            {
                CreateAttackEffect();
            }
        }
    }
    /// <summary>
    /// Creates the attack effect.
    /// </summary>
    /// <returns>The attack effect.</returns>
    public AttackEffect CreateAttackEffect()
    {
        // The new effect is added to m_lAttackEffects and hidden before return, so GetAttackEffect
        // can hand it out later.
        if (attackEffectPrefab != null)
        {
            Transform trans = attackEffectPrefab.transform;
            AttackEffect ae = (Instantiate(attackEffectPrefab, trans.position, trans.rotation) as GameObject).GetComponent<AttackEffect>();
            if (ae != null)
            {
                m_lAttackEffects.Add(ae);
                ae.Visible = false;
                return ae;
            }
        }
        return null;
    }

    /// <summary>
    /// Fills the bullet pool with PreCreateBulletNum bullets that have no effect; GetBulletControl
    /// adds effects to them as needed.
    /// </summary>
    private void PreCreateBullet()
    {
        for (int i = 0; i < PreCreateBulletNum; ++i)
        {
            m_lCBullets.Add(CreateBulletControl(null));
        }
    }
    /// <summary>
    /// Creates PreCreateEffectNum generic effects, then pre-creates trigram, level-up and
    /// drop-money effects only when IsEffectCached reports them.
    /// </summary>
    private void PreCreateEffect()
    {
        for (int i = 0; i < PreCreateEffectNum; ++i)
        {
            CreateCEffect();
        }
        // The loop covers every EffectIndex value from Trigram_Earth through Trigram_Water
        // inclusive, so it depends on their numeric order.
        for (int i = (int)EffectIndex.Trigram_Earth; i < (int)EffectIndex.Trigram_Water + 1; i++)
        {
            if (IsEffectCached(i))
            {
                PreCreateEffect_Impl(i);
            }
        }
        if (IsEffectCached((int)EffectIndex.Wanxian_ShengJi))
        {
            PreCreateEffect_Impl((int)EffectIndex.Wanxian_ShengJi);
        }
        if (IsEffectCached((int)EffectIndex.Huntian_ShengJi))
        {
            PreCreateEffect_Impl((int)EffectIndex.Huntian_ShengJi);
        }
        if (IsEffectCached((int)EffectIndex.Wuhun_ShengJi))
        {
            PreCreateEffect_Impl((int)EffectIndex.Wuhun_ShengJi);
        }
        if (IsEffectCached((int)EffectIndex.Wuxing_ShengJi))
        {
            PreCreateEffect_Impl((int)EffectIndex.Wuxing_ShengJi);
        }
        if (IsEffectCached(DropMoneyEffectId))
        {
            PreCreateEffect_Impl(DropMoneyEffectId);
        }
    }
}
