/*
 * Fetches asset metadata from the server, decides which bundles to download, and downloads them
 * one at a time in a coroutine. Init fetches the metadata and, when asked, continues into
 * CheckForUpdates, which builds and saves the queue and then calls InitDownload to start Download.
 * CheckForDownloads is called separately later. It moves held-back bundles that are now required
 * into the queue, but it does not start a download. The queue, the last check time and the
 * resource-bundle timestamps are loaded lazily from disk on first read and written back on every
 * setter call.
 */
using System;
using System.Collections;

namespace LANTAVAN.AssetLibrary
{
	using System.Collections.Generic;
	using Server;
	using Server.Core.LocalData;
	using Utilities;
	using MetaData = Server.Core.ServerData.AssetMetaData;
	using UnityEngine;

	public class AssetDownloader : MonoBehaviour
	{
		[SerializeField]
		private bool skipDownload;
		
		/// <summary>
		/// These backing fields stay null until their property is first read. They then cache the
		/// value loaded from disk.
		/// </summary>
		private DateTime? _lastDownloadCheck;
		private List<AssetMetaData> _assetDownloadQueue;
		private Dictionary<string, DateTime> _resourceBundlesDownloaded;
		private List<MetaData> _serverMetaData;
		
		public bool isDownloading;
		public float overallProgress;
		public float segmentProgress;
		public int completedSegments;
		public string description;
		
		public bool isInitialized;
		
		
		public bool SkipDownload {
			get { return false; }
		}
		
		private DateTime? LastDownloadCheck
		{
			// When no file exists the value is DateTime.MinValue, so on a first run every
			// catalogued asset counts as updated since the last check.
			get { return _lastDownloadCheck ?? (_lastDownloadCheck = RetrieveFile<DateTime>("AssetDownloaderData", DateTime.MinValue)); }
			set
			{
				_lastDownloadCheck = value;
				FileIO.WriteToDisk(FileIO.SerializeToString(_lastDownloadCheck), "AssetDownloaderData");
			}
		}
		
		/// <summary>
		/// The getter returns the cached list itself. Changes made to it in place reach disk only
		/// once a list is assigned back through this setter.
		/// </summary>
		public List<AssetMetaData> AssetDownloadQueue {
			get { return _assetDownloadQueue ?? (_assetDownloadQueue = RetrieveFile<List<AssetMetaData>>("AssetDownloadQueue", new List<AssetMetaData>())); }
			set
			{
				_assetDownloadQueue = value;
				FileIO.WriteToDisk(FileIO.SerializeToString(_assetDownloadQueue), "AssetDownloadQueue");
			}
		}
		
		private Dictionary<string, DateTime> ResourceBundlesDownloaded
		{
			get { return _resourceBundlesDownloaded ?? (_resourceBundlesDownloaded = RetrieveFile<Dictionary<string, DateTime>>("ResourceBundlesDownloaded", new Dictionary<string, DateTime>())); }
			set
			{
				_resourceBundlesDownloaded = value;
				FileIO.WriteToDisk(FileIO.SerializeToString(_resourceBundlesDownloaded), "ResourceBundlesDownloaded");
			}
		}

		/// <summary>
		/// For example, with 3 bundles still queued and 2 completed, this returns 5.
		/// </summary>
		public int TotalSegments
		{
			get { return AssetDownloadQueue.Count + completedSegments; }
		}
		
		
		/// <summary>
		/// Resets progress and then fetches the server metadata asynchronously. The callback runs
		/// here after a failure or when no update check is requested. Otherwise it is handed on to
		/// CheckForUpdates.
		/// </summary>
		public void Init(Action callback, bool checkForUpdates = false)
		{
			if (Log.Validate(Log.Type.Server, Log.Verbosity.Entry))
			{
				Debug.Log("AssetDownloader - Init");
			}
			
			overallProgress = 0f;
			completedSegments = 0;
			
			ApiAssistant.FetchServerObjects<MetaData>("AssetMetaData", "name", string.Empty, (fetchResult =>
			{
				if (fetchResult.isSuccessful)
				{
					_serverMetaData = fetchResult.payload;
					isInitialized = true;
					
					if (checkForUpdates)
					{
						CheckForUpdates(callback);
						// Returning here keeps the callback from running twice, because
						// CheckForUpdates calls it through InitDownload.
						return;
					}
				}
				else
				{
					// isInitialized stays false, so the next InitDownload call runs Init again.
					Debug.LogWarning(string.Format("AssetDownloader - Failed to initialize - {0} : {1} ", fetchResult.statusCode, fetchResult.error));
				}
				
				if (callback != null)
				{
					callback();
				}
			}), 10, 1000, string.Empty);
		}
		
