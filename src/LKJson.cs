/*
 * Parses JSON text by recursive descent over one string and a shared cursor. DeSerializer resets
 * the text and position, skips a byte-order mark and asks ReadValue for the root. ReadValue looks
 * at the first character and hands off to ReadObject, ReadArray, ReadString or a bare-word scan.
 * Each reader moves m_Pos past what it consumed and returns null on any error, and that null
 * travels back up so the whole call returns null. Text after the root, other than whitespace, also
 * fails the parse.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Reads JSON text into LKJsonObj nodes. Numbers, true and false are kept as their text.
/// </summary>
public class LKJson
{
    /// <summary>
    /// This is the parse state shared by all the Read methods. Each DeSerializer call sets it
    /// fresh, so one instance parses one text at a time.
    /// </summary>
    private string m_Text;
    private int m_Pos;

    /// <summary>
    /// The root node of the text, or null when the text is empty or not well-formed JSON.
    /// </summary>
    public LKJsonObj DeSerializer(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        m_Text = text;
        m_Pos = 0;
        // A leading U+FEFF byte-order mark is skipped rather than treated as content.
        if (m_Text[0] == '\uFEFF')
        {
            m_Pos = 1;
        }
        LKJsonObj root = ReadValue();
        SkipSpace();
        // This rejects trailing text: "[1] x" reads the array, stops at 'x' and fails here.
        if (root == null || m_Pos != m_Text.Length)
        {
            return null;
        }
        return root;
    }

    private void SkipSpace()
    {
        while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos]))
        {
            m_Pos++;
        }
    }

    private LKJsonObj ReadValue()
    {
        SkipSpace();
        if (m_Pos >= m_Text.Length)
        {
            return null;
        }
        char c = m_Text[m_Pos];
        if (c == '{')
        {
            return ReadObject();
        }
        if (c == '[')
        {
            return ReadArray();
        }
        if (c == '"')
        {
            string text = ReadString();
            return text == null ? null : new LKJsonObj(text, true);
        }
        int start = m_Pos;
        // Bare tokens are scanned over digits, sign, point, exponent and lower-case letters, so
        // upper-case letters or other symbols end the token. An empty token, such as the one after
        // a trailing comma in an array, fails.
        while (m_Pos < m_Text.Length && "-+.eE0123456789abcdefghijklmnopqrstuvwxyz".IndexOf(m_Text[m_Pos]) >= 0)
        {
            m_Pos++;
        }
        string word = m_Text.Substring(start, m_Pos - start);
        if (word == "null")
        {
            return new LKJsonObj(null, false);
        }
        double number;
        // Numbers are checked with double.TryParse but kept as their source text, so "1e3" stays
        // "1e3", and words such as "0x1f" fail.
        if (word == "true" || word == "false" || double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return new LKJsonObj(word, false);
        }
        return null;
    }

    private LKJsonObj ReadObject()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        m_Pos++;
        SkipSpace();
        // The empty object is handled before the loop, because the loop demands a quoted key; so
        // "{,}" and a trailing comma before '}' both fail.
        if (m_Pos < m_Text.Length && m_Text[m_Pos] == '}')
        {
            m_Pos++;
            return new LKJsonObj(dict, false);
        }
        while (true)
        {
            SkipSpace();
            if (m_Pos >= m_Text.Length || m_Text[m_Pos] != '"')
            {
                return null;
            }
            string key = ReadString();
            SkipSpace();
            if (key == null || m_Pos >= m_Text.Length || m_Text[m_Pos] != ':')
            {
                return null;
            }
            m_Pos++;
            LKJsonObj value = ReadValue();
            if (value == null)
            {
                return null;
            }
            // A repeated key keeps the last value: {"a":1,"a":2} holds "2" under "a".
            dict[key] = value;
            SkipSpace();
            if (m_Pos >= m_Text.Length)
            {
                return null;
            }
            if (m_Text[m_Pos] == ',')
            {
                m_Pos++;
                continue;
            }
            if (m_Text[m_Pos] == '}')
            {
                m_Pos++;
                return new LKJsonObj(dict, false);
            }
            return null;
        }
    }

    private LKJsonObj ReadArray()
    {
        List<LKJsonObj> list = new List<LKJsonObj>();
        m_Pos++;
        SkipSpace();
        if (m_Pos < m_Text.Length && m_Text[m_Pos] == ']')
        {
            m_Pos++;
            return new LKJsonObj(list, false);
        }
        while (true)
        {
            // ReadValue skips leading whitespace itself, so no SkipSpace call is needed before it.
            LKJsonObj value = ReadValue();
            if (value == null)
            {
                return null;
            }
            list.Add(value);
            SkipSpace();
            if (m_Pos >= m_Text.Length)
            {
                return null;
            }
            if (m_Text[m_Pos] == ',')
            {
                m_Pos++;
                continue;
            }
            if (m_Text[m_Pos] == ']')
            {
                m_Pos++;
                return new LKJsonObj(list, false);
            }
            return null;
        }
    }

    private string ReadString()
    {
        StringBuilder sb = new StringBuilder();
        // Steps over the opening quote, which the caller has already checked.
        m_Pos++;
        while (m_Pos < m_Text.Length)
        {
            char c = m_Text[m_Pos++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (m_Pos >= m_Text.Length)
            {
                return null;
            }
            char e = m_Text[m_Pos++];
            switch (e)
            {
                case '"': sb.Append('"'); break;
                case '\\': sb.Append('\\'); break;
                case '/': sb.Append('/'); break;
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    int code;
                    if (m_Pos + 4 > m_Text.Length || !int.TryParse(m_Text.Substring(m_Pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    {
                        return null;
                    }
                    sb.Append((char)code);
                    m_Pos += 4;
                    break;
                // Any other escape letter fails the string.
                default:
                    return null;
            }
        }
        // Reaching the end of the text without a closing quote fails the string.
        return null;
    }
}
