/*
 * Looks up the pay table's seven column handles from CDataMgr.Pay once, at first use of PayField,
 * leaving them 0 if the table isn't loaded yet.
 */
using System;
public class PayField
{
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int Price;
    public static readonly int Number;
    public static readonly int IsDouble;
    public static readonly int IsDoubleNum;
    public static readonly int Icon;
    static PayField()
    {
        WDBData data = CDataMgr.Pay;
        if (data != null)
        {
            // ID is filled from the column spelled "Id"; the other six strings match their field
            // names.
            data.GetFieldByName("Id", out ID);
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("Price", out Price);
            data.GetFieldByName("Number", out Number);
            data.GetFieldByName("IsDouble", out IsDouble);
            data.GetFieldByName("IsDoubleNum", out IsDoubleNum);
            data.GetFieldByName("Icon", out Icon);
        }
    }
}
