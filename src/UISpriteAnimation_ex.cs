/*
 * Plays a frame-by-frame animation on the sibling UISprite, or shows a fixed clear or locked icon
 * instead. Start builds the frame list and hides the sprite with zero alpha. Update then either
 * shows the clear or locked icon every frame, or steps through the sorted atlas sprite names that
 * match the prefix at the configured FPS. Clear and Lock switch to the fixed icons. SetAnim and
 * SetAnimCache pick a prefix, speed and colour index and rebuild the frame list, which ends the
 * icon modes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite animation allows for frame-by-frame animation of sprites.
/// </summary>

[ExecuteInEditMode, RequireComponent(typeof(UISprite)), AddComponentMenu("NGUI/UI/Sprite Animation_Ex")]
public class UISpriteAnimation_Ex : MonoBehaviour
{
    public static readonly string m_sLocked = "FreezeIcon";
    public static readonly string m_sClear = "ClearIcon";

    /// <summary>
    /// Tint applied on every SetImage and every animation frame; Clear, Lock and SetAnim refresh it
    /// from Client.AngelMgr, but SetAnimCache leaves it as it was.
    /// </summary>
    Color mSpriteColor;	// 动画图的颜色
    /// <summary>
    /// Scale written back on every SetImage; it is captured only on the SetImage path where mSprite
    /// was still null.
    /// </summary>
    Vector3 mLocalSize = new Vector3();

    int mColorSeq = 0;	// 0表示白色，客户端固定
    bool mbLock = false;
    /// <summary>
    /// Starts true, so Update shows the clear icon until Lock, SetAnim or SetAnimCache is called.
    /// </summary>
    bool mbClear = true;

    [SerializeField]
    int mFPS = 15;
    
    string mPrefix = string.Empty;
    bool mLoop = true;
    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;

    public int ColorSeq
    {
        get
        {
            return mColorSeq;
        }
    }

    public int Fps
    {
        get
        {
            return mFPS;
        }
    }

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix != value)
            {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }

    List<string> mSpriteNames = new List<string>();

    public Color SColor
    {
        get
        {
            return mSpriteColor;
        }
        set
        {
            mSpriteColor = value;
        }
    }

    void Start()
    {
        RebuildSpriteList();

        // Alpha zero keeps the sprite invisible until a later call assigns mSpriteColor.
        mSprite.color = new Color(1f, 1f, 1f, 0f);
    }
    
    void Update()
    {
        // Clear takes priority over lock; both modes return before any frame stepping.
        if (mbClear)
        {
            SetImage(m_sClear);
            return;
        }
        else if (mbLock)
        {
            SetImage(m_sLocked);
            return;
        }
        // A single matching sprite or none means nothing to animate, and stepping only happens in
        // play mode.
        if (mSpriteNames.Count > 1 && Application.isPlaying)
        {
            mDelta += Time.deltaTime;
            float rate = mFPS > 0f ? 1f / mFPS : 0f;

            // At 15 FPS the rate is about 0.0667 s; an mDelta of 0.07 advances one frame and
            // leaves about 0.0033. Only one frame advances per Update, however large mDelta is.
            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    if (!mLoop)
                    {
                        Destroy(gameObject);
                    }
                }
                SetImage(mSpriteNames[mIndex]);
                mSprite.color = mSpriteColor;

                //这里固定加载框有些偏差
                Texture2D pTex2D = mSprite.mainTexture as Texture2D;
                if (pTex2D != null)
                {
                    int spriteX = Mathf.RoundToInt(Mathf.Abs(mSprite.outerUV.width * pTex2D.width));
                    int spriteY = Mathf.RoundToInt(Mathf.Abs(mSprite.outerUV.height * pTex2D.height));
                    // With a centred pivot, odd pixel sizes are rounded up to even, e.g. 33×20
                    // becomes 34×20.
                    if (mSprite.pivot == UIWidget.Pivot.Center)
                    {
                        if (spriteX%2 == 1)
                        {
                            ++spriteX;
                        }
                        if (spriteY%2 == 1)
                        {
                            ++spriteY;
                        }
                    }
                    transform.localScale = new Vector3(spriteX, spriteY, 1);
                }

                mSprite.MakePixelPerfect();
            }
        }
    }
    void RebuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }
        // The list is emptied first, so with no sprite or atlas it stays empty and Update stops
        // animating.
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

            foreach (UIAtlas.Sprite sprite in sprites)
            {
                // An empty prefix takes every sprite in the atlas; names are then sorted so frames
                // play in name order.
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            mSpriteNames.Sort();
        }
    }

    void SetImage(string dataName)
    {
        if(mSprite == null)
        {
            gameObject.SetActive(true);
            mSprite = GetComponent<UISprite>();
            mLocalSize = mSprite.gameObject.transform.localScale;
        }

        mSprite.color = mSpriteColor;
        mSprite.spriteName = dataName;
        // The stored scale is restored before MakePixelPerfect runs on the new sprite.
        mSprite.gameObject.transform.localScale = mLocalSize;
        mSprite.MakePixelPerfect();
    }

    // 清空图标
    public void Clear()
    {
        // Clearing the prefix and resetting the colour index to 0 mirrors Lock.
        mbClear = true;
        mbLock = false;
        mPrefix = string.Empty;
        mColorSeq = 0;
        mSpriteColor = Client.AngelMgr.GetColor(mColorSeq);
        SetImage(m_sClear);
    }

    // 锁定图标
    public void Lock()
    {
        mbClear = false;
        mbLock = true;
        mPrefix = string.Empty;
        mColorSeq = 0;
        mSpriteColor = Client.AngelMgr.GetColor(mColorSeq);
        SetImage(m_sLocked);
    }

    /// <summary>
    /// Does nothing while Client.AngelMgr is null; otherwise the tint comes from the colour index
    /// and the frame list is rebuilt for the new prefix.
    /// </summary>
    public void SetAnim(string animPre, int ColorSeq, int speed)
    {
        if(Client.AngelMgr == null)
        {
            return;
        }
        mbClear = false;
        mbLock = false;
        mPrefix = animPre;
        mFPS = speed;
        mColorSeq = ColorSeq;
        mSpriteColor = Client.AngelMgr.GetColor(ColorSeq);
        RebuildSpriteList();
    }

    /// <summary>
    /// Same as SetAnim but does not read Client.AngelMgr, so the current tint is kept.
    /// </summary>
    public void SetAnimCache(string animPre, int ColorSeq, int speed)
    {
        mbClear = false;
        mbLock = false;
        mPrefix = animPre;
        mFPS = speed; 
        mColorSeq = ColorSeq;
        RebuildSpriteList();
    }
}
