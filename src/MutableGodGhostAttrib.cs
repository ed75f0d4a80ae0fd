/*
 * Parses a '#'-separated god-ghost record into power, star level, element and rarity values and
 * turns them into display text through the data tables. Keys are matched independently, so an
 * absent key keeps the property's previous value.
 */
using System;

public class MutableGodGhostAttrib
{
    public int GhostPower { get; set; }
    public int StarLevel { get; set; }
    public int Element { get; set; }
    public int Pos { get; set; }
    public float AttrPlus { get; set; }
    public int Erare { get; set; }

    public MutableGodGhostAttrib()
    {

    }

    public void Init(string data)
    {
        ParseString(data);
    }

    /// <summary>
    /// Example: "val=120#lvl=3#e=2#r=1" sets GhostPower 120, StarLevel 3, Element 2 and Erare 1;
    /// Convert.ToInt32 throws on non-numeric values.
    /// </summary>
    private void ParseString(string data)
    {
        if (data.Length > 0)
        {
            char[] splitTag = new char[] { '#' };
            string[] pConfigItems = data.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
            foreach (string pItem in pConfigItems)
            {
                if (pItem.StartsWith("val="))
                {
                    string s = pItem.Substring(4);
                    if (s.Length > 0)
                    {
                        this.GhostPower = System.Convert.ToInt32(s);
                    }
                }

                // These are separate ifs rather than else-ifs, but no key here is a prefix of
                // another, so each section sets at most one property.
                if (pItem.StartsWith("lvl="))
                {
                    string s = pItem.Substring(4);
                    if (s.Length > 0)
                    {
                        this.StarLevel = System.Convert.ToInt32(s);
                    }
                }

                if (pItem.StartsWith("e="))
                {
                    string s = pItem.Substring(2);
                    if (s.Length > 0)
                    {
                        this.Element = System.Convert.ToInt32(s);
                    }
                }

                if (pItem.StartsWith("r="))
                {
                    string s = pItem.Substring(2);
                    if (s.Length > 0)
                    {
                        this.Erare = System.Convert.ToInt32(s);
                    }
                }
            }


            // Pos is reset only when the data is non-empty; an empty string leaves every property
            // untouched.
            this.Pos = 0;
        }
    }

    public string GetElementString()
    {
        // Element serves as the row key into the element table for both the name and colour
        // lookups.
        return CDataMgr.GodSoulElement.GetData<string>(
            this.Element, WDB_GodSoulElement.Name);
    }
    public int GetElementColor()
    {
        return CDataMgr.GodSoulElement.GetData<int>(
            this.Element, WDB_GodSoulElement.ColorSeqID);
    }
    public string GetGhostPowerString()
    {
        // The client text entry is a format string that receives the power as its first argument.
        return string.Format(CDataMgr.GetText(EClientText.E_CT_3134), this.GhostPower);
    }
    public string GetStarLevelString()
    {
        return string.Format(CDataMgr.GetText(EClientText.E_CT_3135), this.StarLevel);
    }
}
