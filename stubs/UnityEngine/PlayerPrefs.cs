// Stand-in for UnityEngine.PlayerPrefs: small saved settings, kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Saved integer settings. They live in <c>PlayerPrefs.txt</c> (one <c>key&lt;TAB&gt;value</c> a line) under
    /// <see cref="Application.persistentDataPath"/>, read on first use and written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, int> _values;

        /// <summary>
        /// The value of the key, 0 if it has none.
        /// </summary>
        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        /// <summary>
        /// The value of the key, or the default if it has none.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Sets the key's value and saves.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        /// <summary>
        /// True if the key has a value.
        /// </summary>
        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Forgets what was read, so the next use reads the file again.
        /// </summary>
        internal static void Forget()
        {
            _values = null;
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, int>();
                    string file = FilePath;
                    if (file != null && File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int tab = line.LastIndexOf('\t');
                            int value;
                            if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer,
                                CultureInfo.InvariantCulture, out value))
                            {
                                _values[line.Substring(0, tab)] = value;
                            }
                        }
                    }
                }
                return _values;
            }
        }

        private static string FilePath
        {
            get
            {
                string folder = Application.persistentDataPath;
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, FileName);
            }
        }

        private static void Save()
        {
            string file = FilePath;
            if (file == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, int> pair in _values)
            {
                text.Append(pair.Key).Append('\t').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text.ToString());
        }
    }
}
