
//-----------------------------------------------------------------------------

public class ConvoySystem
{
    /// <summary>
    /// The convoy people ID that the parameterless GetFightTime looks up.
    /// </summary>
    private int m_iConvoyObject;
    /// <summary>
    /// Only stored and returned here; the code shown never changes it itself.
    /// </summary>
    private bool m_bEnterBattle;

    //-------------------------------------------------------------------------
    public int ConvoyObject
    {
        get { return m_iConvoyObject; }
        set { m_iConvoyObject = value; }
    }
    public bool EnterBattle
    {
        get { return m_bEnterBattle; }
        set { m_bEnterBattle = value; }
    }

    public int GetFightTime(int peopleID)
    {
        // Returns the FightTime column of the ConvoyPeople row. A missing row gives 0, which looks
        // the same as a fight time of zero.
        WDBSheetLine convoystartline = CDataMgr.ConvoyPeople.GetData(peopleID);
        if (convoystartline != null)
        {
            int fightTime = convoystartline.GetData<int>(WDB_ConvoyPeopleField.FightTime);
            return fightTime;
        }
        return 0;
    }

    public int GetFightTime()
    {
        return GetFightTime(m_iConvoyObject);
    }
}
//-----------------------------------------------------------------------------
