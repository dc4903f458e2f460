using System;
using System.Collections.Generic;
using System.IO;

namespace DaldaVio
{
    /// <summary>
    /// An ini file as sections of key/value pairs: ini[section][key]. Names ignore case.
    /// </summary>
    public class IniFile : Dictionary<string, Dictionary<string, string>>
    {
        public IniFile() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Reads the file; with append false the sections read before are dropped first.
        /// A missing file throws.
        /// </summary>
        public void Load(string path, bool append)
        {
            if (!append)
                Clear();

            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!TryGetValue(name, out section))
                        this[name] = section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (section != null && line.IndexOf('=') > 0)
                {
                    int eq = line.IndexOf('=');
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }
    }
}
