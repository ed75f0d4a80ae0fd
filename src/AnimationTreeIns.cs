/*
 * Runs one character's animation state machine and the pool of sprite effects drawn over it. The
 * constructor creates status instances from an AnimationTree, and Start must then be called to
 * find the renderer, transform and helper components, initialise the chosen statuses and start the
 * first as current. ChangeState, Pause and the per-frame Update drive the current status.
 * PlayEffect takes a node from the reuse pool m_Effects, sets it up from a clip and may bind it to
 * a bone through AttachManager; Update hides the node once its length has run out. Scale and
 * m_EffectZooms together keep each effect's scaleFactor equal to the overall scale times its clip
 * zoom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class AnimationTreeIns
{
    public delegate void VoidHandler();

    /// <summary>
    /// DestoryAll resets this to null.
    /// </summary>
    public VoidHandler CallbackInChangeAnim = null;

    /// <summary>
    /// 动作开始播放的时候的回调方法。
    /// </summary>
    public VoidHandler CallBackAfterChangeAnim = null;

    /// <summary>
    /// A one-shot handler stored by a successful ChangeState; DoCallbackInBeforeWaitAnimTime runs
    /// it and then clears it.
    /// </summary>
    private VoidHandler mCallbackInBeforeWaitAnimTime = null;

    protected AnimationTree mTree = null;

    /// <summary>
    /// The start and end triggers from the last accepted ChangeState, kept so that ChangeEquip can
    /// replay the same transition.
    /// </summary>
    public AnimationTrigger m_AnimationStart = null;

    public AnimationTrigger m_AnimationEnd = null;

    /// <summary>
    /// Null before Start and after ForceEnd; in that case ChangeState returns false and Update does
    /// nothing.
    /// </summary>
    public AnimationStatusIns mCurrentState = null;

    public SpriteAnimation m_SpriteAnimation = null;

	public EasyMotion2D.SpriteRenderer m_SpriteRenderer = null;

    public Transform m_SpriteTrans = null;

    public KeepColorRealTime KeepColorRealTimeComp = null;

    public bool SetColored = false;

    public float Length
    {
        get { return mCurrentState.Length; }
    }

    private AttachManager m_AttachMgr = null;

    private Equip m_Equip = new Equip();

	/// <summary>
	/// Static, so all instances share it; Start loads it from Resources once, and PlayEffect reads
	/// its render modes.
	/// </summary>
	private static RenderModeAsset m_RenderMode = null;

    /// <summary>
    /// A pool of effect nodes: a node whose Working is false can be reused by GetEffectNode, and
    /// entries are only removed in DestoryAll.
    /// </summary>
    private List<EffectNode> m_Effects = new List<EffectNode>();

    /// <summary>
    /// The clip zoom that PlayEffect recorded for each node, so the Scale setter can recompute it;
    /// for example, scale 2 with zoom 0.5 gives scaleFactor 1.0, and a node with no entry uses zoom
    /// 1.0.
    /// </summary>
    private Dictionary<EffectNode, float> m_EffectZooms = new Dictionary<EffectNode, float>();

    public Equip Equip
    {
        get
        {
            return m_Equip;
        }
    }

    private float m_fScaleZoom = 1.0f;

    public float Scale
    {
        get
        {
            return m_fScaleZoom;
        }

        set
        {
            m_fScaleZoom = value;
            // Nodes that are hidden have CEffect null, so only effects still attached are
            // rescaled.
            for (int i = 0; i < m_Effects.Count; i++)
            {
                EffectNode node = m_Effects[i];
                if (node != null)
                {
                    if (node.CEffect != null)
                    {
                        float zoom;
                        if (!m_EffectZooms.TryGetValue(node, out zoom))
                            zoom = 1.0f;
                        node.renderer.scaleFactor = m_fScaleZoom * zoom;
                    }
                }
            }
        }
    }

    public List<AnimationStatusIns> AnimStatusInsList = new List<AnimationStatusIns>();

    /// <summary>
    /// When the client's NeedConditionalAnimStateUse flag is set, nodes marked NeedConditionalUsed
    /// are skipped, so this list can be shorter than the tree's node list; the cast to
    /// AnimationStatus is only evaluated when that flag is true.
    /// </summary>
    public AnimationTreeIns(AnimationTree tree)
    {
        mTree = tree;
        for (int i = 0; i < tree.m_AnimationNodes.Count; i++)
        {
            if (Singleton<Client>.Instance.NeedConditionalAnimStateUse && (tree.m_AnimationNodes[i] as AnimationStatus).NeedConditionalUsed)
                continue;

            AnimStatusInsList.Add(tree.m_AnimationNodes[i].InstanceNode());
        }
    }

    public float ObjectHeight { get; set; }

    /// <summary>
    /// A linear search by node reference; returns null for a null node or when nothing matches.
    /// </summary>
    public AnimationStatusIns GetAnimInsByAnimNode(AnimationNode node)
    {
        if (AnimStatusInsList != null && node != null)
        {
            for (int i = 0; i < AnimStatusInsList.Count; i++)
            {
                AnimationStatusIns ain = AnimStatusInsList[i];
                if (ain != null && ain.mNode == node)
                    return ain;
            }
        }

        return null;
    }

    public void StopEffect(EffectNode node)
    {
        SetEffectNodeVisible(node, false);

        if (!string.IsNullOrEmpty(node.BindAnimCompName))
        {
            UnBindObject(node);
        }
    }

    /// <summary>
    /// Hiding also detaches the node by nulling CEffect, animation and renderer, so loops that test
    /// CEffect skip it and GetEffectNode can reuse it; showing does nothing if no effect is
    /// attached.
    /// </summary>
    private void SetEffectNodeVisible(EffectNode node, bool vis)
    {
        if (node != null)
        {
            if (!vis)
            {
                if (node.CEffect != null)
                {
                    node.CEffect.Stop(true);
                    node.CEffect.Visible = false;
                    node.Working = false;
                }

                if (node.animation != null)
                {
                    node.animation.StopAll();
                }

                node.animation = null;
                node.renderer = null;
                node.CEffect = null;
            }
            else
            {
                if (node.CEffect != null)
                {
                    node.CEffect.gameObject.SetActive(true);
                    node.CEffect.Visible = true;
                    node.Working = true;
                }
            }
        }
    }

    public EffectNode PlayEffect(EffectClip clip)
    {
        EffectNode node = GetEffectNode(clip.EffectId);
        if (node == null)
            return null;

        node.strAnimationName = clip.m_strName;
        // Both the effect's renderer and its animation are put in manual update mode.
        node.renderer.updateMode = SpriteRendererUpdateMode.Manually;
        node.animation.updateMode = SpriteRendererUpdateMode.Manually;

        node.renderer.localScale = m_SpriteRenderer.localScale;
        // Depth comes from the effect id together with the body renderer's current depth.
        node.renderer.depth = EffectDepthTypeDefine.GetDepthWithEffectId(clip.EffectId, m_SpriteRenderer.depth);
        node.EffectId = clip.EffectId;

        node.CEffect.transform.position = m_SpriteTrans.position;
        node.BindAnimCompName = clip.m_strBone;
        node.fOffsetX = clip.m_fOffsetX;
        node.fOffsetY = clip.m_fOffsetY;
        node.renderer.scaleFactor = m_fScaleZoom * clip.Zoom;
        m_EffectZooms[node] = clip.Zoom;
        // Render modes other than AlphaBlend and Additive leave the renderer's mode unchanged.
        switch (clip.m_RenderMode)
        {
            case EasyMotion2D.SpriteRenderMode.AlphaBlend:
                {
                    node.renderer.renderMode = m_RenderMode.m_AlphaBlend;
                }
                break;
            case EasyMotion2D.SpriteRenderMode.Additive:
                {
                    node.renderer.renderMode = m_RenderMode.m_Additive;
                }
                break;
        }


        // Effects not bound to a bone take the object's height; effects bound to a bone get height
        // 0.
        if (string.IsNullOrEmpty(node.BindAnimCompName))
        {
            node.CEffect.EffectHeight = ObjectHeight;
        }
        else
        {
            node.CEffect.EffectHeight = 0;
        }

        node.animation.Play(node.strAnimationName);
        // The animation is in manual mode, so calling Update right after Play applies the first
        // frame at once.
        node.animation.Update();

        // 绑定特效到骨骼上。
        if (!string.IsNullOrEmpty(clip.m_strBone))
        {
            BindObject(node);
        }

        SetEffectNodeVisible(node, true);

        // A clip time of about zero means the full animation length is used, so m_fTime 0 with a
        // 1.2 s animation gives 1.2, while m_fTime 0.5 gives 0.5; a length of -1 never expires in
        // Update.
        node.fLength = Mathf.Approximately(clip.m_fTime, 0) ? node.animation[node.strAnimationName].length : clip.m_fTime;
        node.fCurrentTime = 0;

        return node;
    }

    /// <summary>
    /// Reuses the first idle node for which SceneControl provides an effect, and creates a new node
    /// if none is found; it can return null when no effect is available. Hiding the node first
    /// clears any references left on it.
    /// </summary>
    public EffectNode GetEffectNode(int effectId)
    {
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.Working == false)
            {
                EffectControl effect = SceneControl.mSelf.GetCEffect(effectId, false);
                if (effect != null)
                {
                    SetEffectNodeVisible(node, false);
                    node.CEffect = effect;
                    node.animation = effect.SpriteAnimation;
                    node.renderer = effect.SpriteRender;
                    return node;
                }
            }
        }

        return CreateEffectNode(effectId);
    }

    /// <summary>
    /// Finds or adds the AttachManager on the body's GameObject; m_BindRenderer is set only when
    /// the component is added here.
    /// </summary>
    private void BindObject(EffectNode node)
    {
        if (m_AttachMgr == null)
        {
            m_AttachMgr = m_SpriteAnimation.gameObject.GetComponent<AttachManager>();
            if (m_AttachMgr == null)
            {
                m_AttachMgr = m_SpriteAnimation.gameObject.AddComponent<AttachManager>();
                m_AttachMgr.m_BindRenderer = m_SpriteRenderer;
            }
        }

        m_AttachMgr.AddEffectNode(node);
    }

    private void UnBindObject(EffectNode node)
    {
        // Relies on m_AttachMgr having been set by Start or by BindObject.
        m_AttachMgr.RemoveEffectNode(node);
    }

    /// <summary>
    /// The node joins the pool only if an effect was obtained. Calling SetEffectNodeVisible on the
    /// new node only nulls its empty fields, and the animation is set up to be non-smooth, not to
    /// play automatically, and to update manually.
    /// </summary>
    public EffectNode CreateEffectNode(int effectId)
    {
        EffectNode node = new EffectNode();
        EffectControl effect = SceneControl.mSelf.GetCEffect(effectId, false);
        if (effect != null)
        {
            SetEffectNodeVisible(node, false);
            node.CEffect = effect;
            node.animation = effect.SpriteAnimation;
            node.renderer = effect.SpriteRender;

            node.animation.smoothAnimation = false;
            node.animation.playAutomatically = false;
            node.animation.updateMode = SpriteRendererUpdateMode.Manually;

            m_Effects.Add(node);

            return node;
        }

        return null;
    }

    private float mPauseTime = 0;

    /// <summary>
    /// fTime is a duration in seconds that Update counts down. With a value of zero or less,
    /// neither Update nor ChangeState calls UnPause for it. Only nodes that have an attached effect
    /// and an animation name are paused.
    /// </summary>
    public void Pause(float fTime)
    {
        mPauseTime = fTime;
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.CEffect != null && string.IsNullOrEmpty(node.strAnimationName) == false)
            {
                node.animation.Pause(node.strAnimationName);
            }
        }

        mCurrentState.Pause();
    }
    
    private void UnPause()
    {
        mPauseTime = 0;
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.CEffect != null && string.IsNullOrEmpty(node.strAnimationName) == false)
            {
                node.animation.Resume(node.strAnimationName);
            }
        }

        mCurrentState.UnPause();
    }

    /// <summary>
    /// The last message ChangeState accepted; ChangeEquip replays it.
    /// </summary>
    private string m_sCurrInput = null;
    /// <summary>
    /// 当骨骼信息发生变化的时候需要调用该方法。
    /// </summary>
    public void ChangeEquip()
    {
        // Clears the sprite animation, has every status rebuild its clip, then replays the last
        // transition with no extra time and no callback.
        m_SpriteAnimation.Clear();
        foreach (AnimationStatusIns ains in AnimStatusInsList)
        {
            ains.ChangeClip();
        }

        ChangeState(m_sCurrInput, m_AnimationStart, m_AnimationEnd, 0, null);
    }

    /// <summary>
    /// Returns false when there is no current status or it does not contain the message. Any
    /// pending pause ends first, even if the message is then rejected. On success the handler
    /// replaces any earlier one, even with null. The start trigger is stored before the inner call
    /// and the end trigger after it.
    /// </summary>
    public bool ChangeState(string strMessage, 
                            AnimationTrigger animationStart, 
                            AnimationTrigger animationEnd, 
                            float additionalBeforeTime = 0, 
                            VoidHandler InBeforeWaitAnimTimeHandler = null)
    {
        if (mCurrentState == null)
            return false;

        if (mPauseTime > 0.0f)
        {
            UnPause();
        }

        if (mCurrentState.Contain(strMessage))
        {
            mCallbackInBeforeWaitAnimTime = InBeforeWaitAnimTimeHandler;

            m_sCurrInput = strMessage;
            m_AnimationStart = animationStart;
            mCurrentState.ChangeState(strMessage, false, animationStart, additionalBeforeTime);
            m_AnimationEnd = animationEnd;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 每桢执行的方法。
    /// </summary>
    public void Update()
    {
        if (mCurrentState == null)
            return;

        // Example: after Pause(0.5) with 0.2 s frames the timer reads 0.3, then 0.1, then -0.1,
        // and on that third frame it unpauses and goes on. While the timer is still positive, the
        // early return stops both the status and the effect timers.
        if (mPauseTime > 0.0f)
        {
            mPauseTime -= Time.smoothDeltaTime;
            if (mPauseTime <= 0.0f)
            {
                UnPause();
            }
            else
            {
                return;
            }
        }
        
        mCurrentState.Update();

        // Only visible nodes with an attached effect advance. When their time passes fLength they
        // are unbound and hidden, which returns them to the pool.
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.CEffect != null && node.renderer.visible == true)
            {
                node.fCurrentTime += Time.smoothDeltaTime;
                if (Mathf.Approximately(-1, node.fLength) == false)
                {
                    if (node.fCurrentTime > node.fLength)
                    {
                        if (!string.IsNullOrEmpty(node.BindAnimCompName))
                        {
                            UnBindObject(node);
                        }

                        SetEffectNodeVisible(node, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 装备
    /// </summary>
    public void SetDefaultEquip(string strBody, string strWeapon)
    {
        m_Equip.SetDefault(strBody, strWeapon);
    }

    /// <summary>
    /// 设置装备
    /// </summary>
    public void SetEquip(string strBody, string strWeapon)
    {
        m_Equip.SetEquip(strBody, strWeapon);
    }

    /// <summary>
    /// Uses string equality; a null array gives false.
    /// </summary>
    public bool StrsContains(string[] values, string value)
    {
        if (values != null)
        {
            foreach (string str in values)
            {
                if (str == value)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// m_SpriteAnimation must be assigned before this call. With nodeNames null or empty every
    /// status is initialised; otherwise only those whose node name is listed. The first one
    /// initialised becomes current if none is set, and at least one must qualify for the final
    /// Start call.
    /// </summary>
    public void Start(int index, bool isBlackClip, params string[] nodeNames)
    {
		if (m_RenderMode == null)
		{
            m_RenderMode = Resources.Load("RenderModeSetting/RenderMode") as RenderModeAsset;
		}

        m_SpriteRenderer = m_SpriteAnimation.gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
        m_SpriteTrans = m_SpriteAnimation.gameObject.transform;

        m_SpriteAnimation.Clear();
        m_AttachMgr = m_SpriteAnimation.gameObject.GetComponent<AttachManager>();

        KeepColorRealTimeComp = m_SpriteAnimation.gameObject.GetComponent<KeepColorRealTime>();
        if (KeepColorRealTimeComp == null)
        {
            KeepColorRealTimeComp = m_SpriteAnimation.gameObject.AddComponent<KeepColorRealTime>();
        }

        // The KeepColorRealTime component is found or added, then left disabled.
        KeepColorRealTimeComp.enabled = false;

        foreach (AnimationStatusIns ains in AnimStatusInsList)
        {
            if (nodeNames == null || nodeNames.Length <= 0 || StrsContains(nodeNames, ains.mNode.m_Name))
            {
                ains.Init(this, index, true);
                if (mCurrentState == null)
                    mCurrentState = ains;
            }       
        }

        mCurrentState.Start(null);
    }

    public void ForceEnd()
    {
        mCurrentState = null;
    }

    /// <summary>
    /// Changes only the current status's own effect nodes, not the pooled m_Effects, setting their
    /// localScale to vdir and turning smoothing on.
    /// </summary>
    public void SetEffectDir(Vector2 vdir)
    {
        if (mCurrentState != null)
        {
            for (int i = 0; i < mCurrentState.m_EffectNodes.Count; i++)
            {
                EffectNode node = mCurrentState.m_EffectNodes[i];
                if (node != null)
                {
                    if (node.CEffect != null)
                    {
                        node.renderer.localScale = vdir;
                        node.animation.smoothAnimation = true;
                    }
                }
            }
        }
    }

    //销毁方法。一定要手动调用。
    public void DestoryAll()
    {
        // Visible effects are unbound and hidden first. Then both kinds of update handler are
        // cleared, the AttachManager is destroyed and the pool is emptied; mCurrentState is kept.
        ForceStopAllEffects();

        m_SpriteAnimation.ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType.Before);
        m_SpriteAnimation.ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType.BeforeWithAnimationUpdated);
        CallbackInChangeAnim = null;
        UnityEngine.Object.Destroy(m_AttachMgr);

        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            node.CEffect = null;
            node.animation = null;
            node.renderer = null;
            node = null;

            m_Effects[i] = null;
        }

        m_Effects.Clear();
        m_EffectZooms.Clear();
    }

    /// <summary>
    /// 设置alpha值。透明度值。
    /// </summary>
    public void SetAlpha(float value)
    {
        m_SpriteRenderer.color.a = value;
    }

    /// <summary>
    /// 设置模式。
    /// </summary>
    public void SetRenderMode(EasyMotion2D.SpriteRenderModeSetting mode)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.renderMode = mode;
        }
    }

    /// <summary>
    /// Hides every pooled node without unbinding it, unlike StopEffect and ForceStopAllEffects.
    /// </summary>
    public void RemoveEffect()
    {
        foreach (EffectNode node in m_Effects)
        {
            SetEffectNodeVisible(node, false);
        }
    }

    //获取对应动作的下节点
    public AnimationStatusIns GetAnimStatusIns(string animationName)
    {
        AnimationStatusIns ins = null;
        for (int i = 0; i < AnimStatusInsList.Count; i++)
        {
            if (animationName.Equals(AnimStatusInsList[i].mNode.m_Name))
            {
                ins = AnimStatusInsList[i];
                break;
            }
        }

        return ins;
    }

    //回调
    public void DoCallbackInBeforeWaitAnimTime()
    {
        if (mCallbackInBeforeWaitAnimTime != null)
        {
            mCallbackInBeforeWaitAnimTime();
            mCallbackInBeforeWaitAnimTime = null;
        }
    }

    /// <summary>
    /// Only nodes that are visible and still attached are unbound and hidden.
    /// </summary>
    public void ForceStopAllEffects()
    {
        for (int i = 0; i < m_Effects.Count; i++)
        {
            EffectNode node = m_Effects[i];
            if (node != null && node.CEffect != null && node.renderer.visible == true)
            {
                if (!string.IsNullOrEmpty(node.BindAnimCompName))
                {
                    UnBindObject(node);
                }

                SetEffectNodeVisible(node, false);
            }
        }
    }
}
