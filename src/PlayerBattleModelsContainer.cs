/*
 * Builds per-player battle skill data on demand and caches it: emitters, bullets, bullet creators
 * and skills, each kept in its own map keyed by a positive int id. Each getter returns the cached
 * model on a hit. On a miss it asks SkillModelsFactory for a new model, caches it, then passes it
 * with the stored id list to SkillModelsOperator.OperateSkillModel. So that step runs once per
 * cached id, until ClearAll empties the maps and later calls build fresh models.
 */
using System.Collections.Generic;
/// <summary>
/// 玩家战斗时技能数据的保存空间
/// </summary>
public class PlayerBattleModelsContainer
{        
    /// <summary>
    /// 技能特效强化数据Id列表
    /// </summary>
    private List<int> mSkillSpecialEffectIdList;  

    /// <summary>
    /// 发射器Id到数据的映射
    /// </summary>
    private Dictionary<int, ModelEmitter> mModelEmitterDic = new Dictionary<int, ModelEmitter>();

    /// <summary>
    /// 子弹Id到数据的映射
    /// </summary>
    private Dictionary<int, ModelBullet> mModelBulletDic = new Dictionary<int, ModelBullet>();

    /// <summary>
    /// 子弹创建器Id到数据的映射
    /// </summary>
    private Dictionary<int, ModelBulletCreate> mModelBulletCreateDic = new Dictionary<int, ModelBulletCreate>();

    /// <summary>
    /// 技能Id到数据的映射
    /// </summary>
    private Dictionary<int, ModelSkill> mModelSkillDic = new Dictionary<int, ModelSkill>();

            
    /// <summary>
    /// 构造函数
    /// </summary>
    public PlayerBattleModelsContainer(List<int> idList)
    {
        // The list reference is stored as passed, not copied, so later changes the caller makes to
        // it affect models built after that point.
        mSkillSpecialEffectIdList = idList;
    }

    /// <summary>
    /// 获取发射器数据
    /// </summary>
    /// <param name="emitterId">发射器Id</param>
    /// <returns>发射器数据</returns>
    public ModelEmitter GetModelEmitter(int emitterId)
    {
        ModelEmitter emitter = null;

        // An id of zero or below skips both lookup and creation and returns null. On a cache hit,
        // TryGetValue fills emitter and the block is skipped.
        if (emitterId > 0 && !mModelEmitterDic.TryGetValue(emitterId, out emitter))
        {
            emitter = SkillModelsFactory.CreateModelEmitter(emitterId);
            // A null from the factory is not cached, so a later call with the same id asks the
            // factory again.
            if (emitter != null)
            {
                mModelEmitterDic.Add(emitterId, emitter);
                // Runs after Add and only for newly created models, so a cached emitter is
                // returned without going through the operator again.
                SkillModelsOperator.OperateSkillModel(mSkillSpecialEffectIdList, emitter);
            }
        }

        // Null here means the id was not positive or the factory produced nothing.
        return emitter;
    }
    
    /// <summary>
    /// 获取子弹数据
    /// </summary>
    /// <param name="bulletId">子弹Id</param>
    /// <returns>子弹数据</returns>
    public ModelBullet GetModelBullet(int bulletId)
    {
        ModelBullet bullet = null;

        // Same pattern as GetModelEmitter: ids of zero or below return null, and a hit returns the
        // cached bullet untouched.
        if (bulletId > 0 && !mModelBulletDic.TryGetValue(bulletId, out bullet))
        {
            bullet = SkillModelsFactory.CreateModelBullet(bulletId);
            if (bullet != null)
            {
                mModelBulletDic.Add(bulletId, bullet);
                SkillModelsOperator.OperateSkillModel(mSkillSpecialEffectIdList, bullet);
            }
        }

        return bullet;
    }    

    /// <summary>
    /// 获取子弹创建器数据
    /// </summary>
    /// <param name="bulletCreateId">子弹创建器Id</param>
    /// <returns>子弹创建器数据</returns>
    public ModelBulletCreate GetModelBulletCreate(int bulletCreateId)
    {
        ModelBulletCreate bulletCreate = null;

        // As with the other getters, only a miss with a positive id reaches the factory and the
        // operator.
        if (bulletCreateId > 0 && !mModelBulletCreateDic.TryGetValue(bulletCreateId, out bulletCreate))
        {
            bulletCreate = SkillModelsFactory.CreateModelBulletCreate(bulletCreateId);
            if (bulletCreate != null)
            {
                mModelBulletCreateDic.Add(bulletCreateId, bulletCreate);
                SkillModelsOperator.OperateSkillModel(mSkillSpecialEffectIdList, bulletCreate);
            }
        }

        return bulletCreate;
    }

    /// <summary>
    /// 获取技能数据
    /// </summary>
    /// <param name="skillId">技能Id</param>
    /// <returns>技能数据</returns>
    public ModelSkill GetModelSkill(int skillId)
    {
        ModelSkill skill = null;

        // As with the other getters, only a miss with a positive id reaches the factory and the
        // operator.
        if (skillId > 0 && !mModelSkillDic.TryGetValue(skillId, out skill))
        {
            skill = SkillModelsFactory.CreateModelSkill(skillId);
            if (skill != null)
            {
                mModelSkillDic.Add(skillId, skill);
                SkillModelsOperator.OperateSkillModel(mSkillSpecialEffectIdList, skill);
            }
        }

        return skill;
    }

    /// <summary>
    /// 清理所有技能数据
    /// </summary>
    public void ClearAll()
    {
        // Only the four caches are emptied. The id list from the constructor stays, and models
        // rebuilt afterwards are passed through the operator again.
        mModelEmitterDic.Clear();
        mModelBulletDic.Clear();
        mModelBulletCreateDic.Clear();
        mModelSkillDic.Clear();
    }        
}
