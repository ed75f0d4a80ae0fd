using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One WKDB table. An .ndb file is laid out as: the WDBHeader; one int type per field; the field
/// names (nNameBufLen bytes, each name ending in a zero byte); nRecords records of nRecordSize bytes
/// with the cells in field order (int, float and string id 4 bytes, long 8 bytes); the text
/// (nTextSize bytes of zero-ended UTF-8 strings). A string cell holds the byte offset of its
/// string in the text. The optional .tbl holds the text apart; when given, the offsets are read in
/// it instead. The first field is the id that GetData looks rows up by.
/// </summary>
public class WDBData
{
    public const int FIELD_INT = 0;
    public const int FIELD_FLOAT = 1;
    public const int FIELD_STRING = 2;
    public const int FIELD_LONG = 3;

    private WDBHeader m_Header;
    private string[] m_FieldNames = new string[0];
    private int[] m_FieldTypes = new int[0];
    private Dictionary<string, int> m_FieldIndex = new Dictionary<string, int>();
    private List<WDBSheetLine> m_Lines = new List<WDBSheetLine>();
    private Dictionary<int, int> m_IdIndex = new Dictionary<int, int>();

    public bool LoadNDB(byte[] ndb, byte[] tbl)
    {
        m_FieldNames = new string[0];
        m_FieldTypes = new int[0];
        m_FieldIndex.Clear();
        m_Lines.Clear();
        m_IdIndex.Clear();

        int headSize = 28;
        if (ndb == null || ndb.Length < headSize)
        {
            Debug.LogError("WDBData: no header");
            return false;
        }

        m_Header.nId = BitConverter.ToUInt32(ndb, 0);
        m_Header.nRecords = BitConverter.ToInt32(ndb, 4);
        m_Header.nFields = BitConverter.ToInt32(ndb, 8);
        m_Header.nRecordSize = BitConverter.ToInt32(ndb, 12);
        m_Header.nTextSize = BitConverter.ToInt32(ndb, 16);
        m_Header.uVersion = BitConverter.ToUInt32(ndb, 20);
        m_Header.nNameBufLen = BitConverter.ToInt32(ndb, 24);

        int pos = headSize;
        int recordsPos = pos + m_Header.nFields * 4 + m_Header.nNameBufLen;
        int textPos = recordsPos + m_Header.nRecords * m_Header.nRecordSize;
        if (m_Header.nId != WDBConst.HeadMark || textPos + m_Header.nTextSize != ndb.Length)
        {
            Debug.LogError("WDBData: not a WKDB table");
            return false;
        }

        m_FieldTypes = new int[m_Header.nFields];
        for (int i = 0; i < m_Header.nFields; i++)
        {
            m_FieldTypes[i] = BitConverter.ToInt32(ndb, pos);
            pos += 4;
        }

        m_FieldNames = new string[m_Header.nFields];
        for (int i = 0; i < m_Header.nFields; i++)
        {
            int end = Array.IndexOf(ndb, (byte)0, pos);
            m_FieldNames[i] = Encoding.UTF8.GetString(ndb, pos, end - pos);
            if (!m_FieldIndex.ContainsKey(m_FieldNames[i]))
            {
                m_FieldIndex.Add(m_FieldNames[i], i);
            }
            pos = end + 1;
        }

        byte[] text = ndb;
        int textStart = textPos;
        if (tbl != null)
        {
            text = tbl;
            textStart = 0;
        }

        pos = recordsPos;
        for (int r = 0; r < m_Header.nRecords; r++)
        {
            WDBSheetLine line = new WDBSheetLine();
            line.m_Line = new object[m_Header.nFields];
            int cell = pos;
            for (int f = 0; f < m_Header.nFields; f++)
            {
                switch (m_FieldTypes[f])
                {
                    case FIELD_FLOAT:
                        line.m_Line[f] = BitConverter.ToSingle(ndb, cell);
                        cell += 4;
                        break;
                    case FIELD_STRING:
                        line.m_Line[f] = ReadString(text, textStart, BitConverter.ToInt32(ndb, cell));
                        cell += 4;
                        break;
                    case FIELD_LONG:
                        line.m_Line[f] = BitConverter.ToInt64(ndb, cell);
                        cell += 8;
                        break;
                    default:
                        line.m_Line[f] = BitConverter.ToInt32(ndb, cell);
                        cell += 4;
                        break;
                }
            }
            pos += m_Header.nRecordSize;

            if (m_Header.nFields > 0 && m_FieldTypes[0] == FIELD_INT && !m_IdIndex.ContainsKey((int)line.m_Line[0]))
            {
                m_IdIndex.Add((int)line.m_Line[0], m_Lines.Count);
            }
            m_Lines.Add(line);
        }
        return true;
    }

    private static string ReadString(byte[] text, int start, int stringId)
    {
        if (stringId == WDBConst.INVAILD_STRINGID)
        {
            return string.Empty;
        }
        int begin = start + stringId;
        int end = Array.IndexOf(text, (byte)0, begin);
        return Encoding.UTF8.GetString(text, begin, end - begin);
    }

    public int GetRecordCount()
    {
        return m_Lines.Count;
    }

    /// <summary>
    /// A name the table lacks gives false and INVAILD_VINDEX_ID, which every getter treats as out
    /// of range.
    /// </summary>
    public bool GetFieldByName(string name, out int field)
    {
        if (m_FieldIndex.TryGetValue(name, out field))
        {
            return true;
        }
        field = WDBConst.INVAILD_VINDEX_ID;
        return false;
    }

    public bool HasIndex(int id)
    {
        return m_IdIndex.ContainsKey(id);
    }

    public WDBSheetLine GetData(int id)
    {
        int number;
        if (m_IdIndex.TryGetValue(id, out number))
        {
            return m_Lines[number];
        }
        return null;
    }

    public object GetData(int id, int field)
    {
        WDBSheetLine line = GetData(id);
        if (line == null)
        {
            return null;
        }
        return line.GetData(field);
    }

    public object GetData(int id, string fieldName)
    {
        int field;
        GetFieldByName(fieldName, out field);
        return GetData(id, field);
    }

    public T GetData<T>(int id, int field)
    {
        WDBSheetLine line = GetData(id);
        if (line == null)
        {
            Debug.LogWarning("WDBData.GetData:" + id + " not found!");
            return createInstance<T>();
        }
        return line.GetData<T>(field);
    }

    public T GetData<T>(int id, string fieldName)
    {
        int field;
        GetFieldByName(fieldName, out field);
        return GetData<T>(id, field);
    }

    public WDBSheetLine GetDataByNumber(int number)
    {
        if (number >= 0 && number < m_Lines.Count)
        {
            return m_Lines[number];
        }
        return null;
    }

    public object GetDataByNumber(int number, int field)
    {
        WDBSheetLine line = GetDataByNumber(number);
        if (line == null)
        {
            return null;
        }
        return line.GetData(field);
    }

    public T GetDataByNumber<T>(int number, int field)
    {
        WDBSheetLine line = GetDataByNumber(number);
        if (line == null)
        {
            Debug.LogWarning("WDBData.GetDataByNumber:" + number + " error!");
            return createInstance<T>();
        }
        return line.GetData<T>(field);
    }

    /// <summary>
    /// The default value of T; string has no parameterless constructor and gets an empty string.
    /// </summary>
    public static T createInstance<T>()
    {
        if (typeof(T) == typeof(string))
            return (T)(object)string.Empty;
        return Activator.CreateInstance<T>();
    }
}
