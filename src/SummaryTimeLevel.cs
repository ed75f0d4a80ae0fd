/*
 * Turns a clear time into a level, using the comma-separated ClearanceTime list of the selected
 * scene-through entry.
 */
using System.Collections.Generic;

public static class SummaryTimeLevel
{
    public static int GetTimeLevel(int costTime)
    {
        int level = 1;
        if (null != SceneControl.mSelf)
        {
            List<string> times = StringParser.ParseCommaSymbol(
                CDataMgr.SceneThrough.GetData<string>((int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex,
                WDB_SceneThrough.ClearanceTime));
            // Scanning from the end returns the highest position whose limit is at least costTime.
            // With "30,60,90", a time of 50 gives 3, while 100 stays at 1.
            for (int index = times.Count - 1; index >= 0; --index)
            {
                if (costTime <= System.Convert.ToInt32(times[ index ]))
                {
                    level = index + 1;
                    break;
                }
            }
        }
        return level;
    }
}