		// Called after we retrieve our server meta data
		private void CheckForUpdates(Action callback)
		{
			// The queue restored from disk is extended, so bundles left over from an earlier
			// session remain queued.
			List<AssetMetaData> downloadQueue = AssetDownloadQueue;
			List<AssetMetaData> nonDownloadedBundles = new List<AssetMetaData>();
			for (int i = 0; i < _serverMetaData.Count; i++)
			{
				AssetMetaData metaData = new AssetMetaData(_serverMetaData[i]);

				if (IsAssetQueued(metaData))
				{
					continue;
				}
				
				if (!IsMetaDataValid(metaData))
				{
					continue;
				}
				
				// Check that we can compare this file with our current index.
				if (!AssetLibraryAssistant.AssetCatalogue.ContainsValue(metaData.Name))
				{
					// If not, determine if we believe this is an anomaly and we should download it anyway (ie save the user a future hiccup)
					if (AssetTrigger.IsBundleRequired(metaData, true))
					{
						// A required bundle that no catalogued asset points to is queued now.
						// Others are held in nonDownloadedBundles for CheckForDownloads to
						// reconsider later.
						downloadQueue.Add(metaData);
						continue;
					}
					// Otherwise, mark it for later consideration
					else
					{
						nonDownloadedBundles.Add(metaData);
						continue;
					}
				}
				
				// Resource bundles consume over-time update consideration
				if(AssetLibraryAssistant.ResourceBundleCatalogue.ContainsKey(metaData.Name))
				{
					// The build time is used for resource bundles that were never downloaded. A
					// server update older than the build is skipped.
					DateTime offlineDate = Convert.ToDateTime(BuildVersion.Version.time).ToUniversalTime();
					
					// Skip bundles already brought down since their last update, or older than the build itself
					if (ResourceBundlesDownloaded.ContainsKey(metaData.Name) && ResourceBundlesDownloaded[metaData.Name] >= metaData.UpdatedAt ||
					    !ResourceBundlesDownloaded.ContainsKey(metaData.Name) && offlineDate > metaData.UpdatedAt)
					{
						nonDownloadedBundles.Add(metaData);
					}
					else
					{
						// This records the time of queueing rather than UpdatedAt. It is saved
						// before the download happens, and dropped again if the download fails.
						Dictionary<string, DateTime> bundles = ResourceBundlesDownloaded;
						if (!bundles.ContainsKey(metaData.Name))
						{
							bundles.Add(metaData.Name, DateTime.UtcNow);
						} 
						else
						{
							bundles[metaData.Name] = DateTime.UtcNow;
						}
						
						downloadQueue.Add(metaData);
						// Assigning the dictionary back writes the new timestamp to disk.
						ResourceBundlesDownloaded = bundles;
					}
				}
				else
				{
					// For other catalogued bundles, a bundle is queued only if its server update
					// is later than the previous check.
					if(metaData.UpdatedAt > LastDownloadCheck)
					{
						downloadQueue.Add(metaData);
					}
				}
			}
			
			// Check for dependencies on the Asset Download Queue
			for (int i = 0; i < downloadQueue.Count; i++)
			{
				if (downloadQueue[i].Dependencies.Count <= 0)
				{
					continue;
				}
				
				List<AssetMetaData> list = GatherDependencies(downloadQueue[i].Dependencies, nonDownloadedBundles);
				for (int j = 0; j < list.Count; j++)
				{
					// Check to make sure we're not downloading the same bundle multiple times
					if (IsAssetQueued(list[j]))
					{
						continue;
					}
				
					if (!IsMetaDataValid(list[j]))
					{
						continue;
					}

					if (AssetLibraryAssistant.AssetCatalogue.ContainsValue(list[j].Name))
					{
						continue;
					}
					
					downloadQueue.Add(list[j]);
				}
			}

			// The time is saved only after the queue is built, so the next check compares against
			// this moment.
			LastDownloadCheck = DateTime.UtcNow;
			
			// The held-back list is replaced by the bundles held back in this pass.
			AssetLibraryAssistant.NonDownloadedBundles = nonDownloadedBundles;
			AssetDownloadQueue = downloadQueue;
			
			// isInitialized is true by now, so this goes straight to starting the download or
			// calling the callback.
			InitDownload(callback);
		}
		
