using System.Collections.Generic;
using System.IO;

namespace EvreBex.API
{
    /// <summary>
    /// The app's properties, read in the fake mode from a file of key=value lines.
    /// </summary>
    public static class Properties
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Loads the key=value lines of the file from the current directory; a missing file
        /// leaves no properties.
        /// </summary>
        /// <param name="x_key">Мульти-SDK key</param>
        /// <param name="name">File name</param>
        public static void Init(int x_key, string name)
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(name))
                return;
            foreach (string line in File.ReadAllLines(name))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>
        /// Returns the value of key, or def when there is none.
        /// </summary>
        public static string Get(string key, string def)
        {
            string value;
            if (values.TryGetValue(key, out value))
                return value;
            return def;
        }
    }
}
