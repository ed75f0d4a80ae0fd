/*
 * Builds a vertically dragged list of invite-reward cells, one per row of the KakaoInvite data
 * table, and shows how many friends have been invited. Start asks the platform layer for the
 * invited count and then builds the cells from the current static InviteFriendNum value. The real
 * count arrives later through the Client's QueryInvitedFriendNumFinish event. Its handler is
 * attached only while this object is enabled, and it pushes the new count to the label and to
 * every cell. The two button handlers open the platform friend dialog, each with a different JSON
 * type parameter.
 */
using UnityEngine;

public class KakaoFriendUIController : MonoBehaviour
{
    public UILineFlowLayout AwardCellParent;
    public GameObject mFriendListBtn;
    public GameObject mInviteBtn;
    public UILabel mInviteNum;
    public string mAwardCellPath;

    private GameObject mAwardCell;
    private KakaoFriendInviteAwardCell[] mInviteAwardCells;
	/// <summary>
	/// Static, so the last reported count outlives this panel and seeds the cells of the next one
	/// before its own query answers.
	/// </summary>
	public  static int InviteFriendNum = 0;

    void Awake()
    { 
        // Leftover children are removed before the layout's child list is replaced, so the list
        // holds only the cells built in InitFriendInviteAwardCells.
        ClearUI();
        AwardCellParent.childrens = new System.Collections.Generic.List<UILineFlowLayoutChild>();
        AwardCellParent.Style = LineFlowLayoutStyle.Vertical;
    }

    void Start()
    {   
		Singleton<PlatformCall>.Instance.Call ("U3dQueryInvitedFriendNum");
        InitFriendInviteAwardCells();
        UpdateInviteFriendNum();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.QueryInvitedFriendNumFinish += OnQueryInvitedFriendNumFinish;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.QueryInvitedFriendNumFinish -= OnQueryInvitedFriendNumFinish;
    }

    private void InitFriendInviteAwardCells()
    {
        int kount = CDataMgr.KakaoInvite.GetRecordCount();
        mInviteAwardCells = new KakaoFriendInviteAwardCell[kount];

        for (int i = 0; i < kount; i++)
        {
            // mAwardCell is overwritten on each pass and ends up holding only the last cell
            // created.
            GameObject obj = mAwardCell = NGUITools.AddChildByPath(mAwardCellPath, AwardCellParent.gameObject);
            KakaoFriendsInviteData data = new KakaoFriendsInviteData();
            WDBSheetLine line = CDataMgr.KakaoInvite.GetDataByNumber(i);
            // A missing table row still produces a cell, filled from a default-valued data object.
            if (line != null)
            {
				data.ID = line.GetData<int>(WDB_KakaoInvite.ID);
				data.FriendsNum = line.GetData<int>(WDB_KakaoInvite.Num);
				data.ItemId = line.GetData<int>(WDB_KakaoInvite.AwardItemId);
				data.ItemNum = line.GetData<int>(WDB_KakaoInvite.AwardItemNum);
				data.Desc = line.GetData<string>(WDB_KakaoInvite.Desc);
            }
            mInviteAwardCells[i] = obj.GetComponent<KakaoFriendInviteAwardCell>();
            mInviteAwardCells[i].SetData(data, InviteFriendNum);

            UIDragObject drag = GameObjectOperator.GetOrAddComponent<UIDragObject>(obj);
            drag.target = AwardCellParent.transform;
            // The scale of (0,1,0) allows only vertical dragging, and each cell drags the shared
            // parent rather than itself.
            drag.scale = new Vector3(0f, 1f, 0f);
            drag.restrictWithinPanel = true;
            drag.backTop = true;
            AwardCellParent.childrens.Add(new UILineFlowLayoutChild(obj.transform, false));
        }
        AwardCellParent.mRefreshCount += 2;
    }

    private void ClearUI()
    {
        mInviteNum.text = string.Empty;
        NGUITools.RemoveChild(AwardCellParent.transform);
    }

    private void UpdateInviteFriendNum()
    {
        mInviteNum.text = CDataMgr.GetText(77) + InviteFriendNum.ToString();
    }

    private void OnQueryInvitedFriendNumFinish(int amount)
    {
        InviteFriendNum = amount;
        UpdateInviteFriendNum();

        foreach(KakaoFriendInviteAwardCell cell in mInviteAwardCells)
        {
            if (cell != null)
            {
                cell.RefreshInviteFriendNum(amount);
            }
        }

    }

    private void OnFriendListBtnClick()
    {
		string param = "{\"type\":\"gameFriends\"}";
		Singleton<PlatformCall>.Instance.Call("U3dShowFriends", param);
    }

    private void OnInviteFriendBtnClick()
	{
		// An empty type, where the friend-list button passes "gameFriends".
		string param = "{\"type\":\"\"}";
		Singleton<PlatformCall>.Instance.Call("U3dShowFriends", param);
    }

}
