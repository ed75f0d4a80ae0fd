/*
 * Attaches a wing sprite to a target character and keeps its clip, position and draw depth in step
 * with that character every frame. SetData parents the wing to the target, looks up effect names
 * and offsets in WDB_WingWing, then starts an asynchronous bundle download. The download callback
 * adds the clips, places the wing and starts playback. Update polls the target's ActionControl
 * status to switch between the stand and run clips. PlayWingAway switches to the away clip; once
 * m_fDestroyTime seconds have passed, the object is destroyed and the handler receives two asset
 * paths.
 */
using UnityEngine;
using EasyMotion2D;

public class WingController : ControlActionBase
{
    public int CurWingLevel { get { return mCurWingLevel; } }

    EasyMotion2D.SpriteRenderer mRender = null;

    SpriteAnimation mAnimation = null;

    Transform mTarget = null;

    string mStrStand = string.Empty;

    string mStrRun = string.Empty;

    string mStrAway = string.Empty;

    /// <summary>
    /// Time.time at the moment PlayWingAway ran; UpdateActionState compares the elapsed time
    /// against m_fDestroyTime, which is 2 seconds.
    /// </summary>
    float m_lStartWingOffTime = 0f;
    float m_fDestroyTime = 2f;

    /// <summary>
    /// Set only by the five-argument SetData; when true, the stand offset is raised by 17 on y.
    /// </summary>
    bool mUsedView = false;

    WingActionState mCurState = WingActionState.Stand;

    Vector2 mOffSetStand = Vector2.zero;
    Vector2 mOffSetRun = Vector2.zero;

    int mCurWingLevel = 0;

    /// <summary>
    /// Chooses the second clip to load: false loads the run clip, true loads the away clip, so no
    /// run clip is loaded when this is true.
    /// </summary>
    bool bUsedBattle = false;

    void OnDestroy()
    {
        DestroyAll();
    }

