// Stand-in for I2 Localization's I2.Loc.ScriptLocalization: terms read from Resources/I2Languages.csv.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// The text table. <c>Resources/I2Languages.csv</c> under <see cref="Application.dataPath"/> has a header row
    /// (<c>key,English</c>, then any further languages) and one row per term; fields may be quoted with "..." and
    /// a quote inside is written "". The text is the current language's (LocalizationManager), by default the first (English). An unknown term gives "".
    /// </summary>
    public static class ScriptLocalization
    {
        private static string _loadedPath;
        private static Dictionary<string, string> _terms = new Dictionary<string, string>();

        /// <summary>
        /// The text of the term, or "" if the table has no such term.
        /// </summary>
        public static string Get(string term)
        {
            string path = Path.Combine(Application.dataPath, "Resources", "I2Languages.csv");
            if (path + "|" + LocalizationManager.CurrentLanguage != _loadedPath)
            {
                _terms = Load(path);
                _loadedPath = path + "|" + LocalizationManager.CurrentLanguage;
            }

            string text;
            return term != null && _terms.TryGetValue(term, out text) ? text : string.Empty;
        }

        /// <summary>
        /// Reads the terms and their current-language texts (by default the first language's); empty if the file is missing.
        /// </summary>
        private static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> terms = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return terms;
            }

            List<List<string>> rows = ReadRows(File.ReadAllText(path));
            int column = rows.Count > 0 ? System.Math.Max(1, rows[0].IndexOf(LocalizationManager.CurrentLanguage)) : 1;
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > column && rows[i][0].Length > 0)
                {
                    terms[rows[i][0]] = rows[i][column];
                }
            }
            return terms;
        }

        /// <summary>
        /// Splits CSV text into rows of fields.
        /// </summary>
        internal static List<List<string>> ReadRows(string csv)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;

            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }

            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
