/*
 * Shows the outcome for a supported gang: DisPlay fills in the gang name, a win or loss text and a
 * level-based income line, and keeps the caller's callback. The OK button is enabled only on a
 * win, and the client's support-award event disables it again.
 */
using UnityEngine;

public class GangAwardController : MonoBehaviour 
{
	public UILabel GangNamelbl;
	public UILabel Resultlbl;
	public UILabel Incomelbl;
	public UIImageButton OKBtn;
	public UIImageButton CloseBtn;

	private string win;

	public delegate void OnClickHandle();
	private OnClickHandle mHandle;

	//注册
	void Awake()
	{
		Singleton<Client>.Instance.GetGangSupportAward += new Client.OnGetGangSupportAward(OnGetGangSupportAward);
	}
	//取消
	void OnDestroy()
	{
		Singleton<Client>.Instance.GetGangSupportAward -= new Client.OnGetGangSupportAward(OnGetGangSupportAward);
	}

	public void DisPlay(string GangName,bool bWin,OnClickHandle handle)
	{
		GangNamelbl.text = GangName;
		if(bWin)
		{
			Resultlbl.text = CDataMgr.GetText(10205);
			OKBtn.enable = true;
		}
		else
		{
			Resultlbl.text = CDataMgr.GetText(10206);
			OKBtn.enable = false;
		}
		GetAwark(Client.ClientRole.level);
		mHandle = handle;
	}

	void OnGetGangSupportAward()
	{
		OKBtn.enable = false;
		Client.DoTishiCentre(0,CDataMgr.GetText(7087),1);
	}

	//等级段奖励
	void GetAwark(int level)
	{
		// Uses the first Support row whose Levelup to Leveldown range contains the level, e.g.
		// level 35 within 30 to 39; with no match, the income label keeps its earlier text.
		int awardCount = CDataMgr.Support.GetRecordCount();
		for (int i = 0; i < awardCount; i++)
		{
			int Levelup = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Levelup);
			int Leveldown = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Leveldown);
			win = CDataMgr.Support.GetDataByNumber<int>(i, WDB_GangSupport.Win_1_1).ToString();
			if (level >= Levelup && level <= Leveldown)
			{
				Incomelbl.text = CDataMgr.GetText(3004) + " +" + win;
				return;
			}
		}
	}

	void OnClose()
	{
		gameObject.SetActive(false);
	}

	void OnOKBtn()
	{
		if(mHandle != null&& OKBtn.enable)
		{
			mHandle();
		}
	}
}
