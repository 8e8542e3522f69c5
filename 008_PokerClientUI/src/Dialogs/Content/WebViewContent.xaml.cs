using System;
using System.Windows;
using System.Windows.Controls;

using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.View;
using TORRILOR.Web;
using TORRILOR.Util;
using CommonUI;
using CommonUI.Controls.WebBrowsers;
using CommonUI.Dialogs.Content;
using CommonUI.Windows;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for WebViewContent.xaml
    /// Loads html content into a WebView for use in WPF apps
    /// </summary>
    public partial class WebViewContent : DialogContentBase
    {
        private WebBrowserCtrlEO WebBrowser { get; set; }

        private DefaultCommandHandlers CommandHandlers { get; set; }

        /// <summary>
        /// Constructor for a WebView dialog content
        /// </summary>
        /// <param name="popupDialog">popup dialog instance that will hold this content</param>
        /// <param name="webView">webview to use as a container for html</param>
        public WebViewContent(BaseWindow popupDialog, EO.Wpf.WebView webView)
        {
            InitializeComponent();

            this.WebBrowser = new WebBrowserCtrlEO(webView);
            // The WebView is wrapped in WebBrowserCtrlEO and placed in the ScrollViewer from the
            // XAML.
            scrollViewer.Content = this.WebBrowser;

            this.CommandHandlers = new DefaultCommandHandlers(popupDialog);
            // Pop-up requests from the page are handed to the application's DisplayWebLink command
            // instead of opening a new window inside the WebView.
            this.WebBrowser.NewWindow += new NewWindowEventHandler(WebBrowser_NewWindow);
            webView.Closed += new EO.WebBrowser.WebViewClosedEventHandler(WebView_Closed);
        }

        void WebBrowser_NewWindow(object sender, NewWindowEventArgs e)
        {
            WebLink link = new WebLink();
            link.Uri = e.NewUri;
            link.Width = e.Width;
            link.Height = e.Height;
            link.WindowName = e.WindowName;
            link.AllowResize = e.CanResize;
            link.ShowInternalNavigation = false;
            // New windows go to an external browser with internal navigation turned off.
            link.ExternalBrowser = true;
            PokerApplicationCommands.DisplayWebLink.Execute(link, View as IInputElement);         
        }

        private void WebView_Closed(object sender, EventArgs e)
        {
            // When the page closes its WebView, the dialog closes with an Ok result.
            this.Close(PDialogResult.OK);
        }
    }
}