		// Called After we have last downloaded files.
		public Dictionary<string, AssetTrigger.TriggerCondition> CheckForDownloads()
		{
			// Maps each trigger id to its condition. When several bundles share an id, the first
			// condition found is kept.
			Dictionary<string, AssetTrigger.TriggerCondition> triggered = new Dictionary<string, AssetTrigger.TriggerCondition>();
			List<AssetMetaData> downloadQueue = AssetDownloadQueue;
			
			// Go through the list of non-downloaded bundles to see if any of these new resources require a new download
			for (int i = AssetLibraryAssistant.NonDownloadedBundles.Count - 1; i >= 0; i--)
			{
				var bundle = AssetLibraryAssistant.NonDownloadedBundles[i];

				if (IsAssetQueued(bundle))
				{
					continue;
				}
				
				if (!IsMetaDataValid(bundle))
				{
					continue;
				}

				string triggerId = string.Empty;
				// AssetTrigger may overwrite these through ref. Required is the value kept when it
				// does not.
				AssetTrigger.TriggerCondition condition = AssetTrigger.TriggerCondition.Required;
				if (AssetTrigger.IsBundleRequired(AssetLibraryAssistant.NonDownloadedBundles[i], false, ref triggerId, ref condition))
				{
					downloadQueue.Add(AssetLibraryAssistant.NonDownloadedBundles[i]);
					AssetLibraryAssistant.NonDownloadedBundles.RemoveAt(i);

					if (!string.IsNullOrEmpty(triggerId) && !triggered.ContainsKey(triggerId))
					{
						triggered.Add(triggerId, condition);
					}
				}
			}
			
			// Validate any dependencies for the new Asset Downloads
			for (int i = 0; i < downloadQueue.Count; i++)
			{
				if (downloadQueue[i].Dependencies.Count <= 0)
				{
					continue;
				}
				
				List<AssetMetaData> list = GatherDependencies(downloadQueue[i].Dependencies, AssetLibraryAssistant.NonDownloadedBundles);
				if (list.Count > 0)
				{
					for (int j = 0; j < list.Count; j++)
					{
						// Check to make sure we're not downloading the same bundle multiple times
						if (IsAssetQueued(list[j]))
						{
							continue;
						}
						
						if (!IsMetaDataValid(list[j]))
						{
							continue;
						}
						
						if (AssetLibraryAssistant.AssetCatalogue.ContainsValue(list[j].Name))
						{
							continue;
						}
					
						downloadQueue.Add(list[j]);
					}
				}
			}
			
			// Only saves the queue; the caller must call InitDownload to download it.
			AssetDownloadQueue = downloadQueue;
			return triggered;
		}
		
		public void InitDownload(Action callback)
		{
			// An uninitialized downloader runs the full Init path with an update check, which
			// comes back here once the metadata is loaded.
			if (!isInitialized)
			{
				Init(callback, true);
				return;
			}
			
			if (AssetDownloadQueue.Count > 0)
			{
				StartCoroutine(Download(callback));
			}
			else if (callback != null)
			{
				callback();
			}
		}
		
		/// <summary>
		/// Always takes the head of the queue, so order is first-in, first-out. Asset names are
		/// gathered as each bundle succeeds and are recorded only after the queue is empty.
		/// </summary>
		private IEnumerator Download(Action callback)
		{
			isDownloading = true;
			overallProgress = 0f;
			completedSegments = 0;
			
			List<KeyValuePair<string, string[]>> bundleContents = new List<KeyValuePair<string, string[]>>();
			
			while (AssetDownloadQueue.Count > 0)
			{
				if (!string.IsNullOrEmpty(AssetDownloadQueue[0].Description))
				{
					// An empty description keeps the previous bundle's text.
					description = AssetDownloadQueue[0].Description;
				}
				
				// Download Reference
				WWW www = new WWW(GetBundlePlatformUrl(AssetDownloadQueue[0]));
				
				// Wait download to complete
				while (!www.isDone)
				{
					// For example, with 4 total, 1 completed and progress 0.5, this gives 0.125 +
					// 0.25 = 0.375. With 0 completed, 4/0 is float infinity and the second term
					// becomes 0.
					overallProgress = ((www.progress)/TotalSegments) + ((1f)/ ((float) TotalSegments/ completedSegments));
					segmentProgress = www.progress;
					yield return null;
				}
				segmentProgress = 1f;
				
				// A failed bundle is dropped from the queue without counting as a completed
				// segment.
				if (www.error != null)
				{
					Debug.LogError("Bundle Download Exception : Error loading asset bundle: " + AssetDownloadQueue[0].Name + " - Error: " + www.error);
					// A failed bundle no longer counts as downloaded, so the next check queues it again.
					Dictionary<string, DateTime> bundles = ResourceBundlesDownloaded;
					bundles.Remove(AssetDownloadQueue[0].Name);
					ResourceBundlesDownloaded = bundles;
					AssetDownloadQueue.RemoveAt(0);
				}
				else
				{
					Debug.Log("AssetDownloader - Downloaded Asset bundle = " + AssetDownloadQueue[0].Name);
					
					// Iterate through available assets
					bundleContents.Add(new KeyValuePair<string, string[]>(AssetDownloadQueue[0].Name, www.assetBundle.GetAllAssetNames()));

					// Unload the bundle!
					www.assetBundle.Unload(true);

					// Write to Disk!
					FileIO.WriteToDisk(www.bytes, AssetDownloadQueue[0].Name + ".unity3d");

					// Remove this pack from the queue
					List<AssetMetaData> assetDownloadList = AssetDownloadQueue;
					assetDownloadList.RemoveAt(0);
					// Assigning the list back persists the shortened queue, so an interrupted
					// session resumes with the remaining bundles.
					AssetDownloadQueue = assetDownloadList;

					completedSegments++;
					if (AssetDownloadQueue.Count == 0)
					{
						overallProgress = 1f;
					}

					yield return null;
				}
				www.Dispose();
			}
			
			// Bundles are recorded with AssetLibraryAssistant in the order they were downloaded.
			for (int i = 0; i < bundleContents.Count; i++) 
			{
				AssetLibraryAssistant.RecordAssetBundle(bundleContents[i]);
			}
			
			isDownloading = false;
			if (callback != null)
			{
				callback();
			}
		}

