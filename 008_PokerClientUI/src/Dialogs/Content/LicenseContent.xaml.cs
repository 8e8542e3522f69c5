/*
 * Displays a license agreement loaded as RTF from an application resource. The user can accept it
 * once, or accept it and have it recorded so it need not be shown again. The license URI is
 * resolved once in the constructor and reused both for loading the text and for the record kept by
 * LicenseManager. The dialog closes with Yes on either acceptance and with No when the content
 * cannot be loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Resources;

using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using CommonUI.Controls;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content {
    /// <summary>
    /// Interaction logic for LicenseContent.xaml
    /// </summary>
    public partial class LicenseContent : DialogContentBase {
        private SkinLicense m_License;
        private Uri m_LicenseUri;

        public LicenseContent(SkinLicense license) {
            m_License = license;
            m_LicenseUri = LicenseManager.GetLicenseUri( m_License.Content );

            InitializeComponent();

            // Hidden rather than Collapsed keeps the button's layout space while withholding
            // permanent acceptance for this license.
            if(m_License.AllowAcceptAndNeverShowAgain == false) {
                btnAcceptAndDontShow.Visibility = System.Windows.Visibility.Hidden;
            }

            if(!string.IsNullOrEmpty(m_License.Title)) {
                //// Is this a translation key
                Title = m_License.Title;
                // The title is first set as literal text; if it also matches a TranslationId
                // member name exactly, a translation binding replaces it so the shown title
                // follows the current language.
                if(Enum.IsDefined(typeof(TranslationId), m_License.Title)) {
                    Binding b = CommonUI.Markup.TranslationBindingExtension.CreateBinding( (TranslationId)Enum.Parse(typeof(TranslationId), m_License.Title), this );
                    SetBinding( TitleProperty, b );
                }
            }
        }

        private void AcceptButton_Click(object sender, RoutedEventArgs e) {
            Close( TORRILOR.View.PDialogResult.Yes );
        }

        private void AcceptAndDontShowButton_Click(object sender, RoutedEventArgs e) {
            // Records the license name together with the URI's original string, the same URI the
            // content was loaded from.
            ServiceLocator.Get<LicenseManager>().AddAcceptedLicense( m_License.Name, m_LicenseUri.OriginalString );
            Close( TORRILOR.View.PDialogResult.Yes );
        }

        private void LicenseContent_Loaded(object sender, RoutedEventArgs e) {
            try {
                StreamResourceInfo sri = Application.GetResourceStream( m_LicenseUri );

                TextRange textRange =
                    new TextRange(
                        // TextPointer to the start of content in the RichTextBox.
                        rtbContent.Document.ContentStart,
                        // TextPointer to the end of content in the RichTextBox.
                        rtbContent.Document.ContentEnd
                    );

                // Load the content of the Flowdocument
                textRange.Load(sri.Stream, DataFormats.Rtf);

                sri.Stream.Close();
            }
            catch(Exception ex) {
                // Any failure, such as a missing resource or unreadable RTF, is logged and closes
                // the dialog with No, distinct from the Yes given by both accept buttons.
                Log.Error(ex, string.Format("Unabled to access the license URI: {0}", m_LicenseUri.OriginalString));
                Close( TORRILOR.View.PDialogResult.No );
            }
        }
    }
}
