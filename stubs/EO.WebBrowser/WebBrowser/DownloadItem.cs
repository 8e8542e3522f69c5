// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
namespace EO.WebBrowser
{
    /// <summary>
    /// A file being downloaded.
    /// </summary>
    public class DownloadItem
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="url">The address downloaded from.</param>
        public DownloadItem(string url)
        {
            Url = url;
        }

        /// <summary>Gets the address downloaded from.</summary>
        public string Url { get; private set; }
    }
}
