/*
 * Shows one skill in the gang skill tree and fills the shared result panel with its upgrade
 * requirements. SetSkill stores the id and dims the icon; LoadNdb must then succeed in reading the
 * skill record into a ModelSkill, because the refresh methods, ShowResult and OnClick all return
 * early until it has. The gang building level caps the skill level at three per building level,
 * and this cap drives the red level label, the dimmed look and whether upgrading is allowed.
 * Clicks raise OnSelectGangSkill with the skill id only once the building is at least level 1.
 */
using UnityEngine;
using net_protocol;
using System;

public class GangSkillIconController : MonoBehaviour {

    public UISprite           skill_icon;
    public UILabel              skill_name;
    public UILabel              skill_level;
    public UILabel              skill_level_max;
    /// <summary>
    /// Panel filled by ShowResult and EnableResult; its OK button also anchors the upgrade tip.
    /// </summary>
    public GangSkillResultController result;

    //响应技能索引的点击事件
    public SelectGangSkillDelegate OnSelectGangSkill;
    public delegate void SelectGangSkillDelegate(int id);

    ModelSkill modSkill;
    /// <summary>
    /// -1 means no skill assigned; LoadNdb refuses to load while it stays -1.
    /// </summary>
    int skillid = -1;

   public void SetCategory(int id)
   {
   }

	public void SetSkill(int skillid)
	{
		this.skillid = skillid;
		// A newly assigned skill starts dimmed, with its radio button disabled, until
		// RefreshBuildingInfo reports a building level of 1 or more.
		SetTinkColor(ink_dark, false);
	}

    public int GetSkillId()
    {
        return skillid;
    }
        
    int buildingLevel = 0;
    int skillLevel = 0;
    /// <summary>
    /// Guard checked by nearly every public entry point; set only after a successful LoadNdb.
    /// </summary>
    bool bNdbLoaded = false;
    public static Color ink_default = Color.white;
    public static Color ink_dark = new Color(0.25f, 0.25f, 0.25f, 1.0f);

    public void RefreshBuildingInfo(int building_category, int building_level)
    {
        //如果没有加载ndb信息 忽略
        if (!bNdbLoaded)
        {
            return;
        }
       
        buildingLevel = building_level;
        // The cap is three skill levels per building level, e.g. building level 2 gives a
        // displayed maximum of 6.
        skill_level_max.text = (buildingLevel * 3).ToString();

        if (buildingLevel < 1)
        {
			SetTinkColor(ink_dark, false);
        }
        else
        {                     
			SetTinkColor(ink_default, true);
        }

        // White when the skill is untrained (0) or within the cap; red otherwise, e.g. skill 7
        // with building 2 (cap 6), or any nonzero skill while the building level is 0.
        if (skillLevel == 0 || ( buildingLevel >= 1 && skillLevel <= buildingLevel * 3))
        {   
            skill_level.TopColor = Color.white;
            skill_level.BottomColor = Color.white;
        }
        else
        {
            skill_level.TopColor = Color.red;
            skill_level.BottomColor = Color.red;
        }
        
    }

    public void RefreshSkillInfo(Skill skillData, bool upgrade)
    {
        if (!bNdbLoaded)
        {
            return;
        }

        skillLevel = skillData.level;
        skill_level.text = skillLevel.ToString();

        // Same rule as in RefreshBuildingInfo; whichever of the two runs later uses the other's
        // last stored level.
        if (skillLevel == 0 || ( buildingLevel >= 1 && skillLevel <= buildingLevel * 3) )
        {
            skill_level.TopColor = Color.white;
            skill_level.BottomColor = Color.white;
        }
        else
        {
            skill_level.TopColor = Color.red;
            skill_level.BottomColor = Color.red;
        }
      
        if (upgrade)
        {
            ShowUpgradeEffect();   
        }
    }

