// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// A browser view: keeps its address, title and loading state and raises the navigation events.
    /// The stand-in renders nothing, so it never raises NewWindow, downloads or certificate errors itself.
    /// </summary>
    public class WebView
    {
        private string m_Url = string.Empty;
        private string m_Title = string.Empty;
        private bool m_IsClosed;

        /// <summary>Raised when the title changes.</summary>
        public event EventHandler TitleChanged;

        /// <summary>Raised once when the view is closed.</summary>
        public event WebViewClosedEventHandler Closed;

        /// <summary>Raised before a navigation; it may be cancelled.</summary>
        public event EventHandler<BeforeNavigateEventArgs> BeforeNavigate;

        /// <summary>Raised when a load starts or ends.</summary>
        public event EventHandler IsLoadingChanged;

        /// <summary>Raised when the page asks for a new window.</summary>
        public event EventHandler<NewWindowEventArgs> NewWindow;

        /// <summary>Raised before a download starts.</summary>
        public event EventHandler<BeforeDownloadEventArgs> BeforeDownload;

        /// <summary>Raised when a download has completed.</summary>
        public event EventHandler<DownloadEventArgs> DownloadCompleted;

        /// <summary>Raised when a page's certificate is not trusted.</summary>
        public event EventHandler<CertificateErrorEventArgs> CertificateError;

        /// <summary>
        /// Gets or sets the address. Setting it navigates there unless a BeforeNavigate handler cancels;
        /// a closed view ignores it.
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            set
            {
                if (m_IsClosed)
                {
                    return;
                }

                var args = new BeforeNavigateEventArgs(value ?? string.Empty);
                if (BeforeNavigate != null)
                {
                    BeforeNavigate(this, args);
                }

                if (args.Cancel)
                {
                    return;
                }

                m_Url = args.NewUrl;
                IsLoading = true;
                RaiseIsLoadingChanged();
                Title = m_Url;
                IsLoading = false;
                RaiseIsLoadingChanged();
            }
        }

        /// <summary>
        /// Gets the page title (the stand-in has no page, so the address).
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            private set
            {
                if (m_Title != value)
                {
                    m_Title = value;
                    if (TitleChanged != null)
                    {
                        TitleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether a page is loading.
        /// </summary>
        public bool IsLoading { get; private set; }

        /// <summary>
        /// Gets or sets the name of the window the view was opened for.
        /// </summary>
        public string WindowName { get; set; } = string.Empty;

        /// <summary>
        /// Closes the view and raises Closed once.
        /// </summary>
        /// <param name="forceClose">True to close without asking the page.</param>
        public void Close(bool forceClose)
        {
            if (m_IsClosed)
            {
                return;
            }

            m_IsClosed = true;
            if (Closed != null)
            {
                Closed(this, new WebViewClosedEventArgs());
            }
        }

        private void RaiseIsLoadingChanged()
        {
            if (IsLoadingChanged != null)
            {
                IsLoadingChanged(this, EventArgs.Empty);
            }
        }
    }
}
