/*
 * Builds NGUI colour tags and Unity Color values. Each Make…Color method wraps its content in
 * "[rrggbb]…[-]" through MakeColorStr, using one of the hex constants below. GetColorFromStr
 * parses hex text into a Color and ConvertFromDecimalString parses decimal text; both give white
 * on bad input. The quality methods index the colour tables of CItemProto and give white when the
 * index is out of range, and the quality name is read from the Texts table at an offset id.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours of the UI: NGUI colour tags ("[rrggbb]text[-]") and label colours, by name and by
/// quality (the quality colours of CItemProto).
/// </summary>
public static class ColorOperation
{
    /// <summary>
    /// These are six-digit hex strings without '#' or brackets, because MakeColorStr puts them
    /// straight between the tag brackets.
    /// </summary>
    private const string Green = "6fff21";
    private const string Red = "ff0000";
    private const string Gold = "ffd700";
    private const string Yellow = "ffff00";
    private const string White = "ffffff";
    private const string DarkPurple = "9932cc";
    private const string Purple = "a335ee";
    private const string Orange = "ff9b00";
    private const string Blue = "0070dd";
    private const string Gray = "a9a9a9";
    private const string Pink = "ff00d8";
    private const string RoleNameYellow = "e3bf8f";

    // Text ids of the quality names follow this one, one per quality.
    private const int QualityNameText = 10300;

    /// <summary>
    /// These are built once when the type initialises. They read only the consts, which are
    /// compile-time values, so the order of the fields does not matter.
    /// </summary>
    public static readonly Color GreenColor = GetColorFromStr(Green);
    public static readonly Color TopColor = GetColorFromStr("fff8e7");
    public static readonly Color BottomColor = GetColorFromStr(RoleNameYellow);

    public static string MakeColorStr(string color, object content)
    {
        // Content goes through string.Format, so null content gives an empty tag body and other
        // objects use ToString; for example ("ff0000", 5) gives "[ff0000]5[-]".
        return string.Format("[{0}]{1}[-]", color, content);
    }

    public static string MakeGreenColor(object content) { return MakeColorStr(Green, content); }
    public static string MakeRedColor(object content) { return MakeColorStr(Red, content); }
    public static string MakeGoldColor(object content) { return MakeColorStr(Gold, content); }
    public static string MakeYellowColor(object content) { return MakeColorStr(Yellow, content); }
    public static string MakeWhiteColor(object content) { return MakeColorStr(White, content); }
    public static string MakeDarkPurpleColor(object content) { return MakeColorStr(DarkPurple, content); }
    public static string MakePurpleColor(object content) { return MakeColorStr(Purple, content); }
    public static string MakeOrangeColor(object content) { return MakeColorStr(Orange, content); }
    public static string MakeBlueColor(object content) { return MakeColorStr(Blue, content); }
    public static string MakeGrayColor(object content) { return MakeColorStr(Gray, content); }
    public static string MakePinkColor(object content) { return MakeColorStr(Pink, content); }
    public static string MakeRoleNameYellowColor(object content) { return MakeColorStr(RoleNameYellow, content); }

    /// <summary>
    /// Six hex digits ("rrggbb", a leading '#' or '[' and trailing ']' allowed); anything else
    /// gives white.
    /// </summary>
    public static Color GetColorFromStr(string color, float alpha = 1f)
    {
        int rgb;
        // Trim drops whitespace, then every leading '#' or '[' and every trailing ']' is removed,
        // so "[80ff00]" and "#80ff00" both become "80ff00". Null becomes empty and fails the
        // length test.
        string hex = color == null ? string.Empty : color.Trim().TrimStart('#', '[').TrimEnd(']');
        // The length test keeps the value within 0xffffff. HexNumber allows no sign and no 0x
        // prefix, so text with either falls to white.
        if (hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
        {
            return new Color(1f, 1f, 1f, alpha);
        }
        // Each byte is shifted down and scaled to 0..1: "80ff00" gives 0x80/255 ≈ 0.502 red, 1
        // green and 0 blue.
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, alpha);
    }

    /// <summary>
    /// Channels 0 to 255 in decimal, "r,g,b" or "r,g,b,a"; anything else gives white.
    /// </summary>
    public static Color ConvertFromDecimalString(string rgba)
    {
        Color color = new Color(1f, 1f, 1f, 1f);
        if (string.IsNullOrEmpty(rgba))
        {
            return color;
        }
        string[] parts = rgba.Split(',');
        if (parts.Length < 3)
        {
            return color;
        }
        // The defaults of 255 make a missing fourth part mean full alpha, and parts past the
        // fourth are ignored.
        float[] values = { 255f, 255f, 255f, 255f };
        for (int i = 0; i < parts.Length && i < 4; i++)
        {
            float value;
            // One part that does not parse makes the whole result white, not only that channel;
            // for example "255,128,0" gives (1, 0.502, 0, 1).
            if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return color;
            }
            values[i] = value;
        }
        return new Color(values[0] / 255f, values[1] / 255f, values[2] / 255f, values[3] / 255f);
    }

    public static string GetNameColorStrByQuality(int quality)
    {
        string[] colors = CItemProto.QuanlityColorString;
        // An index out of range, negative ones included, gives the White hex string.
        return quality >= 0 && quality < colors.Length ? colors[quality] : White;
    }

    public static Color GetNameColorByQuality(int quality)
    {
        Color[] colors = CItemProto.QualityColor;
        return quality >= 0 && quality < colors.Length ? colors[quality] : Color.white;
    }

    /// <summary>
    /// Returns exactly the colour that GetNameColorByQuality gives.
    /// </summary>
    public static Color GetColorByQuality(int quality)
    {
        return GetNameColorByQuality(quality);
    }

    /// <summary>
    /// This is also the name colour of the quality, with the same white fallback.
    /// </summary>
    public static Color GetRandomEffectColorByQuality(int quality)
    {
        return GetNameColorByQuality(quality);
    }

    public static string GetColorStringByQuality(string content, int quality)
    {
        return MakeColorStr(GetNameColorStrByQuality(quality), content);
    }

    /// <summary>
    /// The name of the quality from the Texts table.
    /// </summary>
    public static string GetColorNameByQuality(int quality)
    {
        // The id is the offset plus the quality, so quality 2 reads text 10302.
        return CDataMgr.GetText(QualityNameText + quality);
    }
}
