/*
 * Builds the combat improvement panel once, in Start. It shows the player header and current
 * combat power next to the recommended power from the Exp table at the current level. It then
 * passes the ids of the hints that fit the player's level to the table view, whose cells load
 * their own rows.
 */
using System.Collections.Generic;

using UnityEngine;

public class CombateImproveHintUIController : MonoBehaviour 
{
    public RoleHeadImageData m_RoleHead;
    public UILabel m_Name;
    public UILabel m_Level;

    public UILabel m_CombateNow;
    public UILabel m_CombateRecommend;

    public TableViewController m_TableViewController;

    // Use this for initialization
    void Start()
    {
        m_RoleHead.SetProfession(Client.ClientRole.occupation);
        m_Name.text = Client.ClientRole.name;
        m_Level.text = "Lv." + Client.ClientRole.level;

        this.m_CombateNow.text = CDataMgr.GetText(44301) + "  " + Client.CurPlayerBattleAttr.combat_power;
        this.m_CombateRecommend.text = CDataMgr.GetText(44302) + "  " + CDataMgr.Exp.GetData<int>(Client.ClientRole.level, CExpField.CombatPower);

        int combetCount = CDataMgr.CombatImpoveHint.GetRecordCount();

        List<int> combatIDlist = new List<int>();

        for (int i = 0; i < combetCount; i++)
        {
            int LV = CDataMgr.CombatImpoveHint.GetDataByNumber<int>(i, WDB_CombateImproveHint.Lv);
            // The first two records are always listed. Later ones are dropped when their level
            // exceeds the role level by more than 5, so at level 20 a Lv 25 hint stays and a Lv 26
            // hint is dropped.
            if (i >= 2 && LV - Client.ClientRole.level > 5)
            {
                continue;
            }

            // The ID column is what each cell later receives through SetCellData.
            combatIDlist.Add(CDataMgr.CombatImpoveHint.GetDataByNumber<int>(i, WDB_CombateImproveHint.ID));
        }

        this.m_TableViewController.SetDataSources<int>(combatIDlist, false);
    }

    void OnClose()
    {
        // The panel is only hidden, and Unity runs Start once per component, so reopening it shows
        // the values computed on first activation.
        this.gameObject.SetActive(false);
    }
}
