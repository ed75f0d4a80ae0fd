/*
 * Holiday reward window. On creation it subscribes to two client events and asks the server for
 * the holiday award list. The FestivalShow reply fills the title, the text and one FestivalItem
 * cell per reward group. The FestivalReward reply becomes one centred tip listing the rewards
 * received. Both subscriptions are removed when the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FestivalUICtr : MonoBehaviour
{
	public UILabel m_title;
	public UILabel m_des;
	public GameObject m_dragList;

	private void Awake()
	{
		// Handlers are attached before the request is sent, so a reply raised through these events
		// finds a receiver.
		Singleton<Client>.Instance.FestivalShow += Init;
		Singleton<Client>.Instance.FestivalReward += GetFestivalReward;
		CClientSendMessage.SendHolidayAwardShow();
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.FestivalShow -= Init;
		Singleton<Client>.Instance.FestivalReward -= GetFestivalReward;
	}

	private void OnClose()
	{
		// DestroyImmediate removes the window within this call, and OnDestroy then detaches both
		// handlers.
		DestroyImmediate(gameObject);
	}

	public void Init(S2CHolidayAwardList holidayInfo)
	{
		m_title.text = holidayInfo.title;
		m_des.text = holidayInfo.content;

		foreach (S2CHolidayAward awardInfo in holidayInfo.group_awards)
		{
			// Each group gets a new cell under the drag list that drags the whole list. The cell
			// receives the full award list and searches it for its own ids.
			GameObject itemObj = NGUITools.AddChild(m_dragList, Resources.Load("Prefab/UI/FestivalItemCell") as GameObject);
			itemObj.GetComponent<UIDragObject>().target = m_dragList.transform;
			itemObj.GetComponent<FestivalItem>().SetData(awardInfo, holidayInfo.awards);
		}

		// Lays out the cells just added in the grid.
		m_dragList.GetComponent<UIGrid>().Reposition();
	}

	void GetFestivalReward(List<PBAward> resultList)
	{
		string str = CDataMgr.GetText(EClientText.E_CT_FESTIVAL_REWARD) + ": ";
		// Each known award type appends "name*amount ,". The amount is param1, except for items,
		// which use the item's coloured name and param2. Other types add nothing.
		for (int i = 0; i < resultList.Count; i++)
		{
			PBAward award = resultList[i];
			switch (award.type)
			{
				case ((int)PBAwardType.PB_AWARD_GOLD)://金币
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_3003));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_MONEY)://钞票
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_3004));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_ITEM)://道具
					int id = (int)award.param1;
					CItem item = new CItem(id);
					str += item.GetColorName();
					str += "*";
					str += award.param2.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_REPUTATION)://声望
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_3005));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_ENERGY)://元气
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_3006));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_SKILLEXP)://技能经验
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_7006));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_KEY)://钥匙
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_6005));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_EXP_STONE)://经验石
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_43));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				case ((int)PBAwardType.PB_AWARD_SOUL)://魂
					str += ColorOperation.MakeGoldColor(CDataMgr.GetText(EClientText.E_CT_7011));
					str += "*";
					str += award.param1.ToString();
					str += " ,";
					break;
				default:
					break;
			}
		}
		// Drops the last character. With 100 gold and 2 of an item, the text ends "Gold*100
		// ,Item*2 ," and becomes "...Gold*100 ,Item*2 ". With an empty list, the space after the
		// colon is dropped instead.
		Client.DoTishiCentre(0, str.Remove(str.Length - 1));
	}
}
