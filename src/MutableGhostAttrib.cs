/*
 * Holds mutable progress values (level, experience, quality value, equip, failed rate and break
 * level) filled from '#'-separated key=value text. Init only parses and never resets, so a field
 * missing from the text keeps its constructor default or its earlier value.
 */
using System;

public class MutableGhostAttrib
{
    /// <summary>
    /// Level starts at 1 and QualityValue at 10; the other fields start at 0.
    /// </summary>
    public MutableGhostAttrib()
    {   m_nLevel = 1;
        m_nExp = 0;
        m_nQualityValue = 10;
    }

    public int Level
    {
        get { return m_nLevel; }
        set { m_nLevel = value; }
    }

    public long Exp
    {
        get { return m_nExp; }
        set { m_nExp = value; }
    }

    public int QualityValue
    {
        get { return m_nQualityValue; }
        set { m_nQualityValue = value; }
    }
    

    public int Equip
    {
        get { return m_nEquip; }
        set { m_nEquip = value; }
    }

    public int FailedRate
    {
        get { return m_nFailedRate; }
        set { m_nFailedRate = value; }
    }

    public int BreakLevel
    {
        get { return m_nBreakLevel; }
        set { m_nBreakLevel = value; }
    }

    public void Init(string data)
    {
        ParseString(data);
    }

    private void ParseString(string data)
    {
        // Null data throws on the Length check, and empty data leaves every field unchanged.
        if (data.Length > 0)
        {
            char[] sep = { '#' };
            // Empty tokens from doubled or trailing '#' are dropped, so "lvl=5##q=30#" yields two
            // tokens that set Level to 5 and QualityValue to 30.
            string[] strLine = data.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            foreach (string current in strLine)
            {
                // Each token is tested against every key. Unknown keys are ignored, a key with
                // nothing after '=' keeps the old value, and a repeated key ends with its last
                // value.
                if (current.StartsWith("exp="))
                {
                    string strTmp = current.Substring(4);
                    if (strTmp.Length > 0)
                    {
                        // Exp is a long, and the text is parsed as Int64. A value above
                        // long.MaxValue throws OverflowException, and non-numeric text throws
                        // FormatException. Either one aborts the rest of the parse.
                        m_nExp = Convert.ToInt64(strTmp);
                    }
                }

                if (current.StartsWith("lvl="))
                {
                    string strTmp = current.Substring(4);
                    if (strTmp.Length > 0)
                    {
                        // Non-numeric text or a value outside the int range throws here too and
                        // stops the parse.
                        m_nLevel = Convert.ToInt32(strTmp);
                    }
                }

                if (current.StartsWith("q="))
                {
                    string strTmp = current.Substring(2);
                    if (strTmp.Length > 0)
                    {
                        m_nQualityValue = Convert.ToInt32(strTmp);
                    }
                }

                if (current.StartsWith("p="))
                {
                    string strTmp = current.Substring(2);
                    if (strTmp.Length > 0)
                    {
                        m_nFailedRate = Convert.ToInt32(strTmp);
                    }
                }

                if (current.StartsWith("e="))
                {
                    string strTmp = current.Substring(2);
                    if (strTmp.Length > 0)
                    {
                        m_nEquip = Convert.ToInt32(strTmp);
                    }
                }

                if (current.StartsWith("b="))
                {
                    string strTmp = current.Substring(2);
                    if (strTmp.Length > 0)
                    {
                        m_nBreakLevel = Convert.ToInt32(strTmp);
                    }
                }
            }
        }
    }
    
    private int m_nLevel;
    private Int64 m_nExp;
    private int m_nQualityValue;
    private int m_nEquip;
    private int m_nFailedRate;
    private int m_nBreakLevel;
}
