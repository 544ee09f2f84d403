/*
 * Deletes deprecated asset bundles from disk and removes them from the asset library's catalogues.
 * CheckBundles appends the bundle extension to each listed name and checks whether that file
 * exists. Only when at least one file is found does it call ClearBundles, which rebuilds the asset
 * catalogue and prunes the bundle catalogue before writing both back to AssetLibraryAssistant.
 */
namespace LANTAVAN.AssetLibrary
{
    using System.Collections.Generic;
    using Utilities;

    public class AssetDeprecation
    {
        private const string _BUNDLE_FILE_TYPE = ".unity3d";

        private static readonly string[] _deprecatedBundles = new string[]
        {
            string.Empty
        };

        public static void CheckBundles()
        {
            List<string> deprecatedBundles = new List<string>();
            for (int i = 0; i < _deprecatedBundles.Length; i++)
            {
                if (FileIO.FileExists(_deprecatedBundles[i] + _BUNDLE_FILE_TYPE))
                {
                    deprecatedBundles.Add(_deprecatedBundles[i]);
                }
            }

            if (deprecatedBundles.Count > 0)
            {
                ClearBundles(deprecatedBundles);
            }
        }

        private static void ClearBundles(List<string> bundleNames)
        {
            // A set makes each lookup in the catalogue filter below a constant-time check.
            HashSet<string> deprecatedBundles = new HashSet<string>(bundleNames);

            // A new dictionary is built and assigned back, because the source catalogue cannot be
            // changed while it is being enumerated.
            Dictionary<string, string> assetCatalogue = new Dictionary<string, string>();

            HashSet<string> bundleCatalogue = AssetLibraryAssistant.BundleCatalogue;
            foreach (KeyValuePair<string, string> pair in AssetLibraryAssistant.AssetCatalogue)
            {
                // The catalogue's values are bundle names, so every asset whose bundle is being
                // removed is left out of the copy.
                if (!deprecatedBundles.Contains(pair.Value))
                {
                    assetCatalogue.Add(pair.Key, pair.Value);
                }
            }

            for (int i = 0; i < bundleNames.Count; i++)
            {
                if (bundleCatalogue.Contains(bundleNames[i]))
                {
                    bundleCatalogue.Remove(bundleNames[i]);
                }
                // The file is deleted even when the bundle catalogue did not list the name.
                FileIO.DeleteFile(bundleNames[i] + _BUNDLE_FILE_TYPE);
            }

            AssetLibraryAssistant.AssetCatalogue = assetCatalogue;
            AssetLibraryAssistant.BundleCatalogue = bundleCatalogue;
        }
    } // Class::AssetDeprecation
} // Namespace::LANTAVAN.AssetLibrary
