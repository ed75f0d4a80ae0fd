/*
 * Shows the entry panel for the current stage: title, power value, stamina cost, drop items and,
 * on level 2, the daily challenge count with a buy option. Awake caches the stage from the battle
 * manager and the enter button's original x. Start picks a layout from the zodiac flag and the
 * stage level, fills the items, and subscribes to the client's count-purchase and stamina-purchase
 * events, which OnDestroy removes. SetZodiacClick has to be called before Start for the zodiac
 * layout to apply. SetEnterButtomPos moves the enter button between its original x and a fixed x,
 * depending on whether the auto-fight button is shown.
 */
using UnityEngine;

public class SceneUI : MonoBehaviour
{
    public UILabel m_Title;

    public UILineFlowLayout TitleLayout;

    public UILabel m_Type;

    public UILabel m_DiffTitle;

    public UILabel m_Count;

    public GameObject m_Item;

    public GameObject m_ItemPrefab;

    public GameObject m_AutoPlayButton;

    public GameObject m_EnterButton;

    public GameObject m_BuyScene;

    public GameObject[] BagList;

    public GameObject m_Top;

    public UILabel m_GateDescLbl;

    public UILabel CostNumLabel;

    public UILabel[] LevelLabelList;

    private Transform m_ItemTrans;

    private float mEnterButtonOriginPosX;

    public string heroAllCount = "2";

    private ZodiacOnClick zodiacClick;

    private string m_Desc = string.Empty;

    private bool isZodiacBattle;

    private bool isCanAutoFight;

    private GameScene mCurScene;

    /// <summary>
    /// Switches the panel to the zodiac layout; the stored callback then replaces the normal enter
    /// request in EnterScene.
    /// </summary>
    public void SetZodiacClick(string desc, ZodiacOnClick click)
    {
        this.m_Desc = desc;
        this.isZodiacBattle = true;
        this.zodiacClick = click;
    }

    /// <summary>
    /// Shows the auto-fight button and wires it to the given callback, reading the scene ID at
    /// click time. It also sets isCanAutoFight, which Start checks against the VIP auto-fight
    /// permission.
    /// </summary>
    public void SetAutoFightDelegate(ZodiacOnClick click)
    {
        this.isCanAutoFight = true;
        this.m_AutoPlayButton.SetActive(true);
        BoxCollider boxCollider = this.m_AutoPlayButton.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }

