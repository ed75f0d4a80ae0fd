/*
 * Plays a frame-by-frame animation on the attached UISprite by swapping its sprite name at mFPS
 * frames per second while m_Loop is set. Frames come from SetSpriteName calls or from
 * RebuildSpriteList, which gathers the atlas sprite names starting with m_Prefix. Update moves to
 * the next frame when enough time has built up. When the index wraps, it either starts over or,
 * with bStopSelf set, deactivates the GameObject, after which OnDisable clears both flags.
 * PlayOneMoment plays for a fixed time through a coroutine, then stops, shows a chosen frame and
 * invokes the callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple sprite-based animation system using UISprite.
/// </summary>
public class BoultAnimation : MonoBehaviour
{
    private UISprite mSprite;
    /// <summary>
    /// Seconds built up since the last frame change; the part above one frame period is carried
    /// over.
    /// </summary>
    private float mDelta = 0f;
    private int mIndex = 0;
    public bool m_Loop = false;

    public delegate void OnAnimationEnd();
    public OnAnimationEnd mAnimEnd;
    public bool m_AutoRebuild;
    private Vector3 originPos;
    public int mFPS = 20;
    public bool bStopSelf = false;

    private List<string> mSpriteNames = new List<string>();
    private List<Vector3> mSpriteOffsets = new List<Vector3>();

    public float ScaleX = 1.0f;
    public float ScaleY = 1.0f;
    public string m_Prefix = string.Empty;


    void Start()
    {
        originPos = transform.localPosition;
        mSprite = GetComponent<UISprite>();

        if (m_AutoRebuild)
            RebuildSpriteList();
    }

    void Update()
    {
        if (m_Loop && gameObject.activeSelf)
        {
            // A single-frame list is never animated, because it has nothing to swap to.
            if (mSpriteNames.Count > 1 && Application.isPlaying)
            {
                mDelta += Time.deltaTime;
                // At 20 FPS the rate is 0.05 s. If mDelta reaches 0.06, one frame advances and
                // 0.01 carries over. At most one frame advances per Update. With mFPS at 0 or
                // below, every Update advances and mDelta resets to 0.
                float rate = mFPS > 0 ? 1f / mFPS : 0;

                if (rate < mDelta)
                {
                    mDelta = (rate > 0f) ? mDelta - rate : 0f;

                    // With 4 frames, index 3 becomes 4, which wraps to 0.
                    if (++mIndex >= mSpriteNames.Count)
                    {
                        mIndex = 0;
                        // Deactivation happens before frame 0 is shown, so a self-stopping run
                        // ends on the last frame.
                        if (bStopSelf)
                        {
                            gameObject.SetActive(false);
                            return;
                        }
                    }

                    // Offsets are indexed in step with names, so they are only used when the
                    // two-argument SetSpriteName added every frame.
                    if (mSpriteOffsets.Count == 0)
                        SetImage(mSpriteNames[mIndex]);
                    else
                        SetImageWithOffset(mSpriteNames[mIndex], mSpriteOffsets[mIndex]);
                }
            }
        }
    }

    /// <summary>
    /// Clearing the flags means re-enabling the object does not resume the animation until Play or
    /// PlayStop is called.
    /// </summary>
    private void OnDisable()
    {
        m_Loop = false;
        bStopSelf = false;
    }

    public void ClearSpriteList()
    {
        mSpriteNames.Clear();
        mSpriteOffsets.Clear();
    }

    public void SetSpriteName(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            mSpriteNames.Add(name);
        }
    }

    public void SetSpriteName(string name, Vector3 offset)
    {
        if (!string.IsNullOrEmpty(name))
        {
            mSpriteNames.Add(name);
            mSpriteOffsets.Add(offset);
        }
    }

    public void PlayStop()
    {
        m_Loop = true;
        bStopSelf = true;
    }

    public void Play()
    {
        m_Loop = true;
    }

    public void Stop()
    {
        m_Loop = false;
        mIndex = 0;
    }

    public void PlayOneMoment(float during, int frameNum, OnAnimationEnd animEnd)
    {
        Play();
        mAnimEnd = animEnd;

        StartCoroutine(StopAfterAMoment(during, frameNum));
    }

    private System.Collections.IEnumerator StopAfterAMoment(float during, int frameNum)
    {
        yield return new WaitForSeconds(during);

        Stop();

        // An out-of-range frameNum (such as -1) leaves the current frame and position as they are,
        // but the callback still runs.
        if (frameNum >= 0 && frameNum < mSpriteNames.Count)
        {
            SetImage(mSpriteNames[frameNum]);
            transform.localPosition = originPos;
        }

        if (mAnimEnd != null)
            mAnimEnd();
    }

    private void SetImage(String dataName)
    {
        mSprite.spriteName = dataName;
        Texture2D tex = mSprite.mainTexture as Texture2D;
        if (tex != null)
        {
            // The size comes from the sprite's UV fraction of the texture. For example, outerUV
            // width 0.25 on a 512-pixel texture with ScaleX 1 gives an x scale of 128.
            transform.localScale = new Vector3(Mathf.RoundToInt(mSprite.outerUV.width * tex.width * ScaleX), Mathf.RoundToInt(mSprite.outerUV.height * tex.height * ScaleY), 1);
        }

        mSprite.MakePixelPerfect();
    }

    private void SetImageWithOffset(String dataName, Vector3 offset)
    {
        // This local shadows the originPos field. The offset is added to the sprite's current
        // local position, so offsets from successive frames build on each other.
        Vector3 originPos = mSprite.transform.localPosition;
        originPos.x += offset.x;
        originPos.y += offset.y;

        SetImage(dataName);

        // The position is written after SetImage, so it is the last position set for this frame.
        mSprite.transform.localPosition = originPos;
    }

    /// <summary>
    /// Re-create the sprite list by finding all the sprite names on the texture atlas that start with the specified prefix.
    /// </summary>
    public void RebuildSpriteList()
    {
        // An empty prefix returns early and leaves the current frame list untouched.
        if (string.IsNullOrEmpty(m_Prefix))
        {
            return;
        }

        if (null == mSprite)
        {
            mSprite = GetComponent<UISprite>();
        }

        mSpriteNames.Clear();
        mSpriteOffsets.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UIAtlas.Sprite sprite = sprites[i];
                if (string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }

            // Names are compared as strings, so "walk10" sorts before "walk2". Frame numbers need
            // equal digit width to play in order.
            mSpriteNames.Sort();
        }
    }
}
