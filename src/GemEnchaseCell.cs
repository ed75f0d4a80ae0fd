/*
 * A gem slot cell on the gem embedding page. Clicking an open slot spawns the gem bag prefab and
 * records this cell's index as the slot to fill. Clicking a locked slot works out the cost of
 * unlocking the next locked slot of the current part. It then either asks the player to confirm or
 * points them to the missing items, and finally sends the unlock request. The spawned bag is
 * destroyed when the cell is disabled.
 */
using UnityEngine;
using net_protocol;

public class GemEnchaseCell : ItemCell
{
	private const int MaxGemCount = 4;

	public UISprite m_Lock;
	public int index;
	private GameObject mBag;

	/// <summary>
	/// Walks the current part's slots in order and returns the slot_gem of the first one with open
	/// == 0, or -1 when every slot is open; OnClick uses this value as the key into the unlock
	/// table.
	/// </summary>
	public static int GetLastUnuseIndex()
	{
		PBGemPart gempart = Client.GemStoneMgr.CurGemSelect;
		for (int i = 0; i < gempart.gem_slot.Count; i++)
		{
			if (gempart.gem_slot[i].open == 0)///不能获取出，该位槽还没激活
			{
				return gempart.gem_slot[i].slot_gem;
			}
		}
		return -1;
	}

	void OnDisable()
	{
		if (mBag != null)
		{
			Destroy(mBag);
		}
	}

	void OnClick()
	{
		Client.GemStoneMgr.IsRedGemEmbed = false;
		// The bag opens only when no tooltip was shown, the slot is unlocked and page 2 of
		// GemStoneUI is not the open page.
		if (!ToolTips() && !m_Lock.enabled && GemStoneUI.getCurOpenPage() != 2)
		{
			string path = "Prefab/UI/GemStone/GemBagUI";
			GameObject obj = (GameObject)Resources.Load(path, typeof(GameObject));
			GameObject bagObj = NGUITools.AddChild(transform.parent.parent.gameObject, obj);
			bagObj.transform.localPosition = new Vector3(0, 50, -30);
			mBag = bagObj;
			Client.GemStoneMgr.LayinIndex = index;
		}
		else if (m_Lock.enabled)
		{
			int unuserIndex = GetLastUnuseIndex();
			if (unuserIndex == -1)
			{
				return;
			}
			int takeHaveNum = 0;
			CContainer bag = Client.Inventory.GetContainerEx((int)CContainer.Index.NORMAL);
			// Cost item id and count are read from the row for slot number plus one, so slot 0
			// reads row 1.
			int cost = CDataMgr.Gem_Open.GetData<int>(unuserIndex + 1, WDB_Gem_Open.CostItem);
			// Sums the quantities of every stack of the cost item across the whole normal bag,
			// skipping empty cells.
			for (int i = 0; i < bag.GetCapability(); i++)
			{
				if (bag.LookItem(i) == null)///若该格没有物品，则不执行下面内容
				{
					continue;
				}
				if (bag.LookItem(i).GetID() == cost)///如果该格子的物品id和消耗物品id相同，则把它的数量累加起来
				{
					takeHaveNum += bag.LookItem(i).m_nQuantity;
				}
			}
			int costNum = CDataMgr.Gem_Open.GetData<int>(unuserIndex + 1, WDB_Gem_Open.Num);
			if (takeHaveNum < costNum)//剩余物品的总和和消耗数进行比较，如果小于消耗数，则提示玩家数量不足
			{
				// Example: needing 5 and holding 3, the hint asks for 2 more, and the same
				// shortfall of 2 is passed to the payment check whose callback sends the unlock
				// request.
				ClientOperator.ShowItemGainHint(cost, costNum - takeHaveNum, () =>
				{
					ClientOperator.CheckToShowPayUI(costNum - takeHaveNum, () =>
					{
                        CClientSendMessage.SendGemMakeSlot(Client.GemStoneMgr.CurSelectMerSlot, Client.GemStoneMgr.CurGemSelect.part, unuserIndex);
					});
				});
			}
			else//否则数量足够，提示玩家确定开启
			{
				string info = string.Format(CDataMgr.GetText(40311), costNum, new CItem(cost, 0).GetName()) + CDataMgr.GetText(40312);
				MessageBox.JustShow(info, () =>
				{
                    CClientSendMessage.SendGemMakeSlot(Client.GemStoneMgr.CurSelectMerSlot, Client.GemStoneMgr.CurGemSelect.part, unuserIndex);
				});
			}
		}
		else
		{
			Client.GemStoneMgr.LayinIndex = index;
		}
	}
}
