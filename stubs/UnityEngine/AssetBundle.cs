// Stand-in for UnityEngine.AssetBundle: a bundle file is a zip; its prefab entries load as GameObject templates.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A loaded bundle: the entries of a zip file. <see cref="LoadAsset{T}"/> reads a <c>.prefab</c> entry (the
    /// text format of the Resources folder) as a template GameObject, the same one on every load.
    /// </summary>
    public class AssetBundle : Object
    {
        #region Variables

        private readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, GameObject> _loaded = new Dictionary<string, GameObject>();

        #endregion

        #region Loading

        /// <summary>
        /// Reads a bundle file from disk; null if it is missing or not a bundle.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return FromBytes(File.ReadAllBytes(path));
        }

        /// <summary>
        /// A bundle from downloaded data; null if the data is not a bundle.
        /// </summary>
        internal static AssetBundle FromBytes(byte[] data)
        {
            AssetBundle bundle = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/"))
                        {
                            continue;
                        }
                        using (Stream stream = entry.Open())
                        {
                            MemoryStream copy = new MemoryStream();
                            stream.CopyTo(copy);
                            bundle._entries[entry.FullName] = copy.ToArray();
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The data is not an asset bundle.");
                return null;
            }
            return bundle;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The names of the bundle's entries.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            return new List<string>(_entries.Keys).ToArray();
        }

        /// <summary>
        /// Loads the prefab entry with this name (the entry's path, or its file name with or without the extension,
        /// ignoring case): the template GameObject, or its component of type T. Null if there is none.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            string entry = FindEntry(name);
            if (entry == null || !entry.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            GameObject template;
            if (!_loaded.TryGetValue(entry, out template))
            {
                template = PrefabReader.Read(Path.GetFileNameWithoutExtension(entry), Encoding.UTF8.GetString(_entries[entry]));
                _loaded[entry] = template;
            }

            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                return template as T;
            }
            return template.GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Releases the bundle's data; with unloadAllLoadedObjects the loaded templates go too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _entries.Clear();
            if (unloadAllLoadedObjects)
            {
                _loaded.Clear();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The entry named by its path or file name (extension optional), ignoring case.
        /// </summary>
        private string FindEntry(string name)
        {
            foreach (string entry in _entries.Keys)
            {
                if (string.Equals(entry, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(entry), name, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }

        #endregion
    }
}
