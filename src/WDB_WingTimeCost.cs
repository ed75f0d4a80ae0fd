/*
 * Resolves the column indexes of the wing time cost table once, then scans every row to find the
 * cost for a given number of times.
 */
using UnityEngine;

public class WDB_WingTimeCost : MonoBehaviour
{
  public static readonly int ID;
  public static readonly int TimeCost;

  static WDB_WingTimeCost()
  {
    WDBData wingTimeCost = CDataMgr.WingTimeCost;
    // If the table is not loaded yet, ID and TimeCost stay 0 for good, because readonly statics
    // are set only here.
    if (wingTimeCost == null)
      return;
    wingTimeCost.GetFieldByName("ID", out ID);
    wingTimeCost.GetFieldByName("TimeCost", out TimeCost);
  }

  public static int GetRedDymondCost(int times)
  {
    int timeCost = -1;
    for (int number = 0; number < CDataMgr.WingTimeCost.GetRecordCount(); ++number)
    {
      WDBSheetLine dataByNumber = CDataMgr.WingTimeCost.GetDataByNumber(number);
      if (dataByNumber != null)
      {
        // There is no break, so the last row whose ID matches wins; -1 means no match.
        if (dataByNumber.GetData<int>(WDB_WingTimeCost.ID) == times)
          timeCost = dataByNumber.GetData<int>(WDB_WingTimeCost.TimeCost);
      }
    }
    return timeCost;
  }
}
