/*
 * Drives the gang building panel. On enable it subscribes to the client's building-list and
 * building-upgrade events, asks the server for the building list, creates one cell per building
 * description record the first time, and draws whatever list the gang manager already holds. A
 * list reply is stored in the gang manager and then fills the cells by index. An upgrade reply
 * updates the contribution, merges the building into the list and refreshes only the cell whose
 * category matches. The handlers are removed again in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_protocol;

public class GangSkillController : MonoBehaviour {

    public GameObject Building;
    public GameObject BuildingPrefab;
    public BackgroundGenerator m_Generator;

    List<GangBuildingCell> m_Buildings = new List<GangBuildingCell>();

    void OnEnable()
    {
        m_Generator.SetTitle(8370);
        // These subscriptions are paired with the removals in OnDisable; each enable adds them
        // again, so both places must stay in step.
        Client.Instance.RefreshBuildingList += new Client.OnGangRefreshBuildingList(RefreshBuildingList);
        Client.Instance.UpgradeGangBuilding += new Client.OnGangUpgradeBuilding(UpdateBuildingPage);
        
        //加载建筑列表数据

        CClientSendMessage.SendGangBuildingList(GangSenceController.mSelf.GangMgr);
        // Cells are created only once per component lifetime; a later enable reuses the existing
        // cells instead of adding duplicates.
        if (this.m_Buildings.Count == 0)
        {
            InitBuilding();
        }
        // Passing null skips storing data and just redraws from the gang manager's cached list, so
        // old values show until the server reply arrives.
        RefreshBuildingList(null);
    }

    void InitBuilding()
    {
        int iMax = CDataMgr.GangBuildDesc.GetRecordCount();
        for (int i = 0; i < iMax; ++i)
        {
            GameObject obj = NGUITools.AddChild(this.Building, this.BuildingPrefab);
            if (null != obj)
            {
                GangBuildingCell cell = obj.GetComponent<GangBuildingCell>();
                cell.InitCell(i);
                this.m_Buildings.Add(cell);
                // Cells are laid out in a row 270 units apart, starting at -270: index 0 at -270,
                // 1 at 0, 2 at 270.
                obj.transform.localPosition = new Vector3(-270 + 270 * i, 0, 0);
            }
        }
    }

    void OnDisable()
    {
        Client.Instance.RefreshBuildingList -= new Client.OnGangRefreshBuildingList(RefreshBuildingList);
        Client.Instance.UpgradeGangBuilding -= new Client.OnGangUpgradeBuilding(UpdateBuildingPage);
    }

    void RefreshBuildingList(S2CGangBuildingInitData buidingData)
    {
        if( null != buidingData )
        {
            GangSenceController.mSelf.GangMgr.SetBuildingList(buidingData);    
        }

        if( null == GangSenceController.mSelf.GangMgr.BuildingList || null == GangSenceController.mSelf.GangMgr.BuildingList.building)
        {
            //没数据
            return;
        }

        int iMax = m_Buildings.Count;
        for (int i = 0; i < iMax; ++i)
        {
            // Cells and server entries are matched purely by position; if the server sends fewer
            // buildings than there are cells, the remaining cells keep their previous state.
            if (GangSenceController.mSelf.GangMgr.BuildingList.building.Count <= i)
            {
                break;
            }
            m_Buildings[i].RefreshCell(GangSenceController.mSelf.GangMgr.BuildingList.building[i]);
        }
    }

    void UpdateBuildingPage(S2CGangBuilding building, int gang_exp)
    {
        GangSenceController.mSelf.GangMgr.SetCurGangContribution(gang_exp);
        GangSenceController.mSelf.GangMgr.AddBuildingtoList(building);

        if( null == GangSenceController.mSelf.GangMgr.BuildingList)
        {
            return;
        }

        int iMax = m_Buildings.Count;
        for (int i = 0; i < iMax; ++i)
        {
            // Here the match is by category rather than by index, and only the first matching cell
            // is refreshed and gets the green tip.
            if (this.m_Buildings[i].category == building.building_category)
            {
                m_Buildings[i].RefreshCell(building);
                TextTip.Add("Prefab/UI/TextTip", this.m_Buildings[i].Button.gameObject, CDataMgr.GetText(EClientText.E_CT_312), Color.green, new Vector3(0, 20, 2));
                break;
            }
        }

        Client.DoGangRefreshBasicInfo();
    }

    // Message From Parent Node
    void OnMessageFromParent(object obj)
    {
        // 1. Analyze Message Format
        // ----------------------------------------------------------------
        GameObject goEvt = obj as GameObject;
        UIParentMessageContainer comp = goEvt.GetComponent<UIParentMessageContainer>();
        if (null == comp)
        {
            return;
        }
    }

    //点关闭按钮 直接切回帮派主界面
    void OnClose()
    {
        Client.DoEnterGangMain();
    }
}
