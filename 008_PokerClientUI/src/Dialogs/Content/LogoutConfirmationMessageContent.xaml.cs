/*
 * Builds a logout confirmation dialog whose wording depends on whether the forced-login message is
 * wanted. It also loads two skin-configured web pages into the embedded browser controls, and
 * closes the dialog with OK or Cancel from its two button handlers.
 */
using System.Windows;
using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    using BrowserCtrl=CommonUI.Controls.BrowserCtrl;
    public partial class LogoutConfirmationMessageContent : DialogContentBase
    {
        #region constructor

        public LogoutConfirmationMessageContent(bool showForceLoginMessage)
        {
            InitializeComponent();

            // The forced-login variant keeps btnClose visible; the ordinary variant collapses it
            // at the end of the else branch.
            if (showForceLoginMessage)
            {
                this.Title =
                    new TranslatedText(TranslationId.LogoutConfirmationTitleForceLogin);
                this.txtMessage.Text =
                    new TranslatedText(TranslationId.LogoutConfirmationMessageForceLogin);
            }
            else
            {
                this.Title =
                    new TranslatedText(TranslationId.LogoutConfirmation);
                this.txtMessage.Text =
                    new TranslatedText(TranslationId.LogoutConfirmationMessage);
                this.btnClose.Visibility = Visibility.Collapsed;
            }

            // Both browser sources come from the current skin's URL properties, whichever message
            // variant was chosen.
            var url1 = WebViewUtil.GetUrl(TORRILOR.Skinning.SkinUrlPropertyNames.URL_RMHELP);
            this.ctrlBrowserClient.Source = url1.ResolvedUri;

            var url2 = WebViewUtil.GetUrl(TORRILOR.Skinning.SkinUrlPropertyNames.AdDisplayCasino);
            this.ctrlBrowserCasino.Source = url2.ResolvedUri ;

        }

        #endregion

        #region event-handlers

        /// <summary>
        /// Each handler closes the dialog with its own result, so the caller tells the two buttons
        /// apart only through OK versus Cancel.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close(PDialogResult.OK);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close(PDialogResult.Cancel);
        }

        #endregion
    }
}
