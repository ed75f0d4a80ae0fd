/*
 * Runs one state of an animation state tree, holding a timer, the clip it plays and the effects it
 * started. Init binds the owning tree and, when asked to, reads fade settings, loads the clip
 * through ChangeClip and builds up to three effect clips. Init must run before the other methods,
 * because they use the tree it stores. Start plays the clip on the tree's shared sprite animation,
 * sets Length, launches effects and tints, and fires the tree's pending start trigger. Update
 * moves the timer through a before-wait, animation and after-wait phase, fading the renderer as it
 * goes. ChangeState either makes another node's instance the tree's current state and starts it,
 * or holds the message until Update reaches the end of the animation.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using System.IO;

// 動畫節點，描述play的animation，人物的狀態
public class AnimationStatusIns
{
    /// <summary>
    /// The node this instance plays. Start, Init and Update cast it to AnimationStatus to read its
    /// timing, fade and loop settings, and its m_Connects maps message strings to connections.
    /// </summary>
    public AnimationNode mNode;
    /// <summary>
    /// Set by Start. It stays null when no clip of the current name exists; then Speed reads 1 and
    /// ignores writes, and the phases are timed from the node's custom time alone.
    /// </summary>
    public EasyMotion2D.SpriteAnimationState m_SpriteAnimationState = null;

    /// <summary>
    /// Target color of the fade, copied from the node by Init. Update leaves any channel above 1
    /// untouched.
    /// </summary>
    public Color m_FadeColor = Color.white;

    /// <summary>
    /// Selects the blend Update applies. Only Out, In and Pingpong are handled, so any other mode
    /// leaves the renderer color as Start set it.
    /// </summary>
    public FadeColorMode m_eFadeColorMode = FadeColorMode.E_FCM_Default;

    //我们只为前三个留出CreateEffectClip接口
    private List<EffectClip> m_EffectClips = new List<EffectClip>();
    /// <summary>
    /// Effects started by Start. ChangeState stops all or some of them, then clears the list.
    /// </summary>
    public List<EffectNode> m_EffectNodes = new List<EffectNode>();

    //动画状态机的Input,存放的是点击次序
    public List<string> m_Inputs = new List<string>();
	
    public int m_nCurrentAccept = -1; //这是为无尽模式中超过0.2秒触发下一个连续技特别增加的，为了防止起手技能的点击冒泡到构成连续技的子技能中
   
    // 等待时间
    public float mfBeforeWaitTime = 0;
    /// <summary>
    /// Set by ChangeState from the target node's m_fWaitTime, together with the before-wait. Update
    /// holds the state in WaitAfter for this long after the animation phase ends.
    /// </summary>
    public float mfEndWaitTime = 0;
    // 等待状态
    private AnimationWaitStatus mWaitStatus;
    // 动画控制器
    private AnimationTreeIns mAnimTreeIns;
    // 动画
    private string m_strCurrAnimation = null;
    // 计时器
    private float m_fCurrentTime = 0;
    // 动画长度
    private float m_fLength = 0;
    //当前动作需要延迟的时间
    public float AdditionalBeforeWatingTime { get; set; }//如果动作播放前需要的等待时间是负数，那么需要延迟一段时间后再播放，而这个延迟的时间
    /// <summary>
    /// Read from the actor table by Init, then trimmed. ChangeClip matches or loads a clip using
    /// it.
    /// </summary>
    private string m_CurrClipPath = null;

    /// <summary>
    /// Name of the clip registered on the sprite animation, set by ChangeClip. Start uses it when
    /// no input name is given. While it is null, Start falls back to the custom time.
    /// </summary>
    public string m_AnimationName = null;
    /// <summary>
    /// Trigger stored alongside a deferred message. Update moves it into the tree's start slot just
    /// before applying the message, so the target state's Start fires it.
    /// </summary>
    public AnimationTrigger m_NextAnimationStart = null;

    /// <summary>
    /// Only stores the node; the instance cannot be used until Init binds the tree.
    /// </summary>
    public AnimationStatusIns(AnimationNode node)
    {
        mNode = node;
    }

    /// <summary>
    /// Set by Start to the larger of the node's custom time and the clip length.
    /// </summary>
    public float Length
    {
        get
        {
            return m_fLength;
        }
    }

    /// <summary>
    /// True while the clip is frozen at speed 0, waiting for the before-wait to elapse.
    /// </summary>
    public bool IsWaitingAnimBefore
    {
        get { return mWaitStatus == AnimationWaitStatus.WaitBefore; }
    }

    /// <summary>
    /// With no clip state, the getter returns 1 and the setter does nothing. The setter also skips
    /// values approximately equal to the current speed.
    /// </summary>
    public float Speed
    {
        get
        {
            return null != m_SpriteAnimationState ? m_SpriteAnimationState.speed : 1;
        }
        set
        {
            if(null != m_SpriteAnimationState
                && !Mathf.Approximately(m_SpriteAnimationState.speed, value))
            {
                m_SpriteAnimationState.speed = value;
            }
        }
    }

    /// <summary>
    /// Message accepted by ChangeState but deferred. Update applies it, forced, once the animation
    /// phase ends. Start clears it.
    /// </summary>
    public string m_LateMessage = null;
    // 开始动画
    public void Start(string strInput)
    {
        // Restarting zeroes the timer and drops any deferred message, so a replayed state does not
        // carry the previous transition.
        m_fCurrentTime = 0;
        m_LateMessage = null;
		
		// Unless the tree is marked SetColored, the renderer is reset to opaque white, so a fade
		// left by the previous state does not carry over.
		if ( mAnimTreeIns != null && !mAnimTreeIns.SetColored)
		{
			mAnimTreeIns.m_SpriteRenderer.color.a = 1.0f;
			mAnimTreeIns.m_SpriteRenderer.color.r = 1.0f;
			mAnimTreeIns.m_SpriteRenderer.color.g = 1.0f;
			mAnimTreeIns.m_SpriteRenderer.color.b = 1.0f;
		}
        AnimationStatus node = mNode as AnimationStatus;
        // A non-empty input, which ChangeState passes as the outgoing node's m_strOutput,
        // overrides this state's own clip name.
        if (!string.IsNullOrEmpty(strInput))
        {
            m_strCurrAnimation = strInput;
        }
        else  // 使用自己的动画
        {
            m_strCurrAnimation = m_AnimationName;
        }

        // 我们先播放机制动画
        if (null == m_strCurrAnimation ||
            null == mAnimTreeIns.m_SpriteAnimation[m_strCurrAnimation])
        {
            // With no playable clip, no state is kept and the phases run on the custom time only.
            m_fLength = node.m_fCustomTime;
            m_SpriteAnimationState = null;
        }
        else
        {
            // Smoothing follows the node's flag each time the clip is started.
            mAnimTreeIns.m_SpriteAnimation.smoothAnimation = node.m_bSmooth;

            // 在替换动画的回调
            if(null != mAnimTreeIns.CallbackInChangeAnim)
            {
                mAnimTreeIns.CallbackInChangeAnim();
            }

            // Everything else is stopped first, so only this clip drives the sprite. The forced
            // Update that follows makes the indexed state current before it is read.
            mAnimTreeIns.m_SpriteAnimation.StopAll();
            mAnimTreeIns.m_SpriteAnimation.Play(m_strCurrAnimation);

            // 强制Update来保证拿到的动作准确
            mAnimTreeIns.m_SpriteAnimation.Update();

            // Time is reset to 0 so playback begins at the first frame, whatever position the
            // state last had.
            m_SpriteAnimationState = mAnimTreeIns.m_SpriteAnimation[m_strCurrAnimation];
            m_SpriteAnimationState.time = 0;
            
            // For example, a custom time of 1.2 with a 0.8 clip gives a Length of 1.2, so Update's
            // animation phase lasts 1.2.
            m_fLength = node.m_fCustomTime > m_SpriteAnimationState.length ? node.m_fCustomTime : m_SpriteAnimationState.length;

            // 在替换动画的回调
            if(null != mAnimTreeIns.CallBackAfterChangeAnim)
            {
                mAnimTreeIns.CallBackAfterChangeAnim();
            }
        }

        // Plays each effect clip Init built, at most three, and records every node returned so
        // that ChangeState can stop it later.
        for (int i = 0; i < m_EffectClips.Count; ++i)
        {
            EffectClip ec = m_EffectClips[i];
            EffectNode node1 = null;
            if (null != ec)
            {
                node1 = mAnimTreeIns.PlayEffect(ec);
                if (null != node1)
                {
                    m_EffectNodes.Add(node1);
                }
            }
            // An effect with a tint color also starts a color hold on the tree. ChangeState ends
            // it with End.
            if (!string.IsNullOrEmpty(ec.ChangeColor))
            {
                //上色特效的长度为：
                float Duration = 0;
                if (node1 != null
                    && node1.animation[node1.strAnimationName].clip != null)
                {
                    // The last entry is node1, which was just added, so the tint lasts as long as
                    // the effect's animation. Otherwise the table's time is used.
                    Duration = m_EffectNodes[m_EffectNodes.Count - 1].fLength;
                }
                else
                {
                    Duration = ec.m_fTime;
                }

                // The tint color is stored as a decimal string in the effects table.
                Color color = ColorOperation.ConvertFromDecimalString(ec.ChangeColor);

                mAnimTreeIns.KeepColorRealTimeComp.Begin(color, Duration, false);
            }
        }
        //播放开始动作
        if (null != mAnimTreeIns.m_AnimationStart)
        {
            // The slot is cleared before the call, so the trigger fires only once, and a new
            // trigger set during the call is kept.
            AnimationTrigger startTrigger = mAnimTreeIns.m_AnimationStart;
            mAnimTreeIns.m_AnimationStart = null;
            startTrigger();
        }
    }

    // 初始化状态
    public bool Init(AnimationTreeIns aniTree, int index, bool bEffect)
    {
        // The result is always true.
        bool ret = true;
        mAnimTreeIns = aniTree;

        // Without bEffect, only the tree is bound: no fade color, clip or effects are loaded. The
        // three effect columns, suffixed _Effect_01 to _03, are read in order, and missing ids are
        // skipped.
        if (bEffect)
        {
            AnimationStatus node = mNode as AnimationStatus;
            m_FadeColor.a = node.m_FadeColorA;
            m_FadeColor.r = node.m_FadeColorR;
            m_FadeColor.g = node.m_FadeColorG;
            m_FadeColor.b = node.m_FadeColorB;
            m_eFadeColorMode = node.m_eFadeColorMode;

            // 替换动画
            m_CurrClipPath = CDataMgr.Actor.GetData<string>(index, mNode.m_Name);
			// The path comes from the actor row, in the column named after the node. Stray
			// whitespace would break ChangeClip's file-name match.
			m_CurrClipPath = m_CurrClipPath.Trim();
            // 加载clip
            ChangeClip();

            // 创建特效
            CreateEffectClip(index, "_Effect_01");
            CreateEffectClip(index, "_Effect_02");
            CreateEffectClip(index, "_Effect_03");
        }

        return ret;
    }

    /// <summary>
    /// Returns false for null before the lookup. ChangeState indexes m_Connects directly, so a
    /// message should pass this check first.
    /// </summary>
    public bool Contain(string strMessage)
    {
        if (null == strMessage)
        {
            return false;
        }

        return mNode.m_Connects.ContainsKey(strMessage);
    }

    // 直接状态
    public void ChangeState(string strMessage, bool bForce, AnimationTrigger animationStart, float additionalBeforeTime)
    {
        // Nothing happens until the timer reaches the connection's accept time. For example, with
        // an accept time of 0.3 and a timer of 0.2, the message is dropped, not queued.
        AnimationConnect tempConnect = mNode.m_Connects[strMessage];
        // 判断是否满足条件
        if (m_fCurrentTime >= tempConnect.m_fAcceptTime)
        {
            // 必须立即执行
            if (bForce || tempConnect.m_bChangeImmediate || m_fCurrentTime > m_fLength)
            {
                // The switch happens now when forced, when the connection is immediate, or when
                // the timer is past Length. If interrupted before the end, every effect stops. At
                // or past the end, only effects whose length is -1 stop; the rest run out.
                if (m_fCurrentTime < m_fLength)
                {
                    for (int i = 0; i < m_EffectNodes.Count; ++i)
                    {
                        mAnimTreeIns.StopEffect(m_EffectNodes[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < m_EffectNodes.Count; ++i)
                    {
                        EffectNode node = m_EffectNodes[i];

                        // 时间长度为-1的，是跟随换state消失的
                        if (Mathf.Approximately(node.fLength, -1f))
                        {
                            mAnimTreeIns.StopEffect(node);
                        }
                    }
                }
                // Effects still running are no longer tracked by this state.
                m_EffectNodes.Clear();
                // Ends any tint started by an effect in this state's Start, before the next state
                // starts. This runs even when the connection has no target node.
                mAnimTreeIns.KeepColorRealTimeComp.End();
                // The outgoing node's output becomes the clip name the target's Start plays.
                string strOutput = mNode.m_strOutput;
                // 切换状态
                if (null != tempConnect.m_ConnectNode)
                {
                    m_NextAnimationStart = null;
                    // If no instance matches the target node, the current state becomes null.
                    // Nothing is started, but the effects were already stopped and the tint ended.
                    mAnimTreeIns.mCurrentState = mAnimTreeIns.GetAnimInsByAnimNode(tempConnect.m_ConnectNode);
                    if (null != mAnimTreeIns.mCurrentState)
                    {
                        // 设置相应信息
                        AnimationStatus status = tempConnect.m_ConnectNode as AnimationStatus;
                        // Wait times are copied from the target node on every switch.
                        mAnimTreeIns.mCurrentState.mfBeforeWaitTime = status.m_fBeforeWaitTime;
                        mAnimTreeIns.mCurrentState.mfEndWaitTime = status.m_fWaitTime;
                        float tempBeforeWatingTime = mAnimTreeIns.mCurrentState.mfBeforeWaitTime + additionalBeforeTime;
                        // A negative effective before-wait is clamped to zero. For example, a
                        // before-wait of -0.2 with an extra 0.1 sums to -0.1, so the extra becomes
                        // 0.2 and the total is 0. A before-wait of 0.3 with an extra of -0.1 keeps
                        // the -0.1.
                        if (tempBeforeWatingTime >= 0)
                        {
                            //不需要延迟
                            mAnimTreeIns.mCurrentState.AdditionalBeforeWatingTime = additionalBeforeTime;
                        }
                        else
                        {
                            mAnimTreeIns.mCurrentState.AdditionalBeforeWatingTime = -mAnimTreeIns.mCurrentState.mfBeforeWaitTime;
                        }

                        // Start runs after the wait times are set, and it resets the new state's
                        // timer.
                        mAnimTreeIns.mCurrentState.Start(strOutput);

                        // 前等待不为0
                        if (status.m_fBeforeWaitTime + mAnimTreeIns.mCurrentState.AdditionalBeforeWatingTime > 0)
                        {
                            // With a positive effective before-wait, the clip is frozen at speed
                            // 0. Update restores speed 1 once the timer reaches the wait.
                            mAnimTreeIns.mCurrentState.mWaitStatus = AnimationWaitStatus.WaitBefore;
                            if (null != mAnimTreeIns.mCurrentState.m_SpriteAnimationState)
                            {
                                mAnimTreeIns.mCurrentState.m_SpriteAnimationState.speed = 0;
                            }
                        }
                        else
                        {
                            // Start does not reset mWaitStatus, so speed is restored only for an
                            // instance left in WaitBefore by an earlier run. The tree's callback
                            // then fires immediately.
                            if (null != mAnimTreeIns.mCurrentState.m_SpriteAnimationState
                                && mAnimTreeIns.mCurrentState.mWaitStatus == AnimationWaitStatus.WaitBefore)
                            {
                                mAnimTreeIns.mCurrentState.m_SpriteAnimationState.speed = 1;
                            }
                            mAnimTreeIns.mCurrentState.mWaitStatus = AnimationWaitStatus.WaitAnimation;
                            mAnimTreeIns.DoCallbackInBeforeWaitAnimTime();
                        }
                    }
                }
            }
            else
            {
                // 由事件决定
                if (tempConnect.m_ConnectNode != null)
                {
                    // Only connections that have a target are deferred. A later deferred message
                    // overwrites an earlier one, along with its trigger.
                    m_LateMessage = strMessage;
                    m_NextAnimationStart = animationStart;
                }
            }
        }
    }

    // 暂停
    public void Pause()
    {
        // Does nothing when no clip name is set.
        if (!string.IsNullOrEmpty(m_strCurrAnimation))
        {
            mAnimTreeIns.m_SpriteAnimation.Pause(m_strCurrAnimation);
        }
    }

    // 恢复
    public void UnPause()
    {
        // Resumes only a clip whose state reports it is paused.
        if (null != m_SpriteAnimationState && m_SpriteAnimationState.isPaused)
        {
            if (!string.IsNullOrEmpty(m_strCurrAnimation))
            {
                mAnimTreeIns.m_SpriteAnimation.Resume(m_strCurrAnimation);
            }
        }
    }

    /// <summary>
    /// Matches the file-name part of the path, such as "Run" from "Actors/Hero/Run", against clips
    /// already on the sprite animation. It loads from a bundle only when no match is found.
    /// </summary>
    public void ChangeClip()
    {
        if (!string.IsNullOrEmpty(m_CurrClipPath))
        {
            bool found = false;
            string filename = Path.GetFileName(m_CurrClipPath);
            foreach (EasyMotion2D.SpriteAnimationClip clip in EasyMotion2D.SpriteAnimationUtility.GetAnimationClips(mAnimTreeIns.m_SpriteAnimation))
            {
                if (clip.name.Equals(filename))
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                m_AnimationName = filename;
            }
            else
            {
                // An empty download path leaves m_AnimationName unchanged.
                string assetpath1 = BundleManager.GetDownLoadAssetPath(m_CurrClipPath);
                if (!string.IsNullOrEmpty(assetpath1))
                {
                    // 加载AnimationClip
                    EasyMotion2D.SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(assetpath1, string.Empty, true, typeof(UnityEngine.Object)) as EasyMotion2D.SpriteAnimationClip;
                    if (clip != null)
                    {
                        //根据依赖关系挂载引用片段
                        List<RefClip> refClips = Singleton<BundleDependencyManager>.Instance.AttachRefAnimationClip(assetpath1.Replace("/Resources/", "/"));
                        // Every key frame that refers to another clip has that reference replaced
                        // by the equipment-changed version. The delegate returns true for each
                        // component.
                        if (refClips.Count > 0)
                        {
                            SpriteAnimationClipUtility.EnumComponent(clip,
                            delegate(EasyMotion2D.SpriteAnimationComponent com)
                            {
                                EasyMotion2D.SpriteAnimationKeyFrame[] keyFrames = com.keyFrames;
                                for (int i = 0; i < keyFrames.Length; ++i)
                                {
                                    if (null != keyFrames[i].refClip)
                                    {
                                        EasyMotion2D.SpriteAnimationClip newclip = mAnimTreeIns.Equip.Change(keyFrames[i].refClip);
                                        keyFrames[i].SetClip(newclip);
                                    }
                                }
                                return true;
                            }
                            );
                        }

                        // The loaded clip is itself passed through Equip.Change. The returned
                        // clip's name is recorded, and that clip is added.
                        clip = mAnimTreeIns.Equip.Change(clip);
                        m_AnimationName = clip.name;
                        mAnimTreeIns.m_SpriteAnimation.AddClip(clip);
                    }
                    else
                    {
                        // On failure only an error is logged, and m_AnimationName keeps its
                        // previous value.
                        LKDebug.LogError("The animation clip called " + m_CurrClipPath + " could not be found!");
                    }
                }
            }
        }
    }

    // 创建新的效果
    private void CreateEffectClip(int index, string str)
    {
        // The effect id is read from the column named after the node plus the suffix. A null id
        // adds nothing.
        object nEffectId = CDataMgr.Actor.GetData(index, mNode.m_Name + str);
        if (null != nEffectId)
        {
            // 获取行
            WDBSheetLine crEffectLine = CDataMgr.Effects.GetData((int)nEffectId);
            if (null != crEffectLine)
            {
                EffectClip newEffectClip = new EffectClip();
                newEffectClip.m_fTime = crEffectLine.GetData<float>(WDB_Effects.Time);
                // A render mode of 0 maps to Default; any other value maps to Accurate.
                newEffectClip.m_RenderMode = (crEffectLine.GetData<int>(WDB_Effects.RenderMode) == 0) ? (EasyMotion2D.SpriteRenderMode.Default) : (EasyMotion2D.SpriteRenderMode.Accurate);
                newEffectClip.m_strBone = (string)crEffectLine.GetData(WDB_Effects.Colligation);
                newEffectClip.EffectId = (int)nEffectId;
                newEffectClip.m_strName = crEffectLine.GetData<string>(WDB_Effects.Name);
                newEffectClip.m_fOffsetX = crEffectLine.GetData<float>(WDB_Effects.X_Dis);
                newEffectClip.m_fOffsetY = crEffectLine.GetData<float>(WDB_Effects.Y_Dis);
                newEffectClip.ChangeColor = crEffectLine.GetData<string>(WDB_Effects.ChangeColor);
                newEffectClip.Zoom = crEffectLine.GetData<float>(WDB_Effects.Zoom);

                // Clips are appended in call order, which is the order Start plays them.
                m_EffectClips.Add(newEffectClip);

                // When a scene controller exists, the effect is fetched by id ahead of use.
                if (null != SceneControl.mSelf)
                {
                    // 只读取贴图
                    SceneControl.mSelf.GetCEffect(newEffectClip.EffectId);
                }
            }
        }
    }

    // 更新动作
    public void Update()
    {
        AnimationStatus node = mNode as AnimationStatus;
        // The timer measures from Start, and the phase thresholds add up. For example, a
        // before-wait of 0.2, Length 1.0, end wait 0.3 and extra 0 give WaitBefore until 0.2,
        // WaitAnimation until 1.2, and WaitAfter until 1.5.
        m_fCurrentTime += Time.smoothDeltaTime;
        switch (mWaitStatus)
        {
            case AnimationWaitStatus.WaitBefore:
                {
                    if (m_fCurrentTime >= mfBeforeWaitTime + AdditionalBeforeWatingTime)
                    {
                        mWaitStatus = AnimationWaitStatus.WaitAnimation;
                        if (null != m_SpriteAnimationState)
                        {
                            m_SpriteAnimationState.speed = 1;
                        }
                        mAnimTreeIns.DoCallbackInBeforeWaitAnimTime();
                    }
                    break;
                }
            case AnimationWaitStatus.WaitAnimation:
                {
                    if (m_fCurrentTime >= m_fLength + mfBeforeWaitTime + AdditionalBeforeWatingTime)
                    {
                        mWaitStatus = AnimationWaitStatus.WaitAfter;

                        // 延时为0
                        if (0 == mfEndWaitTime && null == m_LateMessage)
                        {
                            // With no end wait and no deferred message, control falls into
                            // WaitAfter in the same frame. Its threshold is already met, so
                            // looping or ending happens without a frame's gap.
                            goto case AnimationWaitStatus.WaitAfter;
                        }

                        // 有后继
                        if (null != m_LateMessage)
                        {
                            // The deferred trigger moves to the tree so the target's Start fires
                            // it. The return skips the fade below after the switch.
                            mAnimTreeIns.m_AnimationStart = m_NextAnimationStart;
                            m_NextAnimationStart = null;

                            ChangeState(m_LateMessage, true, null, 0);
                            return;
                        }
                    }
                }
                break;
            case AnimationWaitStatus.WaitAfter:
                {
                    if (m_fCurrentTime >= m_fLength + mfBeforeWaitTime + mfEndWaitTime + AdditionalBeforeWatingTime)
                    {
                        // 循环
                        if (node.m_bLoop)
                        {
                            // A replay happens only when the clip's wrap mode is not Loop; it
                            // resets the timer while the state stays in WaitAfter. With a Loop
                            // wrap mode or no clip, nothing is done here.
                            if (null != m_SpriteAnimationState
                                && m_SpriteAnimationState.wrapMode != WrapMode.Loop)
                            {
                                mAnimTreeIns.m_SpriteAnimation.Play(m_strCurrAnimation);
                                // 强制Update来保证拿到的动作准确
                                mAnimTreeIns.m_SpriteAnimation.Update();
                                m_fCurrentTime = 0;
                            }
                        }
                        else // 结束动画
                        {
                            if (null != mAnimTreeIns.m_AnimationEnd)
                            {
                                // Cleared before the call, so the end trigger fires only once,
                                // even though this branch runs every frame after the total.
                                AnimationTrigger endTrigger = mAnimTreeIns.m_AnimationEnd;
                                mAnimTreeIns.m_AnimationEnd = null;
                                endTrigger();
                            }
                        }
                    }
                }
                break;
        }

        // The fade spans the whole time, waits included, and stops once the timer reaches the
        // total.
        float fTotalTime = m_fLength + mfBeforeWaitTime + mfEndWaitTime + AdditionalBeforeWatingTime;
        if (m_fCurrentTime < fTotalTime)
        {
            // 对角色进行渐变
            if (mAnimTreeIns != null && mAnimTreeIns.SetColored)
            {

            }
            else
            {
                // Each channel becomes fade + k*(1-fade): k of 1 gives white and k of 0 gives the
                // fade color.
                switch (m_eFadeColorMode)
                {
                    case FadeColorMode.E_FCM_Out:
                        // 1 -> FadeColor
                        float fscope = (1.0f - m_fCurrentTime / fTotalTime);

                        // For example, with a total of 2 and a timer of 0.5, k is 0.75, and a fade
                        // alpha of 0.2 gives 0.2+0.75*0.8=0.8.
                        if (m_FadeColor.a <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.a = m_FadeColor.a + fscope * (1 - m_FadeColor.a);
                        if (m_FadeColor.r <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.r = m_FadeColor.r + fscope * (1 - m_FadeColor.r);
                        if (m_FadeColor.g <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.g = m_FadeColor.g + fscope * (1 - m_FadeColor.g);
                        if (m_FadeColor.b <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.b = m_FadeColor.b + fscope * (1 - m_FadeColor.b);
                        break;

                    case FadeColorMode.E_FCM_In:
                        // FadeColor -> 1
                        float fscp = m_fCurrentTime / fTotalTime;
                        // Here k rises from 0. For example, a timer of 1.5 out of 2 gives 0.75.
                        if (m_FadeColor.a <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.a = m_FadeColor.a + fscp * (1 - m_FadeColor.a);
                        if (m_FadeColor.r <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.r = m_FadeColor.r + fscp * (1 - m_FadeColor.r);
                        if (m_FadeColor.g <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.g = m_FadeColor.g + fscp * (1 - m_FadeColor.g);
                        if (m_FadeColor.b <= 1.0f)
                            mAnimTreeIns.m_SpriteRenderer.color.b = m_FadeColor.b + fscp * (1 - m_FadeColor.b);
                        break;

                    case FadeColorMode.E_FCM_Pingpong:
                        // 1 -> FadeColor -> 1
                        {
                            float fpscope = 0;
                            float fHalfTime = 0;

                            // k falls from 1 to 0 over the first half, then rises again. For
                            // example, with a total of 2 and a timer of 1.5, k is 1.5/1-1=0.5.
                            fHalfTime = fTotalTime * 0.5f;
                            if (m_fCurrentTime < fHalfTime)
                            {
                                fpscope = (1.0f - m_fCurrentTime / fHalfTime);
                            }
                            else
                            {
                                fpscope = (m_fCurrentTime / fHalfTime - 1.0f);
                            }

                            if (m_FadeColor.a <= 1.0f)
                                mAnimTreeIns.m_SpriteRenderer.color.a = m_FadeColor.a + fpscope * (1 - m_FadeColor.a);
                            if (m_FadeColor.r <= 1.0f)
                                mAnimTreeIns.m_SpriteRenderer.color.r = m_FadeColor.r + fpscope * (1 - m_FadeColor.r);
                            if (m_FadeColor.g <= 1.0f)
                                mAnimTreeIns.m_SpriteRenderer.color.g = m_FadeColor.g + fpscope * (1 - m_FadeColor.g);
                            if (m_FadeColor.b <= 1.0f)
                                mAnimTreeIns.m_SpriteRenderer.color.b = m_FadeColor.b + fpscope * (1 - m_FadeColor.b);
                        }
                        break;
                }
            }
        }
    }
}
