// Stand-in for the commercial EO.WebBrowser library (no registry serves it): only the members the client calls.
using System;

namespace EO.WebBrowser
{
    /// <summary>
    /// The data of a NewWindow event.
    /// </summary>
    public class NewWindowEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="webView">The view made for the new window, or null.</param>
        /// <param name="targetUrl">The address the new window opens.</param>
        /// <param name="width">The width asked for, if any.</param>
        /// <param name="height">The height asked for, if any.</param>
        public NewWindowEventArgs(WebView webView, string targetUrl, int? width, int? height)
        {
            WebView = webView;
            TargetUrl = targetUrl;
            Width = width;
            Height = height;
        }

        /// <summary>Gets the view made for the new window, or null.</summary>
        public WebView WebView { get; private set; }

        /// <summary>Gets the address the new window opens.</summary>
        public string TargetUrl { get; private set; }

        /// <summary>Gets the width asked for, if any.</summary>
        public int? Width { get; private set; }

        /// <summary>Gets the height asked for, if any.</summary>
        public int? Height { get; private set; }

        /// <summary>Gets or sets whether the handler takes the new window.</summary>
        public bool Accepted { get; set; }
    }
}
