/*
 * Runs the role equipment panel. It fills the name, level, exp bar, occupation, combat power and
 * gem resonance labels from Client state, and keeps a shared RoleAvatar in step with what is
 * equipped. An EquipPartController built with this object as its IEquipPartOwner calls back
 * through the interface methods to get item and craft cells and to set or clear weapon and body
 * models on the avatar. Start enables that controller and subscribes to Client events. OnDisable
 * undoes both, and OnEnable repeats Start after the first run so each enable pairs with one
 * disable.
 */
using UnityEngine;
using net_protocol;
using EasyMotion2D;
public class RoleEquipController : MonoBehaviour, IEquipPartOwner
{
    /// <summary>
    /// Created in the constructor, so it exists before Awake and every lifecycle method below can
    /// use it.
    /// </summary>
    EquipPartController m_Equip;
    
	public UILabel       LBl_GemLevel;
    
    /// <summary>
    /// Filled lazily on the first GetItemCells call from the children present at that time; cells
    /// added later are not picked up because the cache is never cleared.
    /// </summary>
    ItemCellData[] m_Items = null;
    public UILabel roleNameLable;
    public UILabel occupationLable;
    public UILabel m_CombatAdd;
    public UILabel m_MerCombatAdd;
    public EquipDeCraftCellController[] craftCells;
    private RoleAvatar _avatar = null;
    public RoleAvatar Avatar
    {
        get { return _avatar; }
        // The camera's local position at assignment becomes orgPos, the base that
        // SetFashionPosition offsets from. An avatar without a camera keeps the previous orgPos.
        set
        {
            _avatar = value;
            if (_avatar != null && _avatar.m_CameraTrans != null)
            {
                orgPos = _avatar.m_CameraTrans.localPosition;
            }
        }
    }
    
    private Vector3 orgPos = Vector3.zero;
    
	public GameObject    MoonCard;

    public UILabel PowerLbl;
	
	public RoleEquipController()
    {
        // The owner is this object, so the part controller's callbacks land in the IEquipPartOwner
        // methods below.
        m_Equip = new EquipPartController(this, 8);
    }
    #region IEquipOwner
    ItemCellData[] IEquipPartOwner.GetItemCells()
    {
        if(m_Items == null)
        {
            m_Items = gameObject.transform.GetComponentsInChildren<ItemCellData>();
        }
        return m_Items;
    }

    EquipDeCraftCellController[] IEquipPartOwner.GetCraftCells()
    {
        return craftCells;
    }

    void IEquipPartOwner.SetEquipAvatar(CItem equip)
    {
        
        // Only weapon and body part IDs change the avatar model; any other part, or an item
        // without Const data, is ignored here.
        if(Avatar != null && equip != null && equip.Const != null)
        {
            int nEquipType = equip.Const.GetPartID();
            if(nEquipType == EquipSlot.WEAPON)
            {
                Avatar.SetWeaponEquip(equip.Const.GetEquipModel());
            }
            else if(nEquipType == EquipSlot.BODY)
            {
                Avatar.SetBodyEquip(equip.Const.GetEquipModel());
            }
        }
    }
    
    void IEquipPartOwner.SetEquipGroupAvatar(int equipGroupId)
    {
        if (Avatar != null)
        {
            Avatar.SetEquipGroupId(equipGroupId);
        }
    }

    void IEquipPartOwner.ClearEquipAvator(int partID)
    {
        if(Avatar != null)
        {
            if (partID == EquipSlot.WEAPON)
            {
                // An empty model name is what clears a slot, mirroring SetEquipAvatar, which
                // passes the item's model name.
                Avatar.SetWeaponEquip(string.Empty);
            }
            else if (partID == EquipSlot.BODY)
            {
                Avatar.SetBodyEquip(string.Empty);
            }
        }
    }
    #endregion
        
    /// <summary>
    /// Stays false until the first Start, so the OnEnable that Unity runs before that Start does
    /// not subscribe a second time.
    /// </summary>
    bool m_bStarted = false;

    void OnEnable()
    {
        // Start runs only once, so a re-enabled panel repeats it to subscribe again.
        if (m_bStarted)
        {
            Start();
        }
    }

    void Start()
    {
        // Set first so a later OnEnable knows subscriptions have to be redone.
        m_bStarted = true;
        m_Equip.Enable();
        Client.Instance.BattleAttrChanged += OnBattleAttrChanged;
        Client.Instance.ExpLevelChanged += OnExpLevelChanged;
		Client.Instance.GemResonance    += OnGemResonance;
		Client.Instance.RedEquipChangeEve += RedEquipChangeEve;
		RefreshGemLevel();
		// The moon card badge simply mirrors the client flag each time the panel starts.
		MoonCard.SetActive (Client.Instance.bMoonCardState);
		// A page destroyed in the frame this one was made hides the shared avatar as it goes, so it is shown again.
		RefreshAvatar ();
		SetResonateAndAvatarState ();
		SetFashionPosition ();
		SetRedChangeState ();
    }
	
