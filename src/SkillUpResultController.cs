/*
 * Shows one skill's icon, name, description, level and upgrade costs, and drives its learn or
 * upgrade button. SetData stores the skill and runs every display step. After that, the Client
 * skill, honor and money events refresh only the parts they affect, and Update relabels the button
 * each frame by lock state. A button press either uses a matching skill book for a locked skill,
 * or checks level, money and honor before sending an upgrade request. Unmet costs are shown in red
 * through error_string.
 */
using UnityEngine;
using System.Collections;

public class SkillUpResultController : MonoBehaviour {

    public UISprite icon;
    public UILabel skill_name;
    public UILabel skill_desc_line;
    public UILabel skill_level;
    public UILabel role_lv_need;
    public UILabel money_lv_need;
    public UILabel honor_need;
    public UILabel honor_current;
    public UIButtonText upgrade_btn;
    public UIButtonText updown_btn;
    public UILabel studyTips;

    private RoleSkillData skill_data;

    /// <summary>
    /// NGUI color markup that turns the wrapped text red.
    /// </summary>
    public static string error_string = "[ff0000]{0}[-]";

    /// <summary>
    /// Replaces the icon sprite component with a UITexture at the sprite's old position and scale,
    /// one depth above it. On later calls Unity's destroyed-object check makes select_sprite null,
    /// but the existing UITexture is found and reused, so the zero defaults are not applied.
    /// </summary>
    private void SetIcon()
    {
        string icon_name = skill_data.GetIcon();
        UISprite select_sprite = icon;
        int select_sprite_depth = 0;
        Vector2 select_ui_scale = Vector2.zero;
        Vector3 select_ui_pos = Vector3.zero;
        if (select_sprite != null)
        {
            select_ui_scale = select_sprite.transform.localScale;
            select_ui_pos = select_sprite.transform.localPosition;

            select_sprite_depth = select_sprite.depth + 1;
            GameObject.Destroy(select_sprite);
        }

        // Resets this object's x and y scale to 1 and keeps z.
        Vector3 new_scale = transform.localScale;
        new_scale.x = new_scale.y = 1.0f;
        transform.localScale = new_scale;

        UITexture ut = GetComponentInChildren<UITexture>();
        if (ut == null)
        {
            ut = NGUITools.AddWidget<UITexture>(gameObject);
            ut.depth = select_sprite_depth;
            ut.transform.localPosition = select_ui_pos;
            ut.transform.localScale = select_ui_scale;
        }

        ut.material = TextureMgr.Instance.GetMaterialSkill(icon_name, ut);
    }

    private void SetName()
    {
        skill_name.text = (string)skill_data.GetData(WDB_SkillTableField.Skill_Name);
    }

    private void SetDesc()
    {
        //描述
        skill_desc_line.text = (string)skill_data.GetData(WDB_SkillTableField.Desc);
    }

