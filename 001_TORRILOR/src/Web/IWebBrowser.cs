using System;

using TORRILOR.Localization;
using TORRILOR.Service;

namespace TORRILOR.Web
{
    /// <summary>
    /// Interface provides the ability to hide the WebBrowser specifc details of 
    /// launching a url.
    /// </summary>
    public interface IWebBrowser
    {
        /// <summary>
        /// Opens the address in the default target, with no pane or window name given.
        /// </summary>
        void Navigate(Uri uri);
        /// <summary>
        /// Opens the address in the given UI control, under the given window name.
        /// </summary>
        void Navigate(Uri uri, object uiTarget, string windowName);

        /// <summary>
        /// Loads a url using a WebLink.
        /// </summary>
        IWebBrowser Navigate( WebLink link );

        /// <summary>
        /// Loads a url using a WebLink in the given control target.
        /// </summary>
        IWebBrowser Navigate( WebLink link, object uiTarget );
    }

    /// <summary>
    /// Interface provides the ability to hide the WebBrowser specifc details of 
    /// creating and launching one.
    /// </summary>
    public interface IWebBrowserService : IWebBrowser, ICCFService, IDisposable
    {
        /// <summary>
        /// Creates a new browser control with the given title.
        /// </summary>
        IWebBrowser CreateNew( TranslatedText title );
    }

    /// <summary>
    /// Interface provides the ability to hide WebBrowser specifc details
    /// enabling the WebBrowserService to track what is inside of a pane
    /// and perform operations such as closing the windows.
    /// </summary>
    public interface IInternalBrowser : IWebBrowser
    {
        /// <summary>
        /// Raised so the service can stop tracking a pane whose browser is closing.
        /// </summary>
        event EventHandler BrowserClosing;
        void CloseBrowser();
    }
}
