/*
 * Fills a fairy detail panel from a CFairy and keeps it current. SetFairyInfo draws the name,
 * stars, star-up cost, skill, equipment slots and the shared avatar. GetAllFairyInfo runs it again
 * whenever the client raises fairy-info, inventory or equip-put-on events while the panel is
 * enabled. The buttons open child popups (star-up, extra attributes), send an equip level-up
 * request or switch scene. mFairyInfo is set only by SetFairyInfo and read by the other methods,
 * so SetFairyInfo must run before any event or button reaches the panel.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FairyUpdateUI : MonoBehaviour
{
	public UILabel m_FairyName;
	public GhostStar m_Star;
	
	public UILabel m_UpStarCostLbl;
	public EquipBaseItemCell m_UpStarCostItem;
	public UITexture m_AvatarTex;

	public UILabel m_SkillNameLbl;
	public UILabel m_SkillLevelLbl;
	public UITexture m_SkillIcon;

	public FairyEuqipCell[] mEquipCells;

    public GameObject UpgradeButton;
    public GameObject PowerButton;

	/// <summary>
	/// Fairy currently shown; each refresh replaces it with the instance FairyMgr returns for the
	/// same FairyId.
	/// </summary>
	private CFairy mFairyInfo;
	public FairyAndRoleAvatar m_FairyAvatar;

	public void SetFairyInfo( CFairy fairyInfo)
	{
		mFairyInfo = fairyInfo;
		m_FairyName.text = mFairyInfo.ColorNameLevel;
		m_Star.SetStar(mFairyInfo.CurrentStar);
	
		// Held count is compared with the required count of the next star-up item: 3 held against
		// 5 needed shows a red "3/5", and 5 or more held shows green. At max star the requirement
		// is hidden and the count reads "3/?" in green.
		int cost = mFairyInfo.NextStarCostItemCount;
		int hasCost = Client.Inventory.GetMainBag().GetItemCountByItemId(mFairyInfo.NextStarCostItem);
		if(!mFairyInfo.IsMaxStar)
		{
			if(cost > hasCost)
				m_UpStarCostLbl.text = new CItem(mFairyInfo.NextStarCostItem).GetColorName() + ColorOperation.MakeRedColor(hasCost + "/" + cost);
			else
				m_UpStarCostLbl.text = new CItem(mFairyInfo.NextStarCostItem).GetColorName() + ColorOperation.MakeGreenColor(hasCost + "/" + cost);
		}
		else
		{
			m_UpStarCostLbl.text = new CItem(mFairyInfo.NextStarCostItem).GetColorName() + ColorOperation.MakeGreenColor(hasCost + "/?");
		}
		
		
		// The item cell shows the star-up item even at max star.
		m_UpStarCostItem.SetItem(new CItem(mFairyInfo.NextStarCostItem));

        ViewPowerButton();

		m_SkillNameLbl.text = fairyInfo.CurSkillName;
		// Text 46527 is used as a format string with the skill level as its single argument.
		m_SkillLevelLbl.text = string.Format(CDataMgr.GetText(46527), fairyInfo.CurrentSkillLevel);
		
		
		string str = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(fairyInfo.CurStarSkillId, WDB_SkillTableField.Icon);
		m_SkillIcon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(str, m_SkillIcon, TextureMgr.TextureResizeType.NotResize, false);

		SetEquipList();

		// Runs after mFairyInfo is set because SetAvatar reads its FairyId.
		SetAvatar();
	}

    //妖灵培养
    private void ViewPowerButton()
    {
        // The upgrade button is always made visible before the layout is chosen.
        if (!UpgradeButton.activeSelf)
        {
            UpgradeButton.SetActive(true);
        }
        // The Power column of the fairy table decides the layout. A value of 0 hides the power
        // button and puts the upgrade button at x -260. Any other value shows the power button at
        // x -130 and the upgrade button at -360, keeping y and z.
        int isOpen = CDataMgr.Fairy.GetData<int>(mFairyInfo.FairyId, WDB_Fairy.Power);
        if (isOpen == 0)
        {
            UpgradeButton.transform.localPosition = new Vector3(-260, UpgradeButton.transform.localPosition.y, UpgradeButton.transform.localPosition.z);
            if (PowerButton.activeSelf)
            {
                PowerButton.SetActive(false);
            }
        }
        else
        {
            PowerButton.transform.localPosition = new Vector3(-130, PowerButton.transform.localPosition.y, PowerButton.transform.localPosition.z);
            UpgradeButton.transform.localPosition = new Vector3(-360, UpgradeButton.transform.localPosition.y, UpgradeButton.transform.localPosition.z);
            if (!PowerButton.activeSelf)
            {
                PowerButton.SetActive(true);
            }
        }
    }

	void SetAvatar()
	{
		// The avatar is bound only once; later calls return here, and ShowFairy is not called
		// again on refresh.
		if(m_FairyAvatar != null)
			return;
		
		// Looks three levels up for a container whose first RefObject carries the
		// FairyAndRoleAvatar. If any link is missing, no avatar is bound and the next SetFairyInfo
		// tries again.
		UIParentMessageContainer ThisRow = transform.parent.parent.parent.GetComponent<UIParentMessageContainer>();
		if(ThisRow != null && ThisRow.RefObject != null && ThisRow.RefObject[0] != null)
		{
			m_FairyAvatar = ThisRow.RefObject[0].GetComponent<FairyAndRoleAvatar>();
			// The camera is reset to the local origin before the fairy model is shown.
			m_FairyAvatar.m_CameraTrans.localPosition = Vector3.zero;
			GameObjectOperator.SetGameObjectActive(m_FairyAvatar);
			m_FairyAvatar.ShowFairy(mFairyInfo.FairyId, false);
		}
	}

	void OnEnable()
	{
		// InventoryChange and GetAllFairyInfo go straight to the refresh. Equip put-on goes
		// through FairyEquipPutOnEve, which ignores its message and refreshes. Each subscription
		// has a matching removal in OnDisable, so a disabled panel gets no callbacks.
		Singleton<Client>.Instance.GetAllFairyInfo += GetAllFairyInfo;
        Singleton<Client>.Instance.FairyEquipPutOnEve += FairyEquipPutOnEve;
        Singleton<Client>.Instance.InventoryChange += GetAllFairyInfo;
        Singleton<Client>.Instance.FairyEquipLevelUpEve += FairyEquipLevelUpEve;
	}

    private void FairyEquipPutOnEve(PBFairyEquipPutOn equipPutOn)
    {
        GetAllFairyInfo();
    }
	
	void OnDisable()
	{
		Singleton<Client>.Instance.GetAllFairyInfo -= GetAllFairyInfo;
        Singleton<Client>.Instance.FairyEquipPutOnEve -= FairyEquipPutOnEve;
        Singleton<Client>.Instance.InventoryChange -= GetAllFairyInfo;
        Singleton<Client>.Instance.FairyEquipLevelUpEve -= FairyEquipLevelUpEve;
		// Only the avatar object is hidden; m_FairyAvatar keeps its reference, so SetAvatar
		// returns early when the panel is shown again.
		if(m_FairyAvatar != null)
		{
			GameObjectOperator.SetGameObjectUnActive(m_FairyAvatar);
		}
	}

    /// <summary>
    /// The message is ignored; this handler only plays the effect and does not redraw the panel.
    /// </summary>
    private void FairyEquipLevelUpEve(PBFairy fairy)
    {
        DoLevelUpEffect();
    }

	void GetAllFairyInfo()
	{
		// Reloads by FairyId so the panel shows the manager's current data rather than the
		// instance it was handed.
		CFairy fairyInfo = Singleton<Client>.Instance.FairyMgr.GetFairy(mFairyInfo.FairyId);
		SetFairyInfo(fairyInfo);
	}

	void SetEquipList()
	{
	    // EquipPoss holds slot indexes, compared with the loop index, while the needed list holds
	    // an item id per slot. mEquipCells must have at least as many cells as the needed list has
	    // entries.
	    List<int> puton = mFairyInfo.EquipPoss;
		List<int> list = mFairyInfo.GetNextLevelNeedEquips();

		for (int i = 0; i < list.Count; i++)
		{
		    string icon = new CItem(list[i]).GetIcon();
		    // Example: with needed ids for slots 0, 1 and 2 and EquipPoss [1], slot 1 is unmasked
		    // and still. Slots 0 and 2 are masked and pulse only if the fairy bag holds at least
		    // one of their item.
		    if (puton.Contains(i))
		    {
                mEquipCells[i].SetItemData(new CItem(list[i]));
                mEquipCells[i].GetComponentInChildren<ItemCellImageData>().ClearMask();

		        SetCellState(mEquipCells[i].gameObject, false);
		    }
		    else
		    {
		        mEquipCells[i].SetItemData(new CItem(list[i]));
                mEquipCells[i].GetComponentInChildren<ItemCellImageData>().AddMask();
		        if (Client.Inventory.GetFairyBag().GetItemCountByItemId(list[i]) > 0)
		        {
		            SetCellState(mEquipCells[i].gameObject, true);
		        }
		        else
		        {
		            SetCellState(mEquipCells[i].gameObject, false);
		        }
		    }
            // At max level this overrides both branches: every slot is unmasked and its tweens are
            // stopped.
            if(mFairyInfo.IsMaxLevel)
            {
                SetCellState(mEquipCells[i].gameObject, false);
                mEquipCells[i].GetComponentInChildren<ItemCellImageData>().ClearMask();
            }

		    mEquipCells[i].SetEquipId(list[i], i, mFairyInfo.FairyId);
		}
	}

    void SetCellState(GameObject cell, bool bEnable)
    {
        // Switches every UITweener under the cell on or off. When switching off, each tweened
        // transform is reset to scale (87, 87, 0) so a stopped tween does not leave the cell
        // mid-scale.
        UITweener[] comps = cell.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < comps.Length; i++)
        {
            comps[i].enabled = bEnable;
            if (!bEnable)
            {
                comps[i].transform.localScale = new Vector3(87f, 87f, 0f);
            }
        }
    }
	void OnClose()
	{
		Destroy(gameObject);
	}
	
	void UpgradeBtn()
	{
		// At max star only a centred tip is shown and no popup opens.
		if(mFairyInfo.IsMaxStar)
		{
			Client.DoTishiCentreSimple((int)EClientText.E_CT_FAIRY_WU_SHENG_DU, 1);
			return;
		}

		// The star-up popup is created as a child of this panel and receives the same CFairy.
		GameObject go = NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath("Fairy/FairyUpgradeUI"), this.gameObject);

		FairyUpStarUI upStar = go.GetComponent<FairyUpStarUI>();
		upStar.SetFairyInfo(mFairyInfo);
		go.transform.localPosition = new Vector3(0, 0, -32.55f);
	}

    void PowerBtn()
    {
        // These AngelMgr flags are set before the asynchronous load of the "Angel" scene is
        // requested.
        Client.AngelMgr.IsOpenFairyBag = true;
        Client.AngelMgr.RefreshMerModel = true;
        Client.AngelMgr.ClickFairyPower = 1;
        Singleton<Client>.Instance.AsyncLoadLevel("Angel", EClientState.E_CS_Angel);

    }

	void ExtraAttrBtn()
	{
		GameObject go = NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath("Fairy/FairyExtraAttrUI"), this.gameObject);

		FairyExtraAttrUI upLevel = go.GetComponent<FairyExtraAttrUI>();
		// The popup gets the star and level effects of all fairies from FairyMgr, not just this
		// one.
		upLevel.SetAttrs(Singleton<Client>.Instance.FairyMgr.GetAllFairyStarEffects(),Singleton<Client>.Instance.FairyMgr.GetAllFairyLevelEffects(),false);
		go.transform.localPosition = new Vector3(0, 0, -22f);

	}
	
	void UpdateBtn()
	{
		// At max level only a tip is shown. Otherwise a level-up request is sent and nothing
		// changes locally; the panel changes only when the subscribed client events fire.
		if(mFairyInfo.IsMaxLevel)
		{
			Client.DoTishiCentreSimple((int)EClientText.E_CT_FAIRY_SHENG_JI_YI_DAO_ZHUI_DING, 1);
			return;
		}

		CClientSendMessage.SendFairyEquipLevelUp(mFairyInfo.FairyId);
	}
	
	void OnSkillBtn()
	{
		// Opens a text tip anchored to the skill icon, with the skill name on the first line and
		// its table description on the second.
		int id = mFairyInfo.CurStarSkillId;
		string name = mFairyInfo.CurSkillName;
		string desc = CDataMgr.Skills.GetData<string>(id, WDB_SkillTableField.Desc);
		
		List<string> list = new List<string>()
		{
			name,
			desc
		};

		Client.DoOpenTextTips(list, null, m_SkillIcon.gameObject);
	}

    public void DoLevelUpEffect()
    {
        // Each equipment cell's UITexture is copied under the same parent and flown to the avatar
        // texture's parent. The duration is 0.5 + (j % 4) * 0.3 seconds, so cells 0 to 3 take 0.5,
        // 0.8, 1.1 and 1.4 seconds, and cell 4 starts again at 0.5.
        var comps = mEquipCells.ToList();
        for (int j = 0; j < comps.Count; j++)
        {
            GameObject tex = comps[j].GetComponentInChildren<UITexture>().gameObject;
            GameObject go = NGUITools.AddChild(tex.transform.parent.gameObject, tex);
            go.transform.localScale = tex.transform.localScale;
            MasterEffectControl mec = go.AddComponent<MasterEffectControl>();
            mec.m_GameObjectToPlayEffect = m_AvatarTex.transform.parent.gameObject;
            TweenWorldPosition comp = TweenWorldPosition.Begin(go, 0.5f + j % 4 * 0.3f, m_AvatarTex.transform.parent.position);
            comp.method = UITweener.Method.Acceler;
            // When the move finishes, "FinishEffect" is sent to the copy itself.
            comp.eventReceiver = go;
            comp.callWhenFinished = "FinishEffect";

            // A looping half-turn about the z axis spins the copy while it travels.
            TweenRotation rotation = TweenRotation.Begin(go, 0.5f, Quaternion.AngleAxis(180, Vector3.forward));
            rotation.method = UITweener.Method.Acceler;
            rotation.style = UITweener.Style.Loop;
        }
    }
}
