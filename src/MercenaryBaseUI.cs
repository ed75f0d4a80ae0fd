/*
 * Shows the mercenary whose slot is held in Client.MercenaryMgr.ViewMercenarySlotId, and lets the
 * player change which slot that is and spend on encouragement. MercenaryCell writes
 * ViewMercenarySlotId on click and raises the RefreshMercenary event. MercenaryBaseUI and
 * MercenaryCheerUI both listen to that event, then reload their labels and buttons for the new
 * slot. MercenaryBaseUI also passes item create, set and delete events to an equip controller,
 * which it rebuilds whenever the viewed slot changes. Server replies arrive as Client events,
 * which fill the same labels or open detail prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class MercenaryBaseUI : MonoBehaviour, IEquipPartOwner
{
    /// <summary>
    /// Mercenary for the viewed slot, as last loaded by RefreshUI; it stays null when that slot
    /// holds no mercenary.
    /// </summary>
    private Mercenary mer;
    /// <summary>
    /// Handles the equip cells for one slot; RefreshUI replaces it when the viewed slot differs
    /// from m_curSlot.
    /// </summary>
    private MercenaryEquipController mPartEquipControl;

    public UILabel mercenaryName;
    public UILabel fightNum;
    public UISlider expBar;
    public UILabel expLable;
    public UILabel m_AddEffectLbl;  //增加属性/被雇佣 label
    public UILabel m_AddCombatLbl;  //提升战力 label
    public MercenaryEquipItem[] m_Items;
    public GameObject m_AvatarParent;
    public GameObject m_AvatarPrefab;
    private MercenaryAvatar avatar;
    public UITexture m_Texture;
    public UILabel m_GemLevel;
    public AudioClip equipOnSound;
    public AudioClip equipOffSound;
    public GameObject activeBtn;      //佣兵激活按钮
    public GameObject soulBtn;      //魂力按钮
    public GameObject soulInfoBtn;      //魂力信息按钮
    /// <summary>
    /// Slot of the mercenary last shown; it is updated only when a mercenary was found, so an empty
    /// slot leaves the previous value.
    /// </summary>
    private int m_curSlot = -1;

    /// <summary>
    /// Fills m_Items lazily from child MercenaryEquipItem components when the inspector left it
    /// unset, then returns the same array on later calls.
    /// </summary>
    ItemCellData[] IEquipPartOwner.GetItemCells()
    {
        if (m_Items == null)
        {
            m_Items = gameObject.transform.GetComponentsInChildren<MercenaryEquipItem>();
        }

        return m_Items;
    }

    EquipDeCraftCellController[] IEquipPartOwner.GetCraftCells()
    {
        return null;
    }

    void IEquipPartOwner.SetEquipAvatar(CItem equip)
    {
    }

    void IEquipPartOwner.ClearEquipAvator(int partID)
    {
    }


    void IEquipPartOwner.SetEquipGroupAvatar(int equipGroupId)
    {

    }

    /// <summary>
    /// Subscribes to the Client events this panel reacts to, then seeds ActiveMerState from the
    /// data count so SetActiveBtn has a value before Start runs.
    /// </summary>
    void Awake()
    {
        Client.OnRefreshMercenary refreshEvent = new Client.OnRefreshMercenary(RefreshUI);
        Singleton<Client>.Instance.RefreshMercenary += refreshEvent;

        Client.OnItemSet clientOnItemSet = new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemSet += clientOnItemSet;
        Client.OnItemDeleted clientOnItemDeleted = new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemDeleted += clientOnItemDeleted;
        Client.OnItemCreated clientOnItemCreated = new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemCreated += clientOnItemCreated;
        Singleton<Client>.Instance.DataCountUpdate += RefreshActiveMer;
        Singleton<Client>.Instance.MercenarySoulOpen += RefreshSoulBtn;
        Singleton<Client>.Instance.MercenarySoulAttr += ShowMerSoulAttr;

        if (Client.MercenaryMgr != null)
        {
            Client.MercenaryMgr.ActiveMerState = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.ACTIVE_MER);
        }
    }

    /// <summary>
    /// Removing a freshly built delegate still detaches the handler, because C# delegate removal
    /// matches on target and method, not on instance. The avatar object made by InitMercenary is
    /// destroyed here and its parent hidden.
    /// </summary>
    void OnDestroy()
    {
        Client.OnRefreshMercenary refreshEvent = new Client.OnRefreshMercenary(RefreshUI);

        Singleton<Client>.Instance.RefreshMercenary -= refreshEvent;

        Client.OnItemSet clientOnItemSet = new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemSet -= clientOnItemSet;
        Client.OnItemDeleted clientOnItemDeleted = new Client.OnItemDeleted(OnItemDeleted);
        Singleton<Client>.Instance.ItemDeleted -= clientOnItemDeleted;
        Client.OnItemCreated clientOnItemCreated = new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemCreated -= clientOnItemCreated;
        Singleton<Client>.Instance.DataCountUpdate -= RefreshActiveMer;
        Singleton<Client>.Instance.MercenarySoulOpen -= RefreshSoulBtn;
        Singleton<Client>.Instance.MercenarySoulAttr -= ShowMerSoulAttr;

        if (avatar != null)
        {
            Destroy(avatar.gameObject);
            avatar = null;
        }

        if (m_AvatarParent != null)
        {
            m_AvatarParent.SetActive(false);
        }
    }



    void OnGemBtn()
    {
        CClientSendMessage.SendGemResponseCost(Client.MercenaryMgr.ViewMercenarySlotId);
    }

    void SetEquipBtnState()
    {
        // The true argument includes inactive children, so a controller that is currently hidden
        // can still be found and switched on.
        EquipResonateController[] equipResonateCtls = GetComponentsInChildren<EquipResonateController>(true);

        // The resonate control is hidden while the guide has not opened "EquipBtn" or the role
        // level is below game config 86; both conditions must pass to show it.
        if (!Client.GuideMgr.ButtonOpened("EquipBtn") || Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(86))
        {
            GameObjectOperator.SetGameObjectUnActive(equipResonateCtls[0]);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(equipResonateCtls[0]);
        }
    }

    public void RefreshAvatar()
    {
    }

    /// <summary>
    /// RefreshUI runs before SetEquipBtnState so the controller and the mercenary are set up when
    /// the panel first appears.
    /// </summary>
    void Start()
    {
        RefreshUI();
        SetEquipBtnState();
    }

    void RefreshUI()
    {
        // The controller is rebuilt on the first refresh and whenever the viewed slot changes; its
        // second argument is 24 plus the slot id, so each slot gets a different value.
        if (mPartEquipControl == null || m_curSlot != Client.MercenaryMgr.ViewMercenarySlotId)
        {
            mPartEquipControl = new MercenaryEquipController(gameObject, 24 + Client.MercenaryMgr.ViewMercenarySlotId, this, equipOnSound, equipOffSound);
            mPartEquipControl.Enable();
        }

        mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);

        if (mer != null)
        {
            if (m_AvatarParent == null)
            {
                m_AvatarParent = GameObject.Find("MercenaryAvatar_1");
            }
            // The avatar parent can be found by name in the scene; if the search fails, the avatar
            // is skipped but the labels are still filled.
            if (m_AvatarParent != null)
            {
                MercenaryClubUI.InitMercenary(mer.MercenaryID, ref m_AvatarParent, ref m_Texture, ref avatar, ref m_AvatarPrefab);
            }


            m_curSlot = mer.SlotID;
            mercenaryName.text = ColorOperation.MakeRoleNameYellowColor("Lv." + mer.Level) + " " + CDataMgr.Mercenary_Rorm.GetData<string>(mer.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
            fightNum.text = mer.MercenaryAttr.combat_power.ToString();
            // The combat rate is divided by 100 before the percent sign is appended.
            m_AddEffectLbl.text = CDataMgr.GetText(12125) + CDataMgr.GetText(46309) + mer.GetMercenaryAddCombatRate(mer.MercenaryID) / 100 + "%";

            // A combat bonus is shown only when this mercenary's ID appears in the current battle
            // list; in every other case, including a null list, the label shows 0.
            if (Client.MercenaryMgr.CurBattleMercenary != null)
            {
                Mercenary mercenary = Client.MercenaryMgr.CurBattleMercenary.Find(battleMercenary =>
                {
                    if (battleMercenary.MercenaryID == mer.MercenaryID)
                    {
                        return true;
                    }
                    return false;
                });
                if (mercenary != null)
                {
                    m_AddCombatLbl.text = CDataMgr.GetText(46310) + " " + mer.GetAddToRoleCombat(mer.MercenaryID);
                }
                else
                {
                    m_AddCombatLbl.text = CDataMgr.GetText(46310) + " " + "0";
                }
            }
            else
            {
                m_AddCombatLbl.text = CDataMgr.GetText(46310) + " " + "0";
            }

            // The gem resonance label's parent is shown once the role reaches game config 196;
            // without resonance data for the slot, the label keeps its previous text.
            if (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(196))
            {
                GameObjectOperator.SetGameObjectActive(m_GemLevel.transform.parent);
                PBGemResonance gemResonance = Client.GemStoneMgr.GetGemResponance(Client.MercenaryMgr.ViewMercenarySlotId);
                if (gemResonance != null)
                {
                    m_GemLevel.text = "+" + gemResonance.level;
                }
            }
            RefreshExpLevel();
        }
        // These button updates run even when no mercenary was found, so the buttons follow the
        // current slot state.
        SetActiveBtn();
        SetSoulBtn();
        SetSoulInfoBtn();
    }

    void OnQuestionTip()
    {
        int hintID = 12124;

        List<int> l = new List<int>();
        l.Add(12129);
        l.Add(12130);
        l.Add(12131);
        l.Add(12132);

        Client.DoOpenQuestionTips(hintID, l);
    }


    /// <summary>
    /// 一键装备
    /// </summary>
    void OnOneKeyEquipBtn()
    {
        // The one-key equip runs as the callback of the VIP AutoEquip privilege action, not
        // directly.
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoEquip, () =>
        {
            Client.MercenaryMgr.DoOneKeyEquip();
        });
    }

    //激活佣兵
    void OnActiveMer()
    {
        if (Client.MercenaryMgr == null)
        {
            Debug.Log("Client.MercenaryMgr == null");
            return;
        }
        // Any state other than 1 counts as not yet activated, so a confirm box quoting the cost
        // from game config 338 is shown; state 1 shows tip 30019 instead.
        if (Client.MercenaryMgr.ActiveMerState != 1)
        {
            MessageBox mb = new MessageBox();
            mb.Show(string.Format(CDataMgr.GetText(47649), CDataMgr.GameConfig.GetData<int>(338, WDB_GameConfig.Param)), gameObject, delegate
            {
                // Coins are checked when the player confirms, not when the box opens, so the value
                // used is the balance at that moment.
                if (Client.ClientRole.coin >= CDataMgr.GameConfig.GetData<int>(338, WDB_GameConfig.Param))
                {
                    CClientSendMessage.SendActiveMer();
                }
                else
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(5205), 2);
                }
            });
        }
        else
        {
            Client.DoTishiCentreSimple(30019, 1);
        }
    }

    void RefreshActiveMer(DataCountEnum data)
    {
        if (data == DataCountEnum.ACTIVE_MER)
        {
            if (Client.MercenaryMgr != null)
            {
                Client.MercenaryMgr.ActiveMerState = Singleton<Client>.Instance.QueryDataCountByEnum(data);
            }
        }
        // This runs only for ACTIVE_MER updates. When the state is 1, it shows the tip and
        // refreshes the button.
        if (data == DataCountEnum.ACTIVE_MER && Client.MercenaryMgr != null && Client.MercenaryMgr.ActiveMerState == 1)
        {
            Client.DoTishiCentreSimple(30019, 1);
            SetActiveBtn();
        }
    }

    /// <summary>
    /// 设置佣兵激活按钮
    /// </summary>
    void SetActiveBtn()
    {
        // The button is hidden first and shown only when activation is still pending, exactly two
        // mercenaries exist, and the viewed slot is not 0.
        activeBtn.SetActive(false);
        if (Client.MercenaryMgr.ActiveMerState != 1 && Client.MercenaryMgr.MercenaryList.Count == 2 && Client.MercenaryMgr.ViewMercenarySlotId != 0)
        {
            activeBtn.SetActive(true);
        }
    }


    /// <summary>
    /// 刷新魂力状态
    /// </summary>
    void RefreshSoulBtn(int slotId)
    {
        // The soul-open flag is set only when the event's slot matches the shown mercenary; both
        // buttons are updated either way.
        if (slotId == mer.SlotID)
        {
            mer.SoulIsOpen = true;
        }
        SetSoulBtn();
        SetSoulInfoBtn();
    }

    /// <summary>
    /// 设置佣兵魂力激活按钮
    /// </summary>
    void SetSoulBtn()
    {
        // With no soulBtn assigned, nothing is changed. Otherwise the button starts hidden and is
        // shown only for a loaded mercenary whose soul is not yet open.
        if (soulBtn == null)
        {
            return;
        }
        soulBtn.SetActive(false);
        if (mer == null)
        {
            return;
        }
        if (!mer.SoulIsOpen)
        {
            soulBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 魂力信息按钮
    /// </summary>
    void SetSoulInfoBtn()
    {
        // The info button is hidden here on every call, whatever the mercenary's state.
        soulInfoBtn.SetActive(false);
    }

    void RefreshExpLevel()
    {
        int level = mer.Level;
        long exp = mer.MercenaryExp;

        // The bar and label are reset to zero first, so they are never left showing another
        // mercenary's values.
        expBar.sliderValue = 0;

        expLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), 0, 0);

        long levelExp = CDataMgr.Mercenary_Exp.GetData<long>(level, WDB_Mercenary_Exp.Experience);
        // A value of -1 from the mercenary experience table takes the else branch.
        if (levelExp != -1)
        {
            expBar.sliderValue = ((float)exp) / ((float)levelExp);
            expLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), exp, levelExp);
        }
        else
        {
            // The else branch reads the general Exp table at level minus one and puts that value
            // on both sides, so the bar fills completely and the label reads N/N.
            levelExp = CDataMgr.Exp.GetData<long>(level - 1, CExpField.Experience);
            expBar.sliderValue = ((float)levelExp) / ((float)levelExp);
            expLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), levelExp, levelExp);
        }
    }

    public void OnOpenBag()
    {
        // A view slot of -1 means no mercenary is selected, so the bag is not opened.
        if (Client.MercenaryMgr.ViewMercenarySlotId == -1)
        {
            return;
        }

        string name = "Prefab/UI/MercenaryBagUI";
        var prefab = (GameObject)Resources.Load(name, typeof(GameObject));
        // functionList and bagID are set on the loaded prefab before AddChild creates the instance
        // from it.
        MercenaryBagUI ui = prefab.GetComponent<MercenaryBagUI>();
        List<int> functionIDList = new List<int>();
        functionIDList.Add(20);
        functionIDList.Add(2800);
        ui.functionList = functionIDList;
        ui.bagID = 1;

        NGUITools.AddChild(this.gameObject, prefab);
    }

    public void OnOpenDetail()
    {
        string name = "Prefab/UI/MercenaryDetailUI";
        var prefab = (GameObject)Resources.Load(name, typeof(GameObject));
        GameObject go = NGUITools.AddChild(this.gameObject, prefab);
        Vector3 position = go.transform.localPosition;
        // Only the y position of the new detail panel changes; x and z keep the values AddChild
        // produced.
        position.y = 48.55f;
        go.transform.localPosition = position;
    }

    /// <summary>
    /// These three handlers pass item events to the equip controller that RefreshUI created.
    /// </summary>
    void OnItemSet(CItem item, int src_slot)
    {
        mPartEquipControl.OnItemSet(item, src_slot);
    }

    void OnItemDeleted(CItem item, int slot)
    {
        mPartEquipControl.OnItemDeleted(item, slot);
    }

    void OnItemCreated(CItem item)
    {
        mPartEquipControl.OnItemCreated(item);
    }

    //开启魂力按钮
    void OnSoulBtn()
    {
        string name = "Prefab/UI/SoulActiveConfirmTip";
        var prefab = (GameObject)Resources.Load(name, typeof(GameObject));
        GameObject go = NGUITools.AddChild(this.gameObject, prefab);
        Vector3 position = go.transform.localPosition;
        position.y = 48.55f;
        // Besides the shared y offset, the confirm tip is placed at z -50.
        position.z = -50f;
        go.transform.localPosition = position;
    }

    /// <summary>
    /// 魂力信息按钮
    /// </summary>
    void OnSoulInfo()
    {
        // This only sends the request; the reply arrives through the MercenarySoulAttr event,
        // which calls ShowMerSoulAttr.
        CClientSendMessage.SendMercenarySoulAttr(mer.SlotID);
    }

    void ShowMerSoulAttr(PlayerBattleAttr attr)
    {
        // The received attributes are stored on the shown mercenary before the detail prefab is
        // added, so that panel can read them from mer.
        mer.MerSoulAttr = attr;
        string name = "Prefab/UI/MerSoulDetailUI";
        var prefab = (GameObject)Resources.Load(name, typeof(GameObject));
        GameObject go = NGUITools.AddChild(this.gameObject, prefab);
        Vector3 position = go.transform.localPosition;
        position.y = 48.55f;
        position.z = -15f;
        go.transform.localPosition = position;
    }
}



public class MercenaryCell : MonoBehaviour
{

    public UISlicedSprite[] OutLights;
    public UILabel m_Battle;
    public UITexture m_Texture;

    /// <summary>
    /// Holds the mercenary's SlotID, not its MercenaryID, and is compared with the slot ids in
    /// MercenaryMgr.
    /// </summary>
    private int m_MercenaryID;
    /// <summary>
    /// Quality from the Mercenary_Rorm table, set in SetMercenary and read by checkRank.
    /// </summary>
    private int rank;

    void Awake()
    {
        Client.OnRefreshMercenary refereshEvent = new Client.OnRefreshMercenary(RefreshState);
        Singleton<Client>.Instance.RefreshMercenary += refereshEvent;
    }

    void OnDestroy()
    {
        Client.OnRefreshMercenary refereshEvent = new Client.OnRefreshMercenary(RefreshState);
        Singleton<Client>.Instance.RefreshMercenary -= refereshEvent;
    }

    /// <summary>
    /// Each time the cell is enabled, all highlight sprites are turned off; SetMercenary or
    /// RefreshState turn them back on for the matching slot.
    /// </summary>
    void OnEnable()
    {
        int lightCount = OutLights.Length;
        for (int i = 0; i < lightCount; i++)
        {
            OutLights[i].enabled = false;
        }
    }

    public void SetMercenary(Mercenary mer)
    {
        if (mer == null)
        {
            return;
        }

        m_MercenaryID = mer.SlotID;

        //出战或休息
        if (mer.Selected > 0)
        {
            m_Battle.text = CDataMgr.GetText(EClientText.E_CT_12003);
            m_Battle.color = new Color(111f / 255f, 255f / 255f, 32f / 255f);
        }
        else
        {
            m_Battle.text = CDataMgr.GetText(EClientText.E_CT_12004);
            m_Battle.color = new Color(255f / 255f, 248f / 255f, 231f / 255f);
        }

        rank = CDataMgr.Mercenary_Rorm.GetData<int>(mer.MercenaryID, WDB_Mercenary_Rorm.Quality);

        // On setup, the highlight follows CurMercenarySlotId, while RefreshState later compares
        // against ViewMercenarySlotId.
        if (Client.MercenaryMgr.CurMercenarySlotId == m_MercenaryID)
        {
            int lightCount = OutLights.Length;
            for (int i = 0; i < lightCount; i++)
            {
                OutLights[i].enabled = true;
            }
        }


        Debug.Log("mer.MercenaryID: " + mer.MercenaryID);
        string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetData<string>(mer.MercenaryID, WDB_Mercenary_Rorm.MercenaryIcon);
        this.m_Texture.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_Texture, TextureMgr.TextureResizeType.ResizeBasedOnWidth);
        m_Texture.depth = 20;
    }

    /// <summary>
    /// Runs on every RefreshMercenary event and lights the cell only when its slot is the viewed
    /// slot.
    /// </summary>
    void RefreshState()
    {
        if (m_MercenaryID == Client.MercenaryMgr.ViewMercenarySlotId)
        {
            int lightCount = OutLights.Length;
            for (int i = 0; i < lightCount; i++)
            {
                OutLights[i].enabled = true;
            }
        }
        else
        {
            int lightCount = OutLights.Length;
            for (int i = 0; i < lightCount; i++)
            {
                OutLights[i].enabled = false;
            }
        }
    }

    void OnClick()
    {
        // Clicking the cell that is already viewed opens its tooltip. Clicking another cell
        // switches the view only if checkRank allows it, then raises RefreshMercenary so every
        // listener reloads.
        if (Client.MercenaryMgr.ViewMercenarySlotId == m_MercenaryID)
        {
            Client.DoMercenaryToolTips(this.gameObject);
        }
        else
        {
            if (checkRank())
            {
                Client.MercenaryMgr.ViewMercenarySlotId = m_MercenaryID;

                // 抛出通知界面刷新消息
                Client.DoRefreshMercenary();
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_12097), 0);
            }
        }
    }

    /// <summary>
    /// 检查该佣兵是否可再切换
    /// </summary>
    public bool checkRank()
    {
        // Switching is refused only when quality is below game config 9 and
        // MercenaryDetailUI.m_UIFlag is 5; for example, rank 3 against a threshold of 4 with the
        // flag at 5 returns false.
        if (rank >= CDataMgr.GameConfig.GetData<int>(9, WDB_GameConfig.Param))
        {
            return true;
        }
        if (MercenaryDetailUI.m_UIFlag != 5)
        {
            return true;
        }
        return false;
    }
}


//佣兵战意UI

public class MercenaryCheerUI : MonoBehaviour
{

    public UILabel m_OldAttack;
    public UILabel m_OldPhyDef;
    public UILabel m_Oldintelligence;
    public UILabel m_OldMagDef;
    public UILabel m_OldAllAttr;            // 【原属性 N】
    public UILabel m_OldAttackLbl;
    public UILabel m_NewStr;
    public UILabel m_NewBrain;
    public UILabel m_Newintelligence;
    public UILabel m_NewDefence;
    public UILabel m_NewAllAttr;            // 当前属性附加 Nn
    public UILabel m_NewAttackLbl;
    public UILabel m_CheerCost_1;
    public UILabel m_CheerCost_2;
    public UILabel m_CheerCost_3;
    public UILabel m_CheerCost_4;
    public UILabel m_FightAdd;
    public UILabel m_FightLv;
    public UILabel m_NextFightCondition;

    public GameObject SaveBtn;
    public GameObject CancelBtn;
    public GameObject CheerBtn;
    public UIRadioButton[] m_Radios;

    private Mercenary mer;
    /// <summary>
    /// Chosen encouragement type, from 1 to 4, sent by OnCheer.
    /// </summary>
    private int m_CheerType;
    /// <summary>
    /// Cost of type 2, read from the Mercenary_Encourage row for the current fight level during
    /// RefreshUI.
    /// </summary>
    private int proCheerNum;
    private int platinaCheerNum;
    private int imperialCheerNum;
    private int oldAttack;
    private int mFinalCheerCost = 0;

    void Awake()
    {
        // The type 3 and type 4 costs are fixed game config values 4 and 6, read once here rather
        // than per fight level.
        platinaCheerNum = CDataMgr.GameConfig.GetData<int>(4, WDB_GameConfig.Param);
        imperialCheerNum = CDataMgr.GameConfig.GetData<int>(6, WDB_GameConfig.Param);
    }
    
    /// <summary>
    /// Subscribes in Start, fills the panel, resets the type to 1 and clears every radio button
    /// through "OnReset". Radios at an index from the VIP m_Mercenarys value upward are hidden; for
    /// example, a value of 2 with four radios hides indices 2 and 3.
    /// </summary>
    void Start()
    {
        Client.OnRefreshMercenaryCheerUI refreshEvent = new Client.OnRefreshMercenaryCheerUI(OnEncourage);
        Singleton<Client>.Instance.RefreshMercenaryCheerUI += refreshEvent;

        Client.OnRefreshMercenary refreshUI = new Client.OnRefreshMercenary(RefreshUI);
        Singleton<Client>.Instance.RefreshMercenary += refreshUI;

        RefreshUI();

        // 鼓舞系数归零

        m_CheerType = 1;
        for (int i = 0; i < m_Radios.Length; i++)
        {
            m_Radios[i].SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
        }

        int vipLevel = Client.VipMgr.Vip.m_Mercenarys;
        for (int i = vipLevel; i < m_Radios.Length; i++)
        {
            m_Radios[i].gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        Client.OnRefreshMercenary refreshUI = new Client.OnRefreshMercenary(RefreshUI);
        Singleton<Client>.Instance.RefreshMercenary -= refreshUI;
        Client.OnRefreshMercenaryCheerUI refreshEvent = new Client.OnRefreshMercenaryCheerUI(OnEncourage);
        Singleton<Client>.Instance.RefreshMercenaryCheerUI -= refreshEvent;
    }

    void RefreshUI()
    {
        // Clear runs first, so previews and the Save/Cancel buttons from an unsaved encouragement
        // are discarded on every refresh.
        Clear();
        mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        if (mer != null)
        {
            int energySum = mer.EncourageValue.stamina;
            int strSum = mer.EncourageValue.strength;
            int defenceSum = mer.EncourageValue.armor;
            int intelligenceSum = mer.EncourageValue.intelligence;
            int allAttrSum = 0;

            // oldAttack keeps the stamina value.
            oldAttack = energySum;
            allAttrSum = oldAttack + strSum + defenceSum + intelligenceSum;


            // Each of the four attributes shares the same cap, so the total cap is four times it;
            // a cap of 100 shows as sum/400.
            int mercenaryEncoueageNum = CDataMgr.Mercenary_Rorm.GetData<int>(mer.MercenaryID, WDB_Mercenary_Rorm.EncourageNum);
            m_OldAttack.text = energySum + "/" + mercenaryEncoueageNum;
            m_OldPhyDef.text = strSum + "/" + mercenaryEncoueageNum;
            m_OldMagDef.text = defenceSum + "/" + mercenaryEncoueageNum;
            m_Oldintelligence.text = intelligenceSum + "/" + mercenaryEncoueageNum;
            m_OldAllAttr.text = allAttrSum + "/" + mercenaryEncoueageNum * 4;

            int currentFightLv = mer.EncourageValue.fight;
            //刷新战意气泡
            int lines = CDataMgr.Mercenary_Encourage.GetRecordCount();
            m_FightLv.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12040), currentFightLv);
            // Rows are read from 1 to the record count. Only rows whose fight level matches the
            // mercenary's fight level set a cost: type 1 is shown directly, and type 2 is also
            // stored in proCheerNum.
            for (int i = 1; i <= lines; i++)
            {
                WDBSheetLine line = CDataMgr.Mercenary_Encourage.GetData(i);
                int rowFightLv = line.GetData<int>(WDB_Mercenary_Encourage.FlghtLv);
                int encourageType = line.GetData<int>(WDB_Mercenary_Encourage.Encourage);
                //刷新提升属性
                if (currentFightLv == rowFightLv)
                {
                    if (encourageType == 1)
                    {
                        m_CheerCost_1.text = ParseIntToString(line.GetData<int>(WDB_Mercenary_Encourage.MoneyNum));
                    }
                    if (encourageType == 2)
                    {
                        proCheerNum = line.GetData<int>(WDB_Mercenary_Encourage.MoneyNum);
                        m_CheerCost_2.text = ParseIntToString(proCheerNum);
                    }
                }
            }
            m_CheerCost_3.text = platinaCheerNum.ToString();
            m_CheerCost_4.text = imperialCheerNum.ToString();

            //刷新战意附加属性
            if (currentFightLv > 0)
            {
                WDBSheetLine line = CDataMgr.Mercenary_fight.GetData(currentFightLv);
                string addEffect = string.Empty;

                for (int i = 0; i < WDB_Mercenary_fight.Effect.Length; i++)
                {
                    int EffectID = line.GetData<int>(WDB_Mercenary_fight.Effect[i]);

                    string effectName = string.Empty;
                    effectName = CDataMgr.GetPublicEffectString(EffectID);

                    int resultEffect = line.GetData<int>(WDB_Mercenary_fight.num[i]);
                    addEffect += resultEffect < 0 ? string.Empty : effectName + "+" + resultEffect + "\n";
                }
                m_FightAdd.text = addEffect;
            }
            else
            {
                m_FightAdd.text = string.Empty;
            }

            //刷新下一次的战意条件
            if (currentFightLv < 9)
            {
                WDBSheetLine line = CDataMgr.Mercenary_fight.GetData(currentFightLv + 1);
                int nextNumSum = line.GetData<int>(WDB_Mercenary_fight.NumSum);
                m_NextFightCondition.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12050), nextNumSum);
            }
            else
            {
                m_NextFightCondition.text = CDataMgr.GetText(1234);
            }
        }
    }

    /// <summary>
    /// Empties the preview labels and restores the idle button state, with only the Cheer button
    /// visible.
    /// </summary>
    void Clear()
    {
        m_NewStr.text = string.Empty;
        m_NewBrain.text = string.Empty;
        m_Newintelligence.text = string.Empty;
        m_NewDefence.text = string.Empty;
        m_NewAllAttr.text = string.Empty;

        SaveBtn.SetActive(false);
        CancelBtn.SetActive(false);
        CheerBtn.SetActive(true);
    }

    // 数字超万，缩减数字。如15218  ->1万
    public static string ParseIntToString(int i)
    {
        // Integer division truncates, so both 10000 and 19999 show as 1 in the E_CT_5208 format.
        if (i >= 10000)
        {
            return string.Format(CDataMgr.GetText(EClientText.E_CT_5208), i / 10000);
        }
        else
        {
            return i.ToString();
        }
    }

    /// <summary>
    /// Each radio handler records its type; types 2 to 4 also copy their cost into mFinalCheerCost,
    /// while type 1 leaves it unchanged.
    /// </summary>
    void OnCheer_1()
    {
        m_CheerType = 1;
    }

    void OnCheer_2()
    {    
        m_CheerType = 2;
        mFinalCheerCost = proCheerNum;
    }
    void OnCheer_3()
    {
        m_CheerType = 3;
        mFinalCheerCost = platinaCheerNum;
    }
    void OnCheer_4()
    {
        m_CheerType = 4;
        mFinalCheerCost = imperialCheerNum;
    }

    /*********************发送鼓舞按钮消息*********************/
    void OnCheer()
    {
        CClientSendMessage.SendMercenaryEncourage(m_CheerType);
    }

    /// <summary>
    /// A non-null reply shows the change from the stored values as a preview; for example, stamina
    /// going from 10 to 13 shows a green +3. Cheer is then swapped for Save and Cancel, and a null
    /// reply reloads the panel.
    /// </summary>
    void OnEncourage(PBMercenaryEncourageValue value)
    {
        if (value != null)
        {
            int strSum = 0;
            strSum = value.stamina - mer.EncourageValue.stamina;
            int brainSum = value.strength - mer.EncourageValue.strength;
            int intelligenceSum = value.intelligence - mer.EncourageValue.intelligence;
            int defSum = value.armor - mer.EncourageValue.armor;
            int allSum = strSum + brainSum + intelligenceSum + defSum;
            m_NewStr.text = NumToString(strSum);
            m_NewBrain.text = NumToString(brainSum);
            m_Newintelligence.text = NumToString(intelligenceSum);
            m_NewDefence.text = NumToString(defSum);
            m_NewAllAttr.text = NumToString(allSum);

            CheerBtn.SetActive(false);
            SaveBtn.SetActive(true);
            CancelBtn.SetActive(true);
        }
        else 
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// The bracketed hex codes are NGUI color tags: zero and gains show green with a plus sign,
    /// losses show red.
    /// </summary>
    private string NumToString(int i)
    {
        if (i >= 0)
            return "[6fff20]+" + i + "[-]";
        else
            return "[ff0000]" + i + "[-]";
    }

    void OnSave()
    {
        // Save and Cancel are hidden here but Cheer stays hidden; Clear shows it again on the next
        // RefreshUI.
        CClientSendMessage.SendMercenaryEncourageSave();
        SaveBtn.SetActive(false);

        CancelBtn.SetActive(false);

    }

    void OnCancel()
    {
        // Cancel sends nothing; it only reloads the panel, which drops the preview.
        RefreshUI();
    }
}
