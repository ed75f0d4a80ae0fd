/*
 * Shows the viewed ghost item from Client.GhostMar.GetViewGhostItem as an avatar, a name with a
 * level prefix and a star row, and plays feedback effects after upgrades. While enabled it listens
 * to four Client events. An operate success closes the panel, and star updates refresh everything.
 * A tame success drops a floating label whose tween end shakes the panel, removes the label a
 * second later and spawns a particle on a star. FlickerLevel previews a level gain and
 * UnFlickerLevel restores the name. ChangeQuality swaps the star row for text star counts with an
 * arrow, and RefreshUI swaps back. Closing raises UIClose before hiding, so listeners such as
 * GhostHeritageUI can tear themselves down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostInfoUI : MonoBehaviour
{
    public UILabel m_GhostName;
    public UILabel m_AddLevel;

    public UILabel m_GhostQuality;
    public UILabel m_AddQuality;
    public UILabel m_ArrowLbl;

    public GhostStar Stars;
    public BackgroundGenerator backGenerator;

    // for making big image
    public GameObject m_AvatarParent;
    public GameObject m_AvatarPrefab;
    GhostAvatar avatar;

    public GameObject AwardInfoLbl;
    GameObject mAwardLbl;
    /// <summary>
    /// Item last shown by RefreshUI. FlickerLevel and UnFlickerLevel read it, so RefreshUI must
    /// have found an item before either is called.
    /// </summary>
    CItem mNowItem;
    /// <summary>
    /// Particle name used both for the star effect and for the name-label effect.
    /// </summary>
    string particleName = "lingqu";

    #region  界面关闭事件
    /** 界面关闭委托 */
    public delegate void OnUIClose();
    /// <summary>
    /// Raised by CloseGhostInfo before the avatar is destroyed and the panel hidden.
    /// </summary>
    public event OnUIClose UIClose;
    #endregion

    void OnEnable()
    {
        Singleton<Client>.Instance.GhostOperateSuccess += new Client.OnGhostOperateSuccess(CloseGhostInfo);
        Singleton<Client>.Instance.GhostTameSuccess += new Client.OnGhostTameSuccess(OnGhostTameSuccess);
        Singleton<Client>.Instance.GhostMerge += new Client.OnGhostMerge(GhostMergeSuccess);
        Singleton<Client>.Instance.EquipPartStarUpdateEve += new Client.OnEquipPartStarUpdate(RefreshUI);

        // Subscribing and then refreshing fills the panel each time it becomes visible.
        RefreshUI();
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.GhostOperateSuccess -= new Client.OnGhostOperateSuccess(CloseGhostInfo);
        Singleton<Client>.Instance.GhostTameSuccess -= new Client.OnGhostTameSuccess(OnGhostTameSuccess);
        Singleton<Client>.Instance.GhostMerge -= new Client.OnGhostMerge(GhostMergeSuccess);
        Singleton<Client>.Instance.EquipPartStarUpdateEve -= new Client.OnEquipPartStarUpdate(RefreshUI);
        // A floating label still alive when the panel hides is removed here, because its delayed
        // destroy coroutine stops once the object is disabled.
        if (mAwardLbl != null)
        {
            Destroy(mAwardLbl);
        }
    }
    void OnClose()
    {
        CloseGhostInfo();
    }

    public void RefreshUI()
    {
        CItem item = Client.GhostMar.GetViewGhostItem();
        // With no viewed item, the previous content and mNowItem stay unchanged.
        if (item == null)
        {
            return;
        }
        mNowItem = item;
        InitGhost(item);
        int nStar = item.ConstGhost.GetStarNum();
        int nLevel = item.MutableGhost.Level;
        Color nColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

        // The level is formatted through text 46527 and prefixed to the name chosen by the break
        // level.
        m_GhostName.text = string.Format(CDataMgr.GetText(46527), item.MutableGhost.Level) + item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
        m_GhostName.color = nColor;

        // Resets any preview left by ChangeQuality: the text stars and arrow are hidden and the
        // star row is shown.
        GameObjectOperator.SetGameObjectUnActive(m_GhostQuality);
        GameObjectOperator.SetGameObjectUnActive(m_ArrowLbl);
        m_GhostQuality.text = string.Format(CDataMgr.GetText(46518), nStar);
        m_AddQuality.text = string.Empty;

        Stars.gameObject.SetActive(true);
        Stars.SetStar(nStar);
    }

    // 圣物升级后   刷新等级
    private void RefreshLevelUI()
    {
        // Rewrites only the name line and its quality color, leaving the stars and avatar
        // untouched.
        CItem item = Client.GhostMar.GetViewGhostItem();
        if (item == null)
        {
            return;
        }

        int nLevel = item.MutableGhost.Level;
        m_GhostName.text = string.Format(CDataMgr.GetText(46527), item.MutableGhost.Level) + item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
        Color nColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());
        m_GhostName.color = nColor;
    }

    private void InitGhost(CItem item)
    {
        // If no model matches, the existing avatar is left as it was.
        ModelPlayer mp = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
        if (mp != null)
        {
            string clip = Client.GhostMar.GetActorClipByID(mp.Actor);

            // The avatar is created once and reused until CloseGhostInfo destroys it.
            if (avatar == null)
            {
                GameObject go = NGUITools.AddChild(m_AvatarParent, m_AvatarPrefab);
                avatar = go.GetComponent<GhostAvatar>();
            }
            avatar.PlayAnimation(item.ConstGhost.GetID(), clip, mp.Before, mp.After, item.ConstGhost.GetShowDetial());
        }
    }

    // 升级后闪烁显示新等级
    public void FlickerLevel(int addLv)
    {
        // For example, addLv 3 puts "+3" between the level prefix and the name; a negative value
        // would read "+-2".
        m_GhostName.text = string.Format(CDataMgr.GetText(46527), mNowItem.MutableGhost.Level) +
            string.Format("+{0:d}", addLv) + mNowItem.ConstGhost.GetName(mNowItem.MutableGhost.BreakLevel);
        LabelColorEffect(m_GhostName);
    }

    // 为名称添加颜色闪烁效果
    void LabelColorEffect(UILabel label)
    {
        label.color = Color.green;
        // A 0.5 second linear ping-pong loop between green and black that runs until
        // CloseTweenColor disables it.
        TweenColor tweenColor = TweenColor.Begin(label.gameObject, 0.5f, Color.black);
        tweenColor.method = UITweener.Method.Linear;
        tweenColor.style = UITweener.Style.PingPongLoop;
    }
    public void UnFlickerLevel()
    {
        m_GhostName.text = string.Format(CDataMgr.GetText(46527), mNowItem.MutableGhost.Level) + mNowItem.ConstGhost.GetName(mNowItem.MutableGhost.BreakLevel);
        // CloseTweenColor sets the label to white, and RefreshLevelUI then restores the quality
        // color, so this order matters.
        CloseTweenColor(m_GhostName);
        RefreshLevelUI();
    }
    void CloseTweenColor(UILabel label)
    {
        label.color = Color.white;
        TweenColor tweenColor = label.GetComponent<TweenColor>();
        if (tweenColor != null)
        {
            tweenColor.enabled = false;
        }
    }

    public void ChangeQuality(int starNum)
    {
        // Hides the star row and shows text star counts with an arrow; RefreshUI reverses this.
        Stars.gameObject.SetActive(false);
        GameObjectOperator.SetGameObjectActive(m_GhostQuality);
        GameObjectOperator.SetGameObjectActive(m_ArrowLbl);
        m_AddQuality.text = string.Format(CDataMgr.GetText(46518), starNum);
    }

    public void unChangeQuality()
    {
        // Clears only the target count; the arrow and current-count text stay visible until
        // RefreshUI runs.
        m_AddQuality.text = string.Empty;
    }

    public void SetTitle(string msg)
    {
        backGenerator.SetTitleStr(msg);
    }
    private void CloseGhostInfo()
    {
        // Listeners run first, while the avatar and panel still exist. Hiding the panel afterwards
        // triggers OnDisable, which unsubscribes.
        if (UIClose != null)
        {
            UIClose();
        }
        if (avatar != null)
        { Destroy(avatar.gameObject); }
        avatar = null;
        gameObject.SetActive(false);
    }

    void OnGhostTameSuccess(CItem item)
    {
        DoEffect();
    }

    void DoEffect()
    {
        // 散出文字动画, 显示升级/突破/强化成功
        if (mAwardLbl != null)
        {
            // Only one floating label exists at a time, so a new effect replaces the old one.
            Destroy(mAwardLbl);
        }
        mAwardLbl = NGUITools.AddChildNotLoseScale(gameObject, AwardInfoLbl);
        int textID = 0;
        // DefaultState and any other unlisted type leave textID at 0, so the new label is created
        // but never shown or animated.
        switch (Client.GhostMar.curOperateType)
        {
            case GhostOperateType.UpStar:
                textID = 46519;
                break;
            case GhostOperateType.BreakUp:
                textID = 47643;
                break;
            case GhostOperateType.DefaultState:
                break;
        }
        if (textID != 0)
        {
            UILabel label = mAwardLbl.GetComponent<UILabel>();
            label.text = CDataMgr.GetText(textID);
            GameObjectOperator.SetGameObjectActive(label);
            // Over 0.4 seconds the label moves from (50,150,0) to the origin while shrinking from
            // scale 100 to 40, both accelerating. Finishing the position tween calls
            // OnTweenPositionEnd on this object by name.
            TweenPosition pos = TweenPosition.Begin(label.gameObject, 0.4f, Vector3.zero);
            pos.from = new Vector3(50, 150, 0);
            pos.method = UITweener.Method.Acceler;
            pos.eventReceiver = this.gameObject;
            pos.callWhenFinished = "OnTweenPositionEnd";
            TweenScale tweenScale = TweenScale.Begin(label.gameObject, 0.4f, label.transform.localScale);
            tweenScale.to = new Vector3(40, 40, 1);
            tweenScale.from = new Vector3(100, 100, 1);
            tweenScale.method = UITweener.Method.Acceler;
        }
    }
    void OnTweenPositionEnd(UITweener end)
    {
        BackMusic.PlayUIShake(GetComponent<UIShake>());
        // The label is destroyed one second later, unless the panel is disabled first.
        StartCoroutine(WaiteToDisableLabel(end.gameObject));
        PlayParticle();
    }
    IEnumerator WaiteToDisableLabel(GameObject label)
    {
        yield return new WaitForSeconds(1);
        Destroy(label);
    }
    void PlayParticle()
    {
        CItem item = Client.GhostMar.GetViewGhostItem();
        int nStar = item.ConstGhost.GetStarNum();
        //刷新星星,粒子
        GameObject particle = NGUITools.AddParticleByName(particleName, Stars.gameObject);
        // The index is the star count minus two, floored at 0. For example, 5 stars gives index 3,
        // and 1 or 2 stars give index 0.
        int starIndex = nStar - 2 >= 0 ? nStar - 2 : 0;
        particle.transform.localPosition = Stars.Stars[starIndex].transform.localPosition;
        AutoDestroy ad = particle.AddComponent("AutoDestroy") as AutoDestroy;
        ad.isParticle = true;
    }

    void GhostMergeSuccess()
    {
    }
    IEnumerator WaitToPlayParticle()
    {
        yield return new WaitForSeconds(1);
        // After one second a copy of the same particle is placed at the name label's centre at one
        // twenty-second of its scale.
        GameObject particle = NGUITools.AddParticleByName(particleName, m_GhostName.gameObject);
        particle.transform.localScale /= 22;
        particle.transform.localPosition = Vector3.zero;
        AutoDestroy ad = particle.AddComponent("AutoDestroy") as AutoDestroy;
        ad.isParticle = true;
    }

}
