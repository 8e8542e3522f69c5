/*
 * Offers a link to an install page and closes once the link or the close button is used. The link
 * is handed to the registered URI interceptor. The default browser is started only when the
 * interceptor reports that it did not handle the address.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.View;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for FlashPlayerError.xaml
    /// </summary>
    public partial class FlashPlayerErrorDlg : DialogContentBase
    {
        public bool IsForced { get; set; }
        public bool IsTournament { get; set; }

        public FlashPlayerErrorDlg()
        {
            InitializeComponent();
        }

        private void Dialog_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The custom-scheme address carries the window size, title, window type and the target
            // address as parameters for the interceptor to act on.
            string uriString = "http://cakepokerclient/MethodName=NewWindow&width=800&height=600&title=Install Adobe Flash Player&windowType=embedded&url=http://get.adobe.com/flashplayer/?promoid=BUIGP";

            OpenNewWindow(new Uri(uriString));

            Close(PDialogResult.OK);
        }

        private void OpenNewWindow(Uri uri)
        {
            //// see if there is a registered inteceptor that will process the uri
            TORRILOR.Web.IUriInterceptor interceptor = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Web.IUriInterceptor>();

            // With no interceptor registered, nothing is opened, though the dialog still closes.
            if (interceptor != null)
            {
                if (interceptor.ProcessUri(uri, this) == TORRILOR.Web.UriInterceptorCommand.None)
                {
                    //// open in the default browser
                    try
                    {
                        // Reached only when the interceptor returns None; any failure to start the
                        // browser is logged and not rethrown.
                        System.Diagnostics.Process.Start(uri.AbsoluteUri);
                    }
                    catch (Exception ex)
                    {
                        TORRILOR.Util.Log.Error(ex, "Navigating to Adobe Flash site.");
                    }
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close(PDialogResult.OK);
        }
    }
}
