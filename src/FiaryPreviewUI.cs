/*
 * Preview panel for a fairy. SetFairyInfo shows the name, skill and unlock condition, binds the
 * shared avatar once, and sets a button whose text and click action follow the same two checks on
 * the fairy. Any GetAllFairyInfo event while the panel is enabled closes it.
 */
using UnityEngine;
using net_protocol;

public class FiaryPreviewUI : MonoBehaviour 
{
	public UILabel MNameLabel;
	public FairyAndRoleAvatar MFairyAvatar;

	public UITexture MSkillIcon;
	public UILabel MSkillNameLbl;
	public UILabel MSkillLevelLbl;

	public UILabel MUnlockLabel;
	public UILabel MBtnLabel;

	private CFairy mFairyInfo;
	
	public void SetFairyInfo(CFairy fairyInfo)
	{
		mFairyInfo = fairyInfo;
		MNameLabel.text = fairyInfo.ColorName;

		MSkillNameLbl.text = fairyInfo.CurSkillName;
		MUnlockLabel.text = fairyInfo.UnlockCondition;
		MSkillLevelLbl.text = string.Format(CDataMgr.GetText(46527), fairyInfo.CurrentSkillLevel);

		string str = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(fairyInfo.CurStarSkillId, WDB_SkillTableField.Icon);
		MSkillIcon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(str, MSkillIcon, TextureMgr.TextureResizeType.NotResize, false);

		// Three cases, matched one for one in OnBtnClick: a usable unlock item gives text 47118,
		// an unusable one gives text 4, and no unlock item gives text 47012.
		if(mFairyInfo.UnloclItem > 0)
		{
			if(mFairyInfo.ItemCanUnlock)
			{
				MBtnLabel.text = CDataMgr.GetText(47118);//合成
			}
			else
			{
				MBtnLabel.text = CDataMgr.GetText(4);//确定
			}
		}
		else
		{
			MBtnLabel.text = CDataMgr.GetText(47012);//前往寻找天界树
		}
		SetAvatar();
	}



	void OnEnable()
	{
		Singleton<Client>.Instance.GetAllFairyInfo += OnClose;
	}

	void OnDisable()
	{
		Singleton<Client>.Instance.GetAllFairyInfo -= OnClose;
		if(MFairyAvatar != null)
		{
			GameObjectOperator.SetGameObjectUnActive(MFairyAvatar);
		}
	}

	void OnClose()
	{
		Destroy(gameObject);
	}

	void OnBtnClick()
	{
		// With a usable unlock item an add-fairy request is sent and the panel stays open until a
		// GetAllFairyInfo event closes it. An unusable item just closes the panel. With no unlock
		// item, the TreeOfWorld scene is loaded.
		if(mFairyInfo.UnloclItem > 0)
		{
			if(mFairyInfo.ItemCanUnlock)
			{
				CClientSendMessage.SendFairyAdd(mFairyInfo.FairyId);
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else
		{
			Singleton<Client>.Instance.AsyncLoadLevel("TreeOfWorld", EClientState.E_CS_TreeOfWorld);
		}
	}

	void OnSkillBtn()
	{
		int id = mFairyInfo.CurStarSkillId;
		string name = mFairyInfo.CurSkillName;
		string desc = CDataMgr.Skills.GetData<string>(id, WDB_SkillTableField.Desc);
		
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(){
			name,
			desc
		};
		
		Client.DoOpenTextTips(list, null, MSkillIcon.gameObject);
	}


	void SetAvatar()
	{
		// Binds once: the FairyAndRoleAvatar on RefObject[0] of the container three levels up is
		// kept and shown. Later calls return here, and a missing link leaves the avatar unbound.
		if(MFairyAvatar != null)
			return;

		UIParentMessageContainer ThisRow = transform.parent.parent.parent.GetComponent<UIParentMessageContainer>();
		if(ThisRow != null && ThisRow.RefObject != null && ThisRow.RefObject[0] != null)
		{
			MFairyAvatar = ThisRow.RefObject[0].GetComponent<FairyAndRoleAvatar>();
			MFairyAvatar.m_CameraTrans.localPosition = Vector3.zero;
			GameObjectOperator.SetGameObjectActive(MFairyAvatar);
			MFairyAvatar.ShowFairy(mFairyInfo.FairyId, false);
		}
	}
}
