// Stands in for the game's servers: reads the game's Data tables (Resources/Data/*.xml rows) that the server shares with the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<string, List<Dictionary<string, string>>> cache = new Dictionary<string, List<Dictionary<string, string>>>();

        /// <summary>The rows of Data/name, each as field → value (empty when there is no such table).</summary>
        public static List<Dictionary<string, string>> Rows(string name)
        {
            List<Dictionary<string, string>> rows;
            if (cache.TryGetValue(name, out rows)) return rows;
            rows = new List<Dictionary<string, string>>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", name + ".xml");
            if (File.Exists(path))
            {
                XmlDocument x = new XmlDocument();
                x.Load(path);
                foreach (XmlNode n in x.DocumentElement.ChildNodes)
                {
                    if (n.Attributes == null) continue;
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    foreach (XmlAttribute a in n.Attributes) row[a.Name] = a.Value;
                    foreach (XmlNode c in n.ChildNodes) if (c is XmlElement) row[c.Name] = c.InnerText;
                    rows.Add(row);
                }
            }
            cache[name] = rows;
            return rows;
        }

        public static int Int(Dictionary<string, string> row, string field)
        {
            string v;
            int i;
            return row != null && row.TryGetValue(field, out v) && int.TryParse(v, out i) ? i : 0;
        }

        /// <summary>The first row of Data/name whose fields have the given values, or null.</summary>
        public static Dictionary<string, string> Find(string name, params string[] fieldValues)
        {
            foreach (Dictionary<string, string> row in Rows(name))
            {
                bool ok = true;
                for (int i = 0; i + 1 < fieldValues.Length && ok; i += 2)
                {
                    string v;
                    ok = row.TryGetValue(fieldValues[i], out v) && v == fieldValues[i + 1];
                }
                if (ok) return row;
            }
            return null;
        }
    }
}
