/*
 * Shows one MasterCell per master slot, indexed by slot position. Start fills each cell from the
 * master manager's record and the icon-table row of the same index, then selects slot 0. A
 * level-up event rebuilds that slot's data with the new level. ChooseItem forwards a selection to
 * the client.
 */
using UnityEngine;

/// <summary>
/// Equip master controller.
/// </summary>
public class EquipMasterController : MonoBehaviour
{
    public MasterCell[] items;

    void OnEnable()
    {
        Singleton<Client>.Instance.EquipMasterLevelUp += MasterSuccess;
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.EquipMasterLevelUp -= MasterSuccess;
    }
    private void MasterSuccess(int pos,int level)
    {
        MasterData item = new MasterData();
        item.Pos = pos;
        item.Level = level;

        // pos indexes items directly, so it must be below items.Length.
        items[pos].SetItem(item, CDataMgr.EquipMasterICON.GetDataByNumber<string>(pos, WDB_MasterIconField.PartIcon));
    }

    private void Start()
    {
        for (int i = 0; i < EquipMaster.mSelf.MasterMgr.GetRecordCount(); i++)
        {
            InitBag(i, EquipMaster.mSelf.MasterMgr.getMasterItem(i), CDataMgr.EquipMasterICON.GetDataByNumber<string>(i, WDB_MasterIconField.PartIcon));
        }
    }
    private void InitBag(int pos, MasterData item, string icon)
    {
        MasterCell m = items[pos];
        m.SetItem(item, icon);
        if (pos == 0)
        {
            m.Check();
        }
    }
    void OnClose()
    {
        GameObject.Destroy(gameObject);
    }
    void ChooseItem(object user_data)
    {
        Client.DoChangeMasterItem(user_data);
    }
}
