/*
 * Builds battle configuration models from the CDataMgr sheets on first request and caches them by
 * integer id, so later lookups reuse the stored object instead of reading the sheet again. The
 * emitter, bullet, bullet-create and skill lookups first check for a per-session
 * PlayerBattleModelsContainer registered through AddBattleModelsContainer, and when one exists
 * they delegate to it instead of the shared dictionaries. Skill, buffer and monster getters return
 * shallow clones, so callers can change top-level fields without altering the cached master.
 * Effects, crosses, element effects, emitters, bullets and bullet-creates are returned as the
 * shared cached instance. Clone-man ModelGameObjects are pooled per caller session for reuse, and
 * DestroyAll is the teardown step that clears the caches and destroys the pooled objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 容器持有者-》SceneControl
/// 缓存容器
/// 缓存的数据Model分为两类，
/// 一类是跟Player无关的数据-》保存在BattleCacheContainer中
/// 对于这类Model，各个Player使用时调用自身MModelPlayer的CloneRealData函数克隆这个Model对象，这里的Model是一个shallow clone拷贝
/// 另一类是跟Player有关的数据-》保存在PlayerBattleModelContainers中
/// 对于这类Model，Player本身就持有相应BattleModelContainer的索引。SessionId ->  this.SceneCacheContainer.GetContainer(SessionId).GetModelBuffer/GetModelBullet...
/// 总之这个类就是缓存配置的Battle数据模型（跟ModelPlayer，ModelMonster类似，也是、xml读取相关的encapsulate,writetofilestream序列化相关的encapsulate,filestream反序列化相关的encapsulate,数据有效性检查）
/// 相应的ModelPlayer等都是一次性使用的，但是配置的Model实际是持久的
/// </summary>

public class BattleCacheContainer
{
    #region 私有成员
    // 无状态数据
    private Dictionary<int, ModelBuffer> mModelBufferDic = new Dictionary<int, ModelBuffer>();

    /// <summary>
    /// Effect models keyed by the Id read from their sheet line; GetModelEffect hands these out
    /// without cloning.
    /// </summary>
    private Dictionary<int, ModelEffect> mModelEffectDic = new Dictionary<int, ModelEffect>();

    /// <summary>
    /// Monster master models, built from the Monsters sheet plus an optional MonsterValue row;
    /// GetModelMonster only ever returns clones of them.
    /// </summary>
    private Dictionary<int, ModelPlayer> mModelMonsterDic = new Dictionary<int, ModelPlayer>();

    /// <summary>
    /// Cross models, returned uncloned by GetModelCross.
    /// </summary>
    private Dictionary<int, ModelCross> mModelCrossDic = new Dictionary<int, ModelCross>();

    /// <summary>
    /// Element effect models; lookups of ids that are not found are not stored, so those ids hit
    /// the sheet on every call.
    /// </summary>
    private Dictionary<int, ModelElementEffect> mModelElementEffectDic = new Dictionary<int, ModelElementEffect>();

    // 通用技能数据
    private Dictionary<int, ModelEmitter> mModelEmitterDic = new Dictionary<int, ModelEmitter>();
    /// <summary>
    /// Shared skill caches, used only for sessions that have no entry in
    /// mPlayerBattleModelsContainerDic.
    /// </summary>
    private Dictionary<int, ModelBullet> mModelBulletDic = new Dictionary<int, ModelBullet>();
    private Dictionary<int, ModelBulletCreate> mModelBulletCreateDic = new Dictionary<int, ModelBulletCreate>();
    private Dictionary<int, ModelSkill> mModelSkillDic = new Dictionary<int, ModelSkill>();

    // 存储了所有玩家职业、宠物、boss相关数据的Model对象Dictionary
    private Dictionary<long, PlayerBattleModelsContainer> mPlayerBattleModelsContainerDic = new Dictionary<long, PlayerBattleModelsContainer>();

    // 存储了所有克隆人对应的ModelGameObject
    private Dictionary<long, List<ModelGameObject>> mCloneMenModelGoDic = new Dictionary<long, List<ModelGameObject>>();
    #endregion

    #region 公开方法
    /// <summary>
    /// Only the first registration for a sessionId takes effect; a later call with the same id
    /// keeps the existing container and ignores the new skillSpecialEffectIdList.
    /// </summary>
    public void AddBattleModelsContainer(long sessionId, List<int> skillSpecialEffectIdList)
    {
        if (!mPlayerBattleModelsContainerDic.ContainsKey(sessionId))
        {
            PlayerBattleModelsContainer container = new PlayerBattleModelsContainer(skillSpecialEffectIdList);
            mPlayerBattleModelsContainerDic.Add(sessionId, container);
        }
    }

    /// <summary>
    /// After removal, the skill-related getters for this session fall back to the shared
    /// dictionaries and the factory.
    /// </summary>
    public void RemoveBattleModelsContainer(long sessionId)
    {
        if (mPlayerBattleModelsContainerDic.ContainsKey(sessionId))
        {
            mPlayerBattleModelsContainerDic.Remove(sessionId);
        }
    }

    /// <summary>
    /// Ids of zero or below return null without any lookup. When the session has a container, its
    /// answer is returned as is, even null, with no fallback to the shared cache. The emitter is
    /// returned uncloned.
    /// </summary>
    public ModelEmitter GetModelEmitter(int emitterId, long sessionId)
    {
        ModelEmitter returnValue = null;

        if (emitterId > 0)
        {
            if (mPlayerBattleModelsContainerDic.ContainsKey(sessionId))
            {
                returnValue = mPlayerBattleModelsContainerDic[sessionId].GetModelEmitter(emitterId);
            }
            else if (mModelEmitterDic.TryGetValue(emitterId, out returnValue) == false)
            {
                // A null result from the factory is not cached, so the same missing id reaches the
                // factory again on the next call.
                returnValue = SkillModelsFactory.CreateModelEmitter(emitterId);

                if (returnValue != null)
                {
                    mModelEmitterDic.Add(emitterId, returnValue);
                }
            }
        }

        return returnValue;
    }

    public ModelBullet GetModelBullet(int bulletId, long sessionId)
    {
        ModelBullet returnValue = null;

        if (bulletId > 0)
        {
            PlayerBattleModelsContainer cache = null;

            // Unlike the other skill getters, which use ContainsKey, this one also treats a null
            // container stored for the session as absent and falls back to the shared cache.
            if (mPlayerBattleModelsContainerDic.TryGetValue(sessionId, out cache) && cache != null)
            {
                returnValue = cache.GetModelBullet(bulletId);
            }
            else if (mModelBulletDic.TryGetValue(bulletId, out returnValue) == false)
            {
                returnValue = SkillModelsFactory.CreateModelBullet(bulletId);

                if (returnValue != null)
                {
                    mModelBulletDic.Add(bulletId, returnValue);
                }
            }
        }

        return returnValue;
    }

    public ModelBulletCreate GetModelBulletCreate(int bulletCreateId, long sessionId)
    {
        ModelBulletCreate returnValue = null;

        if (bulletCreateId > 0)
        {
            if (mPlayerBattleModelsContainerDic.ContainsKey(sessionId))
            {
                returnValue = mPlayerBattleModelsContainerDic[sessionId].GetModelBulletCreate(bulletCreateId);
            }
            else if (mModelBulletCreateDic.TryGetValue(bulletCreateId, out returnValue) == false)
            {
                returnValue = SkillModelsFactory.CreateModelBulletCreate(bulletCreateId);

                if (returnValue != null)
                {
                    mModelBulletCreateDic.Add(bulletCreateId, returnValue);
                }
            }
        }

        return returnValue;
    }

    public ModelSkill GetModelSkill(int skillId, long sessionId)
    {
        ModelSkill returnValue = null;

        if (skillId > 0)
        {
            if (mPlayerBattleModelsContainerDic.ContainsKey(sessionId))
            {
                returnValue = mPlayerBattleModelsContainerDic[sessionId].GetModelSkill(skillId);
            }
            else if (mModelSkillDic.TryGetValue(skillId, out returnValue) == false)
            {
                returnValue = SkillModelsFactory.CreateModelSkill(skillId);

                if (returnValue != null)
                {
                    mModelSkillDic.Add(skillId, returnValue);
                }
            }
        }

        // Only the returned object is copied; fields that hold references still point at the
        // objects of the cached skill.
        return returnValue == null ? null : returnValue.ShallowClone<ModelSkill>();
    }

    /// <summary>
    /// Reads only EffectIcon from the cached master, so no clone is made. No check on the id sign
    /// is done here; a missing buffer is logged by CacheModelBuffer_Impl and yields null.
    /// </summary>
    public string GetModelBufferEffectIcon(int bufferId)
    {
        string returnValue = null;
        ModelBuffer cachedModelBuffer = null;

        if (mModelBufferDic.TryGetValue(bufferId, out cachedModelBuffer) == false)
        {
            cachedModelBuffer = CacheModelBuffer_Impl(bufferId);           
        }

        returnValue = cachedModelBuffer == null ? null : cachedModelBuffer.EffectIcon;

        return returnValue;
    }

    public ModelBuffer GetModelBuffer(int bufferId)
    {
        ModelBuffer returnValue = null;

        if (mModelBufferDic.TryGetValue(bufferId, out returnValue) == false)
        {
            returnValue = CacheModelBuffer_Impl(bufferId);
        }
        // Callers get a shallow copy, so changes to top-level fields do not leak into the cached
        // buffer used by later callers.
        return returnValue == null ? null : returnValue.ShallowClone<ModelBuffer>();
    }

    /// <summary>
    /// 不会使用Clone方法，因为GetModelBufferById已经可以返回可用的Buffer的Clone
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ModelEffect GetModelEffect(int id)
    {
        if (mModelEffectDic.ContainsKey(id))
        {
            return mModelEffectDic[id];
        }
        else
        {
            if (CDataMgr.Effects != null)
            {
                WDBSheetLine sheetLine = CDataMgr.Effects.GetData(id);
                if (sheetLine != null)
                {
                    ModelEffect effect = new ModelEffect();
                    effect.LoadConfig(CDataMgr.Effects, sheetLine);
                    // The key is the Id loaded from the sheet line, not the requested id, so later
                    // cache hits depend on the two being equal.
                    mModelEffectDic.Add(effect.Id, effect);
                    return effect;
                }
            }

            return null;
        }
    }

    public ModelPlayer GetModelMonster(int id)
    {
        ModelPlayer monster = null;

        if (id > 0)
        {
            if (mModelMonsterDic.ContainsKey(id))
            {
                // Every caller gets its own shallow copy of the master, so per-battle changes to
                // the monster stay off the cached entry.
                monster = mModelMonsterDic[id].ShallowClone<ModelPlayer>();
            }
            else
            {
                if (CDataMgr.Monsters != null)
                {
                    WDBSheetLine sheetLine = CDataMgr.Monsters.GetData(id);
                    if (sheetLine != null)
                    {
                        ModelPlayer master = new ModelPlayer();
                        master.LoadConfig(CDataMgr.Monsters, sheetLine);

                        // A TypeCode of -1 means there is no value row. Otherwise the MonsterValue
                        // row is loaded into the same object after the Monsters row.
                        if (master.TypeCode != -1)
                        {
                            WDBSheetLine valueLine = CDataMgr.MonsterValue.GetData(master.TypeCode);
                            if (valueLine != null)
                            {
                                master.LoadConfig(CDataMgr.MonsterValue, valueLine);
                            }
                        }

                        // Set on the master before caching, so every clone taken from it starts
                        // with Body equal to Before.
                        master.Body = master.Before;

                        // Cached under the sheet's Id rather than the requested id, so a repeat
                        // hit relies on them matching.
                        mModelMonsterDic.Add(master.Id, master);
                        monster = master.ShallowClone<ModelPlayer>();
                    }
                }
            }
        }

        // Also logs for ids of zero or below, and whenever the Monsters sheet is missing or has no
        // row.
        if (monster == null)
        {
            LKDebug.LogError("Can not find monster whose Id is " + id + "!");
        }
        return monster;
    }

    /// <summary>
    /// 不会使用Clone方法
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ModelCross GetModelCross(int id)
    {
        if (id > 0)
        {
            if (mModelCrossDic.ContainsKey(id))
            {
                return mModelCrossDic[id];
            }
            else
            {
                if (id > 0 && CDataMgr.MCross != null)
                {
                    WDBSheetLine sheetLine = CDataMgr.MCross.GetData(id);
                    if (sheetLine != null)
                    {
                        ModelCross cross = new ModelCross();
                        cross.LoadConfig(CDataMgr.MCross, sheetLine);

                        // Cached under the requested id and returned uncloned, so every caller
                        // shares this one instance.
                        mModelCrossDic.Add(id, cross);

                        return cross;
                    }
                }
            }
        }

        return null;
    }

    public ModelElementEffect GetModelElementEffect(int id)
    {
        ModelElementEffect returnValue = null;

        if (mModelElementEffectDic.TryGetValue(id, out returnValue) == false)
        {
            // No check on the id sign or on the sheet being loaded is done here, unlike the other
            // getters.
            WDBSheetLine sheetLine = CDataMgr.ElementEffect.GetData(id);

            if (sheetLine != null)
            {
                returnValue = new ModelElementEffect();
                returnValue.LoadConfig(CDataMgr.ElementEffect, sheetLine);
                mModelElementEffectDic.Add(id, returnValue);
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Pools clone objects per caller session. The list is created on first use and the object is
    /// appended with no duplicate check.
    /// </summary>
    public void CacheCloneManModelGo(long callerSessionId, ModelGameObject modelGo)
    {
        List<ModelGameObject> cloneMan = null;
        if (!mCloneMenModelGoDic.TryGetValue(callerSessionId, out cloneMan))
        {
            cloneMan = new List<ModelGameObject>();
            mCloneMenModelGoDic.Add(callerSessionId, cloneMan);
        }

        cloneMan.Add(modelGo);
    }

    /// <summary>
    /// Returns the first pooled object whose Valid is false, after resetting its AI targets,
    /// protection flag, buffers, speed, current skill, cooldowns and action. It returns null when
    /// the session has no pool or every entry is still valid, and in that case the caller has to
    /// provide a new object.
    /// </summary>
    public ModelGameObject GetCloneManModelGo(long callerSessionId)
    {
        ModelGameObject modelGo = null;

        List<ModelGameObject> cloneMan = null;
        if (mCloneMenModelGoDic.TryGetValue(callerSessionId, out cloneMan))
        {
            for (int i = 0; i < cloneMan.Count; i++)
            {
                if (!cloneMan[i].Valid)
                {
                    modelGo = cloneMan[i];
                    //清理数据
                    if (modelGo.CMonsterAi != null)
                    {
                        modelGo.CMonsterAi.ClearAttackObject();
                    }
                    modelGo.CUnderAttack.IsAnyProtecting = false;
                    modelGo.CUnderAttack.RefreshCloneMan();
                    modelGo.CBuffer.ClearAllBuffers();
                    modelGo.CMove.ResumeSpeed();
                    modelGo.CSkill.CurSkill = null;
                    modelGo.CSkill.BrushAllCd();
                    // Restarts the stand action with the facing direction the object already has.
                    modelGo.CAction.Stand("stand", modelGo.CAction.CurrDir());
                    break;
                }
            }
        }
        return modelGo;
    }

    #endregion

    #region 内部方法
    /// <summary>
    /// On a sheet miss it logs an error, caches nothing and returns null, so the miss repeats on
    /// later calls.
    /// </summary>
    private ModelBuffer CacheModelBuffer_Impl(int bufferId)
    {
        ModelBuffer returnValue = null;

        WDBSheetLine sheetLine = CDataMgr.MBuffers.GetData(bufferId);

        if (sheetLine != null)
        {
            returnValue = new ModelBuffer();
            returnValue.LoadConfig(CDataMgr.MBuffers, sheetLine);
            mModelBufferDic.Add(bufferId, returnValue);
        }
        else
        {
            LKDebug.LogError("Can not find the buffer which Id is " + bufferId);
        }

        return returnValue;
    }
    #endregion

    #region 外部方法
    public void DestroyAll()
    {
        //无状态的对象
        mModelEmitterDic.Clear();
        mModelBufferDic.Clear();
        mModelBulletCreateDic.Clear();
        mModelBulletDic.Clear();
        mModelEffectDic.Clear();
        mModelMonsterDic.Clear();
        mModelCrossDic.Clear();
        mModelSkillDic.Clear();

        // Each per-session container is cleared before the dictionary drops its reference.
        foreach (PlayerBattleModelsContainer container in mPlayerBattleModelsContainerDic.Values)
        {
            container.ClearAll();
        }
        mPlayerBattleModelsContainerDic.Clear();

        foreach (List<ModelGameObject> entry in mCloneMenModelGoDic.Values)
        {
            foreach (ModelGameObject modelGo in entry)
            {
                // Each pooled object is unregistered from SceneControl before its own DestroyAll
                // runs.
                SceneControl.mSelf.RemoveModelGo(modelGo.SessionId);
                modelGo.DestroyAll();
            }
        }
        mCloneMenModelGoDic.Clear();
    }
    #endregion
}
