/*
 * Manages pooled effect controllers and pooled monster objects for a battle scene, and spawns
 * monsters and scene-transition "cross" objects wave by wave. GetCEffect first looks for an
 * inactive EffectControl that already holds the asset, then for any inactive one, and only then
 * asks CreateCEffect for a new one, which it appends to mCEffectList. Monsters work the same way:
 * GetMonsterObj reuses a ModelGameObject whose Valid is false from the list for its Actor in
 * m_dEnemyAllGamObjs, or builds one with CreateMonster. The spawn methods then give it a session
 * id, register it in mAllModelGoDic and set Valid true. BrushScene sets the m_iReqAddMonster quota
 * that AddMonster spends, and UpdateCurrSceneModel steps mSceneConfigMonsterIndex through
 * mMonsterContentList. The main client spawns monsters and sends messages about them, while other
 * clients rebuild the same monsters from received session ids through the *Msg methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using net_protocol;

public partial class SceneControl : MonoBehaviour
{
    #region effect
    // 预载入一个特效
    private void PreCreateEffect_Impl(int effectId)
    {
        // effectName stays empty when the id has no ModelEffect, so the empty check below covers
        // both a missing config entry and an entry with no name.
        var effectName = string.Empty;
        ModelEffect modelEffect = mBattleCacheContainer.GetModelEffect(effectId);
        if (modelEffect != null)
        {
            effectName = modelEffect.Name;
        }

        if (string.IsNullOrEmpty(effectName))
        {
            return;
        }
        
        // The asset is loaded onto every pooled controller, active or idle. Nothing is loaded when
        // the list is empty, and controllers created later do not get the asset from this call.
        for (int i = 0; i < mCEffectList.Count; i++)
        {
            mCEffectList[i].LoadAsset(effectName);
        }
    }

    // 判断特效资源是否已缓存
    private bool IsEffectCached(int effectId)
    {
        // The effect counts as cached only when the bundle manager returns an asset for the
        // download path built from the effect name. An unknown effect id gives false.
        var isCached = false;
        ModelEffect modelEffect = mBattleCacheContainer.GetModelEffect(effectId);
        if (modelEffect != null)
        {
            var  filePath = BundleManager.GetDownLoadAssetPath(modelEffect.Name);
            var asset = Singleton<Client>.Instance.BundleManager.GetAsset(filePath);
            if (asset != null) {
                isCached = true;
            }
        }
        return isCached;
    }

    // 获取一个cEffect
    public EffectControl GetCEffect(int effectId, bool isPositiveSequence = true)
    {
        // Returns null after logging when the id is unknown, and also when no idle controller
        // exists and CreateCEffect returns nothing.
        ModelEffect modelEffect = mBattleCacheContainer.GetModelEffect(effectId);
        if (modelEffect != null)
        {
            if (mCEffectList != null)
            {
                // isPositiveSequence sets the scan direction. With Count 3, a forward scan visits
                // 0, 1, 2 and a reverse scan visits 2, 1, 0 (index = 3 - 1 - i), so a reverse scan
                // tries the most recently created controllers first.
                int index = 0;
                for (int i = 0; i < mCEffectList.Count; i++)
                {
                    if (isPositiveSequence)
                    {
                        index = i;
                    }
                    else
                    {
                        index = mCEffectList.Count - 1 - i;
                    }
                    // First pass: an idle controller (inactive GameObject) that already contains
                    // this effect's asset can be returned with no load at all.
                    if (!mCEffectList[index].gameObject.activeSelf && mCEffectList[index].ContainsEffect(modelEffect.Name))
                    {
                        //预先加载好缓存资源的，这里直接返回.
                        return mCEffectList[index];
                    }
                }
                // Second pass: any idle controller is taken, and the requested asset is loaded
                // onto it. If the effect name is empty, the controller is returned without a load.
                for (int i = 0; i < mCEffectList.Count; i++)
                {
                    if (isPositiveSequence)
                    {
                        index = i;
                    }
                    else
                    {
                        index = mCEffectList.Count - 1 - i;
                    }
                    // Idle is judged by activeSelf alone, so a controller that was handed out but
                    // not yet activated by its caller still looks free.
                    if (!mCEffectList[index].gameObject.activeSelf)
                    {
                        if (!string.IsNullOrEmpty(modelEffect.Name))
                        {
                            mCEffectList[index].LoadAsset(modelEffect.Name);
                        }
                        return mCEffectList[index];
                    }
                }
            }

            // 如果没有找到空闲显示对像则创建新的实例
            EffectControl newCEffect = CreateCEffect();
            // Reached only when every pooled controller is active. CreateCEffect has already
            // appended the new controller to mCEffectList, so it joins the pool for later calls.
            if (newCEffect != null)
            {
                 if (!string.IsNullOrEmpty(modelEffect.Name))
                {
                    newCEffect.LoadAsset(modelEffect.Name);
                }
                return newCEffect;
            }
        }
        else
        {
            // An unknown effect id is logged and null is returned, so callers must handle a
            // missing controller.
            LKDebug.LogError("Can not find the effect which id is " + effectId + " !");
        }
        return null;
    }

    // 创建一个cEffect
    private EffectControl CreateCEffect()
    {
        // 如果是野外BOSS，则限制特效数量
        if (SceneType == ESceneType.E_PVE_MORE && 
            Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_FIELD_BOSS && 
            mCEffectList.Count >= Client.PerformanceManager.MaxEffectCountInFieldBoss)
        {
            // In a multi-player field-boss scene the pool stops growing at
            // MaxEffectCountInFieldBoss. After that GetCEffect returns null whenever every
            // controller is busy.
            return null;
        }

        // The effect prefab is loaded once, on first need, and kept in m_gEffectPrefab for all
        // later instantiations.
        if (m_gEffectPrefab == null)
        {
            m_gEffectPrefab = GetPrefab("Prefab/Effects/Effects");
        }

        if (m_gEffectPrefab != null)
        {
            // If the instantiated object has no EffectControl, null is returned and the new
            // GameObject is not added to the pool.
            EffectControl cEffect = (((GameObject)UnityEngine.Object.Instantiate(m_gEffectPrefab))).GetComponent<EffectControl>();
            if (cEffect != null)
            {
                cEffect.gameObject.name = "AnimationEffect";
                // Adding to mCEffectList puts the controller into the pool that GetCEffect and
                // PreCreateEffect_Impl scan.
                mCEffectList.Add(cEffect);
                cEffect.VisibleWithActiveSet = false;
                return cEffect;
            }
        }

        return null;
    }
    #endregion



    #region monster
    /// <summary>
    /// Pre-fills the monster pool. Objects are grouped by the monster's Actor value rather than its
    /// id, so ids that share an Actor share one list. Each call adds at most one object, and only
    /// while the list holds fewer than maxCount. For example, maxCount 3 on an empty list needs
    /// three calls to fill. Ids whose Actor is 0 or below are ignored.
    /// </summary>
    public void AddMonsterObj(int id,int maxCount) {
        int actor = CDataMgr.Monsters.GetData<int>(id, "Actor");
        if (actor > 0) {
            if (!m_dEnemyAllGamObjs.ContainsKey(actor))
            {
                m_dEnemyAllGamObjs.Add(actor, new List<ModelGameObject>());
            }
            List<ModelGameObject> list = m_dEnemyAllGamObjs[actor];
            if (list.Count<maxCount) {
                //创建新的
                ModelGameObject modelGameObject = CreateMonster(id);
                // CreateMonster leaves the object with Valid false, so it is at once available for
                // reuse by GetMonsterObj. A null result is stored as returned, and GetMonsterObj
                // skips null entries.
                list.Add(modelGameObject);
            }
        }
    }
    //直接从缓存池获得
    private ModelGameObject GetMonsterObj(int id) {
        // An id of zero or below yields null with no lookup.
        if (id > 0) {
            int actor = CDataMgr.Monsters.GetData<int>(id, "Actor");
            // A list is created only for a positive Actor. For any other Actor the TryGetValue
            // below normally finds nothing, and the monster is built without being pooled.
            if (actor > 0) {
                if (!m_dEnemyAllGamObjs.ContainsKey(actor))
                {
                    m_dEnemyAllGamObjs.Add(actor, new List<ModelGameObject>());
                }
            }
            List<ModelGameObject> list = null;
            m_dEnemyAllGamObjs.TryGetValue(actor, out list);
            
            if (list!=null&&list.Count>0) {
                ModelGameObject reused = null;
                // The first entry with Valid false is taken, so list order decides which pooled
                // object is reused.
                foreach (ModelGameObject pooled in list) {
                    // An object with Valid false is pooled. Its attack target, protection, buffers,
                    // effects and speed are reset before reuse so nothing carries over from its
                    // last life.
                    if (pooled!=null&&!pooled.Valid) {
                        pooled.CMonsterAi.ClearAttackObject();
                        pooled.CUnderAttack.IsAnyProtecting = false;
                        pooled.CBuffer.ClearAllBuffers();
                        // Effects are stopped and speed restored only when the object has a
                        // movement component. Buffers and attack state are cleared in every case.
                        if (pooled.CMove != null)
                        {
                            pooled.CBuffer.StopAllEffects();
                            pooled.CMove.ResumeSpeed();
                        }
                        reused = pooled;
                        break;
                    }
                }
                if (reused != null) {
                    // The object is re-initialised from the model for the requested id, which may
                    // differ from the id it was built for as long as the Actor matches.
                    // RefreshModelGameObject returns null when that model is missing, and the null
                    // is passed on.
                    reused = RefreshModelGameObject(reused, id);
                    return reused;
                }
            }
            //如果没有直接创建
            ModelGameObject monster = CreateMonster(id);
            // The new object joins its Actor's list, so it can be reused once its Valid goes back
            // to false. Without a list it is handed out unpooled.
            if (list != null)
            {
                list.Add(monster);
            }
            return monster;
        }
        return null;
    }

    public int GetDropMoney() {
        //生成一个0-10000的随机数
        int ranDroNum = UnityEngine.Random.Range(0, 10001);
        // The roll is an integer from 0 to 10000, because Random.Range with int arguments excludes
        // the max. m_iProbability uses the same scale, so a roll at or below it hits with chance
        // (p+1)/10001. For example, p = 2500 gives about 25%. Money drops only while
        // m_iDropTotalMoney is positive.
        if (ranDroNum <= m_iProbability && m_iDropTotalMoney>0)
        {
            // The amount is drawn within 30% either side of m_iDropMoney. For example, 100 gives a
            // float from 70 to 130, which the int cast truncates.
            int currMoney = (int)UnityEngine.Random.Range(m_iDropMoney - m_iDropMoney * 0.3f, m_iDropMoney + m_iDropMoney * 0.3f);
            // The drop is capped by what remains. With 50 left and a draw of 90, 50 is paid and
            // the budget reaches 0, after which every call returns 0.
            if (currMoney > m_iDropTotalMoney) {
                currMoney = m_iDropTotalMoney;
            }
            m_iDropTotalMoney -= currMoney;
            return currMoney;
        }
        return 0;
    }

    /// <summary>
    /// Re-initialises a pooled or new object from the monster model while keeping its current
    /// SessionId. It returns null when the object or the model is missing. It always leaves Valid
    /// false, and spawn methods set it true once set-up is done.
    /// </summary>
    private ModelGameObject RefreshModelGameObject(ModelGameObject mobject, int modelId)
    {
        if (mobject != null) {
            ModelPlayer model = mBattleCacheContainer.GetModelMonster(modelId);
            if (model!=null) {
                mobject.Init(model, mobject.SessionId);

                // Range checking is switched off here. Every spawn method later sets CheckRange
                // from the model's Is_Out value.
                mobject.CMove.CheckRange = false;
            // The MonsterAIControl component is looked up only when not already cached on the
            // object.
            if (mobject.CMonsterAi == null)
            {
                mobject.CMonsterAi = mobject.GObject.GetComponent<MonsterAIControl>();
            }
                mobject.CMonsterAi.SceneControl = this;
            mobject.CMonsterAi.LoadAIConfig(model.AI_Ids);
                mobject.CMonsterAi.Data = model;
            mobject.CMonsterAi.LoadSpeeks(model.Talk);
            mobject.CMonsterAi.LoadSkillSpeeks(model.Talk);
                if (mobject.CAction != null)
                    mobject.CAction.BornDir = (model.BornToward == 1 ? 1 : -1);
            InitMonsterPlayerInfo(model);
                mobject.Valid = false;
            return mobject;
            }
        }
        return null;
    }

    //创建一个新的怪物
    private ModelGameObject CreateMonster(int id)
    {
        // 获取怪物预设
        if (id>0) {
            // Build order: the model is looked up, its prefab is instantiated and parented, the
            // tree is set up with InitTree, and then RefreshModelGameObject runs Init. Any missing
            // step returns null.
            ModelPlayer monsterModel = mBattleCacheContainer.GetModelMonster(id);
            if (monsterModel != null)
            {
                // The prefab path is the model's Prefab value with "Prefab/" put in front.
                GameObject prefab = GetPrefab("Prefab/" + monsterModel.Prefab);
                if (prefab != null)
                {
                    Transform prefabTransform = prefab.transform;
                    // The clone uses the prefab's own position and rotation and is then parented
                    // under mPlayersContainerGo.
                    GameObject monsterObj = (GameObject)Instantiate(prefab, prefabTransform.position, prefabTransform.rotation);
                    monsterObj.transform.parent = mPlayersContainerGo.transform;

                    //缓存起来
                    ModelGameObject monster = new ModelGameObject();
                        // SessionId stays 0 until a spawn method assigns a real one.
                        monster.SessionId = 0;
                    monster.GObject = monsterObj;
                    monster.InitTree(monsterModel, monsterModel.After, string.Empty);

                        monster = RefreshModelGameObject(monster, id);
                        // The new object starts invalid, which is the state GetMonsterObj treats
                        // as free in the pool.
                        monster.Valid = false;
                    return monster;
                }
            }
        }
        return null;
    }



    /// <summary>
    /// Looks for the first UIPlayerInfo whose Type equals the model's camp value. If none exists it
    /// calls UIRPlayerPanel.InitDefault. Nothing happens when PlayerInfos is null.
    /// </summary>
    private void InitMonsterPlayerInfo(ModelPlayer model)
    {
        if (model != null)
        {
            int type = 0;
            // type: 阵营，战车一方为1，NPC一方为0
            if (model.Type != (int)EPlayerType.NPC)
            {
                type = 1;
            }
            // 初始UIPlayerPanel中对应阵营角色信息
            if (UIRPlayerPanel.PlayerInfos != null)
            {
                UIPlayerInfo pInfo = null;
                Dictionary<long, UIPlayerInfo>.Enumerator iter = UIRPlayerPanel.PlayerInfos.GetEnumerator();
                while (iter.MoveNext())
                {
                    if (iter.Current.Value.Type == type)
                    {
                        pInfo = iter.Current.Value;
                        break;
                    }
                }

                // 如果对象没创建则创建对象
                if (pInfo == null)
                {
                    // InitDefault takes no camp argument, so the same call is made whichever camp
                    // was missing.
                    UIRPlayerPanel.InitDefault();
                }
            }
        }
    }
    #endregion

    // 是否是pvemore主客户端
    public void PveMoreMainAi(int mainAi, int currOrder)
    {
        // Only mainAi equal to 1 makes this client the main AI. Any other value makes it a
        // follower.
        bool isMainAi = mainAi == 1;

        // 如果是pvemore场景，并且是主客户端 并且主角已死亡
        if (SceneType == ESceneType.E_PVE_MORE && 
            Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_DEFAULT && 
            isMainAi && RoleModelGo != null && RoleModelGo.IsDead)
            {
            // In default multi-player PVE, a client named main whose role is already dead returns
            // at once. IsPveMoreServer, the monster flags and the scene-start state all stay as
            // they were.
            return;
        }

        // Set before the loops and before BrushScene, because the spawn methods read
        // IsPveMoreServer to set IsMainClientAi on monsters spawned from now on.
        Client.CurrentScene.IsPveMoreServer = isMainAi;

        // 设置后续进来的怪是否执行主客户端AI
        Dictionary<long, ModelGameObject>.Enumerator iter = ModelGoDicEnumerator;
        // Every model in ModelGoDic that has an AI gets the new flag. Traps in mTrapModelGoDic
        // have their AI component fetched first if it is not cached.
        while (iter.MoveNext())
        {
            ModelGameObject curr = iter.Current.Value;
            if (curr.CMonsterAi != null)
            {
                curr.CMonsterAi.IsMainClientAi = isMainAi;
            }
        }
        foreach (ModelGameObject mg in mTrapModelGoDic.Values)
        {
            if (mg != null)
            {
                if (mg.CMonsterAi == null)
                {
                    mg.CMonsterAi = mg.GObject.GetComponent<MonsterAIControl>();
                }
                mg.CMonsterAi.IsMainClientAi = isMainAi;
            }
        }

        // 刷新场景
        m_bSceneBegin = true;
        // Recomputes the m_iReqAddMonster quota before the scene is marked as begun.
        BrushScene();

        // Restarts the brush-monster check timer from the current time, and flags the scene as
        // begun with the main AI set.
        mCheckBrushMonsterBeginTime = Time.time;
        IsBegin = true;
        m_bSetMainAi = true;

        // Only the main AI goes on, and only while CurrAttackOrder is below mTotalOrderCount. For
        // example, with 3 orders it stops here at order 3.
        if (!isMainAi || CurrAttackOrder >= mTotalOrderCount)
        {
            return;
        }
        // 防止在改变波数下多次触发GoEffect.Play()
        if (this.GoEffect != null && this.GoEffect.Working) return;
        // 服务器主ai客户端，并且是pve和pvemore
        if (SceneType == ESceneType.E_PVE_ONE || SceneType == ESceneType.E_PVE_MORE)
        {
            // 如果当前场景，活怪数量=0, 出怪数量<=总出怪数
            if (ExistMonsterCount <= 0 && m_iDisplayedMonster >= m_iMonsterTotalNum && GetBeforeMonsterCount(m_iCurrOrder-1) <= 0)
            {
                // Reached when no monster is alive, the whole wave has been displayed and the
                // previous order has none left. The wave is closed, the right edge of the
                // battlefield is widened, GoEffect plays and the pause is lifted.
                m_bSceneBegin = false;
                mNeedCheckBrushMonster = false;
                // && binds tighter than ||, so this holds for single PVE, or for multi PVE when
                // IsPveMoreServer is set.
                if (SceneType == ESceneType.E_PVE_ONE || SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer)
                {
                    SetRightRange(m_iCurrOrder);//根据场景模型更新战场范围
                    GoEffect.Play();
                    ResumePause();

                    // The role is moved only in multi-player PVE and only when GetGroupCount for
                    // the client group and the Die state is above 1.
                    if (SceneType == ESceneType.E_PVE_MORE
                        && GetGroupCount((int)EPlayerGroup.Client, (int)EMoveState.Die) > 1
                        ) // 本地角色不是唯一活人
                    {
						if (this.RoleModelGo != null) 
						{
							Vector3 pos = this.RoleModelGo.GObject.transform.position;
                            pos.x += 3750; // 向右移动一整屏
							// RoleMovePosition only stores the target and locks the player's
							// controls. The role does not jump there in this call.
							RoleMovePosition(pos);
						}

                        if (NeedSendMessageInPveMore)
                        {
                            // The go message is sent only when NeedSendMessageInPveMore allows it.
                            CClientSendMessage.SendPveGo(m_iCurrOrder);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once BossDeath is set, nothing more is brushed. Cross entries go to AddSceneCross and every
    /// other entry goes to AddMonster.
    /// </summary>
    public void BrushSceneAdd()
    {
        if (m_mSceneMonModel != null)
        {
            if (m_mSceneMonModel.type == "cross" && !(BossDeath))
            {
                AddSceneCross();
            }
            else if (!(BossDeath))
            {
                AddMonster();
            }
        }
    }

    public void PlayAttackEffect(int type, float x, float y)
    {
        // A type of zero or below plays nothing. A missing AttackEffect is skipped silently.
        if (type > 0)
        {
            AttackEffect powerEffect = GetAttackEffect();
            if (powerEffect != null)
            {
                powerEffect.PlayEffect(x, y, type);
            }
        }
    }

    #region cross
    /// <summary>
    /// Creates only cross entries whose enter_scene is SPstart. isBrith is true only for order 1.
    /// The cross enters at the order's left range and the scene bottom, on the entry's grid.
    /// Returns true only when a cross was created.
    /// </summary>
    public bool AddBeforeCross(int orderId, ModelSceneMonster sceneMonster, float cellWidth, float cellHeight)
    {
        if (sceneMonster != null && sceneMonster.type== "cross" && sceneMonster.enter_scene==(int)ECrossInitType.SPstart)
        {
            int id = sceneMonster.GetId();
            bool isBrith = false;
            if (orderId == 1)
            {
                isBrith = true;
            }
            CrossControl cross = AddCross(id, isBrith, false);
            if (cross!=null)
            {
                cross.OutType = sceneMonster.out_scene;
                cross.SceneOrderId = orderId;
                cross.mNextScene = sceneMonster.next_scene;
                cross.Enter(-1, GetOrderLeftRange(orderId), m_Range.bottom, cellWidth, cellHeight, sceneMonster.row_count, sceneMonster.column_count);
                return true;
            }
        }
        return false;
    }

    public void AddCrossMsg(int id, int orderId, long session, Vector3 position, int outType, int dir, float zoom,int nextScene)
    {
        // Builds a cross from a received message. id, orderId and session must all be positive.
        if (id > 0 && orderId > 0 && session > 0)
        {
            CrossControl cross = AddCross(id, false, false);
            if (cross != null)
            {
                cross.SessionId = session;
                cross.OutType = outType;
                cross.SceneOrderId = orderId;
                cross.mNextScene = nextScene;
                cross.Enter(position, dir, zoom);
                cross.Working = true;
                // An OPEND cross moves m_iCurrOrder to the next order and sets IsEnd. For example,
                // order 2 sets it to 3.
                if (cross.Data.CrossType == (int)ECrossTypes.OPEND)
                {
                    m_iCurrOrder = orderId + 1;
                    IsEnd = true;
                }
            }
        }
    }
    #endregion
    #region monster
    public bool AddBeforeMonster(int orderId,ModelSceneMonster sceneMonster, float cellWidth, float cellHeight)
    {
        // Handles only non-cross entries placed at SceneTou, which are the monsters that stand in
        // the scene before a wave starts.
        if (sceneMonster!=null&&sceneMonster.type!= "cross" && sceneMonster.location== (int)ELocationType.SceneTou)
        {
            int id = sceneMonster.GetId();
            
            ModelGameObject monsterModelGo = GetMonsterObj(id);
            if (monsterModelGo != null)
            {
                monsterModelGo.Valid = true;
                // The local counter is post-incremented. A counter of 10 gives session 10 and
                // leaves 11 for the next spawn.
                monsterModelGo.SessionId = mMonsterSessionId++;
                if (monsterModelGo.ActorType == (int)EActorType.Boss)
                {
                    // Each boss spawn overwrites CurrentSceneBossSessionId, so it tracks the
                    // latest boss.
                    CurrentSceneBossSessionId = monsterModelGo.SessionId;
                }
                monsterModelGo.GroupType = (int)EPlayerGroup.Enemy;
                monsterModelGo.CUnderAttack.InitLife();
                // Single PVE never sends monster messages, multi PVE follows
                // NeedSendMessageInPveMore, and every other scene type always sends. The other
                // spawn methods repeat the same rule.
                if (SceneType == ESceneType.E_PVE_ONE)
                {
                    monsterModelGo.SetSendMsg(false);
                }
                else if (SceneType == ESceneType.E_PVE_MORE)
                {
                    monsterModelGo.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                monsterModelGo.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = monsterModelGo.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == ESceneType.E_PVE_MORE)
                    {
                        monsterAI.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                    }
                    // The monster waits in a grid anchored at the order's left range and the scene
                    // bottom, using its model's born direction and zoom.
                    monsterAI.InitWaiting(monsterModelGo.CMove.Data.BornToward, GetOrderLeftRange(orderId), m_Range.bottom, cellWidth, cellHeight, sceneMonster.row_count, sceneMonster.column_count, monsterModelGo.CAttack.Data.Zoom);
                    monsterAI.Working = true;
                    monsterAI.SessionId = monsterModelGo.SessionId;
                    monsterAI.LoadSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = false;
                    monsterAI.InitEvent();
                    // m_bStartSpeek is reset to false above and set true only for order 1, so only
                    // first-order monsters start speaking.
                    if (orderId == 1)
                    {
                        monsterAI.m_bStartSpeek = true;
                    }
                }
                // Range checking is on exactly when the model's Is_Out equals isOut.No.
                monsterModelGo.CMove.CheckRange = (monsterModelGo.CMove.Data.Is_Out == (int)isOut.No);
                monsterModelGo.SceneOrderId = orderId;
                // If the session is already registered, the existing entry stays and this object
                // is not added to the dictionary.
                if (!mAllModelGoDic.ContainsKey(monsterModelGo.SessionId))
                {
                    mAllModelGoDic.Add(monsterModelGo.SessionId, monsterModelGo);
                }
                CheckAndPreCreateCloneMan(monsterModelGo);
                return true;
            }
        }
        return false;
    }
    #endregion
    public void RoleMovePosition(Vector3 position)
    {
        // Acts only when the role exists and is valid. It stores the target, disables the player's
        // control and display of operations, and stops all movement. RoleMovePositionHandler
        // undoes the control lock.
        if (RoleModelGo != null&&RoleModelGo.Valid)
        {
            mIsWaitingMoveToNextOrder = true;
            mWaitingMoveTargetPos = position;
            if (RolePlayerControl != null)
            {
                RolePlayerControl.enabled = false;
                RolePlayerControl.DisplayOperate = false;
            }
            RoleModelGo.CMove.StopAll();
        }
    }

    /// <summary>
    /// Re-enables PlayerControl and its operation display on the given object and stops its
    /// movement. It does nothing for a null object.
    /// </summary>
    void RoleMovePositionHandler(ModelGameObject obj)
    {
        if (obj != null)
        {
            PlayerControl playerControl = obj.GObject.GetComponent<PlayerControl>();
            if (playerControl != null)
            {
                playerControl.enabled = true;
                playerControl.DisplayOperate = true;
            }
            obj.CMove.StopAll();
        }
    }

    public bool AddBeforMonsterMsg(int id, int orderId, long session, Vector3 position, int outType, int dir, float zoom)
    {
        // Mirrors AddBeforeMonster but takes the session, position, direction and zoom from a
        // received message.
        if (id > 0 && orderId > 0 && session > 0)
        {
            ModelGameObject monsterModelGo = GetMonsterObj(id);
            if (monsterModelGo != null)
            {
                monsterModelGo.Valid = true;
                monsterModelGo.SessionId = session;
                // The local counter continues after the received session. For example, session 42
                // makes the next local session 43.
                mMonsterSessionId = session + 1;
                if (monsterModelGo.ActorType == (int)EActorType.Boss) {
                    CurrentSceneBossSessionId = monsterModelGo.SessionId;
                }
                monsterModelGo.GroupType = (int)EPlayerGroup.Enemy;
                monsterModelGo.CUnderAttack.InitLife();
                if (SceneType == ESceneType.E_PVE_ONE)
                {
                    monsterModelGo.SetSendMsg(false);
                }
                else if (SceneType == ESceneType.E_PVE_MORE)
                {
                    monsterModelGo.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                monsterModelGo.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = monsterModelGo.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == ESceneType.E_PVE_MORE)
                    {
                        monsterAI.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                    }

                    // This InitWaiting overload places the monster at the received position,
                    // direction and zoom rather than in a grid.
                    monsterAI.InitWaiting(dir, position, zoom);
                    monsterAI.Working = true;
                    monsterAI.SessionId = monsterModelGo.SessionId;
                }
                monsterModelGo.CMove.CheckRange = (monsterModelGo.CMove.Data.Is_Out == (int)isOut.No);
                monsterModelGo.SceneOrderId = orderId;
                // A session that is already present has its old object destroyed with DestroyAll
                // and replaced, so one session never maps to two live objects.
                if (mAllModelGoDic.ContainsKey(monsterModelGo.SessionId))
                {
                    mAllModelGoDic[monsterModelGo.SessionId].DestroyAll();
                    mAllModelGoDic[monsterModelGo.SessionId] = monsterModelGo;
                }
                else
                {
                    mAllModelGoDic.Add(monsterModelGo.SessionId, monsterModelGo);
                }
                CheckAndPreCreateCloneMan(monsterModelGo);
                return true;
            }
        }
        return false;
    }

    #region Brush
    public void AddSceneCross()
    {
        // Works on the current m_mSceneMonModel. SPstart and CPend entries are skipped here,
        // because AddBeforeCross and AddEndSceneCross create those. UpdateCurrSceneModel runs at
        // the end in every case, so the config advances even when no cross is made.
        int id = m_mSceneMonModel.GetId();
        ModelCross cModel = mBattleCacheContainer.GetModelCross(id);
        if (cModel != null)
        {
            if (m_mSceneMonModel.enter_scene!=(int)ECrossInitType.SPstart && m_mSceneMonModel.enter_scene != (int)ECrossInitType.CPend) {
                
                CrossControl cross = AddCross(id, false, false);
                if (cross != null)
                {
                    cross.CInit.SetInitData(RoleModelGo, m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                    cross.SceneOrderId = CurrAttackOrder;
                    cross.OutType = m_mSceneMonModel.out_scene;

                    // closeType stays 0 without a dialog. With a dialog it is BeforeDialog, or
                    // BeforeDialogEnd once the index is at the last entry or past it. For example,
                    // with Length 5 an index of 4 counts as the end.
                    int closeType = 0;
                    if (m_mSceneMonModel.dialog > 0)
                    {
                        closeType = (int)ECloseCrossType.BeforeDialog;
                        if (mSceneConfigMonsterIndex >= mMonsterContentList.Length - 1)
                        {
                            closeType = (int)ECloseCrossType.BeforeDialogEnd;
                        }
                    }
                    if (m_mSceneMonModel.enter_scene == (int)ECrossInitType.POSTstart)
                    {
                        // A POSTstart entry enters in CPend mode on its grid.
                        cross.Enter((int)ECrossInitType.CPend, m_mSceneMonModel.row_count, m_mSceneMonModel.column_count, 1, m_mSceneMonModel.dialog, closeType, ShowChatDialog);
                    }
                    else if (m_mSceneMonModel.enter_scene == (int)ECrossInitType.LAST)
                    {
                        if (RoleModelGo != null)
                        {
                            // A LAST entry pauses the scene and enters at distance dis from the
                            // role's position. Without a role there is neither a pause nor an
                            // entry.
                            Pause();
                            cross.Enter(m_mSceneMonModel.dis, RoleModelGo.GObject.transform.position, m_mSceneMonModel.dialog, closeType, ShowChatDialog);
                        }
                    }
                    if (SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer && NeedSendMessageInPveMore)
                    {
                        // Only the main client in multi PVE with messaging enabled reports the new
                        // cross.
                        CClientSendMessage.SendPveBeforeInit((int)EModelType.EModelCross, id, cross.SessionId, cross.SceneOrderId, cross.transform.position, m_mSceneMonModel.out_scene, cross.Dir, 1f, m_mSceneMonModel.next_scene);
                    }
                }
            }
        }
        UpdateCurrSceneModel();
    }

    //增加场景过渡界面
    public void AddEndSceneCross(ModelSceneMonster sceneModel)
    {
        int id = sceneModel.GetId();
        // Only CPend entries are created. They use the Server close type and have no dialog
        // callback.
        if (sceneModel.enter_scene == (int)ECrossInitType.CPend)
        {
            CrossControl cross = AddCross(id, false, false);
            if (cross != null)
            {
                cross.CInit.SetInitData(RoleModelGo, m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                cross.SceneOrderId = CurrAttackOrder;
                cross.OutType = sceneModel.out_scene;
                cross.mNextScene= sceneModel.next_scene;
                cross.Enter((int)ECrossInitType.CPend, sceneModel.row_count, sceneModel.column_count, 1, sceneModel.dialog, (int)ECloseCrossType.Server, null);
                if (SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer && NeedSendMessageInPveMore)
                {
                    CClientSendMessage.SendPveBeforeInit((int)EModelType.EModelCross, id, cross.SessionId, cross.SceneOrderId, cross.transform.position, cross.OutType, cross.Dir, 1f, cross.mNextScene);
                }
            }
        }
    }

    //主客户端增加一只怪物
    void AddMonster()
    {
        if (m_mSceneMonModel != null)
        {
            // Spawns at most one monster per call for the main client, spending the quota that
            // BrushScene set.
            int id = m_mSceneMonModel.GetId();
            //本场景循环结束则找下一个场景的第一个怪
            if (m_mSceneMonModel.num <= 0 || m_mSceneMonModel.location==(int)ELocationType.SceneTou || id<=0)
            {
                // The config advances when the current entry is used up, is a SceneTou entry left
                // to AddBeforeMonster, or has no valid id.
                UpdateCurrSceneModel();
                id = m_mSceneMonModel.GetId();
            }

            // 判断是否还需要刷怪
            if (m_mSceneMonModel.num > 0 && m_mSceneMonModel.location != (int)ELocationType.SceneTou && m_iReqAddMonster > 0)
            {
                // A monster is spawned only when the entry still has a count, is not SceneTou, and
                // the quota is positive.
                ModelGameObject monsterModelGo = GetMonsterObj(id);
                if (monsterModelGo != null)
                {
                    monsterModelGo.SceneOrderId = CurrAttackOrder;
                    monsterModelGo.SessionId = mMonsterSessionId++;
                    if (monsterModelGo.ActorType == (int)EActorType.Boss) {
                        CurrentSceneBossSessionId = monsterModelGo.SessionId;
                    }
                    monsterModelGo.GroupType = (int)EPlayerGroup.Enemy;
                    monsterModelGo.CUnderAttack.InitLife();
                    if (SceneType == ESceneType.E_PVE_ONE)
                    {
                        monsterModelGo.SetSendMsg(false);
                    }
                    else if (SceneType == ESceneType.E_PVE_MORE)
                    {
                        monsterModelGo.SetSendMsg(NeedSendMessageInPveMore);
                    }
                    else
                    {
                    monsterModelGo.SetSendMsg(true);
                    }

                    MonsterAIControl monsterAI = monsterModelGo.GObject.GetComponent<MonsterAIControl>();
                    if (monsterAI != null)
                    {
                        if (SceneType == ESceneType.E_PVE_MORE)//获取服务器最大AI
                        {//第ture里IsPveMoreServer是配置表与当前进入场景组合判断是不是真的最高服务器
                            monsterAI.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                        }
                        else
                        {
                            // Outside multi-player PVE, the local client always runs the monster
                            // AI.
                            monsterAI.IsMainClientAi = true;
                        }
                        // The attack target is chosen before CInit reads it through
                        // GetAttackObject.
                        monsterAI.SetAttackObject(true, false);
                        if (monsterModelGo.CInit != null)
                        {
                            monsterModelGo.CInit.SetInitData(monsterAI.GetAttackObject(), m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                            monsterModelGo.CInit.Data = monsterModelGo.CMove.Data;
                            monsterModelGo.CInit.SessionId = monsterModelGo.SessionId;
                            // Places the monster by the entry's location, the current order and
                            // the entry's grid, at the model's zoom.
                            monsterModelGo.CInit.Init(m_mSceneMonModel.location, CurrAttackOrder, m_mSceneMonModel.row_count, m_mSceneMonModel.column_count,monsterModelGo.CMove.Data.Zoom);
                            if (SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer)
                            {
                                monsterModelGo.CInit.NeedSendMsg = NeedSendMessageInPveMore;
                            }
                        }
                        //是否改为场景控制修改
                        if (m_mSceneMonModel.location == (int)ELocationType.ScrollView || m_mSceneMonModel.location == (int)ELocationType.Upper)
                        {
                            // Monsters from ScrollView or Upper locations start in the Center
                            // state.
                            monsterAI.StartState = (int)ELocationType.Center;
                        }
                        monsterAI.Working = true;
                        monsterAI.SessionId = monsterModelGo.SessionId;
                        monsterAI.LoadSpeeks(monsterModelGo.CMove.Data.Talk);
                        monsterAI.LoadSkillSpeeks(monsterModelGo.CMove.Data.Talk);
                        monsterAI.m_bStartSpeek = true;
                        monsterAI.InitEvent();
                    }
                    monsterModelGo.CMove.CheckRange = (monsterModelGo.CMove.Data.Is_Out == (int)isOut.No);
                    // Add requires the session key to be absent. The locally incremented counter
                    // supplies a new key.
                    mAllModelGoDic.Add(monsterModelGo.SessionId, monsterModelGo);

                    // One spawn raises the displayed count and lowers both the quota and the
                    // entry's remaining count. For example, a quota of 2 allows two spawning calls
                    // before BrushScene runs again.
                    m_iDisplayedMonster++;
                    m_iReqAddMonster--;
                    m_mSceneMonModel.num--;
                    // Valid is set only after set-up, so a half-built object is not treated as
                    // live.
                    monsterModelGo.Valid = true;
                    StopGoEffect();
                }
            }
        }
        // The add timer restarts on every call, even when nothing spawned.
        mCheckAddMonsterBeginTime = Time.time;
    }


    //主客户端添加等待后续服务器增加怪物信息的怪物
    public void AddMonster(int id, Vector3 position, Vector3 vdir, int orderId, bool isSendMsg,int batch=-1)
    {
        // Adds a monster at a given position outside the config list. It needs a positive id, a
        // living boss, time not over, and a begun scene.
        if (id > 0 && !BossDeath && !m_bTimeOver && IsBegin)
        {
            ModelGameObject monsterModelGo = GetMonsterObj(id);
            if (monsterModelGo != null)
            {
                monsterModelGo.SessionId = mMonsterSessionId;
                mMonsterSessionId++;
                if (monsterModelGo.ActorType == (int)EActorType.Boss) {
                    CurrentSceneBossSessionId = monsterModelGo.SessionId;
                }
                monsterModelGo.GroupType = (int)EPlayerGroup.Enemy;
                monsterModelGo.CUnderAttack.InitLife();
                monsterModelGo.SceneOrderId = orderId;
                // The batch defaults to -1 when the caller gives none.
                monsterModelGo.Batch = batch;
                
                
                if (SceneType == ESceneType.E_PVE_ONE)
                {
                    monsterModelGo.SetSendMsg(false);
                }
                else if (SceneType == ESceneType.E_PVE_MORE)
                {
                    monsterModelGo.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                monsterModelGo.SetSendMsg(true);
                }

                MonsterAIControl monsterAI = monsterModelGo.GObject.GetComponent<MonsterAIControl>();
                if (monsterAI != null)
                {
                    if (SceneType == ESceneType.E_PVE_MORE)
                    {
                        monsterAI.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                    }

                    monsterAI.SetAttackObject(true, false);
                    if (monsterModelGo.CInit != null)
                    {
                        monsterModelGo.CInit.Data = monsterModelGo.CMove.Data;
                        monsterModelGo.CInit.SetInitData(monsterAI.GetAttackObject(), m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                        monsterModelGo.CInit.SessionId = monsterModelGo.SessionId;
                        monsterModelGo.CInit.PositionEnter(position, -1);
                        if (SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer)
                        {
                            monsterModelGo.CInit.NeedSendMsg = NeedSendMessageInPveMore;
                        }
                    }
                    monsterAI.Working = true;
                    monsterAI.SessionId = monsterModelGo.SessionId;
                    monsterAI.LoadSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = true;
                    monsterAI.InitEvent();
                }
                // Faces the monster along the x and y of vdir.
                monsterModelGo.CAction.SetDir(vdir.x, vdir.y, true);
                mAllModelGoDic.Add(monsterModelGo.SessionId, monsterModelGo);

                m_iDisplayedMonster++;

                // Both totals grow with each extra monster, which keeps BrushScene's
                // displayed-versus-total check balanced. For example, 10 of 10 becomes 11 of 11.
                m_iTotalMonster++;
                m_iMonsterTotalNum++;
                monsterModelGo.Valid = true;
                // In multi PVE, only the main client with messaging enabled reports the spawn.
                // Other scenes report whenever isSendMsg is set. The reported index is the current
                // config index.
                if (isSendMsg)
                {
                    if (SceneType == ESceneType.E_PVE_MORE)
                    {
                        if (Client.CurrentScene.IsPveMoreServer && NeedSendMessageInPveMore)
                        {
                            CClientSendMessage.SendPveAddMonster(GetJMonstersIndex(), monsterModelGo.SessionId, id, orderId, monsterModelGo.GObject.transform.position, (int)monsterModelGo.CAction.CurrDir().x, -1);
                        }
                    }
                    else
                    {
                        CClientSendMessage.SendPveAddMonster(GetJMonstersIndex(), monsterModelGo.SessionId, id, orderId, monsterModelGo.GObject.transform.position, (int)monsterModelGo.CAction.CurrDir().x, -1);
                    }
                }
                CheckAndPreCreateCloneMan(monsterModelGo);
            }
        }
    }

    //从服务器收到怪物信息，刷怪
    public void AddMonsterMsg(int addMonstersIndex, long session, int modelId, int order, Vector3 position, int dir, int batch = -1)
    {
        // Builds a monster from a main-client message. An already registered session is ignored,
        // as are spawns after boss death, time-out, or before the scene begins.
        if (session > 0 && modelId > 0 && !BossDeath && !mAllModelGoDic.ContainsKey(session) && !m_bTimeOver && IsBegin)
        {
            // Realigns the local config to the sender's index. Setting index-1 and calling
            // UpdateCurrSceneModel parses that entry, and the index is then forced to
            // addMonstersIndex. For example, receiving 3 parses entry 2 and leaves the index at 3.
            if (mSceneConfigMonsterIndex != addMonstersIndex || m_mSceneMonModel == null)
            {
                mSceneConfigMonsterIndex = addMonstersIndex - 1;
                UpdateCurrSceneModel();
                mSceneConfigMonsterIndex = addMonstersIndex;
            }
            ModelGameObject monsterModelGo = GetMonsterObj(modelId);
            if (monsterModelGo != null)
            {
                monsterModelGo.SessionId = session;
                // Later local sessions follow the received one.
                mMonsterSessionId = session + 1;
                if (monsterModelGo.ActorType == (int)EActorType.Boss) {
                    CurrentSceneBossSessionId = monsterModelGo.SessionId;
                }
                monsterModelGo.GroupType = (int)EPlayerGroup.Enemy;
                monsterModelGo.CUnderAttack.InitLife();
                monsterModelGo.SceneOrderId = order;
                monsterModelGo.Batch = batch;
                MonsterAIControl monsterAI = monsterModelGo.GObject.GetComponent<MonsterAIControl>();
                if (SceneType == ESceneType.E_PVE_ONE)
                {
                    monsterModelGo.SetSendMsg(false);
                }
                else if (SceneType == ESceneType.E_PVE_MORE)
                {
                    monsterModelGo.SetSendMsg(NeedSendMessageInPveMore);
                }
                else
                {
                monsterModelGo.SetSendMsg(true);
                }

                if (monsterAI != null)
                {
                    // Monsters spawned from a message never run the main-client AI on this client.
                    monsterAI.IsMainClientAi=false;

                    monsterAI.Working = true;
                    monsterAI.SessionId = session;
                    monsterAI.LoadSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.LoadSkillSpeeks(monsterModelGo.CMove.Data.Talk);
                    monsterAI.m_bStartSpeek = true;
                    monsterAI.InitEvent();
                    if (monsterModelGo.CInit != null)
                    {
                        monsterModelGo.CInit.Data = monsterModelGo.CMove.Data;
                        monsterModelGo.CInit.SetInitData(monsterAI.GetAttackObject(), m_Range.top, m_Range.bottom, m_Range.left, m_Range.right, m_fCellWidth, m_fCellHeight);
                        monsterModelGo.CInit.SessionId = monsterModelGo.SessionId;
                        monsterModelGo.CInit.InitPositionMsg(position, dir);
                        if (SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.IsPveMoreServer)
                        {
                            monsterModelGo.CInit.NeedSendMsg = NeedSendMessageInPveMore;
                        }
                    }
                }

                monsterModelGo.Valid = true;
                mAllModelGoDic.Add(monsterModelGo.SessionId, monsterModelGo);
                m_iDisplayedMonster++;
                if (m_mSceneMonModel != null)
                {
                    // Keeps the local entry's remaining count and id position in step with the
                    // sender's spawns.
                    m_mSceneMonModel.num--;
                    m_mSceneMonModel.UpdateIdIndex(modelId);
                }
                CheckAndPreCreateCloneMan(monsterModelGo);
                StopGoEffect();
            }
        }
    }

    /// <summary>
    /// 刷新场景
    /// </summary>
    public  void BrushScene()
    {
        // The quota is the free live-slot count, capped by how many monsters remain undisplayed.
        // For example, with total 20, displayed 15, max 6 and 2 alive it is 4; with displayed 18
        // it drops to 2. It is 0 once the wave is fully displayed or the live limit is reached.
        m_iReqAddMonster = 0;
        // 显示怪数小于怪的数量且场景中活的怪数小于最大限制
        if (m_iDisplayedMonster < m_iMonsterTotalNum && ExistMonsterCount < mMaxExistMonsterCount)
        {
            m_iReqAddMonster = mMaxExistMonsterCount - ExistMonsterCount;
            if (m_iReqAddMonster > m_iMonsterTotalNum - m_iDisplayedMonster)
            {
                m_iReqAddMonster = m_iMonsterTotalNum - m_iDisplayedMonster;
            }
        }
    }

    /// <summary>
    /// 更新当前场景模型
    /// </summary>
    /// <returns></returns>
    public bool UpdateCurrSceneModel()
    {
        //切换场景列表
        if (mMonsterContentList != null && mSceneConfigMonsterIndex >= 0 && mSceneConfigMonsterIndex < mMonsterContentList.Length)
        {
            LKJsonObj monsterArray = mMonsterContentList[mSceneConfigMonsterIndex];
            if (monsterArray != null)
            {
                if (m_mSceneMonModel == null)
                {
                    m_mSceneMonModel = new ModelSceneMonster();
                }
                m_mSceneMonModel.ParseJSON(monsterArray);
                // A POSTstart entry is removed from the underlying list instead of advancing the
                // index, so the following entry moves into the same index for the next read.
                if (m_mSceneMonModel.enter_scene == (int)ECrossInitType.POSTstart)
                {
                    (mMonsterContentList.data as List<object>).Remove(mMonsterContentList[mSceneConfigMonsterIndex]);
                }
                else
                {
                    mSceneConfigMonsterIndex++;
                }
                return true;
            }
        }
        // 增加到末尾时复位读取索引位置，防止在刷怪时读取位置在当前索引之下造成场景过渡击鼓动画导致剧情无法继续
        if (mMonsterContentList != null && mSceneConfigMonsterIndex == mMonsterContentList.Length)
        {
            // When the index has run exactly to Length it wraps to 0, so the next read starts from
            // the first entry again.
            mSceneConfigMonsterIndex = 0;
        }

        return false;
    }

    //增加猛兽索引
    public int GetJMonstersIndex()
    {
        // After UpdateCurrSceneModel this is the index of the next entry to read. AddMonster sends
        // it, and AddMonsterMsg realigns to it.
        return mSceneConfigMonsterIndex;
    }

    private void SendTowerScenePassed()
    {
        // The scene-pass message goes only from the tower state, on the main client, with
        // multi-player messaging enabled.
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower
            && Client.CurrentScene.IsPveMoreServer
            && NeedSendMessageInPveMore)
        {
            net_protocol.C2SRoomScenePass msg = new net_protocol.C2SRoomScenePass();
            msg.sceneId = mCurrentSceneId;
            msg.result = (int)SceneState.E_SS_Successed;
            //通知服务器过塔成功
            Client.NetWork.SendNetMessage<C2SRoomScenePass>(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_PASSED, msg);
        }
    }

    public void SendPlayerDead()
    {
        CClientSendMessage.SendPlayerDead(mCurrentSceneId);
    }

    // 播放所有玩家动作
    public void AllPlayerAction(String action)
    {
        // 停止正在播放的动作
        Pause();

        // The pause above runs first. Only models in the client group that have an action
        // component then play the action, with no callbacks and a 0 argument.
        Dictionary<long, ModelGameObject>.Enumerator iter = ModelGoDicEnumerator;
        while (iter.MoveNext())
        {
            ModelGameObject curr = iter.Current.Value;
            if (curr.GroupType == (int)EPlayerGroup.Client && curr.CAction != null)
            {
                curr.CAction.PlayAction(action, null, null, 0.0f);
            }
        }
    }
    #endregion
}
