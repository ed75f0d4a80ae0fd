/*
 * Fills a popup with two lists of extra attributes, star effects and level effects, each line a
 * clone of m_AttrCellPrefab added to its flow layout. A null or empty list hides its whole section
 * instead. The title uses text 47027 when isTree is set and 47022 otherwise. Lines are only added,
 * never removed, so each call appends to what is already there.
 */
using UnityEngine;
using System.Collections.Generic;

internal class FairyExtraAttrUI : MonoBehaviour
{

    public UILineFlowLayout m_MainLayout;
    public GameObject m_AttrCellPrefab;
    public UILineFlowLayout m_StarAttrParent;
    public UILineFlowLayout m_LevelAttrParent;
    public GameObject StarAttrPart;
	public GameObject LevelAttrPart;
    public UILabel m_ExtralTitle;
    
    public void SetAttrs(List<EffectAndNum> starEffects,List<EffectAndNum> levelEffects,bool isTree = false)
    {
        if (starEffects == null || starEffects.Count <= 0)
        {
			StarAttrPart.SetActive(false);
        }
        else
        {
            for (int i = 0; i < starEffects.Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_StarAttrParent.gameObject, m_AttrCellPrefab);
                GameObjectOperator.SetGameObjectActive(go);
                go.GetComponentInChildren<UILabel>().text = starEffects[i].PackEffectColorString();
                m_StarAttrParent.AddChild(go);
            }
        }
        if (isTree)
        {
            m_ExtralTitle.text = CDataMgr.GetText(47027);
        }
        else
        {
            m_ExtralTitle.text = CDataMgr.GetText(47022);
        }
        if (levelEffects == null || levelEffects.Count <= 0)
        {
			LevelAttrPart.SetActive(false);
        }
        else
        {
            for (int i = 0; i < levelEffects.Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_LevelAttrParent.gameObject, m_AttrCellPrefab);
                GameObjectOperator.SetGameObjectActive(go);
                go.GetComponentInChildren<UILabel>().text = levelEffects[i].PackEffectColorString();
                m_LevelAttrParent.AddChild(go);
            }
        }
        // 刷新
        m_StarAttrParent.mRefreshCount++;
        m_LevelAttrParent.mRefreshCount++;
        // The child layouts are bumped before the main layout, which holds both sections and is
        // raised by two.
        m_MainLayout.mRefreshCount += 2;
    }

    private void OnClose()
    {
        Destroy(gameObject);
    }
   
}
