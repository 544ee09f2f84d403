using System.Collections.Generic;

namespace LANTAVAN.Server
{
    /// <summary>
    /// The server's answer to a fetch: the objects on success, otherwise the status and error.
    /// </summary>
    public class FetchResult<T>
    {
        public bool isSuccessful;
        public List<T> payload;
        public int statusCode;
        public string error;
    }
}
