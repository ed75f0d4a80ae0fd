/*
 * Plays a sprite animation clip on this object after its asset bundle has downloaded.
 * PlayAnimation resolves the bundle path and requests it along with its dependencies. The callback
 * then loads the clip, tints the renderer and replaces any playing clips with the new one.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

public class WeaponNewAvatar : MonoBehaviour
{
    public int m_weaponID = 0;
    private bool isOpen = true;
    public static Color ink_default = Color.white;
    /// <summary>
    /// Half-transparent tint used when the weapon is not open.
    /// </summary>
    public static Color ink_dark = new Color(1, 1, 1, 0.5f);

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="openFlag">true 开启，false 黑显</param>
    public void PlayAnimation(string clipName, bool openFlag)
    {
        // Stored before the request, so the callback reads the flag from the latest call.
        this.isOpen = openFlag;
        string path = BundleManager.GetDownLoadAssetPath(clipName);

        var dependenceList = new List<string>();
        // The same list is passed as user data so the callback can read the path back from its
        // first element.
        dependenceList.Add(path);
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(dependenceList, InitCallback, dependenceList);
    }
    private void InitCallback(object userData)
    {
        //必须加上这个判断，现在单步加载时回调。如果停止加载的时候这个avatar已经销毁，会报错
        if (this==null||this.gameObject == null)
        {
            return;
        }

        var list = userData as List<string>;
        string path = list[0];
        SpriteAnimationClip animClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path, string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        SpriteAnimation anim = this.gameObject.GetComponent<SpriteAnimation>();
        EasyMotion2D.SpriteRenderer sr = this.gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
        // The tint is applied even when the clip or the animation component is missing.
        sr.color = isOpen ? ink_default : ink_dark;
        if (animClip != null && anim != null)
        {
            // Stops and removes the existing clips so that only the new clip remains.
            anim.StopAll();
            anim.Clear();
            anim.AddClip(animClip);
            anim.Play(animClip.name);
        }
    }
}
