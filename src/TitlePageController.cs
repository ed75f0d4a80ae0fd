/*
 * Shows the titles of one category, chosen by TitleMainUIController.currentTitleSort, as a
 * vertical list of cells and fills a detail panel for the selected cell. OnEnable subscribes to
 * four Client events and rebuilds the page: InitTitlePage picks the owned titles out of
 * Client.Instance.TitleList, and InitLeftPanel creates one cell for every title of the category
 * and clicks an initial cell. Selection sets mCurrentTitle. Update, the confirm button and the
 * server callbacks all read that field, so they expect a title to have been selected first.
 * OnDisable removes the four handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitlePageController : MonoBehaviour {

	#region link
	public UILabel TopPowerLbl;

	public UILabel FromLbl;

	public UILabel TitleNumLbl;

	public GameObject LeftCellParent;

	public GameObject ScrollBtn;

	public UILabel DescLbl;

	public UILabel CountLbl;

	public UILabel ThisTitlePowerLbl;

	public UILabel ThisTitleEffectLbl;

	public GameObject TitleOnGet;

	public HeadUpTitle TitleOnShow;

	public UILabel LeftTimeLbl;

	public GameObject ConfirmBtn;

	#endregion

	#region private

	private string TitleBigButton = "HeroEquipUI/EquipCombineLeftCell";

	/// <summary>
	/// Title shown in the detail panel. It is set only by OnSelectTitle, and Update skips its work
	/// while it is null.
	/// </summary>
	private CTitle mCurrentTitle;

	/// <summary>
	/// Resolved through UIPrefabDummy.GetUIPrefabPath before loading, so it is not used as a
	/// Resources path directly.
	/// </summary>
	private string TitlePrefabPath = "Title/TitleCell";

    private UILineFlowLayout mFlowLayout;

	private TitleManager mTitleMgr;

	/// <summary>
	/// Every title defined for the current category, wrapped as CTitle and ordered by GetPro from
	/// highest to lowest.
	/// </summary>
	private List<CTitle> mThisTitleList;

	/// <summary>
	/// Owned titles of the current category, filtered from Client.Instance.TitleList. They carry
	/// TitleInfo, which unowned sheet-only titles lack.
	/// </summary>
	private List<CTitle> mHaveTitleList;

    /// <summary>
    /// May be null. InitTitlePage then shows "+0" and an empty source label.
    /// </summary>
    private TitleData maxTitle;

    /// <summary>
    /// First owned cell in list order. It receives the initial click in place of the first cell.
    /// </summary>
    private GameObject firstSelectTitle;

    #endregion

    void OnEnable() {
        // Each handler added here is removed in OnDisable with an equal delegate. Delegate
        // equality compares target and method, so the -= matches, and the handlers run only while
        // the page is enabled.
        Client.Instance.TitleExpire += new Client.OnTitleExpire(OnTitleExpire);
        Client.Instance.TitleEquipOn += new Client.OnTitleEquipOn(OnTitleOn);
        Client.Instance.TitleEquipOff += new Client.OnTitleEquipOff(OnTitleOff);
        Client.Instance.GetTitleValue += new Client.OnGetTitleValue(OnTitleValue);
        mTitleMgr = new TitleManager();

        InitTitlePage();
    }

    private void InitTitlePage() {

        mHaveTitleList = new List<CTitle>();

        // Keeps only titles whose sheet sort equals the current category. With none owned, the
        // list stays empty and the counter shows 0.
        for (int i = 0; i < Client.Instance.TitleList.Count; i++) {
            if (TitleMainUIController.currentTitleSort == Client.Instance.TitleList[i].TitleSheetLine.GetSort()) {
                mHaveTitleList.Add(Client.Instance.TitleList[i]);
            }
        }

        maxTitle = TitleMainUIController.maxTitles[TitleMainUIController.currentTitleSort];

        if (maxTitle == null) {
            TopPowerLbl.text = ColorOperation.MakeGreenColor("+" + 0);
            FromLbl.text = string.Empty;
        }
        else {
            TopPowerLbl.text = ColorOperation.MakeGreenColor("+" + maxTitle.GetEffectPowerNum());
            FromLbl.text = maxTitle.GetTitleName();
        }

        
        InitLeftPanel();
    }

    void OnDisable() {
        Client.Instance.TitleExpire -= new Client.OnTitleExpire(OnTitleExpire);
        Client.Instance.TitleEquipOn -= new Client.OnTitleEquipOn(OnTitleOn);
        Client.Instance.TitleEquipOff -= new Client.OnTitleEquipOff(OnTitleOff);
        Client.Instance.GetTitleValue -= new Client.OnGetTitleValue(OnTitleValue);
    }

    /// <summary>
	/// Inits the left panel.
	/// </summary>
	void InitLeftPanel() {
		// The list parent goes back to a fixed local position each time the list is rebuilt.
		LeftCellParent.transform.localPosition = new Vector3(-285f, 208f, -1);

        // GetFlowLayout clears the layout's child list, so only cells added below are laid out.
        mFlowLayout = GetFlowLayout(LeftCellParent, LineFlowLayoutStyle.Vertical);

        GameObject goItemCell = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(TitlePrefabPath), typeof(GameObject));

		mThisTitleList = new List<CTitle>();

		List<TitleData> titleList = mTitleMgr.GetTitleListBySort(TitleMainUIController.currentTitleSort);

		// Comparing title1 to title0 gives descending order. GetPro values 3, 1, 2 become 3, 2, 1.
		titleList.Sort(delegate(TitleData title0, TitleData title1) {
			return title1.GetPro().CompareTo(title0.GetPro());
		});

		for (int i = 0; i < titleList.Count; i++) {
			mThisTitleList.Add(new CTitle(titleList[i]));
		}

		// Owned count over total count. Two owned of five defined reads "<text> 2/5".
		TitleNumLbl.text = CDataMgr.GetText(44008) + " " + mHaveTitleList.Count + "/" + mThisTitleList.Count;

		for (int i = 0; i < mThisTitleList.Count; i++) {
            GameObject goItem = NGUITools.AddChildNotLoseScale(LeftCellParent, goItemCell);
			// Dragging the cell's inner drag object moves the whole list parent.
			goItem.GetComponentInChildren<UIDragObject>().target = LeftCellParent.transform;

			TitleCell item = goItem.GetComponent<TitleCell>();
			item.Target = this.gameObject;

			// A second drag object on the cell moves ScrollBtn. Its scale of -1 on y moves the
			// button opposite to the drag.
			UIDragObject drag = item.gameObject.AddComponent<UIDragObject>();
			drag.target = ScrollBtn.transform;
			drag.scale = new Vector3(0, -1, 0);
			drag.restrictWithinPanel = true;

			bool isHave = false;
			CTitle title = null;
			// Ownership is found by matching title ids in a linear search. The first match is
			// used.
			for (int j = 0; j < mHaveTitleList.Count; j++) {
				if (mHaveTitleList[j].TitleInfo.title_id == mThisTitleList[i].TitleSheetLine.GetTitleID()) {
					isHave = true;
					title = mHaveTitleList[j];
					break;
				}
			}

			if (isHave) {

                if (firstSelectTitle == null) {
                    firstSelectTitle = goItem;
                }

				if (title != null) {
					bool isShow = false;
					bool isMax = false;
					// isShow is true when the id appears anywhere in Client.Instance.TitleShowId.
					foreach (int c in Client.Instance.TitleShowId) {
						if (title.TitleInfo.title_id == c) {
							isShow = true;
						}
					}

					// isMax marks the owned title that equals the category's strongest title.
					if (maxTitle.GetTitleID() == title.TitleInfo.title_id) {
						isMax = true;
					}

					item.SetTitleCell(title, isHave, isShow, isMax);
				}
			}
			else {
				// Unowned cells get the sheet-only CTitle and no show or max flags.
				item.SetTitleCell(mThisTitleList[i], isHave);
			}
            mFlowLayout.childrens.Add(new UILineFlowLayoutChild(goItem.transform));	
		}

		// The initial selection is sent as an OnClick message to a cell, not made by calling
		// OnSelectTitle directly. The first owned cell gets it, or the first cell when none is
		// owned.
		if (mFlowLayout.childrens.Count > 0) {

            if (firstSelectTitle == null) {
                mFlowLayout.childrens[0].tran.SendMessage("OnClick");
            }
            else {
                firstSelectTitle.SendMessage("OnClick");
            }
		}

        mFlowLayout.mRefreshCount += 5;
    }

	void Update() {
		if (mCurrentTitle != null) {
			if (mCurrentTitle.TitleInfo != null) {
				// Recomputed every frame from left_time in seconds. A negative value adds text
				// 40342, a positive value shows a countdown, and zero shows only the caption. For
				// 90061 the TimeSpan is 1 day, 1 hour, 1 minute and 1 second.
				if (mCurrentTitle.TitleInfo.left_time < 0) {
					LeftTimeLbl.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(44013) + CDataMgr.GetText(40342));
				}
				else if (mCurrentTitle.TitleInfo.left_time > 0) {
					System.TimeSpan ts = new System.TimeSpan(0, 0, mCurrentTitle.TitleInfo.left_time);

					LeftTimeLbl.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(44013)) + ColorOperation.MakeRedColor(string.Format(CDataMgr.GetText(44020),ts.Days,ts.Hours,ts.Minutes,ts.Seconds));
				}
				else {
					LeftTimeLbl.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(44013));
				}
			}
			else {
				// A title without TitleInfo, which is an unowned sheet-only title, shows the
				// caption plus text 44022.
				LeftTimeLbl.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(44013) + CDataMgr.GetText(44022));
			}
		}
	}

	#region call back

	#region UI button

	/// <summary>
	/// Fills the description, the power and the effect from the sheet line, shows the title preview
	/// and sets the confirm button. For unowned titles flagged IsShow, it also asks the server for
	/// progress, which arrives in OnTitleValue.
	/// </summary>
	void OnSelectTitle(TitleCellInfo cellInfo) {
		mCurrentTitle = cellInfo.Title;

		TitleData titleSheet = cellInfo.Title.TitleSheetLine;

		if (titleSheet != null) {
			DescLbl.text = titleSheet.GetDesc();
			ThisTitlePowerLbl.text = "+" + titleSheet.GetEffectPowerNum();
			ThisTitleEffectLbl.text = ColorOperation.MakeDarkPurpleColor(titleSheet.GetEffect());
		}

		TitleOnShow.SetTitle(cellInfo.Title.TitleShow, true);

		if (cellInfo.IsHave) {
			if (cellInfo.IsUse) {
				ConfirmBtn.SetActive(false);
			}
			else {
				ConfirmBtn.SetActive(true);
			}

			// Runs after the in-use check so it can override it: titles whose sort equals game
			// config 139 never show the confirm button.
			if (cellInfo.Title.TitleSheetLine.GetSort() == CDataMgr.GetGameConfig(139)) {
				ConfirmBtn.SetActive(false);
			}
		}
		else {
			TitleOnGet.SetActive(false);
			LeftTimeLbl.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(44013));
			ConfirmBtn.SetActive(false);
		}

		// Progress from an earlier selection is hidden until OnTitleValue answers for this one.
		if (CountLbl.gameObject.activeSelf) {
			CountLbl.gameObject.SetActive(false);
		}

		if (mCurrentTitle.TitleSheetLine.IsShow() && !cellInfo.IsHave) {
			CClientSendMessage.SendGetTitleValue(mCurrentTitle.TitleSheetLine.GetTitleID());
		}
	}

	void OnConfirmBtn() {
		// Only sends the request. The button is hidden when the server confirms through OnTitleOn.
		CClientSendMessage.SendTitleEquipOn(mCurrentTitle.TitleSheetLine.GetTitleID());
	}

	#endregion

	#region service

	void OnTitleOn(long roleId, List<int> titleList) {
		// Equip notices for other roles are ignored. The button hides only if the current title is
		// among the equipped ids.
		if (roleId == Client.ClientRole.role_id) {
			foreach (int titleId in titleList) {
				if (titleId == mCurrentTitle.TitleSheetLine.GetTitleID()) {
					ConfirmBtn.SetActive(false);
				}
			}
		}
	}

	void OnTitleOff(long roleId, List<int> titleList) {
		// The reverse of OnTitleOn: unequipping the current title shows the confirm button again.
		if (roleId == Client.ClientRole.role_id) {
			foreach (int titleId in titleList) {
				if (titleId == mCurrentTitle.TitleSheetLine.GetTitleID()) {
					ConfirmBtn.SetActive(true);
				}
			}
		}
	}

	void OnTitleExpire(net_protocol.PBTitle title) {

		// Both are hidden whichever title expired. Matching entries are then removed from the
		// shared client list.
		TitleOnGet.SetActive(false);
		ConfirmBtn.SetActive(false);

		for (int i = 0; i < Client.Instance.TitleList.Count; i++) {
			if (Client.Instance.TitleList[i].TitleInfo.title_id == title.title_id) {
				Client.Instance.TitleList.RemoveAt(i);
			}
		}
	}

	void OnTitleValue(int titleId, int count) {
		if (titleId == mCurrentTitle.TitleSheetLine.GetTitleID()) {
			// Progress is count over the sheet's condition number, in red. A count of 3 against 10
			// gives "3/10" inside text 44021.
			string value = count + "/" + mCurrentTitle.TitleSheetLine.GetConditionNum();
			value = ColorOperation.MakeRedColor(value);
			CountLbl.text = string.Format(CDataMgr.GetText(44021),value);
			CountLbl.gameObject.SetActive(true);
		}
	}

	#endregion

	#endregion

    //获取布局
    public UILineFlowLayout GetFlowLayout(GameObject go, LineFlowLayoutStyle sytle = LineFlowLayoutStyle.Vertical)
    {
        // Reuses an existing layout on the object or adds one. Its child list and style are always
        // reset.
        UILineFlowLayout flowlayout = go.GetComponent<UILineFlowLayout>();
        if (flowlayout == null) {
            flowlayout = go.AddComponent<UILineFlowLayout>();
        }
        flowlayout.childrens = new List<UILineFlowLayoutChild>();
        flowlayout.mStyle = sytle;
        return flowlayout;
    }
}
