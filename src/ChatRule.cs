using UnityEngine;

/// <summary>
/// How chat lines look: the base colours that text colour numbers index, and the channel tag in
/// front of a line.
/// </summary>
public class ChatRule
{
    public static readonly Color[] BaseColor = new Color[]
    {
        Color.white,
        ColorOperation.GetColorFromStr("ffe200"),
        Color.red,
        ColorOperation.GreenColor,
        ColorOperation.GetColorFromStr("0070dd"),
        ColorOperation.GetColorFromStr("a335ee"),
        ColorOperation.GetColorFromStr("ff9b00"),
    };

    /// <summary>
    /// "[channel name]" in front of the line; the names are the texts from STR_CHAT_CHANNEL on, one
    /// per channel number. A channel with no name keeps the line as it is.
    /// </summary>
    public string SetPrefix(int channel, string str)
    {
        string name = CDataMgr.GetText((int)EClientText.STR_CHAT_CHANNEL + channel);
        return string.IsNullOrEmpty(name) ? str : string.Format("[{0}]{1}", name, str);
    }

    /// <summary>
    /// The line in the base colour of that number; a number out of range keeps the line plain.
    /// </summary>
    public string MakeBaseColor(string str, int color)
    {
        if (color < 0 || color >= BaseColor.Length)
        {
            return str;
        }
        return ColorOperation.MakeColorStr(Helper.ConvertColorToString(BaseColor[color]), str);
    }
}
