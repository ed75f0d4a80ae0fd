/*
 * Holds the client-side 7v7 state shared by the lobby and battle screens: queue state, win and
 * loss record, last battle award, exit reason and quick-match data. Plain properties read and
 * write all of it, and Clear resets everything except the quick-match data.
 */
using net_protocol;

public class PVPSevenManager
{
    ENUM_SEVENPK_STATE sevenPKState = ENUM_SEVENPK_STATE.None;
    SevenPKEndData sevenData;
    SevenPKEndAward sevenPKAward;
    ENUM_BATTLE_EXIT_TYPE battleExitType;
    S2CSevenVSSevenQuickMatcher sevenQuickData;

    public ENUM_SEVENPK_STATE SevenPKState
    {
        get
        {
            return sevenPKState;
        }

        set
        {
            sevenPKState = value;
        }
    }

    public SevenPKEndData SevenData
    {
        get
        {
            return sevenData;
        }

        set
        {
            sevenData = value;
        }
    }

    public SevenPKEndAward SevenPkAward
    {
        get
        {
            return sevenPKAward;
        }

        set
        {
            sevenPKAward = value;
        }
    }

    public ENUM_BATTLE_EXIT_TYPE BattleExitType
    {
        get
        {
            return battleExitType;
        }

        set
        {
            battleExitType = value;
        }
    }

    /// <summary>
    /// Converts a config row's Param from minutes to seconds, so 10 gives 600; a missing row gives
    /// 0.
    /// </summary>
    public float GetSevenPVPTime(int id)
    {
        WDBSheetLine line = CDataMgr.GameConfig.GetData(id);
        if (line != null)
        {
            return line.GetData<int>(WDB_GameConfig.Param) * 60;
        }
        return 0;
    }


    public S2CSevenVSSevenQuickMatcher SevenQuickData
    {
        get
        {
            return sevenQuickData;
        }

        set
        {
            sevenQuickData = value;
        }
    }

    public void Clear()
    {
        sevenPKState = ENUM_SEVENPK_STATE.None;
        sevenData = null;
        sevenPKAward = null;
        // sevenQuickData is left as it is, so the quick-match status survives a Clear.
        battleExitType = ENUM_BATTLE_EXIT_TYPE.None;
    }
}
