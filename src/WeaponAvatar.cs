/*
 * Plays a sprite clip loaded from an asset bundle on a child SpriteAnimation and, when
 * m_avatarTexture is set, renders it through a child camera into a render texture shown on that
 * UITexture. PlayAnimation requests the bundle, and InitCallback loads and plays the clip, sizes
 * the Camera2D from the renderer bounds and calls CreateTexture. The rt, mt and cam fields are
 * held so they can be released when replaced and in OnDestroy.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class WeaponAvatar : MonoBehaviour {

    public UITexture m_avatarTexture;

    public static int RenderTextureSize = 256;
    private EasyMotion2D.Camera2D camera2D;
    private int offsetHeight;
    private RenderTexture rt;
    private Material mt;
    private Camera cam;

    public void ClearAnimation()
    {
        SpriteAnimation anima = gameObject.GetComponentInChildren<SpriteAnimation>();
        if (anima != null)
        {
            anima.StopAll();
            anima.Clear();
        }
    }

    void OnDestroy()
    {
        ClearAnimation();
        if (cam != null)
        {
            // The camera is detached before the texture is released so that it does not draw into
            // a destroyed target.
            cam.targetTexture = null;
            cam = null;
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

    public void PlayAnimation(string clipName, int offset)
    {
        // The offset is stored even when clipName is empty, and the later callback reads it.
        offsetHeight = offset;
        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }

        string strAssetPath = BundleManager.GetDownLoadAssetPath(clipName);
        List<string> list = new List<string>();
        list.Add(strAssetPath);
        // The same list serves as the request and as userData, so the callback reads the asset
        // path back from index 0.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(list, InitCallback, list);
    }

    void InitCallback(object userData)
    {
        // Unity's overloaded equality makes this true if the component was destroyed while the
        // download was pending.
        if (this == null || gameObject == null)
        {
            return;
        }
        List<string> list = userData as List<string>;
        string strAssetPath = list[0];
        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(strAssetPath, string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        SpriteAnimation mAni = gameObject.GetComponentInChildren<SpriteAnimation>();
        SpriteRenderer mSpriteRendere = gameObject.GetComponentInChildren<SpriteRenderer>();
        if (clip != null && mAni != null)
        {
            mAni.StopAll();
            mAni.Clear();
            mAni.AddClip(clip);

            mAni.Play(clip.name);

            mAni.CalculateData();

            if (m_avatarTexture != null)
            {
                if (camera2D == null)
                {
                    // Searched under the parent once and then cached for later clips.
                    camera2D = gameObject.transform.parent.GetComponentInChildren<EasyMotion2D.Camera2D>();
                }
                camera2D.screenWidth = mSpriteRendere.boundingAABB.position.width;
                // The renderer must exist here. For example, bounds of 200 by 300 with an offset
                // of 40 give a 200 by 260 view; CreateTexture truncates fractional sizes, so 199.7
                // becomes 199.
                camera2D.screenHeight = mSpriteRendere.boundingAABB.position.height - offsetHeight;

                CreateTexture();
            }
        }
    }

    /// <summary>
    /// Each call makes a new render texture and material, freeing the previous ones first.
    /// </summary>
    void CreateTexture()
    {
        if (rt != null)
        {
            if (cam != null)
                cam.targetTexture = null;
            rt.Release();
            Object.Destroy(rt);
        }
        if (mt != null)
            Object.Destroy(mt);
        // Created with no depth buffer.
        rt = new RenderTexture((int)camera2D.screenWidth, (int)camera2D.screenHeight, 0);
        rt.name = "GWRenderTexture";
        rt.hideFlags = HideFlags.DontSaveInEditor;

        cam = gameObject.GetComponentInChildren<Camera>();
        cam.targetTexture = rt;

        Shader shader = Shader.Find("Unlit/Transparent Colored");
        mt = new Material(shader);
        mt.name = "GWMat";
        mt.mainTexture = rt;
        m_avatarTexture.material = mt;
        m_avatarTexture.MakePixelPerfect();
    }
}
