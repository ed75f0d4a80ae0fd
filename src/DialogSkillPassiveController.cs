/*
 * Serializable holders grouping skill icons with arrow sprites into lines, plus hidden skill id
 * and index per entry.
 */
using System;
using UnityEngine;




#region 结构体[OneSkillCollect,SkillPassiveCollectGroup]
[Serializable]
public class OneSkillCollect
{
	public UISprite arrow;
	public SkillIconController icon;
	
	[HideInInspector]
	public int skillId;
	
	[HideInInspector]
	public int index;
}

[Serializable]
public class SkillPassiveCollectGroup
{
	public OneSkillCollect[] skill_line;
}
#endregion
