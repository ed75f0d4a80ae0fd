/*
 * Shows one gang skill slot with icon and name, greyed while the building level is 0. A click
 * broadcasts the skill id through Client; every cell subscribes to that event in Start, so the
 * matching cell lights its outline and redraws while the others hide theirs. SetCell stores the
 * id, level and an optional callback, which Start calls once with the id, so SetCell must run
 * before Start for the callback to fire. OnDestroy removes the subscription added in Start.
 */
using UnityEngine;

public class GangBuildingSkillCell : MonoBehaviour
{
    // Fields
    public GameObject Circle;
    private GangBuildingSkillUI.OnInitSkillCellFinish m_InitCallback;
    private int m_SkillID;
    private int m_CurrBuildingLevel;
    private const int maxLevel = 10;
    public GameObject OutLights;
    public UITexture Tex;
    public UILabel SkillName;

    private void OnClick()
    {
        // Does not change this cell directly; the highlight arrives through the broadcast handled
        // in HandleRefreshGangSkillCell.
        Client.DoRefreshGangSkillCell(this.m_SkillID);
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshGangSkillCell -= new Client.OnRefreshGangSkillCell(this.HandleRefreshGangSkillCell);
    }

    private void HandleRefreshGangSkillCell(int skillID)
    {
        if (this.m_SkillID == skillID)
        {
            this.OutLights.SetActive(true);
            // Redraws with the stored values and a null callback, which replaces the stored
            // callback.
            this.SetCell(this.m_SkillID, this.m_CurrBuildingLevel, null);
        }
        else
        {
            this.OutLights.SetActive(false);
        }
    }

    public void SetCell(int skillID, int buildingLevel, GangBuildingSkillUI.OnInitSkillCellFinish initCallback = null)
    {
        this.m_SkillID = skillID;
        this.m_CurrBuildingLevel = buildingLevel;
        // -1 marks an empty slot: the circle is hidden, the collider is turned off so it cannot be
        // clicked, and name and texture are cleared.
        if (skillID != -1)
        {
            this.Circle.SetActive(true);
            base.gameObject.collider.enabled = true;
            this.SkillName.text = CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Skill_Name);
            int level = 0;
            // Without gang building data the method returns here, so the icon, tint and callback
            // keep their earlier values.
            if (((GangSenceController.mSelf == null) || (GangSenceController.mSelf.GangMgr == null)) || ((GangSenceController.mSelf.GangMgr.BuildingList == null) || (GangSenceController.mSelf.GangMgr.BuildingList.skills == null)))
            {
                return;
            }
            // Every entry is checked, so if a skill id appears more than once the last match's
            // level is kept.
            for (int i = GangSenceController.mSelf.GangMgr.BuildingList.skills.Count, j = 0; j < i; j++)
            {
                if (GangSenceController.mSelf.GangMgr.BuildingList.skills[j].skill_id == skillID)
                {
                    level = GangSenceController.mSelf.GangMgr.BuildingList.skills[j].level;
                }
            }
            string textureName = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Icon);
            this.Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(textureName, this.Tex, TextureMgr.TextureResizeType.NotResize, false, ".png", null);
            this.Tex.depth = 11;
            // Tint is full brightness when the building has a level above 0, otherwise 0.4 grey.
            if (buildingLevel > 0)
            {
                this.Tex.color = new Color(1f, 1f, 1f);
            }
            else
            {
                this.Tex.color = new Color(0.4f, 0.4f, 0.4f);
            }
        }
        else
        {
            this.Circle.SetActive(false);
            base.gameObject.collider.enabled = false;
            this.SkillName.text = string.Empty;
            this.Tex.material = null;
        }
        // Stored for Start; stays unchanged if the early return above was taken.
        this.m_InitCallback = initCallback;
    }

    private void Start()
    {
        Singleton<Client>.Instance.RefreshGangSkillCell += new Client.OnRefreshGangSkillCell(this.HandleRefreshGangSkillCell);
        this.OutLights.SetActive(false);
        if (this.m_InitCallback != null)
        {
            this.m_InitCallback(this.m_SkillID);
        }
    }
}
