/*
 * Draws one skill-class tab: its icon, lock state, name and shortcut key. It also handles
 * selecting the tab and dragging it sideways. SetCell finds the SkillTree row matching the
 * player's occupation and this class, and from it takes the icon, unlock level and name. It then
 * picks the shortcut label from the class's sub-skills. Clicking selects the class and its first
 * sub-skill. A press held longer than 0.1 s turns into a horizontal drag until release. Client
 * events refresh the highlight or rebuild the cell from the stored skill data.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class RoleSkillClassCell : MonoBehaviour 
{
	public GameObject mQiuqiuEffect;
	
	public UILabel m_SkillClassName;
	public UILabel m_ShortCutKey;
	public UITexture m_Tex;
	public UISlicedSprite[] m_OutLight;
	public UISlicedSprite m_ChoiceBlock;
	public UISlicedSprite m_Border;
	
	public UISprite m_Lock;
	
	RoleActiveSkills m_SkillData;
	int m_SkillClassID;
	/// <summary>
	/// Set only inside SetCell's table scan. It stays false until a matching SkillTree row is
	/// found.
	/// </summary>
	public bool IsUnLocked;
	
	/// <summary>
	/// isStillPress follows the raw finger state, while mIsPress is true only once a press has
	/// become a drag.
	/// </summary>
	bool isStillPress;
	bool mIsPress;
	
	void Awake()
    {
        Singleton<Client>.Instance.SelectSkillClass += RefreshState;
        Singleton<Client>.Instance.SkillEquip += RefreshUI;
        Singleton<Client>.Instance.SkillDataUpdate += ResetUI;
        Singleton<Client>.Instance.ResetSkillPoint += RefreshUI;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SelectSkillClass -= RefreshState;
        Singleton<Client>.Instance.SkillEquip -= RefreshUI;
        Singleton<Client>.Instance.SkillDataUpdate -= ResetUI;
        Singleton<Client>.Instance.ResetSkillPoint -= RefreshUI;
    }

	public void SetCell(RoleActiveSkills skill)
	{
        // The label is made visible first. Text is then set only when skill is not null, so a null
        // skill leaves the previous contents unchanged.
        GameObjectOperator.SetGameObjectActive(m_ShortCutKey);
		if (skill != null)
		{
            m_SkillData = skill;
            m_SkillClassID = skill.skillClass;

			int tmpLevel = 0;
			
			int tmpCount = CDataMgr.SkillTree.GetRecordCount();

			int tmpClass = 0;
			int tmpSkillClass = 0;

			for(int i = 0; i < tmpCount; i++)
			{
				tmpClass = CDataMgr.SkillTree.GetDataByNumber<int>(i,WDB_SkillTree.Class);
				tmpSkillClass = CDataMgr.SkillTree.GetDataByNumber<int>(i,WDB_SkillTree.SkillClass);
				// The Class column is compared with 2 to the power of the occupation. For example,
				// occupation 3 matches Class 8.
				if( tmpClass == Mathf.Pow(2,Client.ClientRole.occupation) && tmpSkillClass == m_SkillClassID)
				{
					string tmpIconPath = "Textures/UI/SkillIcon/" + CDataMgr.SkillTree.GetDataByNumber<string>(i,WDB_SkillTree.SkillIcon);
					m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath( tmpIconPath, m_Tex, TextureMgr.TextureResizeType.NotResize,false,".png",null);
					m_Tex.depth = 9;
					
					tmpLevel = CDataMgr.SkillTree.GetDataByNumber<int>(i,WDB_SkillTree.UnlockLv);
					
					IsUnLocked = Client.RoleSkills.IsSkillClassAlreadyUnlock(tmpSkillClass);
					// Locked classes get the lock sprite and an icon darkened to 40% brightness.
					if(IsUnLocked)
					{
						m_Lock.enabled = false;
						m_Tex.color = new Color(1,1,1);
					}
					else
					{
						m_Lock.enabled = true;
						m_Tex.color = new Color(0.4f,0.4f,0.4f);
					}

					if(IsUnLocked)
						m_SkillClassName.text = CDataMgr.SkillTree.GetDataByNumber<string>(i,WDB_SkillTree.SkillClassName);
					else
					{
						// Classes 5 and 6 use one fixed locked text. Other locked classes show a
						// message formatted with the unlock level.
						if(tmpSkillClass == 5 || tmpSkillClass == 6)
							m_SkillClassName.text =CDataMgr.GetText(45220);
						else
							m_SkillClassName.text = string.Format(CDataMgr.GetText(3105),tmpLevel);
					}
				}
			}

			bool hasShortCutKey = false;
			int count = skill.subSkills.Count;
			// Sub-skills are scanned from last to first, and the first one found on a shortcut
			// slot 0 to 3 sets the label. Slot k reads text 11004 + k.
			for (int i = count - 1; i >= 0; --i)
			{
				int key = skill.subSkills[i].skillPos;
				if (key >= 0 && key < 4)
				{
					string tmpKey = CDataMgr.GetText(11004 + key);
					m_ShortCutKey.text = tmpKey.Substring(2);// 根据语言文件，截取键值
					hasShortCutKey = true;
					break;
				}
			}
			if (hasShortCutKey == false)
			{
				m_ShortCutKey.text = string.Empty;
			}

            RefreshState();
		}
	}
	
	void RefreshState()
	{
		int count = m_OutLight.Length;
        // The outlines, choice block, border and effect all switch on or off together depending on
        // whether this class is selected.
        if (m_SkillClassID != Client.RoleSkills.SelectSkillClassID)
        {
			for(int i = 0; i < count; i++)
			{
				m_OutLight[i].enabled = false;
			}
            GameObjectOperator.SetGameObjectUnActive(m_ChoiceBlock);
			
            GameObjectOperator.SetGameObjectUnActive(m_Border);
			
            GameObjectOperator.SetGameObjectUnActive(mQiuqiuEffect);
			
        }
        else
        {
			for(int i = 0; i < count; i++)
			{
				m_OutLight[i].enabled = true;
			}
            GameObjectOperator.SetGameObjectActive(m_ChoiceBlock);
			
            GameObjectOperator.SetGameObjectActive(m_Border);
			
            GameObjectOperator.SetGameObjectActive(mQiuqiuEffect);
        }
	}

	private void OnClick()
	{
		// The first sub-skill's selection is published before the class selection, so listeners to
		// the class change already see a matching skill id. The class must have at least one
		// sub-skill.
		if (Client.RoleSkills.SelectSkillClassID != m_SkillClassID)
		{
			Client.RoleSkills.SelectSkillID = m_SkillData.subSkills[0].GetID();
			Client.DoSelectSkill();
			
			Client.RoleSkills.SelectSkillClassID = m_SkillClassID;
			Client.DoSelectSkillClass();
		}
	}
	
	void OnPress(bool isPressed)
	{
		isStillPress = isPressed;
		// Releasing within 0.1 s clears isStillPress before the coroutine checks it, so a short
		// tap never starts a drag.
		if(isPressed)
		{
			StartCoroutine(WaitToProcessPress());
		}
		else if(mIsPress)
		{
			// Only a release that ends a drag lowers the widget depths, which keeps each +5 paired
			// with one -5.
			mIsPress = false;
			PutChildrenWidgetUpOrDown(false);
			Client.DoStopDragSkillClass();
		}
	}
	
	IEnumerator WaitToProcessPress()
	{
		yield return new WaitForSeconds(0.1f);
		
		if(isStillPress)
		{
			mIsPress = true;
			PutChildrenWidgetUpOrDown(true);
		}
	}
	/// <summary>
	/// While dragging, the tab follows the x position of the first touch in UI world space, and its
	/// y and z stay fixed.
	/// </summary>
	void Update()
	{
		if(!mIsPress)
			return;
		
		Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        Vector3 mousePos = uiCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
        Vector3 posy = this.transform.position;
        posy.x = mousePos.x;
        this.transform.position = posy;
	}
	
	/// <summary>
	/// Shifting every child widget's depth by 5 draws the dragged tab above its neighbours.
	/// Reversing the shift restores the original depths.
	/// </summary>
	void PutChildrenWidgetUpOrDown(bool isUp)
	{
		UIWidget[] widgetDepths = GetComponentsInChildren<UIWidget>();
		for(int i = 0; i < widgetDepths.Length; i++)
		{
			if(isUp)
				widgetDepths[i].depth += 5;
			else
				widgetDepths[i].depth -= 5;
		}
	}
	
	/// <summary>
	/// The index argument is ignored, and any skill data update rebuilds this cell.
	/// </summary>
	void ResetUI(int index)
    {
        RefreshUI();
    }

    private void RefreshUI()
    {
        SetCell(m_SkillData);
    }
}
