/*
 * Holds the labels and nodes of the gang skill result panel and lets its one icon switch between a
 * skill's sprite and the building's. The first SetSkillIcon call saves the icon's current sprite
 * name and scale as the building look, and SetBuildingIcon restores them.
 */
using System;
using UnityEngine;

public class GangSkillResultController : MonoBehaviour
{
    /// <summary>
    /// 结果显示
    /// </summary>
    /// 公共显示
    public UISprite icon;
    public UILabel level;
    public UILabel name;
    public UILabel note;
    /// 技能信息显示
    public GangBuildingNodeDisable descTitle;
    public Transform descBuildingPos, descSkillPos;
    public UILabel desc;
	/// 技能升级费用相关
	public GangBuildingNodeDisable skillRequestNode;
	public UILabel requestLevel;
    public UILabel requestContri;
    public UILabel requestHonor;
    public UILabel currentHonor;
    public UILabel myContri;
    /// 建筑升级费用相关
    public GangBuildingNodeDisable buildingRequestNode;
    public UILabel levelMax;
    public UILabel requestMoney;
    public UILabel tuanMoney;
    public UIButtonText ok_btn;

	/// <summary>
	/// Stays null until the first skill icon replaces the building sprite. It also marks whether
	/// the original look was saved, so SetBuildingIcon does nothing before then.
	/// </summary>
	private String buildingIcon;
	private Vector3 buildingIconScale = new Vector3(1, 1, 0);

	public void SetSkillIcon(UISprite skillIcon)
	{
		if (skillIcon == null) {
			return;
		}

		if (buildingIcon == null) {
			buildingIcon = icon.spriteName;
			buildingIconScale = icon.transform.localScale;
		}
		icon.spriteName = skillIcon.spriteName;
		icon.transform.localScale = skillIcon.transform.localScale;
		icon.MakePixelPerfect ();
	}

	public void SetBuildingIcon()
	{
		if (buildingIcon == null) {
			return;
		}
		icon.spriteName = buildingIcon;
		icon.transform.localScale = buildingIconScale;
		icon.MakePixelPerfect ();
	}
}
