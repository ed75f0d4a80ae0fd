/*
 * Checks an inheritance request before asking for confirmation. On click it counts the locked
 * attributes on the current heritage slot and on the first slot of the item found by
 * HeritageRightItemID. It rejects the request if the slot's rune has a higher quality than that
 * item or if the lock counts differ. Otherwise it shows a MessageBox with config cost 163, and
 * OnMessageBoxClickOK runs the pay check with that stored cost before sending SendRuneHeritage.
 */
using UnityEngine;
using net_protocol;

public class HeritageBtn : MonoBehaviour {
	
	int cost;
	
	//点击继承后弹出消息窗口
	void OnClick()
	{
		PBRuneSlot RightSlotINfo = null;
		// Nothing happens while HeritageRightItemID is negative.
		if (Client.RuneMgr.HeritageRightItemID < 0)	return;
		
		RightSlotINfo = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurHerirageItemID, Client.RuneMgr.CurHeritageSlot);

		if (RightSlotINfo != null)
		{
			int LockNum = 0;
			int RightLockNum = 0;

			for(int i = 0; i < RightSlotINfo.rune_attrs.Count; i++)
			{
				PBRuneAttr attrs = RightSlotINfo.rune_attrs[i];
				if(attrs.locked != 0)
				{
					LockNum++;

				}
			}
			CItem LeftItemInfo = null;
			Client.ItemCollector.FindItem(Client.RuneMgr.HeritageRightItemID,out LeftItemInfo);
			if(LeftItemInfo != null)
			{
				// Only Rune_slots[0] of the found item is compared.
				PBRuneSlot leftSlotInfo = LeftItemInfo.Rune_slots[0];
				for(int i = 0 ; i < leftSlotInfo.rune_attrs.Count ; i++)
				{
					PBRuneAttr attr = leftSlotInfo.rune_attrs[i];
					if(attr.locked != 0)
					{
						RightLockNum++;
					}
				}

			}
			if(LeftItemInfo == null)
			{
				return;
			}
			//左星文信息
			CItem leftItemInfo = new CItem();
			// A temporary CItem is built from the slot's rune_id only to read its quality.
			leftItemInfo.Init(RightSlotINfo.rune_id , 0,0,string.Empty);
			if(leftItemInfo.GetQuality() > LeftItemInfo.GetQuality())
			{
                Client.ShowSystemText(EClientText.E_CT_10008);
				return;
			}

			if(LockNum != RightLockNum)
			{
                Client.ShowSystemText(EClientText.E_CT_8019);
				return;
			}
			string messageText = string.Empty;
			// If the slot's rune has lower quality than the found item, text 8010 is used; equal
			// quality uses 10500. In both cases the cost fills {0}.
			if(leftItemInfo.GetQuality() < LeftItemInfo.GetQuality())
			{
				messageText = Client.GetText(8010);
			}else{
				messageText = Client.GetText(10500);
			}

			// The cost is kept in a field so that OnMessageBoxClickOK charges the same amount that
			// was shown.
			cost = CDataMgr.GetGameConfig(163);
			messageText = string.Format(messageText,cost);
			MessageBox MB = new MessageBox();
            MB.Show(messageText, gameObject.transform.parent.gameObject, gameObject, -100);
		}
	}
	
	//发送消息
	void OnMessageBoxClickOK()
	{	
		// CheckToShowPayUI receives the cost and a callback that sends CurSelectCons,
		// CurHeritageSlot and HeritageRightItemID.
		ClientOperator.CheckToShowPayUI(cost ,()=>{
			CClientSendMessage.SendRuneHeritage(Client.RuneMgr.CurSelectCons,
												Client.RuneMgr.CurHeritageSlot
												,Client.RuneMgr.HeritageRightItemID);
		},false);
	}
}
