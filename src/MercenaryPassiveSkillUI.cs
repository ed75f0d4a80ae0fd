/*
 * Shows the passive skill slots of the mercenary currently being viewed, plus the selected slot's
 * details, and sends level-up requests for the selected skill. On enable it subscribes to four
 * Client events and rebuilds the cells from the mercenary's PassiveSkill list, then re-selects
 * place 0 through Client.DoRefreshMercenaryPassiveSkillCell. RefreshCurSkill, which handles the
 * cell-refresh event, stores the selected skill, its place, the skill id and the upgrade cost.
 * SetCommonLbl later reuses that cost when potential points change. When a skill update arrives,
 * RefreshSkillData patches the cached level, redraws the details and spawns a floating label.
 */
using UnityEngine;

public class MercenaryPassiveSkillUI : MonoBehaviour
{ 
	public MercenaryPassiveSkillCell[] PassiveSkillArray = null;
	public UILabel						Level = null;
	public UILabel						Attr = null;
	public UILabel						ExtraAttr = null;
	public UILabel						Cost = null;
	public GameObject					UpdateBtn = null;
    public GameObject PrefabLblUpdate = null;

	private Mercenary					mer = null;
	net_protocol.Skill					m_Skill = null;
	private int m_SkillId = 0;
	private int m_Place = 0;

	private void OnEnable() 
	{
        // Handlers are added here and removed in OnDisable, so a hidden panel stops reacting.
        // Removing with a new delegate works because delegates compare equal by target and method.
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkillCell += new Client.OnRefreshMercenaryPassiveSkillCell(RefreshCurSkill);
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkill += new Client.OnRefreshMercenaryPassiveSkill(RefreshSkillData);
        Singleton<Client>.Instance.RefreshMercenary += new Client.OnRefreshMercenary(RefreshUI);
        Singleton<Client>.Instance.MercenaryMainSkillPointChange += new Client.OnMercenaryMainSkillPointChange(SetCommonLbl);
        
		RefreshUI();
	}

	private void OnDisable()
	{
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkillCell -= new Client.OnRefreshMercenaryPassiveSkillCell(RefreshCurSkill);
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkill -= new Client.OnRefreshMercenaryPassiveSkill(RefreshSkillData);
        Singleton<Client>.Instance.RefreshMercenary -= new Client.OnRefreshMercenary(RefreshUI);
        Singleton<Client>.Instance.MercenaryMainSkillPointChange -= new Client.OnMercenaryMainSkillPointChange(SetCommonLbl);
	}

	private void Start()
	{
        Client.DoRefreshMercenaryPassiveSkillCell(m_Skill, 0);
        // Reads game config entry 8 as the minimum mercenary quality that OnTrial requires.
        trialQuality = CDataMgr.GameConfig.GetDataByNumber<int>(8, WDB_GameConfig.Param);
	}

	private void RefreshUI()
	{
		// If no mercenary sits in the viewed slot, mer is null and nothing is redrawn.
		mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
		if (mer != null)
		{
			int mercenaryId = mer.MercenaryID;
			int mercenaryCnt = mer.PassiveSkill.Count;
			if (mercenaryCnt > 0)
			{
				// PassiveSkillArray needs at least as many cells as the mercenary has passive
				// skills.
				for (int i = 0; i < mercenaryCnt; i++)
				{
					PassiveSkillArray[i].SetCell(mer.PassiveSkill[i], mercenaryId, i);
				}

				int arrayLength = PassiveSkillArray.Length;
				// Remaining cells get a null skill; with 2 skills and 4 cells, cells 2 and 3 are
				// set empty.
				for (int i = mercenaryCnt; i < arrayLength; i++)
				{
					PassiveSkillArray[i].SetCell(null, mercenaryId, i);
				}

				// The first learned skill becomes the default selection.
				m_Skill = mer.PassiveSkill[0];

			}
			else
			{
				m_Skill = null;
				int arrayLength = PassiveSkillArray.Length;
				// mercenaryCnt is 0 here, so this clears every cell.
				for (int i = mercenaryCnt; i < arrayLength; i++)
				{
					PassiveSkillArray[i].SetCell(null, mercenaryId, i);
				}
			}

			// Selection always returns to place 0, even if another place was selected before.
			Client.DoRefreshMercenaryPassiveSkillCell(m_Skill, 0);
		}
	}

    void SetCommonLbl()
    {
        int point = Client.ClientRole.potential_points;
        // Uses costSkillPoint from the last RefreshCurSkill, which is 0 before any selection. The
        // colour tags turn the text green when affordable and red otherwise.
        if (point >= costSkillPoint)
        {
            Cost.text = string.Format("[6fff20]{0:d}/{1:d}[-]", costSkillPoint, point);
        }
        else
        {
            Cost.text = string.Format("[ff0000]{0:d}/{1:d}[-]", costSkillPoint, point);
        }
    }

