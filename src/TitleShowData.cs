/*
 * Gives typed access to one row of the client display sheet and a lookup over all of its rows.
 * TitleShowData turns stored strings into colours, picture names and sizes. It reads fixed column
 * lists, so each array has one entry per column. TitleShowManager copies every row into a list
 * when it is built and finds rows by title id with a linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleShowData
{
    WDBSheetLine m_RightLine;

    public TitleShowData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine
    {
        get { return m_RightLine; }
    }

    public int GetTitleID()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.Id);
    }

    public string GetTitleName()
    {
        return m_RightLine.GetData<string>(WDB_Title_Client.TitleName);
    }

    public int GetHalfHeight()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.TitleHalfHeight);
    }

    public int GetHalfUpHeight()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.TitleHalfHeight1);
    }

    public int GetPro()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.Pro);
    }

    public int GetOffset()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.Offset);
    }

    public string GetParticleName()
    {
        return m_RightLine.GetData<string>(WDB_Title_Client.ParticleName);
    }

    /// <summary>
    /// Colours are parsed by ColorOperation.GetColorFromStr with alpha 1.
    /// </summary>
    public Color GetParticleColor()
    {
        string colorStr = m_RightLine.GetData<string>(WDB_Title_Client.Particle_Color);
        return ColorOperation.GetColorFromStr(colorStr, 1f);
    }

    public int GetParticleOffeset()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.ParticleOffset);
    }

    /// <summary>
    /// Gives one colour per name-colour column, in column order.
    /// </summary>
    public Color[] GetTitleName_Color()
    {
        Color[] colors = new Color[WDB_Title_Client.TitleName_Color.Length];
        for (int i = 0; i < WDB_Title_Client.TitleName_Color.Length; i++)
        {
            string colorStr = m_RightLine.GetData<string>(WDB_Title_Client.TitleName_Color[i]);
            colors[i] = ColorOperation.GetColorFromStr(colorStr, 1f);
        }
        return colors;
    }

    public Color GetTitleName_Outline()
    {
        string colorStr = m_RightLine.GetData<string>(WDB_Title_Client.TitleName_Outline);
        return ColorOperation.GetColorFromStr(colorStr, 1f);
    }

    /// <summary>
    /// Returns the raw names, one per picture column, with no parsing.
    /// </summary>
    public string[] GetPicture()
    {
        string[] pictures = new string[WDB_Title_Client.Picture.Length];
        for (int i = 0; i < WDB_Title_Client.Picture.Length; i++)
        {
            pictures[i] = m_RightLine.GetData<string>(WDB_Title_Client.Picture[i]);
        }
        return pictures;
    }

    public int GetPictureOffset()
    {
        return m_RightLine.GetData<int>(WDB_Title_Client.Picture_Offset);
    }

    /// <summary>
    /// Each size is read as width,height. Example: "120,40" gives (120, 40, 1), and a third part is
    /// ignored. Fewer than two parts give Vector3.zero, and non-numeric parts make int.Parse throw.
    /// </summary>
    public Vector3[] GetPicture_Size()
    {
        Vector3[] sizes = new Vector3[WDB_Title_Client.Picture_Size.Length];
        for (int i = 0; i < WDB_Title_Client.Picture_Size.Length; i++)
        {
            string size = m_RightLine.GetData<string>(WDB_Title_Client.Picture_Size[i]);
            string[] strs = size.Split(',');
            if (strs.Length >= 2)
            {
                sizes[i] = new Vector3(int.Parse(strs[0]), int.Parse(strs[1]), 1);
            }
            else
            {
                sizes[i] = Vector3.zero;
            }           
        }
        return sizes;
    }

    public Color[] GetPicture_Color()
    {
        Color[] colors = new Color[WDB_Title_Client.Picture_Color.Length];
        for (int i = 0; i < WDB_Title_Client.Picture_Color.Length; i++)
        {
            string colorStr = m_RightLine.GetData<string>(WDB_Title_Client.Picture_Color[i]);
            colors[i] = ColorOperation.GetColorFromStr(colorStr, 1f);
        }
        return colors;
    }
}

public class TitleShowManager
{
    private List<TitleShowData> m_TitleShowList = new List<TitleShowData>();

    public TitleShowManager()
    {
        InitTitleData();
    }

    /// <summary>
    /// Loads rows in sheet order, clearing the list first so it holds exactly the sheet's rows.
    /// </summary>
    private void InitTitleData()
    {
        m_TitleShowList.Clear();
        WDBData rormSheet = CDataMgr.TitleClient;
        int recordCount = rormSheet.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            TitleShowData data = new TitleShowData(rormSheet.GetDataByNumber(i));
            m_TitleShowList.Add(data);
        }
    }

    /// <summary>
    /// The loop never exits early, so when ids repeat the last matching row wins; an id with no row
    /// gives null.
    /// </summary>
    public TitleShowData GetTitleShowDataById(int id)
    {
        TitleShowData titleData = null;
        for (int i = 0; i < m_TitleShowList.Count; i++)
        {
            if (id == m_TitleShowList[i].GetTitleID())
            {
                titleData = m_TitleShowList[i];
            }
        }
        return titleData;
    }
}
