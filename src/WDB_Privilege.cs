/*
 * Pairs a static lookup of the privilege table's column handles with PrivilegeLineData, which
 * wraps one WDBSheetLine and reads its cells by passing those handles to GetData. WDB_Privilege's
 * static constructor runs the first time a PrivilegeLineData property touches one of its fields,
 * so CDataMgr.Privilege must be loaded before the first property read. SkillID picks one skill
 * from a per-occupation list stored as text.
 */
using System;
using static Client;
public class WDB_Privilege
{
	public static readonly int ID;
	public static readonly int Description;
	public static readonly int Icon;
	public static readonly int SkillID;
	public static readonly int TitleID;
	public static readonly int Type;
	public static readonly int BoardID;
	
	
	static WDB_Privilege()
	{
		WDBData data = CDataMgr.Privilege;
		if( data != null )
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Description", out Description);
			data.GetFieldByName("Icon", out Icon);
			data.GetFieldByName("SkillID", out SkillID);
			data.GetFieldByName("TitleID", out TitleID);
			data.GetFieldByName("Type", out Type);
			data.GetFieldByName("BoardID", out BoardID);
		}
	}
}

public class PrivilegeLineData
{
    private WDBSheetLine m_RightLine;
    /// <summary>
    /// Keeps the line as given; every property re-reads it on each call, so nothing is cached.
    /// </summary>
    public PrivilegeLineData(WDBSheetLine line)
    {
        m_RightLine = line;
        return;
    }
    public WDBSheetLine RightLine
    {
        get
        {
            return m_RightLine;
        }
    }

    public int ID
    {
        get
        {
            return m_RightLine.GetData<int>(WDB_Privilege.ID);
        }
    }
    public int Type
    {
        get
        {
            return m_RightLine.GetData<int>(WDB_Privilege.Type);
        }
    }    
    public string Description
    {
        get
        {
            return m_RightLine.GetData<string>(WDB_Privilege.Description);
        }
    }
    public string Icon
    {
        get
        {
            return m_RightLine.GetData<string>(WDB_Privilege.Icon);
        }
    }
    public int TitleID
    {
        get
        {
            return m_RightLine.GetData<int>(WDB_Privilege.TitleID);
        }
    }
    public int BoardID
    {
        get
        {
            return m_RightLine.GetData<int>(WDB_Privilege.BoardID);
        }
    }
    public int SkillID
    {
        get
        {
            //SkillSciptID{Schoolid1,SkillId1;SchoolId2;SkillId2}
            string skillInfo = m_RightLine.GetData<string>(WDB_Privilege.SkillID);
            char[] charSeoarator = new char[] { ';' };
            char[] charSeoarator1 = new char[] { ',' };
            // Splits on ';' into entries and each entry on ',' into occupation and skill id,
            // dropping empty pieces; e.g. "1,100;2,200" with ClientRole.occupation 2 skips "1,100"
            // and returns 200.
            string[] item = skillInfo.Split(charSeoarator, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < item.Length ; i++ )
            {
                string[] itemStone = item[i].Split(charSeoarator1, System.StringSplitOptions.RemoveEmptyEntries);
                if (ClientRole.occupation == System.Convert.ToInt32(itemStone[0]))
                {
                    return System.Convert.ToInt32(itemStone[1]);
                }
            }
            // Reached when no entry's first number equals the occupation, including an empty
            // string.
            return -1;
        }
    }
}
