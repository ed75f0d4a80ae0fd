/*
 * Plays a mercenary sprite animation off screen and shows it on a UI texture through a render
 * texture. PlayAnimation turns the clip and optional equipment names into bundle paths and asks
 * the bundle manager to download them. It passes the same path list as user data to InitCallback.
 * InitCallback loads the assets, swaps equipment sprites through Change and plays the clip. It
 * then fits the 2D camera to the sprite's bounds and builds a new render texture and material.
 * preMercenaryID blocks reloading the same mercenary until ClearAnimation resets it, and OnDestroy
 * detaches and frees the texture objects.
 */
using UnityEngine; 
using System.Collections.Generic;
using EasyMotion2D;
using Object = UnityEngine.Object;
using SpriteAnimation = EasyMotion2D.SpriteAnimation;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
public class MercenaryAvatar : MonoBehaviour
{
    /// <summary>
    /// ID of the last requested mercenary; 0 after ClearAnimation.
    /// </summary>
    int preMercenaryID; 
    public UITexture m_avatarTexture; 
    /// <summary>
    /// Upper limit in pixels for either side of the render texture, applied in ReSizeCameraScreen.
    /// </summary>
    public static readonly int MAX_TEXTURE = 450;
    private Camera2D camera2D;
    private Camera cam;
    private RenderTexture rt;
    private Material mt;
    /// <summary>
    /// Scale given to the sprite renderer once the clip loads, taken from PlayAnimation's show
    /// argument.
    /// </summary>
    private float m_Zoom = 1; 
    public string shaderName = "Unlit/Transparent Colored"; 
    public void ClearAnimation()
    {
        SpriteAnimation sa = this.gameObject.GetComponent<SpriteAnimation>();
        if (sa != null)
        {
            sa.StopAll();
            sa.Clear();
        }
        // With the stored ID reset, the next PlayAnimation call goes ahead even for the mercenary
        // just shown.
        preMercenaryID = 0;
    }
    void OnDestroy()
    {
        ClearAnimation();
        if (cam != null)
        {
            // The camera stops targeting the render texture before that texture is released below.
            cam.targetTexture = null;
        }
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
            Object.Destroy(rt);
            rt = null;
        }
    }
    // 播放动画
    public void PlayAnimation(int MercenaryID,string clipName, string equipBefore, string equipAfter,float show)
    {
        // An empty clip name or a repeat of the stored ID returns without changing anything.
        if (string.IsNullOrEmpty(clipName) || preMercenaryID == MercenaryID)
        {
            return;
        }
        m_Zoom = show;
        // The ID is stored before the download finishes, so a second call for the same mercenary
        // during loading is ignored.
        preMercenaryID = MercenaryID;
        string fullName = BundleManager.GetDownLoadAssetPath(clipName);
        string equipbeforeAsset = BundleManager.GetDownLoadAssetPath(equipBefore);
        string equipafterAsset = BundleManager.GetDownLoadAssetPath(equipAfter);
        List<string> list = new List<string>();
        list.Add(fullName);
        // Equipment paths are added only when both names are given, so the list holds either 1 or
        // 3 entries, which InitCallback relies on.
        if (!string.IsNullOrEmpty(equipBefore) && !string.IsNullOrEmpty(equipAfter))
        {
            list.Add(equipbeforeAsset);
            list.Add(equipafterAsset);
        }
        Client.Instance.BundleManager.DownLoadBundlesAndDependency(list,InitCallback,list);

    }
  
    void InitCallback(object userData)
    {
        // Unity's overloaded equality reports a destroyed component as null, so a download that
        // completes after destruction stops here.
        if (this == null || this.gameObject == null)
        {
            return;
        }
        List<string> list = userData as List<string>;
        string fullName = list[0];
        string equipbeforeAsset = null;
        string equipafterAsset = null;
        if (list.Count == 3)
        {
            equipbeforeAsset = list[1];
            equipafterAsset = list[2];
        }
        SpriteAnimationClip clip = Client.Instance.BundleManager.LoadBundleResource(fullName, string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        EquipAsset equipBefore = string.IsNullOrEmpty(equipbeforeAsset) ? null : Client.Instance.BundleManager.LoadBundleResource(equipbeforeAsset, string.Empty, true, typeof(Object)) as EquipAsset;
        EquipAsset equipAfter = string.IsNullOrEmpty(equipafterAsset) ? null : Client.Instance.BundleManager.LoadBundleResource(equipafterAsset, string.Empty, true, typeof(Object)) as EquipAsset;

        SpriteAnimation sAnimation = this.gameObject.GetComponent<SpriteAnimation>();
        SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        if (clip != null && sAnimation != null)
        {
            spriteRenderer.scaleFactor = m_Zoom;
            spriteRenderer.depth = 10;
            Vector3 localP = Vector3.zero;
            // The object is activated for playback and sizing, and its earlier active state is
            // restored only in the branch that positions the camera.
            bool wasActive = sAnimation.gameObject.activeSelf;
            sAnimation.StopAll();
            sAnimation.Clear();
            sAnimation.AddClip(Change(clip, equipBefore, equipAfter));
            sAnimation.Play(clip.name);
            // Advances the animation once before the renderer's bounds are read below.
            sAnimation.Update();

            sAnimation.gameObject.SetActive(true);

            if (m_avatarTexture != null)
            {
                if (camera2D == null)
                {
                    // mercenary avatar is child object of MercenaryAvatarCam  
                    camera2D = this.gameObject.transform.parent.GetComponentInChildren<Camera2D>();
                }
                // The camera size must be set first, because CreateTexture reads screenWidth and
                // screenHeight for the render texture's size.
                ReSizeCameraScreen(spriteRenderer.boundingAABB.position);
                CreateTexture();
            }
            if (m_avatarTexture != null && m_avatarTexture.transform != null)
            {
                // Offsets the camera up by a third of the UI texture's vertical scale and 20 units
                // to the left.
                localP.y += m_avatarTexture.transform.localScale.y / 3f;
                localP.x -= 20;
                camera2D.transform.localPosition = localP;
                sAnimation.gameObject.SetActive(wasActive);
            }
        }
    }
    void CreateTexture()
    {
        // Any earlier texture and material are destroyed before replacement, so repeated plays
        // don't pile them up.
        if (rt != null)
        {
            if (cam != null)
            {
                cam.targetTexture = null;
            }
            rt.Release();
            Object.Destroy(rt);
        }
        if (mt != null)
        {
            Object.Destroy(mt);
        }
        rt = new RenderTexture((int)camera2D.screenWidth, (int)camera2D.screenHeight, 0);
        rt.name = "MercenaryAvatar";
        rt.hideFlags = HideFlags.DontSave;

        //主相机也要设置，在 camera2D 里应该直接取  parent ，但是有点卡
        cam = this.gameObject.transform.parent.GetComponentsInChildren<Camera>(true)[0];
        cam.targetTexture = rt;


        //创建材质 
        Shader s = Shader.Find(shaderName);
        mt = new Material(s);
        mt.name = "MercenaryAvatar";
        mt.mainTexture = rt;
        m_avatarTexture.material = mt;
        // NGUI resizes the widget to the new texture's dimensions.
        m_avatarTexture.MakePixelPerfect(); 
    }

    /// <summary>
    /// Scales the bounds by 1.5, then shrinks to fit MAX_TEXTURE with the aspect ratio kept.
    /// Example: 400x200 becomes 600x300, and since width exceeds 450, height becomes 300/600*450 =
    /// 225 and width 450.
    /// </summary>
    void ReSizeCameraScreen(Rect rect)
    {
        float zoom = 1.5f;
        float sw = rect.width * zoom;
        float sh = rect.height * zoom;
        if (sw > MAX_TEXTURE)
        {
            sh = sh / sw * MAX_TEXTURE;
            sw = MAX_TEXTURE;
        }
        if (sh > MAX_TEXTURE)
        {
            sw = sw / sh * MAX_TEXTURE;
            sh = MAX_TEXTURE;
        }
        this.camera2D.screenWidth = sw;
        this.camera2D.screenHeight = sh;
    }

    /// <summary>
    /// Returns the given clip when either equipment asset is missing. Otherwise it replaces
    /// keyframe sprites in a duplicate made by SpriteAnimationClip.Duplicate, using the after
    /// asset's sprites and the before asset.
    /// </summary>
    public SpriteAnimationClip Change(SpriteAnimationClip clip, EquipAsset before, EquipAsset after)
    {
        if (before == null || after == null)
        {
            return clip;
        }
        SpriteAnimationClip newClip = SpriteAnimationClip.Duplicate(clip, true);
        Equip.ReplaceSpriteInClipKeyframe(newClip, after.m_Sprites, before);
        return newClip;
    }
}