		private bool IsMetaDataValid(AssetMetaData metaData)
		{
			// All three checks must pass, and they stop at the first failure.
			return IsUrlValid(metaData) && 
				   IsPlatformCompatible(metaData) && 
				   IsVersionCompatible(metaData);
		}
		
		private bool IsUrlValid(AssetMetaData metaData)
		{
			return !string.IsNullOrEmpty(GetBundlePlatformUrl(metaData));
		}
		
		private bool IsPlatformCompatible(AssetMetaData metaData)
		{
			string currentPlatform = Platform.GetCurrent(false);
			for (int i = 0; i < metaData.Platforms.Count; i++)
			{
				// This is a substring match on each platform entry, not an exact comparison.
				if (metaData.Platforms[i].Contains(currentPlatform))
				{
					return true;
				}
			}
			
			return false;
		}

		// Validates whether the BuildVersion exceeds the Required Build for the given Platform.
		private bool IsVersionCompatible(AssetMetaData metaData)
		{
			string currentPlatform = Platform.GetCurrent(false);
			for (int i = 0; i < metaData.Platforms.Count; i++)
			{
				if (!metaData.Platforms[i].Contains(currentPlatform))
				{
					continue;
				}
				
				Version currentVersion = new Version(BuildVersion.Version.compact);
				// The first entry matching the platform whose required version is at or below the
				// build version gives true. System.Version throws FormatException if either string
				// is not a version.
				Version requiredVersion = new Version(Platform.GetPayload(metaData.Platforms[i], BuildVersion.Version.compact));
				
				if (currentVersion >= requiredVersion)
				{
					return true;
				}
			}
			
			return false;
		}
		
		private bool IsAssetQueued(AssetMetaData metaData)
		{
			bool isQueued = false;
			// Compares by Name against the persisted queue with a linear scan.
			for (int i = 0; i < AssetDownloadQueue.Count; i++)
			{
				if (AssetDownloadQueue[i].Name == metaData.Name)
				{
					isQueued = true;
					break;
				}
			}
			
			return isQueued;
		}
		
		/// <summary>
		/// Follows the order of the dependency names, and every entry with a matching name is
		/// added. Callers filter out duplicates and already queued items.
		/// </summary>
		private List<AssetMetaData> GatherDependencies(List<string> dependencies, List<AssetMetaData> metaData)
		{
			List<AssetMetaData> list = new List<AssetMetaData>();
			
			for (int i = 0; i < dependencies.Count; i++)
			{
				for (int j = 0; j < metaData.Count; j++)
				{
					if (dependencies[i] == metaData[j].Name)
					{
						list.Add(metaData[j]);
					}
				}
			}
			
			return list;
		}
		
		private string GetBundlePlatformUrl(AssetMetaData serverAsset)
		{
			if (string.IsNullOrEmpty(serverAsset.Name))
			{
				return string.Empty;
			}
			
			// The URL is built as prefix/platform/name.unity3d. A missing name yields an empty
			// string, which IsUrlValid rejects.
			return string.Format("{0}/{1}/{2}.unity3d", ConfigAssistant.FileServerPrefix, Platform.GetCurrent(false), serverAsset.Name);
		}
		
		private T RetrieveFile<T>(string fileName, T fallBackFile)
		{
			// The file is deserialized only when it exists. Otherwise the fallback value is
			// returned and nothing is written.
			return FileIO.FileExists(fileName) ? FileIO.Deserialize<T>(FileIO.ReadFromDisk<string>(fileName)) : fallBackFile;
		}
	}
}
