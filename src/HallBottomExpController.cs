/*
 * Drives the main-screen experience bar and two hints. Awake caches the role level and skill count
 * and subscribes to client events, which OnDestroy removes. Start runs a coroutine that waits a
 * frame, shows a combat hint after a failed battle, stretches the bar to screen width, then fills
 * it. A level rise scans the bag for better equipment, and a skill-count rise may add a skill
 * hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面上的经验进度条.
/// </summary>
public class HallBottomExpController : MonoBehaviour
{
    // 控件引用
    public UILabel ExpLbl;      // 经验追踪Lbl
    public UISlider ExpSlider;  // 经验进度条
    public UISprite BackGround; // 经验背景条
    
    private int mCacheRoleLevel;   // 经验被追踪到的角色等级
    private int mCacheSkillPoint;  // 面板上显示的技能点数量.

    private void Start()
    {
        this.StartCoroutine(WaitToResizeTheSlider());
        RefreshSkillPoint();
    }

	private IEnumerator WaitToResizeTheSlider() 
	{
        // Defers the rest of the setup by one frame.
        yield return 0;

        if (Singleton<Client>.Instance.IsBattleFailedJustNow)
        {
            Client.DoOpenUI(null, "CombatImproveHint");
            // Clearing the flag keeps the hint to one opening per failure.
            Singleton<Client>.Instance.IsBattleFailedJustNow = false;
        }

		float screenX = GameObjectOperator.GetScreenSize().x;

		Vector3 pos = ExpSlider.transform.localPosition;
		// Slider sits at the left screen edge and label at the right, e.g. width 1280 gives -640
		// and 640.
		pos.x = screenX / -2f;
		ExpSlider.transform.localPosition = pos;

		pos = ExpLbl.transform.localPosition;
		pos.x = screenX / 2f;
		ExpLbl.transform.localPosition = pos;

		//重设背景图宽度
        Vector3 scale = BackGround.transform.localScale;
        scale.x = screenX;
		BackGround.transform.localScale = scale;
		//重设经验条宽度
		Vector2 fullSize = ExpSlider.fullSize;
		fullSize.x = screenX;
		ExpSlider.fullSize = fullSize;

		float fivePieceSize = screenX / 5f;

        // The argument is ignored by RefreshExpLevel.
        RefreshExpLevel(false);
    }
    
void Awake() 
{
    mCacheRoleLevel = Client.ClientRole.level;
    mCacheSkillPoint = Client.RoleSkills.SkillCount;
	Singleton<Client>.Instance.ExpLevelChanged += RefreshExpLevel;
    Singleton<Client>.Instance.RefreshSkillPoint += RefreshSkillPoint;
}

void OnDestroy() 
{
	Singleton<Client>.Instance.ExpLevelChanged -= RefreshExpLevel;
    Singleton<Client>.Instance.RefreshSkillPoint -= RefreshSkillPoint;
    Client.RoleSkills.CacheSkillCount = Client.RoleSkills.SkillCount;
}

private void RefreshExpLevel(bool nouse) 
{
	// Only a rise over the cached level starts the equipment scan.
	if (Client.ClientRole.level > mCacheRoleLevel)
    {
        DoSearchImproveEquip();
    }
    mCacheRoleLevel = Client.ClientRole.level;

	net_protocol.RoleAttr attr = Client.ClientRole;
	if (attr != null)
	{
		int level = attr.level;
		long exp = attr.exp;
		long nextLevelExp = CDataMgr.Exp.GetData<long>(level, CExpField.Experience);
		
		// Fill is the ratio of current to next-level exp, e.g. 300 of 1200 gives 0.25.
		ExpSlider.sliderValue = exp * 1.0f/ nextLevelExp;
		ExpLbl.text = string.Format("{0:d} / {1:d}", exp, nextLevelExp);
	}
}

private void RefreshSkillPoint()
{
    // -1 re-baselines both caches without showing a hint.
    if (mCacheSkillPoint == -1)
    {
        Client.RoleSkills.CacheSkillCount = Client.RoleSkills.SkillCount;
        mCacheSkillPoint = Client.RoleSkills.SkillCount;
        return;
    }

    // A hint is considered if the count beats either the stored cache or this panel's cache.
    if (Client.RoleSkills.CacheSkillCount < Client.RoleSkills.SkillCount || Client.RoleSkills.SkillCount > mCacheSkillPoint)
    {
        if (Client.RoleSkills.IsThereSkillCanBeLearn())
        {
            Client.RoleSkills.CacheSkillCount = Client.RoleSkills.SkillCount;
            mCacheSkillPoint = Client.RoleSkills.SkillCount;
            int roleLevel = Client.ClientRole.level;
            // No hint below the configured level, and from 11 to 50 only on multiples of 5, e.g.
            // 15 shows and 17 does not.
            if (roleLevel < CDataMgr.GetGameConfigByIndex(177))
            {
                return;
            }
            else if (roleLevel >= 11 && roleLevel <= 50 && Client.ClientRole.level % 5 != 0) 
            {
                return;
            }

            GameObject go = NGUITools.AddChildByPath("SKillImproveHint", gameObject);
            Vector3 pos = go.transform.localPosition;
            pos.y = 132.7f;
            go.transform.localPosition = pos;
        }
    }

    // Re-baselining here stops the same increase from showing the hint again.
    Client.RoleSkills.CacheSkillCount = Client.RoleSkills.SkillCount;
    mCacheSkillPoint = Client.RoleSkills.SkillCount;
}

private void DoSearchImproveEquip() 
{
	// Roles below level 10 get no equipment scan.
	if (Client.ClientRole.level < 10)
    {
        return;
    }

	CContainer mainBag = Client.Inventory.GetMainBag();
	for (int index = 0; index < mainBag.Items.Count; index++) 
	{
        if (mainBag.Items[index] == null)
        {
            continue;
        }

		CItem item = mainBag.Items[index] as CItem;
		// Skips items that are not equipment or do not fit the role.
		if (item.GetFunction() != (int)ItemFunctionType.IFT_EQUIP || !item.FitRole()) 
		{
            continue;
		}

		CEquipItem equip = item as CEquipItem;
        // An empty slot for this part, or a weaker equipped item, makes the bag item a candidate.
        CItem check = Client.Inventory.GetEquipBag().LookItem(equip.GetPartId());
		if (check == null) 
		{
			if (!Singleton<Client>.Instance.AddImproveEquip(equip))
            {
                // Scanning stops once AddImproveEquip returns false.
                break;
            }
		} 
		else if ((check as CEquipItem).CombatPower < equip.CombatPower) 
		{
			if (!Singleton<Client>.Instance.AddImproveEquip(equip))
            {
                break;
            }
		}
	}

	Singleton<Client>.Instance.DoEquipHintClose();
}
}