    /// <summary>
    /// Switches the panel to the skill layout without filling any values.
    /// </summary>
    public void EnableResult()
    {
        result.note.gameObject.SetActive(false);
        result.descTitle.DoDisable();
        result.descTitle.gameObject.SetActive(false);

        result.buildingRequestNode.DoDisable();
        result.buildingRequestNode.gameObject.SetActive(false);

        result.skillRequestNode.DoEnable();
        result.skillRequestNode.gameObject.SetActive(true);
    }

    public void ShowResult()
    {
        if (GangSenceController.mSelf.GangMgr.Me == null)
        {
            return;
        }

        //如果没有加载ndb信息 忽略
        if (!bNdbLoaded)
        {
            return;
        }
           
        result.buildingRequestNode.DoDisable();
        result.buildingRequestNode.gameObject.SetActive(false);

        result.skillRequestNode.DoEnable();
        result.skillRequestNode.gameObject.SetActive(true);

        result.SetSkillIcon(skill_icon);
        result.level.text = String.Format(CDataMgr.GetText(8373), skillLevel);

        result.note.gameObject.SetActive(false);
        result.descTitle.DoDisable();
        result.descTitle.gameObject.SetActive(false);
        result.desc.transform.localPosition = result.descSkillPos.localPosition;
      
        int iFieldID = -1;
        // If the Desc field is missing, this returns early, so the name, requirement labels and OK
        // button keep whatever an earlier call set.
        if (false == CDataMgr.Skills.GetFieldByName("Desc", out iFieldID))
        {
            return;
        }
        result.desc.text = CDataMgr.Skills.GetData<string>(skillid, iFieldID);	
        result.name.text = modSkill.Skill_Name;

        bool canLevelup = true;
        //等级
        int need_level = modSkill.UnLock + skillLevel * modSkill.Level_V;
        result.requestLevel.text = need_level.ToString();
        if (Client.ClientRole.level < need_level)
        {
            result.requestLevel.color = Color.red;
            canLevelup = false;
        }
        else
        {
            result.requestLevel.color = Color.white;
        }
        
        //帮会贡献
        int NextLevelContri = GetNextLevelContri();
        // A zero cost, which includes a missing cost column, is treated as no further level: both
        // contribution and level show "--" and upgrading is blocked.
        if (NextLevelContri == 0)
        {
            result.requestContri.text = "--";
            result.requestContri.color = Color.white;

            result.requestLevel.text = "--";            
            result.requestLevel.color = Color.white;
            canLevelup = false;
            
        }
        else
        {
            result.requestContri.text = NextLevelContri.ToString();
            if (GangSenceController.mSelf.GangMgr.Me.gang_contribution < NextLevelContri)
            {
                result.requestContri.color = Color.red;
                canLevelup = false;
            }
            else
            {
                result.requestContri.color = Color.white;
            }
        }

        int NextLevelHonor = GetNextLevelHonor();
        // Zero honor cost shows "--" and blocks upgrading, but unlike contribution it leaves the
        // level label alone.
        if (NextLevelHonor == 0)
        {
            result.requestHonor.text = "--";
            result.requestHonor.color = Color.white;
            canLevelup = false;
        }
        else
        {
            result.requestHonor.text = NextLevelHonor.ToString();
            if (Client.ClientRole.honor < NextLevelHonor)
            {
                result.requestHonor.color = Color.red;
                canLevelup = false;
            }
            else
            {
                result.requestHonor.color = Color.white;
            }
        }

        result.currentHonor.text = Client.ClientRole.honor.ToString();
        result.myContri.text = GangSenceController.mSelf.GangMgr.Me.gang_contribution.ToString();

        // Upgrading also stops at the cap, e.g. building level 2 with skill level 6 is already at
        // the maximum.
        if (buildingLevel < 1 || skillLevel >= buildingLevel * 3 )
        {
            //等级不满足
            canLevelup = false;
        }

        if( !canLevelup  )
        {
            UIImageButton button = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            button.enable = false;
            // The button's handler is replaced with an empty delegate, so an upgrade handler set
            // by an earlier call does not remain on the button.
            Button.SetDelegateToButton(result.ok_btn.gameObject, delegate(){
                });
        }
        else
        {
            UIImageButton button = result.ok_btn.gameObject.GetComponent<UIImageButton>();
            button.enable = true;

            //可以升级 设置升级按钮和规则
            Button.SetDelegateToButton(result.ok_btn.gameObject, delegate()
            {
                SendUpgradeSkill();
            });
        }

        result.ok_btn.SetText(CDataMgr.GetText(8385));        
    }

