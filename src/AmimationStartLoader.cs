/*
 * Loads a sprite animation clip through the bundle manager each time the object is enabled, adds
 * it to the SpriteAnimation component cached in Awake and plays it by the clip's name; disabling
 * stops and clears that component.
 */
using System;
using UnityEngine;
using EasyMotion2D;
[AddComponentMenu("Scripts/AmimationStartLoader")]
public class AmimationStartLoader : MonoBehaviour
{

    public String AnimationPath;


    private SpriteAnimation mAnimation = null;
    #region CMonoBehaviour

    void Awake()
    {
        mAnimation = gameObject.GetComponent<SpriteAnimation>();
    }
    void OnEnable()
    {
        SpriteAnimationClip pClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(AnimationPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
        // A null result, from a failed load or a resource that is not a SpriteAnimationClip, skips
        // playback.
        if (pClip != null)
        {
            mAnimation.AddClip(pClip);
            mAnimation.Play(pClip.name);
        }
    }
    void OnDisable()
    {
        mAnimation.StopAll();
        mAnimation.Clear();
    }
    #endregion

}
