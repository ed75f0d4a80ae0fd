/*
 * Renders a character preview into an off-screen RenderTexture for display in the UI.
 * PLayPlayerAnimation stores the occupation, equipment ids, fashion, equipment group and facing,
 * then calls LoadPlayer. LoadPlayer clears the animation, creates the render target on first use,
 * and either plays the fashion outfit or downloads the occupation's weapon, body and
 * stand-animation bundles. The download callback duplicates the stand clip, loads the base weapon
 * and body assets and calls Play. Play swaps in the weapon and then the body through
 * Equip.ReplaceEquip callbacks before playing "stand" and applying the equipment group. OnDisable
 * releases the duplicated clip, a render texture this object created, and the group data.
 */
using EasyMotion2D;
using net_protocol;
using UnityEngine;
using System.Collections.Generic;

public class PlayerEquipShowController : RoleAvatar
{
    public SpriteAnimation m_Animation;
    public Camera2D m_Cam2D;
    public Camera m_Cam;

    private RenderTexture mRt;
    public RenderTexture RenderTex { get { return mRt; } }
    private SpriteAnimationClip m_CacheClip;
    private int occupation;
    /// <summary>
    /// -1 means no fashion, in which case LoadPlayer takes the bundle download path.
    /// </summary>
    private int fashoinId = -1;
    private int weaponId;
    private int bodyId;
    private int groupId = -1;
    private int dir = 1;
    /// <summary>
    /// True only when this component created mRt, so OnDisable destroys only a texture it made
    /// itself.
    /// </summary>
    private bool isCreate;
    private EquipGroupRunTimeData mRuntimeData;
    public SpriteAnimationClip RenderClip { get { return m_CacheClip; } }
	public EquipAsset m_sOldWeapon { get { return _sOldWeapon; } set { _sOldWeapon = value; } }
    public EquipAsset m_sOldBody { get { return _sOldBody; } set { _sOldBody = value; } }

    public void PLayPlayerAnimation(int _occupation, int _weaponId, int _bodyId, int _fashoinId, int _groupId,int _dir)
    {
        occupation = _occupation;
        weaponId = _weaponId;
        bodyId = _bodyId;
        fashoinId = _fashoinId;
        groupId = _groupId;
        dir = _dir;
        LoadPlayer();
    }

    public void PLayPlayerAnimation(OtherPlayerInfo playInfo)
    {
        PLayPlayerAnimation(playInfo.Occupation, playInfo.WeaponId, playInfo.BodyId, playInfo.FashionId, playInfo.GroupId, playInfo.Dir);
    }
	public void PLayPlayerAnimation(S2CPlayerInfo info)
    {
        OtherPlayerInfo playInfo = new OtherPlayerInfo(info);
        PLayPlayerAnimation(playInfo);
    }

    public void PlayEquipGroupId(int equipGroupId)
    {
        if (mRuntimeData == null)
        {
            mRuntimeData = new EquipGroupRunTimeData(m_Animation);
        }
        mRuntimeData.SetEquipGroupId(equipGroupId, null);
    }

    private static string GetAssetPath(string subPath)
    {
        // For example, "x" becomes "Assets/Resources/x.asset".
        string assetPath = "Assets/Resources/" + subPath + ".asset";
        return assetPath;
    }

