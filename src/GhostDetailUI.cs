/*
 * Shows the details of the ghost returned by Client.GhostMar.GetViewGhostItem: skill effects,
 * seven attributes with power-up markers, the equip, delete and heritage buttons, and a
 * two-position attribute pager. OnEnable refreshes the item, finds the parent GhostInfoUI and sets
 * the equip label from GhostMar's equip state. The EquipGhost event updates that state later.
 * mIsSoulEquip decides whether the equip button sends equip or unequip, and whether deletion is
 * allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostDetailUI : MonoBehaviour
{
	/// <summary>
	/// Seven slots each, matching the fixed loop of seven in RefreshUI, so SoulLevel.AttrId and
	/// AttrValue need at least seven entries.
	/// </summary>
	public UILabel[] AttrName = new UILabel[7];
	public UILabel[] AttrValue = new UILabel[7];
	public UILabel GroupDescription;

	public GameObject AttrParent;

	public UILabel m_Skill;
	public UILabel[] m_SkillEffect;

	public UIImageButton EquipBtn;
	public UIImageButton DelBtn;
	public UIImageButton HeritageBtn;

	public GameObject[] m_PowerUps;

	CItem item;
    GhostInfoUI m_ParentUI;
	bool mIsSoulEquip;

	/// <summary>
	/// Holds int.MinValue until RefreshUI reads the item's ability ID.
	/// </summary>
	int mSelfAbilityID = int.MinValue;

    public GameObject PageParent;//武魂属性的父级
    public GameObject PreBtn;//武魂属性向左翻页的Button
    public GameObject NextBtn;//武魂属性向右翻页的Button
    /// <summary>
    /// MovePage offsets the default x by mTurnDir times this width: -1 gives default x minus 350,
    /// and 0 returns to the default.
    /// </summary>
    public int PageWidth = 350;
    private Vector3 mPagesDefaultPos;
    private int mTurnDir;//0:左；-1：右

    void Start()
    {
        Singleton<Client>.Instance.EquipGhost += new Client.OnEquipGhost(EquipGhost);

        // Unity runs OnEnable before Start, so m_ParentUI is already set here when the parent has
        // a GhostInfoUI.
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose += new GhostInfoUI.OnUIClose(clearUI);
        }

        if (PageParent != null)
        {
            mPagesDefaultPos = PageParent.transform.localPosition;
        }
    }
 

	void OnDestroy()
	{
		Singleton<Client>.Instance.EquipGhost -= new Client.OnEquipGhost(EquipGhost);
		if (m_ParentUI != null)
		{
			m_ParentUI.UIClose -= new GhostInfoUI.OnUIClose(clearUI);
		}

		item = null;
		m_ParentUI = null;
	}

	void OnEnable()
	{
		if (this.transform.parent != null)
		{
			// Refreshing first makes item current before its equip state is read below.
			RefreshUI();
			m_ParentUI = this.transform.parent.GetComponent<GhostInfoUI>();
			//服务器显示装备和脱下都是同一个协议,故发第一个协议时如果武魂是穿上状态就发脱下协议,如果脱下状态则发穿上协议
			bool isFirstIsEquip = false;

			if (item != null)
			{
				mIsSoulEquip = Client.GhostMar.IsThisSoulEquip(item.m_lItemID);

				if (!mIsSoulEquip)
				{
					isFirstIsEquip = true;
				}
			}

            m_ParentUI.SetTitle(CDataMgr.GetText(7104));

			UILabel btnLbl = EquipBtn.GetComponentInChildren<UILabel>();
			if (btnLbl != null)
			{
				if (mIsSoulEquip)
				{
					btnLbl.text = CDataMgr.GetText(46513);	// "卸下"
				}
				else
				{
					btnLbl.text = CDataMgr.GetText(46512);	// "装备"
				}
			}
		}
	}


	void RefreshUI()
	{
		item = Client.GhostMar.GetViewGhostItem();

		if (item != null)
		{
			if (item.MutableGhost.BreakLevel > 0)	// 如果武魂被突破了，则显示放生按钮
			{
				DelBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47247);	// "放生";
			}
			else
			{
				DelBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(235);	// "抚除";
			}
	
			string color = WDB_GhostColor.GetGhostTameColor(item.ConstGhost.GetStarNum());
			string skillNameColored = WDB_GhostColor.GetSkillColorName(item.ConstGhost.GetStarNum());
			// The skill name is wrapped in an NGUI colour tag chosen by star count.
			m_Skill.text = string.Format("[{0}]{1}{2}[-]", color, item.ConstGhost.GetSkillName(),skillNameColored);

			List<EffectAndNum> sl1 = Client.GhostMar.GetSkillEffects(item.ConstGhost.GetID(), item.ConstGhost.GetQualityLevel(), item.MutableGhost.BreakLevel, false);		
			// Labels past the effect count are hidden; example: four labels and two effects hide
			// the last two.
			for (int i = 0; i < m_SkillEffect.Length; i++)
			{
				if (i < sl1.Count)
				{
					m_SkillEffect[i].text = string.Format("[{0}]{1}[-]", color, sl1[i].PackEffectString());
				}
				else
				{
					m_SkillEffect[i].gameObject.SetActive(false);
				}
			}

			//根据武魂数据的技能ID获取技能数据信息，并取出描述填入UI
			mSelfAbilityID = item.ConstGhost.GetAbilityID();
			int level = item.MutableGhost.Level;
			SoulLevel sl2 = Client.GhostMar.GetSoulLevel(mSelfAbilityID, level, item.ConstGhost.GetQualityLevel(), item.MutableGhost.BreakLevel, false);

			//一共七个属性
			if (sl2 != null)
			{
				for (int i = 0; i < 7; i++)
				{
					// Attribute names come from the MBuffers table by ID, and values get a "+"
					// prefix.
					AttrName[i].text = CDataMgr.MBuffers.GetData<string>(sl2.AttrId[i], WDB_MBuffer.EasyName);
					AttrValue[i].text = "+" + sl2.AttrValue[i].ToString();
				}
			}

			int advancedCount = 0;
			//七种属性各自做一下判断
			for (int i = 0; i < m_PowerUps.Length; i++)
			{
				// Each marker index is passed as the attribute index, so m_PowerUps must follow
				// attribute order.
				if (Client.GhostMar.IsAttrAdvanced(i, mSelfAbilityID))
				{
					m_PowerUps[i].SetActive(true);
					advancedCount++;
				}
				else
				{
					m_PowerUps[i].SetActive(false);
				}
			}

			if (advancedCount == 0)
			{
				AttrParent.transform.localPosition = new Vector3(-45.5f, 12, 0);
			}
		}
	}

	string GetColorFormat(int abilityId)
	{
		// {0:d} formats an integer; the colour is green when an equipped ghost shares the ability
		// ID and red otherwise.
		return DoHaveEquipGhostBeloneTo(abilityId) ? "[00ff00]{0:d}[-]" : "[ff0000]{0:d}[-]";
	}

	bool DoHaveEquipGhostBeloneTo(int abilityId)
	{
		List<CItem> equipedArr = Client.GhostMar.GetEquipGhostItem();
		int count = equipedArr.Count;
		for (int i = 0; i < count; i++)
		{
			int equipedAbilityId = CDataMgr.Ghost.GetData<int>(equipedArr[i].GetID(), WDB_GhostField.AbilityID);
			if (equipedAbilityId == abilityId)
			{
				return true;
			}
		}
		return false;
	}

	string GetGhostNameByAbilityID(int abilityId)
	{
		// Linear scan of the ghost table that returns the first row's name with this ability ID,
		// or null when none matches.
		int count = CDataMgr.Ghost.GetRecordCount();
		for (int i = 0; i < count; i++)
		{
			if (CDataMgr.Ghost.GetDataByNumber<int>(i, WDB_GhostField.AbilityID) == abilityId)
			{
				return CDataMgr.Ghost.GetDataByNumber<string>(i, WDB_GhostField.Name);
			}
		}
		return null;
	}

	bool CheckFlag(int i, int status)
	{
		// Tests bit i of status; example: status 5 (binary 101) gives true for i 0 and 2 and false
		// for i 1.
		int bit = (1 << i);
		return (bit & status) > 0;
	}

	void clearUI()
	{
		Destroy(this.gameObject);
	}

	void OnEquipGhostClick()
	{
		if (item != null)
		{
			// The label and mIsSoulEquip are not changed here; EquipGhost updates them when its
			// event arrives.
			if (mIsSoulEquip)
			{
				CClientSendMessage.SendSoulEquipOff(item.m_lItemID);
			}
			else
			{
				CClientSendMessage.SendSoulEquip(item.m_lItemID);
			}
		}
	}

	void OnDelGhostClick()
	{
		if (item != null)
		{
			#region 让武魂显示和丧失都是同一种协议，故判断一下
			bool isFirstIsEquip = false;
			//由于服务器端端武魂显示和丧失是同一个协议,故在第一发时判断武魂的状态，
			//如果武魂已经显示，这第一次发的临时状态则为显示，则发目前真实的卸下协议，
			//如果是未显示，则第一次发的协议为显示
			mIsSoulEquip = Client.GhostMar.IsThisSoulEquip(item.m_lItemID);

			if (!mIsSoulEquip)
			{
				isFirstIsEquip = true;
			}
			#endregion

			// Only unequipped ghosts can be deleted; equipped ones get a tip instead.
			if (isFirstIsEquip)
			{
				MessageBox messageBox = new MessageBox();
	
				string message = Client.GhostMar.GetDelGhostConfirm(item);
	
				if (item.MutableGhost.BreakLevel > 0)	// 如果武魂被突破了，则显示放生按钮
				{
					message = CDataMgr.GetText(47246);		// 放生提示
				}

				messageBox.Show(message, this.gameObject, delegate()
				{
					// The callback can run after this panel is destroyed, and Unity's overloaded
					// null check catches that case.
					if (this == null || this.gameObject == null)
					{
						return;
					}
					// The second argument is 0 for a broken ghost and 1 otherwise, matching the
					// two confirm messages above.
					CClientSendMessage.SendSoulDelete(item.m_lItemID, item.MutableGhost.BreakLevel > 0 ? 0 : 1);
				}, null);
			}
			else
			{
				// 提示信息的是神武魂不能抚除或放生
				if (item.MutableGhost.BreakLevel > 0)   // 如果武魂是一个神武魂
				{
					Client.DoTishiCentreSimple(47245, 1);    // "神武魂不能放生!"
				}
				else
				{
					Client.DoTishiCentre(0, CDataMgr.GetText(46533), 0);	// "已穿戴的武魂不能抚除"
				}
			}
		}
	}

	void OnHeritageGhostClick()
	{
		GameObject go = GameObject.Find("GhostUI");
		if (go != null)
		{
			GhostUI ghostUI = go.GetComponent<GhostUI>();
			ghostUI.OpenGhostHeritageUI();
		}
		// The panel is destroyed whether or not a GhostUI object was found.
		Destroy(this.gameObject);
	}

	void EquipGhost(long itemId, bool IsEquipOn)
	{
		UILabel btnLbl = EquipBtn.GetComponentInChildren<UILabel>();
		if (btnLbl != null)
		{
			if (IsEquipOn)
			{
				mIsSoulEquip = true;
				btnLbl.text = CDataMgr.GetText(46513);	// "卸下"
			}
			else
			{
				mIsSoulEquip = false;
				btnLbl.text = CDataMgr.GetText(46512);	// "装备"
			}
		}

		Client.DoGhostOperateSuccess();
	}

    //"<-"
    void OnPreBtnClick()
    {
        mTurnDir = 0;   
        MovePage();
    }
    //"->"
    void OnNextBtnClick()
    {
        mTurnDir = -1;  
        MovePage();
    }

    void MovePage()
    {
        Vector3 temp = new Vector3(mPagesDefaultPos.x + mTurnDir * PageWidth, 0, 0); 
        SpringPosition spring = SpringPosition.Begin(PageParent, temp, 10);
        spring.ignoreTimeScale = true;
        spring.worldSpace = false;
        spring.EventReceiver = this.gameObject;
    }

    /// <summary>
    /// After a page move, the left page shows only Next and the right page shows only Prev.
    /// </summary>
    private void OnSpringEnd()
    {
        if (mTurnDir == 0)
        {
            PreBtn.SetActive(false);
            NextBtn.SetActive(true);
        }
        else
        {
            NextBtn.SetActive(false);
            PreBtn.SetActive(true);
        }
    }
}
