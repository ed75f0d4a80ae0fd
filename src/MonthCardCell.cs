/*
 * Table cell that shows one month-card award row and sends the daily-award claim request.
 */
using UnityEngine;

public class MonthCardCell : BaseTableViewCell {

	private MonthCardData		mData;
	
	public GameObject[]			items;
	public UILabel				m_Title;


	
	public override void SetCellData(object cellData)
	{
		if (cellData != null) {
			mData = cellData as MonthCardData;
			
			m_Title.text = mData.title;
			
			AwardItem item = new AwardItem ();
			
			// The amount appears both in the content text and as the item's count string.
			item.AddCustomItem (items, mData.content, mData.icon, mData.num.ToString (), 1);
		}
	}

	private void GainMonthCard()
	{
		CClientSendMessage.SendMonthCardDailyAward ();
	}
}
