/*
 * One tile in the gang building list. InitCell reads the building's name and category from the
 * GangBuildDesc row and loads a background texture named after the category; RefreshCell updates
 * the level and the upgrade button from server data. Selecting a tile sends its category through
 * Client.DoRefreshGangBuilding, and each tile subscribed to RefreshGangBuilding lights its outline
 * only when the category matches. The tile then opens a skill panel. Only the gang leader sees the
 * build or upgrade button.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// 军团建筑cell
/// </summary>
public class GangBuildingCell : MonoBehaviour
{
    public UILabel BuildingName;
    public UILabel BuildingLevel;
    public UITexture BuildingBg;
    public UISlicedSprite OutLight;
    public GameObject Button;
    public GameObject GangBuildingSkillPrefab;

    /// <summary>
    /// Texture path = this prefix + category + ".jpg"; category 3 gives
    /// "gangpray/qishituan_jianzhu_3.jpg".
    /// </summary>
    string bgName = "gangpray/qishituan_jianzhu_";

    /// <summary>
    /// Read from the row's ID field. It drives outline matching, the texture name, the upgrade
    /// request and the skill panel.
    /// </summary>
    public int category;

    private int m_BuildingLevel;
    private int m_BuildingId;
    void Awake()
    {
        Singleton<Client>.Instance.RefreshGangBuilding += HandleRefreshGangBuilding;
    }

    /// <summary>
    /// Also releases the material that InitCell loaded with SyncLoadTex.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshGangBuilding -= HandleRefreshGangBuilding;
        BuildingBg.ReleaseSyncLoadMaterial();
    }

    /// <summary>
    /// Only the tile whose category matches the broadcast one keeps its outline lit; every other
    /// tile turns it off.
    /// </summary>
    void HandleRefreshGangBuilding(int cate)
    {
        if (cate == category)
        {
            OutLight.enabled = true;
        }
        else
        {
            OutLight.enabled = false;
        }
      
    
    }

    /// <summary>
    /// The name starts at level 0 until RefreshCell supplies the real level. Field indexes are
    /// looked up by column name on every call.
    /// </summary>
    public void InitCell(int buildingRowID)
    {
        int fieldIndex = -1;
        m_BuildingId = buildingRowID;

        SetBuildingName(m_BuildingId, 0);
        CDataMgr.GangBuildDesc.GetFieldByName("ID", out fieldIndex);

        category = CDataMgr.GangBuildDesc.GetDataByNumber<int>(buildingRowID, fieldIndex);

        BuildingBg.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex(string.Format("{0:s}{1:d}.jpg", bgName, category), false);
        OutLight.enabled = false;

        if (GangSenceController.mSelf.GangMgr.IsLeader(Client.ClientRole.role_id))
        {
            Button.SetActive(true);
            UILabel label = Button.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = CDataMgr.GetText(EClientText.E_CT_14001);
            }
        }
        else
        {
            Button.SetActive(false);
        }
    }

    public void RefreshCell(S2CGangBuilding build)
    {
        m_BuildingLevel = build.building_level;
        SetBuildingName(m_BuildingId, m_BuildingLevel);

        if (GangSenceController.mSelf.GangMgr.IsLeader(Client.ClientRole.role_id))
        {
            // A level at or above the GangBuild row count hides the button; with 5 rows, level 5
            // hides it.
            if (build.building_level >= CDataMgr.GangBuild.GetRecordCount())
            {
                Button.SetActive(false);
            }
            else
            {
                Button.SetActive(true);
                UILabel label = Button.GetComponentInChildren<UILabel>();
                if (label != null)
                {
                    // The label uses E_CT_12 for a built building (level above 0) and E_CT_14001
                    // for level 0.
                    if (build.building_level > 0)
                    {
                        label.text = CDataMgr.GetText(EClientText.E_CT_12);
                    }
                    else
                    {
                        label.text = CDataMgr.GetText(EClientText.E_CT_14001);
                    }
                }
            }
        }
        else
        {
            Button.SetActive(false);
        }
    }

    void SetBuildingName(int id, int level)
    {
        int fieldIndex = -1;
        CDataMgr.GangBuildDesc.GetFieldByName("Name", out fieldIndex);

        BuildingLevel.text = "";
        // The name cell shows the Name field followed by the level formatted through E_CT_1005,
        // and the separate level label is left empty.
        string name = CDataMgr.GangBuildDesc.GetDataByNumber<string>(id, fieldIndex)
            + string.Format(CDataMgr.GetText(EClientText.E_CT_1005), level);
        BuildingName.text = name;

    }
    /// <summary>
    /// 发送建筑升级
    /// </summary>
    private void SendUpgradeBuinding()
    {
        MessageBox box = new MessageBox();
        int fieldIndex = -1;
        CDataMgr.GangBuild.GetFieldByName("money", out fieldIndex);
        // The cost is read from the next level's row: level 2 reads the money field of row 3.
        int money = CDataMgr.GangBuild.GetData<int>(m_BuildingLevel + 1, fieldIndex);
        string str = string.Format(CDataMgr.GetText(EClientText.E_CT_14007), money);
        box.Show(str, gameObject, delegate()
        {
            CClientSendMessage.SendGangBuildingUpgrade(category, GangSenceController.mSelf.GangMgr);
        }, null);
    }

    void OnSelect()
    {
        // Broadcasts first so the outlines update. The skill panel then opens as a sibling at z −5
        // and gets the category and level before its InitUI runs.
        Client.DoRefreshGangBuilding(category);
        GameObject summary = NGUITools.AddChild(transform.parent.gameObject, GangBuildingSkillPrefab);
        summary.transform.localPosition = new Vector3(0, 0, -5);
        GangBuildingSkillUI ui = summary.GetComponent<GangBuildingSkillUI>();
        ui.category = category;
        ui.buildingLevel = m_BuildingLevel;
        ui.InitUI();
    }

}
