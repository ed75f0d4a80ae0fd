/*
 * Watches the player's combat power and the summed combat power of the current battle mercenaries,
 * and spawns an effect cell under this object whenever either one rises. OnEnable records both
 * totals as baselines and subscribes to the client's change events; OnDisable removes those
 * subscriptions. Each handler compares the new total with its baseline and spawns a cell only on
 * an increase. It then stores the new total, so after a drop the next gain is measured from the
 * lower value.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 战力增长动画播放
/// </summary>
class RoleCombatImproveEffectController : MonoBehaviour {
    /// <summary>
    /// Baseline for the player's combat power, refreshed on every BattleAttrChanged, so each popup
    /// shows only the gain since the previous event.
    /// </summary>
    int mCacheCombat = 0;
    /// <summary>
    /// Sum of combat_power over the current battle mercenaries; it stays 0 when that collection is
    /// null.
    /// </summary>
    int mCacheMercenaryCombat = 0;

    bool isThereOne = false;

    // 将要显示的tag路径
    string effectCellPath = "CombatImproveEffectCell";

    #region 动画起始结束相对位置
    /// <summary>
    /// 动画开始的起始位置Y中心点
    /// </summary>
    float _StartY
    {
        get
        {
            return -50f;
        }
    }
    /// <summary>
    /// 动画结束的起始位置Y中心点
    /// </summary>
    float _EndY
    {
        get
        {
            return 110f;
        }
    }
    #endregion
    void OnEnable()
    {
        mCacheCombat = Client.CurPlayerBattleAttr.combat_power;
        // Reset before summing so that re-enabling does not add onto an earlier total.
        mCacheMercenaryCombat = 0;
        if(Client.MercenaryMgr.CurBattleMercenary != null && Client.MercenaryMgr.CurBattleMercenary != null)
        {
            foreach(Mercenary curMercenary in Client.MercenaryMgr.CurBattleMercenary)
            {
                mCacheMercenaryCombat += curMercenary.MercenaryAttr.combat_power;
            }
        }

        // These handlers are removed in OnDisable, so events are handled only while this component
        // is enabled.
        Singleton<Client>.Instance.BattleAttrChanged += OnBattleAttrChanged;
        Singleton<Client>.Instance.RefreshMercenaryBattleAttr += OnRefreshMercenary;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.BattleAttrChanged -= OnBattleAttrChanged;
        Singleton<Client>.Instance.RefreshMercenaryBattleAttr -= OnRefreshMercenary;
    }

    void OnBattleAttrChanged()
    {
        int combat = Client.CurPlayerBattleAttr.combat_power;
        // Only increases spawn a cell: with a cached 1000 and a new 1250, the cell shows 250. A
        // decrease spawns nothing but still lowers the baseline below.
        if (combat > mCacheCombat)
        {
            GameObject go = NGUITools.AddChildByPath(effectCellPath, gameObject);
            go.transform.localPosition = new Vector3(0, _StartY, -200f);
            CombatImproveEffectCellController cecc = go.GetComponentInChildren<CombatImproveEffectCellController>();
            cecc.SetCombatAddValue(combat - mCacheCombat, _EndY);
            StartCoroutine(WaitToSetTag());
        }

        // Updated whether or not a cell was spawned, so the next event compares against the latest
        // value.
        mCacheCombat = combat;
    }

    void OnRefreshMercenary()
    {
        // With no mercenary collection, return before touching the baseline, so the next non-null
        // list is compared with the last known sum.
        if (Client.MercenaryMgr.CurBattleMercenary == null)
        {
            return;
        }
        int thisMercenaryCombat = 0;
        foreach (Mercenary curMercenary in Client.MercenaryMgr.CurBattleMercenary)
        {
            thisMercenaryCombat += curMercenary.MercenaryAttr.combat_power;
        }
        if (thisMercenaryCombat > mCacheMercenaryCombat)
        {
            GameObject go = NGUITools.AddChildByPath(effectCellPath, gameObject);
            go.transform.localPosition = new Vector3(0, 0 , _StartY);
            CombatImproveEffectCellController cecc = go.GetComponentInChildren<CombatImproveEffectCellController>();
            // Overwrites the cell's label with two concatenated text entries, which sets this
            // popup apart from the player's.
            cecc.m_CombatLbl.text = CDataMgr.GetText(12011) + CDataMgr.GetText(30112);
            cecc.SetCombatAddValue(thisMercenaryCombat - mCacheMercenaryCombat, _EndY);
            StartCoroutine(WaitToSetTag());
        }
        mCacheMercenaryCombat = thisMercenaryCombat;
    }

    /// <summary>
    /// Sets isThereOne, yields once, then clears it; each spawned cell starts its own run.
    /// </summary>
    IEnumerator WaitToSetTag()
    {
        isThereOne = true;
        yield return 0.5;
        isThereOne = false;
    }
}
