// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a WebView's Closed event.
    /// </summary>
    public class WebViewClosedEventArgs : EventArgs
    {
    }
}
