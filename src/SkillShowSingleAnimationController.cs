/*
 * Plays one configured skill-show sprite animation in a timed, repeating cycle.
 * PlayAnimationEffect reads timing, position, depth and render mode from the SkillShow table row
 * and starts a bundle download. InitCallBack records completion in static counters shared by all
 * instances. Update waits until LoadOkayCount reaches NeedOkayCount, loads the clip once, then
 * runs the wait, play, stop and restart cycle while sliding the sprite along x. Animation events
 * route sound and screen shake through AudioHandler and ScreenShakeHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class SkillShowSingleAnimationController : MonoBehaviour
{
    private SpriteAnimation mAnimation;
    private SpriteRenderer mRender;
    private bool bShouldUpdate = false;
    private RenderModeAsset mRenderMode;
    private Vector3 mOrgPosition = Vector3.zero;

    // Use this for initialization
    void OnEnable()
    {
        if (mAnimation == null)
        {
            mAnimation = this.GetComponent<SpriteAnimation>();
        }
        if (mRender == null)
        {
            mRender = this.GetComponent<SpriteRenderer>();
            // The scale factor is applied only the first time the renderer is fetched, so later
            // changes to SkillShowScale do not reach an already initialised instance.
            mRender.scaleFactor = Singleton<CPlayerConfig>.Instance.SkillShowScale;
        }

        // Reloaded on every enable; PlayAnimationEffect needs it to pick the additive or
        // alpha-blend mode.
        mRenderMode = Resources.Load("RenderModeSetting/RenderMode") as RenderModeAsset;
    }

    #region 音效处理
    /// <summary>
    /// 新音效播放方式
    /// </summary>
    /// <param name="evt"></param>
    void AudioHandler(SpriteAnimationEvent evt)
    {
        // A sound name in the event takes precedence; the AudioClip reference is used only when no
        // name is given.
        if (!string.IsNullOrEmpty(evt.stringParameter))
        {
            BackMusic.Instance.PlayShortSound(evt.stringParameter);
        }
        else if (evt.objectReferenceParameter != null)
        {
            BackMusic.Instance.PlayShortSound(evt.objectReferenceParameter as AudioClip);
        }
    }
    #endregion

    #region 震屏处理
    /// <summary>
    /// 特效级别的震屏
    /// </summary>
    /// <param name="evt"></param>
    void ScreenShakeHandler(SpriteAnimationEvent evt)
    {
        ScreenShake_Impl("CommonData/ScreenShake/" + evt.stringParameter, evt.floatParameter);
    }

    /// <summary>
    /// 震屏实现函数
    /// </summary>
    /// <param name="name"></param>
    /// <param name="shakeScale"></param>
    private void ScreenShake_Impl(string name, float shakeScale)
    {
        // mScreenShake is assigned only by PlayAnimationEffect, so shake events from an animation
        // played any other way do nothing.
        if (null != mScreenShake)
        {
            mScreenShake.Load(name);
            mScreenShake.Shake(name);
            Singleton<PluginTool>.Instance.HitHard();
        }

    }
    #endregion


    private enum MoveType
    { 
        Static,
        Constant,
        Flash, 
    }


    #region 实际播放

    /// <summary>
    /// Static, so every instance shares these counters; one instance's completed download can
    /// satisfy another's readiness check in Update.
    /// </summary>
    public static int NeedOkayCount = 0;
    public static int LoadOkayCount = 0;

    public bool bSelfInit = false;

    float mStartStime;
    float mIntervalTime;
    public float mWaitTime;
    float mPlayTime;
    int mSpead;
    SpriteAnimationClip mClip;

    public UIShake mScreenShake;
    System.Object mCacheCallBackObject;
    /// <summary>
    /// 播放特效动画
    /// </summary>
    /// <param name="skillShowId">技能展示配置ID</param>
    /// <param name="shake">震屏组件</param>
    public void PlayAnimationEffect(int skillShowId, UIShake shake)
    {
        mScreenShake = shake;
        // Clearing bSelfInit lets the next Update make one AllInitCallBack attempt for this new
        // request.
        bSelfInit = false;

        mAnimation.StopAll();
        mAnimation.Clear();
        bShouldUpdate = false;
        bPlayNow = false;

        // mIntervalTime is the full cycle length, mWaitTime the delay before playing and mPlayTime
        // how long after playback start the animation may run.
        mIntervalTime = (float)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.ReadyTime);
        mWaitTime = (float)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.BeforeWaitTime);
        mPlayTime = (float)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.AfterWaitTime);

        mSpead = (int)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.MoveSpeed);
        //两个和表格配置相加得到移动位置
        int x = (int)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.ShowPosX) + Singleton<CPlayerConfig>.Instance.SkillShowX;
        int y = (int)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.ShowPosY) + Singleton<CPlayerConfig>.Instance.SkillShowY;
        // The table position is offset by the player's configured SkillShowX and SkillShowY; this
        // point is restored at every cycle restart.
        mOrgPosition = new Vector3(x, y, 0.0f);
        transform.localPosition = mOrgPosition;

        mRender.depth = (int)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.ActorDeep);

        int renderMode = (int)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.RenderMode);
        // A render mode of 0 selects additive blending; any other value selects alpha blending.
        mRender.renderMode = renderMode == 0 ? mRenderMode.m_Additive : mRenderMode.m_AlphaBlend;

        string path = (string)CDataMgr.SkillShow.GetData(skillShowId, WDB_SkillShow.ActorPaths);
        path = BundleManager.GetDownLoadAssetPath(path);
        List<System.String> paths;
        paths = new List<string>() { path };

        //DownLoadBundles
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, InitCallBack, paths);
    }

    void InitCallBack(object userData)
    {
        // A callback that arrives after the object is destroyed or deactivated is dropped without
        // counting towards LoadOkayCount.
        if (this == null
           || this.gameObject == null || gameObject.activeSelf == false || !gameObject.activeInHierarchy == true)
        {
            return;
        }

        LoadOkayCount++;
        mCacheCallBackObject = userData;
    }

    private void AllInitCallBack()
    {
        if (this == null
           || this.gameObject == null || mCacheCallBackObject == null)
        {
            return;
        }
        List<System.String> userData = mCacheCallBackObject as List<System.String>;

        string path = userData[0];
        // If the bundle resource is not a SpriteAnimationClip, the method returns and
        // bShouldUpdate stays false, so Update never starts the cycle.
        mClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(path) as SpriteAnimationClip;

        if (mClip == null)
            return;

        mAnimation.AddClip(mClip);
        mState = mAnimation[mClip.name];
        mAnimation.enabled = true;
        bShouldUpdate = true;
        // mStartStime marks the start of the cycle; every timing check in Update measures from it.
        mStartStime = Time.time;
    }




    SpriteAnimationState mState;
    bool bPlayNow = false;
    void Update()
    {
        // Runs one load attempt per request. bSelfInit is set even if AllInitCallBack returns
        // early because no user data is cached yet.
        if (LoadOkayCount >= NeedOkayCount && false == bSelfInit)
        {
            AllInitCallBack();
            bSelfInit = true;
        }

        if (!bShouldUpdate)
        {
            return;
        }
        if (false == bPlayNow)
        {
            if (Time.time - mStartStime >= mWaitTime)
            {
                mAnimation.Play(mState.name);
                mAnimation.Update();
                mAnimation.CalculateData();
                bPlayNow = true;
            }
        }
        else
        {
            // Example: wait 0.5 s, play time 2 s, interval 4 s, non-looping clip 1 s long.
            // Playback starts at 0.5 s, and since 2 s after start also exceeds the clip length, it
            // stops at 2.5 s. The cycle restarts at 4 s.
            if (mState.wrapMode == WrapMode.Loop || Time.time - mStartStime - mWaitTime > mState.length)
            {
                if (Time.time - mStartStime - mWaitTime >= mPlayTime)
                {
                    mAnimation.StopAll();
                    mAnimation.enabled = false;
                }
            }
            if (Time.time - mStartStime >= mIntervalTime)
            {
                mAnimation.enabled = true;
                mStartStime = Time.time;
                bPlayNow = false;

                transform.localPosition = mOrgPosition;
            }
            // Movement happens only while playing, at mSpead units per second along x, and is
            // undone by the position reset at each cycle restart.
            transform.localPosition += new Vector3(Time.deltaTime * mSpead, 0, 0);
        }
    }

    #endregion

}
