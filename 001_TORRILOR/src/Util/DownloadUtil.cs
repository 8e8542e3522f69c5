using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Security;
using System.Windows;
using System.Windows.Threading;
using TORRILOR.Threading;

namespace TORRILOR.Util
{
    public static class DownloadUtil
    {
        /// <summary>
        /// Overloads without maxAttempts make up to 3 attempts and bypass the proxy on the first
        /// one.
        /// </summary>
        public const int DEFAULT_MAX_ATTEMPTS = 3;
        public const bool DEFAULT_PROXY_OVERRIDE = true;

        /// <summary>
        /// Starts downloading given website to the destination stream.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="dest"></param>        
        public static IProgress BeginDownloadToStream(Uri uri, Stream dest, bool noCache)
        {
            // The handlers dispose this client on cancel or completion, because the download
            // finishes asynchronously.
            WebClient wc = new WebClient();

            if (noCache)
            {
                var cachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                wc.CachePolicy = cachePolicy;
            }

            wc.DownloadProgressChanged += (sender, e) =>
            {
                try
                {
                    WebClient client = (WebClient)sender;
                    // UserState is the SimpleProgress passed to DownloadDataAsync below.
                    var progress = (SimpleProgress)e.UserState;
                    DebugUtil.AssertNotNull(progress);
                    progress.ProgressAmount = e.ProgressPercentage;
                    // Cancellation is checked only when progress is reported, so a download that
                    // reports no progress is not cancelled here.
                    if (progress.IsCancelPending)
                    {
                        progress.Cancelled = true;
                        if (client != null)
                        {
                            client.CancelAsync();
                            client.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            };

            // Errors are only logged. Callers learn the outcome only through IsComplete and
            // Cancelled, and dest stays unwritten on failure.
            wc.DownloadDataCompleted += (sender, e) =>
            {
                WebClient myClient = sender as WebClient;
                var progress = e.UserState as SimpleProgress;

                DebugUtil.AssertNotNull(progress);

                try
                {
                    if (e.Error != null)
                    {
                        Log.Error(e.Error);
                    }
                    else
                    {
                        if (!e.Cancelled)
                        {
                            // The whole body arrives at once in e.Result and is written in one
                            // call. dest is not rewound or closed.
                            dest.Write(e.Result, 0, e.Result.Length);
                        }
                        else
                        {
                            progress.Cancelled = true;
                        }
                    }

                    if (myClient != null)
                        myClient.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
                finally
                {
                    // IsComplete is set even if the handler throws, so callers polling it do not
                    // wait forever.
                    progress.IsComplete = true;
                }
            };

            var result = new SimpleProgress();
            result.CanCancel = true;
            result.ProgressInformation = "Downloading...";
            wc.DownloadDataAsync(uri, result);
            return result;
        }
       
        /// <summary>
        /// Downloads the given web address to the dest stream, returns the result.
        /// </summary>
        /// <param name="uri">URI to download.</param>
        /// <param name="dest">Destination stream to write output to.</param>        
        /// <exception cref="VerificationException">
        /// The given web address didn't validate against its certificate.
        /// </exception>
        public static Stream DownloadToStream(Uri uri, Stream dest)
        {
            return DownloadToStream(uri, dest, DEFAULT_MAX_ATTEMPTS, DEFAULT_PROXY_OVERRIDE, null);
        }


        /// <summary>
        /// Downloads the given web address to the dest stream, returns the result.
        /// </summary>
        /// <param name="uri">URI to download.</param>
        /// <param name="dest">Destination stream to write output to.</param>
        /// <param name="maxAttempts">Maximum number of attempts if an invalid response is received.</param>
        /// <param name="overrideProxy">
        /// True if we should override the default proxy (recommended), false to leave it alone.
        /// </param>
        /// <param name="certCallback">A callback to validate an SSL certificate.</param>
        /// <exception cref="VerificationException">
        /// The given web address didn't validate against its certificate.
        /// </exception>
        public static Stream DownloadToStream(Uri uri, Stream dest, int maxAttempts, bool overrideProxy, SecurityUtil.CertificateValidationCallback certCallback)
        {
            DebugUtil.AssertNotNull(uri);

            int attempts = 0;
            bool success = false;

            // Values below 1 become 1, so at least one request is always made.
            maxAttempts = Math.Max(maxAttempts, 1);

            while (!success && attempts < maxAttempts)
            {
                attempts += 1;
                WebResponse res = null;

                try
                {
                    WebRequest hreq = WebRequest.Create(uri);

                    if (overrideProxy)
                    {
                        // A null Proxy connects directly. After the first failure this is switched
                        // off, so the retry uses the default proxy.
                        hreq.Proxy = null;
                    }

                    res = hreq.GetResponse();

                    HttpWebResponse webResponse = res as HttpWebResponse;
                    
                    // retry if response was not OK
                    if (webResponse != null && Convert.ToInt32(webResponse.StatusCode) > 399)
                    {
                        // A status above 399 moves to the next attempt without reaching the catch.
                        // HttpWebRequest usually throws WebException for such statuses instead,
                        // which goes to the catch.
                        continue;
                    }

                    // security check
                    if (hreq is HttpWebRequest && certCallback != null
                        && SecurityUtil.CERTIFICATE_VALIDATION_WARNING
                        && ((HttpWebRequest)hreq).ServicePoint.Certificate != null 
                        && !certCallback(((HttpWebRequest)hreq).ServicePoint.Certificate, uri.Host))
                    {
                        // This check runs only with a callback, the warning flag on, and a
                        // certificate from the connection. The exception goes to the catch below,
                        // so a first-attempt failure is retried before it propagates.
                        throw new System.Security.VerificationException("SSL certificate verification failed");    
                    }

                    // write contents
                    Stream s = res.GetResponseStream();

                    // 1024 is kept when ContentLength is not supported.
                    long length = 1024;
                    try { length = res.ContentLength; }
                    catch (NotSupportedException) { }

                    if (dest == null)
                    {
                        // A stream is created only when the caller passed none, and it is what
                        // gets returned. Later attempts reuse it.
                        dest = new MemoryStream(MathUtil.Clamp(8192, (int)length, 524288));
                    }

                    // dest is not rewound here. A returned MemoryStream is positioned after the
                    // copied data.
                    MemoryStream body = new MemoryStream();
                    StreamUtil.BlindCopyTo(s, body);
                    body.WriteTo(dest);

                    // set success
                    success = true;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, String.Format("Error downloading {0}", uri));

                    // Only the first failure is retried, with the proxy override turned off. Any
                    // exception on a later attempt propagates, even if attempts remain.
                    if (attempts == 1)
                    {
                        // allow a retry under different conditions

                        overrideProxy = false;


                        continue;
                    }

                    throw ex;
                }
                finally
                {
                    if (res != null)
                        res.Close();
                }
            }
            return dest;
        }

        /// <summary>
        /// Downloads the given web address and returns the results as a string.
        /// </summary>
        /// <param name="uri">URI to download.</param>  
        /// <exception cref="VerificationException">
        /// The given web address didn't validate against its certificate.
        /// </exception>
        public static string DownloadToString(Uri uri)
        {
            return DownloadToString(uri, false);
        }

        /// <summary>
        /// Downloads the given web address and returns the results as a string.
        /// </summary>
        /// <param name="uri">URI to download.</param>
        /// <param name="noCache">
        /// True to prevent caching of the downloaded information.
        /// </param>
        /// <exception cref="VerificationException">
        /// The given web address didn't validate against its certificate.
        /// </exception>
        public static string DownloadToString(Uri uri, bool noCache)
        {
            return DownloadToString(uri, DEFAULT_MAX_ATTEMPTS, DEFAULT_PROXY_OVERRIDE, noCache, null);
        }

        /// <summary>
        /// Downloads the given web address and returns the results as a string.
        /// </summary>
        /// <param name="uri">URI to download.</param>
        /// <param name="maxAttempts">Maximum number of attempts if an invalid response is received.</param>
        /// <param name="overrideProxy">
        /// True if we should override the default proxy, false to leave it alone.
        /// </param>
        /// <param name="noCache">
        /// True to prevent caching of the downloaded information.
        /// </param>
        /// <param name="certCallback">A callback to validate an SSL certificate.</param>      
        /// <exception cref="VerificationException">
        /// The given web address didn't validate against its certificate.
        /// </exception>
        public static string DownloadToString(Uri uri, int maxAttempts, bool overrideProxy, bool noCache, SecurityUtil.CertificateValidationCallback certCallback)
        {
            // maxAttempts is not raised to 1 here. Zero or less makes no request and returns
            // string.Empty.
            int attempts = 0;
            bool success = false;

            while (!success && attempts < maxAttempts)
            {
                attempts += 1;
                WebResponse res = null;

                try
                {
                    WebRequest hreq = WebRequest.Create(uri);

                    // Do not use the cached information
                    if (noCache)
                    {
                        RequestCachePolicy cachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                        hreq.CachePolicy = cachePolicy;
                    }
                    else
                    {
                        RequestCachePolicy cachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
                        hreq.CachePolicy = cachePolicy;
                    }                    

                    if (overrideProxy)
                    {
                        hreq.Proxy = null;
                    }

                    res = hreq.GetResponse();

                    HttpWebResponse webResponse = res as HttpWebResponse;

                    // retry if response was not OK
                    if (webResponse != null && Convert.ToInt32(webResponse.StatusCode) > 399)
                    {
                        continue;
                    }

                    // security check
                    if (hreq is HttpWebRequest && certCallback != null
                        && SecurityUtil.CERTIFICATE_VALIDATION_WARNING
                        && ((HttpWebRequest)hreq).ServicePoint.Certificate != null
                        && !certCallback(((HttpWebRequest)hreq).ServicePoint.Certificate, uri.Host))
                    {
                        throw new System.Security.VerificationException("SSL certificate verification failed");
                    }

                    // StreamReader decodes as UTF-8 unless a byte order mark says otherwise. The
                    // Content-Type charset is not consulted.
                    using (StreamReader reader = new StreamReader(res.GetResponseStream()))
                        return reader.ReadToEnd();
                }
                catch (Exception ex)
                {
                    Log.Error(ex, String.Format("Error downloading {0}", uri));

                    if (attempts == 1)
                    {
                        // allow a retry under different conditions

                        overrideProxy = false;


                        continue;
                    }

                    throw ex;
                }
                finally
                {
                    if (res != null)
                        res.Close();
                }
            }

            // Reached when every attempt ended with a status above 399, or when no attempt was
            // made.
            return string.Empty; 
        }

    }
}
