/*
 * Attaches an actor's configured particle effects to a sprite animation and detaches them again.
 * GetParticleList turns the actor's table row into one entry per filled effect slot; SetActorId
 * clears the current effects and then requests an attach for each entry. Each attach reports back
 * through a callback, which records the returned container in mParticleContainers so that Clear
 * can detach it later. mIsNowLoading makes SetActorId do nothing while an attach is pending.
 */
using EasyMotion2D;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEffectController
{
    public SpriteAnimation mAnimation;
    /// <summary>
    /// Set before each attach request and reset by an attach callback.
    /// </summary>
    private bool mIsNowLoading = false;
    //激活している粒子エフェクトたち
    public List<ParticleContainer> mParticleContainers = new List<ParticleContainer>();

    public ParticleEffectController(SpriteAnimation ani)
    {
        mAnimation = ani;
    }

    /// <summary>
    /// Slot i reads its effect name, layer and bone from the i-th column of each column array. For
    /// example, with three slots where slot 1 holds "-1", the list has two entries.
    /// </summary>
    public static List<EquipGroupParticle> GetParticleList(int actorId)
    {
        List<EquipGroupParticle> resultList = new List<EquipGroupParticle>();

        //粒子エフェクトの数だけループ
        for (int i = 0; i < WDB_EquipGroupParticle.MaxParticleCount; i++)
        {
            //Equip系の共通処理組み込みたいので、Equip立てて情報を渡す
            string name = CDataMgr.MonsterParticleEffect.GetData<string>(actorId, WDB_EquipGroupParticle.SpecialEffect[i]);
            //粒子エフェクトが未設定、もしくは-1なら飛ばす
            if (string.IsNullOrEmpty(name) || name.Equals("-1"))
            {
                continue;
            }

            EquipGroupParticle equipGroup = new EquipGroupParticle();
            equipGroup.ParticleEffect = name;
            equipGroup.ParticleLayer = CDataMgr.MonsterParticleEffect.GetData<int>(actorId, WDB_EquipGroupParticle.Layer[i]);
            equipGroup.ParticleBone = CDataMgr.MonsterParticleEffect.GetData<string>(actorId, WDB_EquipGroupParticle.Bone[i]);
            resultList.Add(equipGroup);
        }
        return resultList;
    }

    public void SetActorId(int actorId, AnimationTreeIns.VoidHandler changeAniCb = null)
    {
        if (mIsNowLoading)
        {
            return;
        }

        // Clearing before the table lookup means the old effects are removed even when the new
        // actor has no row.
        Clear();
        if (null == CDataMgr.MonsterParticleEffect.GetData(actorId))
        {
            return;
        }
        var list = GetParticleList(actorId);
        for (int i = 0; i < list.Count; i++)
        {
            mIsNowLoading = true;
            Equip.AttacheSpriteAnimationParticle(mAnimation,
                                                  list[i].ParticleEffect,
                                                  list[i].ParticleBone,
                                                  list[i].ParticleLayer,
                    (container) =>
                    {
                        mIsNowLoading = false;
                        // A failed attach is not recorded, so Clear only detaches containers that
                        // were actually attached.
                        if (null != container)
                        {
                            mParticleContainers.Add(container);
                        }
                    });
        }
    }

    public void Clear()
    {
        // With no animation, the tracked containers are neither detached nor removed from the
        // list.
        if (null == mAnimation)
        {
            return;
        }
        for (var i = 0; i < mParticleContainers.Count; i++)
        {
            mAnimation.UnAttachParticle(mParticleContainers[i]);
        }
        mParticleContainers.Clear();
    }
}
