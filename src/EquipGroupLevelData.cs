/*
 * Keeps EquipGroupData entries grouped by level, and manages the visual effects of one equip group
 * on a sprite animation. EquipGroupLevelData maps each level to a list of entries, creates a list
 * on first add, and can return all entries or only the done ones. EquipGroupRunTimeData attaches
 * particle effects to its animation through Equip.AttacheSpriteAnimationParticle and keeps each
 * loaded container it receives through the callback. It can also play a weapon color gradient.
 * SetParticleName, PlayGroundEffect and SetEquipGroupId each call Clear before attaching anything,
 * so effects from an earlier call don't pile up, though SetEquipGroupId can return before that.
 */
using System.Collections.Generic;
using System.Linq;
using EasyMotion2D;

public class EquipGroupLevelData
{
    /// <summary>
    /// Level to entries. AddLevelData creates a list only when a level is first added, so a level
    /// that never had an entry has no key.
    /// </summary>
    Dictionary<int, List<EquipGroupData>> mLevelData = new Dictionary<int, List<EquipGroupData>>();

    public EquipGroupLevelData()
    {

    }

    public void AddLevelData(int level, EquipGroupData groupData)
    {
        List<EquipGroupData> mDataAtThisLevel;
        if (mLevelData.TryGetValue(level, out mDataAtThisLevel))
        {
            mDataAtThisLevel.Add(groupData);
        }
        else
        {
            mDataAtThisLevel = new List<EquipGroupData>();
            mDataAtThisLevel.Add(groupData);
            mLevelData.Add(level, mDataAtThisLevel);
        }
    }

    public List<EquipGroupData> GetDataByLevel(int level)
    {
        List<EquipGroupData> allDataThisLevel = null;
        // Returns null, not an empty list, for a level that was never added, so callers must check
        // for it.
        mLevelData.TryGetValue(level, out allDataThisLevel);
        return allDataThisLevel;
    }

    public List<EquipGroupData> GetAllDatasThisQuality()
    {
        List<EquipGroupData> allDataThisQuality = new List<EquipGroupData>();
        // Levels come in the dictionary's enumeration order, which is not guaranteed to be sorted.
        // The result is a new list, so adding to it or removing from it leaves the stored lists
        // unchanged.
        List<List<EquipGroupData>> allDataList = mLevelData.Values.ToList();
        foreach (List<EquipGroupData> leveDatas in allDataList)
        {
            allDataThisQuality.AddRange(leveDatas);
        }
        return allDataThisQuality;
    }

    public List<EquipGroupData> GetAllDatasHaveDoneThisQuality()
    {
        List<EquipGroupData> allDataThisQuality = GetAllDatasThisQuality();
        List<EquipGroupData> result = new List<EquipGroupData>();
        foreach (EquipGroupData data in allDataThisQuality)
        {
            // Example: three entries spread over two levels, with one of them done, give a
            // one-element list.
            if (data.IsDone())
            {
                result.Add(data);
            }
        }
        return result;
    }
}

public class EquipGroupRunTimeData
{
    public int mEquipGroupId;
    public List<ParticleContainer> mParticleContainers = new List<ParticleContainer>();
    public EasyMotion2D.SpriteAnimation mAnimation;
    public SpriteColorGradient mSpriteColorGradient;
    /// <summary>
    /// Set while a particle load for mEquipGroupId is running and cleared by the first callback.
    /// During that window a repeat call with the same id returns at once.
    /// </summary>
    bool mIsNowLoading = false;
    static readonly string[] GroundEffecr = { "mercenary_display", "mercenary_display_gd" };

    public EquipGroupRunTimeData(EasyMotion2D.SpriteAnimation ani)
    {
        mAnimation = ani;
    }

    public void SetParticleName(string particleName)
    {
        Clear();
        // The callback keeps each container so that a later Clear can detach it.
        Equip.AttacheSpriteAnimationParticle(mAnimation,particleName,"root",1,(ParticleContainer container)=>{mParticleContainers.Add(container);});
    }

    public void PlayGroundEffect()
    {
        Clear();
        for (int i = 0; i < GroundEffecr.Length;i++ )
        {
            // Layers step down by 40: index 0 gets layer 10, and index 1 gets -30.
            int layer = 10 - i * 40;
            Equip.AttacheSpriteAnimationParticle(mAnimation, GroundEffecr[i], "root", layer,(ParticleContainer container) => { mParticleContainers.Add(container); });
        }
    }

    public void SetEquipGroupId(int equipGroupId, AnimationTreeIns changeAniTree = null)
    {
        if (mIsNowLoading && mEquipGroupId == equipGroupId)
            return;

        Clear();
        mEquipGroupId = equipGroupId;

        // An id with no table row leaves the effects cleared, but mEquipGroupId still records the
        // new id.
        if (CDataMgr.EquipGroup.GetData(mEquipGroupId) == null)
            return;

        EquipGroupData groupData = new EquipGroupData(CDataMgr.EquipGroup.GetData(mEquipGroupId));
        List<EquipGroupParticle> particleDatas = groupData.GetParticleList();

        for (int i = 0; i < particleDatas.Count; i++)
        {
            mIsNowLoading = true;
            Equip.AttacheSpriteAnimationParticle(mAnimation,
                particleDatas[i].ParticleEffect,
                particleDatas[i].ParticleBone,
                particleDatas[i].ParticleLayer,
                (ParticleContainer container) =>
                {
                    // A null container is not stored, but it still lowers the loading flag.
                    mIsNowLoading = false;
                    if (container != null)
                        mParticleContainers.Add(container);

                });
        }

        string weaponColorGradient = groupData.GetWeaponColorGradient();

        // An empty value or "-1" means there is no weapon gradient. The particles attached above
        // stay in place.
        if (string.IsNullOrEmpty(weaponColorGradient) || weaponColorGradient.Equals("-1"))
            return;

        // The gradient object is created once and reused for later ids. Clear only calls Destroy
        // on it and keeps the reference.
        if (mSpriteColorGradient == null)
            mSpriteColorGradient = new SpriteColorGradient();
        
        mSpriteColorGradient.PlayColorGradient(mAnimation,weaponColorGradient,"wuqi",groupData.IsWeaponLight(), changeAniTree);
    }
    
    public void Clear()
    {
        // With no animation, nothing is detached, and the container list and the gradient are left
        // as they are.
        if (mAnimation == null)
            return;
            
        for (int i = 0; i < mParticleContainers.Count; i++)
        {
            mAnimation.UnAttachParticle(mParticleContainers[i]);
        }
        mParticleContainers.Clear();

        if (mSpriteColorGradient != null)
            mSpriteColorGradient.Destroy();
    }
}
