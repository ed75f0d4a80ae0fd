/*
 * Shows a fairy's current and next star, its next-star attributes, its skill text and how many
 * star-up cost items are still lacking, then sends a star-up request if the main bag holds enough.
 * SetFairyInfo must run before OnUpstar, since OnUpstar reads the stored fairy. The window
 * destroys itself once the star-up event arrives while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FairyUpStarUI : MonoBehaviour {

	public GhostStar  m_StarNow;
	public GhostStar  m_StarNext;

	public UILabel[] m_NextAttrs;

	public UILabel m_NextSkillDesc;

	public FairyHeadImageData m_HeadImageNow;
	public FairyHeadImageData m_HeadImageNext;
	
	private CFairy mFairyInfo;

	public UILabel m_NeedCount;
	
	void OnEnable()
	{
		Singleton<Client>.Instance.FairyStarUpEve += FairyStarUpEve;
	}
	
	
	void OnDisable()
	{
		Singleton<Client>.Instance.FairyStarUpEve -= FairyStarUpEve;
	}
	
	void FairyStarUpEve(PBFairy fairy)
	{
		// 仙娥升星成功
		OnClose();
	}

	public void SetFairyInfo(CFairy fairyInfo)
	{
		mFairyInfo = fairyInfo;
		m_StarNow.SetStar(fairyInfo.CurrentStar);
		m_StarNext.SetStar(fairyInfo.NextStar);

		m_HeadImageNow.SetFairyId(fairyInfo.FairyId);
		m_HeadImageNext.SetFairyId(fairyInfo.FairyId);

		List<EffectAndNum> result = fairyInfo.NextStarEffects;

		// Each label gets the effect at its index, and labels past the effect count are
		// deactivated, so with three labels and two effects the third is hidden.
		for(int i = 0;i < m_NextAttrs.Length; i++)
		{
			if(i < result.Count)
			{
				m_NextAttrs[i].text = result[i].PackEffectColorString();
			}
			else
			{
				GameObjectOperator.SetGameObjectUnActive(m_NextAttrs[i]);
			}
		}

		m_NextSkillDesc.text = fairyInfo.NextStarSkillDesc;

        int needcount = mFairyInfo.NextStarCostItemCount;
        int hascount = Client.Inventory.GetMainBag().GetItemCountByItemId(mFairyInfo.NextStarCostItem);

        // With 5 needed and 2 held, the label shows a shortfall of 3 with the item's colored name;
        // having enough items hides the label instead.
        if (needcount > hascount)
        {
            var citem = new CItem(mFairyInfo.NextStarCostItem, 0);
            m_NeedCount.text = string.Format(CDataMgr.GetText(47024), needcount - hascount, citem.GetColorName());
        }
        else
            GameObjectOperator.SetGameObjectUnActive(m_NeedCount);
	}

	void OnUpstar()
	{
        int needcount = mFairyInfo.NextStarCostItemCount;
        int hascount = Client.Inventory.GetMainBag().GetItemCountByItemId(mFairyInfo.NextStarCostItem);

        if (hascount < needcount)
        {
            Client.DoTishiCentreSimple(47025, 1);
            return;
        }

		CClientSendMessage.SendFairyStarUp(mFairyInfo.FairyId);
	}

	void OnClose()
	{
		Destroy(gameObject);
	}
}