    private int trialQuality = 0;
    private int costSkillPoint = 0;
	private void RefreshCurSkill(net_protocol.Skill skill, int place)
	{
        if (mer != null)
        {
            m_Skill = skill;
            m_Place = place;

            int rormid = CDataMgr.Mercenary_Rorm.GetData<int>(mer.MercenaryID, WDB_Mercenary_Rorm.TypeID);

            // The skill id comes from the tavern row for the mercenary's type at this place, so
            // unlearned slots still show their skill's text.
            m_SkillId = CDataMgr.Mercenary_Tavern.GetData<int>(rormid,WDB_Mercenary_Tavern.Skills[place]);
            string icon = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(m_SkillId, WDB_SkillTableField.Icon);

            int openCnd = CDataMgr.Mercenary_Tavern.GetData<int>(rormid, WDB_Mercenary_Tavern.OpenQualitys[place]);


            if (skill != null)
            {

                // Shows the skill level against the mercenary level, for example "3/10".
                Level.text = string.Format("{0:d}/{1:d}", skill.level, mer.Level);
            }
            else
            {
                Level.text = "-";
            }


            Attr.text = CDataMgr.Skills.GetData<string>(m_SkillId, WDB_SkillTableField.Desc);
            ExtraAttr.text = CDataMgr.Skills.GetData<string>(m_SkillId, WDB_SkillTableField.Desc1);

            int point = Client.ClientRole.potential_points;
            costSkillPoint = 0;
            if (skill != null)
            {
                // Cost is read from the row for the next level: a level 3 skill reads row 4. An
                // unlearned skill reads row 2.
                costSkillPoint = CDataMgr.Cost.GetData<int>(skill.level + 1, WDB_CostTableField.PotentialNum);
            }
            else
            {
                costSkillPoint = CDataMgr.Cost.GetData<int>(2, WDB_CostTableField.PotentialNum);
            }
            if (point >= costSkillPoint)
            {

                Cost.text = string.Format("[6fff20]{0:d}/{1:d}[-]", costSkillPoint, point);
            }
            else
            {
                Cost.text = string.Format("[ff0000]{0:d}/{1:d}[-]", costSkillPoint, point);
            }
        }
	}

	private void OnUpdate()
	{
		if (m_Skill != null)
		{
            // Without a selected skill, no request is sent and a tip is shown instead.
            CClientSendMessage.SendMercenarySkillIniTiativesLevelUp(m_Skill.skill_id);
		}
		else
		{
			Client.DoTishiCentreSimple(30107, 1);
		}
	}

	private void RefreshSkillData(net_protocol.Skill skill)
	{
		// Finds the cached skill by id and copies its new level; if the id is absent, the list is
		// left unchanged.
		for (int i = 0, imax = mer.PassiveSkill.Count; i < imax; ++i)
		{
			if (mer.PassiveSkill[i].skill_id == skill.skill_id)
			{
				mer.PassiveSkill[i].level = skill.level;
				break;
			}
		}

		// Keeps the current place, so the details and cost refresh for the same slot.
		RefreshCurSkill(skill, m_Place);
        CreateLbl();
	}

    void CreateLbl()
    {        
        Vector3 pos = UpdateBtn.transform.localPosition;

        // The label is parented beside the update button at the button's local position, then
        // scaled by 20.
        GameObject updateLblObject = (GameObject)GameObject.Instantiate(PrefabLblUpdate, pos, Quaternion.identity);
        Transform transform = updateLblObject.transform;
        transform.parent = UpdateBtn.transform.parent;
        transform.localPosition = pos;
        transform.localScale = 20 * Vector3.one;

        UpdateLbl updateLbl = updateLblObject.GetComponent<UpdateLbl>();
        Vector3 from = new Vector3(pos.x, pos.y, pos.z);
        // UpdateLbl is started with a path running 80 units straight up from the button.
        Vector3 to = new Vector3(from.x, from.y + 80, from.z);
        updateLbl.Init(from, to);

        UILabel label = updateLblObject.GetComponent<UILabel>();
        label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_312));

    }

	public void OnTrial()
	{
        int qu = CDataMgr.Mercenary_Rorm.GetData<int>(mer.MercenaryID, WDB_Mercenary_Rorm.Quality);

        // Mercenaries below the configured quality get a tip instead of the trial window.
        if (qu >= trialQuality)
        {
            string path = "Prefab/UI/MercenaryTrialUI";
            GameObject pefab = (GameObject)Resources.Load(path, typeof(GameObject));

            // The window is added under this panel's grandparent, 40 units above centre.
            GameObject trialUI = NGUITools.AddChild(transform.parent.parent.gameObject, pefab);
            trialUI.transform.localPosition = new Vector3(0, 40, 0);

            MercenaryTrialUI ui = trialUI.GetComponent<MercenaryTrialUI>();
            ui.IsGeniusSkill = false;
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_12097), 0);
        }
	}

    private void OnLookSkill()
    {
        ShowSkillWindow();
    }

    private void ShowSkillWindow()
    {
        GameObject displayUI = Client.DoUINodeShow("SkillDisplayUI", true);
        UISkillDisplay diplay = displayUI.GetComponentInChildren<UISkillDisplay>();
        // Shows m_SkillId from the last RefreshCurSkill, which is 0 if no slot has been selected
        // yet.
        diplay.DisplaySkill(m_SkillId);
    }
}
