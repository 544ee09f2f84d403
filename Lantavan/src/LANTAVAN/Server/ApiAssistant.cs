using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.Utilities;

namespace LANTAVAN.Server
{
    /// <summary>
    /// The game's server client. The server keeps each class of objects as a JSON array at
    /// "&lt;ConfigAssistant.ServerUrl&gt;&lt;className&gt;.json", fetched through WWW.
    /// </summary>
    public static class ApiAssistant
    {
        #region Variables

        private const int _STATUS_OK = 200;
        private const int _STATUS_TIMEOUT = 408;

        #endregion

        #region Methods

        /// <summary>
        /// Fetches the objects of a class, at most limit of them, and calls back once. The server keeps
        /// them in sortField order and holds no query or include options, so those two are passed on
        /// unused. After timeout seconds without an answer the fetch fails.
        /// </summary>
        public static void FetchServerObjects<T>(string className, string sortField, string query, Action<FetchResult<T>> callback, int timeout, int limit, string include)
        {
            Coroutiner.PlayCoroutine(Fetch(className, callback, timeout, limit));
        }

        private static IEnumerator Fetch<T>(string className, Action<FetchResult<T>> callback, int timeout, int limit)
        {
            FetchResult<T> result = new FetchResult<T>();
            WWW www = new WWW(ConfigAssistant.ServerUrl + className + ".json");

            float started = Time.time;
            while (!www.isDone && Time.time - started < timeout)
            {
                yield return null;
            }

            if (!www.isDone)
            {
                result.statusCode = _STATUS_TIMEOUT;
                result.error = "Timed out fetching " + className;
            }
            else if (www.error != null)
            {
                int.TryParse(www.error.Split(' ')[0], out result.statusCode);
                result.error = www.error;
            }
            else
            {
                try
                {
                    List<T> objects = FileIO.Deserialize<List<T>>(www.text);
                    result.payload = objects.Count > limit ? objects.GetRange(0, limit) : objects;
                    result.statusCode = _STATUS_OK;
                    result.isSuccessful = true;
                }
                catch (Exception e)
                {
                    result.error = e.Message;
                }
            }

            callback(result);
        }

        #endregion
    }
}
