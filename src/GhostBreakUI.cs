/*
 * Runs the break-up panel for one ghost item. Start resolves the item from
 * Client.GhostMar.ViewItemID, builds a GhostBreakManager for it and calls RefreshUI. RefreshUI
 * fills the current and next-stage names and effect lists, the two cost item cells and the button
 * layout, then calls SetGhostTexture for the ghost cost. SetGhostTexture stores needGhostCount,
 * which OnBreakBtn later reads to pick the request type that SendMsg sends. The panel refreshes
 * again on EquipPartStarUpdateEve and destroys itself on the parent's UIClose; both handlers are
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostBreakUI : MonoBehaviour
{
    /// <summary>
    /// Parent GhostInfoUI found in Start; when the parent has none, the title and the UIClose
    /// hookup are skipped.
    /// </summary>
    GhostInfoUI m_ParentUI;
    public UILabel m_PreNameLbl;
    public UILabel m_NextNamelbl;
    public UILabel m_BreakTips;
    private CItem mGhostItem;
    public SoulInfoPanel mSoulInfoPanel;
    public ItemCell mCostItemCell;
    public ItemCell mSoulItemCell;
    public ItemCell mUniversalFrageItemCell;
    public GameObject mCostGhost;
    public EffectsAndTitle m_NowAttrs;
    public EffectsAndTitle m_NextAttrs;
    /// <summary>
    /// Built once in Start for mGhostItem and reused on every refresh; it supplies the effect
    /// description, both cost items and the ghost cost count.
    /// </summary>
    GhostBreakManager m_BreakMgr;
    public GameObject SelectBtnObj;
    public GameObject OriginalBreakBtnObj;
    public UILabel Label_Cost;
    /// <summary>
    /// Ghost cost stored by SetGhostTexture on each refresh; OnBreakBtn sends type 1 when it is 0.
    /// </summary>
    private int needGhostCount;

    //最高突破等级
    private int levelLimit = -1;
    //进化成的武魂的品质
    private int qualityLimit = -1;
    //特殊品质的武魂
    private int specialRedQuality = 10;
    //红卡品质编号
    private int redQuailty = 7;

    // Use this for initialization
    void Start()
    {
        // Paired with the removal in OnDestroy; removing through a fresh delegate works because
        // delegates compare equal when their target and method match.
        Singleton<Client>.Instance.EquipPartStarUpdateEve += new Client.OnEquipPartStarUpdate(EquipPartStarUpdateEve);
        m_ParentUI = this.transform.parent.GetComponent<GhostInfoUI>();

        if (m_ParentUI != null)
        {
            m_ParentUI.SetTitle(CDataMgr.GetText(47234));
            m_ParentUI.UIClose += new GhostInfoUI.OnUIClose(clearUI);
        }

        // 客户端记录当前界面是哪个ghostID的界面
        long itemID = Client.GhostMar.ViewItemID;
        Client.ItemCollector.FindItem(itemID, out mGhostItem);

        m_BreakMgr = new GhostBreakManager(mGhostItem);
        RefreshUI();
    }

    private void OnEnable()
    {
        Client.GhostMar.curOperateType = GhostOperateType.BreakUp;
    }

    private void OnDisable()
    {
        Client.GhostMar.curOperateType = GhostOperateType.DefaultState;
    }

    private void RefreshUI()
    {
        this.m_PreNameLbl.text = mGhostItem.ConstGhost.GetColorNameBreakLevel(mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel);

        //设置说明
        m_BreakTips.text = m_BreakMgr.EffectAddDesc;

        int mAbilityID = mGhostItem.ConstGhost.GetAbilityID();
        int mLevel = mGhostItem.MutableGhost.Level;
        // Each list holds two sections in a fixed order, skill effects under text 3118 then base
        // effects under text 46529; the next-stage list below is built the same way.
        List<EffectNumsAndTitle> tt = new List<EffectNumsAndTitle>();
        // The last argument is false for current-stage lookups and true for every next-stage
        // lookup.
        List<EffectAndNum> s1 = Client.GhostMar.GetSkillEffects(mGhostItem.ConstGhost.GetID(), mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel, false);
        tt.Add(new EffectNumsAndTitle(s1, CDataMgr.GetText(3118)));
        List<EffectAndNum> result = Client.GhostMar.GetBaseEffects(mAbilityID, mLevel, mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel, false);
        tt.Add(new EffectNumsAndTitle(result, CDataMgr.GetText(46529)));
        m_NowAttrs.SetEffects(tt);

        // A new list is made instead of clearing tt, so the list already passed to m_NowAttrs is
        // left as it was.
        tt = new List<EffectNumsAndTitle>();

        // The next-stage name starts from the current quality and break level; the branches below
        // either raise the break level by one or swap in the evolved form's values.
        int nextQuality = mGhostItem.ConstGhost.GetQualityLevel();
        int nextBreak = mGhostItem.MutableGhost.BreakLevel;

        #region 计算突破后武魂的信息

        // levelLimit is -1 until first loaded, so game config 329 is read once and cached for
        // later refreshes.
        if (levelLimit == -1)
        {
            levelLimit = CDataMgr.GameConfig.GetData<int>(329, WDB_GameConfig.Param);
        }

        // The ghost ID this ghost evolves into, or -1 when it has none.
        int breakTo = CDataMgr.Ghost.GetData<int>(mGhostItem.ConstGhost.GetID(), WDB_GhostField.QualityID);
        //达到最高突破等级且有进化目标时，下一阶段显示进化后的武魂
        if (nextBreak >= levelLimit && breakTo != -1)
        {
            // With an evolution row the next stage is the evolved ghost; without one the code
            // falls back to the plain break-level increase.
            WDBSheetLine l = m_BreakMgr.GetSoulNextRightLine(true);
            if (l != null)
            {
                // A temporary item built from breakTo supplies the evolved form's quality, break
                // level, ghost ID and ability ID.
                CItem item = new CItem(breakTo, 0);
                if (item != null)
                {
                    nextQuality = item.ConstGhost.GetQualityLevel();
                    nextBreak = item.MutableGhost.BreakLevel;

                    s1 = Client.GhostMar.GetSkillEffects(item.ConstGhost.GetID(), nextQuality, nextBreak, true);
                    tt.Add(new EffectNumsAndTitle(s1, CDataMgr.GetText(3118)));
                    // The evolved ability is paired with the current ghost's level mLevel.
                    result = Client.GhostMar.GetBaseEffects(item.ConstGhost.GetAbilityID(), mLevel, nextQuality, nextBreak, true);
                    tt.Add(new EffectNumsAndTitle(result, CDataMgr.GetText(46529)));
                }
            }
            else
            {
                // Example: levelLimit 5, BreakLevel 5 and an evolve target but no evolution row
                // give a next name at break 6, with effects only if the plain next row exists.
                nextBreak += 1;

                // Without a next row tt stays empty, so m_NextAttrs gets an empty list while the
                // name still shows the raised break level.
                if (m_BreakMgr.GetSoulNextRightLine(false) != null)
                {
                    //物品突破次数加一，这时还需要判断一下物品突破到最后一阶段没有
                    {
                        s1 = Client.GhostMar.GetSkillEffects(mGhostItem.ConstGhost.GetID(), mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel + 1, true);
                        tt.Add(new EffectNumsAndTitle(s1, CDataMgr.GetText(3118)));
                        result = Client.GhostMar.GetBaseEffects(mAbilityID, mLevel, mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel + 1, true);
                        tt.Add(new EffectNumsAndTitle(result, CDataMgr.GetText(46529)));
                    }
                }
            }
        }
        else
        {
            // Example: BreakLevel 2 under a limit of 5 gives nextBreak 3, and the effects are
            // computed at break level 3.
            nextBreak += 1;

            if (m_BreakMgr.GetSoulNextRightLine(false) != null)
            {
                //物品突破次数加一，这时还需要判断一下物品突破到最后一阶段没有
                {
                    s1 = Client.GhostMar.GetSkillEffects(mGhostItem.ConstGhost.GetID(), mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel + 1, true);
                    tt.Add(new EffectNumsAndTitle(s1, CDataMgr.GetText(3118)));
                    result = Client.GhostMar.GetBaseEffects(mAbilityID, mLevel, mGhostItem.ConstGhost.GetQualityLevel(), mGhostItem.MutableGhost.BreakLevel + 1, true);
                    tt.Add(new EffectNumsAndTitle(result, CDataMgr.GetText(46529)));
                }
            }
        }
        #endregion

        // The name comes from the current ghost's constant data even in the evolution case; only
        // the quality and break level come from the evolved form.
        this.m_NextNamelbl.text = mGhostItem.ConstGhost.GetColorNameBreakLevel(nextQuality, nextBreak);

        this.m_NextAttrs.SetEffects(tt);

        // A zero count empties the cell and its label instead of showing 0/0.
        if (m_BreakMgr.NeedItemCount != 0)
        {
            mCostItemCell.SetItem(new CItem(m_BreakMgr.NeedItemId, 0));
            int haveNumber = Client.Inventory.GetMainBag().GetItemCountByItemId(m_BreakMgr.NeedItemId);
            int needNumber = m_BreakMgr.NeedItemCount;

            // Example: 3 owned against 5 needed shows red "3/5"; owning 5 or more shows green.
            if (haveNumber >= needNumber)
            {
                mCostItemCell.GetComponentInChildren<UILabel>().text = ColorOperation.MakeGreenColor(haveNumber + "/" + needNumber);
            }
            else
            {
                mCostItemCell.GetComponentInChildren<UILabel>().text = ColorOperation.MakeRedColor(haveNumber + "/" + needNumber);
            }
        }
        else
        {
            mCostItemCell.SetItem(null);
            mCostItemCell.GetComponentInChildren<UILabel>().text = string.Empty;
        }

        // The fragment cost follows the same rules as the item cost above.
        if (m_BreakMgr.NeedItemFrageCount != 0)
        {
            mUniversalFrageItemCell.SetItem(new CItem(m_BreakMgr.NeedItemFrageId, 0));
            int haveNumber = Client.Inventory.GetMainBag().GetItemCountByItemId(m_BreakMgr.NeedItemFrageId);
            int needNumber = m_BreakMgr.NeedItemFrageCount;

            if (haveNumber >= needNumber)
            {
                mUniversalFrageItemCell.GetComponentInChildren<UILabel>().text = ColorOperation.MakeGreenColor(haveNumber + "/" + needNumber);
            }
            else
            {
                mUniversalFrageItemCell.GetComponentInChildren<UILabel>().text = ColorOperation.MakeRedColor(haveNumber + "/" + needNumber);
            }
        }
        else
        {
            mUniversalFrageItemCell.SetItem(null);
            mUniversalFrageItemCell.GetComponentInChildren<UILabel>().text = string.Empty;
        }

        bool isDoubleBtn = false;
        // Two buttons appear only when both a ghost cost and a fragment cost exist, letting the
        // player choose OnSoulBreakBtn or OnFrageBreakBtn; otherwise the single OnBreakBtn is
        // shown.
        if (m_BreakMgr.BreakSoulCostCount != 0 && m_BreakMgr.NeedItemFrageCount != 0)
        {
            isDoubleBtn = true;
        }

        SelectBtnObj.SetActive(isDoubleBtn);
        OriginalBreakBtnObj.SetActive(!isDoubleBtn);

        // Runs last, so needGhostCount matches the manager each time the panel refreshes.
        SetGhostTexture();
    }

    private void SetGhostTexture()
    {
        //显示要消耗的武魂信息
        needGhostCount = m_BreakMgr.BreakSoulCostCount;
        if (needGhostCount <= 0)
        {
            mCostGhost.GetComponentInChildren<UITexture>().ReleaseSyncLoadMaterial();
            mCostGhost.GetComponentInChildren<UILabel>().text = string.Empty;
            BoxCollider boxCollider = mCostGhost.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // The collider sits on mCostGhost itself, so this hides the whole cost icon
                // object.
                boxCollider.gameObject.SetActive(false);
            }

            Label_Cost.gameObject.SetActive(false);
        }
        else
        {
            BoxCollider boxCollider = mCostGhost.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.gameObject.SetActive(true);
            }
            Label_Cost.gameObject.SetActive(true);

            // The cost icon uses the image of the ghost being broken, because only ghosts with the
            // same ability ID are counted below.
            Singleton<TextureMgr>.Instance.GetMonsterMaterial(mGhostItem.ConstGhost.GetImageString(), mCostGhost.GetComponentInChildren<UITexture>(), TextureMgr.TextureResizeType.NotResize, null);
            //计算背包中可用于神坛突破的武魂个数，
            //条件：背包中武魂类型相同的武魂（未穿戴且未神坛突破过的）

            int m_SoulNum = 0;
            // Counts bag ghosts that share this ghost's ability ID, skipping equipped ones (Equip
            // == 1) and any with a break level above 0. Example: four matches, one equipped and
            // one already broken, leave 2, and needing 3 shows red "2/3".
            for (int i = 0; i < Client.GhostMar.SortedGhostBagItems.Count; i++)
            {
                CItem mItem = Client.GhostMar.SortedGhostBagItems[i] as CItem;

                //必须是未装备且未突破过的
                if (mItem.MutableGhost.Equip == 1 || mItem.MutableGhost.BreakLevel > 0)
                {
                    continue;
                }

                if (mItem.ConstGhost.GetAbilityID() == this.mGhostItem.ConstGhost.GetAbilityID())
                {
                    m_SoulNum++;
                }
            }

            if (m_SoulNum >= needGhostCount)
            {
                mCostGhost.GetComponentInChildren<UILabel>().text = ColorOperation.MakeGreenColor(m_SoulNum + "/" + needGhostCount);
            }
            else
            {
                mCostGhost.GetComponentInChildren<UILabel>().text = ColorOperation.MakeRedColor(m_SoulNum + "/" + needGhostCount);
            }
        }
    }

    /// <summary>
    /// Opens the info panel with the Level field of the ghost's monster row; level stays 0 when the
    /// row or the field is missing.
    /// </summary>
    void OnGhostBtn()
    {
        if (mGhostItem != null)
        {
            int level = 0;
            int soulId = mGhostItem.ConstGhost.GetID();
            int monsterID = CDataMgr.Ghost.GetData<int>(soulId, WDB_GhostField.MonsterID);
            WDBSheetLine monsterLine = CDataMgr.Monsters.GetData(monsterID);
            int monsterFieldLevel = 0;
            if (monsterLine != null && CDataMgr.Monsters.GetFieldByName("Level", out monsterFieldLevel))
            {
                level = monsterLine.GetData<int>(monsterFieldLevel);
            }

            mSoulInfoPanel.SetMonsterInfo(soulId, level, false);
            GameObjectOperator.SetGameObjectActive(mSoulInfoPanel);
        }
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.EquipPartStarUpdateEve -= new Client.OnEquipPartStarUpdate(EquipPartStarUpdateEve);
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose -= new GhostInfoUI.OnUIClose(clearUI);
        }
    }

    void EquipPartStarUpdateEve()
    {
        RefreshUI();
    }

    void clearUI()
    {
        Destroy(this.gameObject);
    }

    //武魂等级突破说明
    void OnQuestionTip()
    {
        string helpText = string.Empty;

        //这里等级由低的开始拼接的
        int count = CDataMgr.SoulBreak.GetRecordCount();
        //临时保存一个变量来判断品质是否相同
        int tempQuality = 0;

        // Rows are read in table order, and a quality title is added whenever the quality differs
        // from the previous row, so the rows of one quality must be consecutive to share a title.
        // tempQuality starts at 0, so a first row of quality 0 gets no title.
        for (int i = 0; i < count; ++i)
        {
            //现将同意品质的武魂突破等级类型放到一起

            //如果和上一个不相同的话说明已经切换到下一个品质了
            int Quality = CDataMgr.SoulBreak.GetDataByNumber<int>(i, WDB_SoulBreak.Quality);
            if (Quality != tempQuality)
            {
                tempQuality = Quality;

                int mtempQuality = tempQuality;

                // Quality 10 borrows red's name text (10300 + 7) but keeps its own suffix text
                // 47645 and is coloured by quality 10.
                if (tempQuality == specialRedQuality)    //编号为10的武魂为特殊的红卡武魂
                {
                    mtempQuality = redQuailty;
                }

                // Example: quality 7 gives text 10307, then 47240, then the suffix 47644.
                string tempTitle = CDataMgr.GetText(10300 + mtempQuality) + CDataMgr.GetText(47240);
                if (tempQuality == redQuailty)
                {
                    tempTitle += CDataMgr.GetText(47644);
                }
                else if (tempQuality == specialRedQuality)
                {
                    tempTitle += CDataMgr.GetText(47645);
                }

                string title = ColorOperation.GetColorStringByQuality(tempTitle, tempQuality);
                helpText += title;
                helpText += "\n";
            }

            int level = CDataMgr.SoulBreak.GetDataByNumber<int>(i, WDB_SoulBreak.Level);
            //小于11级的全部显示，11级及以上只显示红卡武魂的
            if (level >= 11)
            {
                // A title is still written for a quality even when all its rows are at level 11 or
                // above and are filtered out.
                if (Quality == redQuailty || Quality == specialRedQuality)
                {
                    helpText += CDataMgr.SoulBreak.GetDataByNumber<string>(i, WDB_SoulBreak.EffectDesc);
                    helpText += "\n";
                }
            }
            else
            {
                helpText += CDataMgr.SoulBreak.GetDataByNumber<string>(i, WDB_SoulBreak.EffectDesc);
                helpText += "\n";
            }
        }
        Client.DoOpenQuestionTextTips(47239, helpText);
    }

    public void SetGhostItem(CItem item)
    {
    }

    void OnBreakBtn()
    {
        if (mGhostItem != null)
        {
            // The request is sent only from the confirm callback of the 47243 message box.
            MessageBox.JustShow(CDataMgr.GetText(47243), delegate()
            {
                int type = 0;//0代表武魂，1代表升品石

                if (needGhostCount == 0)
                {
                    type = 1;
                }
                else
                {
                    type = 0;
                }

                SendMsg(type);
            }, null);
        }
    }

    /// <summary>
    /// The two-button handlers send their fixed type directly, with no confirm box.
    /// </summary>
    void OnFrageBreakBtn()
    {
        SendMsg(1);
    }

    void OnSoulBreakBtn()
    {
        SendMsg(0);
    }

    void SendMsg(int type)
    {
        // Only the request is sent; within this class the panel redraws only when
        // EquipPartStarUpdateEve fires.
        CClientSendMessage.SendGhostBreak(mGhostItem.m_lItemID, type);
    }

    void OnClose()
    {
        Destroy(this.gameObject);
    }
}
