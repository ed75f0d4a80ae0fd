/*
 * Displays one mercenary skill slot. SetSkill fills the icon, quality-coloured name, lock mark and
 * click collider from a PBMercenarySkill, and it clears them for null or a zero skill id. A click
 * raises the client's RefreshMercenarySkillCell event with this cell's skill. Every subscribed
 * cell then lights its outlines only if its own skill id matches, so the event carries the
 * selection shared by all cells.
 */
using UnityEngine;
using net_protocol;

public class MercenarySkillCell : MonoBehaviour {
	public UISlicedSprite m_Lock;
	public UISprite m_SkillFreezeLock;
	public GameObject[] m_OutLights;
	public UITexture m_Tex;
	public UILabel m_SkillName;
	/// <summary>
	/// Null while the slot is empty; a click then broadcasts null, which clears every cell's
	/// outlines.
	/// </summary>
	private PBMercenarySkill m_Skill;
	
	void Awake()
	{
		Singleton<Client>.Instance.RefreshMercenarySkillCell += RefreshMercenarySkillCell;
		
		for (int i = 0; i < m_OutLights.Length; i++) 
		{
			m_OutLights[i].SetActive(false);
		}
		m_Lock.enabled = false;
		m_SkillName.text = string.Empty;
		m_SkillFreezeLock.enabled = false;
	}
	
	void OnDestroy()
	{
		Singleton<Client>.Instance.RefreshMercenarySkillCell -= RefreshMercenarySkillCell;
	}
	
	void OnEnable()
	{
		
	}
	
	public PBMercenarySkill GetSkill()
	{
		return m_Skill;
	}
	
	public void SetSkill(PBMercenarySkill skill)
	{
		if (null == skill)
        {
            m_SkillName.text = string.Empty;
            m_Skill = null;
            m_Tex.material = null;
            m_Lock.enabled = false;
			m_SkillFreezeLock.enabled = false;
			gameObject.collider.enabled = false;
        }
        else
        {
            // A skill id of 0 is handled like a null skill: the slot is cleared and stops
            // receiving clicks.
            if (skill.skill_id != 0)
            {
                m_Skill = skill;
                int nTableID = skill.skill_id;

                if (nTableID > 0)
                {
                    string icon = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(nTableID, WDB_SkillTableField.Icon);
                    m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, m_Tex, TextureMgr.TextureResizeType.NotResize, false, ".png", null);

                    m_Tex.depth = 11;
                    
                    int nQuality = CDataMgr.Skills.GetData<int>(nTableID, WDB_SkillTableField.Skill_Quality);
                    // The quality value indexes the colour table directly, and the colour wraps
                    // the name in NGUI [colour]...[-] markup.
                    string sColorNum = CItemProto.QuanlityColorString[nQuality];
                    m_SkillName.text = string.Format("[{0}]{1}[-]", sColorNum, CDataMgr.Skills.GetData<string>(nTableID, WDB_SkillTableField.Skill_Name));
                }
                
				gameObject.collider.enabled = true;
                // This branch only turns the lock mark on; RefreshMercenarySkillCell later sets it
                // from m_Skill.@lock either way.
                if (skill.@lock)
                {
                    m_Lock.enabled = true;
                }

				m_SkillFreezeLock.enabled = false;
            }
            else
            {
                m_SkillName.text = string.Empty;
                m_Skill = null;
                m_Tex.material = null;
                gameObject.collider.enabled = false;
				m_SkillFreezeLock.enabled = false;
            }
        }
	}
	
	public void SetLock()
	{
		m_SkillFreezeLock.enabled = true;
	}
	
	void OnClick()
	{
		Client.DoRefreshMercenarySkillCell(m_Skill);
	}
	
	/// <summary>
	/// A null selection clears the outlines and the lock mark, a matching skill id lights the
	/// outlines, and anything else clears them. The lock mark is then synced to this cell's own
	/// skill.
	/// </summary>
	void RefreshMercenarySkillCell(PBMercenarySkill skill)
	{
		if(null == skill)
		{
			for (int i = 0; i < m_OutLights.Length; i++) 
			{
				m_OutLights[i].SetActive(false);
			}
			m_Lock.enabled = false;
		}
		else if(m_Skill != null && skill.skill_id == m_Skill.skill_id)
		{
			for (int i = 0; i < m_OutLights.Length; i++) 
			{
				m_OutLights[i].SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < m_OutLights.Length; i++) 
			{
				m_OutLights[i].SetActive(false);
			}
		}
		
		if(m_Skill != null)
		{
			if(m_Skill.@lock)
			{
				m_Lock.enabled = true;
			}
			else
			{
				m_Lock.enabled = false;
			}
		}
	}
}
