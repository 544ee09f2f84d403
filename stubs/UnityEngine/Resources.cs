// Stand-in for UnityEngine.Resources: loads assets from the game's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads <c>Application.dataPath/Resources/&lt;path&gt;</c> (names matched ignoring case, as the engine does):
    /// <c>.prefab</c> → a template GameObject (or its component T), <c>.png</c> → a blank Sprite/Texture2D named
    /// after the file, <c>.json</c>/<c>.txt</c>/<c>.csv</c> → a TextAsset. Null when missing. A loaded asset is
    /// the same object on every load.
    /// </summary>
    public static class Resources
    {
        #region Variables

        private static readonly string[] _textEndings = { ".json", ".txt", ".csv" };

        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Public Methods

        /// <summary>
        /// The asset at the path (a prefab, else an image as Texture2D, else a text), or null.
        /// </summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// The asset of type T at the path, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The asset of the type at the path, or null.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject))
            {
                return LoadPrefab(path);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject template = LoadPrefab(path);
                return template is null ? null : template.GetComponent(type);
            }
            if (type == typeof(Sprite) || type == typeof(Texture2D))
            {
                return LoadImage(path, type);
            }
            if (type == typeof(Texture))
            {
                return LoadImage(path, typeof(Texture2D));
            }
            if (type == typeof(TextAsset))
            {
                return LoadText(path);
            }
            if (type == typeof(Object))
            {
                return LoadPrefab(path) ?? LoadImage(path, typeof(Texture2D)) ?? LoadText(path);
            }
            return null;
        }

        /// <summary>
        /// Forgets the loaded assets.
        /// </summary>
        internal static void ClearCache()
        {
            _cache.Clear();
        }

        #endregion

        #region Private Methods

        private static GameObject LoadPrefab(string path)
        {
            Object cached;
            string key = path + "|prefab";
            if (_cache.TryGetValue(key, out cached))
            {
                return cached as GameObject;
            }
            string file = FindFile(path + ".prefab");
            GameObject template = null;
            if (file != null)
            {
                _cache[key] = null;
                template = PrefabReader.Read(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
            }
            _cache[key] = template;
            return template;
        }

        private static Object LoadImage(string path, Type type)
        {
            Object cached;
            string key = path + "|" + type.Name;
            if (_cache.TryGetValue(key, out cached))
            {
                return cached;
            }
            string file = FindFile(path + ".png");
            Object image = file == null ? null : SerializedFields.BlankAsset(type, Path.GetFileNameWithoutExtension(file));
            _cache[key] = image;
            return image;
        }

        private static TextAsset LoadText(string path)
        {
            Object cached;
            string key = path + "|text";
            if (_cache.TryGetValue(key, out cached))
            {
                return cached as TextAsset;
            }
            TextAsset text = null;
            foreach (string ending in _textEndings)
            {
                string file = FindFile(path + ending);
                if (file != null)
                {
                    text = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
                    break;
                }
            }
            _cache[key] = text;
            return text;
        }

        /// <summary>
        /// The file under the Resources folder with that relative path, each part matched ignoring case; or null.
        /// </summary>
        private static string FindFile(string relative)
        {
            if (string.IsNullOrEmpty(Application.dataPath))
            {
                return null;
            }
            string current = Path.Combine(Application.dataPath, "Resources");
            string[] parts = relative.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                string exact = Path.Combine(current, parts[i]);
                if (last ? File.Exists(exact) : Directory.Exists(exact))
                {
                    current = exact;
                    continue;
                }
                if (!Directory.Exists(current))
                {
                    return null;
                }
                string match = null;
                IEnumerable<string> entries = last ? Directory.EnumerateFiles(current) : Directory.EnumerateDirectories(current);
                foreach (string entry in entries)
                {
                    if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        match = entry;
                        break;
                    }
                }
                if (match == null)
                {
                    return null;
                }
                current = match;
            }
            return current;
        }

        #endregion
    }
}