    private void LoadPlayer()
    {
        m_Animation.StopAll();
        m_Animation.Clear();
        Profession = occupation;
        // The render target is created only when the camera has none, and is sized from the 2D
        // camera's screen width and height.
        if (m_Cam.targetTexture == null)
        {
            mRt = new RenderTexture((int)m_Cam2D.screenWidth, (int)m_Cam2D.screenHeight, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            mRt.name = gameObject.name;
            mRt.hideFlags = HideFlags.DontSave;
            m_Cam.targetTexture = mRt;
            m_Cam.enabled = true;
            isCreate = true;
        }
        if (fashoinId != -1)
        {
            // The fashion path returns early, so the bundle download and Play below are skipped.
            PlayFashion(new FashionData(CDataMgr.Fashion.GetData(fashoinId)), false, groupId);
            ClearParticleFloor();
            return;
        }
        List<string> mAssetLoadPath = new List<string>();
        mAssetLoadPath.Add(GetEquipWeaponPath(occupation));
        mAssetLoadPath.Add(GetAnimationPath(occupation));
        mAssetLoadPath.Add(GetEquipBodyPath(occupation));
        // This is asynchronous; SetProfessionCallback runs once all three bundles and their
        // dependencies are loaded.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(mAssetLoadPath, SetProfessionCallback);
    }

    private void SetProfessionCallback(object userData)
    {
        // The object may have been destroyed or hidden during the download. `this == null` works
        // because Unity overloads equality for destroyed objects.
        if (this == null || gameObject == null || !gameObject.activeSelf) return;
        // A duplicate is used so that equipment replacement changes a private copy; OnDisable
        // destroys it.
        m_CacheClip = SpriteAnimationClip.Duplicate((Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetAnimationPath(occupation), string.Empty, true, typeof(Object)) as SpriteAnimationClip), true);
        m_sOldWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipWeaponPath(occupation), string.Empty, true, typeof(Object)) as EquipAsset;
        m_sOldBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipBodyPath(occupation), string.Empty, true, typeof(Object)) as EquipAsset;

        m_Animation.AddClip(m_CacheClip, "stand");
        m_Animation.spriteRenderer.localScale.x = dir;//设置人物朝向，1为右方向，-1为左方向    
        Play();
    }
    //播放动画
    public void Play()
    {
        // The swaps are nested: the body swap starts inside the weapon callback, so it works on a
        // clip that already carries the new weapon. An id of 0 or less skips that swap. The
        // equipment group and the recalculation run after the body swap is started, whether or not
        // its callback has already run.
        if (weaponId > 0)
        {
            Equip.ReplaceEquip(weaponId, RenderClip, m_sOldWeapon, delegate(SpriteAnimationClip renderClip, EquipAsset newWeapon)
            {
                m_sOldWeapon = newWeapon;
                if (bodyId > 0)
                {
                    Equip.ReplaceEquip(bodyId, RenderClip, m_sOldBody, delegate(SpriteAnimationClip renderClip2, EquipAsset newBody)
                    {
                        m_sOldBody = newBody;
                        m_Animation.Play("stand");
                        m_Animation.CalculateData();
                        m_Animation.Update();
                    });
                }
                else
                {
                    m_Animation.Play("stand");
                    m_Animation.CalculateData();
                    m_Animation.Update();
                }
                PlayEquipGroupId(groupId);
                m_Animation.CalculateData();
                m_Animation.Update();
            });
        }
        else
        {
            if (bodyId > 0)
            {
                Equip.ReplaceEquip(bodyId, RenderClip, m_sOldBody, delegate(SpriteAnimationClip renderClip2, EquipAsset newBody)
                {
                    m_sOldBody = newBody;
                    m_Animation.Play("stand");
                    m_Animation.CalculateData();
                    m_Animation.Update();
                });
            }
            else
            {
                m_Animation.Play("stand");
                m_Animation.CalculateData();
                m_Animation.Update();
            }
            PlayEquipGroupId(groupId);
            m_Animation.CalculateData();
            m_Animation.Update();
        }
    }

    void OnDisable()
    {
        m_Cam.enabled = false;
        // The texture is destroyed only when isCreate says this object made it.
        if (m_CacheClip != null) DestroyImmediate(m_CacheClip);
        if (mRt != null && isCreate)
        {
            DestroyImmediate(mRt);
        }
        if (mRuntimeData != null)
        {
            mRuntimeData.Clear();
        }
    }

    public static string GetEquipWeaponPath(int profession)
    {
        string equipWeaponPath = GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.Weapon));
        return equipWeaponPath;
    }

    public static string GetAnimationPath(int profession)
    {
        return GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.UIStand));
    }

    public static string GetEquipBodyPath(int profession)
    {
        string equipBodyPath = GetAssetPath(GetPlayerAssetName(profession, PlayerTableFiled.Body));
        return equipBodyPath;
    }

    private static string GetPlayerAssetName(int profession, int field)
    {
        // The occupation is mapped to a Players table key, and field selects which asset-name
        // column is read.
        int key = Client.GetPlayerByProfession(profession);
        string nameStr = CDataMgr.Players.GetData(key).GetData<string>(field);
        return nameStr;
    }
}