    /// <summary>
    /// Drops the cached references, stops the animation and destroys this game object; OnDestroy
    /// also reaches it.
    /// </summary>
    public void DestroyAll()
    {
        if (mRender != null)
        {
            mRender = null;
        }

        if (mAnimation != null)
        {
            mAnimation.Stop();
            mAnimation = null;
        }

        if (mTarget != null)
        {
            mTarget = null;
        }

        if (this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The order of steps matters here. Effect names and offsets must be set before InitAnimation
    /// builds asset paths from them, and InitData must fetch the components before InitAnimation
    /// uses mAnimation.
    /// </summary>
    public void SetData(Transform target, int occupation, int wingLevel, bool bBattle)
    {
        mTarget = target;
        transform.parent = mTarget;

        bUsedBattle = bBattle;

        mCurWingLevel = wingLevel;

        mStrStand = WDB_WingWing.GetWingEffect(wingLevel, WingEffectType.HallStand);
        mStrRun = WDB_WingWing.GetWingEffect(wingLevel, WingEffectType.HallRun);
        mStrAway = WDB_WingWing.GetWingEffect(wingLevel, WingEffectType.WingAway);

        mOffSetStand = WDB_WingWing.GetWingOffset(occupation, wingLevel, WingActionState.Stand);
        mOffSetRun = WDB_WingWing.GetWingOffset(occupation, wingLevel, WingActionState.Run);

        // mUsedView has to be set before this point, which is why the five-argument overload
        // assigns it first. For example, a stand offset of (4, 10) becomes (4, 27).
        if (mUsedView == true)
        {
            mOffSetStand = new Vector2(mOffSetStand.x, mOffSetStand.y + 17);
        }

        InitData();

        InitAnimation();
    }

    public void SetData(Transform target, int occupation, int wingLevel, bool usedView, bool bBattle)
    {
        mUsedView = usedView;
        SetData(target, occupation, wingLevel, bBattle);
    }

    private void InitAnimation()
    {
        if (mAnimation == null)
        {
            mAnimation = this.GetComponent<SpriteAnimation>();
        }

        mAnimation.Clear();

        System.Collections.Generic.List<string> assetList = new System.Collections.Generic.List<string>();
        assetList.Add(string.Concat(new object[]
		{
            "Assets/Resources/Effects/Common/", 
            mStrStand, 
            ".asset"
		}));

        if (bUsedBattle == false)
        {
            assetList.Add(string.Concat(new object[]
		    {
                "Assets/Resources/Effects/Common/", 
                mStrRun, 
                ".asset"
		    }));
        }
        else
        {
            assetList.Add(string.Concat(new object[]
		    {
                "Assets/Resources/Effects/Common/", 
                mStrAway, 
                ".asset"
		    }));
        }

        // Clips are added only in InitAnimationCallBack, after the bundles and their dependencies
        // have been downloaded.
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assetList, InitAnimationCallBack, null);
    }

    void InitAnimationCallBack(object userData)
    {
        // Unity overloads == for destroyed objects, so this check also catches a wing that was
        // destroyed while the download was still pending.
        if (this == null || this.gameObject == null || mAnimation == null)
        {
            return;
        }

        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(string.Concat(new object[]
		{
            "Assets/Resources/Effects/Common/", 
            mStrStand, 
            ".asset"
		}), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;

        if (clip != null)
        {
            mAnimation.AddClip(clip, mStrStand);
        }

        if (bUsedBattle == false)
        {
            SpriteAnimationClip clip2 = Singleton<Client>.Instance.BundleManager.LoadBundleResource(string.Concat(new object[]
		    {
                "Assets/Resources/Effects/Common/", 
                mStrRun, 
                ".asset"
		    }), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;

            if (clip2 != null)
            {
                mAnimation.AddClip(clip2, mStrRun);
            }
        }
        else
        {
            SpriteAnimationClip clip2 = Singleton<Client>.Instance.BundleManager.LoadBundleResource(string.Concat(new object[]
		    {
                "Assets/Resources/Effects/Common/", 
                mStrAway, 
                ".asset"
		    }), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;

            if (clip2 != null)
            {
                mAnimation.AddClip(clip2, mStrAway);
            }
        }

        // After the clips are added, the target's animation data is recalculated so the bone
        // lookup reads current values, and only then is the wing placed and played.
        ModifyTargetTrans();

        UpdateSelfPosAndDepth();

        PlayAnimation();
    }

    void ModifyTargetTrans()
    {
        if (mTarget != null && mTarget.GetComponent<SpriteAnimation>() != null)
        {
            mTarget.GetComponent<SpriteAnimation>().CalculateData();
        }
    }

    void InitData()
    {
        if (mRender == null)
        {
            mRender = this.GetComponent<EasyMotion2D.SpriteRenderer>();
        }

        if (mAnimation == null)
        {
            mAnimation = this.GetComponent<SpriteAnimation>();
        }
    }

    /// <summary>
    /// Restarts the clip that matches mCurState; an empty name leaves the current playback
    /// untouched.
    /// </summary>
    void PlayAnimation()
    {
        if (mAnimation == null)
        {
            return;
        }

        switch (mCurState)
        {
            case WingActionState.Stand:
                if (string.IsNullOrEmpty(mStrStand) == false)
                {
                    mAnimation.Stop();
                    mAnimation.Play(mStrStand);
                }
                break;

            case WingActionState.Run:
                if (string.IsNullOrEmpty(mStrRun) == false)
                {
                    mAnimation.Stop();
                    mAnimation.Play(mStrRun);
                }
                break;

            case WingActionState.WingAway:
                if (string.IsNullOrEmpty(mStrAway) == false)
                {
                    mAnimation.Stop();
                    mAnimation.Play(mStrAway);
                }
                break;
        }
    }

    /// <summary>
    /// Returns true only when the depth equals the upper end of NearInsideDepthRange.
    /// </summary>
    private bool TouchBackArea(int depth)
    {
        if (DepthRangeDefine.NearInsideDepthRange.RangeTo == depth)
        {
            return true;
        }

        return false;
    }

    private void UpdateSelfPosAndDepth()
    {
        if (mTarget == null)
        {
            return;
        }

        EasyMotion2D.SpriteRenderer targetRender = mTarget.GetComponent<EasyMotion2D.SpriteRenderer>();

        if (targetRender != null)
        {
            // Anchors to the target's sprite transform named "xiong"; if that transform is
            // missing, the wing keeps its position, depth and scale.
            EasyMotion2D.SpriteTransform trans = targetRender.GetSpriteTransform("xiong");

            if (trans != null)
            {
                // Stand and away use the stand offset, and run uses the run offset. Only x is
                // multiplied by the target's x scale, so a mirrored target flips the wing. For
                // example, bone x 5, offset 3 and scale -1 give x = -8.
                this.transform.localPosition = new Vector3((trans.position.x + (mCurState == WingActionState.Stand || mCurState == WingActionState.WingAway ? mOffSetStand.x : mOffSetRun.x)) * targetRender.localScale.x, trans.position.y + (mCurState == WingActionState.Stand || mCurState == WingActionState.WingAway ? mOffSetStand.y : mOffSetRun.y));
				// The wing draws one above the target. If that hits the range limit, both are
				// lowered while the wing stays one above: at limit 10, target 9 and wing 10 become
				// target 7 and wing 9.
				mRender.depth = targetRender.depth + 1;

                if (TouchBackArea(mRender.depth) == true)
                {
                    targetRender.depth = targetRender.depth - 2;
					mRender.depth = mRender.depth - 1;
                }

                // Copies the target's x scale so the wing faces the same way as the target.
                mRender.localScale.x = targetRender.localScale.x;
            }
        }
    }

    void UpdateActionState()
    {
        if (mTarget == null)
        {
            return;
        }

        // While the away clip plays, status polling stops. After the delay, the object is
        // destroyed immediately and the handler gets the away path first, then the stand path.
        if (mCurState == WingActionState.WingAway)
        {
            if (Time.time - m_lStartWingOffTime > m_fDestroyTime)
            {
                GameObject.DestroyImmediate(this.gameObject);

                if (mAwayHandle != null)
                {
                    mAwayHandle(string.Concat(new object[]
				    {
					    "Assets/Resources/Effects/Common/", 
					    mStrAway, 
					    ".asset"
				    }), string.Concat(new object[]
				    {
					    "Assets/Resources/Effects/Common/", 
					    mStrStand, 
					    ".asset"
				    }));
                }
            }

            return;
        }

        ActionControl actionControl = mTarget.GetComponent<ActionControl>();

        if (actionControl != null)
        {
            // Only the stand, run and walk statuses change the wing, and any other status keeps
            // the current clip. The target's animation data is recalculated before each switch.
            if (actionControl.CurrStatus == (int)SpriteStatus.SS_STAND && mCurState != WingActionState.Stand)
            {
                ModifyTargetTrans();
                mCurState = WingActionState.Stand;
                PlayAnimation();
            }

            if (actionControl.CurrStatus == (int)SpriteStatus.SS_RUN || actionControl.CurrStatus == (int)SpriteStatus.SS_WALK)
            {
                if (mCurState != WingActionState.Run)
                {
                    ModifyTargetTrans();
                    mCurState = WingActionState.Run;
                    PlayAnimation();
                }
            }
        }

        UpdateSelfPosAndDepth();
    }

    void Update()
    {
        UpdateActionState();
    }

    public delegate void OnPlayerWingAwayEndHandle(string aniName0, string aniName1);

    OnPlayerWingAwayEndHandle mAwayHandle = null;

    /// <summary>
    /// The countdown starts from the time recorded after the away clip begins. UpdateActionState
    /// checks it only while mTarget is set, because it returns early when mTarget is null.
    /// </summary>
    public void PlayWingAway(OnPlayerWingAwayEndHandle handle)
    {
        mAwayHandle = handle;
        mCurState = WingActionState.WingAway;
        PlayAnimation();

        m_lStartWingOffTime = Time.time;
    }
}
