/*
 * Drives a 2D sprite-animation avatar for a character. It downloads the bundles for a profession's
 * stand animation, base weapon and base body, duplicates the clip, and then swaps sprites in the
 * clip's keyframes to show the equipped weapon and body. An active fashion overrides all of this
 * with its own animation and models. Every Set or Init method only queues a download; the matching
 * callback does the work later, so each callback first checks that the component still exists. The
 * base assets and the weapon asset currently shown are kept so that later swaps know which sprites
 * to replace. Equip-group effects and the ground particle effect are created lazily and released
 * in OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RoleAvatar : MonoBehaviour
{
    /// <summary>
    /// Its local position is saved in Awake and restored in OnDisable.
    /// </summary>
    public Transform m_CameraTrans;
    public EasyMotion2D.SpriteAnimation target_animation;

    /// <summary>
    /// The copy made with Duplicate from the loaded template, added to target_animation as "stand";
    /// all equipment sprite swaps are applied to this copy.
    /// </summary>
    private EasyMotion2D.SpriteAnimationClip m_RenderClip;
    private int m_nProfession;
    /// <summary>
    /// The weapon asset whose sprites the render clip currently shows; it is passed as the asset to
    /// replace on the next weapon swap.
    /// </summary>
    protected EquipAsset _sOldWeapon;
    /// <summary>
    /// The profession's base body asset, passed as the asset to replace when a body is applied.
    /// </summary>
    protected EquipAsset _sOldBody;

    private EquipGroupRunTimeData mEquipGroupRuntimeData; //装备组的effect

    private EquipGroupRunTimeData mParticleFloorRuntimeData; //粒子地面的Effect

    /// <summary>
    /// Created by PlayFashion to apply a fashion's actor id; cleared in OnDisable.
    /// </summary>
    private ParticleEffectController mParticleEffectController; //粒子特效



    public EasyMotion2D.SpriteAnimationClip RenderClip
    {
        get { return m_RenderClip; }
    }

    /// <summary>
    /// The setter only stores the value and loads nothing; SetProfession is the method that loads
    /// assets.
    /// </summary>
    public int Profession
    {
        get { return m_nProfession; }
        set
        {

            m_nProfession = value;

        }
    }

    public EquipAsset m_sOldWeapon
    {
        get
        {
            return _sOldWeapon;
        }
        set
        {
            _sOldWeapon = value;
        }
    }

    public EquipAsset m_sBaseBody
    {
        get
        {
            return _sOldBody;
        }
        set
        {
            _sOldBody = value;
        }
    }

    private Vector3 mOrgPos = Vector3.zero;


    private void Awake()
    {
        if (m_CameraTrans != null)
        {
            mOrgPos = m_CameraTrans.transform.localPosition;
        }
    }


    /// <summary>
    /// Assumes a clip named "stand" has already been added by one of the callbacks.
    /// </summary>
    public void ShowAnimotion()
    {
        target_animation.Play("stand");
        SetEquipGroupId(Client.ClientRole.equipGroupId);
    }



    /// <summary>
    /// Maps the profession to a player table id, then reads the requested column of that row as an
    /// asset sub-path.
    /// </summary>
    public static string GetPlayerAssetName(int profession, int field)
    {
        int playerId = Client.GetPlayerByProfession(profession);

        string PlayerAssetName = CDataMgr.Players.GetData(playerId).GetData<string>(field);

        return PlayerAssetName;
    }

    public static string GetEquipWeaponPath(int profession)
    {
        string WeaponPath = GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.Weapon));

        return WeaponPath;
    }
    public static string GetAnimationPath(int profession)
    {
        return GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.UIStand));
    }
    public static string GetEquipBodyPath(int profession)
    {
        string BodyPath = GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.Body));

        return BodyPath;
    }
    /// <summary>
    /// A sub-path X becomes "Assets/Resources/X.asset", the form the bundle manager is given
    /// throughout.
    /// </summary>
    private static string GetAssetPath(string subPath)
    {
        string rtnPath = "Assets/Resources/" + subPath + ".asset";

        return rtnPath;
    }


    /// <summary>
    /// 设置角色形象及动作
    /// </summary>
    /// <param name="profession">职业类型ID</param>
    public void SetProfession(int profession)
    {
        // Clears the old state first. An active fashion takes over and returns early; otherwise
        // the three base assets are downloaded and SetProfessionCallback builds the clip.
        ClearParticleFloor();
        target_animation.Clear();

        m_nProfession = profession;
        ///是否有非默认时装
        FashionData fashion = new FashionData(Client.ClientRole);
        if (fashion.IsValid == true)
        {
            this.PlayFashion(fashion);
            return;
        }

        List<string> paths = new List<string>();

        paths.Add(GetEquipWeaponPath(profession));  //设置武器
        paths.Add(GetAnimationPath(profession)); //设置角色动作
        paths.Add(GetEquipBodyPath(profession));  //设置身体


        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, SetProfessionCallback);



    }

    private void SetProfessionCallback(System.Object userData)
    {
        // Unity's overloaded null check is true once the object is destroyed, which can happen
        // while the download is pending.
        if (this == null || gameObject == null)
        {
            return;
        }
        EasyMotion2D.SpriteAnimationClip animationClipTemplate = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetAnimationPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
        // If the template is missing, it returns before clearing anything, so the previous
        // animation stays.
        if (animationClipTemplate == null)
        {
            return;
        }

        ClearParticleFloor();

        target_animation.Clear();

        m_RenderClip = EasyMotion2D.SpriteAnimationClip.Duplicate(animationClipTemplate);
        target_animation.AddClip(m_RenderClip, "stand");

        // A fresh clip shows the base sprites, so the base weapon and base body become the assets
        // that later swaps replace.
        m_sOldWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipWeaponPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
        m_sBaseBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipBodyPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
    }






    /// <summary>
    /// Does nothing while a fashion is active. An empty value or "0" means no equipped weapon, so
    /// only the base weapon is downloaded; the raw value travels to the callback as userData.
    /// </summary>
    public void SetWeaponEquip(string equip)
    {
        FashionData fashion = new FashionData(Client.ClientRole);
        if (fashion.IsValid == true)
        {
            return;
        }
        List<string> paths = new List<string>();

        paths.Add(GetEquipWeaponPath(m_nProfession));  //设置武器

        //有的时候武器穿不穿都有
        if (string.IsNullOrEmpty(equip) == false && equip != "0")
        {
            paths.Add(GetAssetPath(equip));
        }


        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, SetWeaponEquipCallback, equip);

    }
    private void SetWeaponEquipCallback(System.Object userData)
    {
        if (this == null || gameObject == null)
        {
            return;
        }

        string sWeapon = userData as string;
        string path = GetAssetPath(sWeapon);

        EquipAsset baseWeaponAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipWeaponPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
        if (m_nProfession >= 0 && m_RenderClip != null)
        {
            // For an empty value or "0", the base weapon is swapped back in. Example: going from
            // base to weapon A and then to weapon B, the second swap replaces A's sprites because
            // m_sOldWeapon was set to A.
            EquipAsset equipAsset = (string.IsNullOrEmpty(sWeapon) || sWeapon == "0") ? baseWeaponAsset : Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, "", true, typeof(UnityEngine.Object)) as EquipAsset;
            if (equipAsset != null && m_sOldWeapon != null)
            {
                Equip.ReplaceSpriteInClipKeyframe(m_RenderClip, equipAsset.m_Sprites, m_sOldWeapon);
                m_sOldWeapon = equipAsset;
            }
        }

        // The equip-group effect is reapplied after each weapon change.
        PlayEquipGroupEffect(Client.ClientRole.equipGroupId); //播放装备组的effect

    }


    /// <summary>
    /// Creates the runtime data on first use; PlayEquipGroupEffect does the same thing.
    /// </summary>
    public void SetEquipGroupId(int equipGroupId)
    {
        if (mEquipGroupRuntimeData == null)
        {
            mEquipGroupRuntimeData = new EquipGroupRunTimeData(target_animation);
        }

        mEquipGroupRuntimeData.SetEquipGroupId(equipGroupId);
    }

    /// <summary>
    /// Restores the camera, then releases both effect helpers and the ground effect and clears the
    /// animation, so the next enable starts from nothing.
    /// </summary>
    public void OnDisable()
    {
        if (m_CameraTrans != null)
        {
            m_CameraTrans.transform.localPosition = mOrgPos;
        }

        if (mEquipGroupRuntimeData != null)
        {
            mEquipGroupRuntimeData.Clear();
            mEquipGroupRuntimeData = null;
        }

        if (mParticleEffectController != null)
        {
            mParticleEffectController.Clear();
            mParticleEffectController = null;
        }

        ClearParticleFloor();








        if (target_animation != null)
        {
            target_animation.Clear();
        }
    }

    public void SetBodyEquip(string equip)
    {
        FashionData fashion = new FashionData(Client.ClientRole);
        if (fashion.IsValid == true)
        {
            return;
        }

        List<string> paths = new List<string>();
        // Unlike the weapon path, "0" is not treated as empty here.
        if (string.IsNullOrEmpty(equip) == false)
            paths.Add("Assets/Resources/" + equip + ".asset");
        else
            paths.Add(GetEquipBodyPath(m_nProfession));  //设置身体

        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, SetBodyEquipCallback, equip);

    }


    private void SetBodyEquipCallback(System.Object userData)
    {

        if (this == null || gameObject == null)
        {
            return;
        }

        // Rebuilds the clip from the template, so every earlier sprite swap is lost and has to be
        // reapplied below.
        ClearParticleFloor();
        EasyMotion2D.SpriteAnimationClip animationClipTemplate = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetAnimationPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
        if (animationClipTemplate == null)
        {
            return;
        }

        target_animation.StopAll();
        target_animation.Clear();


        // Destroys the previous copy right away before replacing the reference.
        GameObject.DestroyImmediate(m_RenderClip);
        m_RenderClip = EasyMotion2D.SpriteAnimationClip.Duplicate(animationClipTemplate);


        target_animation.AddClip(m_RenderClip, "stand");

        m_sBaseBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipBodyPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;

        // The fresh clip shows base weapon sprites, so the weapon in m_sOldWeapon is applied
        // again; m_sOldWeapon stays the same because the clip now shows it once more.
        if (m_sOldWeapon != null)
        {
            EquipAsset baseWeaponAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipWeaponPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
            Equip.ReplaceSpriteInClipKeyframe(m_RenderClip, m_sOldWeapon.m_Sprites, baseWeaponAsset);
        }

        string sBody = userData as string;
        string path = GetAssetPath(sBody);

        EquipAsset equipAsset;
        // An empty body value falls back to the base body, which leaves the clip unchanged.
        if (string.IsNullOrEmpty(sBody))
        {
            equipAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipBodyPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
        }
        else
            equipAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, "", true, typeof(UnityEngine.Object)) as EquipAsset;

        if (m_nProfession >= 0 && m_RenderClip != null && equipAsset != null && m_sBaseBody != null)
        {
            Equip.ReplaceSpriteInClipKeyframe(m_RenderClip, equipAsset.m_Sprites, m_sBaseBody);
        }



        // Plays "stand" and reapplies the equip group, then starts the ground effect.
        ShowAnimotion();



        PlayEquipGroupEffect(Client.ClientRole.equipGroupId);//播放装备组的effect

        PlayParticleFloor(); //播放地面粒子特效

    }

    /// <summary>
    /// Sets up the avatar from another role's attributes. The facing, body and weapon are packed
    /// into an ArrayList in that order, which PlayAnimationCallback reads by index.
    /// </summary>
    public void InitRoleAvatar(net_protocol.RoleAttr role, int dir, string body, string weapon)
    {
        m_nProfession = role.occupation;
        int profession = m_nProfession;
        ClearParticleFloor();
        ///时装
        FashionData fashion = new FashionData(role);
        if (fashion.IsValid == true)
        {
            this.PlayFashion(fashion);
            return;
        }
        target_animation.Clear();
        // Reduced to a sign: 5 becomes 1, while 0 and -3 become -1.
        dir = dir > 0 ? 1 : -1;

        List<string> paths = new List<string>();
        paths.Add(GetAnimationPath(profession)); //设置角色动作
        paths.Add(GetEquipWeaponPath(profession));  //设置武器
        paths.Add(GetEquipBodyPath(profession));  //设置身体
        ArrayList list = new ArrayList();
        list.Add(dir.ToString());
        list.Add(body);
        list.Add(weapon);
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, PlayAnimationCallback, list);
    }



    //播放时装
    public void PlayFashion(FashionData fashionData, bool bRoleAvatar = true, int equipGroupId = -1)
    {
        ClearParticleFloor();
        string stand = fashionData.StandAni;
        if (target_animation == null)
        {
            // Looks up the animation component when none was assigned, so this method can run
            // before setup.
            target_animation = GetComponentInChildren<EasyMotion2D.SpriteAnimation>();
        }
        if (mParticleEffectController == null)
        {
            mParticleEffectController = new ParticleEffectController(target_animation);
        }

        target_animation.StopAll();
        target_animation.Clear();
        //是否更换装备
        //加载动作
        List<string> paths = new List<string>();
        // The stand animation must stay at paths[0], because the callback loads the template from
        // that index.
        paths.Add(GetAssetPath(stand));
        if (fashionData.IsChangeEquip == true)
        {
            // When the fashion changes equipment, both the base and the fashion models are
            // downloaded, so the callback can replace base weapon and body sprites with the
            // fashion's.
            paths.Add(GetEquipWeaponPath(m_nProfession));
            paths.Add(GetEquipBodyPath(m_nProfession));
            paths.Add(GetAssetPath(fashionData.WeaponModel));
            paths.Add(GetAssetPath(fashionData.BodyModel));
        }
        //下载资源
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(
            paths,
            (System.Object userData) =>
            {
                if (this == null || gameObject == null)
                {
                    return;
                }
                EasyMotion2D.SpriteAnimationClip animationClipTemplate = Singleton<Client>.Instance.BundleManager.LoadBundleResource(paths[0], "", true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
                if (animationClipTemplate == null)
                {
                    return;
                }
                EasyMotion2D.SpriteAnimationClip target_clip = EasyMotion2D.SpriteAnimationClip.Duplicate(animationClipTemplate);

                if (fashionData.IsChangeEquip == true)
                {
                    EquipAsset oldWeaponAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipWeaponPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
                    EquipAsset oldBodyAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipBodyPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
                    EquipAsset weaponAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetAssetPath(fashionData.WeaponModel), "", true, typeof(UnityEngine.Object)) as EquipAsset;
                    EquipAsset bodyAsset = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetAssetPath(fashionData.BodyModel), "", true, typeof(UnityEngine.Object)) as EquipAsset;
                    Equip.ReplaceSpriteInClipKeyframe(target_clip, weaponAsset.m_Sprites, oldWeaponAsset);
                    Equip.ReplaceSpriteInClipKeyframe(target_clip, bodyAsset.m_Sprites, oldBodyAsset);
                }
                target_animation.AddClip(target_clip, "stand");
                target_animation.CalculateData();//能立即刷新，不加这句会报错（没刷新前已经去设置了frame）
                target_animation.Update();
                target_animation.Play("stand");
                if (bRoleAvatar == true)
                {
                    PlayEquipGroupEffect(Client.ClientRole.equipGroupId);
                }
                else
                {
                    PlayEquipGroupEffect(equipGroupId);
                }
                PlayParticleFloor();
                if (mParticleEffectController == null)
                {
                    mParticleEffectController = new ParticleEffectController(target_animation);
                }
                // Passes the fashion's Actor value to the particle controller after the clip is
                // playing.
                mParticleEffectController.SetActorId(fashionData.Actor);
                target_animation.CalculateData();
                target_animation.Update();
            }, null);
    }

    /// <summary>
    /// Drops the ground effect so that PlayParticleFloor can create a new one.
    /// </summary>
    public void ClearParticleFloor()
    {
        if (mParticleFloorRuntimeData != null)
        {
            mParticleFloorRuntimeData.Clear();
            mParticleFloorRuntimeData = null;
        }
    }

    /// <summary>
    /// When false, PlayParticleFloor shows nothing.
    /// </summary>
    public bool IsShowParticleFloor = true;
    public void PlayParticleFloor()
    {
        if (IsShowParticleFloor)
        {
            if (this is PlayerEquipShowController) return; //装备展示系统的模型暂不加地面特效
            // Only one ground effect exists at a time; callers use ClearParticleFloor first to
            // restart it.
            if (mParticleFloorRuntimeData != null) return;
            if (mParticleFloorRuntimeData == null)
            {
                mParticleFloorRuntimeData = new EquipGroupRunTimeData(target_animation);
            }

            mParticleFloorRuntimeData.PlayGroundEffect();
        }
    }

    /// <summary>
    /// Sets the equip group on the shared runtime data, creating it on first use.
    /// </summary>
    public void PlayEquipGroupEffect(int equipGroupId)
    {
        if (mEquipGroupRuntimeData == null)
        {
            mEquipGroupRuntimeData = new EquipGroupRunTimeData(target_animation);
        }

        mEquipGroupRuntimeData.SetEquipGroupId(equipGroupId);
    }

    private void PlayAnimationCallback(System.Object userData)
    {
        if (this == null || gameObject == null)
        {
            return;
        }
        ClearParticleFloor();
        EasyMotion2D.SpriteAnimationClip animationClipTemplate = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetAnimationPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;

        // The animation is cleared before the template check, so a missing template leaves the
        // avatar empty.
        target_animation.Clear();

        if (animationClipTemplate == null)
        {
            return;
        }

        m_RenderClip = EasyMotion2D.SpriteAnimationClip.Duplicate(animationClipTemplate);
        target_animation.AddClip(m_RenderClip, "stand");

        m_sOldWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipWeaponPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;
        m_sBaseBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(GetEquipBodyPath(m_nProfession), "", true, typeof(UnityEngine.Object)) as EquipAsset;

        ArrayList list = userData as ArrayList;
        string sDir = list[0] as string;
        // Parses the facing string packed by InitRoleAvatar, which is always "1" or "-1".
        int nDir = Int32.Parse(sDir);
        string body = list[1] as string;
        string weapon = list[2] as string;
        EasyMotion2D.SpriteRenderer sprite_renderer = target_animation.GetComponent<EasyMotion2D.SpriteRenderer>();
        // Sets the renderer's x scale to 1 or -1, which mirrors the sprite for the other facing.
        sprite_renderer.localScale.x = nDir;
        // Each call starts its own download and applies the equipment later in its callback, not
        // before this method returns.
        SetWeaponEquip(weapon);
        SetBodyEquip(body);

        SetEquipGroupId(Client.ClientRole.equipGroupId); //添加装备组的typeId
        PlayEquipGroupEffect(Client.ClientRole.equipGroupId); //播放装备组的effect
    }
}
