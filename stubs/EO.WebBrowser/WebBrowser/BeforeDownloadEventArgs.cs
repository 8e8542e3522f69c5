// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a BeforeDownload event: the handler may choose where the file goes.
    /// </summary>
    public class BeforeDownloadEventArgs : DownloadEventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="item">The download.</param>
        public BeforeDownloadEventArgs(DownloadItem item)
            : base(item)
        {
        }

        /// <summary>Gets or sets the file the download is saved to.</summary>
        public string FilePath { get; set; }
    }
}
