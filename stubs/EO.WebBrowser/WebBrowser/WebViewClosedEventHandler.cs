// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
namespace EO.WebBrowser
{
    /// <summary>
    /// Handles a WebView's Closed event.
    /// </summary>
    public delegate void WebViewClosedEventHandler(object sender, WebViewClosedEventArgs e);
}
