/*
 * Holds scene-through progress, weekly points and the sweep cost as public fields. The
 * first-through flag is worked out from the selected index, and the reset cap is looked up in the
 * VIP table.
 */
using UnityEngine;

/*** 
 * 关卡信息管理者
 */

public class SceneThroughManager
{
    public SafeInteger CurrentSceneThroughIndex = 0;

    public SafeInteger CurrentSelectSceneThroughIndex = 0;

    public int DiscountedHistoricalMaxSceneNo = 0;

    public int RealHistoricalMaxSceneNo = 0;

    public int TodayMaxSceneNo = 0;

    public long PointsThisWeek = 0;

    public long PointsLastWeek = 0;

    public bool IsCurSelectSceneFirstThrough = true;

    public int FastThroughRequireMoney = 0; // 本次扫荡需要花费的钱数

    public void SetIsCurSelectSceneFirstThrough()
    {
        IsCurSelectSceneFirstThrough = false;
        // Example: a selected index of 12 with a real max of 10 gives true, while 10 gives false,
        // since only a strictly greater index counts.
        if ((int)CurrentSelectSceneThroughIndex > Client.SceneThroughManager.RealHistoricalMaxSceneNo)
        {
            IsCurSelectSceneFirstThrough = true;
        }
    }

    public int GetSceneThroughResetMaxCount()
    {
        // The cap is the VIP table row for the player's current VIP level.
        int maxTime = CDataMgr.Vip.GetDataByNumber<int>(Client.VipMgr.Vip.Level, WDB_VipField.SceneThroughTime);
        return maxTime;
    }
}