        this.SetEnterButtomPos(true);
        Button.SetDelegateToButton(this.m_AutoPlayButton, () =>
        {
            click.Invoke(Client.CurrentScene.ID);
        });
    }

    void Awake()
    {
        this.m_ItemTrans = this.m_Item.transform;
        this.m_Count.text = string.Empty;
        // Saved before any layout change so that SetEnterButtomPos can restore the button's
        // original x.
        this.mEnterButtonOriginPosX = m_EnterButton.transform.localPosition.x;
        this.mCurScene = Client.BattleMgr.GetScene(Client.CurrentScene.ID);
    }

    /// <summary>
    /// Called from Start after the layout branch, so its auto-fight setup for passed stages
    /// overrides the hiding done earlier in Start or TheCountOfHero.
    /// </summary>
    private void SetItemUI()
    {
        NGUITools.RemoveChild(this.m_ItemTrans);
        if (this.mCurScene != null)
        {
            this.m_Title.text = this.mCurScene.Name;

            this.TitleLayout.RefreshNow();

            int sceneValue = 0;
            // Level 2 shows the sweep power value; every other level shows the recommended power.
            if (Client.CurrentScene.Level == 2)
            {
                sceneValue = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.SweepPower);
                this.m_Type.text = string.Format("{0}  {1}", CDataMgr.GetText(30179), sceneValue);
            }
            else
            {
                sceneValue = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.RecommendPower);
                this.m_Type.text = string.Format("{0}  {1}", CDataMgr.GetText(4028), sceneValue);
            }

            // Passed stages outside zodiac mode get the auto-fight button that opens the AutoFight
            // UI.
            if (Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID) && !this.isZodiacBattle)
            {
                this.SetAutoFight();
            }

            this.CostNumLabel.text = this.GetCostNumLabel() + "(" + CDataMgr.GetText(47210) + Client.ClientRole.stamina + ")";

            for (int i = 0; i < this.LevelLabelList.Length; i++)
            {
                this.LevelLabelList[i].gameObject.SetActive(false);
            }

            // index counts every drop entry, including -1 entries that AddItem skips, so the
            // clearing loop starts after the last drop slot.
            int index = 0;
            for (int j = 0; j < this.mCurScene.SceneDropList.Count; j++)
            {
                this.AddItem(j, this.mCurScene.SceneDropList[j]);
                index++;
            }

            // 关卡所有物品 对背包进行清0
            for (int i = index; i < BagList.Length; i++)
            {
                // With two drops and six cells, cells 2 and 3 stay visible but empty, while cells
                // 4 and 5 are hidden.
                ItemCellData data = BagList[i].GetComponent<ItemCellData>();
                data.SetItemData(null);
                if (i >= 4)
                {
                    // 前面四个是固定的
                    GameObjectOperator.SetGameObjectUnActive(data);
                }
            }
        }
    }

    void Start()
    {
        if (this.isZodiacBattle)
        {
            this.m_Top.SetActive(false);
            this.m_GateDescLbl.text = this.m_Desc;

            // isCanAutoFight is true only if SetAutoFightDelegate ran before Start; the VIP check
            // then decides both the button's visibility and the enter button's position.
            if (this.isCanAutoFight)
            {
                this.SetEnterButtomPos(Client.VipMgr.CanAutoFight());
                this.m_AutoPlayButton.SetActive(Client.VipMgr.CanAutoFight());
            }
            else
            {
                this.SetEnterButtomPos(false);
                this.m_AutoPlayButton.SetActive(false);
            }
        }
        else
        {
            this.m_Top.SetActive(true);
            this.m_AutoPlayButton.SetActive(false);
            // Level 2 shows challenge counts and may show the buy button; other levels hide the
            // buy button and move the enter button to the fixed x.
            if (Client.CurrentScene.Level == 2)
            {
                this.m_DiffTitle.text = string.Format("{0}  {1}", CDataMgr.GetText(8258), CDataMgr.GetText(8347));
                TheCountOfHero();
            }
            else
            {
                this.m_DiffTitle.text = string.Format("{0}  {1}", CDataMgr.GetText(8258), CDataMgr.GetText(2006));
                this.SetEnterButtomPos(false);
                this.m_BuyScene.SetActive(false);
            }
        }

        this.SetItemUI();
        // Both handlers are added after the first fill and are removed in OnDestroy, because
        // Client.Instance keeps holding the delegates.
        Client.Instance.BuySceneCount += this.TheCountOfHero;
        Client.Instance.StaminaBuySuccess += this.BuyStaminaSuccess;
    }

    void OnDestroy()
    {
        Client.Instance.BuySceneCount -= this.TheCountOfHero;
        Client.Instance.StaminaBuySuccess -= this.BuyStaminaSuccess;
    }

    /// <summary>
    /// Refreshes only the cost label, so the stamina shown after a purchase is current.
    /// </summary>
    void BuyStaminaSuccess()
    {
        this.CostNumLabel.text = this.GetCostNumLabel() + "(" + CDataMgr.GetText(47210) + Client.ClientRole.stamina + ")";
    }

    /// <summary>
    /// For hero difficulty with a battle-manager CostTili other than -1, the text is a config
    /// prefix plus the cost scaled by CostTili as a percentage and rounded up. For example,
    /// CostTili 50 on cost 5 gives 2.5, shown as 3. Otherwise the plain table cost is shown.
    /// </summary>
    private string GetCostNumLabel()
    {
        int cost = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.CostTili);

        string result = string.Empty;
        if (Client.BattleMgr.CostTili != -1 && this.mCurScene.Difficulty == GameScene.ESceneDifficulty.E_SD_Hero)
        {
            string str = CDataMgr.GameConfig.GetData<string>(130, WDB_GameConfig.Param2);
            result = str + Mathf.Ceil(Client.BattleMgr.CostTili * cost / 100.0F);
        }
        else
        {
            result = cost.ToString();
        }

        return result + CDataMgr.GetText(EClientText.E_CT_43);
    }

    /// <summary>
    /// A drop of -1 leaves the cell untouched. Equipment shows its use level and is stored as
    /// CEquipItem. Poker relics show a PokerModel name, which overwrites the level text if an item
    /// is both.
    /// </summary>
    private void AddItem(int index, int itemId)
    {
        if (itemId == -1)
        {
            return;
        }

        ItemCellData data = BagList[index].GetComponent<ItemCellData>();

        GameObjectOperator.SetGameObjectActive(data);

        CItem item = new CItem(itemId);
        item.Init(itemId);

        data.SetItemQuality(item);

        if (item.IsEquip())
        {
            this.LevelLabelList[index].text = "Lv" + item.GetUseLevel();
            this.LevelLabelList[index].gameObject.SetActive(true);
        }
        if (item.IsPokerRelic())
        {
            this.LevelLabelList[index].text = new PokerModel(item.GetPara1()).PokerName;
            this.LevelLabelList[index].gameObject.SetActive(true);
        }

        if (item.IsEquip())
        {
            data.SetItemData(new CEquipItem(itemId));
        }
        else
        {
            data.SetItemData(item);
        }
    }

    void OnChoosedButton(object data)
    {

    }

    /// <summary>
    /// The total is the table Number plus the purchases (count2). found stays true when no list
    /// entry matches, and the label then shows 3 as the used value.
    /// </summary>
    void TheCountOfHero()
    {
        int heroCount = 0; // 英雄已经挑战次数
        int buyCount = 0; // 购买次数
        bool found = true;
        foreach (net_protocol.PBCount pC in Client.Instance.m_HeroDayCountList)
        {
            if (pC.id == Client.CurrentScene.ID)
            {
                found = false;
                heroCount = pC.count;
                buyCount = pC.count2;
                break;
            }
        }

        this.m_Count.gameObject.SetActive(true);
        int allCount = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Number) + buyCount; // 总次数
        if (found)
        {
            this.m_Count.text = string.Format("(3/{0:d})", allCount);
        }
        else
        {
            this.m_Count.text = string.Format("({0:d}/{1:d})", heroCount, allCount);
        }

        // Gray only when an entry exists and its count is zero or less; otherwise green.
        if (heroCount <= 0 && !found)
        {
            this.m_Count.color = Color.gray;
        }
        else
        {
            this.m_Count.color = Color.green;
        }

        // The buy button appears when VIP allows buying and a matching entry has no count left, or
        // whenever purchases were already made. The enter button then returns to its original x.
        if ((Client.VipMgr.CanBuyScene() && heroCount <= 0 && !found) || buyCount > 0)
        {
            this.m_BuyScene.gameObject.SetActive(true);
            this.SetEnterButtomPos(true);
        }
        else
        {
            this.m_BuyScene.gameObject.SetActive(false);
            this.SetEnterButtomPos(false);
        }

        if (!this.isZodiacBattle)
        {
            // Hides auto-fight unless the stage is level 2 and passed; this also runs on each
            // BuySceneCount event.
            if (Client.CurrentScene.Level != 2 || !Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID))
            {
                m_AutoPlayButton.SetActive(false);
            }
        }
    }

    private void EnterScene()
    {
        // 如果有回调，则触发回调处理
        if (this.zodiacClick != null)
        {
            this.zodiacClick.Invoke(Client.CurrentScene.ID);
            return;
        }

        // Entry is blocked below the table unlock level. The request then carries the stamina cost
        // scaled the same way as in GetCostNumLabel, so the label and the request agree.
        int reqLevel = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.UnLockLevel);
        if (Client.ClientRole.level < reqLevel)
        {
            // 玩家达到XX级后解锁
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), reqLevel), 1);
            return;
        }

        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
        int needTiLi = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.CostTili);
        if (Client.BattleMgr.CostTili != -1 && this.mCurScene.Difficulty == GameScene.ESceneDifficulty.E_SD_Hero)
        {
            needTiLi = (int)Mathf.Ceil(Client.BattleMgr.CostTili * needTiLi / 100.0F);
        }
        CClientSendMessage.SendEnterScene(Client.CurrentScene.ID, needTiLi);

        Client.BattleMgr.GuideScene = -1; // 重置新手引导
    }

    /// <summary>
    /// Sends the enter request without a stamina value, unlike EnterScene.
    /// </summary>
    private void AutoPlay()
    {
        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
        CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
    }

    private void BuyScene()
    {
        if (Client.VipMgr.CanBuyScene())
        {
            int buyCount = 0;
            foreach (net_protocol.PBCount pC in Client.Instance.m_HeroDayCountList)
            {
                if (pC.id == Client.CurrentScene.ID)
                {
                    buyCount = pC.count2;
                    break;
                }
            }

            int base_Replay_Warno = CDataMgr.GetGameConfigByIndex(74);
            int base_Replay_Warno_Add = CDataMgr.GetGameConfigByIndex(75);
            // The price grows linearly with past purchases; for example, config values 20 and 10
            // with two purchases cost 40. The buy request is sent only from the diamond-check
            // callback.
            int replay_WarNo = base_Replay_Warno + buyCount * base_Replay_Warno_Add;
            ClientOperator.CheckBlueAndRedDiamond(replay_WarNo,
            CDataMgr.GetText(EClientText.E_CT_2024),
            () => {
                CClientSendMessage.SendBuySceneDayCount(Client.CurrentScene.ID);
            },
            true);
        }
        else
        {
            Client.DoTishiCentreSimple(49);
        }
    }

    /// <summary>
    /// Unlike SetAutoFightDelegate, the button opens the AutoFight UI instead of invoking a
    /// callback.
    /// </summary>
    public void SetAutoFight()
    {
        this.m_AutoPlayButton.SetActive(true);
        BoxCollider boxCollider = this.m_AutoPlayButton.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }

        this.SetEnterButtomPos(true);
        Button.SetDelegateToButton(m_AutoPlayButton, ShowAutoFightUIandHideSelf);
    }

    private void ShowAutoFightUIandHideSelf()
    {
        Client.DoUINodeShow("AutoFight");
        // Deactivating fires OnDisable, which destroys this panel.
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Any deactivation destroys the object, so the panel is rebuilt rather than reactivated.
        GameObject.Destroy(this.gameObject);
    }

    void OnClose()
    {
        GameObjectOperator.SetGameObjectUnActive(this.gameObject);
    }

    /// <summary>
    /// false puts the enter button at x -6.5; true restores the x saved in Awake. Only x changes.
    /// </summary>
    void SetEnterButtomPos(bool isShowAutoButton)
    {
        Vector3 pos = m_EnterButton.transform.localPosition;
        if (!isShowAutoButton)
        {
            pos.x = -6.5F;
        }
        else
        {
            pos.x = this.mEnterButtonOriginPosX;
        }
        m_EnterButton.transform.localPosition = pos;
    }
}
