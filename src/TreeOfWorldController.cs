/*
 * Shows the world tree panel: the tree's name, stage and level, an experience bar, the upgrade
 * cost in coins and fame, the next fairy's icon, and the player's avatar wearing the equipped
 * weapon and body models. Start loads the scene map, subscribes to three client events, and fills
 * the UI from the current tree-level row, which it caches in mCurrentTreeLine. Upgrade buttons
 * only send requests to the server. The panel changes when those events fire: experience gains
 * update the bar and show a floating tip, and a tree-data refresh re-reads the level row.
 * OnDestroy removes the event handlers again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using EasyMotion2D;

public class TreeOfWorldController : MonoBehaviour {

    public UILabel TreeNameLbl;     //神树的名称
    public UILabel TreeLevelLbl;    //神树的级别

    public UITexture NextLevelFairy; //下一个神树幻灵
    public UILabel NextLevelLbl;     //下一个神树幻灵

    public UITexture AvatarTex;    //神树幻灵
    public UISlider ExpSlider;     //神树升级
    public UILabel ExpLbl;         //神树升级

    public UILabel CostCoinLbl, CostFameLbl; //消耗金币和声望的标签

    public BoxCollider UpExp10TimesButton;  //10次升级神树
    public GameObject[] Particles;  //神树效果

    public float ParticleScale = 1.2f;//神树光效动画缩放

    public FairyAndRoleAvatar Avatar;  //界面上显示的神树幻灵
    public UILabel FameNumLbl;  //神树界面声望数字显示
    public FairyAndRoleAvatar[] AvatarForTempleCell; //神树幻灵殿上显示的角色
    
    /// <summary>
    /// Set by RefreshUI and stays null until a matching level row is found; SetExpSlider and
    /// OnTreeExpUp read it.
    /// </summary>
    private WDBSheetLine mCurrentTreeLine;  //当前神树等级客户端数据对应行
    /// <summary>
    /// Starts true, so the upgrade particle animation only plays after OnSkipAnimation has toggled
    /// this once.
    /// </summary>
    private bool mIsSkipAnimation = true;   //是否跳过神树升级动画
    private int mCurMoneyCost = -1;         //当前神树升级需消耗金币
    private int mCurFameCost = -1;          //当前神树升级需消耗声望
    private int mCurFairyId = -1;           //当前幻灵的ID
    private int mCurTreeId = -1;            //当前神树的ID

    void Start()
    {
        string path = "Assets/Resources/Maps/W2_jinglingshu.prefab";
        GameObject objMap = Client.Instance.BundleManager.GetAsset(path) as GameObject;
        LevelMgr.Load(string.Empty, objMap);
        Client.Instance.GetAllFairyInfo += OnTreeLevelUp;
        Client.Instance.FairyTreeAddExpEve += OnTreeExpUp;
        Client.Instance.FairyCoinChangeEve += OnFameChange;
        FameNumLbl.text = Client.ClientRole.fairy_coin.ToString();
        // RefreshUI must run before SetExpSlider, because the slider needs mCurrentTreeLine to
        // know the experience cap.
        RefreshUI();
        SetExpSlider(Client.Instance.FairyMgr.CurrentTreeExp);
        Avatar.gameObject.SetActive(true);
        RefreshAvatar();
        StartCoroutine(WaitToAddParticle());
    }

    //延时添加粒子，等粒子挂点加载出来
    IEnumerator WaitToAddParticle()
    {
        yield return 2;
        //等2帧，是因为挂在UI上的粒子需要等此UI渲染好之后，粒子的位置才正确
        if (this == null || gameObject == null)
        {
            yield break;
        }
        GameObject go = GameObject.Find("Middle/Sprite Animation");
        if (go != null)
        {
            SpriteAnimation ani = go.GetComponent<SpriteAnimation>();
            if (ani != null)
            {
                // The completion callback is empty, so nothing is done with the created container.
                Equip.AttacheSpriteAnimationParticle(ani, "dashu6", "root", 1, delegate(ParticleContainer container)
                {
                });
            }
        }
    }

    void OnDestroy()
    {
        // These must match the subscriptions in Start, or the client would keep calling handlers
        // on a destroyed panel.
        Client.Instance.GetAllFairyInfo -= OnTreeLevelUp;
        Client.Instance.FairyTreeAddExpEve -= OnTreeExpUp;
        Client.Instance.FairyCoinChangeEve -= OnFameChange;
        if (Avatar != null && Avatar.gameObject != null)
        {
            Avatar.gameObject.SetActive(false);
        }
        AvatarForTempleCell = null;
    }

    void OnClose()
    {
        // Destroying the object triggers OnDestroy, which unsubscribes the events.
        Destroy(gameObject);
    }

    #region 事件处理

    void OnTreeLevelUp()
    {
        // The tree id is saved before RefreshUI overwrites it. The tip then shows only when the
        // tree itself changed, not on every level-up within the same tree.
        int nOldTreeId = mCurTreeId;
        RefreshUI();
        if (mCurTreeId != nOldTreeId)//神树升级了
        {
            string strFairyName = CDataMgr.Fairy.GetData<string>(mCurFairyId, WDB_Fairy.Name);
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(47128), TreeNameLbl.text, strFairyName));
        }
        SetExpSlider(Client.Instance.FairyMgr.CurrentTreeExp);
    }

    void OnTreeExpUp(S2CTreeExp treeExp)
    {
        if (mIsSkipAnimation == false)
        {
            StartCoroutine(PlayAnimation(treeExp.pro_id));
        }
        // The bar is updated whether or not the animation plays.
        SetExpSlider(treeExp.exp);
        float zoom = CDataMgr.FairyTreePro.GetData<float>(treeExp.pro_id, WDB_FairyTreePro.Zoom);
        int baseExp = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Exp);
        // Rounds half up. For example, a base of 30 with a zoom of 1.25 gives 37.5 + 0.5 = 38,
        // floored to 38.
        int nAdd = Mathf.FloorToInt((float)baseExp * zoom + 0.5f);
        // pro_id is 1-based, so id 1 places the tip at Particles[0].
        TextTip.WorldAdd(CDataMgr.GetText(47127) + nAdd, Particles[treeExp.pro_id - 1].transform.position, gameObject);
    }

    IEnumerator PlayAnimation(int particleId)
    {
        // Over 0.5 s, the chosen particle grows while a copy of "libao_02" flies from it to the
        // avatar texture.
        TweenScale.Begin(Particles[particleId - 1], 0.5f, new Vector3(ParticleScale, ParticleScale, 0.0f));
        GameObject moveParticle = NGUITools.AddParticleByName("libao_02", gameObject);
        moveParticle.transform.localPosition = Particles[particleId - 1].transform.localPosition;
        TweenPosition.Begin(moveParticle, 0.5f, AvatarTex.transform.localPosition);
        // The 0.6 s wait outlasts both 0.5 s tweens, so the scale reset and the destroy happen
        // after they finish.
        yield return new WaitForSeconds(0.6f);
        Vector3 particleOriScale = new Vector3(110.0f, 110.0f, 0.0f);
        Particles[particleId - 1].transform.localScale = particleOriScale;
        Destroy(moveParticle);
    }

    void OnFameChange(long fame)
    {
        FameNumLbl.text = fame.ToString();
    }

    #endregion

    #region 显示设置

    void SetExpSlider(int exp)
    {
        if (mCurrentTreeLine != null)
        {
            int expLevel = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Exp_Level);
            // For example, 40 exp against a cap of 200 sets the slider to 0.2.
            ExpSlider.sliderValue = (float)exp / (float)expLevel;
            ExpLbl.text = string.Format(CDataMgr.GetText(47102), exp, expLevel);
        }
    }

    void RefreshUI()
    {
        if (Client.Instance.FairyMgr == null)
        {
            return;
        }
        // Tree data is kept on the client as a level-row id. Every other value shown here is
        // looked up from that row.
        mCurrentTreeLine = CDataMgr.GetRightMatchLine(CDataMgr.FairyTreeLevel,
            WDB_FairyTreeLevel.ID, Client.Instance.FairyMgr.CurrentTreeLevelId);
        if (mCurrentTreeLine == null)
        {
            return;
        }

        mCurTreeId = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.TreeId);
        string treeName = CDataMgr.FairyTree.GetData<string>(mCurTreeId, WDB_FairyTree.Name);
        TreeNameLbl.text = treeName;
        //显示神树的阶数和等级
        int nSteps = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Steps);
        int nLevel = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Level);
        TreeLevelLbl.text = treeName + string.Format(CDataMgr.GetText(47100), nSteps, nLevel);

        //显示下一阶段神树
        WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.Fairy, WDB_Fairy.TreeId, mCurTreeId);
        int nextFairyId = line.GetData<int>(WDB_Fairy.NextId);
        mCurFairyId = line.GetData<int>(WDB_Fairy.ID);
        if (nextFairyId > 0)
        {
            string icon = CDataMgr.Fairy.GetData<string>(nextFairyId, WDB_Fairy.Icon);
            NextLevelFairy.material = Singleton<TextureMgr>.Instance.GetMaterialFairyHead(icon, NextLevelFairy);
        }
        else//已经到达满级
        {
            string icon = CDataMgr.Fairy.GetData<string>(mCurFairyId, WDB_Fairy.Icon);
            NextLevelFairy.material = Singleton<TextureMgr>.Instance.GetMaterialFairyHead(icon, NextLevelFairy);
            NextLevelLbl.gameObject.SetActive(false);
        }
        //显示升级消耗金币和声望
        mCurMoneyCost = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Money);
        mCurFameCost = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.Renown);
        CostCoinLbl.text = mCurMoneyCost.ToString();
        CostFameLbl.text = mCurFameCost.ToString();
        Avatar.ShowFairyFollower(mCurFairyId, true);
    }

    void OnTreeEffectsShow()
    {
        if (this == null || gameObject == null)
        {
            return;
        }
        GameObject extraAttr = NGUITools.AddChildByResourcesPath("NewUI/NewUIPrefabs/Fairy/FairyExtraAttrUI", transform.parent.gameObject);
        extraAttr.transform.localPosition = new Vector3(-244.32f, 7.5f, -33.0f);
        FairyExtraAttrUI controller = extraAttr.GetComponent<FairyExtraAttrUI>();
        int nTotalLevel = mCurrentTreeLine.GetData<int>(WDB_FairyTreeLevel.ID);
        List<EffectAndNum> effList = new List<EffectAndNum>();
        // Combines the effects of every level row with id 1 up to the current row id. A current id
        // of 5 merges rows 1 to 5.
        for (int i = 1; i <= nTotalLevel; ++i)
        {
            WDBSheetLine l = CDataMgr.FairyTreeLevel.GetData(i);
            EffectAndNum.CombineEffects(ref effList, CDataMgr.GetRightLineEffects(l, WDB_FairyTreeLevel.Effects));
        }
        controller.SetAttrs(effList, null, true);
    }

    void OnFairyTempleShow()
    {
        GameObject fairyTemple = NGUITools.AddChildByResourcesPath("NewUI/NewUIPrefabs/Fairy/FairyTemple", transform.parent.gameObject);
        fairyTemple.transform.localPosition = new Vector3(0f, 0f, -35.0f);
        FairyTempleController controller = fairyTemple.GetComponent<FairyTempleController>();
        if (controller != null)
        {
            // Hands the temple the avatar array set on this panel, so it can display those roles.
            controller.Avatars = AvatarForTempleCell;
        }
    }

    #endregion

    #region 按钮事件

    void OnSkipAnimation()
    {
        // Each call flips the flag, so clicks alternate between playing and skipping the
        // animation.
        mIsSkipAnimation = !mIsSkipAnimation;
    }

    void OnUpExp()
    {
        //判断人物是否有足够的金币和声望
        if (IsEnoughCoinAndFame())
        {
            //服务器通信，通知升级
            CClientSendMessage.SendFairyTreeAddExp();
        }
        else
        {
            Client.DoTishiCentreSimple(47108, 1);
        }
    }

    void OnUpExp10Times()
    {
        // Started by name, so the coroutine runs under the string "QuickUpExp".
        StartCoroutine("QuickUpExp");
    }

    IEnumerator QuickUpExp()
    {
        bool isEnd = false;
        // count starts at 1 and only sends while it is at most 10, which allows up to ten
        // requests, 0.2 s apart.
        int count = 1;
        // Disabling the collider stops this button from receiving clicks while the loop runs, so a
        // second burst cannot start from it.
        UpExp10TimesButton.enabled = false;
        while (!isEnd)
        {
            // Checked before every send, so the burst ends early with a tip as soon as coins or
            // fame fall short.
            if (IsEnoughCoinAndFame())
            {
                if (count <= 10)
                {
                    CClientSendMessage.SendFairyTreeAddExp();
                    count++;
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    isEnd = true;
                }
            }
            else
            {
                isEnd = true;
                Client.DoTishiCentreSimple(47108, 1);
            }
        }
        UpExp10TimesButton.enabled = true;
    }

    bool IsEnoughCoinAndFame()
    {
        // Both resources must meet their costs; either one falling short fails the check.
        if (Client.ClientRole.money >= mCurMoneyCost
            && Client.ClientRole.fairy_coin >= mCurFameCost)
        {
            return true;
        }
        return false;
    }

    #endregion

    private void RefreshAvatar()
    {
        if (Client.ClientRole != null && Avatar != null)
        {
            // Both stay empty strings when no matching item is equipped, and are passed that way
            // to the avatar.
            string strModelOne = string.Empty;
            string strModelTwo = string.Empty;

            CContainer pEquipContainer = Client.Inventory.GetContainerEx(ContainerTypes.TYPE_EQUIPS);
            int nEquipCount = pEquipContainer.GetCapability();
            // Scans every equipment slot. If more than one item matches a part, the last one found
            // wins.
            for (int i = 0; i < nEquipCount; ++i)
            {
                CItem pItem = pEquipContainer.LookItem(i);
                if (pItem == null || pItem.Const == null)
                {
                    continue;
                }

                int iPartID = pItem.Const.GetPartID();
                if (iPartID == EquipSlot.WEAPON)//武器
                {
                    strModelOne = pItem.Const.GetEquipModel();
                }
                else if (iPartID == EquipSlot.BODY)//衣服
                {
                    strModelTwo = pItem.Const.GetEquipModel();
                }
            }

            // The body model is passed before the weapon model, and the avatar is shown in its
            // sleep action.
            Avatar.InitRoleAvatar(Client.ClientRole, ROLE_ACTION.ROLE_ACT_SLEEP, strModelTwo, strModelOne);
        }
    }

    void Update()
    {
        // Drives the client's per-frame update for as long as this panel exists.
        Client.Instance.Update();
    }

}
