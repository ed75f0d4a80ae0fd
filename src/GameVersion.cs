using System;

/// <summary>
/// A version "Major.Minor.Sub", as in ClientVersion.txt, gameDefine's version and the server list.
/// Major and Minor name the installed program; Sub counts the resource updates made on top of it.
/// </summary>
public class GameVersion
{
    public int Major = 0;
    public int Minor = 0;
    public int Sub = 0;

    /// <summary>
    /// Reads "a.b.c"; spaces and line ends around it are ignored, a missing or unreadable part
    /// counts as 0, so "1.2" gives 1.2.0.
    /// </summary>
    public static GameVersion AnalyseVersion(string version)
    {
        GameVersion result = new GameVersion();
        if (string.IsNullOrEmpty(version))
        {
            return result;
        }
        string[] parts = version.Trim().Split('.');
        int value;
        if (parts.Length > 0 && int.TryParse(parts[0].Trim(), out value))
        {
            result.Major = value;
        }
        if (parts.Length > 1 && int.TryParse(parts[1].Trim(), out value))
        {
            result.Minor = value;
        }
        if (parts.Length > 2 && int.TryParse(parts[2].Trim(), out value))
        {
            result.Sub = value;
        }
        return result;
    }

    /// <summary>
    /// True when this names a newer program than other (Major, then Minor), whatever the Sub.
    /// </summary>
    public bool IsClientVersionLarger(GameVersion other)
    {
        if (Major != other.Major)
        {
            return Major > other.Major;
        }
        return Minor > other.Minor;
    }

    private int CompareTo(GameVersion other)
    {
        if (Major != other.Major)
        {
            return Major.CompareTo(other.Major);
        }
        if (Minor != other.Minor)
        {
            return Minor.CompareTo(other.Minor);
        }
        return Sub.CompareTo(other.Sub);
    }

    public static bool operator >(GameVersion a, GameVersion b)
    {
        return a.CompareTo(b) > 0;
    }

    public static bool operator <(GameVersion a, GameVersion b)
    {
        return a.CompareTo(b) < 0;
    }

    public static bool operator ==(GameVersion a, GameVersion b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
        {
            return false;
        }
        return a.CompareTo(b) == 0;
    }

    public static bool operator !=(GameVersion a, GameVersion b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return this == (obj as GameVersion);
    }

    public override int GetHashCode()
    {
        return (Major * 1000 + Minor) * 1000 + Sub;
    }

    public override string ToString()
    {
        return Major + "." + Minor + "." + Sub;
    }
}
