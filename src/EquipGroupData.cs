/*
 * Wraps one row of an equipment-set table and reads its columns: profession, quality, level,
 * prefix level, effects, parts and special effects. The list builders walk fixed-size column
 * arrays and skip slots whose ID is zero or negative. Particle, colour and light data come from a
 * separate particle table, keyed by this set's ID. Progress toward the set counts the equipped
 * items that match the set's level, prefix level and quality. That count is 0 unless the set's
 * profession equals the current role's occupation. GroupDesc and IsDone both build on that count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 装备套装
/// </summary>
public class EquipGroupData
{
    /// <summary>
    /// The single table row that every getter reads from; it is set once in the constructor and
    /// never replaced.
    /// </summary>
    private WDBSheetLine m_RightLine;

    public EquipGroupData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine
    {
        get { return m_RightLine; }
    }

    /// <summary>
    /// 获得套装描述
    /// </summary>
    public string GroupDesc
    {
        get
        {
            string desc = m_RightLine.GetData<string>(CEquipGroupTableField.GroupDesc);
			// Appends the progress as "(matched/required)", so with 3 matching equipped pieces and
			// Num 5 the text ends in "(3/5)"; the count is recomputed from the equip bag on every
			// read.
			desc = desc + string.Format("({0:d}/{1:d})", GetFitLevelAndPrefixCount () ,GetNum ());
            return desc;
        }
    }

    public int UseProfession
    {
        get { return m_RightLine.GetData<int>(CEquipGroupTableField.UseProfession); }
    }

    public int EquipQuality
    {
        get { return m_RightLine.GetData<int>(CEquipGroupTableField.EquipQuality); }
    }

    public int SpecialEffect
    {
        get { return m_RightLine.GetData<int>(CEquipGroupTableField.GroupEffect); }
    }

    public int Weight
    {
        get { return m_RightLine.GetData<int>(CEquipGroupTableField.Weight); }
    }

    /// <summary>
    /// 套装获得时头像栏特效
    /// </summary>
    public string SpecialEffectStr
    {
        get
        {
            // A non-positive ID means the set has no head-frame effect, and the property then
            // returns null, so callers must handle null.
            if (SpecialEffect <= 0)
            {
                return null;
            }

            // Looks up the special-effect table by the ID from this row and returns its Desc
            // column as text.
            object desc = CDataMgr.EquipSpecialEffect.GetData(SpecialEffect, WDB_EquipSpecialEffect.Desc);
            return desc.ToString();
        }
    }

    public int GetID()
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.ID);
    }

    public int GetLevel()
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.Level);
    }

    public int GetPrefixLevel()
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.PrefixLevel);
    }

    public int GetEffect(int index)
    {
        // The index selects a column from the Effect column array, so it must lie between 0 and
        // GetEffectCount() - 1.
        return m_RightLine.GetData<int>(CEquipGroupTableField.Effect[index]);
    }

    /// <summary>
    /// 获得所有特效描述值
    /// </summary>
    /// <returns></returns>
    public List<string> GetALLSpecialEffectDescs()
    {
        List<string> descs = new List<string>();

        // Slot i keeps its ID in column [i, 0] and its description in column [i, 2]; slots without
        // an ID and descriptions that are null or empty are both dropped, so the result can be
        // shorter than MaxSpecialEffectNum.
        for (int i = 0; i < CEquipGroupTableField.MaxSpecialEffectNum; i++)
        {
            // 判断是否为空
            int effectID = m_RightLine.GetData<int>(CEquipGroupTableField.SpecialEffects[i, 0]);
            if (effectID <= 0)
            {
                continue;
            }

            // 取得描述
            string desc = m_RightLine.GetData<string>(CEquipGroupTableField.SpecialEffects[i, 2]);
            if (!String.IsNullOrEmpty(desc))
            {
                descs.Add(desc);
            }
        }

        return descs;
    }

    public List<EffectAndNum> GetAllEffects()
    {
        List<EffectAndNum> effects = new List<EffectAndNum>();
        for (int i = 0; i < CEquipGroupTableField.MaxEffectNum; i++)
        {
            // An effect is kept only when both its ID and its amount are positive; for example, ID
            // 12 with amount 0 is skipped.
            int effectId = GetEffect(i);
            if (effectId <= 0)
            {
                continue;
            }

            int effectNum = GetEffectNum(i);
            if (effectNum <= 0)
            {
                continue;
            }

            EffectAndNum item = new EffectAndNum(effectId, effectNum);
            effects.Add(item);
        }

        return effects;
    }

    public int GetCombat()
    {
        // The combat value is computed only from the filtered list that GetAllEffects builds, so
        // empty slots never contribute.
        return EffectAndNum.GetEffectsCombat(GetAllEffects(), true);
    }

    /// <summary>
    /// 获得总共特效数量
    /// </summary>
    /// <returns></returns>
    public int GetEffectCount()
    {
        // This is the number of effect columns in the table, not the number of filled effects in
        // this row.
        return CEquipGroupTableField.Effect.Length;
    }

    public int GetEffectNum(int index)
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.EffectNum[index]);
    }

    public int GetPart(int index)
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.Part[index]);
    }

    public int GetAllPartCount()
    {
        // This is the number of part columns in the table; GetPartList returns only the filled
        // ones.
        return CEquipGroupTableField.Part.Length;
    }

    /// <summary>
    /// 获得列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetPartList()
    {
        List<int> parts = new List<int>();

        int allCount = CEquipGroupTableField.Part.Length;
        for (int i = 0; i < allCount; i++)
        {
            int partId = m_RightLine.GetData<int>(CEquipGroupTableField.Part[i]);
            // Part IDs of zero or less mark empty slots.
            if (partId <= 0)
            {
                continue;
            }

            parts.Add(partId);
        }

        return parts;
    }


    /// <summary>
    /// 获得粒子颜色控制
    /// </summary>
    /// <returns></returns>
    public string GetWeaponColorGradient()
    {
        return CDataMgr.EquipGroupParticle.GetData<string>(GetID(), WDB_EquipGroupParticle.ChangeColor);
    }

    /// <summary>
    /// 是否有亮光
    /// </summary>
    /// <returns></returns>
    public bool IsWeaponLight()
    {
        int lightFlag = CDataMgr.EquipGroupParticle.GetData<int>(GetID(), WDB_EquipGroupParticle.Light);
        // Only a flag of exactly 1 counts as lit; any other value, including 2, returns false.
        return (lightFlag == 1) ? true : false;
    }

    /// <summary>
    /// 获得粒子特效
    /// </summary>
    public List<EquipGroupParticle> GetParticleList()
    {
        List<EquipGroupParticle> particles = new List<EquipGroupParticle>();

        int equipGroupId = GetID();
        for (int i = 0; i < WDB_EquipGroupParticle.MaxParticleCount; i++)
        {
            string particleEffect = CDataMgr.EquipGroupParticle.GetData<string>(equipGroupId, WDB_EquipGroupParticle.SpecialEffect[i]);
            // A slot counts as unused when its effect name is empty or the text "-1"; the layer
            // and bone are read from the same index i, so the three columns stay paired.
            if (String.IsNullOrEmpty(particleEffect) || particleEffect.Equals("-1"))
            {
                continue;
            }

            EquipGroupParticle particleData = new EquipGroupParticle();
            particleData.ParticleEffect = particleEffect;

            particleData.ParticleLayer = CDataMgr.EquipGroupParticle.GetData<int>(equipGroupId, WDB_EquipGroupParticle.Layer[i]);
            particleData.ParticleBone = CDataMgr.EquipGroupParticle.GetData<string>(equipGroupId, WDB_EquipGroupParticle.Bone[i]);

            particles.Add(particleData);
        }

        return particles;
    }

    public int GetNum()
    {
        return m_RightLine.GetData<int>(CEquipGroupTableField.Num);
    }

    public int GetPlayerPro(){
        return m_RightLine.GetData<int>(CEquipGroupTableField.UseProfession);
    }

    public int GetFitLevelAndPrefixCount(){
        // For another profession the count is 0, so IsDone can then return true only when Num is 0
        // or less.
        if (GetPlayerPro() != Client.ClientRole.occupation) {
            return 0 ;
        }
        CContainer equipBag = Client.Inventory.GetEquipBag();
        // Only the equip bag is searched, so items in other bags never count toward the set.
        List<CItem> itemList = equipBag.GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior);
        int fitNum = 0;
        for (int i=0; i< itemList.Count; i++) {
            // A piece matches when its use level equals the set level, its prefix level is at most
            // the set's prefix level, and its quality equals the set's quality.
            if (itemList[i].GetUseLevel() == GetLevel() && (itemList[i] as CEquipItem).GetPrefixLevel() <= GetPrefixLevel() && (itemList[i] as CEquipItem).GetQuality() == EquipQuality){
                fitNum++;
            }
        }
        return fitNum;
    }

    public bool IsDone(){
        int num = GetNum();
        // The set is complete once the matched count reaches Num; for example, Num 4 with 4 or
        // more matches returns true.
        if (GetFitLevelAndPrefixCount () >= num) {
            return true;
        } else {
            return false;
        }
    }
}
