/*
 * Builds a friend-gift screen with a vertical list of friends on the left and a two-column grid of
 * gift shop items on the right, both laid out by UILineFlowLayout. Awake clears both layouts once.
 * Each OnEnable rebuilds the friend list, but the gift grid is built only while mGiftCell is null.
 * A friend choice is stored in mSelectRoleId, and a PresentGift event from Client sends the chosen
 * item to that friend.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPresentUIController: MonoBehaviour
{
	public UILineFlowLayout FriendCellParent;
	public GameObject FriendSrollBtn;
	private GameObject mFriendCell;

	public UILineFlowLayout FriendGiftCellParent;
	public GameObject GiftScrollBtn;
	private GameObject mGiftCell;

	void Awake ()
	{
		FriendCellParent.childrens = new List<UILineFlowLayoutChild>();
		FriendCellParent.mStyle = LineFlowLayoutStyle.Vertical;
		// Prefab children of the layouts are removed, so the only children are the cells built
		// below.
		NGUITools.RemoveChild(FriendCellParent.transform);

        FriendGiftCellParent.childrens = new List<UILineFlowLayoutChild>();
        FriendGiftCellParent.mStyle = LineFlowLayoutStyle.Vertical;
        FriendGiftCellParent.mAnchor = LineFlowLayoutAnchor.Left;
        NGUITools.RemoveChild(FriendGiftCellParent.transform);
	}

	void OnEnable()
	{
		InitLeftFriendCells();

		// mGiftCell survives OnDisable, so the gift grid is built once and reused on later
		// enables.
		if (mGiftCell == null)
			InitRightGiftCells();

		// The subscription added here is removed in OnDisable, so only an enabled screen reacts.
		Client.Instance.PresentGift += PresentGift;
	}

	void OnDisable()
	{
		NGUITools.RemoveChild (FriendCellParent.transform);

		Client.Instance.PresentGift -= PresentGift;
	}

	/// <summary>
	/// Holds -1 until a friend is selected, which PresentGift treats as no selection.
	/// </summary>
	private long mSelectRoleId = -1;
	void PresentGift(CItem item)
	{
		// With no friend selected, a notice is shown and nothing is sent.
		if(mSelectRoleId == -1)
		{
			Client.DoTishiCentreSimple(81, 1);
		}
		else
			CClientSendMessage.SendPresentGift(item.GetID(), mSelectRoleId);
	}

	string mPresentGiftCellPath = "HeroFriends/FriendPresentGiftCell";
	void InitRightGiftCells()
	{
        int count = CDataMgr.Shop.GetRecordCount();
        List<int> Shoplist = new List<int>();
        for (int lp = 0; lp < count; lp++)
        {
            int itemtype = (int)CDataMgr.Shop.GetDataByNumber(lp, WDB_ShopField.ShopType);
			// Only shop records whose ShopType equals 14 become gifts.
			if(itemtype != 14)
				continue;

			Shoplist.Add(lp);
        }

		int iGifts = Shoplist.Count;
		// Rows round up so two gifts fit per row, e.g. 5 gifts give 3 rows, and the last row holds
		// one.
		int iRow = (iGifts % 2 == 0) ? iGifts / 2 : (iGifts / 2 + 1);
		for(int i = 0; i < iRow; ++i)
		{
			GameObject obj = null;
			if (mGiftCell == null)
			{
				// The first row is loaded from the prefab path, and later rows pass it to
				// AddChildNotLoseScale.
				mGiftCell = NGUITools.AddChildByPath(mPresentGiftCellPath, FriendGiftCellParent.gameObject);
				obj = mGiftCell;
			}
			else
			{
				obj = NGUITools.AddChildNotLoseScale(FriendGiftCellParent.gameObject, mGiftCell);
			}

			UIDragObject _UIDrag = obj.GetOrAddComponent<UIDragObject>();
			_UIDrag.DragObjectConnectToTarget(FriendGiftCellParent.gameObject);
			
			// A second drag component links the cell to the scroll button, so each cell drives
			// both targets.
			UIDragObject _MyUIDrag = obj.AddComponent<UIDragObject>();
			_MyUIDrag.DragObjectConnectToTarget(GiftScrollBtn.gameObject, -1f);

			Component[] cells = GameObjectOperator.GetComponentsInChildren<FriendPresentGiftCell>(obj);
			
			(cells[0] as FriendPresentGiftCell).SetGiftInfo(new CItem((int)CDataMgr.Shop.GetDataByNumber(Shoplist[2 * i], WDB_ShopField.ID),0), (int)CDataMgr.Shop.GetDataByNumber(Shoplist[2 * i], WDB_ShopField.Expend));
			// For an odd gift count the last row's second cell is hidden.
			if (2 * i + 1 < Shoplist.Count)
			{
				cells[1].gameObject.SetActive(true);
				(cells[1] as FriendPresentGiftCell).SetGiftInfo(new CItem((int)CDataMgr.Shop.GetDataByNumber(Shoplist[2 * i + 1], WDB_ShopField.ID),0), (int)CDataMgr.Shop.GetDataByNumber(Shoplist[2 * i + 1], WDB_ShopField.Expend));
			}
			else
			{
				cells[1].gameObject.SetActive(false);
			}
			
			FriendGiftCellParent.childrens.Add(new UILineFlowLayoutChild(obj.transform));
		}

		FriendGiftCellParent.mRefreshCount += 2;
	}

	string mPresentFriendCellPath = "HeroFriends/FriendPresentCell";
	void InitLeftFriendCells()
	{
		// The child list is recreated on every enable, so entries from an earlier enable are
		// dropped.
		FriendCellParent.childrens = new List<UILineFlowLayoutChild>();

		for(int i = 0; i < Client.FriendMgr.Friends.Count; ++i)
		{
			GameObject obj = null;
			if (mFriendCell == null)
			{
				mFriendCell = NGUITools.AddChildByPath(mPresentFriendCellPath, FriendCellParent.gameObject);
				obj = mFriendCell;
			}
			else
			{
				obj = NGUITools.AddChildNotLoseScale(FriendCellParent.gameObject, mFriendCell);
			}

			FriendPresentCell cell = obj.GetComponent<FriendPresentCell>();
			cell.SetFriendInfo(Client.FriendMgr.Friends[i]);
            // Cells get this object as MessageTarget, and OnSelectFriend below is not called
            // directly in this class.
            cell.MessageTarget = gameObject;

			UIDragObject _UIDrag = obj.GetOrAddComponent<UIDragObject>();
            _UIDrag.DragObjectConnectToTarget(FriendCellParent.gameObject);
				
			UIDragObject _MyUIDrag = obj.AddComponent<UIDragObject>();
            _MyUIDrag.DragObjectConnectToTarget(FriendSrollBtn.gameObject, -1f);

			FriendCellParent.childrens.Add(new UILineFlowLayoutChild(obj.transform));
		}
		if (FriendCellParent.childrens.Count > 0)
		{
		    FriendCellParent.mRefreshCount += 2;
		    // Sends a click to the first friend cell, so opening the list acts as if that friend
		    // were tapped.
		    FriendCellParent.childrens[0].tran.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnSelectFriend(long roleId)
	{
		Debug.Log("OnSelectFriend");
		mSelectRoleId = roleId;
	}
}
