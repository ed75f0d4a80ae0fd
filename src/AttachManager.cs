/*
 * Keeps attached effect nodes pinned to named sprite transforms of this object's renderer. A node
 * is positioned as soon as it is added, then again every frame until it is removed. Position uses
 * this object's renderer, but scale and depth come from m_BindRenderer, which must be assigned.
 */
using System.Collections.Generic;
using UnityEngine;


public class AttachManager : MonoBehaviour
{

    public EasyMotion2D.SpriteRenderer m_BindRenderer;
    private EasyMotion2D.SpriteRenderer spriteRenderer;

    private List<EffectNode> mAttachedEffectNodeList = new List<EffectNode>();

    void Awake()
    {
        // Update_Impl needs this, so AddEffectNode must not be called before Awake has run.
        spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
    }

    /// <summary>
    /// 添加特性节点
    /// </summary>
    /// <param name="node"></param>
    public void AddEffectNode(EffectNode node)
    {
        mAttachedEffectNodeList.Add(node);

        Update_Impl(node);
    }

    /// <summary>
    /// 移除特性节点
    /// </summary>
    /// <param name="node"></param>
    public void RemoveEffectNode(EffectNode node)
    {
        mAttachedEffectNodeList.Remove(node);
    }

    void Update()
    {
        for (int i = 0; i < mAttachedEffectNodeList.Count; i++)
        {
            Update_Impl(mAttachedEffectNodeList[i]);
        }
    }

    void Update_Impl(EffectNode node)
    {
        // If the name doesn't match a transform, the effect is left where it is for this frame.
        EasyMotion2D.SpriteTransform sourceBindTransform = spriteRenderer.GetSpriteTransform(node.BindAnimCompName);
        if (sourceBindTransform != null)
        {
            // 设置特效的位置
            Vector3 targetBindPosition = (Vector3)sourceBindTransform.position;
            // The offset is added before scaling, so a mirrored renderer mirrors it as well: bone
            // x 2, offset 1 and scale -1 give -3, while y is offset without scaling.
            targetBindPosition.x = (targetBindPosition.x + node.fOffsetX) * m_BindRenderer.localScale.x;
            targetBindPosition.y += node.fOffsetY;
            node.CEffect.gameObject.transform.position = transform.position + targetBindPosition;

            // 设置scale
            node.renderer.localScale = m_BindRenderer.localScale;

            // Set depth
            node.renderer.depth = EffectDepthTypeDefine.GetDepthWithEffectId(node.EffectId, m_BindRenderer.depth);
        }
    }
}
