/*
 * Renders a character avatar for an occupation into a render texture. Init or InitWithOccupation
 * resets the animation, keeps a callback, creates the texture once, and downloads that
 * occupation's animation, weapon and body bundles. When the download finishes, the clip is
 * duplicated, the default gear is loaded, the stand animation plays and the callback runs.
 * SwitchEquip can then swap the gear, and OnDisable stops everything and destroys the clip and
 * texture.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class EquipGroupAvatarShowController : MonoBehaviour
{
    public SpriteAnimation m_Animation;
    public Camera2D m_Cam2D;
    public Camera m_Cam;

    RenderTexture mRt = null;
    public RenderTexture RenderTex { get { return mRt; } }
    SpriteAnimationClip m_CacheClip;

    public delegate void AvatarInitCallBack();

    public SpriteAnimationClip RenderClip
    {
        get { return m_CacheClip; }
        set { m_CacheClip = value; }
    }

    EquipAsset _sOldWeapon;
    EquipAsset _sOldBody;

    AvatarInitCallBack mInitCallBack = null;
    public EquipAsset m_sOldWeapon
    {
        get { return _sOldWeapon; }
        set { _sOldWeapon = value; }
    }
    public EquipAsset m_sOldBody
    {
        get { return _sOldBody; }
        set { _sOldBody = value; }
    }


    int currOccupation = 0;

    public void Init(AvatarInitCallBack initCallBack)
    {
        // The occupation is taken from the local role here, and it decides which bundles are
        // downloaded and loaded.
        currOccupation = Client.ClientRole.occupation;
        m_Animation.StopAll();
        m_Animation.Clear();
        mInitCallBack = initCallBack;
        CreateRenderTexture();
        DownLoadBaseAssets();
    }

    /// <summary>
    /// 外部调用展示角色
    /// </summary>
    public void InitWithOccupation(string swepon, string sbody, int occupation,  AvatarInitCallBack initCallBack, bool needPleace = false)
    {
        currOccupation = occupation;
        m_Animation.StopAll();
        m_Animation.Clear();
        mInitCallBack = initCallBack;
        // Equipment is only swapped when asked, once the base assets have loaded; otherwise the
        // default gear loaded for the occupation is shown.
        if (needPleace == true)
        {
            // The wrapper runs after DownLoadCallBack has loaded the defaults, because SwitchEquip
            // replaces them using RenderClip and the stored old weapon and body.
            mInitCallBack = delegate()
            {
                SwitchEquip(swepon, sbody);
                if (initCallBack != null)
                    initCallBack();
            };
        }
        CreateRenderTexture();
        DownLoadBaseAssets();
    }

    void CreateRenderTexture()
    {
        // The texture is built only once, and later calls reuse it.
        if (mRt != null)
        {
            return;
        }
        // The texture is sized from the 2D camera's screen size and has no depth buffer. The
        // camera then renders into it, and RenderTex exposes it.
        mRt = new RenderTexture((int)m_Cam2D.screenWidth, (int)m_Cam2D.screenHeight, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        mRt.name = gameObject.name;
        mRt.hideFlags = HideFlags.DontSave;
        m_Cam.targetTexture = mRt;
        m_Cam.enabled = true;
    }

    void SwitchEquip(string swepon, string sbody)
    {
        // Each callback stores the new asset as the old one, so the next swap replaces what is
        // currently shown.
        Equip.ReplaceEquip(swepon, RenderClip, m_sOldWeapon, delegate(SpriteAnimationClip temClip, EquipAsset newSwepon)
        {
            // Unity's overloaded null check is true once the component is destroyed, so a callback
            // that arrives late does nothing.
            if (this == null || gameObject == null)
            {
                return;
            }
            Play();

            m_sOldWeapon = newSwepon;
        });

        Equip.ReplaceEquip(sbody, RenderClip, m_sOldBody, delegate(SpriteAnimationClip temClip, EquipAsset newSbody)
        {
            if (this == null || gameObject == null)
            {
                return;
            }
            Play();

            m_sOldBody = newSbody;
        });
    }

    void DownLoadBaseAssets()
    {
        List<string> bundleList = new List<string>();
        bundleList.Add(RoleAvatar.GetAnimationPath(currOccupation));
        bundleList.Add(RoleAvatar.GetEquipWeaponPath(currOccupation));
        bundleList.Add(RoleAvatar.GetEquipBodyPath(currOccupation));
        // DownLoadCallBack loads from the same three paths, so they must match this list.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(bundleList, DownLoadCallBack, null);
    }

    void DownLoadCallBack(object userdata)
    {
        if (this == null || gameObject == null)
        {
            return;
        }

        // The clip kept here is a duplicate of the bundle clip, and this duplicate is the one
        // OnDisable destroys.
        m_CacheClip = SpriteAnimationClip.Duplicate(Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetAnimationPath(currOccupation), string.Empty, true, typeof(Object)) as SpriteAnimationClip, true);
        m_sOldWeapon = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipWeaponPath(currOccupation), string.Empty, true, typeof(Object)) as EquipAsset;
        m_sOldBody = Singleton<Client>.Instance.BundleManager.LoadBundleResource(RoleAvatar.GetEquipBodyPath(currOccupation), string.Empty, true, typeof(Object)) as EquipAsset;

        PlayeAimation();
        if (mInitCallBack != null)
            mInitCallBack();
    }

    void PlayeAimation()
    {

        // The clip is registered under the name stand, which Play also uses.
        m_Animation.AddClip(m_CacheClip, "stand");
        m_Animation.Play("stand");
        m_Animation.CalculateData();
    }

    public void Play()
    {
        m_Animation.Play("stand");
    }

    void OnDisable()
    {
        m_Animation.StopAll();
        m_Animation.Clear();
        m_Cam.enabled = false;
        
        // In Unity a destroyed texture compares equal to null, so a later Init lets
        // CreateRenderTexture build a fresh one.
        if (m_CacheClip != null)
            DestroyImmediate(m_CacheClip);
        if (mRt != null)
            DestroyImmediate(mRt);
    }
}
