/*
 * PlayAnimation stores the texture, zoom, offset and done handler, then has the bundle manager
 * download the clip bundle plus any equipment bundles that are named. InitCallback runs when the
 * download ends. It loads the clip from the first path, swaps it into this object's
 * SpriteAnimation, scales and shifts the texture, and then calls the handler.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

/// <summary>
/// Plays a zodiac stage's sprite clip, with its equipment, once its bundle is downloaded, and
/// scales and offsets the texture that shows it.
/// </summary>
public class ZodiacAvatar : MonoBehaviour
{
    public delegate void LoadDoneHandler();

    private UITexture mTex;
    /// <summary>
    /// The zoom stays 1 until PlayAnimation sets it.
    /// </summary>
    private float mZoom = 1f;
    private Vector3 mOffset;
    private LoadDoneHandler mDoneHandler;

    public void PlayAnimation(ref UITexture tex, string clipName, string equipBefore, string equipAfter, float zoom, LoadDoneHandler doneHandler, int offX = 0, int offY = 0)
    {
        mTex = tex;
        mZoom = zoom;
        mOffset = new Vector3(offX, offY, 0f);
        mDoneHandler = doneHandler;
        List<string> dependenceList = new List<string>();
        // The clip path always goes first, because InitCallback loads the clip from index 0.
        dependenceList.Add(BundleManager.GetDownLoadAssetPath(clipName));
        if (!string.IsNullOrEmpty(equipBefore))
        {
            dependenceList.Add(BundleManager.GetDownLoadAssetPath(equipBefore));
        }
        if (!string.IsNullOrEmpty(equipAfter))
        {
            dependenceList.Add(BundleManager.GetDownLoadAssetPath(equipAfter));
        }
        // The same list is passed as user data, so the callback can read the paths back.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(dependenceList, InitCallback, dependenceList);
    }

    private void InitCallback(object userData)
    {
        // The avatar may be gone by the time the download ends.
        if (this == null || this.gameObject == null)
        {
            return;
        }
        List<string> list = userData as List<string>;
        SpriteAnimationClip animClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(list[0], string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        SpriteAnimation anim = this.gameObject.GetComponent<SpriteAnimation>();
        if (animClip != null && anim != null)
        {
            // Stopping and clearing first leaves the new clip as the only one on the animation.
            anim.StopAll();
            anim.Clear();
            anim.AddClip(animClip);
            anim.Play(animClip.name);
        }
        if (mTex != null)
        {
            // The scale multiplies the current scale and the offset adds to the current position,
            // so repeated calls compound: two calls with zoom 2 give four times the scale.
            mTex.transform.localScale = mTex.transform.localScale * mZoom;
            mTex.transform.localPosition += mOffset;
        }
        // The handler runs even when the clip or the SpriteAnimation was not found.
        if (mDoneHandler != null)
        {
            mDoneHandler();
        }
    }
}
