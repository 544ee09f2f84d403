// Stand-in for I2 Localization's I2.Loc.LocalizationManager: the languages of Resources/I2Languages.csv and the one in use.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// The languages of the text table (the header's columns after <c>key</c>) and the current one, whose
    /// column <see cref="ScriptLocalization.Get"/> reads. Null or an unknown language means the first.
    /// </summary>
    public static class LocalizationManager
    {
        /// <summary>
        /// The language in use.
        /// </summary>
        public static string CurrentLanguage { get; set; }

        /// <summary>
        /// The languages of the table; empty if the file is missing.
        /// </summary>
        public static List<string> GetAllLanguages()
        {
            string path = Path.Combine(Application.dataPath, "Resources", "I2Languages.csv");
            if (!File.Exists(path))
            {
                return new List<string>();
            }

            List<List<string>> rows = ScriptLocalization.ReadRows(File.ReadAllText(path));
            return rows.Count > 0 ? rows[0].GetRange(1, rows[0].Count - 1) : new List<string>();
        }
    }
}
