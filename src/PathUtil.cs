using System.Text;

/// <summary>
/// Path helpers for the bundle cache.
/// </summary>
public static class PathUtil
{
    /// <summary>
    /// Turns every '\' into '/' and runs of '/' into one, keeping the case, e.g. "a\\b//c" gives
    /// "a/b/c".
    /// </summary>
    public static string UnifyPathNoLower(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }
        StringBuilder sb = new StringBuilder(path.Length);
        foreach (char c in path)
        {
            char ch = c == '\\' ? '/' : c;
            if (ch == '/' && sb.Length > 0 && sb[sb.Length - 1] == '/')
            {
                continue;
            }
            sb.Append(ch);
        }
        return sb.ToString();
    }
}
