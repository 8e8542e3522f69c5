using System;
using System.IO;
using System.Net;
using System.Net.Cache;

namespace GameClient.Assets
{
    /// <summary>
    /// Downloads web content for the launcher.
    /// </summary>
    public static class DownloadUtil
    {
        /// <summary>
        /// Downloads the given web address and returns the results as a string.
        /// </summary>
        /// <param name="uri">URI to download.</param>
        /// <param name="noCache">True to prevent caching of the downloaded information.</param>
        /// <param name="useDefaultProxy">True to go through the system's default proxy, false to connect directly.</param>
        /// <returns>The text, or an empty string when the download failed.</returns>
        public static string DownloadToString(Uri uri, bool noCache, bool useDefaultProxy)
        {
            try
            {
                WebRequest request = WebRequest.Create(uri);
                request.CachePolicy = new RequestCachePolicy(noCache ? RequestCacheLevel.NoCacheNoStore : RequestCacheLevel.Default);
                if (!useDefaultProxy)
                {
                    request.Proxy = null;
                }

                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }
    }
}
