/*
 * Dialog content that asks for a layout name. Cancel closes it with a Cancel result. Save with an
 * empty name shows a message and leaves the dialog open; otherwise it passes the name to
 * WindowLayoutService.SaveLayout and closes with OK.
 */
#pragma warning disable 1591

namespace PokerClient.UI.Dialogs.Content {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.View;
    using CommonUI.Dialogs.Content;
    using CommonUI.Service;
    
    
    /// <summary>
    /// SaveWindowLayoutContent
    /// </summary>
    public partial class SaveWindowLayoutContent : DialogContentBase {
        
        /// <summary>
        /// SaveWindowLayoutContent Constructor
        /// </summary>
        public SaveWindowLayoutContent() {
            // Loads the XAML and creates the named elements, such as txtLayoutName, that the click
            // handlers read.
            this.InitializeComponent();
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            Close(PDialogResult.Cancel);
        }
        
        private void btnSave_Click(object sender, RoutedEventArgs e) {
            var dialogService = View.GetService<IDialogServices>();
            // Only a null or empty name is refused; a name of spaces passes and is saved as typed.
            if (string.IsNullOrEmpty(txtLayoutName.Text)) {
                dialogService.ShowMessage(new TranslatedText(TranslationId.OutgoingTransferCancelPrompt, "Layout Name is Empty"));
            }
            else {
                var windowLayoutService = ServiceLocator.Get<WindowLayoutService>();
                windowLayoutService.SaveLayout(txtLayoutName.Text);
                // Reached only after SaveLayout returns, so an exception there leaves the dialog
                // open without a result.
                Close(PDialogResult.OK);
            }
        }
    }
}
