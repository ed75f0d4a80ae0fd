/*
 * Shows one reward row and drives its claim button. Every cell subscribes to AwardGrowUpGain in
 * Awake, so each gain reply reaches all live cells and each one filters by its own id.
 */
using UnityEngine;

public class GrowUpCell : BaseTableViewCell
{
	public GameObject[] items;

	public UILabel desc;
	public UILabel btnLabel;
	public UIImageButton btn;

	int id = 1;
	GrowUpCellData mCellData;
	string particleName = "lingqu";

	AwardItem m_AwardItem;

	void Awake()
	{
		Singleton<Client>.Instance.AwardGrowUpGain += new Client.OnAwardGrowUpGain(AwardGrowUpGain);
		m_AwardItem = new AwardItem();
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.AwardGrowUpGain -= new Client.OnAwardGrowUpGain(AwardGrowUpGain);
	}

	public override void SetCellData(object cellData)
	{
		if (cellData == null)
			return;

		mCellData = cellData as GrowUpCellData;
		SetItemData(mCellData.m_line, mCellData.Flag);
	}

	public void SetItemData(WDBSheetLine line, int flag)
	{
		desc.text = line.GetData<string>(WDB_BattleReward.Desc);

        id = line.GetData<int>(WDB_BattleReward.ID);
		m_AwardItem.AddItem(line, items, 2, 3);
		// The shared cached list takes priority over the passed flag, so a row whose id is
		// recorded there shows as claimed.
		if (AwardUI.mSelf.m_GrowLevels.Contains(id))
		{
			flag = 1;
		}

		SetBtnFlag(flag);
		
	}

	/// <summary>
	/// 1 and 2 both disable the button; any other value enables it.
	/// </summary>
	void SetBtnFlag(int flag)
	{
		if (flag == 1)
		{
			btnLabel.text = CDataMgr.GetText(3029);
			btn.enable = false;
		}
		else if (flag == 2)
		{
			btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3030);
			btn.enable = false;
		}
		else
		{
			btnLabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
			btn.enable = true;
		}
	}

	public void DoGain()
	{
		btnLabel.text = CDataMgr.GetText(3029);
		btn.enable = false;
		TextTip.WorldAdd(CDataMgr.GetText(7087),btn.gameObject.transform.position,base.gameObject.transform.parent.gameObject);

		var par = NGUITools.AddParticleByName(particleName, UIRoot.mSelf.transform.GetChild(0).gameObject);
		par.transform.position = btn.transform.position;
		par.transform.localPosition += new Vector3(0, 0, -50);
		var des = par.AddComponent("AutoDestroy") as AutoDestroy;
		des.isParticle = true;
	}

	void OnObtainAward()
	{
		// The button is not changed here; it updates only when the server's AwardGrowUpGain reply
		// arrives with this id.
		CClientSendMessage.SendAwardBattleGain(id);
	}

	void AwardGrowUpGain(int level)
	{
		if (level == id)
		{
			// Without cell data, the flag and the shared list are not updated, but DoGain still
			// plays the effect.
			if (mCellData != null)
			{
				mCellData.Flag = 1;
				SetBtnFlag(1);
				AwardUI.mSelf.m_GrowLevels.Add(level);
			}

			DoGain();
		}
	}
}