    private void SetSkillLevel()
    {
        skill_level.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), skill_data.skill_level);
    }

    private void SetTextTip()
    {
        TextTip.Add("Prefab/UI/TextTip", upgrade_btn.gameObject, string.Format(CDataMgr.GetText(EClientText.E_CT_312)), Color.green, new Vector3(0, 20, 0));
    }

    private void SetNeed()
    {
        // Limited skills show dashes instead of requirements.
        if (skill_data.GotLimited())
        {
            role_lv_need.text = "--";
            money_lv_need.text = "--";
            honor_need.text = "--";
            return;
        }

        // Takes the stricter of the unlock level and the role level needed. For example, 30 and 25
        // give 30, and a level-28 role sees it in red.
        int skill_levle_need = Mathf.Max(skill_data.GetUnLockLevel(), skill_data.GetSelfRoleLevelNeeded());
        string skill_level_string = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), skill_levle_need);
        // Without a ClientRole, each requirement is shown in red.
        if (Client.ClientRole != null && Client.ClientRole.level >= skill_levle_need)
            role_lv_need.text = skill_level_string;
        else
            role_lv_need.text = string.Format(error_string, skill_level_string);

        int money_level_need = skill_data.GetNextLevelMoney();
        if (Client.ClientRole != null && Client.ClientRole.money >= money_level_need)
            money_lv_need.text = money_level_need.ToString();
        else
            money_lv_need.text = string.Format(error_string, money_level_need);

        int honor_need_value = skill_data.GetNextLevelHonor();
        if (Client.ClientRole != null && Client.ClientRole.honor >= honor_need_value)
            honor_need.text = honor_need_value.ToString();
        else
            honor_need.text = string.Format(error_string, honor_need_value);
    }

    private void SetCurrentHonor()
    {
        if (Client.ClientRole != null)
            honor_current.text = Client.ClientRole.honor.ToString();
    }

    private void SetSKUButtonEnable()
    {
        // The button's enabled flag starts from the display rules; the button is then hidden, and
        // only the branches below show it again.
        bool limit = skill_data.GotLimited();

        upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = skill_data.CanIconDisplay() && !limit;
        // Clears any previous tip when the label is present.
        if (studyTips != null)
            studyTips.text = string.Empty;
        upgrade_btn.gameObject.SetActive(false);

        // Without a studyTips label none of these branches run, so the button stays hidden.
        if (studyTips != null)
        {
            if (skill_data.isLock)
            {
                // A locked skill can only be learned with a skill book, so the button is forced to
                // enabled when one is held.
                if (HasSkillBook())
                {
                    upgrade_btn.gameObject.SetActive(true);
                    upgrade_btn.gameObject.GetComponent<UIImageButton>().enable = true;
                }
                else
                {
                    studyTips.text = CDataMgr.GetText(EClientText.E_CT_3077);
                }
            }
            else //学习下一级  判断是否由父级未学习 或 父级等级不足
            {
                if (skill_data.Parent == null)
                {
                    upgrade_btn.gameObject.SetActive(true);
                }
                else
                {
                    if (skill_data.Parent.isLock)
                    {
                        studyTips.text = string.Format(CDataMgr.GetText(45100), skill_data.Parent.GetName());
                    }
                    else
                    {
                        // An upgrade waits until the parent skill reaches the level this skill
                        // requires; the tip names the parent and that level.
                        if (skill_data.Parent.skill_level < skill_data.GetNeedSkillLv())
                        {
                            studyTips.text = string.Format(CDataMgr.GetText(45101),
                                skill_data.Parent.GetName(), skill_data.GetNeedSkillLv());
                        }
                        else
                        {
                            upgrade_btn.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public void SetData(RoleSkillData data)
    {
        skill_data = data;

        // A null skill is stored but leaves the widgets as they were, and the event handlers then
        // do nothing.
        if (data != null)
        {
            SetIcon();

            SetName();
            SetDesc();
            SetSkillLevel();
            SetNeed();
            SetSKUButtonEnable();

            SetCurrentHonor();
        }
    }

    private void OnEnable()
    {
        Client.Instance.SkillDataUpdate += OnSkillDataUpdate;
        Client.Instance.HonorChanged += OnHonorChanged;
        Client.Instance.MoneyChanged += OnMoneyChanged;
    }

    private void OnDisable()
    {
        Client.Instance.SkillDataUpdate -= OnSkillDataUpdate;
        Client.Instance.HonorChanged -= OnHonorChanged;
        Client.Instance.MoneyChanged -= OnMoneyChanged;
    }

    private void OnSkillDataUpdate(int skill_index)
    {
        if (skill_data != null)
        {
            // An index of -1 refreshes for any skill; any other index must equal this skill's id.
            if (skill_index != -1 && skill_index != skill_data.GetID())
                return;

            SetSkillLevel();
            SetNeed();
            SetSKUButtonEnable();
        }
    }

    /// <summary>
    /// Refreshes honor and requirements, then floats a text tip above the upgrade button.
    /// </summary>
    private void OnEnterResp()
    {
        OnHonorChanged();
        SetTextTip();
    }
    private void OnHonorChanged()
    {
        if (skill_data != null)
        {
            SetCurrentHonor();
            SetNeed();
        }
    }

    private void OnMoneyChanged()
    {
        if (skill_data != null)
        {
            SetNeed();
        }
    }

    void Update()
    {
        // Relabels the button every frame, so a change of lock state shows without any event.
        if (skill_data != null)
        {
            if (skill_data.isLock)
            {
                upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1108));
            }
            else
            {
                upgrade_btn.SetText(CDataMgr.GetText(EClientText.E_CT_1501));
            }
        }
    }

    private void OnSkillUpBtnPress()
    {
        if (skill_data != null)
        {
            if (skill_data.isLock)
            {
                // A locked skill with no matching book only shows a message naming the skill.
                if (!HasSkillBook())
                {
                    Client.ShowSystemText(EClientText.E_CT_1107, skill_data.GetName());
                    return;
                }
                UseExistSkillBook();
            }
            else
            {
                SkillUpgrade();
            }
        }
    }

    void SkillUpgrade()
    {
        // Checks run in the order level, money, honor. The first unmet one shows a message, or
        // opens the money exchange or the honor quick-buy, and stops before any request is sent.
        if (skill_data.CanIconDisplay() && !skill_data.GotLimited())
        {
            if (skill_data.GetNextSkillRoleLevel() > Client.ClientRole.level)
            {
                Client.ShowSystemText(EClientText.E_CT_1100);
                return;
            }

            if (Client.ClientRole.money < skill_data.GetNextLevelMoney())
            {
                Client.DoTishiCentreSimple(-21007, 1);
                Client.DoOpenUI(null, "Dymond2Money");
                return;
            }

            int nextLvHonor = skill_data.GetNextLevelHonor();
            if (Client.ClientRole.honor < skill_data.GetNextLevelHonor())
            {
                Client.ShowSystemText(EClientText.E_CT_1101);
                ClientOperator.DoCheckQuickBuyOpenByIndex((int)OpenIndex.openHonorBuy);
                return;
            }
            // Sent only when all three checks pass.
            CClientSendMessage.SendSkillUpdate(skill_data.GetID());
        }
    }

    private bool HasSkillBook()
    {
        bool has = false;
        // A skill book matches this skill when its Para1 field equals the skill id; the scan stops
        // at the first match.
        ArrayList list = Client.Inventory.FindItemFunction((int)ItemFunctionType.IFT_SKILLBOOK);
        foreach (CItem it in list)
        {
            int stdID = (int)it.GetData(CItemTableField.Para1);
            if (stdID == skill_data.GetID())
            {
                has = true;
                break;
            }
        }
        return has;
    }

    private void UseExistSkillBook()
    {
        ArrayList list = Client.Inventory.FindItemFunction((int)ItemFunctionType.IFT_SKILLBOOK);
        foreach (CItem it in list)
        {
            int stdID = (int)it.GetData(CItemTableField.Para1);
            if (stdID == skill_data.GetID())
            {
                // Uses only the first matching book.
                ItemOperator.UseItem(it, false, true);
                break;
            }
        }
    }
}
