using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests as lower-case hex: of a password line (its UTF-8 text) and of file contents.
/// </summary>
public static class HashSecurity
{
    public static string Encrypt(string text)
    {
        return GetHashString(Encoding.UTF8.GetBytes(text));
    }

    public static string GetHashString(byte[] bytes)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(bytes);
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