	public void SetFashionPosition()
	{
		// The camera is reset to size 200 and to orgPos before any offset is added, so repeated
		// calls never stack offsets. For example, fashion 2004 ends at orgPos + (0, 45, 0), and an
		// unlisted fashion ends at orgPos.
		if (Avatar == null || Avatar.m_CameraTrans == null)
            return;
		Avatar.m_CameraTrans.GetComponent<Camera2D> ().orthographicSize = 200;
        Transform cameraTransform = Avatar.m_CameraTrans;
        Avatar.m_CameraTrans.localPosition = orgPos;
        if (Client.ClientRole.fashion_id == 1004)//第一个时装没有把人模型居中，所以为了得到大概的视野效果，需要把相机所以抬高35
        {
            cameraTransform.localPosition = orgPos + new Vector3(0, 35, 0);
        }
        else if (Client.ClientRole.fashion_id == 2004 || Client.ClientRole.fashion_id == 5004)//魔法和法师时装留得空不够大，而且时装模型在脚底下生出来，需要抬高45，否则出现半截脚
        {
            cameraTransform.localPosition = orgPos + new Vector3(0, 45, 0);
        }
        else if (Client.ClientRole.fashion_id == 4004)//第四个时装模型太大导致头顶空旷，需要压低
        {
            cameraTransform.localPosition = orgPos + new Vector3(0, 25, 0);
        }
	}
    
    void Awake()
    {
        // Awake also fills the name, exp, occupation and power labels once through OnEnterResp,
        // before any event subscription exists.
        if (Avatar != null && Avatar.gameObject != null)
        {
            Avatar.gameObject.SetActive(true);
        }

        OnEnterResp();

        // Takes the first EquipResonateController among children, inactive ones included; at least
        // one must exist or indexing [0] throws.
        mEquipResonateController = GetComponentsInChildren<EquipResonateController>(true)[0];
    }

