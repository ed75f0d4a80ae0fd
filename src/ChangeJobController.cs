/*
 * Drives a job-change panel whose rows come from the Players table. Start subscribes to three
 * client events, fetches the avatar controller from the parent container and requests transfer
 * info. The TransferInfo reply stores the activated occupation codes and freeze time, then InitUI
 * binds one cell per table row. Selecting a cell updates the title, cost and condition labels and
 * records that cell in m_LastCell, which TransferBtnAction later reads to choose between a
 * transfer request and an activation request. Update counts the freeze time down each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeJobController : MonoBehaviour {

	public delegate void OnSelectJobCell(ChangeJobCell cell);

	/// <summary>
	/// Row k+1 of the Players table feeds JobLists[k]; rows beyond the array length get no cell.
	/// </summary>
	public ChangeJobCell[] JobLists;

	public UILabel m_Title;

	public UILabel m_BtnText;

	public UILabel m_StateLbl;

	public UILabel m_CurrCostLbl;

	public UILabel m_CanActivateLbl;

	public UILabel m_ConditionLbl;

	public UILabel m_TimeStampLbl;

	public UISprite m_CostType;

	/// <summary>
	/// Index 0 is the icon for a transfer cost and index 1 the icon for a new occupation's
	/// activation cost.
	/// </summary>
	private string[] diamonds = new string[]{"diamond", "diamond_red"};

	/// <summary>
	/// Occupation codes the server reports as activated. It stays null until TransferInfo assigns
	/// the list, and TransferActive appends to that same list.
	/// </summary>
	private List<int> occupations;

	/// <summary>
	/// Set by each cell's selection callback after the previously selected cell is unselected.
	/// </summary>
	private ChangeJobCell m_LastCell;

	/// <summary>
	/// Decremented by Time.deltaTime in Update, so it is counted in seconds. Starting at 0, the
	/// label is written once before the value drops below zero.
	/// </summary>
	private float m_TimeStamp;

	private ChangeAvatarController m_Ctrl;

	void Start ()
	{
		Singleton<Client>.Instance.TransferActive += TransferActive;
		Singleton<Client>.Instance.TransferAction += TransferAction;
		Singleton<Client>.Instance.TransferInfo += TransferInfo;
		// Runs before the request so that m_Ctrl is already set when InitUI reads m_Ctrl.m_Avatar.
		GetAvatarCam ();
		CClientSendMessage.SendTransferInfo ();
	}

	void OnDestroy ()
	{
		// Detaches the same three handlers so the singleton client stops calling into this
		// destroyed component.
		Singleton<Client>.Instance.TransferActive -= TransferActive;
		Singleton<Client>.Instance.TransferAction -= TransferAction;
		Singleton<Client>.Instance.TransferInfo -= TransferInfo;
	}

	void TransferActive (int occupation)
	{
		// Contains keeps codes unique, so the tip appears only the first time a code is added.
		if (!occupations.Contains (occupation)) {
			occupations.Add (occupation);
            TextTip.WorldAdd(CDataMgr.GetText(30183), m_BtnText.transform.position, gameObject);
        }
	}

	void TransferAction (int freezeTimes)
	{
		// Restarts the countdown from the server's value.
		m_TimeStamp = (float)freezeTimes;
		string text = CDataMgr.GetText (30185);
        TextTip.WorldAdd(text, m_BtnText.transform.position, gameObject);
	}

	/// <summary>
	/// 攭取换职信息回调
	/// </summary>
	/// <param name="occupations">Occupations.</param>
	/// <param name="freezeTimes">Freeze times.</param>
	void TransferInfo (List<int> occupations, int freezeTimes)
	{
		m_TimeStamp = (float)freezeTimes;
		// Keeps the server's list itself; IsActive and SetTransferInfo read it afterwards.
		this.occupations = occupations;
		InitUI ();
	}

	void GetAvatarCam()
	{
		// RefObject[0] is the avatar display object. It is switched on here and off again in
		// OnClose. Without a container, m_Ctrl stays null.
		UIParentMessageContainer container = transform.parent.GetComponent<UIParentMessageContainer>();
		if(container != null)
		{
			container.RefObject[0].SetActive(true);
			m_Ctrl = container.RefObject[0].GetComponent<ChangeAvatarController>();
		}
	}

	/// <summary>
	/// 加载数据初始化UI
	/// </summary>
	void InitUI ()
	{
		int recordCount = CDataMgr.Players.GetRecordCount ();
		// Table rows are 1-based while cells and avatars are 0-based, so iteration k uses row k+1.
		for (int k = 0; k < recordCount; k ++) {
			if(k < JobLists.Length)
			{
				JobCellData data =new JobCellData();
				int id = CDataMgr.Players.GetData<int>(k + 1,PlayerTableFiled.ID);
				data.ID = id;
				data.Name = CDataMgr.Players.GetData<string>(k + 1,PlayerTableFiled.Name);
				data.sbody = CDataMgr.Players.GetData<string>(k + 1,PlayerTableFiled.Body_transfer);
				data.swepon = CDataMgr.Players.GetData<string>(k + 1,PlayerTableFiled.Weapon_transfer);
				data.zoom = CDataMgr.Players.GetData<float>(k + 1,PlayerTableFiled.Zoom);
				data.posX = CDataMgr.Players.GetData<int>(k + 1,PlayerTableFiled.Xsitz);
				data.posY = CDataMgr.Players.GetData<int>(k + 1,PlayerTableFiled.Ysitz);
				data.isNewOccu = isNewOccupation(id);
				EquipGroupAvatarShowController avatarCtrl = null;
				// A cell gets a null avatar controller when there are fewer avatars than cells.
				if(k < m_Ctrl.m_Avatar.Length)
				{
					avatarCtrl = m_Ctrl.m_Avatar[k];
				}
				// The callback refreshes the title, cost and condition labels for the chosen cell.
				// It then unselects the previous cell before storing the new one.
				JobLists [k].SetData(data, IsActive(data.ID), delegate(ChangeJobCell cell) {
					m_Title.text = cell.m_Data.Name;
					SetActiveState(cell);
					SetTransferInfo(cell);
					
					if(m_LastCell != null) m_LastCell.UnSelected();
					m_LastCell = cell;
				}, avatarCtrl);
			}
		}
	}

	void SetTransferInfo (ChangeJobCell cell)
	{
		int numAll = CDataMgr.Players.GetRecordCount ();
		int numActive = 0;
        if (occupations != null)
        {
            numActive = occupations.Count;
        }
        // The remaining count is total rows minus activated codes. For example, 5 rows with 2
        // activated gives 3.
        m_CanActivateLbl.text = string.Format(CDataMgr.GetText(30188), numAll - numActive);
		// The next activation is ordinal numActive+1, so with 2 activated it looks for the row
		// whose Activate is 3. The scan covers as many rows as the Players table has, and if none
		// match, the condition label keeps its old text.
		int nextActivate = 1 + numActive;
        int totalZhiye = CDataMgr.Players.GetRecordCount();
        for (int i = 0; i < totalZhiye; i++){
			int activate =CDataMgr.TransferActivate.GetDataByNumber<int>(i,WDB_TransferActivate.Activate);
			if(nextActivate == activate){
				int needLevel = CDataMgr.TransferActivate.GetDataByNumber<int>(i,WDB_TransferActivate.Need_level);
				int needVip = CDataMgr.TransferActivate.GetDataByNumber<int>(i,WDB_TransferActivate.Need_vip);
				string notReachColor = "FF1E1E";
				string reachColor = "6FFF21";
				// Each requirement is colored green when met and red otherwise, and the colors and
				// values go into text 30189.
				string color_lvl = Client.ClientRole.level >= needLevel ? reachColor : notReachColor;
				string color_vip = Client.VipMgr.Vip.Level >= needVip ? reachColor : notReachColor;
				m_ConditionLbl.text = string.Format(CDataMgr.GetText(30189),color_lvl, needLevel, color_vip, needVip);
				break;
			}
		}
	}

    /// <summary>
    /// 设置是否激活
    /// </summary>
    /// <param name="cell">Cell.</param>
    void SetActiveState (ChangeJobCell cell)
	{
		// For an active cell the cost is the "Expend" column of TransferDeploy row 1. It is stored
		// on the cell data because TransferBtnAction quotes it in the confirmation.
		if(cell.isActiveState)
		{
			m_BtnText.text = CDataMgr.GetText(30184);
			m_StateLbl.text = CDataMgr.GetText(30187);
			Helper.SetGameObjVisible(m_CostType.gameObject,true);
			m_CostType.spriteName = diamonds[0];
			int indexPath;
			CDataMgr.TransferDeploy.GetFieldByName("Expend",out indexPath);
			cell.m_Data.TransferCost = CDataMgr.TransferDeploy.GetData<int>(1,indexPath);
			m_CurrCostLbl.text = string.Format("{0}",cell.m_Data.TransferCost);
			SetCurrCostPosition(false);
		}
		else
		{
			m_BtnText.text = CDataMgr.GetText(10635);
			m_StateLbl.text = CDataMgr.GetText(30186);
			// The activation cost comes from the TransferNew row whose Job_1 maps to this cell's
			// ID. If no row matches, ActiveCost and the label keep their previous values.
			if(cell.m_Data.isNewOccu)
			{
				Helper.SetGameObjVisible(m_CostType.gameObject,true);
				m_CostType.spriteName = diamonds[1];
				int indexNew = CDataMgr.TransferNew.GetRecordCount();
				for(int i = 0;i < indexNew;i++)
				{
					int jobUid = Client.GetPlayerByProfession(CDataMgr.TransferNew.GetDataByNumber<int>(i,WDB_TransferNew.Job_1));
					if(jobUid == cell.m_Data.ID)
					{
						cell.m_Data.ActiveCost = CDataMgr.TransferNew.GetDataByNumber<int>(i,WDB_TransferNew.Num_1);
						m_CurrCostLbl.text = string.Format("{0}",cell.m_Data.ActiveCost);
						break;
					}
				}
				SetCurrCostPosition(false);
			}
			else
			{
				// No cost icon is shown, so the label shows text 46315 and moves left into the
				// icon's place.
				Helper.SetGameObjVisible(m_CostType.gameObject,false);
				m_CurrCostLbl.text = CDataMgr.GetText(46315);
				SetCurrCostPosition(true);
			}
		}
	}

	/// <summary>
	/// 角色已经激活
	/// </summary>
	/// <returns><c>true</c>, if active was ised, <c>false</c> otherwise.</returns>
	/// <param name="Id">Identifier.</param>
	bool IsActive (int Id)
	{
		// The role's current occupation counts as active even when it is absent from the list.
		// Occupation codes are mapped to player IDs before comparing.
		if (Id == Client.GetPlayerByProfession(Client.ClientRole.occupation)) {
			return true;
		}
		if(occupations != null)
		{
			for (int k=0; k<occupations.Count; k++) 
			{
			 	if(Id == Client.GetPlayerByProfession(occupations[k]))
				{
			 		return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 判断是否是新职业
	/// </summary>
	/// <returns><c>true</c>, if occupation was newed, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	bool isNewOccupation (int id)
	{
		// Returns true when any TransferNew row's Job_1, mapped to a player ID, equals id.
		int recordCount = CDataMgr.TransferNew.GetRecordCount ();
		for (int i = 0; i < recordCount; i++) {
			int jobUid = Client.GetPlayerByProfession(CDataMgr.TransferNew.GetDataByNumber<int>(i,WDB_TransferNew.Job_1));
			if (id == jobUid) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The x offset is 5 when the cost icon is hidden and 28.2691 when the label must sit beside
	/// the icon.
	/// </summary>
	void SetCurrCostPosition(bool isFree)
	{
		if(isFree){
			m_CurrCostLbl.transform.localPosition =new Vector3(5,0,0);
		}else{
			m_CurrCostLbl.transform.localPosition =new Vector3(28.2691f,0,0);
		}
	}

	void TransferBtnAction ()
	{
		// For an active cell, selecting the current occupation only shows tip 30190; any other
		// active cell asks for confirmation with TransferCost before requesting the transfer. For
		// an inactive cell, a new occupation asks for confirmation with ActiveCost, and any other
		// occupation sends the activation immediately. Both cancel callbacks do nothing.
		if (m_LastCell.isActiveState) {
			if(Client.ClientRole.occupation == Client.GetProfessionByPlayerID(m_LastCell.m_Data.ID)){
				Client.DoTishiCentreSimple(30190, 1);
			}else{
				string msg = string.Format(CDataMgr.GetText(30191), m_LastCell.m_Data.TransferCost);
				ShowMessage(msg, delegate() {
					CClientSendMessage.SendTransferAction(Client.GetProfessionByPlayerID(m_LastCell.m_Data.ID));
				}, delegate() {

				});
			}
		} else {
			if(m_LastCell.m_Data.isNewOccu)
			{
				string msg = string.Format(CDataMgr.GetText(30192), m_LastCell.m_Data.Name, m_LastCell.m_Data.ActiveCost);
				ShowMessage(msg, delegate() {
					CClientSendMessage.SendTransferActivate(Client.GetProfessionByPlayerID(m_LastCell.m_Data.ID));
				}, delegate() {
					
				});
			}
			else{
					CClientSendMessage.SendTransferActivate(Client.GetProfessionByPlayerID(m_LastCell.m_Data.ID));
			}
		}
	}

	void ShowMessage (string msg, MessageBox.OnOK ok, MessageBox.OnCancel cancel)
	{
		// The box is shown with this panel's gameObject as its parent.
		MessageBox message = new MessageBox();
		message.Show(msg, gameObject, ok, cancel);
	}

	void Update ()
	{
		// The countdown stops updating once it goes negative, and TransferAction or TransferInfo
		// can restart it.
		if (m_TimeStamp >= 0f) {
			m_TimeStamp -= Time.deltaTime;
			m_TimeStampLbl.text = Helper.GetTimeStampString(m_TimeStamp);
		}
	}

	void OnClose()
	{
		// Hides the avatar object enabled by GetAvatarCam, then hides the panel itself.
		UIParentMessageContainer container = transform.parent.GetComponent<UIParentMessageContainer>();
		if(container != null)
		{
			container.RefObject[0].SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
