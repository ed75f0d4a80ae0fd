/*
 * Reads each row of the CDataMgr.Tower sheet into an St_Tower and collects them in one ArrayList,
 * which TowerList returns directly, not as a copy. bPass is never set here, so it stays false.
 */
using System.Collections;

public class TowerManager
{
    private ArrayList mTowerList = new ArrayList();

    /// <summary>
    /// Starts at -1, and nothing in this class changes it.
    /// </summary>
    public int TowerEnterID = -1;

    public ArrayList TowerList { get { return mTowerList; } }

    public TowerManager()
    {
    }

    /// <summary>
    /// Appends without clearing, so calling Init twice holds every row twice.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < CDataMgr.Tower.GetRecordCount(); ++i)
        {
            WDBSheetLine pLine = CDataMgr.Tower.GetDataByNumber(i);
            // Null rows are skipped, so the list may hold fewer entries than the record count.
            if (pLine != null)
            {
                St_Tower pDs = new St_Tower();
                pDs.Id = (int)pLine.GetData(WDB_TowerField.Id);
                pDs.Name = (string)pLine.GetData(WDB_TowerField.Name);
                pDs.NameX = (string)pLine.GetData(WDB_TowerField.NameX);
                pDs.UnLockLevel = (int)pLine.GetData(WDB_TowerField.UnLockLevel);
                pDs.Icon_UnActive = (string)pLine.GetData(WDB_TowerField.Icon_UnActive);
                pDs.Icon_Active = (string)pLine.GetData(WDB_TowerField.Icon_Active);
                pDs.Pos_X = (int)pLine.GetData(WDB_TowerField.Pos_X);
                pDs.Pos_Y = (int)pLine.GetData(WDB_TowerField.Pos_Y);
                mTowerList.Add(pDs);
            }
        }
    }
}
