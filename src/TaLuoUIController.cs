/*
 * Runs a tarot card board. Awake builds 16 card cells in a 4x4 grid, 8 tarot award slots and 5
 * award item cells, then subscribes to Client events. Button handlers and card clicks only send
 * requests to the server, often after a confirming MessageBox. The server's replies (show, open,
 * award show, award get, reset, sell) update the cells. The open-card counter, refresh counts and
 * prices come from server data and are read by the click handlers, while award counts are
 * recomputed from the open, unexchanged cards in TarotList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;

public class TaLuoUIController : MonoBehaviour {

	public GameObject parentGo;
	public GameObject TaLuoCellPrafab;

	public GameObject AwardUI;
	public GameObject TarotAwardParent;	
	public GameObject AwardParent;
	public GameObject TaLuoAwardCellPrafab;

	public UILabel Lbl_RefreshNum;
	public GameObject ResetBtn;

	public BackgroundGenerator Background;
	public GameObject TaLuoMainUI;

	/// <summary>
	/// RefreshTarotList rejects a server card list whose length differs from this count, and
	/// TarotList uses keys 1 to this count.
	/// </summary>
	private int MaxTarotCellCount = 16;
	private int MaxAwardCellCount = 8;
	private int MaxAwardItemCount = 5;

	/// <summary>
	/// posX/posY place the first grid cell; offsetX is the column spacing and offsetY the row
	/// spacing, with rows going downward.
	/// </summary>
	public int posX;
	public int posY;
	public int offsetX;
	public int offsetY;
		
	/// <summary>
	/// Rebuilt by RefreshTarotList, raised by one on each opened card and zeroed on reset; the cost
	/// of the next card is looked up for this value plus one.
	/// </summary>
	private int mCurTotleOpenCard;
	private int refreshPrice;
	private int perTarotPrice;
	/// <summary>
	/// OnTLOpen animates the cell at this position rather than one read from the reply, so each
	/// open reply is taken to match the last click.
	/// </summary>
	private int CurTouchTarot;
	private int TotleRefreshNum;
	/// <summary>
	/// Derived as the refresh limit minus a server count; OnRefreshBtn refuses to refresh when it
	/// is zero or below.
	/// </summary>
	private int mCurRefreshCount;
	private bool IsTaLuoAwardOpen;
		
	/// <summary>
	/// The award list is requested only on the first visit to the award view; later visits reuse
	/// the filled cells and only recompute their counts.
	/// </summary>
	private bool bFirstOpenAwardUI = true;

	/// <summary>
	/// TarotList is keyed by board position 1..16, TarotAwardList by item id 95001..95008, and
	/// AwardItemList by index 0..4.
	/// </summary>
	private Dictionary<int, TarotCell > TarotList = new Dictionary<int, TarotCell>();
	private Dictionary<int, TarotAward > TarotAwardList = new Dictionary<int, TarotAward>();
	private Dictionary<int, GameObject > AwardItemList = new Dictionary<int, GameObject>();

	// Use this for initialization
	void Awake () {
		// The cells are created before the subscriptions below, because the handlers index
		// TarotList and AwardItemList.
		CreateTarotList();
		CreatTarotAwardList();
		AwardUI.SetActive(false);
		ResetBtn.SetActive(false);
		Lbl_RefreshNum.gameObject.SetActive(false);
		
		Client.Instance.TLShow += OnTLShow;
		Client.Instance.TLOpen += OnTLOpen;
		Client.Instance.TLAwardShow += OnTLAwardShow;
		Client.Instance.TLAwardGet += OnTLAwardGet;
		Client.Instance.TLReSet += OnTLReSet;
		Client.Instance.TLSell += OnTLSell;
	}
	
	void OnDestroy()
	{
		Client.Instance.TLShow -= OnTLShow;
		Client.Instance.TLOpen -= OnTLOpen;
		Client.Instance.TLAwardShow -= OnTLAwardShow;
		Client.Instance.TLAwardGet -= OnTLAwardGet;
		Client.Instance.TLReSet -= OnTLReSet;
		Client.Instance.TLSell -= OnTLSell;
	}
	
	void OnEnable()
	{
		// Every enable asks for a fresh card list, which arrives through OnTLShow.
		Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TL_SHOW);
	}
	
	/// <summary>
	/// A close from the award view only returns to the main board; a close from the main board
	/// hides the parent object.
	/// </summary>
	void OnClose()
	{
		if (IsTaLuoAwardOpen)
		{
			AwardUI.SetActive(false);
			TaLuoMainUI.SetActive(true);
			Background.SetTitle(7161);
			IsTaLuoAwardOpen = false;
		}
		else
		{
			transform.parent.gameObject.SetActive(false);	
		}
	}
	
	void CreateTarotList()
	{
		for (int i = 0 ; i < MaxTarotCellCount; i++)
		{
			GameObject go = NGUITools.AddChild(parentGo, TaLuoCellPrafab);
			// Example: i = 5 gives column 1 and row 1, so the cell sits at (posX + offsetX, posY -
			// offsetY).
			go.transform.localPosition = new Vector3(posX + offsetX * (i %4), posY - offsetY * (i /4), 0);
			TarotCell tarot = new TarotCell();
			// Each cell starts face-down with item 95000, group 0 and count 0. On a click, a free
			// open is sent at once; a paid open first shows its cost and is sent only on confirm.
			tarot.SetItemData(go, (i+1),false,false,95000,0,0,(int pos) => 
			{
				CurTouchTarot = pos;
				if (!WDB_TarotConfig.ShouldCostMoeny(mCurTotleOpenCard + 1))
				{
					SendOpenMsgToServer(pos);
				}
				else
				{
					string desc = WDB_TarotConfig.GetExpendStr(mCurTotleOpenCard + 1);
					MessageBox msgbox = new MessageBox();
					msgbox.Show(desc,gameObject,delegate()
					{
						SendOpenMsgToServer(pos);
					},null);
				}
			});
			
			TarotList.Add(i + 1, tarot);
		}
	}
	
	void CreatTarotAwardList()
	{
		for (int i = 0 ; i < MaxAwardCellCount; i++)
		{
			GameObject go = NGUITools.AddChild(TarotAwardParent, TaLuoCellPrafab);
			// Slots sit in one row 120 apart. The first four are group 1 and the last four group
			// 2, each keyed by its item id 95001 + i.
			go.transform.localPosition = new Vector3(-417 + 120 * i, 168, 0);
			TarotAward award = new TarotAward();
			int group = (i < 4) ? 1 : 2;
			award.SetItemData(go,true,group,95001 + i);
			
			TarotAwardList.Add(95001 + i, award);
		}
		
		for (int i = 0; i < MaxAwardItemCount; i ++)
		{
			GameObject go = NGUITools.AddChild(AwardParent, TaLuoAwardCellPrafab);
			// Two columns 480 apart, with rows 167 apart going down; i = 4 gives column 0, row 2,
			// which is (-257, -274).
			go.transform.localPosition = new Vector3(-257 + 480 * (i%2), 60 - 167 * (i / 2), 0);
			AwardItemList.Add(i, go);
		}
	}

	void OnTLOpen (net_protocol.S2CTLCard data)
	{
		if (data == null)
			return;
 	
		// A reply with bopen false changes neither the counter nor the cell.
		if (!data.bopen)
			return;
		
		mCurTotleOpenCard ++;
		
		TarotList[CurTouchTarot].PlayAnimation(data.isavailable,data.bopen,data.itemId,data.group,data.count);
		
		// Ids 95001..95008 are tarot cards tracked by the award slots. Any other item gets a
		// centred notice with its coloured name and a green "x count", using NGUI colour markup.
		if (data.itemId < 95001 || data.itemId > 95008)
		{
			CItem item = new CItem();
			item.Init(data.itemId);
			string desc = CDataMgr.GetText(EClientText.E_CT_7035) + " " + item.GetColorName() + string.Format("[{0:s}]{1:s}{2:s}","6fff21","x" + data.count.ToString(),"[-]");
			Client.DoTishiCentre(0, desc ,1);
		}				
	}

	void OnTLShow(net_protocol.S2CTLCardList data)
	{
		if (data == null || data.cards == null || data.cards.Count < 1)
			return;

		RefreshTarotList(data);
	}

	void RefreshTarotList(net_protocol.S2CTLCardList data)
	{		
		// Any other length is logged and leaves the board untouched.
		if (data.cards.Count != MaxTarotCellCount)
		{
			UnityEngine.Debug.Log("the TarotList data from Server Error !!!");
			return;
		}
		
		// The counter is recounted from the bopen flags; list index i maps to key i + 1.
		mCurTotleOpenCard = 0;
		refreshPrice = data.refreshCost;
		perTarotPrice = data.singleCardPrice;	
		TotleRefreshNum = data.refreshLtd;
		mCurRefreshCount   = TotleRefreshNum - data.refreshCount;
		ReSetRefreshLbl();
		for (int i = 0; i < data.cards.Count ; i ++)
		{
			if (data.cards[i].bopen)
			{
				mCurTotleOpenCard ++;				
			}
			TarotList[i+1].SetItemData(data.cards[i].isavailable, data.cards[i].bopen, data.cards[i].itemId,data.cards[i].group,data.cards[i].count);
		}
	}
	
	void OnTLAwardShow(net_protocol.S2CTLAwardList data)
	{
		if (data == null || data.awards.Count < 1)
			return;
			
		InitAwardList(data);	
	}

	void InitAwardList(net_protocol.S2CTLAwardList data)
	{
		// Exactly five awards are expected; otherwise nothing is filled.
		if (data.awards.Count != MaxAwardItemCount)
		{
			UnityEngine.Debug.Log("the AwardItem data from Server Error !!!");
			return;
		}
		
		for(int i = 0 ; i < MaxAwardItemCount ;i ++)
		{
			TaLuoAwardCellController item = AwardItemList[i].GetComponent<TaLuoAwardCellController>();
			if (item != null)
			{
				// The count is the number of open, unexchanged cards in this award's group when
				// the list arrives. A successful click asks for confirmation and then sends the
				// award request with the clicked position; a failed click shows a notice.
				int count = GetGroupCount(data.awards[i].cardGroup);
				item.SetItemData(data.awards[i].index,(int pos,bool sucss) => 
				{
					UnityEngine.Debug.Log("Click Award pos = " + pos);
					if (sucss)
					{
						MessageBox msgbox = new MessageBox();
						msgbox.Show(CDataMgr.GetText(EClientText.E_CT_7214),gameObject,delegate()
						{
							net_protocol.PBInt pbInt = new net_protocol.PBInt();
							pbInt.int_value = pos;
							Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_TLAWARD_GET,pbInt);
						},null);
					}
					else
					{
						Client.DoTishiCentre(0,CDataMgr.GetText(EClientText.E_CT_7178),1);
					}
				},data.awards[i].cardGroup,count,data.awards[i].count,data.awards[i].item_id);
			}
		}
		
		RefreshTarotAwardList();
	}
	
	/// <summary>
	/// Walks keys 1..TarotList.Count and counts cards that are open, in group gp and not exchanged.
	/// Example: three open group-1 cards with one exchanged give 2.
	/// </summary>
	int GetGroupCount(int gp)
	{
		int count = 0;
		
		for(int i = 0; i < TarotList.Count; i ++)
		{
			if (TarotList[i+1].bOpen && TarotList[i+1].Group == gp && !TarotList[i+1].bExchange)
			{
				count ++;
			}
		}
		
		return count;
	}

	void OnTLAwardGet(net_protocol.S2CTLCardList data)
	{
		if (data == null || data.cards == null || data.cards.Count < 1)
			return;
		
		RefreshTarotList(data);	
		// Award cells are refreshed here only while the award view is visible; otherwise
		// OnTarotBtn refreshes them on the next visit.
		if (AwardUI.active)
		{
			RefreshTarotAwardList();
			RefreshTarotItemCellList();
		}
	}
	
	void SendOpenMsgToServer(int pos)
	{
		net_protocol.PBInt pbInt = new net_protocol.PBInt();
		pbInt.int_value = pos;
		Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_TL_OPEN,pbInt);
	}

	/// <summary>
	/// Swaps the main board for the award view and marks it open, so that OnClose backs out to the
	/// board first.
	/// </summary>
	void OnTarotBtn()
	{
		if (!AwardUI.active)
		{
			AwardUI.SetActive(true);
		}
		
		TaLuoMainUI.SetActive(false);
		Background.SetTitle(7164);
		IsTaLuoAwardOpen = true;
		
		if (bFirstOpenAwardUI)
		{
			bFirstOpenAwardUI = false;
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TLAWARD_SHOW);
		}
		else
		{
			RefreshTarotAwardList();
		}
		
		RefreshTarotItemCellList();
	}
	
	void RefreshTarotItemCellList()
	{
		for(int i = 0; i < MaxTarotCellCount;i ++)
		{
			// For each open tarot card, the award slot with the same item id is shown if the card
			// was exchanged and hidden if not. Slots with no matching open card keep their
			// previous state.
			if (TarotList[i+1].bOpen && (TarotList[i+1].ItemId >= 95001 && TarotList[i+1].ItemId <= 95008))
			{
				foreach(TarotAward item in TarotAwardList.Values)
				{
					if (item.ItemId == TarotList[i+1].ItemId)
					{
						if (TarotList[i+1].bExchange)
						{
							item.SetActive(true);
						}
						else
						{
							item.SetActive(false);
						}
					}
				}
			}
		}
	}
	
	void RefreshTarotAwardList()
	{
		for(int i = 0 ; i < MaxAwardItemCount ;i ++)
		{
			TaLuoAwardCellController item = AwardItemList[i].GetComponent<TaLuoAwardCellController>();
			if (item != null)
			{
				int count = 0;
				
				// Groups 1 and 2 count their own cards; any other group value counts both groups
				// together.
				if (item.Group == 1 || item.Group == 2)
				{
					count = GetGroupCount(item.Group);
				}
				else
				{
					count = GetGroupCount(1) + GetGroupCount(2);
				}
				
				item.RefreshItemData(count);
			}
		}
	}

	void OnTLReSet(int less,int totle)
	{
		mCurTotleOpenCard = 0;	
		// Example: totle 5 and less 2 give 3 remaining refreshes.
		mCurRefreshCount = totle - less;
		TotleRefreshNum = totle;	
		ReSetRefreshLbl();
		ResetTarotList();
	}
	
	void ReSetRefreshLbl()
	{
		// The text is only rewritten while the label is active, and Awake hides it.
		if (!Lbl_RefreshNum.gameObject.active)
			return;
		
		// Example: 3 remaining out of 5 renders the prompt, then a green "3", then "/5".
		Lbl_RefreshNum.text = CDataMgr.GetText(EClientText.E_CT_7190) + string.Format("[{0:s}]{1:s}{2:s}","6fff21", mCurRefreshCount.ToString(),"[-]") + "/" + TotleRefreshNum.ToString();	
	}
	
	void OnRefreshBtn()
	{
		// A refresh needs at least one opened card and at least one remaining refresh.
		if (mCurTotleOpenCard == 0)
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7177),1);
			return;
		}
		
		if (mCurRefreshCount <= 0)
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7191), 1);
			return;
		}
		
		// The confirm text shows the refresh price and the sale value, perTarotPrice times the
		// unexchanged open cards of groups 1 and 2; a price of 10 with 3 cards gives 30.
		int count = GetGroupCount(1) + GetGroupCount(2);
		string desc = string.Format(CDataMgr.GetText(EClientText.E_CT_7166),refreshPrice) + "\n"+
						string.Format(CDataMgr.GetText(EClientText.E_CT_7167),(perTarotPrice *count));
		MessageBox msgbox = new MessageBox();
		msgbox.Show(desc,gameObject,delegate()
		{
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TL_REFRESH);
		},null);	
	}
	
	void ResetTarotList()
	{
		for(int i = 0 ; i < MaxTarotCellCount ;i ++)
		{
			// Only open cards are animated back to the face-down state.
			if (TarotList[i+1].bOpen)
			{
				TarotList[i+1].PlayAnimation(false,false,95000,0,0);
			}
		}
	}
	
	void OnSellBtn()
	{
		// A sale is offered only when at least one open, unexchanged card exists in groups 1 or 2.
		int count = GetGroupCount(1) + GetGroupCount(2);
		if (count > 0)
		{
			string desc = string.Format(CDataMgr.GetText(EClientText.E_CT_7167),(perTarotPrice *count));
			MessageBox msgbox = new MessageBox();
			msgbox.Show(desc,gameObject,delegate()
			{
				Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TL_SELL);
			},null);
		}
		else
		{
			Client.DoTishiCentre(0,CDataMgr.GetText(EClientText.E_CT_7179),1);
		}
	}
	
	void OnTLSell()
	{
		for (int i = 0; i < MaxTarotCellCount; i ++)
		{
			// Each open, unexchanged tarot card with id 95001..95008 is set active together with
			// its matching award slot, and the award counts are then recomputed.
			if (TarotList[i+1].bOpen && (TarotList[i+1].ItemId >= 95001 && TarotList[i+1].ItemId <= 95008) &&!TarotList[i+1].bExchange)
			{
				TarotList[i+1].SetActive(true);
				foreach(TarotAward item in TarotAwardList.Values)
				{
					if (item.ItemId == TarotList[i+1].ItemId)
					{
						item.SetActive(true);
					}
				}
				
			}				
		}	
		RefreshTarotAwardList();
	}	
}
