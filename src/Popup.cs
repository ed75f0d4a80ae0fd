/// <summary>
/// Holds one guide step read from the PopUp table. GuideManager builds one per row at Init and
/// dispatches on Type, Param and WindowName. NextPopUp names the step that follows, and -1 ends the
/// section. WindowName and NextPopUp are writable, and GuideManager rewrites both when it resolves
/// a "#" fallback.
/// </summary>
public class PopUp
{
    private int                         m_ID = 0;
    private PopUpType                   m_Type = PopUpType.PT_NPC;
    private int                         m_Param = 0;
    private string                      m_WindowName = string.Empty;
    private string                      m_Text = string.Empty;
    private int                         m_NextPopUp = 0;
    private int                         m_OffsetX = 0;
    private int                         m_OffsetY = 0;

    public PopUp( int index )
    {
        // Reads the row at this position. If no line comes back, every field keeps its default, so
        // ID stays 0 and Type stays PT_NPC.
        WDBSheetLine line = CDataMgr.PopUp.GetDataByNumber( index );
        if ( line != null )
        {
            m_ID = line.GetData<int>(WDB_PopUpField.Id);
            m_Type = (PopUpType)line.GetData<int>(WDB_PopUpField.PopUpType);
            m_Param = line.GetData<int>(WDB_PopUpField.PopUpParam);
            m_WindowName = line.GetData<string>(WDB_PopUpField.WindowName);
            m_Text = line.GetData<string>(WDB_PopUpField.Text);
            m_OffsetX = line.GetData<int>(WDB_PopUpField.OffsetX);
            m_OffsetY = line.GetData<int>(WDB_PopUpField.OffsetY);
            m_NextPopUp = line.GetData<int>(WDB_PopUpField.NextPopUp);
        }
    }

    public int ID { get { return m_ID; } }
    public PopUpType Type { get { return m_Type; } }
    public int Param { get { return m_Param; } }
    public string WindowName { get { return m_WindowName; } set { m_WindowName = value; } }
    public string Text { get { return m_Text; } }
    public int NextPopUp { get { return m_NextPopUp; } set { m_NextPopUp = value; } }
    public int OffsetX { get { return m_OffsetX; } }
    public int OffsetY { get { return m_OffsetY; } }
}
