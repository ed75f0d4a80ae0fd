using System.Collections.Generic;

public static class SummaryComboLevel
{
    /// <summary>
    /// BasicValueCarom of the current scene is a comma list of combo counts scanned from the end.
    /// The result is the 1-based position of the last count that maxCombo reaches, e.g. "10,30,60"
    /// with 40 gives 2. The default is 1.
    /// </summary>
    public static int GetComboLevel(int maxCombo)
    {
        int level = 1;
        object carom = CDataMgr.GameScene != null ? CDataMgr.GameScene.GetData(Client.CurrentScene.ID, WDB_GameSceneField.BasicValueCarom) : null;
        if (carom != null)
        {
            List<string> combos = StringParser.ParseCommaSymbol(carom.ToString());
            for (int index = combos.Count - 1; index >= 0; --index)
            {
                if (maxCombo >= System.Convert.ToInt32(combos[index]))
                {
                    level = index + 1;
                    break;
                }
            }
        }
        return level;
    }
}