    void SetRedChangeState()
    {
        if (Client.Instance.IsOpenRedEquipChange)
        {
            GameObjectOperator.SetGameObjectActive(mRedEuqipChangeBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(mRedEuqipChangeBtn);
        }
    }
    void SetResonateAndAvatarState()
    {
        GameObject roleAvatar = GameObject.Find("RoleAvatar");
        Vector3 pos = roleAvatar.transform.localPosition;

        // The resonance widget shows only when the guide has opened the EquipBtn button and the
        // role level reaches the threshold held in game config entry 86.
        if (!Client.GuideMgr.ButtonOpened("EquipBtn")||Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(86))
            {
                GameObjectOperator.SetGameObjectUnActive(mEquipResonateController);
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(mEquipResonateController);
            }
    }

    void OnDisable()
    {
        // Hiding the shared avatar here pairs with RefreshAvatar in Start showing it again on
        // re-enable.
        if (Avatar != null && Avatar.gameObject != null)
        {
            Avatar.gameObject.SetActive(false);
        }
        m_Equip.Disable();
        Client.Instance.BattleAttrChanged -= OnBattleAttrChanged;
        Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
		Client.Instance.GemResonance       -= OnGemResonance;
		Client.Instance.RedEquipChangeEve  -= RedEquipChangeEve;
    }

    void RedEquipChangeEve()
    {
		Avatar.PlayFashion(new FashionData(Client.ClientRole), true, -1);
    }

	void OnDestroy()
    {
        // Only an avatar that is still visible is hidden, so a destroy after OnDisable leaves it
        // alone.
        if (Avatar != null && Avatar.gameObject.activeSelf && Avatar.gameObject.activeInHierarchy)
        {
            Avatar.gameObject.SetActive(false);
        }
    }
    #region BOUNS
    public UISlider expBar;
    public UILabel expLable;
    /// <summary>
    /// Guards SetRoleName so the label is built once; a level up clears it because the label text
    /// carries the level.
    /// </summary>
    bool m_bSetRoleName = false;
    void RefreshExpLevel()
    {
        RoleAttr role = Client.ClientRole;
        if (role != null)
        {
            int lv = role.level;
            long exp = role.exp;
            long lvUpExp = CDataMgr.Exp.GetData<long>(lv, CExpField.Experience);
            // The bar is the exp-to-next-level ratio. For example, exp 300 with lvUpExp 1200 gives
            // 0.25.
            expBar.sliderValue = (float)exp / (float)lvUpExp;
            expLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), exp, lvUpExp);
            levelLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), lv);
        }
    }
    #endregion
	#region Equip
    void OnBattleAttrChanged()
    {
        SetRoleCombatPower();
    }
    public UILabel levelLable;
    void OnExpLevelChanged(bool levelup)
    {
        RefreshExpLevel();
        if (levelup)
        {
            m_bSetRoleName = false;
            SetRoleName();
        }
    }
	#endregion
	#region RoleDetails
    void OnEnterResp()
    {
        SetRoleName();
        RefreshExpLevel();
        SetRoleOccupation();
        SetRoleCombatPower();
    }
    void SetRoleCombatPower()
    {
        m_CombatAdd.text = Client.CurPlayerBattleAttr.combat_power.ToString();
        m_MerCombatAdd.text = Client.MercenaryMgr.GetCurMercenaryAddCombat().ToString();
    }
    void SetRoleName()
    {
        if (!m_bSetRoleName && Client.ClientRole != null)
        {
            // Builds "Lv.N" in yellow, a space, then the role name passed through the label font's
            // WrapText.
            roleNameLable.text = ColorOperation.MakeRoleNameYellowColor("Lv." + Client.ClientRole.level.ToString()) + " " + roleNameLable.font.WrapText(Client.ClientRole.name, 5, false, true, roleNameLable.FontSize);
            m_bSetRoleName = true;
        }
    }
    void SetAvatarOccupation()
    {
        if (Client.ClientRole != null && Avatar != null)
        {
            Avatar.SetProfession(Client.ClientRole.occupation);
        }
    }
    void SetRoleOccupation()
    {
        if (Client.ClientRole != null)
        {
            // The upgraded occupation is shown when it is zero or above; a negative value falls
            // back to the base occupation. The avatar always uses the base occupation.
            if (Client.ClientRole.upgradedOccupation >= 0)
            {
                occupationLable.text = WDB_Title.getProfessionName(Client.ClientRole.upgradedOccupation);
            }
            else
            {
                occupationLable.text = WDB_Title.getProfessionName(Client.ClientRole.occupation);
            }
        }
        SetAvatarOccupation();
    }
	#endregion
	#region Btn
    void OnOpenRoleDetail()
    {
        Client.DoOpenUI(null, "RoleDetailUI");
    }
    void OnEquipGroupBtn()
    {
        Client.DoOpenUI(null, "EquipGroupUI");
    }

    void OnFashionBtn()
    {
        Client.DoOpenUI(null, "FashionUI");
    }

    void OnOpenBag()
    {
        Client.DoOpenUI(null, "Bag");
    }
    void OnRedEquipChangeBtn()
    {
        SendMessageUpwards("RedEquipChangeBtn", SendMessageOptions.DontRequireReceiver);
    }
    void OnOpenEquipUIBtn()
    {
        CContainer equipBag = Client.Inventory.GetEquipBag();
        CItem equipItem_Wash = null;
        CItem equipItem_UpgradeColorLvl1 = null;
        // Scans the equip bag in order. The first item whose strengthen level is below its maximum
        // opens the Upgrade view and stops the scan; otherwise the first non-null item is kept for
        // Wash. An empty bag opens Wash with a null item.
        for(int i = 0; i < equipBag.Items.Count; i ++)
        {
            if (equipBag.Items[i] == null)
                continue;
            CEquipItem equipItem = equipBag.Items[i] as CEquipItem;
            if(equipItem.Const.GetMaxStrLevel() > equipItem.Mutable.StrLevel)
            {
                equipItem_UpgradeColorLvl1 = equipBag.Items[i] as CItem;
                break;
            }
            else
            {
                if (equipItem_Wash == null)
                    equipItem_Wash = equipBag.Items[i] as CItem;
            }
        }
        if(equipItem_UpgradeColorLvl1 != null)        
            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Upgrade, equipItem_UpgradeColorLvl1), "EquipUI");  
        else
            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Wash, equipItem_Wash), "EquipUI");  
    }
    #endregion
    #region PUBLIC
    /// <summary>
    /// Shows the avatar, reapplies the profession, then has the part controller push every equipped
    /// item back through the owner callbacks.
    /// </summary>
    public void RefreshAvatar()
    {
        if (Avatar != null && Avatar.gameObject != null)
        {
            Avatar.gameObject.SetActive(true);
            SetAvatarOccupation();
            m_Equip.RefreshEquips();
        }
    }

    public void SetSoundEffect(AudioClip on, AudioClip off)
    {
        m_Equip.SetSoundEffect(on, off);
    }
    #endregion
	
	#region mercenary
	public void OnBtnGemResonance()
    {
        // Sends the resonance request with -1, the same argument RefreshGemLevel uses to read
        // resonance data.
        CClientSendMessage.SendGemResponseCost(-1);
    }
    void RefreshGemLevel()
    {
        // Below the level in config entry 196 the label's parent is not touched at all, so it
        // keeps whatever state it had. The text changes only when resonance data exists.
        if (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(196))
        {
            GameObjectOperator.SetGameObjectActive(LBl_GemLevel.transform.parent);

            net_protocol.PBGemResonance gr = Client.GemStoneMgr.GetGemResponance(-1);
            if (gr != null)
                LBl_GemLevel.text = "+" + gr.level.ToString();
        }
    }
    void OnGemResonance(net_protocol.S2CGemResonance grs)
    {
        RefreshGemLevel();
    }
	#endregion

	void OnMoonCardBtn()
    {
		MessageBox msg = new MessageBox ();
		// A single-button notice with no OK callback, so closing it triggers nothing here.
		msg.ShowSingleBtn (CDataMgr.GetText (EClientText.E_CT_7258), gameObject, (MessageBox.OnOK)null);  
    }

    // 装备共鸣等级
    private EquipResonateController mEquipResonateController;

    public Transform RoleTex;
    // RedEquipChangeBtn
    public GameObject mRedEuqipChangeBtn;
}
