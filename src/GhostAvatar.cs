/*
 * Renders a ghost's sprite animation into a RenderTexture that a UITexture displays. PlayAnimation
 * resolves bundle paths for the main clip and an optional pair of equipment assets, then starts an
 * asynchronous download. InitCallback loads them, swaps equipment sprites into a copy of the clip,
 * plays it and attaches particle effects. It also sizes the sibling Camera2D to the clip bounds
 * and points the sibling Camera at a new texture. The render texture, the material and the ground
 * effect belong to this component and are released when replaced and in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EasyMotion2D;
public class GhostAvatar : MonoBehaviour
{
    /// <summary>
    /// Ghost id of the latest request, read by InitCallback to find the monster id for particle
    /// setup.
    /// </summary>
    int preGhostID = 0;
    public UITexture m_avatarTexture;
    Camera2D camera2D;
    RenderTexture rt;
    Material mt;
    Camera cam;
    SpriteAnimation anim;
    /// <summary>
    /// Upper limit, in pixels, for each side of the render texture.
    /// </summary>
    public static readonly int MAX_TEXTURE = 480;
    /// <summary>
    /// Scale applied to the sprite renderer, taken from PlayAnimation's show argument.
    /// </summary>
    float m_Zoom = 1.0f;
    /// <summary>
    /// Ground effect currently playing; null means none, and PlayFloorParticle starts one only
    /// then.
    /// </summary>
    EquipGroupRunTimeData mParticleFloorRuntime;
   
    public GhostAvatar()
    {
    }

    public void ClearAnimation()
    {
        anim = gameObject.GetComponent<SpriteAnimation>();
        if (anim != null)
        {
            anim.StopAll();
            anim.Clear();
        }

        preGhostID = 0;
    }

    void ClearParticleFloor()
    {
        if (mParticleFloorRuntime != null)
        {
            mParticleFloorRuntime.Clear();
            mParticleFloorRuntime = null;
        }
    }

    void PlayFloorParticle()
    {
        if (anim == null)
        {
            anim = gameObject.GetComponent<SpriteAnimation>();
        }

        // Only one ground effect runs at a time, so a running one must be cleared first, which
        // PlayAnimation does before each load.
        if (mParticleFloorRuntime != null)
            return;

        mParticleFloorRuntime = new EquipGroupRunTimeData(anim);
        mParticleFloorRuntime.PlayGroundEffect();
    }
    void OnDestroy()
    {
        ClearAnimation();

        ClearParticleFloor();

        if (cam != null)
            cam.targetTexture = null;
        if (m_avatarTexture != null)
        {
            m_avatarTexture.material = null;
            m_avatarTexture = null;
        }
        if (mt != null)
        {
            mt.mainTexture = null;
            mt = null;
        }
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }
    }

    public void PlayAnimation(int ghostID,string clipName, string equipBefore,
        string equipAfter, float show)
    {
        // An empty clip name is ignored and the current animation stays.
        if (!String.IsNullOrEmpty(clipName))
        {
            m_Zoom = show;
            preGhostID = ghostID;
            string defaultClip = BundleManager.GetDownLoadAssetPath(clipName);
            string before = BundleManager.GetDownLoadAssetPath(equipBefore);
            string after = BundleManager.GetDownLoadAssetPath(equipAfter);
            List<string> assetList = new List<string>();
            assetList.Add(defaultClip);
            // Equipment assets are requested only as a pair; if just one is given, neither loads
            // and the clip plays unchanged.
            if (!string.IsNullOrEmpty(equipBefore) && !string.IsNullOrEmpty(equipAfter))
            {
                assetList.Add(before);
                assetList.Add(after);
            }

            ClearParticleFloor();
            // The list also goes in as user data, so InitCallback can tell from its length (1 or
            // 3) whether equipment was requested.
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assetList,
                                new BundleManager.DownLoadCallBack(InitCallback),assetList);
        }
    }
    void InitCallback(object userData)
    {
        // Unity's overloaded == treats a destroyed component as null, so a download that finishes
        // after this object is gone does nothing.
        if(this ==null || gameObject ==null)
        {
            return;
        }
        List<string> assetList = userData as List<string>;

        string defaultClipBundle = assetList[0];
        string beforeBundle =null;
        string afterBundle = null;
        if (assetList.Count == 3)
        {
            beforeBundle =assetList[1];
            afterBundle = assetList[2];
        }

        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(defaultClipBundle,string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;

        // A failed load or cast yields null, and Change then returns the clip unchanged.
        EquipAsset before = string.IsNullOrEmpty(beforeBundle) ? null :  
            Singleton<Client>.Instance.BundleManager.LoadBundleResource(beforeBundle,string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
        EquipAsset after = string.IsNullOrEmpty(afterBundle) ? null :
            Singleton<Client>.Instance.BundleManager.LoadBundleResource(afterBundle,string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;

        
        anim = gameObject.GetComponent<SpriteAnimation>();
        SpriteRenderer render = gameObject.GetComponent<SpriteRenderer>();
        if (clip != null && anim != null)
        {
            render.scaleFactor = m_Zoom;
            Vector3 vv = Vector3.zero;

            // The object is turned on for a moment so the animation can be rebuilt and measured;
            // its earlier active state is restored at the end.
            bool active = anim.gameObject.active;
            anim.gameObject.active = true;
            anim.StopAll();
            anim.Clear();
            anim.AddClip(Change(clip, before, after));
            anim.Play(clip.name);
            // Computes the bounds read below through render.boundingAABB.
            anim.CalculateData();
            ParticleEffectController particleController = new ParticleEffectController(anim);
            int _monsterId = CDataMgr.Ghost.GetData<int>(preGhostID, WDB_GhostField.MonsterID);
            particleController.SetActorId(SoulControl.GetSoulActorId(_monsterId), null);
            if (m_avatarTexture != null)
            {
                if (camera2D == null)
                {
                    camera2D = gameObject.transform.parent.GetComponentInChildren<Camera2D>();
                }

                // The camera is sized from the clip bounds before the texture is made, because
                // CreateTexture sizes the texture from camera2D.
                ReSizeCameraScreen(render.boundingAABB.position);

                CreateTexture();
            }
            PlayFloorParticle();
            // Moves the sprite down by its bound height divided by 2.5; e.g. a clip 200 units tall
            // ends at y = -80.
            vv.y -= render.boundingAABB.position.height / 2.5f;
            gameObject.transform.localPosition = vv;
            anim.gameObject.active = active;
        }
    }

    void CreateTexture()
    {
        // The previous texture and material are destroyed first, so repeated plays don't pile up
        // unused resources.
        if (rt != null)
        {
            if (cam != null)
                cam.targetTexture = null;
            rt.Release();
            Destroy(rt);
        }
        if (mt != null)
            Destroy(mt);
        // Whole-pixel size, truncated from the camera2D screen size set by ReSizeCameraScreen.
        rt = new RenderTexture((int)camera2D.screenWidth, (int)camera2D.screenHeight, 
            0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        rt.name = "ghostRenderTexture";
        rt.hideFlags = HideFlags.DontSave;
        // The first Camera found under the parent renders into the texture.
        cam = gameObject.transform.parent.GetComponentInChildren<Camera>();
        cam.targetTexture = rt;
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        mt = new Material(shader);
        mt.name = "ghostMat";
        mt.mainTexture = rt;
        m_avatarTexture.material = mt;
        // Resizes the widget to match the new texture.
        m_avatarTexture.MakePixelPerfect();
    }

    /// <summary>
    /// Scales the clip bounds by 2.3, then fits them within MAX_TEXTURE at the same aspect ratio.
    /// For example, a 300 by 100 rect becomes 690 by 230, then 480 by 160. A 100 by 300 rect
    /// becomes 230 by 690, then 160 by 480.
    /// </summary>
    void ReSizeCameraScreen(Rect rect)
    {
        float maxScale = 2.3f;
        float width = rect.width * maxScale;
        float height = rect.height * maxScale;

        if (width > MAX_TEXTURE)
        {
            height = height / width * MAX_TEXTURE;
            width = MAX_TEXTURE;
        }

        if(height > MAX_TEXTURE)
        {
            width = width / height * MAX_TEXTURE;
            height = MAX_TEXTURE;
        }
        camera2D.screenWidth = width;
        camera2D.screenHeight = height;
    }

    /// <summary>
    /// Returns a deep copy of the clip with matched sprites swapped in its root and every
    /// sub-component, or the clip itself when either asset is missing.
    /// </summary>
    SpriteAnimationClip ReplaceSpriteInClipKeyframe(SpriteAnimationClip clip, EquipAsset src, EquipAsset dest)
    {
        if (src == null || dest == null)
        {
            return clip;
        }

        // 复制特效，准备替换sprite
        SpriteAnimationClip newClip = SpriteAnimationClip.Duplicate(clip, true);

        // 替换掉metadata里的sprite
        ReplaceSpriteInComponent(newClip.root, src.m_Sprites, dest.m_Sprites);
        // 替换掉component属性里的sprite
        foreach (SpriteAnimationComponent com in newClip.subComponents)
        {
            ReplaceSpriteInComponent(com, src.m_Sprites, dest.m_Sprites);
        }

        return newClip;
    }

    // 把clip component关键帧中的sprite全部替换掉
    void ReplaceSpriteInComponent(SpriteAnimationComponent component, Sprite[] src, Sprite[] dest)
    {
        // Keyframe sprites are matched by name against src and replaced by the dest sprite at the
        // same index; keyframes with no match or no sprite keep what they have.
        foreach (SpriteAnimationKeyFrame keyframe in component.keyFrames)
        {
            int replace = -1;
            for (int i = 0; i < src.Length; i++)
            {
                if (keyframe.sprite == null)
                {
                    continue;
                }

                if (keyframe.sprite.name == src[i].name)
                {
                    replace = i;
                    break;
                }
            }

            if (replace >= 0)
            {
                keyframe.sprite = dest[replace];
            }
        }
    }

    /// <summary>
    /// Called from InitCallback. With both assets present, it works on a copy of the loaded clip
    /// and has Equip.ReplaceSpriteInClipKeyframe swap the sprites in that copy.
    /// </summary>
    public SpriteAnimationClip Change(SpriteAnimationClip clip, EquipAsset before, EquipAsset after)
    {
        if (before == null || after == null)
        {
            return clip;
        }

        SpriteAnimationClip newClip = SpriteAnimationClip.Duplicate(clip, true);

        Equip.ReplaceSpriteInClipKeyframe(newClip, before.m_Sprites, after);
        return newClip;
    }
}