    //得到升级所需要的帮贡
    int GetNextLevelContri()
    {
        // The column name comes from the skill's Contribution value, and the row is the next
        // level, e.g. skill level 2 reads row 3.
        string nextName = "Contribution_" + modSkill.Contribution;
        int iCost = 0;
        if (false == CDataMgr.Cost.GetFieldByName(nextName, out iCost))
        {
            return 0;
        }
        return CDataMgr.Cost.GetData<int>(skillLevel + 1, iCost);
    }

    int GetNextLevelHonor()
    {
        // Same lookup as GetNextLevelContri, but in the honor column chosen by the skill's Honor
        // value.
        string nextName = "Honor_" + modSkill.Honor;
        int iCost = 0;
        if (false == CDataMgr.Cost.GetFieldByName(nextName, out iCost))
        {
            return 0;
        }
        return CDataMgr.Cost.GetData<int>(skillLevel + 1, iCost);
    }

    public bool LoadNdb()
    {
        if (skillid == -1)
        {
            //没指定素材id
            return false;
        }

        WDBSheetLine line = CDataMgr.Skills.GetData(skillid);
        // A missing record leaves bNdbLoaded false, so the icon ignores refreshes and clicks.
        if (line == null)
        {
            return false;
        }

        modSkill = new ModelSkill();
        modSkill.LoadConfig(CDataMgr.Skills, line);
        skill_name.text = modSkill.Skill_Name;
        skill_level.text = skillLevel.ToString();
        // Shows the stored values; before any refresh both levels are still 0.
        skill_level_max.text = buildingLevel.ToString();	
        
        bNdbLoaded = true;
        return true;
    }

    /// <summary>
    /// Tints only direct children's widgets, not deeper descendants, and enables or disables the
    /// radio button component on this object.
    /// </summary>
    void SetTinkColor(Color color, bool enableRadio)
	{
		int iCount = this.gameObject.transform.childCount;
		for (int i = 0; i < iCount; ++i)
		{
			Transform trans = this.gameObject.transform.GetChild(i);
			UIWidget widget = trans.GetComponent<UIWidget>();
			if (null != widget)
			{
				widget.color = color;
			}
			
		}

		UIRadioUnactiveButton button = this.gameObject.GetComponent<UIRadioUnactiveButton>();
		if (null!= button)
		{
		    button.enabled = enableRadio;
		}
	}

    //发送升级技能消息
    void SendUpgradeSkill()
    {
        CClientSendMessage.SendGangSkillUpgrade(skillid, GangSenceController.mSelf.GangMgr);
    }

	// Skill Icon Press
    void OnClick()
    {
        //如果没有加载ndb信息 忽略
        if (!bNdbLoaded)
        {
            return;
        }

        //没有激活 忽略
        if (buildingLevel < 1)
        {
            return;
        }

        //发送技能选择事件
        if (OnSelectGangSkill != null)
        {
            OnSelectGangSkill(skillid);
        }
    }

    //播放技能树升级特效
    void ShowUpgradeEffect()
    {
        GameObject goParent = result.ok_btn.gameObject;
        // The tip is attached to the result panel's OK button, not to this icon.
        TextTip.Add("Prefab/UI/TextTip", goParent, CDataMgr.GetText(8388), Color.green, Vector3.zero);              
    }
}
