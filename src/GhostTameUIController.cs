/*
 * Drives the taming panel for the ghost whose ID is Client.GhostMar.ViewItemID. Below the maximum
 * star, RefreshUI fills the current and next-star skill labels and starts a repeating timer that
 * alternates their fades. At the maximum star it shows only the final skill labels. InitCellData
 * shows the tame stone the next step needs and how many the main bag holds. The tame button sends
 * a C2SSoulTame request, and any item data change rebuilds this panel and its parent GhostInfoUI.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GhostTameUIController : MonoBehaviour {

    // 炼化cell
    public ItemCell TameCell;
    // 炼魂石个数
    public UILabel TameCellCount;
    // 提升品质值
    public UILabel Lbl_UpQuatailityNum;
    // 炼化前技能组
    public UILabel Lbl_SkillName;
    public UILabel[] Lbl_SkillEffect;
    // 炼化后技能组
    public UILabel Next_SkillName;
    public UILabel[] Next_SkillEffect;
    //最终效果技能组
    public UILabel Final_SkillName;
    public UILabel[] Final_SkillEffect;
    // 提升的品质上限
    public UILabel Lbl_AddQualiry;
    // 技能特效器
    public UIFade NowSkillFade;
    public UIFade NextSkillFade;

    
    public UILabel Lbl_UpQuataility;

    public GhostTameRuleController RuleContro;
    public UIImageButton TameBtn;
    public UIImageButton FastTameBtn;
    public UILabel TameBtnLbl;

    private GhostInfoUI m_ParentUI;
    /// <summary>
    /// Chooses the fade for ShowSkillLbl's next tick: false plays the next-star fade, true plays
    /// the current one.
    /// </summary>
    private bool isShowNowLbl = false;

    // 完美碎片个数
    private int mTameStarNum;
    // 当前完美星级
    private int mTameStar;
    /// <summary>
    /// Running total of matching tame stones in the main bag, rebuilt on every InitCellData call.
    /// </summary>
    private int totleNum;
    /// <summary>
    /// False at the maximum star, which turns each ShowSkillLbl tick into a no-op.
    /// </summary>
    private bool isShowAniPlay = true; 

    public int TameStarNum { get { return mTameStarNum; } set { mTameStarNum = value; } }
    public int TameStar { get { return mTameStar; } set { mTameStar = value; } }

    void Awake()
    {
        Singleton<Client>.Instance.ItemDataChanged += OnItemDataChanged;
        Singleton<Client>.Instance.GhostFastTameStop += OnGhostFastTameStop;
    }

    void Start()
    {
        // Unity runs OnEnable before Start, so m_ParentUI is already set here when the panel has a
        // parent.
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose += clearUI;
        }
    }


    void OnDestroy()
    {
        Singleton<Client>.Instance.ItemDataChanged -= OnItemDataChanged;
        Singleton<Client>.Instance.GhostFastTameStop -= OnGhostFastTameStop;
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose -= clearUI;
        }
        m_ParentUI = null;
        // Returns the shared operate state to default, undoing the UpStar state set in OnEnable.
        Client.GhostMar.curOperateType = GhostOperateType.DefaultState;
        this.CancelInvoke("ShowSkillLbl");
    }
  
    // 首次进入界面时进行相应的初始化操作
    void OnEnable()
    {
        Client.GhostMar.curOperateType = GhostOperateType.UpStar;
        RuleContro.gameObject.SetActive(false);
        TameBtnLbl.text = CDataMgr.GetText(EClientText.E_CT_7100);
        if (transform.parent != null)
        {
            RefreshUI();
            m_ParentUI = transform.parent.GetComponent<GhostInfoUI>();
            m_ParentUI.SetTitle(CDataMgr.GetText(7099));

        }
    }

    // 设置当前炼化界面UI显示内容
    void RefreshUI()
    {
        // Cancelling first keeps PingPongShowSkillLbl from stacking another repeating timer on
        // each refresh.
        this.CancelInvoke("ShowSkillLbl");
        // 停止播放当初入界面时释放的技能文本
        StopAllTweenColor(Lbl_SkillName, Lbl_SkillEffect);
        StopAllTweenColor(Next_SkillName, Next_SkillEffect);

        CItem srcGhost;
        // If the viewed ghost is not found, the panel keeps whatever it showed before.
        Client.ItemCollector.FindItem(Client.GhostMar.ViewItemID, out srcGhost);
        if (srcGhost == null)
        {
            return;
        }
        mTameStar = srcGhost.ConstGhost.GetStarNum();
        mTameStarNum = srcGhost.MutableGhost.QualityValue;
        int maxStarID = srcGhost.ConstGhost.GetMaxStarNum();
        // With star 5 and a maximum of 5, atMaxStar is true: the fades are hidden, the final
        // labels are shown and the counter reads ?/?.
        bool atMaxStar = mTameStar >= maxStarID;
        isShowAniPlay = !atMaxStar;
        NowSkillFade.gameObject.SetActive(!atMaxStar);
        NextSkillFade.gameObject.SetActive(!atMaxStar);
        Final_SkillName.gameObject.SetActive(atMaxStar);
        for (int i = 0; i < Final_SkillEffect.Length; i++)
        {
            Final_SkillEffect[i].gameObject.SetActive(atMaxStar);
        }
        if (atMaxStar)
        {
            SetSkillLbl(srcGhost, Final_SkillName, Final_SkillEffect,false, true);

            // 设置炼魂石Cell数据
            InitCellData(true);
        }
        else
        {
            SetSkillLbl(srcGhost, Lbl_SkillName, Lbl_SkillEffect);
            // 炼化后技能组
            SetSkillLbl(new CItem(srcGhost.ConstGhost.GetNextStarSoulId(), 0), Next_SkillName, Next_SkillEffect, true);

            isShowNowLbl = false;
            PingPongShowSkillLbl();
            // 设置炼魂石Cell数据
            InitCellData(false);
        }
    }

    /// <summary>
    /// 设置技能文本
    /// </summary>
    /// <param name="item">要设置文本信息的精灵</param>
    /// <param name="skillNameLbl">技能名Lbl</param>
    /// <param name="skillEffectLbls">技能效果Lbls</param>
    /// <param name="isNext">当前技能或为炼化后的技能激活效果</param>
    /// <param name="isFinal">是否为已达最高星级的最终技能效果</param>
    void SetSkillLbl(CItem item, UILabel skillNameLbl, UILabel[] skillEffectLbls,bool isNext=false,bool isFinal=false)
    {
        // Colours come from the given item's own star number, so the current and next skills are
        // tinted differently.
        string starColor = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetStarNum());
        string skillColorName = WDB_GhostColor.GetSkillColorName(item.ConstGhost.GetStarNum()); ;
         

        // 设置技能名Lbl值
        if (isNext)
        {
            // Checked before isFinal, so a call with both flags gets the next-star suffix. The
            // current name gets a different suffix and the final name none. The [colour]...[-]
            // wrapper is NGUI inline colour markup.
            skillNameLbl.text = string.Format("[{0}]{1}{2}[-]", starColor, item.ConstGhost.GetSkillName(), skillColorName) + CDataMgr.GetText(46523);
        }

        else if (isFinal)
        {
            skillNameLbl.text = string.Format("[{0}]{1}{2}[-]", starColor, item.ConstGhost.GetSkillName(), skillColorName);
        }
        else
        {
            skillNameLbl.text = string.Format("[{0}]{1}{2}[-]", starColor, item.ConstGhost.GetSkillName(), skillColorName) + CDataMgr.GetText(46522);
        }


        List<string> skillEffectList = Client.GhostMar.GetSkillEffectList(item.ConstGhost.GetID(),false);
        // With three effect labels and two effects, the first two labels are filled and the third
        // is hidden.
        for (int i = 0; i < skillEffectLbls.Length;i++ )
        {
            if(i < skillEffectList.Count)
            {
                skillEffectLbls[i].text = string.Format("[{0}]{1}[-]", starColor, skillEffectList[i]);
                skillEffectLbls[i].gameObject.SetActive(true);
            }
            else
            {
                // Hidden effect labels are switched back on when an effect is set for them again.
                skillEffectLbls[i].gameObject.SetActive(false);
            }
        }
    }

    // 重置技能lbl的颜色
    void ReSetSkillLblsColor(UILabel skillNameLbl,UILabel[] skillEffectLbls,float alpha)
    {
        // Resets labels to white with the given alpha; an alpha of 0 makes them invisible without
        // deactivating their objects.
        skillNameLbl.color = new Color(1, 1, 1, alpha);
        for(int i = 0 ; i < skillEffectLbls.Length;i++)
        {
            skillEffectLbls[i].color = new Color(1, 1, 1, alpha);
        }
    }

    void StopAllTweenColor(UILabel skillNameLbl,UILabel[] skillEffectLbls)
    {
        TweenColor this_skillColor = skillNameLbl.GetComponent<TweenColor>();
        if(this_skillColor != null)
        {
            this_skillColor.enabled = false;
            // DestroyImmediate removes the component at once, so GetComponent<TweenColor> on the
            // label returns null within the same frame.
            DestroyImmediate(this_skillColor);
        }
        for(int i = 0; i < skillEffectLbls.Length;i++)
        {
            TweenColor this_effectColor = skillEffectLbls[i].GetComponent<TweenColor>();
            if (this_effectColor != null)
            {
                this_effectColor.enabled = false;
                DestroyImmediate(this_effectColor);
            }
        }
    }

    void PingPongShowSkillLbl()
    {
        // The first fade uses 0.01 as its first timing value, while the later current-skill fades
        // in ShowSkillLbl use 0.5.
        NowSkillFade.SetTime(0.01f, 1.5f, 0.5f);
        NowSkillFade.ShowUI();
        // The first tick comes after 2 seconds, then one every 2 seconds. Because RefreshUI sets
        // isShowNowLbl to false, the next-star fade plays first.
        this.InvokeRepeating("ShowSkillLbl", 2, 2);
        
    }

    void ShowSkillLbl()
    {
        if (isShowAniPlay)
        {
            if (isShowNowLbl)
            {
                NowSkillFade.SetTime(0.5f, 1.5f, 0.5f);
                NowSkillFade.ShowUI();
                isShowNowLbl = false;
            }
            else
            {
                NextSkillFade.ShowUI();
                isShowNowLbl = true;
            }
            

        }

    }
   
    void SetUpStarLbl()
    {

    }

    void InitCellData(bool isMaxStar)
    {
        totleNum = 0;

        // The star table row is chosen by the ghost's quality value, and that row gives the
        // stone's item ID and the count required.
        int mTameStarId = WDB_GhostStarField.GetGhostTameStarID(mTameStarNum);
        int mTameItemId = CDataMgr.GhostStar.GetData<int>(mTameStarId, WDB_GhostStarField.ItemID);

        if (isMaxStar)
        {
            TameCellCount.text = ColorOperation.MakeRedColor("?/?");
        }
        else
        {

            

            CContainer mainbag = Client.Inventory.GetMainBag();
            // Quantities of every main-bag stack with the stone's ID are summed. Stacks of 3 and 4
            // give 7, shown green as 7/5 if 5 are needed and red as 7/10 if 10 are.
            for (int i = 0; i < mainbag.GetCapability(); ++i)
            {
                CItem item = mainbag.LookItem(i);
                if (item == null)
                {
                    continue;
                }

                if (item.GetID() == mTameItemId)
                {
                    totleNum += item.m_nQuantity;
                }

            }

            int mTameNum = CDataMgr.GhostStar.GetData<int>(mTameStarId, WDB_GhostStarField.ItemNum);
            if (totleNum >= mTameNum)
            {
                TameCellCount.text = ColorOperation.MakeGreenColor(totleNum.ToString() + "/" + mTameNum);
            }
            else
            {
                TameCellCount.text = ColorOperation.MakeRedColor(totleNum.ToString() + "/" + mTameNum);
            }

        }

        // A new display item with the stone's ID fills the cell whether or not the bag holds any.
        CItem tameItem = new CItem(mTameItemId, 0);

        
        
     
        if (tameItem != null)
        {
            TameCell.SetItem(tameItem);
            TameCell.SetItemBackSpriteColor();
        }
        
    }

    // 向服务器发送炼魂石消息
    void SendMsgToServer(int type)
    {
       
        // DoTameUpStar is called with 0 and false before the request is sent; the request carries
        // only the viewed ghost's item ID.
        Client.DoTameUpStar(0, false);
        C2SSoulTame req = new C2SSoulTame();
        req.item_id = Client.GhostMar.ViewItemID;
        Client.NetWork.SendNetMessage<C2SSoulTame>(NetOpcodes_C2SEnum.C2S_SOUL_TAME, req);
    }


    void OnItemDataChanged(CItem item)
    {

        // Any item change, not only a change to the viewed ghost, rebuilds this panel and the
        // parent.
        RefreshUI();
        if (m_ParentUI != null)
            m_ParentUI.RefreshUI();
    }


    void OnGhostFastTameStop()
    {
    }


    void OnTameBtnClick()
    {
        SendMsgToServer(0);
    }

    void OnTameRuleBtnClick()
    {
        RuleContro.gameObject.SetActive(true);
    }

    void clearUI()
    {
        // Destroying the object runs OnDestroy, which removes the event handlers and resets the
        // operate state.
        Destroy(gameObject);
    }

    
}
