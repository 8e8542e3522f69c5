using TORRILOR.Web;

using CommonUI.Controls.WebBrowsers;

using PokerClient.UI;

using System.Windows;

namespace PokerClient.Util
{
    /// <summary>
    /// This class is used to perform common tasks related to PokerClient WebBrowser usage. This class can not be instanced
    /// </summary>
    public static class BrowserHelper
    {
        /// <summary>
        /// A handler for the NavigateInNewWindow event. This method displays the webpage in a new popup browser window.
        /// </summary>
        /// <param name="e">The event arguments for the NavigateInNewWindow event</param>
        /// <param name="inputElement">The input element which raised the event</param>
        public static void OpenNewWindow(NewWindowEventArgs e, IInputElement inputElement)
        {
            // Size, window name and resizing come from the request. The page opens in an external
            // browser with internal navigation hidden.
            WebLink webLink = new WebLink { Uri = e.NewUri, Width = e.Width, Height = e.Height, WindowName = e.WindowName, AllowResize = e.CanResize, ShowInternalNavigation = false, ExternalBrowser = true };
            PokerApplicationCommands.DisplayWebLink.Execute(webLink, inputElement);
        }
    }
}
