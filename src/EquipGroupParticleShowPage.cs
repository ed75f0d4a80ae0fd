/*
 * Shows one equipment group as a page cell, with the group drawn on an avatar render texture and
 * its description, level, effects and an activation checkbox beside it. Two readiness flags gate
 * RefreshUI: the avatar's Init callback sets AvatarOk and SetCellData sets DataOk. Nothing is
 * drawn until both are true, so they may arrive in either order. RefreshUI swaps the body and then
 * the weapon onto the avatar in nested callbacks, then starts effect playback, and sets the
 * checkbox one frame later through a coroutine. While enabled, the cell listens for the client's
 * equip-group-id event; on disable it unsubscribes and clears both effect runtimes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EquipGroupParticleShowPage : BasePageViewCell 
{
    /// <summary>
    /// Only setting true triggers RefreshUI; setting false just records the state.
    /// </summary>
    private bool AvatarOk
    {
        get { return mAvatarOk; }
        set 
        {
            mAvatarOk = value;
            if (mAvatarOk)
            {
                RefreshUI();
            }
        }
    }
    /// <summary>
    /// Same rule as AvatarOk: a true value tries a refresh, which still waits for the avatar flag.
    /// </summary>
    private bool DataOk
    {
        get { return mDataOk; }
        set
        {
            mDataOk = value;
            if (mDataOk)
            {
                RefreshUI();
            }
        }
    }
    public UITexture m_ShowTex;
    public UILabel m_GroupLevel;
    private EquipGroupData mGroupData;
    private EquipGroupAvatarShowController mAvatar;
    public GameObject[] m_EffectCells;
    public GameObject m_SpecialEffectCell;
    public UILabel m_GroupDesc;
    /// <summary>
    /// Built in SetShowAvatar from the avatar's animation; RefreshUI later points it at the current
    /// group id.
    /// </summary>
    private EquipGroupRunTimeData mParticleRunTimeData;
    public SimpleCheckBox m_CheckBox;//控制装备组的开关
    public EquipGroupRunTimeData mShowBackRuntime;//备用播放的，不然就只能安装或装备组组合，不能相互看了
    public UILabel m_TotalCombat;
    public UILineFlowLayout mEffectParent;
    public UILabel m_ShowLabel;

    private bool mAvatarOk;//防止设置纹理前，avatar没有初始化
    private bool mDataOk;
	/// <summary>
	/// Paired with the unsubscribe in OnDisable, so the handler is attached only while the cell is
	/// enabled.
	/// </summary>
	void OnEnable ()
	{
        Singleton<Client>.Instance.EquipGroupIdUpdateEve += EquipGroupIdUpdateEve;
	}

    /// <summary>
    /// Ignores updates for other roles; a refresh re-reads the client role's active group id so the
    /// checkbox follows the server change.
    /// </summary>
    void EquipGroupIdUpdateEve(long roleId, int equipGroupId)
    {
        if (roleId != Client.ClientRole.role_id)
        {
            return;
        }
        RefreshUI();
    }

    /// <summary>
    /// Checking sends this group's id. Unchecking sends -1 only when this group is the active one,
    /// so unchecking any other group sends nothing.
    /// </summary>
    void OnCheckBox(bool checkState)
    {
        if (checkState)//开启装备组组合
        {
            CClientSendMessage.SendEquipGroupUpdate(mGroupData.GetID());
        }
        else
        {
            if (mGroupData.GetID() == Client.ClientRole.equipGroupId)//关闭当前开启的装备组
            {
                CClientSendMessage.SendEquipGroupUpdate(-1);
            }
        }
    }

    /// <summary>
    /// Init's callback flips AvatarOk. A missing material is created first, and the avatar's render
    /// texture is then bound so the UITexture shows what the avatar renders.
    /// </summary>
    public void SetShowAvatar(EquipGroupAvatarShowController avatar)
    {
        GameObjectOperator.SetGameObjectActive(avatar);
        mAvatar = avatar;//需要设置avatar的动作，不然playsprite不会播放mRenderClip 
        mAvatar.Init(()=>
        {
            AvatarOk = true;
        });
        if (m_ShowTex.material == null)
        {
            var shader = Shader.Find("Unlit/Transparent Colored");//根据ngui原代码修改,提示创建ngui中的uitexture的代码
            m_ShowTex.material = new Material(shader);
        }
        m_ShowTex.material.mainTexture = mAvatar.RenderTex;
        mParticleRunTimeData = new EquipGroupRunTimeData(mAvatar.m_Animation);
    }

    /// <summary>
    /// Returns early when the same group object is set again, so DataOk is not re-set and no second
    /// refresh runs.
    /// </summary>
    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        if (mGroupData != null && cellData.Equals(mGroupData))
        {
            return;
        }
        mGroupData = cellData as EquipGroupData;
        DataOk = true;
    }

    /// <summary>
    /// Waits one frame before reading state. The checkbox is shown only for completed groups; it is
    /// reset to false and then set true only if this group is the role's active one.
    /// </summary>
    IEnumerator SetCheckBox()
    {
        yield return 0;
        if (mGroupData == null)
        {
            yield break;
        }
        if (mGroupData.IsDone())
        {
            GameObjectOperator.SetGameObjectActive(m_CheckBox);
            m_CheckBox.Set(false);
            if (mGroupData.GetID() == Client.ClientRole.equipGroupId)
            {
                m_CheckBox.Set(true);
            }
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_CheckBox);
        }
    }
    
    /// <summary>
    /// Requires both flags, because it uses mGroupData and mAvatar together.
    /// </summary>
    void RefreshUI()
    {
        if (!DataOk || !AvatarOk)
        {
            return;
        }
        m_GroupDesc.text = mGroupData.GroupDesc;
        // A completed group's description is wrapped in green.
        if (mGroupData.IsDone())
        {
            m_GroupDesc.text = ColorOperation.MakeGreenColor(m_GroupDesc.text);
        }
        m_GroupLevel.text = string.Format(CDataMgr.GetText(44016),mGroupData.GetLevel());
        SetEffects();
        // The body is replaced first. The weapon swap is nested in its callback because it works
        // on the render clip that the body step stored on mAvatar.
        int bodyId = mGroupData.GetPart(EquipSlot.BODY);
        Equip.ReplaceEquip(bodyId,mAvatar.m_Animation,(renderClip1,newBody)=>
        {
            mAvatar.RenderClip = renderClip1;
            mAvatar.Play();
            EquipAsset weapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipWeaponPath(Client.ClientRole.occupation), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
            int weaponId = mGroupData.GetPart(EquipSlot.WEAPON);
            Equip.ReplaceEquip(weaponId, mAvatar.RenderClip, weapon,(renderClip2,newWeapon)=>
            {
                mAvatar.Play();
                mParticleRunTimeData.SetEquipGroupId(mGroupData.GetID(), null);
                // Created once and reused on later refreshes; it plays the ground effect.
                if (mShowBackRuntime == null)
                {
                    mShowBackRuntime = new EquipGroupRunTimeData(mAvatar.m_Animation);
                }
                mShowBackRuntime.PlayGroundEffect();
            });

        });
        if (m_ShowLabel != null)
        {
            m_ShowLabel.text = CDataMgr.GetText(10328);
        }
        StartCoroutine(SetCheckBox());
    }
    /// <summary>
    /// Fills regular effects first, then special descriptions, and hides any cells left over. With
    /// 5 cells, 2 effects and 2 specials, cells 0–1 get effects, cells 2–3 get specials 0–1 (index
    /// i - 2), and cell 4 is hidden. Entries beyond the cell count are not shown.
    /// </summary>
    void SetEffects()//设置保底1级之前的效果
    {
        List<EffectAndNum> allEffects = mGroupData.GetAllEffects();
        List<string> allSpecialEffects = mGroupData.GetALLSpecialEffectDescs();
        for (int i = 0; i < m_EffectCells.Length; i++ )
        {
            if (i < allEffects.Count)
            {
                GameObjectOperator.SetGameObjectActive(m_EffectCells[i]);
                m_EffectCells[i].GetComponentInChildren<UILabel>().text = allEffects[i].PackEffectColorEasyString();
            }
            else if (i - allEffects.Count <allSpecialEffects.Count)
            {
                GameObjectOperator.SetGameObjectActive(m_EffectCells[i]);
                m_EffectCells[i].GetComponentInChildren<UILabel>().text = allSpecialEffects[i - allEffects.Count];
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_EffectCells[i]);
            }
        }

        // Bumps the layout's refresh counter after cell visibility has changed.
        mEffectParent.mRefreshCount += 1;
        GameObjectOperator.SetGameObjectActive(m_SpecialEffectCell); 
        m_SpecialEffectCell.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(45110);
        // The total comes from the main controller's manager across all groups, not from this
        // group alone.
        m_TotalCombat.text = CDataMgr.GetText(46402)+" "+ EquipGroupMainUIController.Instance.EquipGroupMgr.GetAllCombatAdd();
    }

    /// <summary>
    /// Runtimes are cleared only if they were created. Unsubscribing here matches the subscription
    /// in OnEnable.
    /// </summary>
    void OnDisable()
    {
        if (mParticleRunTimeData != null)
        {
            mParticleRunTimeData.Clear();
        }
        if (mShowBackRuntime != null)
        {
            mShowBackRuntime.Clear();
        }
        Singleton<Client>.Instance.EquipGroupIdUpdateEve -= EquipGroupIdUpdateEve;
    }
}
