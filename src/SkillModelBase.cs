/*
 * Builds skill-related models from data tables. SkillModelBase adds a skill-tree id to ModelBase.
 * Each factory method looks up a row by id in a CDataMgr table, loads it into a new instance and
 * returns null when no row exists.
 */
#region Model
public class SkillModelBase : ModelBase
{
    /// <summary>
    /// 对应的前置skill技能ID 对应skill_tree.csv 的ID
    /// </summary>
    public int SkillTreeID;
}
#endregion

#region Factory
public static class SkillModelsFactory
{
    public static ModelEmitter CreateModelEmitter(int emitterId)
    {
        ModelEmitter emitter = null;
        WDBSheetLine data = CDataMgr.MEmitters.GetData(emitterId);
        if (data != null)
        {
            emitter = new ModelEmitter();
            emitter.LoadConfig(CDataMgr.MEmitters, data);
        }
        return emitter;
    }

    public static ModelBullet CreateModelBullet(int bulletId)
    {
        ModelBullet bullet = null;
        WDBSheetLine data = CDataMgr.MBullets.GetData(bulletId);
        if (data != null)
        {
            bullet = new ModelBullet();
            bullet.LoadConfig(CDataMgr.MBullets, data);
        }
        return bullet;
    }

    public static ModelBulletCreate CreateModelBulletCreate(int bulletCreateId)
    {
        ModelBulletCreate bulletCreate = null;
        WDBSheetLine data = CDataMgr.MBulletCreates.GetData(bulletCreateId);
        if (data != null)
        {
            bulletCreate = new ModelBulletCreate();
            bulletCreate.LoadConfig(CDataMgr.MBulletCreates,data);
        }
        return bulletCreate;
    }

    public static ModelSkill CreateModelSkill(int skillId)
    {
        ModelSkill skill = null;
        WDBSheetLine data = CDataMgr.Skills.GetData(skillId);
        if (data != null)
        {
            skill = new ModelSkill();
            skill.LoadConfig(CDataMgr.Skills, data);

            // Skills of type 1, 4 or 10 also load the SkillInitiatives row with the same id onto
            // the same object. That row's columns are applied after the Skills row.
            if (skill.Skill_Type == 1
                || skill.Skill_Type == 4
                || skill.Skill_Type ==10)
            {
                // When the SkillInitiatives table is null, the skill keeps only its Skills row.
                if (CDataMgr.SkillInitiatives != null)
                {
                    WDBSheetLine data2 = CDataMgr.SkillInitiatives.GetData(skill.Id);
                    skill.LoadConfig(CDataMgr.SkillInitiatives, data2);
                }
            }

            // Level 1 makes ActualCD equal the base Cd, since LvCD is multiplied by Level minus
            // one.
            skill.Level = 1;
            // Places the last use one base cooldown before time zero, for example a Cd of 5 gives
            // -5.
            skill.BeginTime = -skill.Cd;//设置skill可用
        }
        return skill;
    }
}
#endregion
