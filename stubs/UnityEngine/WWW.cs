// Stand-in for UnityEngine.WWW: fetches a URL (http(s) through HttpClient, file:// or a plain path from disk).
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A download. The whole fetch happens in the constructor, so <see cref="isDone"/> is already true when a
    /// caller first looks.
    /// A relative path (plain or after <c>file://</c>) is read from under <see cref="Application.dataPath"/>.
    /// </summary>
    public class WWW : IDisposable
    {
        #region Variables and Properties

        private static readonly HttpClient _client = new HttpClient();

        private readonly byte[] _bytes;
        private readonly string _error;
        private AssetBundle _assetBundle;

        /// <summary>
        /// True once the download has finished, successfully or not.
        /// </summary>
        public bool isDone
        {
            get { return true; }
        }

        /// <summary>
        /// Download progress from 0 to 1.
        /// </summary>
        public float progress
        {
            get { return 1f; }
        }

        /// <summary>
        /// The error message, or null on success.
        /// </summary>
        public string error
        {
            get { return _error; }
        }

        /// <summary>
        /// The downloaded data (empty after an error).
        /// </summary>
        public byte[] bytes
        {
            get { return _bytes; }
        }

        /// <summary>
        /// The downloaded data as UTF-8 text.
        /// </summary>
        public string text
        {
            get { return Encoding.UTF8.GetString(_bytes); }
        }

        /// <summary>
        /// The downloaded data as an asset bundle (the same one on every read), or null if it is not one.
        /// </summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (ReferenceEquals(_assetBundle, null) && _error == null)
                {
                    _assetBundle = AssetBundle.FromBytes(_bytes);
                }
                return _assetBundle;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Fetches the URL.
        /// </summary>
        public WWW(string url)
        {
            _bytes = new byte[0];
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = _client.GetAsync(url).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            _bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        }
                        else
                        {
                            _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring("file://".Length)) : url;
                    if (!Path.IsPathRooted(path))
                    {
                        path = Path.Combine(Application.dataPath, path);
                    }
                    _bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                _bytes = new byte[0];
                _error = e.Message;
            }
        }

        #endregion

        /// <summary>
        /// Lets go of the download's bundle; the stand-in holds no native buffers.
        /// </summary>
        public void Dispose()
        {
            _assetBundle = null;
        }
    }
}
