// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a download event.
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="item">The download.</param>
        public DownloadEventArgs(DownloadItem item)
        {
            Item = item;
        }

        /// <summary>Gets the download.</summary>
        public DownloadItem Item { get; private set; }
    }
}
