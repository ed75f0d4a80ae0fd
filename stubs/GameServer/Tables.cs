// A plain stand-in for the game's servers: the shipped tables its areas read.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// The shipped tables (assets/data/Data/NAME.txt: names line, types line, one line a
    /// record, the first field the id), read once.
    /// </summary>
    public class Tables
    {
        private static Dictionary<string, Tables> s_Loaded = new Dictionary<string, Tables>();
        private static string s_Root;

        private Dictionary<string, int> m_Fields = new Dictionary<string, int>();
        private Dictionary<int, string[]> m_Rows = new Dictionary<int, string[]>();
        public List<int> Ids = new List<int>();

        public static Tables Item { get { return Get("item"); } }
        public static Tables Equip { get { return Get("Equip_abi"); } }
        public static Tables ItemFunction { get { return Get("ItemFunction"); } }
        public static Tables GameConfig { get { return Get("GameConfig"); } }

        public static Tables Get(string name)
        {
            lock (s_Loaded)
            {
                Tables table;
                if (!s_Loaded.TryGetValue(name, out table))
                {
                    table = new Tables();
                    string path = Path.Combine(Root(), name + ".txt");
                    if (File.Exists(path))
                    {
                        table.Read(File.ReadAllLines(path));
                    }
                    s_Loaded[name] = table;
                }
                return table;
            }
        }

        /// <summary>
        /// assets/data/Data in the working folder, beside the program, or a folder above
        /// either.
        /// </summary>
        private static string Root()
        {
            if (s_Root == null)
            {
                foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (string dir = start; dir != null && s_Root == null; dir = Path.GetDirectoryName(dir))
                    {
                        if (Directory.Exists(Path.Combine(dir, "assets", "data", "Data")))
                        {
                            s_Root = Path.Combine(dir, "assets", "data", "Data");
                        }
                    }
                }
            }
            return s_Root ?? string.Empty;
        }

        private void Read(string[] lines)
        {
            string[] names = lines[0].TrimEnd('\r').Split('\t');
            for (int i = 0; i < names.Length; i++)
            {
                m_Fields[names[i]] = i;
            }
            for (int n = 2; n < lines.Length; n++)
            {
                string[] row = lines[n].TrimEnd('\r').Split('\t');
                int id;
                if (row.Length > 0 && int.TryParse(row[0], out id))
                {
                    m_Rows[id] = row;
                    Ids.Add(id);
                }
            }
        }

        public IEnumerable<string> Fields
        {
            get { return m_Fields.Keys; }
        }

        public bool Has(int id)
        {
            return m_Rows.ContainsKey(id);
        }

        public string Str(int id, string field)
        {
            string[] row;
            int column;
            if (m_Rows.TryGetValue(id, out row) && m_Fields.TryGetValue(field, out column) && column < row.Length)
            {
                return row[column];
            }
            return string.Empty;
        }

        public int Int(int id, string field)
        {
            int value;
            int.TryParse(Str(id, field), out value);
            return value;
        }

        /// <summary>
        /// The field of the first record whose key field holds the text.
        /// </summary>
        public int IntBy(string keyField, string key, string field)
        {
            foreach (int id in Ids)
            {
                if (Str(id, keyField) == key)
                {
                    return Int(id, field);
                }
            }
            return 0;
        }

        /// <summary>
        /// The id of the first record whose field holds the value, or -1.
        /// </summary>
        public int Find(string field, int value)
        {
            foreach (int id in Ids)
            {
                if (Int(id, field) == value)
                {
                    return id;
                }
            }
            return -1;
        }
    }
}
