using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LANTAVAN.Server.Core.LocalData;
using LANTAVAN.Utilities;

namespace LANTAVAN.AssetLibrary
{
    /// <summary>
    /// The registry of assets: those in downloaded bundles (files "&lt;bundle&gt;.unity3d" beside the
    /// saved data) and those that ship in Resources. The catalogues are saved.
    /// </summary>
    public static class AssetLibraryAssistant
    {
        #region Variables

        private const string _ASSET_CATALOGUE_FILE = "AssetCatalogue";
        private const string _BUNDLE_CATALOGUE_FILE = "BundleCatalogue";
        private const string _RESOURCE_BUNDLES = "ResourceBundles";
        private const string _BUNDLE_FILE_TYPE = ".unity3d";

        private static Dictionary<string, string> _assetCatalogue;
        private static HashSet<string> _bundleCatalogue;
        private static Dictionary<string, List<string>> _resourceBundleCatalogue;
        private static Dictionary<string, AssetBundle> _loadedBundles = new Dictionary<string, AssetBundle>();

        #endregion

        #region Properties

        /// <summary>
        /// Asset name → the bundle that holds it. It starts with the assets of the bundles that ship in
        /// Resources. Only assignment saves it.
        /// </summary>
        public static Dictionary<string, string> AssetCatalogue
        {
            get
            {
                if (_assetCatalogue == null)
                {
                    _assetCatalogue = FileIO.FileExists(_ASSET_CATALOGUE_FILE)
                        ? FileIO.Deserialize<Dictionary<string, string>>(FileIO.ReadFromDisk<string>(_ASSET_CATALOGUE_FILE))
                        : ResourceAssets();
                }
                return _assetCatalogue;
            }
            set
            {
                _assetCatalogue = value;
                FileIO.WriteToDisk(FileIO.SerializeToString(_assetCatalogue), _ASSET_CATALOGUE_FILE);
            }
        }

        /// <summary>
        /// The names of the downloaded bundles. Only assignment saves it.
        /// </summary>
        public static HashSet<string> BundleCatalogue
        {
            get
            {
                if (_bundleCatalogue == null)
                {
                    _bundleCatalogue = FileIO.FileExists(_BUNDLE_CATALOGUE_FILE)
                        ? new HashSet<string>(FileIO.Deserialize<List<string>>(FileIO.ReadFromDisk<string>(_BUNDLE_CATALOGUE_FILE)))
                        : new HashSet<string>();
                }
                return _bundleCatalogue;
            }
            set
            {
                _bundleCatalogue = value;
                FileIO.WriteToDisk(FileIO.SerializeToString(new List<string>(_bundleCatalogue)), _BUNDLE_CATALOGUE_FILE);
            }
        }

        /// <summary>
        /// The bundles that ship in Resources and the names of their assets, from Resources/ResourceBundles.csv
        /// (one bundle a line: "bundle[,asset,…]"; lines starting with '#' are comments).
        /// </summary>
        public static Dictionary<string, List<string>> ResourceBundleCatalogue
        {
            get
            {
                if (_resourceBundleCatalogue == null)
                {
                    _resourceBundleCatalogue = new Dictionary<string, List<string>>();
                    TextAsset list = Resources.Load<TextAsset>(_RESOURCE_BUNDLES);
                    string[] lines = list != null ? list.text.Split('\n') : new string[0];
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string line = lines[i].Trim();
                        if (line.Length == 0 || line.StartsWith("#"))
                        {
                            continue;
                        }
                        List<string> fields = new List<string>(line.Split(','));
                        _resourceBundleCatalogue[fields[0]] = fields.GetRange(1, fields.Count - 1);
                    }
                }
                return _resourceBundleCatalogue;
            }
        }

        /// <summary>
        /// Bundles that were not needed at the last check; AssetDownloader looks at them again later.
        /// </summary>
        public static List<AssetMetaData> NonDownloadedBundles { get; set; } = new List<AssetMetaData>();

        #endregion

        #region Methods

        /// <summary>
        /// The asset of that name: from its downloaded bundle when the catalogue names one, otherwise from
        /// Resources. Null if there is none.
        /// </summary>
        public static T Load<T>(string name) where T : Object
        {
            string bundleName;
            if (AssetCatalogue.TryGetValue(name, out bundleName) && BundleCatalogue.Contains(bundleName))
            {
                AssetBundle bundle = GetBundle(bundleName);
                T asset = bundle != null ? bundle.LoadAsset<T>(name) : null;
                if (asset != null)
                {
                    return asset;
                }
            }
            return Resources.Load<T>(name);
        }

        public static bool AssetExists(string name)
        {
            return Load<Object>(name) != null;
        }

        /// <summary>
        /// True when the bundle was downloaded or ships in Resources.
        /// </summary>
        public static bool BundleExists(string bundleName)
        {
            return BundleCatalogue.Contains(bundleName) || ResourceBundleCatalogue.ContainsKey(bundleName);
        }

        /// <summary>
        /// Adds a downloaded bundle and its assets (entry names, catalogued without folder or extension)
        /// to the catalogues and saves them.
        /// </summary>
        public static void RecordAssetBundle(KeyValuePair<string, string[]> bundleAndAssets)
        {
            Dictionary<string, string> assets = AssetCatalogue;
            for (int i = 0; i < bundleAndAssets.Value.Length; i++)
            {
                assets[Path.GetFileNameWithoutExtension(bundleAndAssets.Value[i])] = bundleAndAssets.Key;
            }

            HashSet<string> bundles = BundleCatalogue;
            bundles.Add(bundleAndAssets.Key);

            // A newer file replaces the one loaded before.
            _loadedBundles.Remove(bundleAndAssets.Key);

            AssetCatalogue = assets;
            BundleCatalogue = bundles;
        }

        /// <summary>
        /// The downloaded bundle, loaded from its file once.
        /// </summary>
        private static AssetBundle GetBundle(string bundleName)
        {
            AssetBundle bundle;
            if (!_loadedBundles.TryGetValue(bundleName, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(FileIO.GetPath(bundleName + _BUNDLE_FILE_TYPE));
                _loadedBundles[bundleName] = bundle;
            }
            return bundle;
        }

        /// <summary>
        /// The assets of the bundles that ship in Resources, by asset name.
        /// </summary>
        private static Dictionary<string, string> ResourceAssets()
        {
            Dictionary<string, string> assets = new Dictionary<string, string>();
            foreach (KeyValuePair<string, List<string>> bundle in ResourceBundleCatalogue)
            {
                for (int i = 0; i < bundle.Value.Count; i++)
                {
                    assets[bundle.Value[i]] = bundle.Key;
                }
            }
            return assets;
        }

        #endregion
    }
}
