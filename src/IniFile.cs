using System.IO;

namespace renvofen.micaps3
{
    /// <summary>
    /// Reads "key=value" lines under "[section]" headings of an ini file.
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Returns the value of key in section, or defaultValue when either is absent.
        /// </summary>
        public string ReadString(string section, string key, string defaultValue)
        {
            string current = null;
            foreach (string raw in File.ReadAllLines(path, System.Text.Encoding.Default))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (current == section && eq > 0 && line.Substring(0, eq).Trim() == key)
                    return line.Substring(eq + 1).Trim();
            }
            return defaultValue;
        }
    }
}
