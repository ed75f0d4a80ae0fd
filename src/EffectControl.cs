/*
 * Plays one sprite-animation effect at a time on its own object. An effect id is resolved to a
 * ModelEffect from the scene's battle cache, and its clip is loaded from a bundle on first use.
 * The effect is then positioned, faced, given its render mode and depth, and played. Update adds
 * smoothed frame time and calls Stop once the configured time or the clip length is reached. Stop
 * calls the optional end handler with the effect id, hides and deactivates the object, and may
 * unload clips. Animation events trigger sounds, scene display and camera shake, and a Move
 * handler applies EffectHeight and EffectRotation to the clip's root height transform.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;
using System;

public class EffectControl : ControlActionBase
{
    public delegate void DHandler( int effectId );

    /// <summary>
    /// UpdateCurEffectModel fetches a new model only when the requested id differs from this cached
    /// one.
    /// </summary>
    private ModelEffect mCurrModel;
    private float m_fCurrentTime;
    /// <summary>
    /// Play duration in seconds; a value of zero or less is replaced by the clip length.
    /// </summary>
    private float m_fTime;
    private DHandler m_dEndHandler;
    /// <summary>
    /// Names of clips already added to the animation, so each name is loaded once until the list is
    /// cleared.
    /// </summary>
    private List<string> m_sClipNames = new List<string>();
    /// <summary>
    /// Set on each play; when true, Stop clears all loaded clips.
    /// </summary>
    private bool mIsAutoUnloadRes;
    public float EffectHeight { set; get;}

    //===to fix shake issue===
    private SpriteTransform mEffectRootHeightRotationTrans;
    public float EffectRotation { set; get; }
    //========================

    public ModelEffect CurrentEffectModel { get { return mCurrModel; } }

    /// <summary>
    /// Found through the object named Camera2D; if it is missing, the shake is skipped.
    /// </summary>
    private ScreenShake mScreenShake;

    // Use this for initialization
    void Awake () 
    {
        Start();
        m_sAnimation = GetComponent<SpriteAnimation>();
        m_sRender = GetComponent<SpriteRenderer>();
        mScreenShake = GameObject.Find("Camera2D").GetComponent<ScreenShake>();
        // The height and rotation handler is registered only here, and DestoryAll removes it.
        m_sAnimation.AddComponentUpdateHandler(SpriteAnimationComponentUpdateType.Move, UpdateEffectHeightHandler);
        m_fCurrentTime = 0;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_bWorking)
        {
            // For example, m_fTime 1.5 with about 0.5 seconds per frame stops on the third frame.
            m_fCurrentTime += Time.smoothDeltaTime;
            if (m_fCurrentTime >= m_fTime)
            {
                m_sAnimation.Stop();
                Stop();
            }
        }
	}

    void SetDir( int dir )
    {
        // A dir of zero counts as left.
        if( dir > 0 )
        {
            m_sRender.localScale = ActionControl.m_v2Right;
        }
        else
        {
            m_sRender.localScale = ActionControl.m_v2Left;
        }
    }

    /**
     *	Start play effect
     *	@effectId Effect id
     *	@dir 1 is right, -1 is left
     *	@x Position x 
     *	@y Position y
     *	@endHandler function which is called once play over
     */
    public bool PlayEffect( int effectId, int dir, float x, float y, int originDepth, DHandler endHandler = null, bool autoUnloadRes = false )
    {
        m_sSceneControl = SceneControl.mSelf;
        // Uses the model's configured Time; the overload below takes the duration from the caller
        // instead.
        UpdateCurEffectModel(effectId);
        if (mCurrModel != null)
        {
            UpdateDepthWithCurrent(originDepth);
            m_dEndHandler = endHandler;
            return PlayEffect( mCurrModel.Name, mCurrModel.Time, mCurrModel.RenderMode, dir, x, y, autoUnloadRes );
        }
        return false;
    }

    /// <summary>
    /// Same as the overload above, except the caller's time replaces the model's; zero or less
    /// still falls back to the clip length.
    /// </summary>
    public bool PlayEffect(int effectId, int dir, float x, float y, int originDepth, float time, DHandler endHandler = null, bool autoUnloadRes = false)
    {
        m_sSceneControl = SceneControl.mSelf;
        UpdateCurEffectModel(effectId);
        if (mCurrModel != null)
        {
            UpdateDepthWithCurrent(originDepth);
            m_dEndHandler = endHandler;
            return PlayEffect(mCurrModel.Name, time, mCurrModel.RenderMode, dir, x, y, autoUnloadRes);
        }
        return false;
    }

    bool PlayEffect( string name, float time, int renderMode, int dir, float x, float y, bool autoUnloadRes = false )
    {
        bool isReady = true;
        // An empty name skips loading and playback, but the object is still positioned, faced and
        // shown.
        if (!m_sClipNames.Contains(name) && !string.IsNullOrEmpty(name))
        {
            isReady = LoadAsset(name);
        }

        if (isReady)
        {
            Vector3 p = transform.position;
            p.x = x;
            p.y = y;
            transform.position = p;
            if (m_sAnimation != null)
            {
                m_sAnimation.applyRootColorToSpriteRenderer = true;
                m_sRender.scaleFactor = mCurrModel.Zoom;
                // Any other render mode leaves the renderer's current mode unchanged.
                switch (renderMode)
                {
                    case (int)EasyMotion2D.SpriteRenderMode.Additive:
                        m_sRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                        break;
                    case (int)EasyMotion2D.SpriteRenderMode.AlphaBlend:
                        m_sRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                        break;
                }
                m_sAnimation.StopAll();
                m_fCurrentTime = 0;
                // If we got the non-0 time, use it. Otherwise use the animation time instead.
                m_fTime = time;

                //---to fix the shake issue---
                RegEffectUpdateHandler();
                //----------------------------
                if (!string.IsNullOrEmpty(name))
                {
                    m_sAnimation.Play(name);
                    //一个技能特效调用了很久之后，突然没有了，所以做此修改
                    m_sAnimation.Update();
                    if (m_fTime <= 0)
                    {
                        // The length is read after Play so that the clip exists. For example, time
                        // 0 with a 2-second clip gives m_fTime 2.
                        m_fTime = m_sAnimation[name].length;
                    }
                }
                SetDir(dir);
                m_bWorking = true;
                gameObject.SetActive(true);
                Visible = true;

                mIsAutoUnloadRes = autoUnloadRes;
                return true;
            }
        }
        return false;
    }

    public bool LoadAsset( string asset )
    {
        if (!string.IsNullOrEmpty(asset))
        {
            string url = BundleManager.GetDownLoadAssetPath(asset);
            var clip = Client.Instance.BundleManager.LoadBundleResource(url, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
            if (clip != null)
            {
                m_sAnimation.AddClip(clip, asset);
                m_sClipNames.Add(asset);
                return true;
            }
            else
            {
                LKDebug.LogError("Can not find the effect named " + asset + " !");
            }
        }
        return false;
    }

    public bool LoadAsset(int id)
    {
        m_sSceneControl = SceneControl.mSelf;
        ModelEffect mer = m_sSceneControl.BattleCacheContainer.GetModelEffect(id);
        if (mer != null)
        {
            return LoadAsset(mer.Name);
        }
        LKDebug.LogError("Can not find the effect which id is " + id + " !");
        return false;
    }

    /// <summary>
    /// The handler is cleared after one call, so a later Stop does not fire it again; passing false
    /// drops it without calling it.
    /// </summary>
    public void Stop(bool needCallEndHandler = true)
    {
        if (m_sAnimation != null)
        {
            m_sAnimation.Stop();
        }

        if (needCallEndHandler && m_dEndHandler != null)
        {
            m_dEndHandler(mCurrModel.Id);
        }
        m_dEndHandler = null;

        VisibleWithActiveSet = false;
        Working = false;

        if (mIsAutoUnloadRes)
        {
            if (m_sAnimation != null)
            {
                // The name list is cleared along with the animation, so the next play loads the
                // clip again.
                m_sAnimation.Clear();
                m_sClipNames.Clear();
                mIsAutoUnloadRes = false;
            }
        }

        //===fix the shake issue===
        EffectHeight = 0f;
        // Resetting both values keeps the next effect on this object from inheriting the previous
        // height and rotation.
        EffectRotation = 0f;
        //=========================
    }

    public void UpdateDepthWithCurrent(int depth)
    {
        if (m_sRender == null)
        {
            m_sRender = GetComponent<SpriteRenderer>();
        }
        if (mCurrModel != null)
        {
            // A depth of -1 keeps the renderer's current depth as the base that the model's depth
            // type adjusts.
            m_sRender.depth = EffectDepthTypeDefine.GetDepthWithTypeId(mCurrModel.DepthType, depth != -1 ? depth :  m_sRender.depth);
        }
    }

    #region Animation Event

    void AudioHandler(SpriteAnimationEvent evt)
    {
        // The string parameter takes precedence over the object reference as the sound to play.
        if (!String.IsNullOrEmpty(evt.stringParameter))
        {
            BackMusic.Instance.PlayShortSound(evt.stringParameter);
        }
        else if (evt.objectReferenceParameter != null)
        {
            BackMusic.Instance.PlayShortSound(evt.objectReferenceParameter as AudioClip);
        }
    }

    void ShowScene(SpriteAnimationEvent evt)
    {
        SceneControl.mSelf.ShowScene();
    }

    private void ScreenShakeHandler(SpriteAnimationEvent evt)
    {
        // The string parameter names a shake asset under CommonData/ScreenShake, and the float
        // scales the shake.
        ScreenShake_Impl("CommonData/ScreenShake/" + evt.stringParameter, evt.floatParameter);
    }

    private void ScreenShake_Impl(string name, float shakeScale)
    {
        if (mScreenShake != null)
        {
            mScreenShake.Load(name);
            mScreenShake.Apply(name, shakeScale);
            Singleton<PluginTool>.Instance.HitHard();
        }
    }
    #endregion
    public void RegEffectUpdateHandler()
    {
        // Clearing the cached transform makes the next Move update look it up again for the newly
        // played clip.
        mEffectRootHeightRotationTrans = null;
    }

    void UpdateEffectHeightHandler(SpriteAnimation anim)
    {
        if (mEffectRootHeightRotationTrans == null)
        {
            mEffectRootHeightRotationTrans = m_sRender.GetSpriteTransform(ActionControl.AnimRootHeightCompName);
        }
        mEffectRootHeightRotationTrans.position.y = EffectHeight;
        mEffectRootHeightRotationTrans.rotation = EffectRotation;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void DestoryAll()
    {
        // Removes the handler, the clips and the game object itself, so this component cannot be
        // used afterwards.
        for (int i = 0; i < m_sClipNames.Count; i++)
        {
            m_sClipNames[i] = null;
        }

        m_sClipNames.Clear();

        if (m_sAnimation != null)
        {
            m_sAnimation.ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType.Move);
            m_sAnimation.Clear();
            m_sAnimation = null;
        }
        UnityEngine.Object.DestroyImmediate(gameObject);
    }

    private void UpdateCurEffectModel(int effectId)
    {
        if (mCurrModel == null || mCurrModel.Id != effectId)
        {
            mCurrModel = m_sSceneControl.BattleCacheContainer.GetModelEffect(effectId);
        }
    }

    public bool ContainsEffect(string effectName)
    {
        // Reports whether a clip with this name has been loaded, not whether it is playing.
        return m_sClipNames.Contains(effectName);
    }
}
